/*
 * Copies a ShipItem's name, image, cost and info text into the popup fields. Header is left as it
 * is, and nothing here makes the popup visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPopup : MonoBehaviour
{



    public Text Header;
    public Text ShipName;
    public Image ShipImage;
    public Text ShipCost;
    public Text ShipInfo;



    public void PopulatePopupAndShow(ShipItem item)
    {

        ShipName.text = item.Name;
        ShipImage.sprite = item.Image;
        ShipCost.text = item.Cost.ToString();
        ShipInfo.text = item.InfoText;

    }
}
