/*
 * Drops coins from the top of the play area in two ways: special coins at random times scheduled
 * at start, and rain waves of ten coins whose type depends on riverLevel. All spawned coins come
 * from the coin pool and fall with gravity 0.3, so Coin returns them to the pool below y -6. They
 * are tracked so OnDisable can despawn any left.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialCoinSpawner : MonoBehaviour
{
    public Vector2 spawnValues;

    private List<float> specialSpawnTimes;

    /// <summary>
    /// Timer courant de spawn d'une pièce spéciale.
    /// </summary>
    private int currentTimer;
    private float rainWaves;
    private List<Coin> spawnedCoins = new List<Coin>();
    private Coin.CoinType type;

    // Use this for initialization
    void Start()
    {
        // riverLevel 3 or more rains special coins, 2 rains big coins, anything lower rains normal
        // coins.
        if(GameManager.CoinStats.riverLevel >= 3)
        {
            type = Coin.CoinType.Special;
        }
        else if(GameManager.CoinStats.riverLevel >= 2)
        {
            type = Coin.CoinType.Big;
        }
        else
        {
            type = Coin.CoinType.Normal;
        }

        spawnedCoins.Clear();

        specialSpawnTimes = new List<float>(GameManager.CoinStats.specialCoinNumber);

        for (int i = 0; i < GameManager.CoinStats.specialCoinNumber; i++)
        {
            // Each time falls between 2 s after start and 4 s before levelDuration; example:
            // levelDuration 30 gives times 2 to 26 s after Start.
            specialSpawnTimes.Add(Time.time + UnityEngine.Random.Range(2f, GameManager.PlayerInfo.levelDuration - 4f));
        }
        
        // Sorted so Update only needs to check the earliest entry.
        specialSpawnTimes.Sort();
        rainWaves = GameManager.CoinStats.specialCoinRainWaves;
        StartCoroutine(rainDrop());
    }

    System.Collections.IEnumerator rainDrop()
    {
        while(rainWaves > 0f)
        {
            float numberOfCoins = 10f;
            // Coins are spaced evenly from -spawnValues.x; example: spawnValues.x 5 gives step 1
            // and x positions -5 up to 4, at heights up to 2.5 below spawnValues.y.
            float step = (spawnValues.x * 2) / numberOfCoins;
            for(int i = 0; i < numberOfCoins; i++)
            {
                Vector2 pos = new Vector2(-spawnValues.x + (i * step), UnityEngine.Random.Range(spawnValues.y - 2.5f, spawnValues.y));
                Quaternion spawnRotation = Quaternion.identity;

                Coin coin = PoolingService.Instance.CoinPool.Spawn(pos, spawnRotation);
                // Reset zeroes gravity before the type is set and gravity is applied again.
                coin.Reset();
                switch (type)
                {
                    case Coin.CoinType.Normal:
                        coin.SetNormalCoin();
                        break;
                    case Coin.CoinType.Big:
                        coin.SetBigCoin();
                        break;
                    case Coin.CoinType.Special:
                        coin.SetSpecialCoin();
                        break;
                }
                coin.SetGravityScale(0.3f);

                coin.gameObject.SetActive(true);
                spawnedCoins.Add(coin);
            }
            rainWaves--;
            // Waves are 0.1 to 0.3 s apart, so the whole rain falls soon after Start.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // At most one special coin spawns per frame, so coins due together come out on consecutive
        // frames.
        if(specialSpawnTimes.Count > 0 && Time.time >= specialSpawnTimes[0])
        {
            Vector2 spawnPosition = new Vector2(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y);
            Quaternion spawnRotation = Quaternion.identity;
            Coin coin = PoolingService.Instance.CoinPool.Spawn(spawnPosition, spawnRotation);
            coin.Reset();
            coin.SetSpecialCoin();
            coin.SetGravityScale(0.3f);

            coin.gameObject.SetActive(true);
            spawnedCoins.Add(coin);

            specialSpawnTimes.RemoveAt(0);
        }
    }

    void OnDisable()
    {
        foreach(Coin coin in spawnedCoins)
        {
            // Unity's null check skips coins whose objects were destroyed.
            if (coin != null)
            {
                PoolingService.Instance.CoinPool.Despawn(coin);
            }
        }

        spawnedCoins.Clear();
    }
}
