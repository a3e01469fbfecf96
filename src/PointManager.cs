/*
 * Keeps the run's score, coin count and point multiplier, updating the Player's counters and the
 * UI on each change. IncreasePoints is subscribed to the Player's pass event in Awake and removed
 * in OnDestroy. Multiplier pickups multiply the current value on an Invoke timer, and
 * ResetMultiplier returns it to DefaultMultiplier, which Player sets at its Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointManager : MonoBehaviour
{
    public static PointManager instance;

    [Header("Point Manager Properties")]
    [Space]
    public int PointValue;
    public int RecentPoints;
    public int RecentCoins;

    public int DefaultMultiplier;

    public int Multiplier = 1;
    public float MultiplierTime;
    bool isMultiplierActive = false;
    bool bonusMultiplierActive = false;

    /// <summary>
    /// The event is static, so without this it would keep calling a destroyed instance.
    /// </summary>
    private void OnDestroy()
    {
        Player.OnSuccessfullPass -= IncreasePoints;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Player.OnSuccessfullPass -= IncreasePoints;
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        Player.OnSuccessfullPass += IncreasePoints;
    }

    public void Start()
    {
        DefaultMultiplier = Multiplier;
    }

    public void CallSetMultiplier()
    {
        DefaultMultiplier = Multiplier = Player.instance.MultiplierAmount;
    }

    /// <summary>
    /// Each pass adds PointValue times Multiplier, e.g. 10 × 2 = 20, and mirrors the total into
    /// Player.totalPoints.
    /// </summary>
    public void IncreasePoints()
    {
        Player.instance.totalPasses += 1;
        RecentPoints += PointValue * Multiplier;
        Player.instance.totalPoints = RecentPoints;
        UIManager.instance.UpdateScore();
    }

    public void CoinCollected(int value)
    {
        Player.instance.totalCoins += 1;
        RecentCoins += 1;
        UIManager.instance.UpdateCoin();

        RecentPoints += value * Multiplier;
        Player.instance.totalPoints = RecentPoints;

        AudioController.instance.PlayCoinAudio();
    }

    public void SetMultiplier(int amount, float time)
    {
        Player.instance.totalMultipliers += 1;

        if (bonusMultiplierActive)
            return;

        MultiplierTime = time;
        // Multipliers stack until reset: two ×2 pickups in one window give ×4, and the reset
        // restores DefaultMultiplier rather than the previous value.
        Multiplier *= amount;
        UIManager.instance.ActivateIndicator(2, MultiplierTime);
        CancelInvoke("ResetMultiplier");
        Invoke("ResetMultiplier", MultiplierTime);
    }

    public void SetBonusMultiplier(int amount, float time)
    {
        Player.instance.totalMultipliers += 1;
        bonusMultiplierActive = true;
        MultiplierTime = time;
        Multiplier *= amount;
        UIManager.instance.ActivateIndicator(2, MultiplierTime);
        CancelInvoke("ResetMultiplier");
        Invoke("ResetMultiplier", MultiplierTime);
    }

    void ResetMultiplier()
    {
        bonusMultiplierActive = false;
        Multiplier = DefaultMultiplier;
    }

    void ResetPoints()
    {
        RecentPoints = 0;
    }
}
