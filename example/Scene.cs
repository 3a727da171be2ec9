/*
 * Builds the whole scene in code and then drives it from outside through the stub's Input and
 * Host. Scene.Build makes the camera and the objects that ride along with it, an inactive coin
 * template, the service objects, the forms with their buttons and texts, the characters and the
 * cars, each placed relative to its parent. Play feeds one input per frame or runs frames, and
 * Screen reads the active forms, textures and player back as text. A tap becomes a ray from the
 * camera, so a button is hit only where its box sits in front of the camera.
 */
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's scene as the editor would hold it, built in code, with blank placeholder art named
/// after what it shows.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // The camera sits at world (0, 10, -8); every object given it as parent is placed relative
        // to that point and follows it as it moves.
        GameObject camera = Add("Main Camera", null, 0, 10, -8);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        CameraMovement main = camera.AddComponent<CameraMovement>();
        main.audioTouch = new AudioClip { name = "Touch" };
        main.audioButtonClick = new AudioClip { name = "ButtonClick" };
        main.audioBuy = new AudioClip { name = "Buy" };
        main.leftPart = Add("LeftPart", camera, 0, 0, 0).transform;
        main.rightPart = Add("RightPart", camera, 0, 0, 0).transform;
        main.blackness = new Material("Blackness");
        main.buySystemTextures = new[] { Art("PlayButton"), Art("BuyButton"), Art("PlayHint"), Art("BuyHint") };

        GameObject prefabs = Add("Prefabs", null, 0, 0, 0);
        // Being inactive, the coin template under this object gets no Awake, Start or Update,
        // never collides and is not found by name; copies made by Instantiate sit at the root and
        // are active.
        prefabs.SetActive(false);
        GameObject coin = Add("CoinPrefab", prefabs, 0, 0, 0);
        coin.AddComponent<Coin>();
        coin.AddComponent<Collider>();
        coin.AddComponent<AudioSource>();
        for (int i = 0; i < main.coinSpawner.Length; i++)
        {
            // Spawner i sits at world (0, 0, 2 + 8i): for i = 0 the camera's z of -8 plus 10 gives
            // 2, and i = 1 gives 10.
            main.coinSpawner[i] = Add("CoinSpawner" + i, camera, 0, -10, 10 + 8 * i).AddComponent<CoinSpawner>();
            main.coinSpawner[i].coin = coin;
        }
        // The play area: leaving it behind the camera ends a run, and cars and coins leaving it go.
        Add(MainPrefs.CONTENT_END, camera, 0, -10, 18, 40, 10, 48).AddComponent<Collider>();

        GameObject ads = Add(MainPrefs.ADS, null, 0, 0, 0);
        ads.AddComponent<iOSLocalNotification>();
        VideoAdShow video = ads.AddComponent<VideoAdShow>();
        ads.AddComponent<AdMobInterstitialAd>();
        ads.AddComponent<UNativeLibNotification>();
        Add(MainPrefs.LEADERBOARD, null, 0, 0, 0).AddComponent<GameLeaderboard>();
        Add(MainPrefs.BADGE_IMAGES, null, 0, 0, 0).AddComponent<BadgeImages>();
        // Badge's Start looks up the badge buttons and BadgeImages by name; both exist by then
        // because Build runs before the first frame.
        Add("Badge", null, 0, 0, 0).AddComponent<Badge>();
        GameObject hint = Add("Hint", camera, 0, 2, 5);
        hint.AddComponent<Renderer>().material = new Material("Hint");
        main.hint = hint.AddComponent<Hint>();
        // Hint indexes this array with HINT_NO_MONEY = 0 and HINT_NO_VIDEO = 1, so the order
        // matters.
        main.hint.hintTextures = new[] { Art("NoMoneyHint"), Art("NoVideoHint") };

        // The forms sit at world (0, 10, -3), so a button at form (x, y) is hit by a ray from (x,
        // 10 + y, -8), which meets its front face at z = -3.5.
        GameObject forms = Add(MainPrefs.FORMS_OBJECT, camera, 0, 0, 5);
        forms.AddComponent<Forms>();
        GameObject start = Add(MainPrefs.FORM_START, forms, 0, 0, 0);
        Button(MainPrefs.BUTTON_NEXT, start, 3, 0);
        Button(MainPrefs.BUTTON_BACK, start, -3, 0);
        main.buySystemObjects[0] = Button(MainPrefs.BUTTON_PLAY, start, 0, -2);
        main.buySystemObjects[1] = Add("BuyHint", start, 0, -1, 0);
        main.buySystemObjects[1].AddComponent<Renderer>().material = new Material("BuyHint");
        Button(MainPrefs.BUTTON_GOOGLE, start, -4, 3);
        Button(MainPrefs.BUTTON_APPS, start, -2, 3);
        Button(MainPrefs.BADGE_1, start, 2, 3);
        Button(MainPrefs.BADGE_2, start, 4, 3);
        Button(MainPrefs.BUTTON_LEADERBOARD, start, 0, 3);
        Button(MainPrefs.BUTTON_GOOGLE_PLAY_LOGIN, start, 0, 5);
        main.mainMoneyGUI[0] = Text("Money", start);
        Button(MainPrefs.BUTTON_PAUSE, Add(MainPrefs.FORM_MAIN_GUI, forms, 0, 0, 0), 4, 4);
        Button(MainPrefs.BUTTON_RESUME, Add(MainPrefs.FORM_PAUSE, forms, 0, 0, 0), 0, 0);
        GameObject gameOver = Add(MainPrefs.FORM_GAME_OVER, forms, 0, 0, 0);
        Button(MainPrefs.BUTTON_REPLAY, gameOver, 0, 0);
        Button(MainPrefs.BUTTON_VIDEO, gameOver, 2, 0);
        // This is a second Button_Leaderboard. GameObject.Find returns the first active one in
        // creation order, so the game-over copy is reached only while the start form is hidden.
        Button(MainPrefs.BUTTON_LEADERBOARD, gameOver, -2, 0);
        main.mainMoneyGUI[1] = Text("Money", gameOver);
        GameObject reward = Add(MainPrefs.FORM_VIDEO_REWARD, forms, 0, 0, 0);
        Button(MainPrefs.BUTTON_VIDEO_REWARD_OK, reward, 0, 0);
        video.rewardGUI = new[] { Text("Reward", reward), Text("RewardShadow", reward) };
        GameObject rate = Add(MainPrefs.FORM_RATE, forms, 0, 0, 0);
        Button(MainPrefs.BUTTON_OK, rate, 0, 0);
        Button(MainPrefs.BUTTON_X, rate, 2, 0);

        // Each character is named by index (PlayerCharacter0, PlayerCharacter1 and so on), placed
        // at (0, 0, -2) and tagged Player, so FindWithTag returns the first active one.
        for (int i = 0; i < main.characters.Length; i++)
        {
            GameObject character = Add(MainPrefs.PLAYER_CHARACTER + i, null, 0, 0, -2);
            character.tag = MainPrefs.PLAYER;
            character.AddComponent<Collider>();
            Add("Model", character, 0, 0, 0).AddComponent<SkinnedMeshRenderer>().material = new Material("Character" + i);
        }
        Add(MainPrefs.PLAYER_SPAWN_POINT, null, 0, 0, 0);
        // Two roads cross at the turn point: one along x at z = 6, one along z at x = -6.
        Add(MainPrefs.TURN_POINT, null, -6, 0, 6).AddComponent<Collider>();
        // The cars at z = 6 lie on the x road. In the stub's Translate, heading 90 turns the
        // object's own +z onto world +x, and heading 270 turns it onto -x.
        Car("CarRear", MainPrefs.CAR_TAG, 8, 6, 90, 4);
        Car("CarFront", MainPrefs.CAR_TAG, 4, 6, 90, 2);
        Car("CarTurning", MainPrefs.CAR_TAG, -6, 14, 0, 3);
        Car("Truck", MainPrefs.TRUCK_TAG, -15, 12, 270, 2);
    }

    /// <summary>
    /// The parent is set while the object is still at the origin, so the later localPosition is
    /// relative to the parent. Because the parent setter keeps the world position, setting the
    /// parent after the position would change the local offset instead.
    /// </summary>
    private static GameObject Add(string name, GameObject parent, float x, float y, float z, float width = 1, float height = 1, float depth = 1)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        o.transform.localScale = new Vector3(width, height, depth);
        return o;
    }

    private static Texture Art(string name) => new Texture { name = name };

    private static TextMesh Text(string name, GameObject form) => Add(name, form, 0, 1, 0).AddComponent<TextMesh>();

    /// <summary>
    /// Player hands a touch to a button when the ray's nearest hit carries ClickEffectButtonAction,
    /// so each button needs both that component and a collider.
    /// </summary>
    private static GameObject Button(string name, GameObject form, float x, float y)
    {
        GameObject button = Add(name, form, x, y, 0);
        button.AddComponent<ClickEffectButtonAction>();
        button.AddComponent<Collider>();
        button.AddComponent<Renderer>().material = new Material(name);
        return button;
    }

    private static void Car(string name, string tag, float x, float z, float heading, float speed)
    {
        GameObject car = Add(name, null, x, 0, z);
        car.tag = tag;
        car.transform.eulerAngles = new Vector3(0, heading, 0);
        car.AddComponent<Collider>();
        car.AddComponent<Car>().speed = speed;
    }
}

/// <summary>
/// What the player does, through Input and the host's frames of 1/30 s, and what the screen shows.
/// </summary>
public static class Play
{
    /// <summary>
    /// Used as a screen offset, this puts the ray at world y = 6. That is below the lowest button
    /// box, the play button's 7.5 to 8.5, so Player takes the touch.
    /// </summary>
    private static readonly Vector3 ground = new Vector3(0, -4, 0);

    public static void Start()
    {
        Time.deltaTime = 1f / 30;
        Host.Load(Scene.Build);
        Host.Frame();
    }

    /// <summary>
    /// Taps the active object of that name; its button acts about a second later.
    /// </summary>
    public static bool Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            return false;
        }
        // The camera-to-target offset serves as the screen point. For Button_Next at form (3, 0)
        // it is (3, 0, 5), and the ray from (3, 10, -8) hits its box.
        Vector3 point = target.transform.position - Camera.main.transform.position;
        Touch(point, point);
        Wait(1.1f);
        return true;
    }

    /// <summary>Taps open ground.</summary>
    public static void Tap() => Touch(ground, ground);

    public static void Swipe(float distance) => Touch(ground, ground + new Vector3(distance, 0, 0));

    /// <summary>
    /// A touch takes two frames because Frame clears both flags after Update. The down frame
    /// records the start x, and the up frame measures the swipe from it.
    /// </summary>
    private static void Touch(Vector3 from, Vector3 to)
    {
        Input.mousePosition = from;
        Input.mouseDown = true;
        Host.Frame();
        Input.mousePosition = to;
        Input.mouseUp = true;
        Host.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.keyDown = key;
        Host.Frame();
    }

    public static void Turn(DeviceOrientation orientation)
    {
        Input.deviceOrientation = orientation;
        Host.Frame();
    }

    public static void Wait(float seconds)
    {
        // Frames run while i is below seconds × 30: 0.5 s gives 15 frames, 0.05 s gives 2, and 0
        // or less gives none. The loop stops early on quit.
        for (int i = 0; i < seconds * 30 && !Host.quit; i++)
        {
            Host.Frame();
        }
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        CameraMovement main = Camera.main.GetComponent<CameraMovement>();
        foreach (Transform form in main.forms.transform)
        {
            if (form.gameObject.activeSelf)
            {
                screen.AppendLine($"[{form.name}] " + string.Join(" ", form.GetComponentsInChildren<TextMesh>().Select(t => $"{t.name}: {t.text}")));
            }
        }
        GameObject button = main.buySystemObjects[0];
        Transform start = main.forms.transform.Find(MainPrefs.FORM_START);
        Renderer hint = main.hint.GetComponent<Renderer>();
        screen.AppendLine($"{button.name}: {TextureOf(button)}, its hint: {TextureOf(main.buySystemObjects[1])}, hint: {(hint.enabled ? TextureOf(hint.gameObject) : "none")}");
        screen.AppendLine($"badges: {TextureOf(start.Find(MainPrefs.BADGE_1).gameObject)}, {TextureOf(start.Find(MainPrefs.BADGE_2).gameObject)}");
        // This is the first active object tagged Player. Until it has a Player component, only its
        // name and material are printed.
        GameObject character = GameObject.FindWithTag(MainPrefs.PLAYER);
        Player player = character.GetComponent<Player>();
        screen.Append($"{character.name} ({character.GetComponentInChildren<Renderer>().material.name})");
        if (player != null)
        {
            string state = main.gameOver ? "game over" : main.gamePaused ? "paused" : "running";
            screen.Append($" at {character.transform.position}, coins {player.money}, {state}");
        }
        return screen.ToString();
    }

    /// <summary>
    /// A material without a texture gives null, which appears as an empty string in the lines
    /// above.
    /// </summary>
    public static string TextureOf(GameObject o) => o.GetComponent<Renderer>().material.mainTexture?.name;
}
