/*
 * Shows the saved high score under a Best Score heading when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneValues : MonoBehaviour
{

    public Text HighscoreText;

    // Use this for initialization
    void Start()
    {
        HighscoreText.text = "Best Score\n" + SaveGameController.instance.GetHighScore().ToString();
    }



}
