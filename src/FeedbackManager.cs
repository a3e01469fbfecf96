/*
 * Reads the feedback form's two input fields and logs their text as parameters of a Firebase
 * event. It then shows a thank-you panel. LoadMenu returns to the "Splash" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class Feedback 
{
    public string mailAddress;
    public string form;
}

public class FeedbackManager : MonoBehaviour
{
    public string Username;
    public string Form;

    public InputField UsernameText;
    public InputField FormText;

    public GameObject ThankYouPanel;

    // Start is called before the first frame update
    void Start()
    {
        // The panel starts hidden and only appears after a send.
        ThankYouPanel.SetActive(false);
    }

    public void SendFeedbackForm()
    {
        Username = UsernameText.text;
        Form = FormText.text;
        // The text goes out unchanged, so empty fields are sent as empty parameter values.
        Feedback feedback = new Feedback { mailAddress = Username, form = Form };
        FirebaseAnalytics.LogEvent(AnalyticsFields.FillFormSendButtonClicked,
            new Parameter("mailAddress", feedback.mailAddress), new Parameter("form", feedback.form));
        ThankYouPanel.SetActive(true);
    }

    public void LoadMenu()
    {
        // The load is asynchronous, so this scene stays active until "Splash" finishes loading.
        SceneManager.LoadSceneAsync("Splash");
    }
}
