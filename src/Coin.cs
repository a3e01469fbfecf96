/*
 * A coin pickup that, once collected, hides itself, adds its Value to the score and reappears
 * after a three-second cooldown. It comes back at its starting local position and scale. While
 * CoinCollector has set MagnetInteraction, the coin moves toward the player each frame.
 */
using UnityEngine;

public class Coin : Collectable, ICollectable
{


    [Header("Coin Properties")]
    [Space]
    public int Value;
    public bool MagnetInteraction;
    private bool isCollected;

    private Vector3 defaultPos;
    private Vector3 defaultScale;
    public Animator CoinAnimator;
    private float coolDown = 3f;

    private void Awake()
    {
        // Position and scale are captured before any magnet pull moves the coin, so a respawn
        // returns it to where it was placed.
        defaultPos = transform.localPosition;
        defaultScale = transform.localScale;
    }

    void Start()
    {
        MagnetInteraction = false;

    }

    public void OnCollected()
    {

        MagnetInteraction = false;

        // A second collection during the cooldown is ignored, so Value counts once per respawn.
        if (isCollected) {
            MagnetInteraction = false;
            return;
        }

        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        MagnetInteraction = false;
        PointManager.instance.CoinCollected(Value);
        UIManager.instance.UpdateScore();
        coolDown = 3f;
        transform.localPosition = defaultPos; 
        isCollected = true;


    }

    private void Update()
    {

        if (isCollected && coolDown > 0)
        {
            // At 60 fps, about 180 frames pass before the coin reappears.
            coolDown -= Time.deltaTime;

            if (coolDown <= 0)
            {
                MagnetInteraction = false;
                GetComponent<Renderer>().enabled = true;
                transform.localScale = defaultScale;
                transform.localPosition = defaultPos; 
                GetComponent<Collider2D>().enabled = true;
                coolDown = 3f;
                isCollected = false;
            }

        }


        //movement when interacting with the magnet..
        if (!MagnetInteraction)
        {
            return;
        }

        // The coin moves at most 9 units per second straight toward the player.
        transform.position = Vector3.MoveTowards(this.transform.position, Player.instance.transform.position, Time.deltaTime * 9.0f);
    }

}
