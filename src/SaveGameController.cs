/*
 * Persistent singleton that stores progress and settings in PlayerPrefs under fixed string keys.
 * Most flags are ints where 1 means true and anything else false, and missing keys read as 0. The
 * ship methods index a list of twelve names built in Start, so they must not run before Start.
 * Coin and high-score changes that raise the stored value also notify GPGSManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveGameController : MonoBehaviour
{
    public static SaveGameController instance;
    List<string> shipNameList;
    /// <summary>
    /// Per-ship PlayerPrefs keys; their order in shipNameList maps index 0 to "ship0" through index
    /// 11 to "ship11".
    /// </summary>
    string ship0 = "ship0"; string ship1 = "ship1"; string ship2 = "ship2"; string ship3 = "ship3";
    string ship4 = "ship4"; string ship5 = "ship5"; string ship6 = "ship6"; string ship7 = "ship7";
    string ship8 = "ship8"; string ship9 = "ship9"; string ship10 = "ship10"; string ship11 = "ship11";

    void Awake()
    {
        // A second copy destroys its GameObject and returns before it counts a launch or claims
        // the instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Counts a launch only for the surviving instance; a missing key reads 0, so the first
        // launch stores 1.
        PlayerPrefs.SetInt("GameLaunchedCount", PlayerPrefs.GetInt("GameLaunchedCount") + 1);

        instance = this;
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        shipNameList = new List<string>();
        shipNameList.Add(ship0); shipNameList.Add(ship1);
        shipNameList.Add(ship2); shipNameList.Add(ship3);
        shipNameList.Add(ship4); shipNameList.Add(ship5);
        shipNameList.Add(ship6); shipNameList.Add(ship7);
        shipNameList.Add(ship8); shipNameList.Add(ship9);
        shipNameList.Add(ship10); shipNameList.Add(ship11);
    }

    /// <summary>
    /// Marks the ship bought and bumps the unlock counter; an index outside 0 to 11 throws from the
    /// list indexer, and buying the same index twice increments the counter twice.
    /// </summary>
    public void SaveBoughtShip(int index)
    {
        PlayerPrefs.SetInt(shipNameList[index], 1);
        SaveNumberOfShipsUnlocked();
    }

    public void SaveNumberOfShipsUnlocked()
    {
        PlayerPrefs.SetInt("NumberOfShipsUnlocked", PlayerPrefs.GetInt("NumberOfShipsUnlocked") + 1);
    }

    public int GetNumberOfShipsUnlocked()
    {
        return PlayerPrefs.GetInt("NumberOfShipsUnlocked");
    }

    /// <summary>
    /// True once the counter exceeds 1, e.g. 2 after two purchases; a fresh install reads 0 and
    /// returns false.
    /// </summary>
    public bool ShowRate()
    {
        if (PlayerPrefs.GetInt("NumberOfShipsUnlocked") > 1)
        {
            return true;
        }
        return false;
    }

    public void RateSucceeded()
    {
        PlayerPrefs.SetInt("Rated",1);
    }

    public bool GetRated()
    {
        if (PlayerPrefs.GetInt("Rated") == 1)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns 1 for a saved purchase and 0 for a ship never saved.
    /// </summary>
    public int GetBoughtShip(int index)
    {
        return PlayerPrefs.GetInt(shipNameList[index]);
    }

    public void SetShipAskedForPurchase(int index)
    {
        // The asked flag key is the ship key plus "isAsked", e.g. "ship3isAsked" for index 3.
        PlayerPrefs.SetInt(shipNameList[index]+"isAsked",1);
    }

    public bool GetShipAskedForPurchase(int index)
    {
        if (PlayerPrefs.GetInt(shipNameList[index] + "isAsked") == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Adds t to the stored running total instead of replacing it.
    /// </summary>
    public void SaveTotalGameTime(float t)
    {
        PlayerPrefs.SetFloat("TotalGameplayTime", PlayerPrefs.GetFloat("TotalGameplayTime") + t);
    }

    public void SaveTotalGameSessions()
    {
        PlayerPrefs.SetInt("TotalGameSessions", PlayerPrefs.GetInt("TotalGameSessions")+1);
    }

    /// <summary>
    /// Takes a signed amount, so spending passes a negative value; the push happens only when the
    /// total rose, e.g. 100 plus 20 pushes but 100 minus 50 does not.
    /// </summary>
    public void SaveCoins(int coins)
    {
        int before = GetTotalCoins();
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coins);

        if(GetTotalCoins() > before)
        {
            GPGSManager.instance.PushTotalCoins();
        }
    }
    
    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt("TotalCoins");
    }
    /// <summary>
    /// Only a strictly higher score is stored and pushed; ties and lower scores change nothing.
    /// </summary>
    public void SetHighScore(int score)
    {
        if(score > GetHighScore())
        {
            PlayerPrefs.SetInt("HighScore", score);
            GPGSManager.instance.PushBestScore();
        }
    }
    public int GetHighScore()
    {
        return PlayerPrefs.GetInt("HighScore");
    }
    #region Tutorial

    public int GetInstructionStep()
    {
        return PlayerPrefs.GetInt("InstructionStep");
    }
    public void SetInstructionStep(int stepIndex)
    {
        PlayerPrefs.SetInt("InstructionStep", stepIndex);
    }

    public void SetTouchTutorialStep1()
    {
        PlayerPrefs.SetInt("TouchTutorialStep1", 1);
    }

    public void SetTouchTutorialStep2()
    {
        PlayerPrefs.SetInt("TouchTutorialStep2", 1);
    }
    public bool GetTouchTutorialStep1()
    {
        if(PlayerPrefs.GetInt("TouchTutorialStep1") == 1)
        {
            return true;
        }
        return false;
    }

    public bool GetTouchTutorialStep2()
    {
        if (PlayerPrefs.GetInt("TouchTutorialStep2") == 1)
        {
            return true;
        }
        return false;
    }

    public bool GetTutorialComplete()
    {
        if(PlayerPrefs.GetInt("TouchTutorialCompleted") == 1)
        {
            return true;
        }
        return false;
    }
    public void SetTutorialComplete()
    {
        PlayerPrefs.SetInt("TouchTutorialCompleted", 1);
    }
    #endregion

    #region Settings
    /// <summary>
    /// Flips between 1 and 0; any other stored value matches neither branch and stays as it is.
    /// </summary>
    public void SwitchMusicStatus()
    {
        if(PlayerPrefs.GetInt("MusicStatus") == 1)
        {
            PlayerPrefs.SetInt("MusicStatus", 0);
        }
        else if(PlayerPrefs.GetInt("MusicStatus") == 0)
        {
            PlayerPrefs.SetInt("MusicStatus", 1);
        }
    }
    public bool GetMusicSwitchStatus()
    {
        // Only this getter seeds first-run defaults, so on a fresh install SFX and vibration read
        // false until this or CheckFirstTimeOpen has run.
        CheckFirstTimeOpen();
        if (PlayerPrefs.GetInt("MusicStatus") == 1)
        {
            return true;
        }
        return false;
    }

    public void SwitchSFXStatus()
    {
        if (PlayerPrefs.GetInt("SFXStatus") == 1)
        {
            PlayerPrefs.SetInt("SFXStatus", 0);
        }
        else if (PlayerPrefs.GetInt("SFXStatus") == 0)
        {
            PlayerPrefs.SetInt("SFXStatus", 1);
        }
    }
    public bool GetSFXSwitchStatus()
    {
        if (PlayerPrefs.GetInt("SFXStatus") == 1)
        {
            return true;
        }
        return false;
    }

    public void SwitchVibrationStatus()
    {
        if (PlayerPrefs.GetInt("VibrationStatus") == 1)
        {
            PlayerPrefs.SetInt("VibrationStatus", 0);
        }
        else if (PlayerPrefs.GetInt("VibrationStatus") == 0)
        {
            PlayerPrefs.SetInt("VibrationStatus", 1);
        }
    }
    public bool GetVibrationSwitchStatus()
    {
        if (PlayerPrefs.GetInt("VibrationStatus") == 1)
        {
            return true;
        }
        return false;
    }

    public void CheckFirstTimeOpen()
    {
        // OpenedOnce reads 0 until it is set, so all three settings are forced on exactly once and
        // later toggles are kept.
        if(PlayerPrefs.GetInt("OpenedOnce") == 0)
        {
            PlayerPrefs.SetInt("MusicStatus", 1);
            PlayerPrefs.SetInt("SFXStatus", 1);
            PlayerPrefs.SetInt("VibrationStatus", 1);
            PlayerPrefs.SetInt("OpenedOnce", 1);
        }
    }


    #endregion
}
