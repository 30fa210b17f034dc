/*
 * Builds the game's scene in code and records three lookups that the command runner reads: prefabs
 * by name, canvases in creation order and pressable buttons with their click actions. Load resets
 * the host, clears those lookups, hands Build to the host and runs one frame. Build creates the
 * singletons, walls, audio and prefabs, then the gameplay objects that take prefab arrays, then
 * the canvases. It wires ComObj's canvas references last. Components get their serialized fields
 * through Add and Set, which write fields by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that a Unity scene file would hold, the way a scene load leaves it: every
/// [SerializeField] field set before any Awake or OnEnable runs. Sprites are blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Keyed by prefab name; building a second prefab with the same name replaces the entry.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    public static readonly List<GameObject> Canvases = new List<GameObject>();
    /// <summary>
    /// A list rather than a dictionary keeps build order and allows repeated names such as "Back"
    /// on several canvases.
    /// </summary>
    public static readonly List<KeyValuePair<GameObject, Action>> Buttons = new List<KeyValuePair<GameObject, Action>>();

    /// <summary>Loads the scene with its data in dataPath, then runs the first frame.</summary>
    public static void Load(string dataPath)
    {
        // The host is reset with the data path before the lookups are cleared and the scene is
        // rebuilt, so a second Load starts from an empty scene.
        EngineHost.Reset(dataPath);
        Prefabs.Clear();
        Canvases.Clear();
        Buttons.Clear();
        // Build is handed to EngineHost.Load rather than called here, and one frame then runs
        // before any command is read.
        EngineHost.Load(Build);
        EngineHost.Frame();
    }

    /// <summary>
    /// Order matters: prefabs must exist before the spawners that take them, and the canvases
    /// before ComObj's references are set.
    /// </summary>
    private static void Build()
    {
        Add<DataStorage>(Obj("DataStorage"));
        Add<AllData.StaticData>(Obj("StaticData"));
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        Add<UnityAds>(camera);
        Add<CheckExitButtonClicked>(camera);
        ComObj comObj = Add<ComObj>(Obj("ComObj"));
        Add<AdmobManager>(Obj("AdmobManager"));
        GoogleServices services = Add<GoogleServices>(Obj("GoogleServices"));
        Add<InAppPurchaseManager>(Obj("InAppPurchaseManager"));

        // The walls enclose x from 0 to 5.625 and y from 0 to 9.9. For example, the left wall is
        // centred at -0.5 and 1 wide, so it spans -1 to 0. The right wall, centred at 6.125, spans
        // 5.625 to 6.625. Each wall is tagged with its own name.
        Wall("TopCollider", 2.8125f, 10.4f, 7.625f, 1);
        Wall("BottomCollider", 2.8125f, -0.5f, 7.625f, 1);
        Wall("LeftCollider", -0.5f, 10, 1, 22);
        Wall("RightCollider", 6.125f, 10, 1, 22);
        Add<AudioSource>(Obj("PopAudio", null, "PopAudio"));
        Add<AudioSource>(Obj("CoinAudio", null, "CoinAudio"));
        // Music starts playing during the build, before any frame.
        Add<AudioSource>(Obj("MusicAudio", null, "MusicAudio")).Play();

        BuildPrefabs();
        // Six colours, then the coin bubble, in that order, form the normal spawn set.
        GameObject[] balls = { Prefabs["RedBubble"], Prefabs["OrangeBubble"], Prefabs["GreenBubble"], Prefabs["BlueBubble"],
            Prefabs["PurpleBubble"], Prefabs["YellowBubble"], Prefabs["CoinBubble"] };
        GameObject manager = Obj("GameManager");
        Add<GameManager>(manager);
        // Arrow1 to Arrow8, in order, as created by BuildPrefabs.
        Add<ArrowShoot>(manager, "mArrows", Enumerable.Range(1, 8).Select(i => Prefabs["Arrow" + i]).ToArray());
        Add<TouchScript>(manager);
        Add<BallSpawner>(manager, "mBallPrefabs", balls);
        Add<EffectBallsSpawner>(manager, "mEffectBalls", new[] { Prefabs["BombBubble"], Prefabs["ArrowBoomBubble"], Prefabs["HalfSpeedBubble"] });

        Add<CloudyWeather>(Obj("Cloud", null, null, -5, 8));
        GameObject mill = Obj("Mill", null, null, 4.5f, 1.5f);
        // The blade is created before RotateMill is added, so the mill's first child is the blade
        // and can be handed over as mMill.
        Add<Rigidbody2D>(Obj("Blade", mill)).gravityScale = 0;
        Add<RotateMill>(mill, "mMill", mill.transform.GetChild(0).gameObject);
        Add<BubblesGoingUpEffect>(Obj("BubblesUp"), "mBubbles", new[] { Prefabs["RisingBubble"] });
        GameObject loading = Obj("Loading");
        // The label is created as a child of Loading and passed to LoadingAnimation as its
        // loadingText.
        Add<LoadingAnimation>(loading, "loadingText", Label(loading, "Text", "Loading ..."));

        // One pause sprite is shared by the game canvas's pause button and the quit menu's
        // mPauseSprite.
        var pause = new Sprite { name = "Pause" };
        // The returned order must match the indexes used for ComObj's fields below.
        GameObject[] canvases = BuildCanvases(pause, services);
        Set(comObj, "mMainMenuCanvas", canvases[0]);
        Set(comObj, "mGameCanvas", canvases[1]);
        Set(comObj, "mGameOverCanvas", canvases[2]);
        Set(comObj, "mCoinsCanvas", canvases[3]);
        Set(comObj, "mBuyArrowsCanvas", canvases[4]);
        Set(comObj, "mBuyThemesCanvas", canvases[5]);
        Set(comObj, "mBuyCoinsCanvas", canvases[6]);
        Set(comObj, "mQuitGameCanvas", canvases[7]);
        Set(comObj, "mRateUsCanvas", canvases[8]);
        Set(comObj, "mPrePlayCanvas", canvases[9]);
        Set(comObj, "mLeaderboardsCanvas", canvases[10]);
        Set(comObj, "mGameManager", manager);
    }

    /// <summary>Masses and gravity scales give a human pace: bubbles fall in a few seconds, arrows climb in about one.</summary>
    private static void BuildPrefabs()
    {
        // The mini bubble has zero gravity, and the rising bubble's gravity scale of -0.1 makes it
        // drift upward.
        GameObject mini = Prefab("MiniBubble");
        Add<Rigidbody2D>(mini).gravityScale = 0;
        Add<SpriteRenderer>(mini);
        Add<MiniBubbleScript>(mini);
        GameObject explosion = Prefab("Explosion");
        Add<Animator>(explosion);
        Add<ExplosionEffect>(explosion);
        GameObject rising = Prefab("RisingBubble");
        Add<Rigidbody2D>(rising).gravityScale = -0.1f;
        Add<DestroyBubble>(rising);

        string[] colours = { "Red", "Orange", "Green", "Blue", "Purple", "Yellow" };
        // Radius grows by 0.1 per colour: Red 0.2, Orange 0.3, and so on up to Yellow 0.7.
        var bubbles = colours.Select((c, i) => Bubble(c + "Bubble", "Bubble", 0.2f + 0.1f * i)).ToList();
        bubbles.Add(Bubble("CoinBubble", "Bubble", 0.3f));
        foreach (string special in new[] { "BombBubble", "ArrowBoomBubble", "HalfSpeedBubble" })
        {
            // Effect bubbles share one radius of 0.35 and are tagged "EffectBubble".
            bubbles.Add(Bubble(special, "EffectBubble", 0.35f));
        }
        foreach (GameObject bubble in bubbles)
        {
            // Only "Bubble"-tagged prefabs get torque, meaning the six colours and the coin;
            // effect bubbles don't spin.
            if (bubble.tag == "Bubble")
            {
                Add<RigidbodyTorque>(bubble, "mTorqueValue", 50f);
            }
            // The list is complete here, so Take(5) is Red, Orange, Green, Blue and Purple; Yellow
            // and the coin are left out. Every bubble shares the same mini-bubble and explosion
            // prefabs.
            Add<BallDestroy>(bubble, "mBallPrefabs", bubbles.Take(5).ToArray(), "mMiniBubblePrefab", mini, "mExplosionEffectPrefab", explosion);
        }

        for (int i = 1; i <= 8; ++i)
        {
            // Eight arrow prefabs, Arrow1 to Arrow8, are all tagged "Arrow" and built the same
            // way.
            GameObject arrow = Prefab("Arrow" + i, "Arrow");
            Rigidbody2D body = Add<Rigidbody2D>(arrow);
            body.mass = 0.01f;
            body.gravityScale = 0;
            BoxCollider2D box = Add<BoxCollider2D>(arrow);
            box.size = new Vector2(0.1f, 0.8f);
            // The arrow's collider is a trigger, so it reports overlaps without pushing bubbles
            // physically.
            box.isTrigger = true;
            Add<ArrowDestroy>(arrow);
        }
    }

    private static GameObject Bubble(string name, string tag, float radius)
    {
        GameObject bubble = Prefab(name, tag);
        Rigidbody2D body = Add<Rigidbody2D>(bubble);
        // Mass 10 against the arrow's 0.01 means an arrow barely moves a bubble.
        body.mass = 10;
        body.gravityScale = 0.2f;
        Add<CircleCollider2D>(bubble).radius = radius;
        Add<BallMovement>(bubble);
        return bubble;
    }

    /// <summary>The canvases in ComObj's order: MainMenu, Game, GameOver, Coins, BuyArrows, BuyThemes, BuyCoins, QuitGame, RateUs, PrePlay, Leaderboards.</summary>
    private static GameObject[] BuildCanvases(Sprite pause, GoogleServices services)
    {
        // Only the main menu and the coins display start active; every other canvas waits for a
        // script to switch it on.
        GameObject menu = Canvas("MainMenuCanvas", true);
        GameObject game = Canvas("GameCanvas", false);
        GameObject over = Canvas("GameOverCanvas", false);
        GameObject coins = Canvas("CoinsCanvas", true);
        GameObject arrows = Canvas("BuyArrowsCanvas", false);
        GameObject themes = Canvas("BuyThemesCanvas", false);
        GameObject buyCoins = Canvas("BuyCoinsCanvas", false);
        GameObject quit = Canvas("QuitGameCanvas", false);
        GameObject rate = Canvas("RateUsCanvas", false);
        GameObject prePlay = Canvas("PrePlayCanvas", false);
        GameObject boards = Canvas("LeaderboardsCanvas", false);

        var menuManager = Add<MenuCanvasManager>(menu);
        // A manager is added before its buttons, because the buttons bind its methods as click
        // actions.
        Button(menu, "Play", menuManager.Play);
        Button(menu, "Leaderboards", menuManager.OpenLeaderboards);
        Button(menu, "Shop", menuManager.OpenBuy);
        var musicOn = new Sprite { name = "MusicOn" };
        GameObject music = Button(menu, "Music", menuManager.ToggleMusic);
        Add<Image>(music).sprite = musicOn;
        // Bonus and BonusAd start inactive.
        GameObject bonus = Button(menu, "Bonus", menuManager.BonusClicked, false);
        Add<BubblingEffect>(bonus, "animationFactor", 0.1f);
        GameObject bonusAd = Button(menu, "BonusAd", menuManager.ShowAd, false);
        GameObject timer = Obj("BonusTimer", menu);
        GameObject alert = Obj("BonusAlert", menu);
        alert.SetActive(false);
        Add<BonusAlertClose>(alert);
        // Arguments alternate field name and value, so each name must be followed by its value.
        Set(menuManager, "mMusicButton", music, "mMusicOn", musicOn, "mMusicOff", new Sprite { name = "MusicOff" },
            "mBonusTime", Label(timer, "BonusTime", ""), "mBonusTimer", timer, "mBonusCoin", bonus, "mBonusAlert", alert,
            "mBonusAd", bonusAd, "mBonusAlertText", Label(alert, "BonusAlertText", ""));

        var coinsManager = Add<CoinsCanvasManager>(coins, "mCoinText", Label(coins, "Coins", ""));
        Button(coins, "AddCoins", coinsManager.OpenBuyCoinsCanvas);

        var gameManager = Add<GameCanvasManager>(game);
        GameObject pauseButton = Button(game, "Pause", gameManager.PauseOrResume);
        pauseButton.tag = "InGamePauseButton";
        Add<Image>(pauseButton).sprite = pause;
        Set(gameManager, "mPlayPauseButton", pauseButton, "mPauseSprite", pause, "mPlaySprite", new Sprite { name = "Play" },
            "mScoreText", Label(game, "Score", ""));

        var overManager = Add<GameOverCanvasManager>(over);
        GameObject logo = Obj("ShotLogo", over);
        logo.SetActive(false);
        Set(overManager, "mCurrentScoreText", Label(over, "Score", ""), "mBestScoreText", Label(over, "Best", ""));
        GameObject reward = Button(over, "Reward", overManager.ShowAd);
        GameObject share = Button(over, "Share", overManager.Share);
        GameObject back = Button(over, "Back", overManager.BackToMainMenu);
        // Reward, share and back buttons plus the logo go into mOffScreenShot as one array.
        Set(overManager, "mRewardButton", reward, "mOffScreenShot", new[] { logo, reward, share, back });

        var prePlayManager = Add<PrePlayCanvasManager>(prePlay);
        Button(prePlay, "NoBoost", prePlayManager.PlayNoBoost);
        string[] prices = { "20", "30", "50", "50" };
        var boosts = new GameObject[4];
        for (int i = 0; i < 4; ++i)
        {
            // The for loop variable is shared by all iterations, so each lambda needs its own
            // copy; otherwise every boost would call PlayBoost(4).
            int stage = i;
            // Buttons are named "100", "400", "700" and "1600", and the label text reuses that
            // name, e.g. "START  WITH  400". Their prices are 20, 30, 50 and 50.
            boosts[i] = Button(prePlay, new[] { "100", "400", "700", "1600" }[i], () => prePlayManager.PlayBoost(stage));
            Label(boosts[i], "Price", prices[i]);
            Label(boosts[i], "Label", "START  WITH  " + boosts[i].name);
            Label(boosts[i], "Lock", "LOCKED");
        }
        Set(prePlayManager, "mBoostButtons", boosts, "mRewardAdButton", Button(prePlay, "Reward", prePlayManager.ShowAd));
        Button(prePlay, "Back", prePlayManager.BackToMenu);

        var arrowsManager = Add<ArrowsBuyCanvasManager>(arrows);
        string[] names = { "one", "two", "three", "four", "five", "six", "seven", "eight" };
        var arrowButtons = new GameObject[8];
        for (int i = 0; i < 8; ++i)
        {
            // This copy is needed for the same capture reason as stage above.
            string name = names[i];
            // Arrow buttons are built with a RectTransform, so Show prints their size.
            arrowButtons[i] = Button(arrows, name, () => arrowsManager.SelectOrBuy(name), true, true);
            Label(arrowButtons[i], "Price", "100");
            Label(arrowButtons[i], "Select", "SELECT");
        }
        GameObject upgrade = Button(arrows, "Upgrade", arrowsManager.UpgradeSpeed);
        Label(upgrade, "Label", "SPEED  UP");
        Label(upgrade, "Price", "");
        Obj("Coin", upgrade);
        // The "MAX" label starts hidden.
        Label(upgrade, "Max", "MAX").gameObject.SetActive(false);
        Button(arrows, "Themes", arrowsManager.OpenThemesCanvas);
        Button(arrows, "Back", arrowsManager.BackToMenuCanvas);
        Set(arrowsManager, "mBuyArrowButtons", arrowButtons, "mArrowSpeedValue", Label(arrows, "SpeedValue", ""), "mUpgradeButton", upgrade);
        // No script drives the themes screen: its Back button's onClick switches the canvases itself.
        Button(themes, "Back", () => { themes.SetActive(false); arrows.SetActive(true); });

        var buyCoinsManager = Add<BuyCoinsCanvasManager>(buyCoins);
        foreach (int amount in new[] { 1000, 2500, 5000 })
        {
            // A foreach variable is fresh per iteration, so each lambda keeps its own amount. The
            // buttons are named "1000", "2500" and "5000".
            Button(buyCoins, amount.ToString(), () => buyCoinsManager.BuyCoins(amount));
        }
        Set(buyCoinsManager, "mNoAdsButton", Button(buyCoins, "NoAds", buyCoinsManager.NoAds),
            "mPossiblePreviousCanvases", new[] { menu, prePlay, arrows, themes, over, boards });
        Button(buyCoins, "Exit", buyCoinsManager.ExitCanvas);

        var quitManager = Add<QuitMenuManager>(quit);
        Button(quit, "Yes", quitManager.YesClicked);
        Button(quit, "No", quitManager.NoClicked);
        Set(quitManager, "mHeadlineText", Label(quit, "Headline", ""), "mPauseSprite", pause,
            "mPossiblePreviousCanvases", new[] { menu, prePlay, arrows, themes, buyCoins, over, boards, rate });

        var rateManager = Add<RateUsCanvasManager>(rate);
        Set(rateManager, "mMainText", Label(rate, "Question", ""),
            "mYesText", Add<Text>(Button(rate, "Yes", rateManager.YesClicked), "text", "Yes"),
            "mNoText", Add<Text>(Button(rate, "No", rateManager.NoClicked), "text", "No"));

        var boardsManager = Add<LeaderboardsCanvasManager>(boards);
        Set(boardsManager, "mBestScore", Label(boards, "Best", ""), "mOverallScore", Label(boards, "Overall", ""),
            "mCheckYourFriendsButton", Button(boards, "Friends", services.ShowLeaderboard),
            "mAchivementsButton", Button(boards, "Achievements", services.ShowAchievements));
        Button(boards, "Back", boardsManager.BackToMainMenu);

        return new[] { menu, game, over, coins, arrows, themes, buyCoins, quit, rate, prePlay, boards };
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or to the
    /// world when the parent is null. A null tag keeps the new object's default tag.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.tag = tag ?? go.tag;
        return go;
    }

    private static GameObject Prefab(string name, string tag = null)
    {
        GameObject prefab = Obj(name, null, tag);
        // The object goes to EngineHost.MakePrefab before it is registered under its name.
        EngineHost.MakePrefab(prefab);
        Prefabs[name] = prefab;
        return prefab;
    }

    private static void Wall(string name, float x, float y, float width, float height)
    {
        Add<BoxCollider2D>(Obj(name, null, name, x, y)).size = new Vector2(width, height);
    }

    private static GameObject Canvas(string name, bool active)
    {
        GameObject canvas = Obj(name);
        Add<Canvas>(canvas);
        // The Canvas component is added before activation is set, and the canvas joins the
        // Canvases list whether active or not.
        canvas.SetActive(active);
        Canvases.Add(canvas);
        return canvas;
    }

    /// <summary>A button the press command can click, calling what the scene's onClick would.</summary>
    private static GameObject Button(GameObject parent, string name, Action onClick, bool active = true, bool rect = false)
    {
        // No UI Button component is added. Pressing works only through the Buttons list, whose
        // action is whatever this call was given.
        GameObject button = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        button.transform.parent = parent.transform;
        button.SetActive(active);
        Buttons.Add(new KeyValuePair<GameObject, Action>(button, onClick));
        return button;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        return Add<Text>(Obj(name, parent), "text", text);
    }

    /// <summary>Adds a component and sets its fields by name, as Unity's loader does from a scene file.</summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    private static void Set(Component component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Looks up public and non-public instance fields on the component's runtime type. A
            // name that doesn't exist there makes GetField return null, so the SetValue call
            // throws, and an odd count of arguments runs past the array.
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
    }
}
