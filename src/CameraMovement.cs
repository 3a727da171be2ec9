/*
 * Drives the character-select menu and the in-game camera. Initialize loads the saved money and
 * last character from PlayerPrefs, finds every character object by name, blackens the locked ones
 * and shows the current one with a Play or Buy button. SpawnPlayer puts the chosen character at
 * the spawn point, attaches a Player and unpauses. From then on Update follows the player's x and
 * pushes the camera forward in z. Update also switches the layout when the orientation changes,
 * sends clicks to ClickEffectButtonAction buttons by raycast, and handles Escape. Money and
 * unlocked characters are kept in PlayerPrefs.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    /// <summary>
    /// Forward speeds are in units per second. longSpeed replaces speed while the camera is more
    /// than longSpeedDist from the player, so a player who runs ahead is caught up with.
    /// </summary>
    private float speed = 3f;
    private float longSpeed = 6f;
    private float longSpeedDist = 22f;
    private Vector3 cameraPos;
    private Player player;

    /// <summary>
    /// InitCharacters fills this by name. defaultMats uses the same index, so both arrays must stay
    /// the same length.
    /// </summary>
    public GameObject[] characters = new GameObject[51];
    /// <summary>
    /// Every character has this same price.
    /// </summary>
    private int charactersCost = 100;
    private Material[] defaultMats = new Material[51];
    public Forms forms;
    public bool gameOver;
    public bool gamePaused;
    private int charIndex;
    public int money;
    public Material blackness;
    public Hint hint;
    /// <summary>
    /// BUY_SYSTEM_OBJ_* index buySystemObjects (button 0, hint 1). The other BUY_SYSTEM_* constants
    /// index buySystemTextures: 0 and 1 are the button's play and buy textures, and 2 and 3 are the
    /// hint's.
    /// </summary>
    private readonly int BUY_SYSTEM_OBJ_BUTTON = 0;
    private readonly int BUY_SYSTEM_BUTTON_PLAY = 0;
    private readonly int BUY_SYSTEM_BUTTON_BUY = 1;
    public TextMesh[] mainMoneyGUI = new TextMesh[2];

    //LayoutSettings
    public Transform leftPart;
    public Transform rightPart;
    /// <summary>
    /// These flags remember which layout was applied last, so Update moves the parts only once per
    /// orientation change and not every frame.
    /// </summary>
    private bool landscapeSetted;
    private bool portraitSetted;

    /// <summary>
    /// These are local positions for leftPart and rightPart in each orientation.
    /// </summary>
    Vector3 leftPartPortrait = new Vector3(-0.5f, 1, 0);
    Vector3 rightPartPortrait = new Vector3(0.51f, 0.967f, 0);

    Vector3 leftPartLandscape = new Vector3(-1.1f, 0.88f, -0.27f);
    Vector3 rightPartLandscape = new Vector3(1.1f, 0.84f, -0.27f);

    private AudioSource myAudio;
    public AudioClip audioTouch;
    public AudioClip audioButtonClick;
    public AudioClip audioBuy;

    private Vector3 initPosRotVector = new Vector3(0, 0, 0);
    private Vector3 initScaleVector = new Vector3(1, 1, 1);

    public CoinSpawner[] coinSpawner = new CoinSpawner[3];
    public Texture[] buySystemTextures = new Texture[4];
    public GameObject[] buySystemObjects = new GameObject[2];
    private readonly string BUTTON_BUY_NAME = "Button_Buy";
    private readonly string BUTTON_PLAY_NAME = "Button_Play";
    private readonly int BUY_SYSTEM_OBJ_HINT = 1;
    private readonly int BUY_SYSTEM_HINT_PLAY = 2;
    private readonly int BUY_SYSTEM_HINT_BUY = 3;
    private iOSLocalNotification iOSNotify;

    void Awake()
    {
        // Running in Awake unlocks character 0 before any Start reads the flags, so a fresh
        // install has at least one playable character.
        InitCharactersActivity();
    }

    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        iOSNotify = GameObject.Find(MainPrefs.ADS).GetComponent<iOSLocalNotification>();
        // Starts in the portrait layout. Both flags are still false, so the first frame that
        // reports a portrait or landscape orientation applies its layout again and sets the flag.
        UseLayoutSettings(false);
        myAudio = this.GetComponent<AudioSource>();
        forms = GameObject.Find(MainPrefs.FORMS_OBJECT).GetComponent<Forms>();
        cameraPos = this.transform.position;
        gamePaused = true;
        money = PlayerPrefs.GetInt(MainPrefs.PREF_MONEY);
        // This is used directly as an index into characters. A missing key reads as 0, which is
        // the character Awake unlocks.
        charIndex = PlayerPrefs.GetInt(MainPrefs.PREF_LAST_CHARACTER);
        UpdateMoneyStatus();
        InitCharacters();
    }

    public void CalculateMoneyStatus()
    {
        // Adds the earnings held by the Player component on the object tagged PLAYER, then
        // refreshes the labels and saves. Each call adds that amount again.
        money += GameObject.FindWithTag(MainPrefs.PLAYER).GetComponent<Player>().money;
        UpdateMoneyStatus();
        PlayerPrefs.SetInt(MainPrefs.PREF_MONEY, money);
        PlayerPrefs.Save();
    }

    private void UpdateMoneyStatus()
    {
        for (int i = 0; i < mainMoneyGUI.Length; i++)
        {
            mainMoneyGUI[i].text = money.ToString() + MainPrefs.GUI_DOLLAR_SIGN;
        }
    }

    private void InitCharactersActivity()
    {
        // The unlock key is PREF_CHARACTER with the index appended. 1 means unlocked, and 0 (also
        // what a missing key reads as) means locked.
        PlayerPrefs.SetInt(MainPrefs.PREF_CHARACTER + 0, 1);
    }

    private void InitCharacters()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i] = GameObject.Find(MainPrefs.PLAYER_CHARACTER + i);
            // Each character's own material is saved before UpdateCharactersActivity can replace
            // it with blackness, so it can be restored once the character is bought.
            defaultMats[i] = characters[i].GetComponentInChildren<Renderer>().material;
        }

        UpdateCharactersActivity();
        NewCharacterSelect(false, false);
    }

    private void UpdateCharactersActivity()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            SkinnedMeshRenderer[] renderers = characters[i].GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int j = 0; j < renderers.Length; j++)
            {
                // Locked characters are shown in blackness. Unlocked ones get back the material
                // saved by InitCharacters.
                if (PlayerPrefs.GetInt(MainPrefs.PREF_CHARACTER + i) == 0)
                {
                    renderers[j].material = blackness;
                }
                else
                {
                    renderers[j].material = defaultMats[i];
                }
            }
        }
    }

    private void HideCharacters()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(false);
        }
    }

    public void SpawnPlayer()
    {
        // Parenting to the spawn point and zeroing the local values places the character exactly
        // on the spawn point's position and rotation at unit scale.
        characters[charIndex].transform.parent = GameObject.Find(MainPrefs.PLAYER_SPAWN_POINT).transform;
        characters[charIndex].transform.localPosition = initPosRotVector;
        characters[charIndex].transform.localEulerAngles = initPosRotVector;
        characters[charIndex].transform.localScale = initScaleVector;
        // Detaching keeps that world pose while freeing the character from the spawn point.
        characters[charIndex].transform.parent = null;
        characters[charIndex].AddComponent<Player>();
        player = characters[charIndex].GetComponent<Player>();
        PlayerPrefs.SetInt(MainPrefs.PREF_LAST_CHARACTER, charIndex);
        PlayerPrefs.Save();
        // Unpausing lets Update start moving the camera, which needs the player field set just
        // above.
        gamePaused = false;
    }

    public void NewCharacterSelect(bool next, bool prev)
    {
        // Every character is hidden and only the selected one is shown again, so exactly one stays
        // visible.
        HideCharacters();

        if (next)
        {
            charIndex++;

            // The index wraps at both ends. With 51 characters, next from 50 gives 0 and prev from
            // 0 gives 50. Passing false for both just redisplays the current one.
            if (charIndex > characters.Length - 1)
            {
                charIndex = 0;
            }
        }

        if (prev)
        {
            charIndex--;

            if (charIndex < 0)
            {
                charIndex = characters.Length - 1;
            }
        }

        characters[charIndex].SetActive(true);
        
        // A locked character gets the Buy textures and an unlocked one gets Play.
        // ClickEffectButtonAction picks its action by object name, so the rename also changes what
        // a click on this button does.
        if (PlayerPrefs.GetInt(MainPrefs.PREF_CHARACTER + charIndex) == 0)
        {
            buySystemObjects[BUY_SYSTEM_OBJ_BUTTON].GetComponent<Renderer>().material.mainTexture = buySystemTextures[BUY_SYSTEM_BUTTON_BUY];
            buySystemObjects[BUY_SYSTEM_OBJ_HINT].GetComponent<Renderer>().material.mainTexture = buySystemTextures[BUY_SYSTEM_HINT_BUY];
            buySystemObjects[BUY_SYSTEM_OBJ_BUTTON].name = BUTTON_BUY_NAME;
        }
        else
        {
            buySystemObjects[BUY_SYSTEM_OBJ_BUTTON].GetComponent<Renderer>().material.mainTexture = buySystemTextures[BUY_SYSTEM_BUTTON_PLAY];
            buySystemObjects[BUY_SYSTEM_OBJ_HINT].GetComponent<Renderer>().material.mainTexture = buySystemTextures[BUY_SYSTEM_HINT_PLAY];
            buySystemObjects[BUY_SYSTEM_OBJ_BUTTON].name = BUTTON_PLAY_NAME;
        }
    }

    public void BuyCharacter()
    {
        // Example: with money 130, buying leaves 30. With money 90, nothing changes and the
        // no-money hint is shown.
        if (money >= charactersCost)
        {
            PlayerPrefs.SetInt(MainPrefs.PREF_CHARACTER + charIndex, 1);
            money -= charactersCost;
            UpdateMoneyStatus();
            // The unlock flag is written first, so this call restores the real material and the
            // next call swaps the button to Play without changing charIndex.
            UpdateCharactersActivity();
            NewCharacterSelect(false, false);
            myAudio.PlayOneShot(audioBuy);
            PlayerPrefs.SetInt(MainPrefs.PREF_MONEY, money);
            PlayerPrefs.SetInt(MainPrefs.PREF_LAST_CHARACTER, charIndex);
            PlayerPrefs.Save();
        }
        else
        {
            hint.ShowHint(hint.HINT_NO_MONEY);
        }
    }

    public void SpawnCoins()
    {
        for (int i = 0; i < coinSpawner.Length; i++)
        {
            coinSpawner[i].SpawnCoins();
        }
    }

    private void UseLayoutSettings(bool landscape)
    {
        if (landscape)
        {
            leftPart.localPosition = leftPartLandscape;
            rightPart.localPosition = rightPartLandscape;
        }
        else
        {
            leftPart.localPosition = leftPartPortrait;
            rightPart.localPosition = rightPartPortrait;
        }
    }

	void Update ()
    {
        // Other orientations, such as face up or unknown, keep whatever layout is already applied.
        if ((Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown))
        {
            if (!portraitSetted)
            {
                UseLayoutSettings(false);
                portraitSetted = true;
                landscapeSetted = false;
            }
        }
        else if ((Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight))
        {
            if (!landscapeSetted)
            {
                UseLayoutSettings(true);
                landscapeSetted = true;
                portraitSetted = false;
            }
        }

        // The camera moves only during play. x snaps to the player, y keeps its starting value,
        // and z advances every frame. The distance is measured in 3D from the camera to the
        // player.
        if (!gameOver && !gamePaused)
        {
            float distance = Vector3.Distance(this.transform.position, player.gameObject.transform.position);
            cameraPos.x = player.gameObject.transform.position.x;

            // Example: at 60 frames per second, the camera moves 6/60 = 0.1 units per frame beyond
            // 22 units and 0.05 units otherwise.
            if (distance > longSpeedDist)
            {
                cameraPos.z += (Time.deltaTime * longSpeed);
            }
            else
            {
                cameraPos.z += (Time.deltaTime * speed);
            }

            this.transform.position = cameraPos;
        }

        if (Input.GetMouseButtonDown(0))
        {
            TouchScreenClick();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The quit check comes first. If it came after the pause branch, the gamePaused it
            // sets would make one press pause and then quit.
            if (!gameOver && gamePaused)
            {
                Application.Quit();
            }

            if (!gameOver && !gamePaused)
            {
                gamePaused = true;
                forms.ShowForm(MainPrefs.FORM_PAUSE);
            }
        }
	}

    private void TouchScreenClick()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // A hit button plays the click sound and shrinks to zero. Setting isClicked makes the
            // button grow back and then run its action. Any other hit plays a quiet touch sound,
            // and a miss plays nothing.
            if (hit.collider.GetComponent<ClickEffectButtonAction>() != null)
            {
                myAudio.PlayOneShot(audioButtonClick);
                hit.collider.GetComponent<ClickEffectButtonAction>().Resize();
                hit.collider.GetComponent<ClickEffectButtonAction>().isClicked = true;
            }
            else
            {
                myAudio.PlayOneShot(audioTouch, 0.05f);
            }
        }
    }
}
