/*
 * A pickup that activates the player's shield and hides its parent object.
 */
using UnityEngine;

public class Shield : Collectable, ICollectable {
 
    public Shield()
    {
 
    }

    public void OnCollected()
    {
        Player.instance.ActivateShield();
        transform.parent.gameObject.SetActive(false);
    }
}
