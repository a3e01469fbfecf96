/*
 * Each test drives one player-facing feature end to end through the host commands in GameTest: a
 * fresh game starts on its own saved preferences, then the test clicks, types, holds and waits.
 * Afterwards it reads the scene name, shown objects, UI texts, PlayerPrefs, logged analytics
 * events and console output. Waits are set just past the game's delays, such as 3.1 s to outlast
 * the starting shield or 2 s for the game-over screen. Runs begin through ToMain, which passes
 * ship selection with no saved coins, so neither the buy offer nor the powerup panel stops it.
 */
using System;
using System.Linq;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of ../shared/JOBS.md, numbered as there.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_StartAndMenu()
    {
        // The saved high score must reach the menu text, and this first launch must be counted as
        // 1.
        Start("HighScore=42");
        Assert.Equal(1, PlayerPrefs.GetInt("GameLaunchedCount"));
        Assert.Equal("Best Score\n42", Text("HighscoreText"));
        Assert.True(MenuSoundPlayer.instance.MenuSource.isPlaying);
        Assert.Equal(1f, MenuSoundPlayer.instance.MenuSource.volume);
        // Sign-in is expected during start-up: the Play Games platform becomes the active social
        // platform and its success line is printed.
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Contains("AUTH SUCCESSFULL", Output.ToString());
    }

    [Fact]
    public void Job02_MenuPanels()
    {
        Start();
        Do("click Settings");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("MainPanel"));
        Do("click Back");
        Assert.True(Shown("MainPanel"));
        // Invoking the listener directly and stepping frames by hand lets the test see the loading
        // panel before ShipSelectionScene arrives, two frames later.
        Get<Button>("Play").onClick.Invoke();
        Assert.True(Shown("LoadingPanel"));
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("ShipSelectionScene", Engine.SceneName);
        Do("click Menu", "click Feedback");
        Assert.Equal("Feedback", Engine.SceneName);
    }

    [Fact]
    public void Job03_MenuSettingsToggles()
    {
        Start();
        Do("click Settings", "click Music", "click Sound");
        Assert.Equal("MusicOff", Get<Image>("Music").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus"));
        Assert.Equal("SoundOff", Get<Image>("Sound").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("VolumeStatus"));
    }

    [Fact]
    public void Job04_AchievementsAndLeaderboard()
    {
        Start();
        // The score pushed here is the one the leaderboard line prints as 30 after the click.
        SaveGameController.instance.SetHighScore(30);
        Do("click Leaderboard", "click Achievements");
        Assert.Contains("YOUR_LEADERBOARD_ID: 30", Output.ToString());
        Assert.Contains("achievements: none", Output.ToString());
    }

    [Fact]
    public void Job05_Language()
    {
        Start();
        Assert.Equal("Play", Text("PlayTitle"));
        // The A key switches the menu to German, and both titles must update without a scene
        // reload.
        Do("key A");
        Assert.Equal("Spielen", Text("PlayTitle"));
        Assert.Equal("Einstellungen", Text("SettingsTitle"));
    }

    [Fact]
    public void Job06_Feedback()
    {
        Start();
        // The typed fields come back as the mailAddress and form parameters of the send event.
        Do("click Feedback", "type Username me@example.org", "type Form Great game", "click Send");
        Assert.Equal("me@example.org", Figure("FillFormSendButtonClicked", "mailAddress"));
        Assert.Equal("Great game", Figure("FillFormSendButtonClicked", "form"));
        Assert.True(Shown("ThankYouPanel"));
        Do("click Back");
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void Job07_BrowseAndBuyShips()
    {
        // 300 coins cover Ship1 and leave too little for Ship2.
        Start("TotalCoins=300", "ship1isAsked=1");
        Do("click Play", "click Right");
        Assert.Equal(1, ShipSelection.instance.SelectedShipIndex);
        Do("click BuyShip1");
        Assert.True(Get<ShipItem>("Ship1").isBought);
        // 300 minus the 100 left shows that Ship1 costs 200, and the saved total and the shown
        // text must agree.
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Contains(">100<", Text("CoinText"));
        Do("click BuyShip2");
        Assert.True(Shown("InsufficientPanel"));
        // Right moves on to Ship2, which is not owned, so Next shows DoNotOwnPanel instead of
        // starting a run.
        Do("click CloseInsufficient", "click Right", "click Next");
        Assert.False(Shown("InsufficientPanel"));
        Assert.True(Shown("DoNotOwnPanel"));
    }

    [Fact]
    public void Job08_PurchaseOffer()
    {
        // 600 coins trigger the one-time offer for Titan. Buying it leaves 100, so Titan costs
        // 500, and the bought ship also becomes the selected index 2.
        Start("TotalCoins=600");
        Do("click Play");
        Assert.True(Shown("BuyShipPanel"));
        Assert.Equal("Titan", Text("ShipName"));
        Do("click Buy");
        Assert.True(Get<ShipItem>("Ship2").isBought);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(2, ShipSelection.instance.SelectedShipIndex);
        Assert.False(Shown("BuyShipPanel"));
    }

    [Fact]
    public void Job09_ShipSelectionSettings()
    {
        Start();
        Do("click Play", "click Settings");
        Assert.True(Shown("SettingsPanel"));
        // Next must be hidden while the panel is open, so a run cannot start from behind it.
        Assert.False(Shown("Next"));
        Do("click Music", "click SFX", "click Vibration");
        // Each switch starts at 1, so one click on each must bring the sum to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus") + PlayerPrefs.GetInt("SFXStatus") + PlayerPrefs.GetInt("VibrationStatus"));
        Assert.Equal("Off", Get<Image>("Vibration").sprite.name);
        Assert.Equal(0f, MenuSoundPlayer.instance.MenuSource.volume);
        Do("click Ok");
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("Next"));
    }

    [Fact]
    public void Job10_PreRunBonuses()
    {
        // 225 coins are exactly enough for the three buys. RuleTests show Multiplier at 100 and
        // Shield at 75, which leaves 50 for Magnet.
        Start("TotalCoins=225");
        Do("click Play", "click Next");
        Assert.True(Shown("PowerupPanel"));
        Do("click BuyMultiplier", "click BuyMagnet", "click BuyShield");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        // After 1.6 s the bought multiplier of 2 doubles the first point to the score of 2.
        Do("click Play", "wait 1.6");
        Assert.Equal(2, PointManager.instance.Multiplier);
        Assert.Equal("2", Text("ScoreText"));
        Assert.True(Get("SideMagnet").activeSelf);
        // Picking up a shield shows it still works while bonuses run. By 9 s later the bought
        // multiplier has lapsed back to 1, but the shield is still up.
        Touch(PoolManager.instance.PowerUpList[1][0]);
        Do("wait 9");
        Assert.Equal(1, PointManager.instance.Multiplier);
        Assert.True(Player.instance.ShieldImage.activeSelf);
        Die();
        // Dying consumes the purchase, so the next run starts without the multiplier.
        Assert.False(BonusPowerupManager.instance.bonusMultiplierSelected);
    }

    [Fact]
    public void Job11_Tutorial()
    {
        ToMain();
        Assert.True(Shown("SlowInstructions"));
        // Holding left for 1.2 s completes the slow step, and holding right for 1.2 s completes
        // the fast step and saves the tutorial as done.
        Do("hold left 1.2");
        Assert.True(Shown("FastInstructions"));
        Do("hold right 1.2");
        Assert.True(Shown("WellDonePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("TouchTutorialCompleted"));
        Do("wait 4.7");
        // The tutorial counts as passed only between 4.7 s and 4.9 s after the well-done panel.
        Assert.False(GameManager.instance.isTutorialPassed);
        Do("wait 0.2");
        Assert.True(GameManager.instance.isTutorialPassed);
    }

    [Fact]
    public void Job12_FlyAndScore()
    {
        ToMain();
        var ship = Player.instance.transform;
        var y = ship.position.y;
        Do("hold left 0.5");
        // The ship sinks in both holds, with one decimal place of tolerance: 1.5 units in 0.5 s
        // holding left (about 3 per second) and 3 units in 0.5 s holding right (about 6 per
        // second).
        Assert.Equal(1.5f, y - ship.position.y, 1);
        y = ship.position.y;
        Do("hold right 0.5");
        Assert.Equal(3f, y - ship.position.y, 1);
        Do("wait 0.5");
        // By 1.5 s into the run one point has been scored.
        Assert.Equal("1", Text("ScoreText"));
        Assert.Equal(1, Player.instance.totalPoints);
    }

    [Fact]
    public void Job13_SpawnsTravelAndReturn()
    {
        ToMain("TouchTutorialCompleted=1");
        // With the ship's collider off, nothing hits it, so spawned objects can cross the whole
        // screen.
        Player.instance.GetComponent<BoxCollider2D>().enabled = false;
        Do("wait 2.1");
        // Exactly one enemy is active 2.1 s in, and it must have appeared off the right edge
        // beyond x = 10.
        var enemy = PoolManager.instance.EnemyList.SelectMany(a => a).Single(g => g.activeSelf);
        Assert.True(enemy.transform.position.x > 10);
        // After 14 s the enemy has crossed to x <= -12 and gone back to the pool inactive.
        // Powerups and coin patterns must have made the same trip, and a health pickup must be
        // out.
        Do("wait 14");
        Assert.False(enemy.activeSelf);
        Assert.True(enemy.transform.position.x <= -12);
        Assert.Contains(PoolManager.instance.PowerUpList.SelectMany(a => a), g => !g.activeSelf && g.transform.position.x <= -12);
        Assert.Contains(PoolManager.instance.CoinPatternList.SelectMany(a => a), g => g.transform.position.x <= -12);
        Assert.Contains(Engine.Objects, g => g.name == "Health(Clone)" && g.activeSelf);
    }

    [Fact]
    public void Job14_RemoteConfig()
    {
        var file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(file, "EnemySpawnTimeMAX=2.5\n");
        Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", file);
        ToMain();
        // The fetch finishes asynchronously, so the test polls for up to 5 s before asserting. The
        // file sets only EnemySpawnTimeMAX, so EnemyLowestSpawnTimeMIN keeps 0.4.
        for (var until = DateTime.Now.AddSeconds(5); GameManager.instance.EnemySpawnTimeMAX != 2.5f && DateTime.Now < until;) Thread.Sleep(10);
        Assert.Equal(2.5f, GameManager.instance.EnemySpawnTimeMAX);
        Assert.Equal(0.4f, GameManager.instance.EnemyLowestSpawnTimeMIN);
        Assert.Contains("Fetch completed successfully!", Output.ToString());
        System.IO.File.Delete(file);
    }

    [Fact]
    public void Job15_CoinsAndMagnet()
    {
        ToMain();
        var pattern = PoolManager.instance.GetBonusObject(0);
        var coin = pattern.transform.GetChild(0).gameObject;
        // One coin pattern gives 1 coin and 1 point, plays the coin clip on one of the pooled
        // sources, and hides the coin until it shows again 3 s later.
        Touch(pattern);
        Assert.Equal(1, Player.instance.totalCoins);
        Assert.Equal("1", Text("CoinText"));
        Assert.Equal("1", Text("ScoreText"));
        Assert.Contains(AudioController.instance.Sources, s => s.clip == AudioController.instance.CoinClip && s.isPlaying);
        Assert.False(coin.GetComponent<Renderer>().enabled);
        Do("wait 3");
        Assert.True(coin.GetComponent<Renderer>().enabled);

        Player.instance.ActivateMagnet();
        var far = PoolManager.instance.GetBonusObject(0);
        // At 2.5 units the coin lies inside the 3-unit magnet radius checked in Job16, so the
        // magnet must collect it within 0.3 s.
        far.transform.position = Player.instance.transform.position + new Vector3(2.5f, 0, 0);
        Do("wait 0.3");
        Assert.False(far.transform.GetChild(0).GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Job16_PowerUps()
    {
        ToMain();
        // Waiting out the starting shield and taking one hit drops health to 2, so the later
        // health pickup can show a rise back to 3.
        Do("wait 3.1");
        Hit();
        // List 0 holds magnets, 1 shields, 2 multipliers and 3 boosters. Two multiplier pickups
        // stack to 4, and the final tuple counts each kind picked up.
        Touch(PoolManager.instance.PowerUpList[0][0]);
        Assert.False(PoolManager.instance.PowerUpList[0][0].activeSelf);
        Assert.Equal(3f, Player.instance.CoinCollector.GetComponent<CircleCollider2D>().radius);
        Touch(PoolManager.instance.PowerUpList[1][0]);
        Assert.True(Player.instance.ShieldImage.activeSelf);
        Touch(PoolManager.instance.PowerUpList[2][0]);
        Touch(PoolManager.instance.PowerUpList[2][1]);
        Assert.Equal(4, PointManager.instance.Multiplier);
        Touch(PoolManager.instance.PowerUpList[3][0]);
        Assert.Equal(1, Player.instance.totalBoosters);
        Assert.True(Get<Image>("BoosterIndicator").fillAmount > 0.9f);
        Touch(PoolManager.instance.GetHealth());
        Assert.Equal(3, Player.instance.CurrentHealth);
        Assert.Equal((1, 1, 2), (Player.instance.totalMagnets, Player.instance.totalShields, Player.instance.totalMultipliers));
    }

    [Fact]
    public void Job17_HitsAndGameOver()
    {
        ToMain();
        var camera = Camera.main.transform;
        // The first hit only uses up the starting shield: health stays 3 while the camera shakes,
        // and 3.1 s later the camera is back at (0, 0, -10).
        Hit();
        Assert.False(Player.instance.ShieldImage.activeSelf);
        Assert.Equal(3, Player.instance.CurrentHealth);
        Assert.True(camera.position.x != 0 || camera.position.y != 0);
        Do("wait 3.1");
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        var enemy = PoolManager.instance.GetEnemyObject();
        Touch(enemy);
        // An enemy that hits hides its sprite and fires its explosion trigger while the ship loses
        // one health.
        Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("ExplodeTriggered", enemy.GetComponent<Enemy>().ExplosionHolder.GetComponent<Animator>().Triggers);
        Assert.Equal(2, Player.instance.CurrentHealth);
        Hit();
        Hit();
        // The hit that empties health blows the ship up and saves the score and play time.
        // GameOver carries LastScore as a long.
        Assert.True(Player.instance.ShipExplosionHolder.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.True(PlayerPrefs.GetFloat("TotalGameplayTime") > 0);
        Assert.Equal(1L, Figure("GameOver", "LastScore"));
        // The game-over screen opens only after a 2 s delay, with the camera back in place.
        Assert.False(Shown("GameOverScreen"));
        Do("wait 2");
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        Assert.True(Shown("GameOverScreen"));
        Assert.Equal("1", Text("GameOverScore"));
        Assert.Equal("1", Text("BestScore"));
        Assert.Equal("Coins Collected: 0", Text("CoinsCollected"));
    }

    [Fact]
    public void Job18_GameOverChoices()
    {
        ToMain();
        Die();
        // Powerups hides the game-over screen and fades in the selection screen. Each later death
        // checks one more exit: restart in place, ship selection or the Splash menu.
        Do("wait 2", "click Powerups", "wait 1");
        Assert.False(Shown("GameOverScreen"));
        Assert.True(Get<CanvasGroup>("PowerupSelectionScreen").alpha > 0.2f);
        Do("click PowerupRestart");
        Assert.Equal("Main", Engine.SceneName);
        Die();
        Do("wait 2", "click Restart");
        Assert.Equal(3, Player.instance.CurrentHealth);
        Die();
        Do("wait 2", "click Play");
        Assert.Equal("ShipSelectionScene", Engine.SceneName);
        // With no coins, Next goes straight back to Main, ready for the next death.
        Do("click Next");
        Die();
        Do("wait 2", "click Menu");
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void Job19_Pause()
    {
        ToMain();
        Do("click Pause");
        // Pausing sets the time scale to 0, so a 1 s wait must not move the ship.
        Assert.Equal(0f, Time.timeScale);
        var y = Player.instance.transform.position.y;
        Do("wait 1");
        Assert.Equal(y, Player.instance.transform.position.y);
        Do("click Music", "click SFX");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("MusicStatus"), PlayerPrefs.GetInt("SFXStatus")));
        Assert.Equal("Off", Get<Image>("Music").sprite.name);
        // Muting in the pause menu silences the music source and every pooled effect source.
        Assert.Equal(0f, AudioController.instance.Source.volume);
        Assert.All(AudioController.instance.Sources, s => Assert.Equal(0f, s.volume));
        Do("click Resume", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(y, Player.instance.transform.position.y);
    }

    [Fact]
    public void Job20_RatePrompt()
    {
        // Two unlocked ships are what ShowRate needs, so the rate screen appears at once on death.
        ToMain("NumberOfShipsUnlocked=2");
        Die();
        Assert.True(Shown("RateUsScreen"));
        Do("click Star5");
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Shown("FullStar" + i)));
        Do("click Continue");
        Assert.True(Shown("ThankYouText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        // A five-star rating saves Rated and opens the store page 1.6 s after Continue. The three
        // events must come in this order.
        Do("wait 1.6");
        Assert.False(Shown("RateUsScreen"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.app", Output.ToString());
        Assert.Equal(new[] { "Rate_Panel_Visible", "Rated_5", "Rate_Panel_Store_Visited" }, Events.Where(e => e.StartsWith("Rate")));
    }

    [Fact]
    public void Job21_Effects()
    {
        Start();
        Do("wait 0.5");
        // The splash background's HSV shift must be above 0 after 0.5 s.
        Assert.True(Get<Image>("Background").material.Vectors["_HSVAAdjust"].x > 0);
        Do("click Play", "click Next", "wait 0.5");
        // The ghost trails the ship by 0.01 to 0.5 units.
        Assert.InRange(Vector3.Distance(Get("Ghost").transform.position, Player.instance.transform.position), 0.01f, 0.5f);
        var background = Get("Background");
        // The background must have moved left, and its texture offset must have scrolled.
        Assert.True(background.transform.position.x < 0);
        Assert.True(background.GetComponent<Renderer>().material.mainTextureOffset.x > 0);
        // The frame-time label is drawn through GUI.
        Assert.Contains(" ms (", GUI.lastLabel);
        Assert.True(AudioController.instance.Source.isPlaying && AudioController.instance.Source.loop);
        AudioController.instance.PlayCoinAudio();
        AudioController.instance.PlayCoinAudio();
        // Two coin sounds at once play on two separate sources rather than cutting each other off.
        Assert.Equal(2, AudioController.instance.Sources.Count(s => s.isPlaying && s.clip == AudioController.instance.CoinClip));
        var track = PoolManager.instance.GetEnemyObject().GetComponent<Enemy>().track;
        Do("wait 0.3");
        // An enemy's track is partly faded 0.3 s after it is taken from the pool.
        Assert.InRange(track.color.a, 0.01f, 0.99f);
    }

    [Fact]
    public void Job22_Analytics()
    {
        Start();
        // The two Back clicks log nothing, Next logs the chosen ship, and the list must match
        // exactly in order.
        Do("click Settings", "click Back", "click Leaderboard", "click Feedback", "click Send", "click Back", "click Play", "click Next", "click Pause");
        Assert.Equal(new[] { "SettingsButtonClicked", "LeaderboardButtonClicked", "FillFormButtonClicked", "FillFormSendButtonClicked",
            "PlayButtonClicked", "Played_Ship_0", "PauseButtonClicked" }, Events);
        Do("click Resume");
        Die();
        // The GameOver parameters are longs: 0 coins, and TotaGameLaunch 1 for this first launch.
        Assert.Equal(0L, Figure("GameOver", "Coins"));
        Assert.Equal(1L, Figure("GameOver", "TotaGameLaunch"));
    }

    [Fact]
    public void Job23_ScrollSnapPages()
    {
        Start();
        Do("click Play", "click Add", "click Add");
        var snap = Get("ScrollSnap").transform;
        // Add creates a page under ScrollSnap and Remove deletes one, while the grid keeps its
        // 1080 by 1920 cell size.
        Assert.Equal(2, snap.childCount);
        Do("click Remove");
        Assert.Equal(1, snap.childCount);
        Assert.Equal(new Vector2(1080, 1920), Get<GridLayoutGroup>("ScrollSnap").cellSize);
    }
}
