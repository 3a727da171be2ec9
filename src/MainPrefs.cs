/// <summary>
/// Names of scene objects, tags, forms and buttons, and PlayerPrefs keys, shared by the scripts.
/// Buttons are told apart by these names, so a renamed object changes what it does.
/// </summary>
public static class MainPrefs
{
    /// <summary>
    /// These object names are looked up at run time, for example by Player through GameObject.Find,
    /// and Scene.Build creates the objects under the same constants.
    /// </summary>
    public const string ADS = "Ads";
    public const string FORMS_OBJECT = "Forms";
    public const string LEADERBOARD = "Leaderboard";
    public const string BADGE_IMAGES = "BadgeImages";
    public const string PLAYER = "Player";
    /// <summary>
    /// Scene.Build appends the index, giving PlayerCharacter0, PlayerCharacter1 and so on.
    /// </summary>
    public const string PLAYER_CHARACTER = "PlayerCharacter";
    public const string PLAYER_SPAWN_POINT = "PlayerSpawnPoint";

    /// <summary>
    /// These are PlayerPrefs keys. With the stub they are stored as key=value lines in
    /// PlayerPrefs.txt, and a missing key reads as 0.
    /// </summary>
    public const string PREF_MONEY = "Money";
    public const string PREF_LAST_CHARACTER = "LastCharacter";
    public const string PREF_CHARACTER = "Character";
    public const string PREF_RATE = "Rate";
    public const string GUI_DOLLAR_SIGN = "$";

    /// <summary>
    /// Forms.ShowForm and HideForm look these up among the direct children of the forms object
    /// only.
    /// </summary>
    public const string FORM_START = "Form_Start";
    public const string FORM_MAIN_GUI = "Form_MainGUI";
    public const string FORM_PAUSE = "Form_Pause";
    public const string FORM_GAME_OVER = "Form_GameOver";
    public const string FORM_VIDEO_REWARD = "Form_VideoReward";
    public const string FORM_RATE = "Form_Rate";

    public const string BUTTON_NEXT = "Button_Next";
    public const string BUTTON_BACK = "Button_Back";
    public const string BUTTON_PLAY = "Button_Play";
    public const string BUTTON_BUY = "Button_Buy";
    public const string BUTTON_PAUSE = "Button_Pause";
    public const string BUTTON_REPLAY = "Button_Replay";
    public const string BUTTON_RESUME = "Button_Resume";
    public const string BUTTON_OK = "Button_Ok";
    public const string BUTTON_X = "Button_X";
    public const string BUTTON_GOOGLE = "Button_Google";
    public const string BUTTON_APPS = "Button_Apps";
    public const string BADGE_1 = "Badge_1";
    public const string BADGE_2 = "Badge_2";
    public const string BUTTON_VIDEO = "Button_Video";
    public const string BUTTON_VIDEO_REWARD_OK = "Button_VideoRewardOk";
    /// <summary>
    /// Scene.Build puts a button of this name on both the start form and the game-over form.
    /// </summary>
    public const string BUTTON_LEADERBOARD = "Button_Leaderboard";
    public const string BUTTON_GOOGLE_PLAY_LOGIN = "Button_GooglePlayLogin";

    public const string URL_RATING = "RATING_URL_PLACEHOLDER";
    public const string LINK_GOOGLE_PLUS = "GOOGLE_PLUS_LINK_PLACEHOLDER";
    public const string LINK_MORE_GAMES = "MORE_GAMES_LINK_PLACEHOLDER";

    /// <summary>
    /// Player.OnTriggerEnter compares the other object's tag with both of these, and either one
    /// ends the run.
    /// </summary>
    public const string CAR_TAG = "Car";
    public const string TRUCK_TAG = "Truck";
    public const string TURN_POINT = "TurnPoint";
    public const string CONTENT_END = "ContentEnd";
    /// <summary>
    /// Player compares the touched object's exact name with this, so only an object carrying this
    /// name counts as a coin.
    /// </summary>
    public const string COIN_OBJ = "Coin";
}
