/*
 * Drives one shop button for the bonus at BonusIndex by showing its cost and toggling between
 * buying and refunding on each click. A purchase swaps the coin and amount for a check image, and
 * a refund swaps them back. Each click tells BonusPowerupManager whether the bonus is selected and
 * how many coins to take or give back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusButton : MonoBehaviour
{
    public int BonusIndex; // Bonus Manager List Index

    private GameObject checkImage;
    private GameObject coinImage;

    private Button button;
    private Text amountText;
    private int amount;
    private bool bought;


    public GameObject BuyButton;
    public GameObject dropCoinAnim;



    void Start()
    {
        // The cost is read once here, so a refund in OnClicked returns exactly the amount that was
        // charged.
        amount = BonusPowerupManager.instance.GetBonusCost(BonusIndex);

        amountText = BuyButton.transform.Find("Amount").GetComponent<Text>();
        amountText.text = amount.ToString();

        //Can't Buy
        if (amount > SaveGameController.instance.GetTotalCoins())
            amountText.color = Color.red;

        button = BuyButton.GetComponent<Button>();
        coinImage = BuyButton.transform.Find("CoinImage").gameObject;
        checkImage = BuyButton.transform.Find("CheckImage").gameObject;
        checkImage.SetActive(false);

    }

    public void OnClicked()
    {

        if(bought){ 
            Debug.Log("PLAYER REBOUGHT IT!");
            bought = false;
            amountText.text = BonusPowerupManager.instance.GetBonusCost(BonusIndex).ToString();
            coinImage.SetActive(true);
            amountText.gameObject.SetActive(true);
            checkImage.SetActive(false);
            BonusPowerupManager.instance.BonusSelector(BonusIndex, bought);
            BonusPowerupManager.instance.BuyReturn(amount);
            return;
        }

        // A purchase needs at least the cost in saved coins: 100 coins buys a 100-coin bonus but
        // not a 120-coin one.
        if (SaveGameController.instance.GetTotalCoins() >= amount && !bought )
        {
            Debug.Log("PLAYER BOUGHT IT!");
            bought = true;
            coinImage.SetActive(false);
            amountText.gameObject.SetActive(false);
            checkImage.SetActive(true);
            BonusPowerupManager.instance.BonusSelector(BonusIndex,bought);
            BonusPowerupManager.instance.BuySuccsess(amount);
        }
    }

}
