/*
 * Builds fixed-size object pools in Start and hands out free objects from them: 14 coin pattern
 * pools, 5 enemy pools and 5 power-up pools, filled with PatternPoolCount, EnemyPoolCount or
 * PowerUpPoolCount inactive instances each. A pooled object counts as free while it is inactive in
 * the hierarchy; a getter activates the first free one it finds and returns it, and callers give
 * objects back by deactivating them. The random getters draw one pool and return null when it has
 * no free object, without trying the others. Every getter needs Start to have run, since the
 * arrays and lists are created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    //list of possible patterns to create coins
    public List<GameObject> _CoinPatternList;

    //all pattern objects to pool
    public int PatternPoolCount;

    /// <summary>
    /// One FastPool per coin pattern; each fills the matching pattern array in PoolPatterns, and
    /// this order is the index order of CoinPatternList.
    /// </summary>
    public FastPool Pattern1;
    public FastPool Pattern2;
    public FastPool Pattern3;
    public FastPool Pattern4;
    public FastPool Pattern5;
    public FastPool Pattern6;
    public FastPool Pattern7;
    public FastPool Pattern8;
    public FastPool Pattern9;
    public FastPool Pattern10;
    public FastPool Pattern11;
    public FastPool Pattern12;
    public FastPool Pattern13;
    public FastPool Pattern14;

    //all enemy objects to pool
    public int EnemyPoolCount;

    /// <summary>
    /// Enemy pools, listed in the order EnemyList indexes them.
    /// </summary>
    public FastPool Enemy1;
    public FastPool Enemy2;
    public FastPool Enemy3;
    public FastPool Enemy4;
    public FastPool Enemy5;

    //all power up objects to pool
    public int PowerUpPoolCount;

    /// <summary>
    /// Health is pooled but kept out of PowerUpList, so only GetHealth hands it out.
    /// </summary>
    public FastPool Magnet;
    public FastPool Shield;
    public FastPool Multiplier;
    public FastPool BlackHole;
    public FastPool Health;

    public int CoinPoolCount;
    /// <summary>
    /// Set in Start rather than Awake, so other scripts should not ask for objects before this
    /// Start has run.
    /// </summary>
    public static PoolManager instance;

    GameObject[] coinArray;

    /// <summary>
    /// Backing arrays sized from the pool counts in Start; each slot keeps one instance for the
    /// whole session.
    /// </summary>
    GameObject[] pattern1Array;
    GameObject[] pattern2Array;
    GameObject[] pattern3Array;
    GameObject[] pattern4Array;
    GameObject[] pattern5Array;
    GameObject[] pattern6Array;
    GameObject[] pattern7Array;
    GameObject[] pattern8Array;
    GameObject[] pattern9Array;
    GameObject[] pattern10Array;
    GameObject[] pattern11Array;
    GameObject[] pattern12Array;
    GameObject[] pattern13Array;
    GameObject[] pattern14Array;

    GameObject[] enemy1Array;
    GameObject[] enemy2Array;
    GameObject[] enemy3Array;
    GameObject[] enemy4Array;
    GameObject[] enemy5Array;
    GameObject[] magnetArray;
    GameObject[] shieldArray;
    GameObject[] multiplierArray;
    GameObject[] blackHoleArray;
    GameObject[] healthArray;

    /// <summary>
    /// Lists of the arrays above, indexed by the random draws in the getters: 14 coin patterns, 4
    /// power-ups and 5 enemies.
    /// </summary>
    public List<GameObject[]> CoinPatternList;
    public List<GameObject[]> PowerUpList;
    public List<GameObject[]> EnemyList;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        // Arrays are allocated before the Pool methods fill them, as those write indices from 0 up
        // to the count.
        pattern1Array = new GameObject[PatternPoolCount];
        pattern2Array = new GameObject[PatternPoolCount];
        pattern3Array = new GameObject[PatternPoolCount];
        pattern4Array = new GameObject[PatternPoolCount];
        pattern5Array = new GameObject[PatternPoolCount];
        pattern6Array = new GameObject[PatternPoolCount];
        pattern7Array = new GameObject[PatternPoolCount];
        pattern8Array = new GameObject[PatternPoolCount];
        pattern9Array = new GameObject[PatternPoolCount];
        pattern10Array = new GameObject[PatternPoolCount];
        pattern11Array = new GameObject[PatternPoolCount];
        pattern12Array = new GameObject[PatternPoolCount];
        pattern13Array = new GameObject[PatternPoolCount];
        pattern14Array = new GameObject[PatternPoolCount];

        enemy1Array = new GameObject[EnemyPoolCount];
        enemy2Array = new GameObject[EnemyPoolCount];
        enemy3Array = new GameObject[EnemyPoolCount];
        enemy4Array = new GameObject[EnemyPoolCount];
        enemy5Array = new GameObject[EnemyPoolCount];

        magnetArray = new GameObject[PowerUpPoolCount];
        shieldArray = new GameObject[PowerUpPoolCount];
        multiplierArray = new GameObject[PowerUpPoolCount];
        blackHoleArray = new GameObject[PowerUpPoolCount];
        healthArray = new GameObject[PowerUpPoolCount];

        // Each pool gets this object's transform through Init before any instance is taken from
        // it.
        Pattern1.Init(transform);
        Pattern2.Init(transform);
        Pattern3.Init(transform);
        Pattern4.Init(transform);
        Pattern5.Init(transform);
        Pattern6.Init(transform);
        Pattern7.Init(transform);
        Pattern8.Init(transform);
        Pattern9.Init(transform);
        Pattern10.Init(transform);
        Pattern11.Init(transform);
        Pattern12.Init(transform);
        Pattern13.Init(transform);
        Pattern14.Init(transform);

        Enemy1.Init(transform);
        Enemy2.Init(transform);
        Enemy3.Init(transform);
        Enemy4.Init(transform);
        Enemy5.Init(transform);

        Magnet.Init(transform);
        Shield.Init(transform);
        Multiplier.Init(transform);
        BlackHole.Init(transform);
        Health.Init(transform);

        PoolPatterns();
        PoolPowerups();
        PoolEnemy();

        // With PatternPoolCount 3, the 14 pattern arrays hold 42 objects in all.
        CoinPatternList = new List<GameObject[]>();
        CoinPatternList.Add(pattern1Array);
        CoinPatternList.Add(pattern2Array);
        CoinPatternList.Add(pattern3Array);
        CoinPatternList.Add(pattern4Array);
        CoinPatternList.Add(pattern5Array);
        CoinPatternList.Add(pattern6Array);
        CoinPatternList.Add(pattern7Array);
        CoinPatternList.Add(pattern8Array);
        CoinPatternList.Add(pattern9Array);
        CoinPatternList.Add(pattern10Array);
        CoinPatternList.Add(pattern11Array);
        CoinPatternList.Add(pattern12Array);
        CoinPatternList.Add(pattern13Array);
        CoinPatternList.Add(pattern14Array);

        PowerUpList = new List<GameObject[]>();
        PowerUpList.Add(magnetArray);
        PowerUpList.Add(shieldArray);
        PowerUpList.Add(multiplierArray);
        PowerUpList.Add(blackHoleArray);

        EnemyList = new List<GameObject[]>();
        EnemyList.Add(enemy1Array);
        EnemyList.Add(enemy2Array);
        EnemyList.Add(enemy3Array);
        EnemyList.Add(enemy4Array);
        EnemyList.Add(enemy5Array);
    }

    public void PoolEnemy()
    {
        for (int i = 0; i < EnemyPoolCount; i++)
        {
            // Each instance is deactivated right after creation so all start free; a count of zero
            // leaves the arrays empty and the matching getters returning null.
            enemy1Array[i] = Enemy1.FastInstantiate();
            enemy2Array[i] = Enemy2.FastInstantiate();
            enemy3Array[i] = Enemy3.FastInstantiate();
            enemy4Array[i] = Enemy4.FastInstantiate();
            enemy5Array[i] = Enemy5.FastInstantiate();

            enemy1Array[i].gameObject.SetActive(false);
            enemy2Array[i].gameObject.SetActive(false);
            enemy3Array[i].gameObject.SetActive(false);
            enemy4Array[i].gameObject.SetActive(false);
            enemy5Array[i].gameObject.SetActive(false);
        }
    }

    public void PoolPatterns()
    {
        for (int i = 0; i < PatternPoolCount; i++)
        {
            // Each pass adds one instance to every pattern pool, so all 14 pools end up the same
            // size.
            pattern1Array[i] = Pattern1.FastInstantiate();
            pattern2Array[i] = Pattern2.FastInstantiate();
            pattern3Array[i] = Pattern3.FastInstantiate();
            pattern4Array[i] = Pattern4.FastInstantiate();
            pattern5Array[i] = Pattern5.FastInstantiate();
            pattern6Array[i] = Pattern6.FastInstantiate();
            pattern7Array[i] = Pattern7.FastInstantiate();
            pattern8Array[i] = Pattern8.FastInstantiate();
            pattern9Array[i] = Pattern9.FastInstantiate();
            pattern10Array[i] = Pattern10.FastInstantiate();
            pattern11Array[i] = Pattern11.FastInstantiate();
            pattern12Array[i] = Pattern12.FastInstantiate();
            pattern13Array[i] = Pattern13.FastInstantiate();
            pattern14Array[i] = Pattern14.FastInstantiate();

            pattern1Array[i].gameObject.SetActive(false);
            pattern2Array[i].gameObject.SetActive(false);
            pattern3Array[i].gameObject.SetActive(false);
            pattern4Array[i].gameObject.SetActive(false);
            pattern5Array[i].gameObject.SetActive(false);
            pattern6Array[i].gameObject.SetActive(false);
            pattern7Array[i].gameObject.SetActive(false);
            pattern8Array[i].gameObject.SetActive(false);
            pattern9Array[i].gameObject.SetActive(false);
            pattern10Array[i].gameObject.SetActive(false);
            pattern11Array[i].gameObject.SetActive(false);
            pattern12Array[i].gameObject.SetActive(false);
            pattern13Array[i].gameObject.SetActive(false);
            pattern14Array[i].gameObject.SetActive(false);
        }
    }

    public void PoolPowerups()
    {
        for (int i = 0; i < PowerUpPoolCount; i++)
        {
            magnetArray[i] = Magnet.FastInstantiate();
            shieldArray[i] = Shield.FastInstantiate();
            multiplierArray[i] = Multiplier.FastInstantiate();
            blackHoleArray[i] = BlackHole.FastInstantiate();
            healthArray[i] = Health.FastInstantiate();

            magnetArray[i].gameObject.SetActive(false);
            shieldArray[i].gameObject.SetActive(false);
            multiplierArray[i].gameObject.SetActive(false);
            blackHoleArray[i].gameObject.SetActive(false);
            healthArray[i].gameObject.SetActive(false);
        }
    }

    public GameObject GetCoinPattern()
    {
        // Random.Range with int bounds excludes the upper bound, giving 0–13 for the 14 pattern
        // pools.
        int random = Random.Range(0, CoinPatternList.Count);

        bool found = false;

        if (!found)
        {
            for (int i = 0; i < CoinPatternList[random].Length; i++)
            {
                // activeInHierarchy is also false under an inactive parent, so such objects count
                // as free.
                if (!CoinPatternList[random][i].activeInHierarchy)
                {
                    CoinPatternList[random][i].SetActive(true);
                    found = true;
                    return CoinPatternList[random][i];
                }
            }
        }

        // Reached when every object in the drawn pool is active; callers must handle null.
        return null;
    }

    public GameObject GetPowerUp()
    {
        // Draws among the magnet, shield, multiplier and black hole pools only.
        int random = Random.Range(0, PowerUpList.Count);

        bool found = false;

        if (!found)
        {
            for (int i = 0; i < PowerUpList[random].Length; i++)
            {
                if (!PowerUpList[random][i].activeInHierarchy)
                {
                    PowerUpList[random][i].SetActive(true);
                    found = true;
                    return PowerUpList[random][i];
                }
            }
        }

        return null;
    }

    public GameObject GetHealth()
    {
        bool found = false;

        if (!found)
        {
            // Same first-free scan over the health pool, without a random draw.
            for (int i = 0; i < healthArray.Length; i++)
            {
                if (!healthArray[i].activeInHierarchy)
                {
                    healthArray[i].SetActive(true);
                    found = true;
                    return healthArray[i];
                }
            }
        }

        return null;
    }

    public GameObject GetBonusObject(int index)
    {
        // 0 gives a coin pattern, 1 a random power-up, 2 health; any other index returns null.
        if (index == 0)
        {
            return GetCoinPattern();
        }
        if (index == 1)
        {
            return GetPowerUp();
        }
        if (index == 2)
        {
            return GetHealth();
        }

        return null;
    }

    public GameObject GetEnemyObject2()
    {
        bool found = false;

        if (!found)
        {
            // Scans only the first enemy pool, never the other four.
            for (int i = 0; i < enemy1Array.Length; i++)
            {
                if (!enemy1Array[i].activeInHierarchy)
                {
                    enemy1Array[i].SetActive(true);
                    found = true;
                    return enemy1Array[i];
                }
            }
        }

        return null;
    }

    public GameObject GetEnemyObject()
    {
        // Logs on every call, then draws among the five enemy pools.
        Debug.Log("COUNT: " + EnemyList.Count);
        int random = Random.Range(0, EnemyList.Count);

        bool found = false;

        if (!found)
        {
            for (int i = 0; i < EnemyList[random].Length; i++)
            {
                if (!EnemyList[random][i].activeInHierarchy)
                {
                    EnemyList[random][i].SetActive(true);
                    found = true;
                    return EnemyList[random][i];
                }
            }
        }

        return null;
    }

}
