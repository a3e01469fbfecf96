/*
 * Slides an object left toward GameManager's DestinationX at a constant speed and deactivates it
 * on arrival.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour
{

    float Speed;
    public Vector3 SpawnPosition;

    public Vector3 Destination;

    public float ArrivalTime; //kaç saniyede ulaşsın

    // Use this for initialization
    void Start()
    {
        Destination = new Vector3(GameManager.instance.DestinationX, transform.position.y, transform.position.z);
        // For example, x 10, DestinationX -10 and ArrivalTime 4 give 5 units per second. Start
        // runs once, so a reactivated object keeps this speed.
        Speed = (transform.position.x - GameManager.instance.DestinationX) / ArrivalTime;
    }

    void HandleOnCollisionDetected()
    {
    }

    void Update()
    {
        gameObject.transform.position += Vector3.left * Time.deltaTime * Speed;

        if (gameObject.transform.position.x <= Destination.x)
        {
            gameObject.SetActive(false);
        }
    }


}
