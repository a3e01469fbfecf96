/*
 * Checks the rules behind the jobs by calling controllers directly as well as through host
 * commands: switch and saving rules, multiplier stacking, the spawn ramp, pools, parsing and
 * one-shot prompts. Several tests call Start twice to compare a second, fresh game with other
 * saved preferences. Waits are chosen just before and after a timer ends, so each test proves both
 * sides of the limit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SaveGameController_SwitchesFlipOnlyZeroAndOne_AndFirstOpenTurnsAllOn()
    {
        // With OpenedOnce saved, first-open defaults are skipped. The unsaved SFXStatus reads 0,
        // and a MusicStatus of 5 is neither 0 nor 1, so the switch leaves it at 5.
        Start("OpenedOnce=1", "MusicStatus=5");
        SaveGameController.instance.SwitchMusicStatus();
        Assert.Equal((5, 0), (PlayerPrefs.GetInt("MusicStatus"), PlayerPrefs.GetInt("SFXStatus")));
        // A fresh start with no saved keys turns all three switches on and marks OpenedOnce.
        Start();
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("SFXStatus"), PlayerPrefs.GetInt("VibrationStatus"), PlayerPrefs.GetInt("OpenedOnce")));
        var save = SaveGameController.instance;
        save.SwitchSFXStatus();
        Assert.False(save.GetSFXSwitchStatus());
        save.SwitchSFXStatus();
        Assert.True(save.GetSFXSwitchStatus());
        PlayerPrefs.SetInt("VibrationStatus", 7);
        save.SwitchVibrationStatus();
        Assert.Equal(7, PlayerPrefs.GetInt("VibrationStatus"));
    }

    [Fact]
    public void SaveGameController_LaunchCountedOnceAndScoresAndCoinsPushedOnlyWhenTheyGrow()
    {
        Start();
        // Returning to Splash from Feedback must not count a second launch.
        Do("click Feedback", "click Back");
        Assert.Equal(1, PlayerPrefs.GetInt("GameLaunchedCount"));
        var save = SaveGameController.instance;
        save.SetHighScore(10);
        save.SetHighScore(10);
        save.SetHighScore(5);
        Assert.Equal(10, save.GetHighScore());
        save.SaveCoins(50);
        save.SaveCoins(-20);
        Assert.Equal(30, save.GetTotalCoins());
        // Two sends are expected from the five calls. Only the first 10 raises the score and only
        // the +50 raises coins; equal, lower and negative changes do not.
        Assert.Equal(2, Output.ToString().Split("SCORE SENT SUCCESSFULLY").Length - 1);
        Assert.False(save.ShowRate());
        // The rate prompt needs two bought ships, so one is not enough.
        save.SaveBoughtShip(1);
        Assert.False(save.ShowRate());
        save.SaveBoughtShip(2);
        Assert.True(save.ShowRate());
    }

    [Fact]
    public void PointManager_PickupsStackUnlessABonusRuns_AndResetReturnsToDefault()
    {
        ToMain();
        var points = PointManager.instance;
        // While the 1 s bonus of 2 runs, the pickup of 3 for 5 s is ignored. Once the bonus ends
        // the multiplier falls to the default, not to 3.
        points.SetBonusMultiplier(2, 1);
        points.SetMultiplier(3, 5);
        Assert.Equal(2, points.Multiplier);
        Do("wait 1.1");
        Assert.Equal(points.DefaultMultiplier, points.Multiplier);
        points.SetMultiplier(2, 1);
        Do("wait 0.5");
        // Two pickups of 2 taken 0.5 s apart give 4, and the second restarts the 1 s timer. At 1.1
        // s it still reads 4; it drops to 1 only at 1.6 s.
        points.SetMultiplier(2, 1);
        Assert.Equal(4, points.Multiplier);
        Do("wait 0.6");
        Assert.Equal(4, points.Multiplier);
        Do("wait 0.5");
        Assert.Equal(1, points.Multiplier);
        Assert.Equal(4, Player.instance.totalMultipliers);
    }

    [Fact]
    public void GameManager_RampReachesItsFloorsAndHoldsThem()
    {
        ToMain("TouchTutorialCompleted=1");
        var game = GameManager.instance;
        // Shortening both decrease periods to 0.05 s makes the ramp finish in seconds. With the
        // collider off, the run cannot end.
        game.EnemyMinTimeDecreasePeriod = game.EnemyMaxTimeDecreasePeriod = 0.05f;
        Player.instance.GetComponent<BoxCollider2D>().enabled = false;
        Do("wait 0.5");
        Assert.True(game.EnemySpawnTimeMAX < 1.4f && game.EnemySpawnTimeMAX > 0.6f);
        Do("wait 2");
        // The minimum stops at 0.4 s and the maximum at 0.6 s, and another second must not lower
        // them further.
        Assert.Equal((0.4f, 0.6f), (game.EnemySpawnTimeMIN, game.EnemySpawnTimeMAX));
        Do("wait 1");
        Assert.Equal((0.4f, 0.6f), (game.EnemySpawnTimeMIN, game.EnemySpawnTimeMAX));
    }

    [Fact]
    public void GameManager_NoSpawnsBeforeTheTutorialOrWhilePaused()
    {
        ToMain();
        // Without the tutorial done, no enemy spawns in 3 s.
        Do("wait 3");
        Assert.DoesNotContain(PoolManager.instance.EnemyList.SelectMany(a => a), g => g.activeSelf);
        Start("TouchTutorialCompleted=1");
        // The tutorial is done, but pausing for 3 s must still block spawns that would appear by
        // 2.1 s unpaused.
        Do("click Play", "click Next", "click Pause", "wait 3", "click Resume");
        Assert.DoesNotContain(PoolManager.instance.EnemyList.SelectMany(a => a), g => g.activeSelf);
    }

    [Fact]
    public void RemoteConfig_WithoutAFileTheFetchFailsAndInspectorValuesStay()
    {
        ToMain();
        // With no REMOTE_CONFIG_FILE the fetch fails, and 1.4 s stays as the inspector value.
        for (var until = DateTime.Now.AddSeconds(5); !Output.ToString().Contains("Fetch failed") && DateTime.Now < until;) System.Threading.Thread.Sleep(10);
        Assert.Contains("Fetch failed for unknown reason", Output.ToString());
        Assert.Equal(1.4f, GameManager.instance.EnemySpawnTimeMAX);
    }

    [Fact]
    public void Player_HealthIsCappedAndTheBonusRaisesTheCap()
    {
        ToMain();
        // Health at its cap of 3 does not grow, while the bonus lifts both the cap and current
        // health to 4.
        Player.instance.ActivateHealth();
        Assert.Equal(3, Player.instance.CurrentHealth);
        Player.instance.ActivateHealthBonus();
        Assert.Equal((4, 4), (Player.instance.CurrentHealth, Player.instance.MaxHealth));
    }

    [Fact]
    public void Player_SameEnemyHitsOnceAndADeadShipTakesNoMoreHits()
    {
        ToMain();
        Do("wait 3.1");
        var enemy = PoolManager.instance.GetEnemyObject();
        Touch(enemy);
        // Moving the enemy away and back means the same enemy touches the ship twice, but only one
        // health is lost.
        enemy.transform.position = new Vector3(20, 0, 0);
        Engine.Frame();
        Touch(enemy);
        Assert.Equal(2, Player.instance.CurrentHealth);
        // Three more hits are one more than the two health left. The extra hit must not log a
        // second GameOver.
        Hit();
        Hit();
        Hit();
        Assert.Equal(0, Player.instance.CurrentHealth);
        Assert.Single(Events, e => e == "GameOver");
        Assert.False(Player.instance.CoinCollector.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void BonusButton_BuysRefundsAndMarksCostsAboveTheBalance()
    {
        Start("TotalCoins=110");
        // The show command prints each bonus cost, and costs above the 110-coin balance are marked
        // red.
        Do("click Play", "click Next", "show");
        Assert.Contains("BuyMultiplier/Amount: 100\n", Output.ToString());
        Assert.Contains("BuyShield/Amount: 75\n", Output.ToString());
        Assert.Contains("BuyHealth/Amount: 150 (red)", Output.ToString());
        // Health at 150 is above the balance, so it cannot be selected.
        Do("click BuyHealth");
        Assert.False(BonusPowerupManager.instance.bonusHealthSelected);
        // Shield at 75 leaves 35, so Magnet at 50 is refused.
        Do("click BuyShield", "click BuyMagnet");
        Assert.Equal(35, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(BonusPowerupManager.instance.bonusMagnetSelected);
        // A second click on a bought bonus refunds it: 35 + 75 = 110.
        Do("click BuyShield");
        Assert.Equal(110, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(BonusPowerupManager.instance.bonusShieldSelected);
        // The bought shield is still up 7 s into the run and gone by 13.1 s.
        Do("click BuyShield", "click Play", "wait 7");
        Assert.True(Player.instance.ShieldImage.activeSelf);
        Do("wait 6.1");
        Assert.False(Player.instance.ShieldImage.activeSelf);
    }

    [Fact]
    public void ShipSelection_OffersTheDearestAffordableShipOnceEver_AndClosingSkipsIt()
    {
        // The 500-coin Titan is offered at 501 but not at 500, when Falcon is offered. The balance
        // must be above the price.
        Start("TotalCoins=501");
        Do("click Play");
        Assert.Equal("Titan", Text("ShipName"));
        Do("click ClosePopup");
        Assert.False(Shown("BuyShipPanel"));
        // Closing the offer logs the skip, and coming back through the menu must not show it
        // again.
        Assert.Equal(new[] { "PlayButtonClicked", "Panel_Buy_Ship_2", "Skip_Buy_Via_Panel_2" }, Events);
        Do("click Menu", "click Play");
        Assert.False(Shown("BuyShipPanel"));
        Start("TotalCoins=500");
        Do("click Play");
        Assert.Equal("Falcon", Text("ShipName"));
    }

    [Fact]
    public void ShipSelection_PowerupPanelOpensOnlyAboveAHundredCoins_AndRightWrapsAround()
    {
        Start("TotalCoins=100");
        // Three Right clicks go 0 to 1 to 2 and wrap back to 0.
        Do("click Play", "click Right", "click Right", "click Right");
        Assert.Equal(0, ShipSelection.instance.SelectedShipIndex);
        // Exactly 100 coins skip the powerup panel; 101 open it.
        Do("click Next");
        Assert.Equal("Main", Engine.SceneName);
        Start("TotalCoins=101");
        Do("click Play", "click Next");
        Assert.True(Shown("PowerupPanel"));
    }

    [Fact]
    public void PoolManager_GivesNullOnceATypeIsUsedUp()
    {
        ToMain();
        Assert.NotNull(PoolManager.instance.GetHealth());
        Assert.NotNull(PoolManager.instance.GetBonusObject(2));
        // The pool has a single health pickup, so a second request returns null.
        Assert.Null(PoolManager.instance.GetHealth());
        Assert.Null(PoolManager.instance.GetBonusObject(3));
    }

    [Fact]
    public void MultiKeyDictionary_ReadingAddsAnInnerTableButTheTwoKeyCheckDoesNot()
    {
        var table = new MultiKeyDictionary<string, int, string>();
        // ContainsKey with a missing outer key adds nothing, but reading through the indexer
        // creates an inner table for "a" and for "b", giving a count of 2.
        Assert.False(table.ContainsKey("a", 1));
        Assert.Empty(table);
        table["a"][1] = "x";
        Assert.True(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a", 2));
        Assert.Empty(table["b"]);
        Assert.Equal(2, table.Count);
    }

    [Fact]
    public void LanguageManager_SkipsLinesWithoutEqualsAndTakesTheTextBeforeASecondEquals()
    {
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", "lang_test.txt");
        // The line with no equals sign is skipped. On a line with two, the trimmed text between
        // the first and second equals sign becomes the value.
        File.WriteAllText(file, "no separator\n play = Go = now \n");
        Start();
        // The file is read when Language is set, so deleting it right after does not affect the
        // texts.
        LanguageManager.Instance.Language = "test";
        File.Delete(file);
        Assert.Equal("Go", Text("PlayTitle"));
        // A missing key falls back to the key itself.
        Assert.Equal("settings", Text("SettingsTitle"));
        Assert.Equal("no separator", LanguageManager.Instance["no separator"]);
    }

    [Fact]
    public void RateController_ThreeStarsCloseAndCloseLogsTheDirectClose()
    {
        ToMain("NumberOfShipsUnlocked=2");
        Die();
        // Three stars close the screen without opening the store and log the low-rated close.
        Do("click Star3", "click Continue", "wait 1.6");
        Assert.False(Shown("RateUsScreen"));
        Assert.DoesNotContain("OpenURL", Output.ToString());
        Assert.Equal(new[] { "Rate_Panel_Visible", "Rated_3", "Rate_Panel_Closed_LowRated" }, Events.Where(e => e.StartsWith("Rate")));
        Do("wait 2", "click Restart");
        // Once Rated is saved the screen stays away, and clearing Rated brings it back.
        Die();
        Assert.False(Shown("RateUsScreen"));
        PlayerPrefs.SetInt("Rated", 0);
        Do("wait 2", "click Restart");
        Die();
        // Closing without rating logs the direct close as the last event.
        Do("click Close");
        Assert.Equal("Rate_Panel_Closed_Directly", Events.Last());
    }

    [Fact]
    public void TouchController_ALiftedFingerStartsTheHoldAgain()
    {
        ToMain();
        // Two 0.6 s holds with a lift between do not add up, so the slow step stays.
        Do("hold left 0.6", "wait 0.1", "hold left 0.6");
        Assert.True(Shown("SlowInstructions"));
        // Holding right does not advance the slow step, but an unbroken 1.1 s on the left does.
        Do("hold right 1.2");
        Assert.True(Shown("SlowInstructions"));
        Do("hold left 1.1");
        Assert.True(Shown("FastInstructions"));
    }
}
