/*
 * A pickup that starts the player's booster when collected and hides its parent object.
 */
using UnityEngine;

public class Booster : Collectable, ICollectable {

    public Booster()
    {

    }

    public void OnCollected()
    {
        Player.instance.ActivateBooster();
        transform.parent.gameObject.SetActive(false);
    }
}
