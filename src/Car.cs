/*
 * Moves a car along its local back axis while the game is neither over nor paused, and settles
 * contacts between cars by heading. At a turn point, a car not tagged as a truck adds 90 degrees
 * to its yaw half the time. When cars touch, the one further back along its own travel direction
 * stops. A crossing car it touched is released, and the stopped car moves again 0.3 seconds after
 * the contact ends.
 */
using UnityEngine;

public class Car : MonoBehaviour {
    public float speed;
    private bool canMove;
    private float restartTimer;
    /// <summary>
    /// This is the delay in seconds between leaving another car's trigger and being allowed to move
    /// again.
    /// </summary>
    private float restartTime = 0.3f;
    private bool restart;
    private CameraMovement main;
    public bool operationChecked;

	void Start () {
        main = Camera.main.GetComponent<CameraMovement>();
        canMove = true;
	}
	
	void Update ()
    {
        if (canMove && !main.gameOver && !main.gamePaused)
        {
            // Local back follows the yaw. Heading 0 travels toward -z, 90 toward -x, 180 toward
            // +z, and 270 toward +x. The collision branches below use this.
            this.transform.Translate(Vector3.back * Time.deltaTime * speed);
        }

        Restart();
	}

    private void Restart()
    {
        if (restart)
        {
            // The timer runs only after OnTriggerExit sets restart. It resets to 0 so the next
            // contact waits the full delay.
            restartTimer += Time.deltaTime;

            if (restartTimer > restartTime)
            {
                restartTimer = 0;
                canMove = true;
                restart = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals(MainPrefs.TURN_POINT) && !this.tag.Equals(MainPrefs.TRUCK_TAG))
        {
            // Range(0, 2) on ints returns 0 or 1, so a car turns at a turn point half the time.
            int rotate = Random.Range(0, 2);
            if (rotate == 0)
            {
                this.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + 90, 0);
            }
        }

        if (other.tag.Equals(MainPrefs.CAR_TAG) || other.tag.Equals(MainPrefs.TRUCK_TAG))
        {
            // Yaw is within 1 degree of 0, and eulerAngles.y lies in [0, 360), so both ends are
            // tested. Travelling toward -z, the car with the larger z is the one behind, so it
            // stops.
            if (this.transform.eulerAngles.y > 359 || this.transform.eulerAngles.y < 1)
            {
                if (this.transform.position.z > other.transform.position.z)
                {
                    this.canMove = false;

                    if (other.transform.eulerAngles.y > 1 && other.transform.eulerAngles.y < 359)
                    {
                        other.GetComponent<Car>().canMove = true;
                    }

                    // Marking the other car makes it skip the heading-90 branch for this contact,
                    // so it is not stopped by that branch. OnTriggerExit clears the mark.
                    other.GetComponent<Car>().operationChecked = true;
                }
            }

            // Heading 90 travels toward -x, so the car with the larger x is behind and stops,
            // unless a heading-0 car has already settled this contact.
            if (this.transform.eulerAngles.y > 89 && this.transform.eulerAngles.y < 91 && !operationChecked)
            {
                if (this.transform.position.x > other.transform.position.x)
                {
                    this.canMove = false;
                    if (other.transform.eulerAngles.y < 89 || other.transform.eulerAngles.y > 91)
                    {
                        other.GetComponent<Car>().canMove = true;
                    }
                }
            }

            // Heading 180 travels toward +z, so the car with the smaller z is behind.
            if (this.transform.eulerAngles.y > 179 && this.transform.eulerAngles.y < 181)
            {
                if (this.transform.position.z < other.transform.position.z)
                {
                    this.canMove = false;

                    if (other.transform.eulerAngles.y < 179 || other.transform.eulerAngles.y > 181)
                    {
                        other.GetComponent<Car>().canMove = true;
                    }
                }
            }

            if (this.transform.eulerAngles.y > 269 && this.transform.eulerAngles.y < 271)
            {
                // Heading 270 travels toward +x, so the car with the smaller x is behind.
                if (this.transform.position.x < other.transform.position.x)
                {
                    this.canMove = false;

                    if (other.transform.eulerAngles.y < 269 || other.transform.eulerAngles.y > 271)
                    {
                        other.GetComponent<Car>().canMove = true;
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name.Equals(MainPrefs.CONTENT_END))
        {
            // Leaving the CONTENT_END trigger removes the car.
            Destroy(gameObject);
        }

        if (other.tag.Equals(MainPrefs.CAR_TAG) || other.tag.Equals(MainPrefs.TRUCK_TAG))
        {
            // Ending a car contact starts the Restart timer rather than releasing the car at once.
            restart = true;
            operationChecked = false;
        }
    }
}
