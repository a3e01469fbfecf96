/*
 * A pickup that activates the player's magnet and hides its parent object; MagnetTime and
 * MagnetRadius are not read here.
 */
using UnityEngine;

public class Magnet : Collectable, ICollectable {
 
    public float MagnetTime;
    public float MagnetRadius;

    public Magnet()
    {
 
    }

    public void OnCollected()
    {

        Player.instance.ActivateMagnet();
        transform.parent.gameObject.SetActive(false); 
    }
}
