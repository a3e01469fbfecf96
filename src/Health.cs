/*
 * A pickup that calls the player's ActivateHealth and hides its parent object.
 */
using UnityEngine;

public class Health : Collectable, ICollectable {

    public Health()
    {

    }

    public void OnCollected()
    {

        Player.instance.ActivateHealth();
        transform.parent.gameObject.SetActive(false);
    }


}
