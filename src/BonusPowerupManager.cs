/*
 * Runs the bonus shop and carries its choices into play. BonusSelector records which of four
 * bonuses were bought (0 magnet, 1 shield, 2 multiplier, 3 health). BuySuccsess and BuyReturn move
 * coins through SaveGameController. CheckBonuses later applies each selected bonus to Player or
 * PointManager. Because the object survives scene loads, flags set in the shop are still set when
 * CheckBonuses runs later. Start and OnDestroy both clear the flags and the BonusData times.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusPowerupManager : MonoBehaviour
{
    public int MagnetCost;
    public int ShieldCost;
    public int MultiplierCost;
    public int HealthCost;

    public float bonusMagnetTime;
    public float bonusShieldTime;
    public float bonusMultiplierTime;

    public bool bonusMagnetSelected;
    public bool bonusMultiplierSelected;
    public bool bonusShieldSelected;
    public bool bonusHealthSelected;

    public Text CoinText;
    public Text MagnetText;
    public Text ShieldText;
    public Text MultiplierText;
    public Text HealthText;

    public GameObject buyAnim;
    public Text buyAnimText;



    public static BonusPowerupManager instance;
    private void Awake()
    {


        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        // Only the kept instance reaches this line, because a duplicate returns above.
        DontDestroyOnLoad(this);

    }
    void Start()
    {
        CoinText.text = "Total coins: <color=#800000ff>" + SaveGameController.instance.GetTotalCoins() + "</color>";
        buyAnim.SetActive(false);
        NoMoneyTextChange();
        ResetData();
    }

    void OnDestroy()
    {

        ResetData();

    }

    public void ResetData()
    {

        BonusData.ResetBonusTimes();
        bonusMagnetSelected = false;
        bonusMultiplierSelected = false;
        bonusShieldSelected = false;
        bonusHealthSelected = false;

    }

    public void CheckBonuses()
    {

        if (bonusMagnetSelected)
        {
            Player.instance.ActivateMagnetBonus(bonusMagnetTime);

        }

        if (bonusMultiplierSelected)
        {
            // The shop multiplier is fixed at 2 for bonusMultiplierTime seconds, whatever
            // MultiplierCost is.
            PointManager.instance.SetBonusMultiplier(2, bonusMultiplierTime);

        }

        if (bonusShieldSelected)
        {
            Debug.Log("Bonus Shield Activated: " + bonusShieldTime);
            Player.instance.ActivateShieldBonus(bonusShieldTime);

        }

        if (bonusHealthSelected)
        {
            Player.instance.ActivateHealthBonus();
            Debug.Log("Bonus Health Activated");
        }

    }

    public void BonusSelector(int bonusID, bool selected)

    {

      

        // An ID outside 0 to 3 changes no flag but still refreshes the price colours.
        if (bonusID == 0)
        {
            bonusMagnetSelected = selected;

        }
        else if (bonusID == 1)
        {
            bonusShieldSelected = selected;

        }
        else if (bonusID == 2)
        {
            bonusMultiplierSelected = selected;


        }
        else if (bonusID == 3)
        {
            bonusHealthSelected = selected;

        }

        NoMoneyTextChange();



    }

    public void BuySuccsess(int amount)
    {

        // Spending is a negative SaveCoins call: buying at 50 with 200 coins leaves 150 shown in
        // the label.
        SaveGameController.instance.SaveCoins(-amount);
        CoinText.text = "Total coins: <color=#800000ff>" + SaveGameController.instance.GetTotalCoins().ToString()+ "</color>";
    }

    public void BuyReturn(int amount)
    {
        SaveGameController.instance.SaveCoins(amount);
        CoinText.text = "Total coins: <color=#800000ff>" + SaveGameController.instance.GetTotalCoins().ToString()+ "</color>";
    }

    /// <summary>
    /// Labels are only ever set to red here and never restored, so a label stays red even after a
    /// refund makes that bonus affordable again.
    /// </summary>
    public void NoMoneyTextChange()
    {

        int coins = SaveGameController.instance.GetTotalCoins();

        if (MagnetCost > coins)
        {
            MagnetText.color = Color.red;

        }
        if (ShieldCost > coins)
        {
            ShieldText.color = Color.red;

        }

        if (MultiplierCost > coins)
        {
            MultiplierText.color = Color.red;

        }

        if (HealthCost > coins)
        {

        }




    }

    /// <summary>
    /// Any index other than 0, 1 or 2 returns HealthCost, including negative values.
    /// </summary>
    public int GetBonusCost(int i)
    {

        if (i == 0)
        {
            return MagnetCost;
        }
        else if (i == 1)
        {
            return ShieldCost;
        }
        else if (i == 2)
        {
            return MultiplierCost;
        }
        else
        {
            return HealthCost;
            
        }



    }
}
