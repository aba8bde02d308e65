/*
 * Builds the enemy and coin object pools under this object, prewarmed with 4 and 8 instances by
 * default, and exposes them through a static Instance. Instance is set in Awake, but the pools
 * only exist once Start has run.
 */
using UnityEngine;

public class PoolingService : MonoBehaviour
{
    public static PoolingService Instance { get; private set; }

    [SerializeField] EnemyController EnemyPrefab = null;
    [SerializeField] Coin CoinPrefab = null;

    public ObjectPool<EnemyController> EnemyPool;
    public ObjectPool<Coin> CoinPool;

    [SerializeField] int EnemyPrewarmCount = 4;
    [SerializeField] int CoinPrewarmCount = 8;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        EnemyPool = new ObjectPool<EnemyController>(EnemyPrefab, transform);
        EnemyPool.Prewarm(EnemyPrewarmCount);

        CoinPool = new ObjectPool<Coin>(CoinPrefab, transform);
        CoinPool.Prewarm(CoinPrewarmCount);
    }
}
