/*
 * Shop entry for one ship. On Start it finds ShipSelectionController by object name, treats ship 0
 * as owned, and switches to the bought look when a purchase is saved. BuyShip spends coins through
 * SaveGameController when the player can afford it, logs analytics and refreshes the coin label;
 * otherwise it asks the controller to show the insufficient-funds panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipItem : MonoBehaviour
{
    public int ShipIndex;
    public string Name;
    public Sprite Image;
    public GameObject CoinImage;
    public Text CoinText;
    public int Cost;
    public GameObject BoughtImage;
    public string InfoText;
    public Text InfoField;
    public GameObject BuyButton;

    public bool isBought;

    public ShipSelectionController ShipSelectionController;
    // Start is called before the first frame update

    void Start()
    {
        ShipSelectionController = GameObject.Find("ShipSelectionController").GetComponent<ShipSelectionController>();
        // Ship 0 counts as owned but keeps its price and buy button unless a purchase was saved
        // for it.
        if(ShipIndex == 0)
        {
            isBought = true;
        }
        if (SaveGameController.instance.GetBoughtShip(ShipIndex) == 1) // if ship bought
        {
            SetPurchaseItemProperties();
            isBought = true;
        }
        Initialize();

    }

    void Initialize()
    {
        CoinText.text = Cost.ToString();
        InfoField.text = InfoText;
    }

    public void BuyShip()
    {
        // A cost equal to the balance is allowed, e.g. a cost of 500 with 500 coins buys the ship
        // and leaves 0.
        if (Cost <= SaveGameController.instance.GetTotalCoins())
        {
            SaveGameController.instance.SaveBoughtShip(ShipIndex);
            // The negative amount lowers the total, so SaveCoins does not push to the leaderboard
            // on a purchase.
            SaveGameController.instance.SaveCoins(Cost * -1);
            AnalyticsManager.instance.SendShipUnlockedAnalytics(ShipIndex);
            isBought = true;
            SetPurchaseItemProperties();
            ShipSelectionController.CoinText.text = "Total coins: <color=#800000ff>" + SaveGameController.instance.GetTotalCoins().ToString() + "</color>";
        }
        else
        {
            ShipSelectionController.ShowInsufficientFundsPanel();
        }
    }

    void SetPurchaseItemProperties()
    {
        CoinImage.SetActive(false);
        CoinText.transform.gameObject.SetActive(false);
        BoughtImage.SetActive(true);
        BuyButton.SetActive(false);
    }
}
