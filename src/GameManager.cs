/*
 * Runs one play session. On Start it spawns the chosen ship, arms four countdown timers and
 * listens for the player's collision event. While the game is started and the tutorial is done,
 * each frame counts the timers down. When one expires, it spawns a pooled enemy, bonus, coin or
 * health pickup at a random spawn point, then narrows the enemy spawn interval. Enemy timing can
 * come from Firebase Remote Config through SetDefaultValues and InitRemoteConfigValues. A
 * collision stops spawning and shows the game-over screen two seconds later, while scene loads and
 * time scale handle restart and pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Firebase.RemoteConfig;
using Firebase.Analytics;
using Firebase;
using GooglePlayGames;


public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake without DontDestroyOnLoad, so the manager in each newly loaded scene takes the
    /// slot once the previous one is destroyed.
    /// </summary>
    public static GameManager instance = null;

    [Header("Enemy Destination Properties")]
    [Space]
    public GameObject SpawnedObjectDestination;

    [Header("Enemy Spawn Properties")]
    [Space]

    public GameObject EnemyPrefab;
    /// <summary>
    /// Delay before the first enemy; later delays are drawn between EnemySpawnTimeMIN and
    /// EnemySpawnTimeMAX.
    /// </summary>
    public float EnemySpawnFrequency;
    private float enemyTimer;
    public float EnemySpawnTimeMIN;
    public float EnemySpawnTimeMAX;
    /// <summary>
    /// Floors that AdjustDifficulty lowers the spawn bounds toward and then clamps them to.
    /// </summary>
    public float EnemyLowestSpawnTimeMIN;
    public float EnemyLowestSpawnTimeMAX;
    public float EnemyMinTimeDecreaseAmount;
    public float EnemyMaxTimeDecreaseAmount;
    /// <summary>
    /// Seconds of play between each reduction of EnemySpawnTimeMIN and EnemySpawnTimeMAX by their
    /// decrease amounts.
    /// </summary>
    public float EnemyMinTimeDecreasePeriod;
    public float EnemyMaxTimeDecreasePeriod;


    /// <summary>
    /// Accumulate play time toward the next reduction and go back to zero after each one.
    /// </summary>
    private float minTimer;
    private float maxTimer;


    /// <summary>
    /// X coordinate that moving objects travel to; copied from SpawnedObjectDestination in Start
    /// and read by MoveObject.
    /// </summary>
    [HideInInspector]
    public float DestinationX;
    public List<GameObject> SpawnPositions;

    [Header("Player List")]
    public List<GameObject> ShipList;


    [Header("Bonus Spawn Properties")]
    [Space]
    public float BonusSpawnFrequency;
    private float bonusTimer;
    public float bonusSpawnTimeMIN;
    public float bonusSpawnTimeMAX;

    public float CoinSpawnFrequency;
    private float coinTimer;
    public float coinSpawnTimeMIN;
    public float coinSpawnTimeMAX;

    [Header("Health Spawn Properties")]
    public float HealthSpawnFrequency;
    private float healthTimer;
    public float healthSpawnTimeMIN;
    public float healthSpawnTimeMAX;

    [Header("Game Flow Properties")]
    [Space]
    public float MenuShowDelay;
    public bool GameStarted;

    [Header("Required Classes")]
    [Space]
    public PointManager PointManager;

    /// <summary>
    /// Last indices used for coins and for enemies. Both start at 0, so the first enemy cannot use
    /// index 0 or 1 and the first coin cannot use 0 to 3.
    /// </summary>
    private int lastSelectedPosIndex;
    private int enemyLastSelectedPosIndex;

    private GameObject PlayerObject;

    public float denemeValue = 10;

    public bool isTutorialPassed;


    public Dictionary<string, object> DefaultsDeneme = new Dictionary<string, object>();
    public Dictionary<string, object> Defaults = new Dictionary<string, object>();

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    /// <summary>
    /// PauseGame's time scale of 0 makes deltaTime 0, so every timer and the difficulty ramp freeze
    /// while paused.
    /// </summary>
    void Update()
    {
        if (!GameStarted)
        {
            return;
        }

        if (!isTutorialPassed)
        {
            return;
        }

        enemyTimer -= Time.deltaTime;
        bonusTimer -= Time.deltaTime;
        coinTimer -= Time.deltaTime;
        healthTimer -= Time.deltaTime;



        // Each expired timer spawns once and its spawn method draws a fresh random delay, so at
        // most one of each kind appears per frame.
        if (enemyTimer <= 0)
        {
            SpawnEnemies();
        }

        if (bonusTimer <= 0)
        {
            SpawnBonus();
        }

        if (coinTimer <= 0)
        {
            SpawnCoin();
        }

        if (healthTimer <= 0)
        {
            SpawnHealth();
        }



        AdjustDifficulty();

    }


    /// <summary>
    /// With the defaults, EnemySpawnTimeMAX drops from 1.4 by 0.05 every 20 seconds and reaches the
    /// 0.6 floor after 16 steps, about 320 seconds of play. Once it is at or below the floor it is
    /// set exactly to the floor, which also absorbs float rounding.
    /// </summary>
    private void AdjustDifficulty()
    {

        //for MAX
        if (EnemyLowestSpawnTimeMAX < EnemySpawnTimeMAX)
        {
            maxTimer += Time.deltaTime;
            if (maxTimer > EnemyMaxTimeDecreasePeriod)
            {
                EnemySpawnTimeMAX -= EnemyMaxTimeDecreaseAmount;
                maxTimer = 0;
            }
        }
        else if (EnemyLowestSpawnTimeMAX >= EnemySpawnTimeMAX)
        {
            EnemySpawnTimeMAX = EnemyLowestSpawnTimeMAX;
        }


        //for min
        if (EnemyLowestSpawnTimeMIN < EnemySpawnTimeMIN)
        {
            minTimer += Time.deltaTime;
            if (minTimer > EnemyMinTimeDecreasePeriod)
            {
                EnemySpawnTimeMIN -= EnemyMinTimeDecreaseAmount;
                minTimer = 0;
            }
        }
        else if (EnemyLowestSpawnTimeMIN >= EnemySpawnTimeMIN)
        {
            EnemySpawnTimeMIN = EnemyLowestSpawnTimeMIN;
        }


    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Needs ShipSelection, AnalyticsManager and SaveGameController instances to exist already, and
    /// a SelectedShipIndex that is valid in ShipList.
    /// </summary>
    private void Start()
    {
        PlayerObject = Instantiate(ShipList[ShipSelection.instance.SelectedShipIndex]);
        AnalyticsManager.instance.SendShipSelectionAnalytics(ShipSelection.instance.SelectedShipIndex);
        enemyTimer = EnemySpawnFrequency;
        bonusTimer = BonusSpawnFrequency;
        coinTimer = CoinSpawnFrequency;
        healthTimer = HealthSpawnFrequency;
        DestinationX = SpawnedObjectDestination.transform.position.x;
        // The event is reached through the Player type, so it is shared. OnDestroy removes the
        // handler so a later scene does not call into this destroyed manager.
        Player.OnCollisionDetected += HandleOnCollisionDetected;
        isTutorialPassed = SaveGameController.instance.GetTutorialComplete();
    }

    /// <summary>
    /// Registers local fallback values for the eight keys read by InitRemoteConfigValues.
    /// Dictionary.Add throws on a key already present, so this works only on its first call per
    /// instance.
    /// </summary>
    public void SetDefaultValues()
    {

        Defaults.Add("EnemySpawnTimeMIN", 1.2f);
        Defaults.Add("EnemySpawnTimeMAX", 1.4f);
        Defaults.Add("EnemyLowestSpawnTimeMIN", 0.4f);
        Defaults.Add("EnemyLowestSpawnTimeMAX", 0.6f);
        Defaults.Add("EnemyMinTimeDecreaseAmount", 0.05f);
        Defaults.Add("EnemyMaxTimeDecreaseAmount", 0.05f);
        Defaults.Add("EnemyMinTimeDecreasePeriod", 20f);
        Defaults.Add("EnemyMaxTimeDecreasePeriod", 20f);


        FirebaseRemoteConfig.SetDefaults(Defaults);

        Debug.Log("RemoteConfig initialization completed!");
    }

    /// <summary>
    /// Overwrites the Inspector spawn bounds, floors, decrease amounts and periods with the Remote
    /// Config values for the same keys, narrowing each double to float.
    /// </summary>
    public void InitRemoteConfigValues()
    {

        EnemySpawnTimeMIN = (float)FirebaseRemoteConfig.GetValue("EnemySpawnTimeMIN").DoubleValue;
        Debug.Log("Remotedan gelen EnemySpawnTimeMIN: " + EnemySpawnTimeMIN);

        EnemySpawnTimeMAX = (float)FirebaseRemoteConfig.GetValue("EnemySpawnTimeMAX").DoubleValue;
        EnemyLowestSpawnTimeMIN = (float)FirebaseRemoteConfig.GetValue("EnemyLowestSpawnTimeMIN").DoubleValue;
        EnemyLowestSpawnTimeMAX = (float)FirebaseRemoteConfig.GetValue("EnemyLowestSpawnTimeMAX").DoubleValue;
        EnemyMinTimeDecreaseAmount = (float)FirebaseRemoteConfig.GetValue("EnemyMinTimeDecreaseAmount").DoubleValue;
        EnemyMaxTimeDecreaseAmount = (float)FirebaseRemoteConfig.GetValue("EnemyMaxTimeDecreaseAmount").DoubleValue;
        EnemyMinTimeDecreasePeriod = (float)FirebaseRemoteConfig.GetValue("EnemyMinTimeDecreasePeriod").DoubleValue;
        EnemyMaxTimeDecreasePeriod = (float)FirebaseRemoteConfig.GetValue("EnemyMaxTimeDecreasePeriod").DoubleValue;


    }

    /////////////
    //spawn things

    public void SpawnEnemies()
    {
        // Integer Random.Range excludes the upper bound, so the index always falls inside
        // SpawnPositions.
        var randomIndex = Random.Range(0, SpawnPositions.Count);


        //repeat protection
        while (randomIndex >= enemyLastSelectedPosIndex - 1 && randomIndex <= enemyLastSelectedPosIndex + 1)
        {
            randomIndex = Random.Range(0, SpawnPositions.Count);
        }
        enemyLastSelectedPosIndex = randomIndex;


        GameObject newEnemy = PoolManager.instance.GetEnemyObject();
        newEnemy.transform.position = SpawnPositions[randomIndex].transform.position;
        // Forces the pooled enemy visible whatever renderer state it was returned with.
        newEnemy.GetComponent<SpriteRenderer>().enabled = true;

        // Float Random.Range includes both bounds, so the next delay lies between the current,
        // possibly reduced, bounds.
        enemyTimer = Random.Range(EnemySpawnTimeMIN, EnemySpawnTimeMAX);


    }

    public void SpawnBonus()
    {
        // Bonus and health pickups have no repeat protection and may reuse the previous point.
        var randomIndex = Random.Range(0, SpawnPositions.Count);

        GameObject newObject = PoolManager.instance.GetBonusObject(1);
        newObject.transform.position = SpawnPositions[randomIndex].transform.position;
        bonusTimer = Random.Range(bonusSpawnTimeMIN, bonusSpawnTimeMAX);
    }

    public void SpawnHealth() //types: 0 coin, 1 bonus, 2 health
    {
        var randomIndex = Random.Range(0, SpawnPositions.Count);

        GameObject newObject = PoolManager.instance.GetBonusObject(2);
        newObject.transform.position = SpawnPositions[randomIndex].transform.position;

        healthTimer = Random.Range(healthSpawnTimeMIN, healthSpawnTimeMAX);

    }

    public void SpawnCoin()
    {
        var randomIndex = Random.Range(0, SpawnPositions.Count);


        //repeat protection
        while (randomIndex >= lastSelectedPosIndex - 3 && randomIndex <= lastSelectedPosIndex + 3)
        {
            randomIndex = Random.Range(0, SpawnPositions.Count);
        }

        lastSelectedPosIndex = randomIndex;


        GameObject newObject = PoolManager.instance.GetBonusObject(0); //coin
        newObject.transform.position = SpawnPositions[randomIndex].transform.position;

        coinTimer = Random.Range(coinSpawnTimeMIN, coinSpawnTimeMAX);

    }

    /////
    //player olayları
    //oyuncu carpınca oyun durmalı ve devamında gameover çıkmalı
    public void HandleOnCollisionDetected()
    {
        // Clearing GameStarted makes Update return early, halting spawns and difficulty changes.
        GameStarted = false;
        StartCoroutine("CallShowGameOverScreenLate");
    }

    IEnumerator CallShowGameOverScreenLate()
    {
        // WaitForSeconds uses scaled time, so pausing during this delay postpones the game-over
        // screen.
        yield return new WaitForSeconds(2);
        UIManager.instance.ShowGameOverScreen();
    }



    public void PauseGame()
    {
        Time.timeScale = 0f;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
    }

    public void RestartGame()
    {
        // Reloading the scene resets all timers and the difficulty, since a fresh manager runs
        // Start again.
        SceneManager.LoadScene("Main");
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("Splash");
    }

    public void ReturnToShipSelection()
    {
        SceneManager.LoadScene("ShipSelectionScene");
    }

    private void OnDestroy()
    {
        Player.OnCollisionDetected -= HandleOnCollisionDetected;
    }




}
