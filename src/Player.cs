using UnityEngine;

/// <summary>
/// Added by CameraMovement.SpawnPlayer to the chosen character. A tap hops it one step forward and
/// a horizontal swipe moves it one step sideways; a car or falling behind the camera ends the game.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Coins taken in this run; CameraMovement.CalculateMoneyStatus adds them to the saved money.
    /// </summary>
    public int money;
    private int score;
    private float step = 1f;
    private float swipeMinDistance = 1f;
    /// <summary>
    /// The stretch that the coin spawners fill; each time the player has gone this far forward the
    /// coins are spawned again.
    /// </summary>
    private float coinsStretch = 180f;
    private float nextCoinsZ;
    private float touchStartX;
    private bool touched;
    private CameraMovement main;
    private GameLeaderboard leaderboard;

    void Start()
    {
        main = Camera.main.GetComponent<CameraMovement>();
        leaderboard = GameObject.Find(MainPrefs.LEADERBOARD).GetComponent<GameLeaderboard>();
        nextCoinsZ = transform.position.z + coinsStretch;
    }

    void Update()
    {
        if (main.gameOver || main.gamePaused)
        {
            touched = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // A touch that starts on a button belongs to the button.
            RaycastHit hit;
            touched = !(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.GetComponent<ClickEffectButtonAction>() != null);
            touchStartX = Input.mousePosition.x;
        }

        if (Input.GetMouseButtonUp(0) && touched)
        {
            touched = false;
            float swipe = Input.mousePosition.x - touchStartX;

            if (swipe > swipeMinDistance)
            {
                transform.position += new Vector3(step, 0, 0);
            }
            else if (swipe < -swipeMinDistance)
            {
                transform.position -= new Vector3(step, 0, 0);
            }
            else
            {
                transform.position += new Vector3(0, 0, step);
                // Only hops go forward, so the count of hops is the furthest row.
                score++;
            }

            if (transform.position.z >= nextCoinsZ)
            {
                nextCoinsZ += coinsStretch;
                main.SpawnCoins();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals(MainPrefs.COIN_OBJ))
        {
            money++;
            other.GetComponent<Coin>().Taked();
        }

        if (other.tag.Equals(MainPrefs.CAR_TAG) || other.tag.Equals(MainPrefs.TRUCK_TAG))
        {
            GameOver();
        }
    }

    /// <summary>
    /// Leaving the content end means the camera has left the player behind.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.name.Equals(MainPrefs.CONTENT_END))
        {
            GameOver();
        }
    }

    private void GameOver()
    {
        if (main.gameOver)
        {
            return;
        }

        main.gameOver = true;
        main.CalculateMoneyStatus();
        leaderboard.ReportScore(score);
        main.forms.HideForm(MainPrefs.FORM_MAIN_GUI);
        main.forms.ShowForm(MainPrefs.FORM_GAME_OVER);
    }
}
