using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings a pooled rival every EnemyStats.spawnRate seconds at the spawn position until Stop.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public Transform spawnPosition;

    public List<EnemyController> enemies = new List<EnemyController>();

    private bool m_isSpawning;

    void Start()
    {
        m_isSpawning = true;
        StartCoroutine(SpawnEnemies());
    }

    IEnumerator SpawnEnemies()
    {
        while (m_isSpawning)
        {
            yield return new WaitForSeconds(GameManager.EnemyStats.spawnRate);
            if (!m_isSpawning)
            {
                yield break;
            }

            EnemyController enemy = PoolingService.Instance.EnemyPool.Spawn(spawnPosition.position, Quaternion.identity);
            enemy.Reset();
            // A reused rival is already listed.
            if (!enemies.Contains(enemy))
            {
                enemies.Add(enemy);
            }
        }
    }

    public void Stop()
    {
        m_isSpawning = false;
    }
}
