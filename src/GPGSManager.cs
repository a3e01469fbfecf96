/*
 * Activates the Google Play Games platform, signs the local user in through Unity's Social API,
 * and keeps one persistent instance that other code reaches through the static field. The score
 * pushes read their values from SaveGameController and report them to a leaderboard. The show
 * methods open the platform's own leaderboard and achievements screens. Sign-in results are only
 * logged.
 */
using UnityEngine;
using GooglePlayGames;


public class GPGSManager : MonoBehaviour
{

    public static GPGSManager instance;

    void Start()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("AUTH SUCCESSFULL");
            }
            else
            {
                Debug.Log("AUTH FAILED");
            }
        });

        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
    }


    public void PushBestScore()
    {
        // Reports the saved high score. The callback only logs the outcome, and nothing is
        // retried.
        Social.ReportScore(SaveGameController.instance.GetHighScore(), "YOUR_LEADERBOARD_ID", (bool success)=> {
            if (success)
            {
                Debug.Log("SCORE SENT SUCCESSFULLY");
            }
            else
            {
                Debug.Log("FAILED TO SENT SCORE");
            }
        });
    }

    public void PushTotalCoins()
    {
        Social.ReportScore(SaveGameController.instance.GetTotalCoins(), "YOUR_LEADERBOARD_ID", (bool success) => {
            if (success)
            {
                Debug.Log("SCORE SENT SUCCESSFULLY");
            }
        });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }



}
