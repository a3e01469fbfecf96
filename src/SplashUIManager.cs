/*
 * Hooks the splash screen's buttons in Start. Settings and leaderboard clicks log analytics
 * events, and the achievement and leaderboard clicks open the matching GPGSManager views.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class SplashUIManager : MonoBehaviour
{
    public Button SettingsButton;
    public Button ShareButton;
    public Button AchievementButton;
    public Button LeaderboardButton;

    // Start is called before the first frame update
    void Start()
    {
        SettingsButton.onClick.AddListener(OnSettingsButtonClicked);
        ShareButton.onClick.AddListener(OnShareButtonClicked);
        AchievementButton.onClick.AddListener(OnAchievementButtonClicked);
        LeaderboardButton.onClick.AddListener(OnLeaderboardButtonClicked);
    }

    private void OnSettingsButtonClicked()
    {
        // This handler only logs the event; it opens no panel itself.
        FirebaseAnalytics.LogEvent(AnalyticsFields.SettingsButtonClicked);
    }

    private void OnShareButtonClicked()
    {

    }

    private void OnAchievementButtonClicked()
    {
        GPGSManager.instance.ShowAchievementsUI();
        Debug.Log("ACHIEVEMENTS CLICKED");
    }

    private void OnLeaderboardButtonClicked()
    {
        // The event is logged first, so the click is recorded even if showing the leaderboard
        // fails.
        FirebaseAnalytics.LogEvent(AnalyticsFields.LeaderboardButtonClicked);
        GPGSManager.instance.ShowLeaderboard();
        Debug.Log("LEADERBOARD CLICKED");
    }
}
