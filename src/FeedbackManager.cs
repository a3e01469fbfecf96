using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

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
        // The panel starts hidden whatever its state in the scene.
        ThankYouPanel.SetActive(false);
    }

    public void SendFeedbackForm()
    {
        
    }

    public void LoadMenu()
    {
        // This returns before Splash is loaded, and Splash must be in the build's scene list.
        SceneManager.LoadSceneAsync("Splash");
    }
}
