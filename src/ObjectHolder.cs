/*
 * Fills in the total-coin label when the scene starts. It then hands this scene's coin, magnet,
 * shield and multiplier texts and purchase animation objects to BonusPowerupManager, whose
 * instance must already exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectHolder : MonoBehaviour
{
    public Text CoinTextt;

    public Text MagnetText;
    public Text ShieldText;
    public Text MultiplierText;
    public Text HealthText;

    public GameObject buyAnim;
    public Text buyAnimText;


    void Start()
    {
        CoinTextt.text = "Total coins: <color=#800000ff>" +SaveGameController.instance.GetTotalCoins().ToString()+ "</color>";

        BonusPowerupManager.instance.CoinText = this.CoinTextt;
        BonusPowerupManager.instance.MagnetText = this.MagnetText;
        BonusPowerupManager.instance.ShieldText = this.ShieldText;
        BonusPowerupManager.instance.MultiplierText = this.MultiplierText;

        BonusPowerupManager.instance.buyAnim = this.buyAnim;
        BonusPowerupManager.instance.buyAnimText = this.buyAnimText;
    }


}
