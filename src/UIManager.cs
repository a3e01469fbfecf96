/*
 * Singleton for the in-game HUD and end screens. Awake registers the instance, resets
 * Time.timeScale to 1 and fixes the order of the four powerup indicators. Start hands this scene's
 * powerup texts and buy animation objects to BonusPowerupManager.instance and wires the
 * achievements and leaderboard buttons. The pause, resume, menu, restart and play buttons forward
 * to GameManager, and the score and coin texts are refreshed on request from Player and
 * GameManager state. ActivateIndicator restarts a per-powerup coroutine that drains that
 * indicator's fill from 1 to 0 over the given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject PauseScreen;
    public GameObject PauseButton;
    public GameObject GameOverScreen;
    public GameObject PowerupSelectionScreen;
    public GameObject RateUsScreen;
    public Image ShieldIndicator;
    public Image BoosterIndicator;
    public Image MultplierIndicator;
    public Image MagnetIndicator;
    public Text ScoreText;
    public Text BestScoreText;
    public Text CoinText;
    public Text CoinTextGameOver;
    public Text GameOverScoreText;
    public GameObject BlackPanel;
    public Text CoinTextt;
    public Text MagnetText;
    public Text ShieldText;
    public Text MultiplierText;
    public GameObject buyAnim;
    public Text buyAnimText;

    public Button AchievementsButton;
    public Button LeadeboardButton;

    private bool isFading;

    private float waitTime = 3f;
    private float fadeTime = 4f;

    private float magnetTime;
    private float multiplierTime;
    private float boosterTime;
    private float shieldTime;

    /// <summary>
    /// Filled in Awake in the order 0 shield, 1 booster, 2 multiplier, 3 magnet, matching the index
    /// argument of ActivateIndicator.
    /// </summary>
    private List<Image> IndicatorList = new List<Image>();


    private void Awake()
    {
        // A copy destroyed with the previous scene compares equal to null under Unity's object
        // equality, so the copy in a newly loaded scene takes over.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        // A new scene with this object starts at normal speed whatever timeScale the previous
        // scene left.
        Time.timeScale = 1f;

        IndicatorList.Add(ShieldIndicator);
        IndicatorList.Add(BoosterIndicator);
        IndicatorList.Add(MultplierIndicator);
        IndicatorList.Add(MagnetIndicator);
    }

    void Start()
    {
        // BonusPowerupManager then writes to this scene's Text and animation objects.
        BonusPowerupManager.instance.CoinText = CoinTextt;
        BonusPowerupManager.instance.MagnetText = MagnetText;
        BonusPowerupManager.instance.ShieldText = ShieldText;
        BonusPowerupManager.instance.MultiplierText = MultiplierText;
        BonusPowerupManager.instance.buyAnim = buyAnim;
        BonusPowerupManager.instance.buyAnimText = buyAnimText;

        BlackPanel.SetActive(false);
        GameOverScreen.SetActive(false);
        RateUsScreen.SetActive(false);

        AchievementsButton.onClick.AddListener(ShowAchievementsUI);
        LeadeboardButton.onClick.AddListener(ShowLeaderboardUI);
    }

    public void UpdateScore()
    {
        ScoreText.text = GameManager.instance.PointManager.RecentPoints.ToString();
    }

    public void UpdateCoin()
    {
        CoinText.text = Player.instance.totalCoins.ToString();
    }

    public void PauseButtonClicked()
    {
        FirebaseAnalytics.LogEvent(AnalyticsFields.PauseButtonClicked);
        PauseButton.SetActive(false);
        PauseScreen.SetActive(true);
        GameManager.instance.PauseGame();
    }

    public void ResumeButtonClicked()
    {
        PauseButton.SetActive(true);
        PauseScreen.SetActive(false);
        GameManager.instance.ResumeGame();
    }

    public void ShowGameOverScreen()
    {
        BlackPanel.SetActive(true);
        // Shows the coin and point totals from Player next to whatever high score is saved at the
        // moment of this call.
        CoinTextGameOver.text = "Coins Collected: " + Player.instance.totalCoins.ToString();
        GameOverScoreText.text = Player.instance.totalPoints.ToString();
        BestScoreText.text = SaveGameController.instance.GetHighScore().ToString();
        ScoreText.gameObject.SetActive(false);
        PauseButton.SetActive(false);
        GameOverScreen.SetActive(true);
    }

    public void ShowRateUsScreen()
    {
        RateUsScreen.SetActive(true);
        AnalyticsManager.instance.ShowRatePanelAnalytics();
    }

    public void ShowPowerupSelectionScreen()
    {
        GameOverScreen.SetActive(false);
        // Alpha is zeroed before activation so the screen does not appear at full opacity before
        // the fade starts.
        PowerupSelectionScreen.GetComponent<CanvasGroup>().alpha = 0f;
        PowerupSelectionScreen.SetActive(true);
        StartCoroutine(FadeInPowerupSelectionScreen());
    }

    public IEnumerator FadeInPowerupSelectionScreen()
    {

        float start = 0f;
        // This uses the same pattern as FadeOutTouchTutorial, with fadeTime 4. Lerp reaches full
        // alpha after about 4 s, but the loop keeps running until about 16 s. Lerping from the
        // current alpha makes it rise faster than linearly.
        float speed = 1f / fadeTime;

        while (start < fadeTime)
        {
            start += Time.deltaTime * speed;
            PowerupSelectionScreen.GetComponent<CanvasGroup>().alpha = Mathf
            .Lerp(PowerupSelectionScreen.GetComponent<CanvasGroup>().alpha, 1f, start);
            yield return null;
        }
    }

    public void MenuButtonClicked()
    {
        // Static events keep their handlers after this object is destroyed, so UpdateScore is
        // removed before the scene changes.
        Player.OnSuccessfullPass -= UpdateScore;
        GameManager.instance.ReturnToMenu();
    }

    public void RestartButtonClicked()
    {
        Player.OnSuccessfullPass -= UpdateScore;
        GameManager.instance.RestartGame();
    }

    public void PlayButtonClicked()
    {
        GameManager.instance.ReturnToShipSelection();
    }

    /// <summary>
    /// Stopping by name before starting means a repeated powerup restarts its bar from full with
    /// the new duration, so two coroutines never drain one bar. Indices outside 0 to 3 are ignored.
    /// </summary>
    public void ActivateIndicator(int index, float time)
    {
        if (index == 0)
        {
            shieldTime = time;
            StopCoroutine("ShieldCountdown");
            StartCoroutine("ShieldCountdown");
        }
        else if (index == 1)
        {
            boosterTime = time;
            StopCoroutine("BoosterCountdown");
            StartCoroutine("BoosterCountdown");
        }
        else if (index == 2)
        {
            multiplierTime = time;
            StopCoroutine("MultiplierCountdown");
            StartCoroutine("MultiplierCountdown");
        }
        else if (index == 3)
        {
            magnetTime = time;
            StopCoroutine("MagnetCountdown");
            StartCoroutine("MagnetCountdown");
        }
    }
    /// <summary>
    /// Empties the shield bar at once and stops its countdown, so the countdown cannot refill or
    /// keep draining it.
    /// </summary>
    public void ResetShieldFill()
    {
        StopCoroutine("ShieldCountdown");
        IndicatorList[0].fillAmount = 0f;
    }
    IEnumerator MagnetCountdown()
    {
        IndicatorList[3].fillAmount = 1f;

        float elapsedTime = 0f;
        float startVal = IndicatorList[3].fillAmount;

        while (elapsedTime < magnetTime)
        {
            // With magnetTime 10 and 2.5 s elapsed, t is 0.25 and the fill is 0.75.
            IndicatorList[3].fillAmount = Mathf.Lerp(startVal, 0, (elapsedTime / magnetTime));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The last loop pass has t below 1 and leaves the fill slightly above zero, so it is set
        // to 0 explicitly.
        IndicatorList[3].fillAmount = 0f;
    }

    IEnumerator MultiplierCountdown()
    {
        IndicatorList[2].fillAmount = 1f;

        float elapsedTime = 0f;
        float startVal = IndicatorList[2].fillAmount;

        while (elapsedTime < multiplierTime)
        {
            IndicatorList[2].fillAmount = Mathf.Lerp(startVal, 0, (elapsedTime / multiplierTime));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        IndicatorList[2].fillAmount = 0f;
    }

    IEnumerator BoosterCountdown()
    {
        IndicatorList[1].fillAmount = 1f;

        float elapsedTime = 0f;
        float startVal = IndicatorList[1].fillAmount;

        while (elapsedTime < boosterTime)
        {
            IndicatorList[1].fillAmount = Mathf.Lerp(startVal, 0, (elapsedTime / boosterTime));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        IndicatorList[1].fillAmount = 0f;
    }

    IEnumerator ShieldCountdown()
    {
        IndicatorList[0].fillAmount = 1f;

        float elapsedTime = 0f;
        float startVal = IndicatorList[0].fillAmount;

        while (elapsedTime < shieldTime)
        {
            IndicatorList[0].fillAmount = Mathf.Lerp(startVal, 0, (elapsedTime / shieldTime));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        IndicatorList[0].fillAmount = 0f;

    }
    public void ShowLeaderboardUI()
    {
         // Unity's Social API shows the leaderboard UI of the active social platform.
         Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
         Social.ShowAchievementsUI(); 
    }
}
