/*
 * A pickup that passes MultiplierAmount and DisableTime to PointManager's SetMultiplier when
 * collected, then hides its parent object.
 */
using UnityEngine;

public class Multiplier : Collectable, ICollectable {
    [Header("Multiplier Properties")]
    [Space]
    public int MultiplierAmount;
    public float DisableTime;

    public Multiplier()
    {

    }

    public void OnCollected()
    {

        PointManager.instance.SetMultiplier(MultiplierAmount, DisableTime);
        transform.parent.gameObject.SetActive(false);
    }
}
