/*
 * Sends game analytics to Firebase Analytics through one persistent instance reached via the
 * static field. At game end, PushGamePlayAnalitics gathers a GameAnalytics snapshot from
 * PlayerPrefs totals and Player.instance counters, then AnalyticsPush turns it into parameters of
 * a "GameOver" event. The remaining methods log parameterless events whose names carry a ship
 * index or star count.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager instance;
    GameAnalytics analytics;

    void Start()
    {
        // The first instance to run Start keeps the role. Any later copy, such as one from a
        // reloaded scene, destroys its own GameObject and returns before taking over.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);
        InitFirebase();
    }

    private void InitFirebase() 
    {
        
    }


    // DATA
    public void PushGamePlayAnalitics() 
    {
        // A fresh snapshot is built on each call. PlayerPrefs getters return 0 for keys that were
        // never saved, so a first session reports zero launches and zero playtime.
        analytics = new GameAnalytics();
        analytics.DeviceID = SystemInfo.deviceUniqueIdentifier;
        analytics.DeviceModel = SystemInfo.deviceModel;
        analytics.TotalGameLaunch = PlayerPrefs.GetInt("GameLaunchedCount");
        analytics.TotalGameplayTime = PlayerPrefs.GetFloat("TotalGameplayTime");
        analytics.TotalGameSessions = PlayerPrefs.GetInt("TotalGameSessions");
        analytics.Coins = Player.instance.totalCoins;
        analytics.Magnets = Player.instance.totalMagnets;
        analytics.Shields = Player.instance.totalShields;
        analytics.Booster = Player.instance.totalBoosters;
        analytics.Multiplier = Player.instance.totalMultipliers;
        analytics.LastScore = Player.instance.totalPoints;
        // The float seconds are rounded to a whole number for the int field, e.g. 61.7 becomes 62.
        analytics.PlayTimeSec = Mathf.RoundToInt(Player.instance.totalPlayTime);

        AnalyticsPush();
    }

    /// <summary>
    /// This reads the analytics field, so PushGamePlayAnalitics must have run first; before that
    /// the field is null and this call throws.
    /// </summary>
    public void AnalyticsPush() 
    {
        Parameter[] game_end_data = new Parameter[]
        {
            new Parameter("DeviceID", analytics.DeviceID),
            new Parameter("DeviceName", analytics.DeviceModel),
            new Parameter("TotaGameLaunch", analytics.TotalGameLaunch),
            new Parameter("TotalGameplayTime", analytics.TotalGameplayTime),
            new Parameter("Coins", analytics.Coins),
            new Parameter("Magnets", analytics.Magnets),
            new Parameter("Shields", analytics.Shields),
            new Parameter("Booster", analytics.Booster),
            new Parameter("Multiplier", analytics.Multiplier),
            new Parameter("LastScore", analytics.LastScore),
            new Parameter("PlayTimeSec", analytics.PlayTimeSec)
        };

        FirebaseAnalytics.LogEvent("GameOver", game_end_data);
    }

    public void SendShipUnlockedAnalytics(int shipIndex) 
    {
        // The index is part of the event name, so each ship gets its own event, e.g. index 3 logs
        // "Purchased_Ship_3".
        FirebaseAnalytics.LogEvent("Purchased_Ship_" + shipIndex.ToString());
    }

    public void SendShipSelectionAnalytics(int shipIndex) 
    {
        FirebaseAnalytics.LogEvent("Played_Ship_" + shipIndex.ToString());
    }

    public void SendShowBuyShipPanelAnalytics(int shipIndex) 
    {
        FirebaseAnalytics.LogEvent("Panel_Buy_Ship_" + shipIndex.ToString());
    }

    public void SendBuyShipViaPanelAnalytics(int shipIndex) 
    {
        FirebaseAnalytics.LogEvent("Buy_Via_Panel_" + shipIndex.ToString());
    }

    public void SkipBuyShipViaPanelAnalytics(int shipIndex)
    {
        FirebaseAnalytics.LogEvent("Skip_Buy_Via_Panel_" + shipIndex.ToString());
    }

    public void ShowRatePanelAnalytics() 
    {
        FirebaseAnalytics.LogEvent("Rate_Panel_Visible");
    }
    public void DirectlyCloseRatePanelAnalytics()
    {
        FirebaseAnalytics.LogEvent("Rate_Panel_Closed_Directly");
    }

    public void LowRatedCloseRatePanelAnalytics()
    {
        FirebaseAnalytics.LogEvent("Rate_Panel_Closed_LowRated");
    }

    public void StoreVisitRatePanelAnalytics()
    {
        FirebaseAnalytics.LogEvent("Rate_Panel_Store_Visited");
    }

    public void StarCountRatePanelAnaltytics(int count)
    {
        // The star count becomes part of the event name, e.g. 4 logs "Rated_4".
        FirebaseAnalytics.LogEvent("Rated_" + count.ToString());
    }

}
