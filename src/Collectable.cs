/*
 * Empty base class of the pickups, and its Awake does nothing.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

    private void Awake()
    {

    }
}
