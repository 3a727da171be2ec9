using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Leaderboard;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene with PlayerPrefs cleared and plays it through Input.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Gathers all Console output. The ad, URL, leaderboard and notification checks search this
    /// text.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// An expression-bodied property is evaluated on every access. After the scene reloads, it
    /// returns the new camera's component, which the replay test relies on.
    /// </summary>
    private static CameraMovement Main => Camera.main.GetComponent<CameraMovement>();
    /// <summary>
    /// Returns the preview character on the start screen and, once Play is tapped, the spawned
    /// player.
    /// </summary>
    private static Transform Shown => GameObject.FindWithTag(MainPrefs.PLAYER).transform;

    public GameTests()
    {
        // Redirected before Restart so that output written at start-up, such as interstitial loads
        // and notifications, is captured.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // Vungle's fields are static and would otherwise carry over from earlier tests. This gives
        // one video that is watched to its end.
        Vungle.inventory = 1;
        Vungle.watchedToEnd = true;
        PlayGamesPlatform.signedIn = false;
        PlayGamesPlatform.bestScores.Clear();
        // Starts as a non-Android platform. The notification test switches to Android to compare
        // the two.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Input.deviceOrientation = DeviceOrientation.Unknown;
        Restart();
    }

    /// <summary>A new start of the game, as after quitting it.</summary>
    private static void Restart()
    {
        // Cleared before each start so that every call counts as a new launch. The rate-form test
        // counts launches through repeated Restart calls.
        Badge.appStartedValue = false;
        Play.Start();
    }

    /// <summary>
    /// Runs up to 300 frames and returns the 1-based number of the first frame after which the
    /// condition holds, or -1 if it never holds. The car test divides this count by 30 to compare
    /// it with seconds.
    /// </summary>
    private static int FramesUntil(Func<bool> condition)
    {
        for (int i = 1; i <= 300; i++)
        {
            Host.Frame();
            // The condition is checked after the frame, so a condition that is already true still
            // costs one frame and returns 1.
            if (condition()) return i;
        }
        return -1;
    }

    /// <summary>
    /// After 42 money and character 7 are saved, a restart shows "42$". Character 7 was never
    /// bought, so it is shown in the Blackness material with a Buy button.
    /// </summary>
    [Fact]
    public void StartScreenShowsSavedMoneyLastCharacterAndOwnership()
    {
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_START));
        Assert.Equal(MainPrefs.BUTTON_PLAY, Main.buySystemObjects[0].name);
        Assert.Equal("PlayHint", Play.TextureOf(Main.buySystemObjects[1]));

        PlayerPrefs.SetInt(MainPrefs.PREF_MONEY, 42);
        PlayerPrefs.SetInt(MainPrefs.PREF_LAST_CHARACTER, 7);
        Restart();
        Assert.Equal("42$", Main.mainMoneyGUI[0].text);
        Assert.Equal("PlayerCharacter7", Shown.name);
        Assert.Equal("Blackness", Shown.GetComponentInChildren<Renderer>().material.name);
        Assert.Equal(MainPrefs.BUTTON_BUY, Main.buySystemObjects[0].name);
        Assert.Equal("BuyHint", Play.TextureOf(Main.buySystemObjects[1]));
    }

    /// <summary>
    /// Back from character 0 wraps to 50, and Next from 50 wraps to 0.
    /// </summary>
    [Fact]
    public void NextAndBackWrapAtBothEnds()
    {
        Play.Tap(MainPrefs.BUTTON_BACK);
        Assert.Equal("PlayerCharacter50", Shown.name);
        Play.Tap(MainPrefs.BUTTON_NEXT);
        Assert.Equal("PlayerCharacter0", Shown.name);
    }

    /// <summary>
    /// Buying character 1 with 0 money shows the no-money hint, saves nothing, and the hint is
    /// hidden within two seconds. With 150 money, the purchase saves an ownership flag of 1 and
    /// leaves 150 − 100 = 50, both saved and shown.
    /// </summary>
    [Fact]
    public void BuyNeedsHundredAndSavesTheCharacter()
    {
        Play.Tap(MainPrefs.BUTTON_NEXT);
        Play.Tap(MainPrefs.BUTTON_BUY);
        Renderer hint = Main.hint.GetComponent<Renderer>();
        Assert.True(hint.enabled);
        Assert.Equal("NoMoneyHint", Play.TextureOf(hint.gameObject));
        Assert.Equal(0, PlayerPrefs.GetInt(MainPrefs.PREF_CHARACTER + 1));
        Play.Wait(2);
        Assert.False(hint.enabled);

        // Sets money directly so it does not have to be earned in a run.
        Main.money = 150;
        Play.Tap(MainPrefs.BUTTON_BUY);
        Assert.Equal(1, PlayerPrefs.GetInt(MainPrefs.PREF_CHARACTER + 1));
        Assert.Equal(50, PlayerPrefs.GetInt(MainPrefs.PREF_MONEY));
        Assert.Equal("50$", Main.mainMoneyGUI[0].text);
        Assert.Equal(MainPrefs.BUTTON_PLAY, Main.buySystemObjects[0].name);
        Assert.Equal("Character1", Shown.GetComponentInChildren<Renderer>().material.name);
    }

    [Fact]
    public void PlaySpawnsThePlayerAndTheCameraFollows()
    {
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Assert.NotNull(Shown.GetComponent<Player>());
        Assert.Equal(GameObject.Find(MainPrefs.PLAYER_SPAWN_POINT).transform.position, Shown.position);
        Assert.Null(GameObject.Find(MainPrefs.FORM_START));
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_MAIN_GUI));
        // The number of pieces minus one is the number of occurrences, so this checks for exactly
        // two loads.
        Assert.Equal(2, output.ToString().Split("Interstitial ad loaded").Length - 1);
        Assert.Contains("Interstitial ad destroyed", output.ToString());

        float cameraZ = Main.transform.position.z;
        // A swipe of 3 must leave the camera at x = 1 after half a second, while it still moves
        // forward in z.
        Play.Swipe(3);
        Play.Wait(0.5f);
        Assert.Equal(1, Main.transform.position.x);
        Assert.True(Main.transform.position.z > cameraZ);
    }

    /// <summary>
    /// The run starts with 10 saved money and Google Play signed in. A tap followed by a left swipe
    /// puts the player at (-1, 0, 1).
    /// </summary>
    [Fact]
    public void ARunTakesCoinsAndEndsOnACar()
    {
        PlayGamesPlatform.signedIn = true;
        PlayerPrefs.SetInt(MainPrefs.PREF_MONEY, 10);
        Restart();
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Transform player = Shown;
        Play.Tap();
        Play.Swipe(-3);
        Assert.Equal(new Vector3(-1, 0, 1), player.position);

        GameObject coin = GameObject.Find(MainPrefs.COIN_OBJ);
        // Placing the coin one unit ahead means the next forward tap collects it. That is the
        // second tap, so the player reaches z = 2.
        coin.transform.position = player.position + new Vector3(0, 0, 1);
        Play.Tap();
        Assert.Equal(1, player.GetComponent<Player>().money);
        Play.Wait(0.6f);
        Assert.Equal(0, coin.transform.localScale.x);
        Assert.DoesNotContain(coin, Host.objects);

        // Putting the front car on the player forces a crash on the next frame. Saved money
        // becomes 10 + 1 = 11, and the two forward taps record a best score of 2.
        GameObject.Find("CarFront").transform.position = player.position;
        Host.Frame();
        Assert.True(Main.gameOver);
        Assert.Equal(11, PlayerPrefs.GetInt(MainPrefs.PREF_MONEY));
        Assert.Equal("11$", Main.mainMoneyGUI[1].text);
        Assert.Equal(2, PlayGamesPlatform.bestScores[GPGSIds.leaderboard_road_craft]);
        Assert.Null(GameObject.Find(MainPrefs.FORM_MAIN_GUI));
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_GAME_OVER));
    }

    [Fact]
    public void CoinsAreSpawnedAheadAndAgainAfter180Units()
    {
        Transform spawner = Main.coinSpawner[0].transform;
        float startZ = spawner.position.z;
        Vector3[] coins = Host.objects.Where(o => o.GetComponent<Coin>() != null && o.activeInHierarchy).Select(o => o.transform.position).ToArray();
        // The modulo keeps only coins at whole 25-unit steps from the spawner, giving eight coins
        // at startZ, startZ + 25, and so on up to startZ + 175.
        Vector3[] first = coins.Where(c => c.z >= startZ && (c.z - startZ) % 25 == 0).ToArray();
        Assert.Equal(Enumerable.Range(0, 8).Select(i => startZ + 25 * i), first.Select(c => c.z).OrderBy(z => z));
        Assert.All(first, c => Assert.InRange(c.x, Main.transform.position.x - 8, Main.transform.position.x + 8));
        Assert.Equal(startZ, spawner.position.z);

        // All cars are removed so that none can end the run during the taps.
        foreach (GameObject car in Host.objects.Where(o => o.GetComponent<Car>() != null)) UnityEngine.Object.Destroy(car);
        float furthest = coins.Max(c => c.z);
        Func<float> furthestNow = () => Host.objects.Where(o => o.GetComponent<Coin>() != null).Max(o => o.transform.position.z);
        Play.Tap(MainPrefs.BUTTON_PLAY);
        // The check runs before each tap, so it covers 0 to 179 taps. The check after the loop
        // covers the 180th tap.
        for (int i = 0; i < 180; i++)
        {
            Assert.Equal(furthest, furthestNow());
            Play.Tap();
            Play.Wait(0.2f);
        }
        Assert.False(Main.gameOver);
        Assert.True(furthestNow() > furthest);
    }

    [Fact]
    public void CarsDriveWaitTurnAndLeave()
    {
        Transform turning = GameObject.Find("CarTurning").transform;
        Vector3 turnPoint = GameObject.Find(MainPrefs.TURN_POINT).transform.position;
        // Each of 30 trials puts the turning car on the turn point facing 0 and reads its heading
        // after one frame, then moves it 3 units past the point. Exactly the distinct headings 0
        // and 90 must appear, so across the trials the car both turns and goes straight.
        float[] headings = Enumerable.Range(0, 30).Select(i =>
        {
            turning.eulerAngles = Vector3.zero;
            turning.position = turnPoint;
            Host.Frame();
            float heading = turning.eulerAngles.y;
            turning.position = turnPoint + new Vector3(0, 0, 3);
            Host.Frame();
            return heading;
        }).Distinct().OrderBy(h => h).ToArray();
        Assert.Equal(new float[] { 0, 90 }, headings);

        Transform rear = GameObject.Find("CarRear").transform;
        Transform front = GameObject.Find("CarFront").transform;
        turning.eulerAngles = Vector3.zero;
        // Puts the turning car one unit ahead of the rear car in z.
        turning.position = rear.position + new Vector3(0, 0, 1);
        float x = rear.position.x;
        Play.Tap(MainPrefs.BUTTON_PLAY);
        // Starting a run moves the rear car toward lower x on the lane at z = 6.
        Assert.True(rear.position.x < x);
        Assert.Equal(6, rear.position.z);
        x = rear.position.x;
        // Waits for the first frame in which the rear car's x does not change, meaning it has
        // stopped. It must then be between 0 and 1.1 units behind the front car.
        FramesUntil(() => { bool stopped = rear.position.x == x; x = rear.position.x; return stopped; });
        Assert.InRange(rear.position.x - front.position.x, 0, 1.1f);
        // Frames until it moves again, divided by 30, must fall between 0.3 and 0.45. That is 9 to
        // 13 frames.
        Assert.InRange(FramesUntil(() => rear.position.x != x) / 30f, 0.3f, 0.45f);

        // With both cars facing 359.5 degrees and the rear car one unit further along z, its z
        // must not change over a frame.
        rear.eulerAngles = front.eulerAngles = new Vector3(0, 359.5f, 0);
        rear.position = front.position + new Vector3(0, 0, 1);
        Host.Frame();
        float z = rear.position.z;
        Host.Frame();
        Assert.Equal(z, rear.position.z);

        // At x = -30, one frame is enough for the car to be removed from Host.objects.
        rear.position = new Vector3(-30, 0, 6);
        Host.Frame();
        Assert.DoesNotContain(rear.gameObject, Host.objects);
    }

    [Fact]
    public void PauseAndResumeByButtonAndEscape()
    {
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Play.Tap(MainPrefs.BUTTON_PAUSE);
        Assert.True(Main.gamePaused);
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_PAUSE));
        // While the game is paused, a tap and half a second must move neither the camera nor the
        // player.
        float cameraZ = Main.transform.position.z;
        Play.Tap();
        Play.Wait(0.5f);
        Assert.Equal(cameraZ, Main.transform.position.z);
        Assert.Equal(0, Shown.position.z);

        Play.Tap(MainPrefs.BUTTON_RESUME);
        Assert.False(Main.gamePaused);
        Assert.Null(GameObject.Find(MainPrefs.FORM_PAUSE));
        Play.Key(KeyCode.Escape);
        Assert.True(Main.gamePaused);
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_PAUSE));

        Play.Tap(MainPrefs.BUTTON_RESUME);
        // Six seconds without input end the run. Escape then neither quits nor opens the pause
        // form. Only after a restart does Escape on the start screen quit.
        Play.Wait(6);
        Assert.True(Main.gameOver);
        Play.Key(KeyCode.Escape);
        Assert.False(Host.quit);
        Assert.Null(GameObject.Find(MainPrefs.FORM_PAUSE));

        Restart();
        Play.Key(KeyCode.Escape);
        Assert.True(Host.quit);
    }

    [Fact]
    public void ReplayShowsTheInterstitialAndReloadsKeepingOneBadgeImages()
    {
        // The texture object is kept so that the check after the reload can compare instances, not
        // just names.
        Texture badge = GameObject.Find(MainPrefs.BADGE_1).GetComponent<Renderer>().material.mainTexture;
        CameraMovement before = Main;
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Play.Wait(6);
        Play.Tap(MainPrefs.BUTTON_REPLAY);
        Assert.Contains("Interstitial ad shown", output.ToString());
        Assert.NotSame(before, Main);
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_START));
        // After the reload, exactly one BadgeImages object exists, and badge 1 still uses the same
        // texture instance.
        Assert.Single(Host.objects, o => o.GetComponent<BadgeImages>() != null);
        Assert.Same(badge, GameObject.Find(MainPrefs.BADGE_1).GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void VideoRewardsCoinsOnceThenShowsTheNoVideoHint()
    {
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Play.Wait(6);
        Play.Tap(MainPrefs.BUTTON_VIDEO);
        int reward = Main.money;
        // The first video pays between 21 and 53 coins. The amount is saved and shown in the
        // Reward text while the game-over form is hidden.
        Assert.InRange(reward, 21, 53);
        Assert.Equal(reward, PlayerPrefs.GetInt(MainPrefs.PREF_MONEY));
        Assert.Equal(reward + "$", GameObject.Find("Reward").GetComponent<TextMesh>().text);
        Assert.Null(GameObject.Find(MainPrefs.FORM_GAME_OVER));

        Play.Tap(MainPrefs.BUTTON_VIDEO_REWARD_OK);
        Assert.Equal(reward + "$", Main.mainMoneyGUI[0].text);
        Play.Tap(MainPrefs.BUTTON_PLAY);
        Play.Wait(6);
        Play.Tap(MainPrefs.BUTTON_VIDEO);
        Assert.Equal(reward, Main.money);
        Assert.Equal("NoVideoHint", Play.TextureOf(Main.hint.gameObject));

        Vungle.inventory = 1;
        // A video is available again but closed early, so the saved money must stay the same.
        Vungle.watchedToEnd = false;
        Play.Tap(MainPrefs.BUTTON_VIDEO);
        Assert.Equal(reward, PlayerPrefs.GetInt(MainPrefs.PREF_MONEY));
    }

    [Fact]
    public void RateFormComesEveryThirdStartUntilRated()
    {
        // The constructor's start was launch 1, so this is launch 2 and shows no rate form. The
        // next restart, launch 3, shows the form instead of the start form.
        Restart();
        Assert.Null(GameObject.Find(MainPrefs.FORM_RATE));
        Restart();
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_RATE));
        Assert.Null(GameObject.Find(MainPrefs.FORM_START));
        Play.Tap(MainPrefs.BUTTON_X);
        Assert.Null(GameObject.Find(MainPrefs.FORM_RATE));
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_START));

        // These are launches 4 to 6, so the form appears again at 6. OK opens the rating URL and
        // saves 5, and launches 7 to 9 then show no form.
        Restart();
        Restart();
        Restart();
        Play.Tap(MainPrefs.BUTTON_OK);
        Assert.Contains("Open URL: " + MainPrefs.URL_RATING, output.ToString());
        Assert.Equal(5, PlayerPrefs.GetInt(MainPrefs.PREF_RATE));
        Assert.NotNull(GameObject.Find(MainPrefs.FORM_START));
        Restart();
        Restart();
        Restart();
        Assert.Null(GameObject.Find(MainPrefs.FORM_RATE));
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Play.Tap(MainPrefs.BUTTON_GOOGLE);
        Play.Tap(MainPrefs.BUTTON_APPS);
        Play.Tap(MainPrefs.BADGE_1);
        Play.Tap(MainPrefs.BADGE_2);
        // Exactly these four URLs must be printed, in tap order. Substring(10) removes the
        // ten-character prefix "Open URL: ".
        Assert.Equal(new[] { MainPrefs.LINK_GOOGLE_PLUS, MainPrefs.LINK_MORE_GAMES, Badge.url_1, Badge.url_2 },
            output.ToString().Split('\n').Where(l => l.StartsWith("Open URL: ")).Select(l => l.Substring(10).Trim()));
    }

    [Fact]
    public void LeaderboardSignsInAndOutAndShowsTheBest()
    {
        string board = $"Leaderboard {GPGSIds.leaderboard_road_craft}: best ";
        // Opening the leaderboard signs in and prints a best score of 0. The login button then
        // toggles sign-in off and back on.
        Play.Tap(MainPrefs.BUTTON_LEADERBOARD);
        Assert.True(PlayGamesPlatform.signedIn);
        Assert.Contains(board + 0, output.ToString());
        Play.Tap(MainPrefs.BUTTON_GOOGLE_PLAY_LOGIN);
        Assert.False(PlayGamesPlatform.signedIn);
        Play.Tap(MainPrefs.BUTTON_GOOGLE_PLAY_LOGIN);
        Assert.True(PlayGamesPlatform.signedIn);

        Play.Tap(MainPrefs.BUTTON_PLAY);
        Play.Tap();
        Play.Tap();
        Play.Wait(6);
        Play.Tap(MainPrefs.BUTTON_LEADERBOARD);
        // Two forward taps in a run that ends within six seconds raise the printed best score to
        // 2.
        Assert.Contains(board + 2, output.ToString());
    }

    [Fact]
    public void OrientationMovesTheLayoutOnceForEachChange()
    {
        Play.Turn(DeviceOrientation.LandscapeLeft);
        Assert.Equal(new Vector3(-1.1f, 0.88f, -0.27f), Main.leftPart.localPosition);
        Assert.Equal(new Vector3(1.1f, 0.84f, -0.27f), Main.rightPart.localPosition);
        Main.leftPart.localPosition = Vector3.zero;
        // A manual change survives a frame, so the layout moves only when the orientation changes,
        // not on every frame.
        Host.Frame();
        Assert.Equal(Vector3.zero, Main.leftPart.localPosition);
        Play.Turn(DeviceOrientation.Portrait);
        Assert.Equal(new Vector3(-0.5f, 1, 0), Main.leftPart.localPosition);
        Assert.Equal(new Vector3(0.51f, 0.967f, 0), Main.rightPart.localPosition);
    }

    [Fact]
    public void NotificationGoesToTheDeviceOnAndroidOnly()
    {
        Assert.DoesNotContain("Android:", output.ToString());
        Application.platform = RuntimePlatform.Android;
        Restart();
        // On Android, exactly one showNotification line carries the arguments 7200000 and 371158.
        Assert.Single(output.ToString().Split('\n'), l => l.Contains("showNotification(") && l.Contains(", 7200000, 371158, "));
        // The same split-count method counts four Dispose calls.
        Assert.Equal(4, output.ToString().Split(".Dispose()").Length - 1);
    }
}
