/*
 * Builds the four scenes' object trees in code and registers each builder with Engine under a
 * scene name and a build index, so loading a scene runs its builder. Builders make objects through
 * the small helpers at the end, fill the components' public fields with fixed values, and wire
 * button listeners straight to component methods. The order objects are created in matters, as the
 * ship items show, because it sets the order in which their Start methods run. Templates for
 * pools, ships and layout pages sit under an inactive "Prefabs" root, so they are never active in
 * the hierarchy themselves. Sprites are only named, and clips are silent clips of a given length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the four scenes as Unity would load them: the objects, the inspector values and the
/// onClick listeners the inspector holds. Prefabs sit under an inactive root; art and sound are blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The names here must match the ones other code uses, such as the "ShipSelectionScene" check
    /// in Program.Show.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Splash", 0, Splash);
        Engine.RegisterScene("ShipSelectionScene", 1, ShipSelectionScene);
        Engine.RegisterScene("Main", 2, MainScene);
        Engine.RegisterScene("Feedback", 3, Feedback);
    }

    /// <summary>
    /// Manager objects are created at the root before any canvas, and the interface comes after
    /// them.
    /// </summary>
    static void Splash()
    {
        MainCamera();
        Add<SaveGameController>("SaveGameController");
        Add<AnalyticsManager>("AnalyticsManager");
        Add<GPGSManager>("GPGSManager");
        var menuSound = Add<MenuSoundPlayer>("MenuSoundPlayer");
        // The menu music source is added to the player's own object and set to loop over a silent
        // 120-second clip.
        menuSound.MenuSource = menuSound.gameObject.AddComponent<AudioSource>();
        menuSound.MenuSource.loop = true;
        menuSound.MenuClip = Sound("MenuMusic", 120);
        Add<LanguageManager>("LanguageManager");
        var scenes = Add<SceneController>("SceneController");

        var canvas = Canvas();
        Add<HueChanger>("Background", canvas, typeof(Image)).speed = 0.1f;
        var main = Panel("MainPanel", canvas);
        var settings = Panel("SettingsPanel", canvas, false);
        // The main panel is also set as the panel currently open, because it is the only panel
        // created active here.
        scenes.MainPanel = scenes.CurrentlyOpenedPanel = main;
        // The loading panel starts hidden and holds only a "Loading..." label.
        scenes.loadingPanel = Panel("LoadingPanel", canvas, false);
        Label("LoadingText", scenes.loadingPanel.transform, "Loading...");

        // Translated gives the Play button a TranslatableButton with id "play" and a child title
        // label named "PlayTitle".
        Translated(Button("Play", main.transform, scenes.PlayButtonClicked), "play");
        // The lambda passes the settings panel, because onClick listeners take no arguments.
        var settingsButton = Button("Settings", main.transform, () => scenes.ButtonClicked(settings));
        Translated(settingsButton, "settings");
        Button("Feedback", main.transform, scenes.LoadMenu);
        var splashUI = main.AddComponent<SplashUIManager>();
        splashUI.SettingsButton = settingsButton;
        // These three buttons get no listeners here; SplashUIManager only receives references to
        // them.
        splashUI.ShareButton = Button("Share", main.transform);
        splashUI.AchievementButton = Button("Achievements", main.transform);
        splashUI.LeaderboardButton = Button("Leaderboard", main.transform);
        main.AddComponent<MainSceneValues>().HighscoreText = Label("HighscoreText", main.transform);

        var music = Toggle("Music", settings.transform);
        // Toggle has already added SwapImage as a listener, and this adds the music handler as a
        // second one.
        music.onClick.AddListener(music.GetComponent<ToggleButtonController>().MusicChange);
        var sound = Toggle("Sound", settings.transform);
        sound.onClick.AddListener(sound.GetComponent<ToggleButtonController>().SoundChange);
        Button("Back", settings.transform, scenes.ReturnButtonClicked);
    }

    /// <summary>
    /// The shop scene. The ship items, then the controller and its panels, then the bonus shop and
    /// a scroll test page are created in that order.
    /// </summary>
    static void ShipSelectionScene()
    {
        Add<ShipSelection>("ShipSelection");
        var canvas = Canvas();
        var coinText = Label("CoinText", canvas);

        // The ship items come before the controller, so their Start runs first.
        var holder = Object("ShipItemHolder", canvas, "ShipItemHolder");
        // The three arrays run in parallel by ship index: ship 0 is "Arrow" at cost 0, ship 2 is
        // "Titan" at cost 500.
        string[] names = { "Arrow", "Falcon", "Titan" };
        int[] costs = { 0, 200, 500 };
        string[] infos = { "The starter ship", "Quick and light", "Heavy armour" };
        for (int i = 0; i < names.Length; i++)
        {
            // Each child name carries the ship index, for example Ship1Cost and BuyShip1, so
            // Program's click and show commands can tell the ships apart.
            var ship = Add<ShipItem>("Ship" + i, holder.transform);
            ship.ShipIndex = i;
            ship.Name = names[i];
            ship.Image = Art(names[i]);
            ship.Cost = costs[i];
            ship.InfoText = infos[i];
            Label("Ship" + i + "Name", ship.transform, names[i]);
            ship.CoinImage = Add<Image>("Ship" + i + "CoinImage", ship.transform).gameObject;
            ship.CoinText = Label("Ship" + i + "Cost", ship.transform);
            // The "Owned" panel starts inactive.
            ship.BoughtImage = Panel("Ship" + i + "Bought", ship.transform, false);
            Label("Ship" + i + "Owned", ship.BoughtImage.transform, "Owned");
            ship.InfoField = Label("Ship" + i + "Info", ship.transform);
            ship.BuyButton = Button("BuyShip" + i, ship.transform, ship.BuyShip).gameObject;
        }

        var controller = Add<ShipSelectionController>("ShipSelectionController", canvas);
        // All dialogs and shop panels are children of the controller's own object.
        var panels = controller.transform;
        controller.CoinText = coinText;
        controller.DoNotOwnPanel = Panel("DoNotOwnPanel", panels);
        Label("DoNotOwnText", controller.DoNotOwnPanel.transform, "You don't own this ship");
        Button("CloseDoNotOwn", controller.DoNotOwnPanel.transform, controller.CloseDoNotOwnPanel);
        controller.InsufficientPanel = Panel("InsufficientPanel", panels);
        Label("InsufficientText", controller.InsufficientPanel.transform, "Not enough coins");
        Button("CloseInsufficient", controller.InsufficientPanel.transform, controller.CloseInsufficientPanel);

        // The Buy and ClosePopup buttons call the controller, not the popup.
        var popup = Add<BuyPopup>("BuyShipPanel", panels);
        popup.Header = Label("Header", popup.transform, "Special offer");
        popup.ShipName = Label("ShipName", popup.transform);
        popup.ShipImage = Add<Image>("ShipImage", popup.transform);
        popup.ShipCost = Label("ShipCost", popup.transform);
        popup.ShipInfo = Label("ShipInfo", popup.transform);
        Button("Buy", popup.transform, controller.BuyShipFromPanel);
        Button("ClosePopup", popup.transform, controller.ClosePanel);
        controller.BuyShipPanel = popup;

        controller.PowerupPanel = Panel("PowerupPanel", panels);
        // The four bonus buttons go in the powerup panel, and their cost labels are returned in
        // the order Magnet, Shield, Multiplier, Health.
        var bonusTexts = BonusButtons(controller.PowerupPanel.transform);
        Button("Play", controller.PowerupPanel.transform, controller.LoadGame);

        // Its four buttons get no listeners here; the controller only holds references to them.
        var settings = Add<SettingsPanelController>("SettingsPanel", panels);
        settings.OnImage = Art("On");
        settings.OffImage = Art("Off");
        settings.MusicButton = Button("Music", settings.transform);
        settings.SFXButton = Button("SFX", settings.transform);
        settings.VibrationButton = Button("Vibration", settings.transform);
        settings.OkButton = Button("Ok", settings.transform);
        settings.ShipSelectionController = controller;
        controller.SettingsPanel = settings.gameObject;

        controller.NextButton = Button("Next", panels, controller.ShowPowerupPanel).gameObject;
        // The carousel's GoRight moves SelectedShipIndex forward by one and wraps to 0 after the
        // last ship.
        controller.prof = Add<CreateProfile>("Carousel", panels);
        Button("Right", panels, controller.prof.GoRight);
        controller.MenuButton = Button("Menu", panels);
        controller.SettingsButton = Button("Settings", panels);

        var buyAnim = Panel("BuyAnim", canvas);
        // The costs line up with BonusButtons' indices: Magnet 50, Shield 75, Multiplier 100,
        // Health 150. All three timed bonuses get 10.
        var bonus = Add<BonusPowerupManager>("BonusPowerupManager");
        bonus.MagnetCost = 50;
        bonus.ShieldCost = 75;
        bonus.MultiplierCost = 100;
        bonus.HealthCost = 150;
        bonus.bonusMagnetTime = bonus.bonusShieldTime = bonus.bonusMultiplierTime = 10;
        // The same coin label is shared by the controller, the bonus manager and ObjectHolder, so
        // any of them can overwrite what the others wrote.
        bonus.CoinText = coinText;
        (bonus.MagnetText, bonus.ShieldText, bonus.MultiplierText, bonus.HealthText) = (bonusTexts[0], bonusTexts[1], bonusTexts[2], bonusTexts[3]);
        bonus.buyAnim = buyAnim;
        bonus.buyAnimText = Label("BuyAnimText", buyAnim.transform);
        // ObjectHolder gets the same four cost labels and the same buy animation objects as
        // BonusPowerupManager.
        var objects = Add<ObjectHolder>("ObjectHolder");
        objects.CoinTextt = coinText;
        (objects.MagnetText, objects.ShieldText, objects.MultiplierText, objects.HealthText) = (bonusTexts[0], bonusTexts[1], bonusTexts[2], bonusTexts[3]);
        objects.buyAnim = buyAnim;
        objects.buyAnimText = bonus.buyAnimText;

        canvas.gameObject.AddComponent<Canvas>();
        var snap = Add<ScrollSnap>("ScrollSnap", canvas);
        // The scaler and the grid layout it drives sit on the same object as ScrollSnap.
        snap.gameObject.AddComponent<ScrollSnapScaler>().GridLayoutGroup = snap.gameObject.AddComponent<GridLayoutGroup>();
        // The page is created under its own new inactive Prefabs root, so it stays a template that
        // Add and Remove work from.
        var page = Add<LayoutElement>("Page", Prefabs());
        Label("PageText", page.transform, "Page");
        // layoutElementPrefab is a private field, so SetSerialized writes it by reflection, as the
        // inspector would.
        SetSerialized(Add<AddElement>("Add", canvas, typeof(Image), typeof(Button)), "layoutElementPrefab", page);
        SetSerialized(Add<RemoveElement>("Remove", canvas, typeof(Image), typeof(Button)), "layoutElementPrefab", page);
    }

    /// <summary>
    /// The game scene. It builds the world references, the spawn points, the pooled templates, the
    /// audio and then the whole interface.
    /// </summary>
    static void MainScene()
    {
        var shake = MainCamera().AddComponent<CameraShake>();
        shake.duration = 0.1f;
        shake.magnitude = 0.2f;
        // The tagged reference points sit at y 4 and -4, at x -6.
        Object("UpperRef", null, "UpperRef").transform.position = new Vector3(-6, 4, 0);
        Object("LowerRef", null, "LowerRef").transform.position = new Vector3(-6, -4, 0);
        // The destination at x -12 lies left of the camera at x 0, opposite the spawn points at x
        // 12.
        var destination = Object("Destination");
        destination.transform.position = new Vector3(-12, 0, 0);
        var spawns = Enumerable.Range(0, 10).Select(i => Object("SpawnPosition" + i)).ToList();
        // Ten spawn points are spread evenly from y -4 to 4: i*8/9 gives -4 for i = 0 and 4 for i
        // = 9, a step of about 0.89.
        for (int i = 0; i < spawns.Count; i++) spawns[i].transform.position = new Vector3(12, -4 + i * 8f / 9, 0);
        var prefabs = Prefabs();

        var game = Add<GameManager>("GameManager");
        game.SpawnedObjectDestination = destination;
        game.SpawnPositions = spawns;
        // The ships come in the same order as the shop's items, Arrow, Falcon, Titan, so an index
        // names the same ship in both scenes.
        game.ShipList = new[] { "Arrow", "Falcon", "Titan" }.Select(n => ShipPrefab(n, prefabs)).ToList();
        game.EnemySpawnFrequency = 2;
        game.EnemySpawnTimeMIN = 1.2f;
        game.EnemySpawnTimeMAX = 1.4f;
        game.EnemyLowestSpawnTimeMIN = 0.4f;
        game.EnemyLowestSpawnTimeMAX = 0.6f;
        // Each spawn kind gets a MIN and MAX pair with MIN below MAX; the enemy pair also has a
        // lowest pair and a decrease amount and period.
        game.EnemyMinTimeDecreaseAmount = game.EnemyMaxTimeDecreaseAmount = 0.05f;
        game.EnemyMinTimeDecreasePeriod = game.EnemyMaxTimeDecreasePeriod = 20;
        (game.BonusSpawnFrequency, game.bonusSpawnTimeMIN, game.bonusSpawnTimeMAX) = (8, 6, 10);
        (game.CoinSpawnFrequency, game.coinSpawnTimeMIN, game.coinSpawnTimeMAX) = (3, 2, 4);
        (game.HealthSpawnFrequency, game.healthSpawnTimeMIN, game.healthSpawnTimeMAX) = (15, 12, 20);
        game.MenuShowDelay = 2;
        game.GameStarted = true;
        game.PointManager = Add<PointManager>("PointManager");
        game.PointManager.PointValue = 1;

        var pool = Add<PoolManager>("PoolManager");
        pool.PatternPoolCount = 2;
        pool.EnemyPoolCount = 6;
        pool.PowerUpPoolCount = 2;
        // The fields Pattern1 to Pattern14 and Enemy1 to Enemy5 are found by name. A name with no
        // matching public field makes GetField return null, and SetValue then throws.
        for (int i = 1; i <= 14; i++) typeof(PoolManager).GetField("Pattern" + i).SetValue(pool, new FastPool { sourcePrefab = CoinPattern(i, prefabs) });
        for (int i = 1; i <= 5; i++) typeof(PoolManager).GetField("Enemy" + i).SetValue(pool, new FastPool { sourcePrefab = EnemyPrefab(i, prefabs) });
        // Each pickup is a moving holder with a tagged child carrying the pickup component.
        // BlackHole uses the Booster component.
        pool.Magnet = Pickup<Magnet>("Magnet", prefabs);
        pool.Shield = Pickup<Shield>("Shield", prefabs);
        // Only the Multiplier gets extra setup: MultiplierAmount 2 and DisableTime 5.
        pool.Multiplier = Pickup<Multiplier>("Multiplier", prefabs, m => (m.MultiplierAmount, m.DisableTime) = (2, 5));
        pool.BlackHole = Pickup<Booster>("BlackHole", prefabs);
        pool.Health = Pickup<Health>("Health", prefabs);

        var audio = Add<AudioController>("AudioController");
        audio.Source = Add<AudioSource>("MusicSource", audio.transform);
        // The music clips are silent clips of 90 and 120 seconds; the effect clips below are 0.3
        // to 1.5 seconds long.
        audio.MusicClips = new List<AudioClip> { Sound("Music1", 90), Sound("Music2", 120) };
        audio.CoinClip = Sound("Coin", 0.3f);
        audio.ShipMovementClip = Sound("ShipMovement", 1);
        audio.EnemyExplosionClip = Sound("EnemyExplosion", 1);
        audio.ShipExplosionClip = Sound("ShipExplosion", 1.5f);
        audio.SourceCount = 4;
        Add<RemoteConfigController>("RemoteConfigController");

        var canvas = Canvas();
        var ui = Add<UIManager>("UIManager", canvas);
        var hud = Object("HUD", canvas).transform;
        ui.ScoreText = Label("ScoreText", hud, "0");
        ui.CoinText = Label("CoinText", hud, "0");
        ui.PauseButton = Button("Pause", hud, ui.PauseButtonClicked).gameObject;
        ui.ShieldIndicator = Indicator("ShieldIndicator", hud);
        ui.BoosterIndicator = Indicator("BoosterIndicator", hud);
        ui.MultplierIndicator = Indicator("MultiplierIndicator", hud);
        ui.MagnetIndicator = Indicator("MagnetIndicator", hud);

        // The pause screen is built active so its children can be added, and is hidden afterwards.
        var pause = Add<PausePanelController>("PauseScreen", canvas);
        pause.OnImage = Art("On");
        pause.OffImage = Art("Off");
        pause.MusicButton = Button("Music", pause.transform);
        pause.SFXButton = Button("SFX", pause.transform);
        Button("Resume", pause.transform, ui.ResumeButtonClicked);
        Button("PauseMenu", pause.transform, ui.MenuButtonClicked);
        ui.PauseScreen = pause.gameObject;
        ui.PauseScreen.SetActive(false);

        // Panel creates the game-over screen active, and this method does not hide it.
        var over = Panel("GameOverScreen", canvas).transform;
        ui.GameOverScreen = over.gameObject;
        ui.CoinTextGameOver = Label("CoinsCollected", over);
        ui.GameOverScoreText = Label("GameOverScore", over);
        ui.BestScoreText = Label("BestScore", over);
        Button("Restart", over, ui.RestartButtonClicked);
        Button("Menu", over, ui.MenuButtonClicked);
        Button("Play", over, ui.PlayButtonClicked);
        Button("Powerups", over, ui.ShowPowerupSelectionScreen);
        ui.AchievementsButton = Button("Achievements", over);
        ui.LeadeboardButton = Button("Leaderboard", over);
        ui.BlackPanel = Panel("BlackPanel", canvas);

        var powerups = Add<CanvasGroup>("PowerupSelectionScreen", canvas, typeof(Image)).transform;
        ui.PowerupSelectionScreen = powerups.gameObject;
        ui.CoinTextt = Label("TotalCoins", powerups);
        // Only the first three cost labels, Magnet, Shield and Multiplier, go to UIManager.
        var bonusTexts = BonusButtons(powerups);
        (ui.MagnetText, ui.ShieldText, ui.MultiplierText) = (bonusTexts[0], bonusTexts[1], bonusTexts[2]);
        ui.buyAnim = Panel("BuyAnim", powerups);
        ui.buyAnimText = Label("BuyAnimText", ui.buyAnim.transform);
        Button("PowerupRestart", powerups, ui.RestartButtonClicked);
        ui.PowerupSelectionScreen.SetActive(false);

        var rate = Add<RateController>("RateUsScreen", canvas, typeof(Image));
        ui.RateUsScreen = rate.gameObject;
        Label("RateText", rate.transform, "Enjoying the game? Rate us!");
        // The five full-star images start hidden. The star buttons below get indices 0 to 4 but
        // names Star1 to Star5.
        rate.FullStarList = Enumerable.Range(1, 5).Select(i => Panel("FullStar" + i, rate.transform, false)).ToList();
        for (int i = 0; i < 5; i++)
        {
            var star = Add<StartButton>("Star" + (i + 1), rate.transform, typeof(Image), typeof(Button));
            star.ButtonIndex = i;
            star.RateController = rate;
        }
        rate.ContinueButton = Button("Continue", rate.transform);
        rate.ThankYouText = Label("ThankYouText", rate.transform, "Thank you!").gameObject;
        rate.CloseButton = Button("Close", rate.transform);

        var tutorial = Add<TutorialController>("TutorialController", canvas);
        // Each tutorial tip is a CanvasGroup with an image and a text child.
        tutorial.TutorialItem = new List<GameObject> { TutorialItem("Tip1", tutorial.transform, "Collect coins to buy new ships"),
            TutorialItem("Tip2", tutorial.transform, "Power-ups help you survive") };
        tutorial.SlowFadeSprite = Add<Image>("SlowFadeSprite", tutorial.transform).gameObject;
        tutorial.SlowFadeInstructions = Label("SlowInstructions", tutorial.transform, "Hold the left side to slow down").gameObject;
        tutorial.FastFadeSprite = Add<Image>("FastFadeSprite", tutorial.transform).gameObject;
        tutorial.FastFadeInstructions = Label("FastInstructions", tutorial.transform, "Hold the right side to speed up").gameObject;
        tutorial.WellDonePanel = TutorialItem("WellDonePanel", tutorial.transform, "Well done!");
        Add<TouchController>("TouchController").tutorialController = tutorial;

        // Both buttons get a child Image named "Fade", so a lookup by that name finds the
        // booster's first.
        Add<Image>("Fade", Add<BoosterButton>("BoosterButton", canvas, typeof(Image)).transform);
        Add<Image>("Fade", Add<BrakeButton>("BrakeButton", canvas, typeof(Image)).transform);
        // The scrolling background is at the root, not on the canvas, and draws with a
        // SpriteRenderer.
        var background = Add<SlideBackground>("Background", null, typeof(SpriteRenderer));
        background.Speed = 0.5f;
        background.gameObject.AddComponent<ParallaxManager>().speed = 0.1f;
        // Program.Show prints an FPS line only while this object exists.
        Add<FPSDisplay>("FPSDisplay");
    }

    static void Feedback()
    {
        MainCamera();
        var canvas = Canvas();
        Label("FeedbackTitle", canvas, "Send us your feedback");
        var feedback = Add<FeedbackManager>("FeedbackManager", canvas);
        // Username and Form are the fields that Program's "type" command fills by name.
        feedback.UsernameText = Add<InputField>("Username", canvas);
        feedback.FormText = Add<InputField>("Form", canvas);
        feedback.ThankYouPanel = Panel("ThankYouPanel", canvas);
        Label("ThankYouText", feedback.ThankYouPanel.transform, "Thank you for your feedback!");
        Button("Send", canvas, feedback.SendFeedbackForm);
        Button("Back", canvas, feedback.LoadMenu);
    }

    static GameObject ShipPrefab(string name, Transform prefabs)
    {
        // Every extra component is added before Player, so the ShipGhost referenced below already
        // exists.
        var ship = Add<SpriteRenderer>(name, prefabs, typeof(BoxCollider2D), typeof(ShipGhost), typeof(Player)).gameObject;
        ship.GetComponent<SpriteRenderer>().sprite = Art(name);
        var player = ship.GetComponent<Player>();
        player.SlowPercentage = 0.25f;
        player.DefaultTravelTime = 2;
        // MaxHealth 3 is what Program.Show prints as the second number of "health x/3".
        player.MaxHealth = 3;
        player.DefaultMagnetPerimeter = 0.5f;
        player.MagnetCollectedPerimeter = 3;
        player.MagnetOnTime = player.ShieldOnTime = 5;
        player.ShieldTimer = 3;
        player.BoosterPercentage = 0.5f;
        player.BoosterOnTime = 3;
        player.MultiplierAmount = 1;
        player.ShipGhost = ship.GetComponent<ShipGhost>();
        player.HealthBar = Add<SpriteRenderer>("HealthBar", ship.transform).gameObject;
        player.SideMagnet = Add<SpriteRenderer>("SideMagnet", ship.transform).gameObject;
        player.CoinCollector = Add<CoinCollector>("CoinCollector", ship.transform, typeof(CircleCollider2D)).gameObject;
        // The collector's MaxPerimeter of 0.5 equals DefaultMagnetPerimeter, and
        // MagnetCollectedPerimeter is 3.
        player.CoinCollector.GetComponent<CoinCollector>().MaxPerimeter = 0.5f;
        player.ShieldImage = Add<SpriteRenderer>("ShieldImage", ship.transform).gameObject;
        player.ShipExplosionHolder = Add<Animator>("ShipExplosionHolder", ship.transform).gameObject;
        // The explosion holder starts hidden.
        player.ShipExplosionHolder.SetActive(false);
        return ship;
    }

    /// <summary>
    /// Each pattern is three coins at x 0, 1 and 2 on a straight line. The slope per coin is
    /// (number % 5 - 2) * 0.4: pattern 1 falls by 0.4 per coin, pattern 3 rises by 0.4, and
    /// patterns 2, 7 and 12 are flat.
    /// </summary>
    static GameObject CoinPattern(int number, Transform prefabs)
    {
        var pattern = Add<MoveObject>("CoinPattern" + number, prefabs);
        pattern.ArrivalTime = 4;
        for (int i = 0; i < 3; i++)
        {
            var coin = Add<Coin>("Coin", pattern.transform, typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Animator));
            (coin.tag, coin.gameObject.layer, coin.Value) = ("Collectable", 8, 1);
            coin.transform.localPosition = new Vector3(i, (number % 5 - 2) * 0.4f * i, 0);
            coin.GetComponent<CircleCollider2D>().radius = 0.3f;
            coin.CoinAnimator = coin.GetComponent<Animator>();
        }
        return pattern.gameObject;
    }

    static GameObject EnemyPrefab(int number, Transform prefabs)
    {
        // ArrivalTime grows with the number: Enemy1 takes 3.2, Enemy5 takes 4.
        var enemy = Add<Enemy>("Enemy" + number, prefabs, typeof(SpriteRenderer), typeof(CircleCollider2D));
        enemy.tag = "Enemy";
        enemy.GetComponent<SpriteRenderer>().sprite = Art("Enemy" + number);
        enemy.ArrivalTime = 3 + number * 0.2f;
        enemy.track = Add<SpriteRenderer>("Track", enemy.transform);
        enemy.ExplosionHolder = Add<Animator>("ExplosionHolder", enemy.transform).gameObject;
        return enemy.gameObject;
    }

    /// <summary>
    /// The optional setUp runs last, after the tag and collider radius are set, so it can override
    /// them.
    /// </summary>
    static FastPool Pickup<T>(string name, Transform prefabs, Action<T> setUp = null) where T : Component
    {
        var holder = Add<MoveObject>(name, prefabs);
        holder.ArrivalTime = 4;
        var pickup = Add<T>(name + "Pickup", holder.transform, typeof(SpriteRenderer), typeof(CircleCollider2D));
        pickup.tag = "Collectable";
        pickup.GetComponent<CircleCollider2D>().radius = 0.4f;
        setUp?.Invoke(pickup);
        return new FastPool { sourcePrefab = holder.gameObject };
    }

    /// <summary>The four pre-run bonuses, index 0 to 3; returns their cost texts.</summary>
    static Text[] BonusButtons(Transform parent)
    {
        // This order sets each BonusIndex and the order of the returned cost labels.
        string[] names = { "Magnet", "Shield", "Multiplier", "Health" };
        var costs = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var bonus = Add<BonusButton>(names[i] + "Bonus", parent);
            bonus.BonusIndex = i;
            bonus.BuyButton = Button("Buy" + names[i], bonus.transform, bonus.OnClicked).gameObject;
            // Every cost label is named "Amount", which is why Program.Show prefixes the Buy
            // button's name.
            costs[i] = Label("Amount", bonus.BuyButton.transform);
            Add<Image>("CoinImage", bonus.BuyButton.transform);
            Add<Image>("CheckImage", bonus.BuyButton.transform);
        }
        return costs;
    }

    /// <summary>
    /// The camera is tagged "MainCamera" and placed at z -10, in front of the 2D scene at z 0.
    /// </summary>
    static GameObject MainCamera()
    {
        var camera = Object("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// The canvas is a plain object; only the shop scene adds a Canvas component to it.
    /// </summary>
    static Transform Canvas() => Object("Canvas").transform;

    /// <summary>
    /// Every call makes a new inactive root. Its children are never activeInHierarchy, so Program's
    /// Active and Show skip them.
    /// </summary>
    static Transform Prefabs()
    {
        var prefabs = Object("Prefabs");
        prefabs.SetActive(false);
        return prefabs.transform;
    }

    /// <summary>
    /// SetParent is called with worldPositionStays false, so local values are kept; a null parent
    /// leaves the object at the root.
    /// </summary>
    static GameObject Object(string name, Transform parent = null, string tag = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// The extra component types are added first, in the order given, and the T component last.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, params Type[] others) where T : Component
    {
        var g = Object(name, parent);
        foreach (var type in others) g.AddComponent(type);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// A panel is an Image object and starts active unless told otherwise.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var panel = Add<Image>(name, parent).gameObject;
        panel.SetActive(active);
        return panel;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        // Every button also carries an Image, and the listener is added only if one is given.
        var button = Add<Button>(name, parent, typeof(Image));
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Image Indicator(string name, Transform parent)
    {
        var image = Add<Image>(name, parent);
        // Indicators start with a fill of 0.
        image.fillAmount = 0;
        return image;
    }

    static void Translated(Button button, string id)
    {
        var translatable = button.gameObject.AddComponent<TranslatableButton>();
        translatable.id = id;
        translatable.title = Label(button.name + "Title", button.transform);
    }

    static Button Toggle(string name, Transform parent)
    {
        var button = Button(name, parent);
        var toggle = button.gameObject.AddComponent<ToggleButtonController>();
        toggle.OnImage = Art(name + "On");
        toggle.OffImage = Art(name + "Off");
        // The toggle starts showing its On image, and each click runs SwapImage.
        button.GetComponent<Image>().sprite = toggle.OnImage;
        button.onClick.AddListener(toggle.SwapImage);
        return button;
    }

    static GameObject TutorialItem(string name, Transform parent, string text)
    {
        var item = Add<CanvasGroup>(name, parent, typeof(Image)).gameObject;
        Label(name + "Text", item.transform, text);
        return item;
    }

    /// <summary>
    /// Only private or protected instance fields are looked up; a missing name gives null from
    /// GetField and makes SetValue throw.
    /// </summary>
    static void SetSerialized(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The sprite carries only a name and no texture.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// A silent mono clip at 44100 Hz: 0.3 seconds gives (int)(0.3 * 44100) = 13230 samples.
    /// </summary>
    static AudioClip Sound(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
}
