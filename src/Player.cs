/*
 * Drives the player ship for one run: it moves the ship up and down between two tagged reference
 * points, raises a static event at every end it reaches, and handles enemy hits, pickups and the
 * end of the run. Start relies on SaveGameController, PointManager and BonusPowerupManager already
 * holding their instances, and InitializeProperties derives every speed from the distance between
 * the references and DefaultTravelTime. An enemy hit removes the shield first and only then
 * health; the last hit stops movement, saves coins, score and play time, and disables the ship's
 * colliders. Power-ups run on Invoke timers that each new pickup cancels and restarts, and bonus
 * flags keep normal magnet and shield pickups from cutting a bonus effect short.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Player : MonoBehaviour
{
    public delegate void CollisionDetected();
    /// <summary>
    /// Raised once, from the final enemy hit, after coins, score and play time are saved.
    /// </summary>
    public static event CollisionDetected OnCollisionDetected;

    public delegate void SuccessfullPass();
    /// <summary>
    /// Raised each time the ship reaches either reference; PointManager subscribes IncreasePoints
    /// in its Awake. Invoking it with no subscriber throws, so one must be attached before the ship
    /// moves.
    /// </summary>
    public static event SuccessfullPass OnSuccessfullPass;

    /// <summary>
    /// SlowPercentage is the fraction taken off DefaultSpeed for ShipSpeed.SLOW; the 0–1 range
    /// keeps the slowed speed between zero and DefaultSpeed, e.g. 0.2 turns 5 units/s into 4.
    /// </summary>
    [Header("Speed Dependent Variables")]
    [Space]
    [Range(0f, 1f)]
    public float SlowPercentage;

    /// <summary>
    /// Both references are replaced in InitializeProperties by the objects tagged UpperRef and
    /// LowerRef, so values set in the Inspector are overwritten at Start.
    /// </summary>
    public GameObject UpperRef;
    public GameObject LowerRef;

    private ShipSpeed _CurrentSpeedInput;
    public ShipSpeed CurrentSpeedInput
    {
        get { return _CurrentSpeedInput; }
        // Maps the chosen ShipSpeed onto the speeds computed in InitializeProperties; set before
        // Start, boostedSpeed and slowedSpeed are still zero, so FAST or SLOW would hold the ship
        // still. A value outside the three cases throws after the backing field has already been
        // stored.
        set
        {
            _CurrentSpeedInput = value;
            switch (value)
            {
                case ShipSpeed.FAST:
                    CurrentSpeed = boostedSpeed;
                    break;
                case ShipSpeed.NORMAL:
                    CurrentSpeed = DefaultSpeed;
                    break;
                case ShipSpeed.SLOW:
                    CurrentSpeed = slowedSpeed;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }
    }

    /// <summary>
    /// DefaultSpeed is the base units per second derived at Start; CurrentSpeed is what PingPong
    /// actually moves by, swapped by boosts and by CurrentSpeedInput.
    /// </summary>
    private float DefaultSpeed;
    private float CurrentSpeed;
    private float CurrentTravelTime;
    /// <summary>
    /// Seconds for one full trip from one reference to the other at default speed; it must be
    /// non-zero, since the speed is the distance divided by it.
    /// </summary>
    public float DefaultTravelTime;

    private float totalDistance;

    /// <summary>
    /// False at start, so the ship first heads down toward LowerRef.
    /// </summary>
    private bool movingUp;

    /// <summary>
    /// Set in Awake; a second Player destroys its own GameObject and leaves this pointing at the
    /// first.
    /// </summary>
    public static Player instance;

    [Header("Player Health Properties")]
    public GameObject HealthBar;
    /// <summary>
    /// Both scales are overwritten from HealthBar in InitializeProperties; AdjustHealthBar changes
    /// only the x axis, relative to InitialBarScale.
    /// </summary>
    public Vector3 InitialBarScale;
    public Vector3 CurrentBarScale;
    int currentHealth;
    public int CurrentHealth { get => currentHealth; set => currentHealth = value; }
    /// <summary>
    /// Starting and maximum hit points; ActivateHealthBonus raises it by one and refills health.
    /// </summary>
    public int MaxHealth = 1;

    [Header("Explosion Objects")]
    public GameObject ShipExplosionHolder;
    public GameObject CoinExplosionHolder;

    [Header("Ghost Component")]
    public ShipGhost ShipGhost;

    [Header("Side Magnet")]
    public GameObject SideMagnet;

    [Header("Magnet Properties")]
    public GameObject CoinCollector;
    /// <summary>
    /// CoinCollector's radius outside and during a magnet effect; DeactivateMagnet restores
    /// DefaultMagnetPerimeter.
    /// </summary>
    public float DefaultMagnetPerimeter;
    public float MagnetCollectedPerimeter;
    public float MagnetOnTime;

    [Header("Shield Properties")]
    [Space]
    public float ShieldOnTime;
    /// <summary>
    /// True while any kind of shield is up; an enemy hit then only removes the shield and costs no
    /// health.
    /// </summary>
    private bool isShieldActive = false;
    /// <summary>
    /// Duration of the shield given at the start of a run, also added on top of a bonus shield's
    /// time.
    /// </summary>
    public float ShieldTimer;

    public GameObject ShieldImage;

    /// <summary>
    /// BoosterPercentage is the fraction added to DefaultSpeed while boosted; with the 0–1 range
    /// the boost at most doubles speed, e.g. 0.5 turns 5 units/s into 7.5.
    /// </summary>
    [Header("Booster Properties")]
    [Space]
    [Range(0f, 1f)]
    public float BoosterPercentage;
    /// <summary>
    /// Seconds before DeactivateBooster returns the ship to DefaultSpeed.
    /// </summary>
    public float BoosterOnTime;

    /// <summary>
    /// Cached from DefaultSpeed in InitializeProperties and read by the CurrentSpeedInput setter.
    /// </summary>
    float boostedSpeed;
    float slowedSpeed;

    /// <summary>
    /// Starting multiplier, copied into PointManager at Start through CallSetMultiplier.
    /// </summary>
    [Header("Multiplier Properties")]
    public int MultiplierAmount = 1;

    /// <summary>
    /// Per-run counters cleared in Start; PointManager keeps totalPasses, totalCoins and
    /// totalPoints current, and the final hit saves totalCoins, totalPoints and totalPlayTime.
    /// </summary>
    [Header("Player Analytics")]
    [Space]
    public int totalCoins;
    public int totalMagnets;
    public int totalShields;
    public int totalBoosters;
    public int totalMultipliers;
    public int totalPasses;
    public int totalPoints;
    public float totalPlayTime;
    public GameObject particle;

    /// <summary>
    /// Set by the bonus magnet and shield methods so ordinary pickups during a bonus effect neither
    /// replace nor shorten its timer; the matching deactivate method clears each flag.
    /// </summary>
    bool bonusMagnetActive = false;
    bool bonusShieldActive = false;
    bool bonusMultiplierActive = false;
    bool bonusBoosterActive = false;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            // The duplicate removes itself before it can claim instance.
            Destroy(this.gameObject);
            return;
        }

        instance = this;

    }

    /// <summary>
    /// Wall-clock time at Start; the final hit subtracts it from DateTime.Now, so paused time also
    /// counts toward totalPlayTime.
    /// </summary>
    DateTime gameStart;
    // Start is called before the first frame update
    void Start()
    {
        // Counts this run as a new session before anything else is set up.
        SaveGameController.instance.SaveTotalGameSessions();

        // Runs before InitializeProperties so the multiplier starts from MultiplierAmount before
        // bonus checks change it.
        PointManager.instance.CallSetMultiplier();

        InitializeProperties();

        // Counters start from zero for the run, and gameStart marks the beginning of the play time
        // saved on death.
        gameStart = System.DateTime.Now;
        totalCoins = 0;
        totalMagnets = 0;
        totalShields = 0;
        totalBoosters = 0;
        totalMultipliers = 0;
        totalPasses = 0;
        totalPoints = 0;
        totalPlayTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // isAlive goes false only on the final hit, which freezes the ship where it exploded.
        if (isAlive)
        {
            PingPong();
        }
    }

    void InitializeProperties()
    {
        UpperRef = GameObject.FindGameObjectWithTag("UpperRef");
        LowerRef = GameObject.FindGameObjectWithTag("LowerRef");

        CurrentHealth = MaxHealth;

        InitialBarScale = HealthBar.transform.localScale;

        CurrentBarScale = HealthBar.transform.localScale;

        SideMagnet.SetActive(false);

        CurrentTravelTime = DefaultTravelTime;

        // Speed is distance over travel time: references 10 units apart with DefaultTravelTime 2
        // give 5 units/s, which becomes 7.5 boosted with BoosterPercentage 0.5 and 4 slowed with
        // SlowPercentage 0.2.
        totalDistance = Vector3.Distance(UpperRef.transform.position, LowerRef.transform.position);
        DefaultSpeed = CurrentSpeed = totalDistance / CurrentTravelTime;

        boostedSpeed = DefaultSpeed + (DefaultSpeed * BoosterPercentage);
        slowedSpeed = DefaultSpeed - (DefaultSpeed * SlowPercentage);

        // Starts at UpperRef's x and z with half its y, e.g. UpperRef at y 4 puts the ship at y 2.
        transform.position = new Vector3(UpperRef.transform.position.x,
            (UpperRef.transform.position.y/2), UpperRef.transform.position.z);

        ShieldImage.SetActive(false);
        // ShieldImage is hidden first so it shows only while a shield is up; the starting shield
        // is given only when the bonus check has not selected a bonus shield.
        BonusPowerupManager.instance.CheckBonuses();
        if (!BonusPowerupManager.instance.bonusShieldSelected)
        {
            ActivateDefaultShield();
        }
    }

    void PingPongControl()
    {
        // MoveTowards stops exactly on the reference, so the >= and <= tests catch each arrival;
        // each flip also raises OnSuccessfullPass, scoring one pass per end reached.
        if(transform.position.y >= UpperRef.transform.position.y)
        {
            movingUp = false;
            OnSuccessfullPass();
        }else if(transform.position.y <= LowerRef.transform.position.y)
        {
            movingUp = true;
            OnSuccessfullPass();
        }
    }

    //ping pongs between reference points on the y axis
    void PingPong()
    {
        // Step length is speed times frame time, so a trip takes distance / CurrentSpeed seconds
        // whatever the frame rate.
        if (movingUp)
        {
            transform.position = Vector3.MoveTowards(this.transform.position, UpperRef.transform.position, CurrentSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(this.transform.position, LowerRef.transform.position, CurrentSpeed * Time.deltaTime);
        }

        PingPongControl();
    }

    /// <summary>
    /// The enemy last counted as a hit; a repeated trigger from that same enemy, such as one per
    /// player collider, is ignored.
    /// </summary>
    GameObject LastCollidedObject;

    //colison diveded as full collision and collectable collision
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            if (LastCollidedObject == collision.gameObject)
                return;

            CameraShake.instance.ShakeCamera();
            collision.gameObject.GetComponent<Enemy>().Explode();
            LastCollidedObject = collision.gameObject;

            // A shield absorbs the hit completely, otherwise health drops; with MaxHealth 3, hits
            // leave 2, then 1, and the third ends the run.
            if (isShieldActive)
            {
                DeactivateShield();
            }

            else if (CurrentHealth > 1)
            {
                CurrentHealth -= 1;
                AdjustHealthBar();

            } else
            {
                CurrentHealth -= 1;
                AdjustHealthBar();

                ShipExplode();

                TimeSpan sessionLength = DateTime.Now - gameStart;
                totalPlayTime = (float)sessionLength.TotalSeconds;
                SaveGameController.instance.SaveTotalGameTime(totalPlayTime);

                // Bonus selections are reset as soon as the run ends, before the end-of-run saves.
                BonusPowerupManager.instance.ResetData();

                // Stops PingPong in Update before the end-of-run saves and events.
                isAlive = false;
                SaveGameController.instance.SaveCoins(totalCoins);
                SaveGameController.instance.SetHighScore(totalPoints);
                collision.GetComponent<Enemy>().HandleOnCollisionDetected();
                OnCollisionDetected();
                AnalyticsManager.instance.PushGamePlayAnalitics();

                // The rate screen is offered only to players who have not rated yet and when
                // ShowRate allows it.
                if (!SaveGameController.instance.GetRated())
                {
                    if (SaveGameController.instance.ShowRate())
                        UIManager.instance.ShowRateUsScreen();
                }

                // Every collider on the ship and the first circle collider found on it or its
                // children are disabled, so no enemy or pickup triggers arrive after death.
                Collider2D[] playerColliders = this.GetComponents<Collider2D>();

                foreach (Collider2D playerCollider in playerColliders)
                {
                    playerCollider.enabled = false;
                }

                CircleCollider2D playerCircleCollider = this.GetComponentInChildren<CircleCollider2D>();
                playerCircleCollider.enabled = false;
            }    
        }

        // Checked apart from the enemy tag, so pickups still apply after a non-fatal hit; each
        // collectable applies its own effect through OnCollected.
        if (collision.gameObject.tag == "Collectable")
        {
            collision.gameObject.GetComponent<ICollectable>().OnCollected();
        }
    }

    void AdjustHealthBar()
    {
        // The float cast avoids integer division; with 2 of 3 health the bar's x becomes two
        // thirds of its initial width while y and z stay.
        float healthPercent = (float)CurrentHealth / MaxHealth;
        HealthBar.transform.localScale = new Vector3( InitialBarScale.x * healthPercent, 
            InitialBarScale.y, InitialBarScale.z);
    }

    //explode animation
    public void ShipExplode()
    {
        // Hides the ship sprite and plays the explosion animation in its place; the ship object
        // itself stays active.
        ShipGhost.HideGhostOnExplosion();
        AudioController.instance.PlayShipExplosionAudio();

        GetComponent<SpriteRenderer>().enabled = false;
        ShipExplosionHolder.SetActive(true);
        ShipExplosionHolder.GetComponent<Animator>().SetTrigger("ExplodeTriggered");
    }

    //activate magnet power up
    public void ActivateMagnet()
    {
        // The side magnet shows and the pickup is counted even while a bonus magnet runs; only the
        // timer and radius change are skipped then.
        SideMagnet.SetActive(true);
        totalMagnets += 1;

        if (bonusMagnetActive)
            return;

        UIManager.instance.ActivateIndicator(3, MagnetOnTime);
        CoinCollector.GetComponent<CircleCollider2D>().radius = MagnetCollectedPerimeter;
        // Restarting rather than stacking: with MagnetOnTime 5, a second pickup 3 s in ends the
        // magnet at 8 s instead of 5.
        CancelInvoke("DeactivateMagnet");
        Invoke("DeactivateMagnet", MagnetOnTime);
    }

    public void ActivateMagnetBonus(float time)
    {
        // Replaces any running normal magnet timer with the bonus duration, and the flag stops
        // later normal pickups from resetting it.
        SideMagnet.SetActive(true);
        bonusMagnetActive = true;
        UIManager.instance.ActivateIndicator(3, time);
        CoinCollector.GetComponent<CircleCollider2D>().radius = MagnetCollectedPerimeter;
        CancelInvoke("DeactivateMagnet");
        Invoke("DeactivateMagnet", time);
    }

    void DeactivateMagnet()
    {
        // Clears the bonus flag too, so normal pickups work again after any magnet ends.
        SideMagnet.SetActive(false);
        bonusMagnetActive = false;
        CoinCollector.GetComponent<CircleCollider2D>().radius = DefaultMagnetPerimeter;
    }

    //activate shield power up
    public void ActivateShield()
    {
        totalShields += 1;

        if (bonusShieldActive)
            return;

        isShieldActive = true;
        ShieldImage.SetActive(true);
        UIManager.instance.ActivateIndicator(0, ShieldOnTime);
        CancelInvoke("DeactivateShield");
        Invoke("DeactivateShield", ShieldOnTime);
    }

    public void ActivateDefaultShield()
    {
        // Like ActivateShield but uncounted and timed by ShieldTimer; every run starts with this
        // shield unless a bonus shield was chosen.
        if (bonusShieldActive)
            return;

        isShieldActive = true;
        ShieldImage.SetActive(true);
        UIManager.instance.ActivateIndicator(0, ShieldTimer);
        CancelInvoke("DeactivateShield");
        Invoke("DeactivateShield", ShieldTimer);
    }

    public void ActivateShieldBonus(float time)
    {
        // The bonus duration extends the default shield time, e.g. a 10 s bonus with ShieldTimer 3
        // lasts 13 s.
        time += ShieldTimer;

        bonusShieldActive = true;
        isShieldActive = true;
        ShieldImage.SetActive(true);
        UIManager.instance.ActivateIndicator(0, time);
        CancelInvoke("DeactivateShield");
        Invoke("DeactivateShield", time);
    }

    /// <summary>
    /// Called by the timer and by an enemy hit; clearing bonusShieldActive here means a hit ends a
    /// bonus shield as well.
    /// </summary>
    public void DeactivateShield()
    {
        UIManager.instance.ResetShieldFill();
        bonusShieldActive = false;
        isShieldActive = false;
        ShieldImage.SetActive(false);
    }

    //activate extra ship health power up
    public void ActivateHealth()
    {
        // Restores one point up to MaxHealth; at full health the pickup has no effect.
        if (currentHealth < MaxHealth)
        {
            currentHealth += 1;
            AdjustHealthBar();
        }    
    }
    //activate extra ship health power up
    public void ActivateHealthBonus()
    {
        // Raises the cap and refills to it, e.g. 3 of 3 becomes 4 of 4.
        MaxHealth += 1;
        currentHealth = MaxHealth;
        Debug.Log("PLAYER HEALTH ARTTI. YENI HEALTH: " + MaxHealth);
    }

    //activate booster power up
    public void ActivateBooster()
    {
        totalBoosters += 1;

        // The boost overrides whatever speed was in effect, SLOW included, until DeactivateBooster
        // runs.
        boostedSpeed = DefaultSpeed + (DefaultSpeed * BoosterPercentage);
        CurrentSpeed = boostedSpeed;
        UIManager.instance.ActivateIndicator(1, 3);
        CancelInvoke("DeactivateBooster");
        Invoke("DeactivateBooster", BoosterOnTime);
    }

    public void DeactivateBooster()
    {
        // Returns to DefaultSpeed whatever CurrentSpeedInput holds.
        CurrentTravelTime = DefaultTravelTime;
        CurrentSpeed = DefaultSpeed;
        CurrentTravelTime = DefaultTravelTime;
    }

    bool isAlive = true;
    public List<Animator> AnimatorList;
    public SpriteRenderer DeadAnimHolder;
    public Animator DeadAnimator;
}
