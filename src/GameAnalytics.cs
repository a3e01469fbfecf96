/*
 * Plain data holder; AnalyticsManager fills it from PlayerPrefs and the Player, then reads it to
 * build "GameOver" event parameters.
 */
using UnityEngine;
using Firebase.Analytics;

public class GameAnalytics 
{
    public string DeviceID;
    public string DeviceModel;

    public int TotalGameLaunch;
    public float TotalGameplayTime;
    public int TotalGameSessions;

    public int Coins;
    public int Magnets;
    public int Shields;
    public int Booster;
    public int Multiplier;
    public int LastScore;
    public int PlayTimeSec;
}
