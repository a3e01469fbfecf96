using UnityEngine;

/// <summary>
/// The ship carousel: steps ShipSelection's selected ship through its ShipItemList.
/// </summary>
public class CreateProfile : MonoBehaviour
{
    void Start()
    {
        // The carousel opens on the first ship.
        ShipSelection.instance.SelectedShipIndex = 0;
    }

    public void GoRight()
    {
        // After the last ship the first one comes again.
        ShipSelection.instance.SelectedShipIndex = (ShipSelection.instance.SelectedShipIndex + 1) % ShipSelection.instance.ShipItemList.Count;
    }
}
