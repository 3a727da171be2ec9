/*
 * A collectible coin that spins about its up axis at 40 degrees per second. Taked disables its
 * collider, plays its sound and starts shrinking it uniformly by 2 per second. A coin of scale 1
 * is destroyed after about 0.5 seconds. Coins leaving the CONTENT_END trigger are destroyed as
 * well.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private float rotationSpeed = 40f;
    private bool isTaked;
    private float newScale;
    private float scaleSpeed = 2f;
    private AudioSource myAudio;

	void Start()
    {
        // Renaming every coin gives other code a single name to recognize coins by.
        this.name = MainPrefs.COIN_OBJ;
        newScale = transform.localScale.x;
        myAudio = this.GetComponent<AudioSource>();
    }
	
	void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);

        if (isTaked)
        {
            newScale -= Time.deltaTime * scaleSpeed;
            // The scale is clamped at zero so the final frame never applies a negative scale
            // before the object goes.
            if (newScale < 0.0f)
            {
                newScale = 0.0f;
                Destroy(this.gameObject);
            }

            transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name.Equals(MainPrefs.CONTENT_END))
        {
            Destroy(gameObject);
        }
    }

    public void Taked()
    {
        // Turning off the collider stops further trigger contacts while the coin shrinks.
        this.GetComponent<Collider>().enabled = false;
        isTaked = true;
        myAudio.Play();
    }
}
