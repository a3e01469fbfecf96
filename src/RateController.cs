/*
 * Runs the rate panel: tapping a star lights stars up to it and shows Continue, and Continue
 * records the rating, shows a thank-you text and after 1.5 seconds either opens the store page for
 * four or five stars or closes the panel. Close hides the panel at once; each exit sends its own
 * analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateController : MonoBehaviour
{
    public List<GameObject> FullStarList;
    public Button ContinueButton;
    public GameObject ThankYouText;
    public Button CloseButton;

    private int selectedRate;

    // Start is called before the first frame update
    void Start()
    {
        ContinueButton.onClick.AddListener(ContinuePressed);
        ContinueButton.gameObject.SetActive(false);

        CloseButton.onClick.AddListener(ClosePressed);

        ThankYouText.SetActive(false);
    }

    public void StarClicked(int buttonIndex)
    {
        selectedRate = buttonIndex;
        ContinueButton.gameObject.SetActive(true);

        for (int i = 0; i < FullStarList.Count; i++)
        {
            FullStarList[i].SetActive(false);
        }

        // buttonIndex is zero-based: index 2 lights the first three stars after all are cleared.
        for (int i = 0; i < buttonIndex + 1; i++)
        {
            FullStarList[i].SetActive(true);
        }
    }

    void ClosePressed()
    {
        this.gameObject.SetActive(false);
        AnalyticsManager.instance.DirectlyCloseRatePanelAnalytics();
    }

    void ContinuePressed()
    {
        ContinueButton.gameObject.SetActive(false);
        ThankYouText.SetActive(true);

        SaveGameController.instance.RateSucceeded();

        // selectedRate 3 or 4 means four or five stars; RateSucceeded is saved either way.
        if (selectedRate > 2)
        {
            Invoke("GoToStorePage", 1.5f);
        }
        else
        {
            Invoke("ClosePanel", 1.5f);
        }
        // selectedRate is zero-based, so one is added for the star count.
        AnalyticsManager.instance.StarCountRatePanelAnaltytics(selectedRate + 1);
    }

    void GoToStorePage()
    {
        this.gameObject.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        AnalyticsManager.instance.StoreVisitRatePanelAnalytics();
    }

    void ClosePanel()
    {
        this.gameObject.SetActive(false);
        AnalyticsManager.instance.LowRatedCloseRatePanelAnalytics();
    }
}
