/*
 * Holds a list of ship costs assigned in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseShip : MonoBehaviour
{
    public List<int> ShipCosts;

    public PurchaseShip(int index)
    {

    }
}
