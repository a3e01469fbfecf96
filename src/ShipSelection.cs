/*
 * Keeps one ShipSelection alive across scene loads and rebuilds its ShipItem list from the
 * children of the object tagged "ShipItemHolder" whenever scene index 1 loads. SelectedShipIndex
 * is an index into that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipSelection : MonoBehaviour
{
    public int SelectedShipIndex;
    public static ShipSelection instance;
    public BuyPopup BuyShipPanel;
    public List<ShipItem> ShipItemList = new List<ShipItem>();

    private void Awake()
    {
        // A copy arriving with a later scene destroys itself, so the first instance and its
        // SelectedShipIndex survive.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        // Replaced on every load, so in any scene other than index 1 the list stays empty.
        ShipItemList = new List<ShipItem>();
        if (level == 1)
        {
            GameObject shipHolder = GameObject.FindGameObjectWithTag("ShipItemHolder");
            for (int i = 0; i < shipHolder.transform.childCount; i++)
            {
                // Items are added in child order, so a ship's index is its sibling position under
                // the holder.
                ShipItemList.Add(shipHolder.transform.GetChild(i).GetComponent<ShipItem>());
            }
        }
    }
}
