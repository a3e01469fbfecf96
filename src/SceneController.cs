/*
 * Keeps one menu panel visible at a time, tracked in CurrentlyOpenedPanel, and loads the ship
 * selection or feedback scene after logging a Firebase Analytics event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Firebase.Analytics;

public class SceneController : MonoBehaviour
{
    public GameObject MainPanel;
    public GameObject CurrentlyOpenedPanel;
    public GameObject loadingPanel;

    public void PlayButtonClicked()
    {
        FirebaseAnalytics.LogEvent(AnalyticsFields.PlayButtonClicked);

        loadingPanel.SetActive(true);
        CurrentlyOpenedPanel.SetActive(false);
        // Tracking is reset to MainPanel, but MainPanel itself is not activated here.
        CurrentlyOpenedPanel = MainPanel;
        SceneManager.LoadSceneAsync("ShipSelectionScene");
    }

    public void ButtonClicked(GameObject go)
    {
        // Hides the tracked panel before showing go; passing the panel that is already open hides
        // it and then shows it again.
        CurrentlyOpenedPanel.SetActive(false);
        go.SetActive(true);
        CurrentlyOpenedPanel = go;
    }

    public void ReturnButtonClicked()
    {
        CurrentlyOpenedPanel.SetActive(false);
        MainPanel.SetActive(true);
        CurrentlyOpenedPanel = MainPanel;
    }

    public void LoadMenu()
    {
        FirebaseAnalytics.LogEvent(AnalyticsFields.FillFormButtonClicked);
        SceneManager.LoadScene("Feedback");
    }
}
