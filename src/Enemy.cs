/*
 * Moves an enemy left at a constant speed so that it reaches GameManager's DestinationX after
 * ArrivalTime seconds, then deactivates it. Meanwhile its track sprite's alpha pulses. Explode
 * hides the sprite and plays the explosion sound and animation.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private float Speed;
    public Vector3 SpawnPosition;
    public Vector3 Destination;
    public float ArrivalTime;
    public SpriteRenderer track;
    private Color defaultColor;
    private Color fadedColor;
    public GameObject ExplosionHolder;
    private float lerpTime;

    // Start is called before the first frame update
    void Start()
    {

        ExplosionHolder.SetActive(false);
        defaultColor = track.color;
        fadedColor = new Color(track.color.r, track.color.g, track.color.b,0f);

        Destination = new Vector3(GameManager.instance.DestinationX , transform.position.y, transform.position.z);
        // Speed is distance over time: starting at x 20 with DestinationX -10 and ArrivalTime 3
        // gives 10 units per second.
        Speed = (transform.position.x - GameManager.instance.DestinationX )/ ArrivalTime;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position += Vector3.left * Time.deltaTime * Speed;

        // PingPong runs 0 to 1 and back every two seconds, so the track fades out and in. Using
        // Time.time keeps every enemy in step.
        lerpTime = Mathf.PingPong(Time.time, 1);
        track.color = Color.Lerp(defaultColor, fadedColor, lerpTime);

        // The check runs after the move, so the enemy deactivates on the frame it reaches or
        // passes the destination.
        if (gameObject.transform.position.x <= Destination.x)
            gameObject.SetActive(false);




    }

    public void HandleOnCollisionDetected()
    {



    }

    public void Explode()
    {

        AudioController.instance.PlayEnemyExplosionAudio();


        GetComponent<SpriteRenderer>().enabled = false;

        ExplosionHolder.SetActive(true);
        ExplosionHolder.GetComponent<Animator>().SetTrigger("ExplodeTriggered");
    }
}
