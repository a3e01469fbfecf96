/*
 * Persistent singleton holding magnet, shield and multiplier values plus a serialized list of
 * per-ship ShipData entries; copies created by later scene loads destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.RemoteConfig;

public class ShipProperties : MonoBehaviour
{
    public float MagnetRadius;
    public int ShieldCount;
    public float MultiplierAmount;

    public List<ShipData> ShipDataDict;

    public static ShipProperties instance; 
    // Start is called before the first frame update
    void Start()
    {

        // The instance is claimed in Start, not Awake, so it is still null during other objects'
        // Awake in the first scene.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

    }

 

}
/// <summary>
/// Serializable so that the ShipData list can be edited in the Inspector.
/// </summary>
[System.Serializable] public class ShipData
{
    public float MagnetRadius;
    public int ShieldCount;
    public float MultiplierAmount;
}
