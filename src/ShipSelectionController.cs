/*
 * Drives the ship selection screen. Start shows the coin total, hides every panel, may offer one
 * affordable unowned ship for purchase, and wires the menu and settings buttons. The play and
 * powerup actions check the selected ship in ShipSelection.instance and either load the "Main"
 * scene, open the powerup panel, or show the not-owned panel. The public static PanelActive flag
 * is set when a panel opens and cleared when one closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShipSelectionController : MonoBehaviour
{
    public GameObject DoNotOwnPanel;
    public GameObject InsufficientPanel;
    public Text CoinText;
    public BuyPopup BuyShipPanel;
    public static bool PanelActive = false;
    public ShipItem shipToShow;
    public GameObject PowerupPanel;
    public GameObject SettingsPanel;
    public GameObject NextButton;
    public CreateProfile prof;
    public int expensiveShipIndex;

    public Button MenuButton;
    public Button SettingsButton;

    private void Start()
    {
        // The order matters: Initialize hides BuyShipPanel first, and ShowBuyShipPanel may then
        // reactivate it.
        Initialize();
        ShowBuyShipPanel();
        SetButtonEvents();

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LoadMenu();
        }
    }

    private void Initialize()
    {
        CoinText.text = "Total coins: <color=#800000ff>" + SaveGameController.instance.GetTotalCoins() + "</color>";
        PanelActive = false;
        DoNotOwnPanel.SetActive(false);
        InsufficientPanel.SetActive(false);
        BuyShipPanel.gameObject.SetActive(false);
        PowerupPanel.gameObject.SetActive(false);
        SettingsPanel.SetActive(false);
    }

    private void SetButtonEvents()
    {
        MenuButton.onClick.AddListener(LoadMenu);
        SettingsButton.onClick.AddListener(ShowSettingsPanel);
    }

    public void LoadGame()
    {
        // The selected index is used directly on the shared list, so it must be within the list
        // rebuilt for this scene.
        if (ShipSelection.instance.ShipItemList[ShipSelection.instance.SelectedShipIndex].isBought)
        {
            SceneManager.LoadScene("Main");
        }
        else
        {
            DoNotOwnPanel.SetActive(true);
            PanelActive = true;
        }
    }

    public void ShowPowerupPanel()
    {
        if (!ShipSelection.instance.ShipItemList[ShipSelection.instance.SelectedShipIndex].isBought)
        {
            DoNotOwnPanel.SetActive(true);
            PanelActive = true;
        }
        else 
        { 
            // The comparison is strict, so with exactly 100 coins LoadGame runs instead; the ship
            // is already known to be owned, so the "Main" scene loads.
            if(SaveGameController.instance.GetTotalCoins() > 100)
            {
                PowerupPanel.SetActive(true);
                PanelActive = true;
            }
            else
            {
                LoadGame();
            }
           
        }
    }

    public void ShowInsufficientFundsPanel()
    {
        InsufficientPanel.SetActive(true);
        PanelActive = true;
    }

    public void CloseDoNotOwnPanel()
    {
        DoNotOwnPanel.SetActive(false);
        PanelActive = false;
    }

    public void CloseInsufficientPanel()
    {
        InsufficientPanel.SetActive(false);
        PanelActive = false;
    }

    public void ShowBuyShipPanel()
    {
        ShipItem shipRef = null;
        expensiveShipIndex = 0;
        for (int i = 0; i < ShipSelection.instance.ShipItemList.Count; i++)
        {
            // Strict comparison, so a ship costing 300 is skipped with exactly 300 coins. The loop
            // keeps the last match: if ships 1 and 2 both qualify, ship 2 is offered, i.e. the
            // qualifying ship with the highest list index.
            if (SaveGameController.instance.GetTotalCoins() > ShipSelection.instance.ShipItemList[i].Cost && !ShipSelection.instance.ShipItemList[i].isBought)
            {
                shipRef = ShipSelection.instance.ShipItemList[i];
                expensiveShipIndex = i;
                shipToShow = shipRef;
            }
        }

        if (shipRef != null)
        {
            // The saved flag is set before the popup shows, so each ship index is offered at most
            // once across visits, whether it was bought or dismissed.
            if(!SaveGameController.instance.GetShipAskedForPurchase(expensiveShipIndex))
            {
                SaveGameController.instance.SetShipAskedForPurchase(expensiveShipIndex);
                BuyShipPanel.PopulatePopupAndShow(shipRef);
                BuyShipPanel.gameObject.SetActive(true);
                AnalyticsManager.instance.SendShowBuyShipPanelAnalytics(expensiveShipIndex);
            }
            
        }
    }

    public void ClosePanel()
    {
        BuyShipPanel.gameObject.SetActive(false);
        // The skip is reported against the index chosen by the last ShowBuyShipPanel run.
        AnalyticsManager.instance.SkipBuyShipViaPanelAnalytics(expensiveShipIndex);
        PanelActive = false;
    }

    public void BuyShipFromPanel()
    {
        AnalyticsManager.instance.SendBuyShipViaPanelAnalytics(expensiveShipIndex);
        // shipToShow was set in the same loop iteration as expensiveShipIndex, so both refer to
        // the same ship.
        shipToShow.BuyShip();
        BuyShipPanel.gameObject.SetActive(false);
        // GoRight runs once per list position before the bought ship, e.g. three calls for index
        // 3.
        for (int i = 0; i < expensiveShipIndex; i++)
        {
            prof.GoRight();
        }
    }

    private void LoadMenu()
    {
        SceneManager.LoadScene("Splash");
    }

    private void ShowSettingsPanel()
    {
        NextButton.SetActive(false);
        SettingsPanel.SetActive(true);
        PanelActive = true;
    }
}
