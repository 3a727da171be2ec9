/*
 * ShowHint puts the chosen texture on the renderer, shows it and restarts a two-second countdown.
 * Update runs the countdown down by the frame time and hides the renderer when it reaches zero; a
 * new call while it is showing starts the countdown again.
 */
using UnityEngine;

/// <summary>
/// Shows one hint texture on its renderer for a while, then hides it.
/// </summary>
public class Hint : MonoBehaviour
{
    public readonly int HINT_NO_MONEY = 0;
    public readonly int HINT_NO_VIDEO = 1;
    public Texture[] hintTextures = new Texture[2];
    private float showTime = 2f;
    private float showTimer;
    private Renderer myRenderer;

    void Start()
    {
        myRenderer = this.GetComponent<Renderer>();
        // The renderer stays hidden until the first ShowHint.
        myRenderer.enabled = false;
    }

    void Update()
    {
        if (showTimer > 0)
        {
            showTimer -= Time.deltaTime;

            if (showTimer <= 0)
            {
                myRenderer.enabled = false;
            }
        }
    }

    public void ShowHint(int index)
    {
        myRenderer.material.mainTexture = hintTextures[index];
        myRenderer.enabled = true;
        showTimer = showTime;
    }
}
