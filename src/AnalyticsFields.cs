/*
 * Holds shared analytics event-name strings; FeedbackManager logs FillFormSendButtonClicked as a
 * Firebase event name, so changing a value renames the logged event.
 */
using UnityEngine;

public static class AnalyticsFields
{
    public static string PlayButtonClicked = "PlayButtonClicked";
    public static string LeaderboardButtonClicked = "LeaderboardButtonClicked";
    public static string SettingsButtonClicked = "SettingsButtonClicked";
    public static string FillFormButtonClicked = "FillFormButtonClicked";
    public static string FillFormSendButtonClicked = "FillFormSendButtonClicked";
    public static string PauseButtonClicked = "PauseButtonClicked";
}
