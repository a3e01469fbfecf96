/*
 * Sizes its circle trigger to MaxPerimeter, and when a collider tagged Collectable on layer 8
 * enters, switches on that coin's magnet pull.
 */
using UnityEngine;

public class CoinCollector : MonoBehaviour
{

    public float MaxPerimeter;

    public GameObject PlayerObject;


    private void Awake()
    {
        PlayerObject = transform.parent.gameObject;
        GetComponent<CircleCollider2D>().radius = MaxPerimeter;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        

        // Such a collider must carry a Coin component, because the GetComponent result is used
        // unchecked.
        if (collision.gameObject.tag == "Collectable" && collision.gameObject.layer == 8)
        {
            collision.GetComponent<Coin>().MagnetInteraction = true;
         }
        
    }
}
