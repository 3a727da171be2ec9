using UnityEngine;

public class VideoAdShow : MonoBehaviour {
    public CameraMovement main;
    public TextMesh[] rewardGUI = new TextMesh[2];

    void Start()
    {
        Vungle.init("ANDROID_APP_ID", "IOS_APP_ID");
        main = Camera.main.GetComponent<CameraMovement>();
        Vungle.onAdFinishedEvent += OnAdFinished;
    }

    void OnDestroy()
    {
        Vungle.onAdFinishedEvent -= OnAdFinished;
    }

    /// <summary>
    /// Grants the reward only for a video watched to its end.
    /// </summary>
    private void OnAdFinished(AdFinishedEventArgs args)
    {
        if (args.IsCompletedView)
        {
            ShowReward();
        }
    }

    private void ShowReward()
    {
        // Integer Range excludes the max, so the reward is 21 to 53 coins.
        int money = Random.Range(21, 54);
        main.money += money;
        // Saved as a pref without PlayerPrefs.Save, so the value is flushed only by a later Save
        // or a normal quit.
        PlayerPrefs.SetInt(MainPrefs.PREF_MONEY, main.money);

        for (int i = 0; i < rewardGUI.Length; i++)
        {
            rewardGUI[i].text = money.ToString() + MainPrefs.GUI_DOLLAR_SIGN;
        }
    }

	public void ShowVideo()
    {
        if (Vungle.isAdvertAvailable())
        {
            main.forms.HideForm(MainPrefs.FORM_GAME_OVER);
            main.forms.ShowForm(MainPrefs.FORM_VIDEO_REWARD);
            // The reward is granted when the ad reports that it was watched to its end.
            Vungle.playAd(false, string.Empty, 6);
        }
        else
        {
            main.hint.ShowHint(main.hint.HINT_NO_VIDEO);
        }
    }
}
