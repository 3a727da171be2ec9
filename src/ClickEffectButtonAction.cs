/*
 * Animates a pressed 3D button and then runs its action. CameraMovement's raycast calls Resize,
 * which collapses the x and y scale to zero, and sets isClicked. Update then grows the scale back
 * at mScaleSpeed per second to the size captured at Start. Only when both axes are back does
 * ButtonAction run, once per press. ButtonAction chooses what to do by comparing the object's name
 * with MainPrefs names. It calls CameraMovement and its Forms, ad and leaderboard components found
 * on the ADS and LEADERBOARD objects, or opens links.
 */
using UnityEngine;

public class ClickEffectButtonAction : MonoBehaviour
{
    public float mScaleSpeed = 1.0f;
    private float mNewX;
    private float mNewY;
    private float mMaxX;
    private float mMaxY;
    private float mMin = 0.0f;
    public bool isClicked;
    private CameraMovement main;
    private VideoAdShow video;
    private AdMobInterstitialAd interstitial;
    private GameLeaderboard leaderboard;

    void Start()
    {
        InitScene();
    }

    private void InitScene()
    {
        // The resting scale is read once here. Resize and Update treat it as the full size, so it
        // must be read before any press.
        mMaxX = transform.localScale.x;
        mMaxY = transform.localScale.y;
        mNewX = mMaxX;
        mNewY = mMaxY;
        main = Camera.main.GetComponent<CameraMovement>();
        video = GameObject.Find(MainPrefs.ADS).GetComponent<VideoAdShow>();
        interstitial = GameObject.Find(MainPrefs.ADS).GetComponent<AdMobInterstitialAd>();
        leaderboard = GameObject.Find(MainPrefs.LEADERBOARD).GetComponent<GameLeaderboard>();
    }

    void Update()
    {
        if (isClicked)
        {
            // Example: with mScaleSpeed 1 and a resting scale of 0.5, the button takes 0.5 seconds
            // to regrow before its action runs.
            mNewX += Time.deltaTime * mScaleSpeed;
            mNewY += Time.deltaTime * mScaleSpeed;

            if (mNewX > mMaxX)
            {
                mNewX = mMaxX;
            }

            if (mNewY > mMaxY)
            {
                mNewY = mMaxY;
            }

            // The exact comparison works because the clamps above assign mMaxX and mMaxY
            // themselves. A larger axis keeps growing after a smaller one has reached its size.
            if (mNewX == mMaxX && mNewY == mMaxY)
            {
                isClicked = false;
                ButtonAction();
            }

            // Only x and y are animated, and z keeps its current value.
            transform.localScale = new Vector3(mNewX, mNewY, transform.localScale.z);
        }
    }

    public void Resize()
    {
        // Resize doesn't set isClicked itself. Until something does, the button stays collapsed.
        mNewX = mMin;
        mNewY = mMin;
    }

    private void ButtonAction()
    {
        if (this.name.Equals(MainPrefs.BUTTON_NEXT))
        {
            main.NewCharacterSelect(true, false);
        }

        if (this.name.Equals(MainPrefs.BUTTON_BACK))
        {
            main.NewCharacterSelect(false, true);
        }

        if (this.name.Equals(MainPrefs.BUTTON_PLAY))
        {
            // A fresh interstitial is requested at the start of each run, so one can be ready for
            // the Replay button.
            interstitial.RequestInterstitial();
            // SpawnPlayer unpauses the game, and the forms then switch from the start menu to the
            // in-game GUI.
            main.SpawnPlayer();
            main.forms.HideForm(MainPrefs.FORM_START);
            main.forms.ShowForm(MainPrefs.FORM_MAIN_GUI);
        }

        if (this.name.Equals(MainPrefs.BUTTON_BUY))
        {
            // BuyCharacter checks the price and shows a hint when money is short. It also swaps
            // this button to Play when the purchase succeeds.
            main.BuyCharacter();
        }

        if (this.name.Equals(MainPrefs.BUTTON_PAUSE))
        {
            // Pausing is ignored after game over, so the pause form can't cover the game-over
            // state.
            if (!main.gameOver)
            {
                main.gamePaused = true;
                main.forms.ShowForm(MainPrefs.FORM_PAUSE);
            }
        }

        if (this.name.Equals(MainPrefs.BUTTON_REPLAY))
        {
            // The ad is shown only if loaded. The current scene reloads either way, which resets
            // the run.
            if (interstitial.IsInterstitialAdReady())
            {
                interstitial.ShowInterstitial();
            }

            Application.LoadLevel(Application.loadedLevel);
        }

        if (this.name.Equals(MainPrefs.BUTTON_RESUME))
        {
            main.gamePaused = false;
            main.forms.HideForm(MainPrefs.FORM_PAUSE);
        }

        if (this.name.Equals(MainPrefs.BUTTON_OK))
        {
            // OK and X both return from the rate form to the start form. OK also opens the rating
            // link and stores 5 under PREF_RATE.
            main.forms.HideForm(MainPrefs.FORM_RATE);
            main.forms.ShowForm(MainPrefs.FORM_START);
            Application.OpenURL(MainPrefs.URL_RATING);
            PlayerPrefs.SetInt(MainPrefs.PREF_RATE, 5);
            PlayerPrefs.Save();
        }

        if (this.name.Equals(MainPrefs.BUTTON_GOOGLE))
        {
            Application.OpenURL(MainPrefs.LINK_GOOGLE_PLUS);
        }

        if (this.name.Equals(MainPrefs.BUTTON_APPS))
        {
            Application.OpenURL(MainPrefs.LINK_MORE_GAMES);
        }

        if (this.name.Equals(MainPrefs.BADGE_1))
        {
            Application.OpenURL(Badge.url_1);
        }

        if (this.name.Equals(MainPrefs.BADGE_2))
        {
            Application.OpenURL(Badge.url_2);
        }

        if (this.name.Equals(MainPrefs.BUTTON_X))
        {
            main.forms.HideForm(MainPrefs.FORM_RATE);
            main.forms.ShowForm(MainPrefs.FORM_START);
        }

        if (this.name.Equals(MainPrefs.BUTTON_VIDEO_REWARD_OK))
        {
            // Reloading the current scene starts over after the video reward screen.
            Application.LoadLevel(Application.loadedLevel);
        }

        if (this.name.Equals(MainPrefs.BUTTON_VIDEO))
        {
            video.ShowVideo();
        }

        if (this.name.Equals(MainPrefs.BUTTON_LEADERBOARD))
        {
            leaderboard.ShowLeaderboard();
        }

        if (this.name.Equals(MainPrefs.BUTTON_GOOGLE_PLAY_LOGIN))
        {
            leaderboard.LoginOrSignOut();
        }
    }
}
