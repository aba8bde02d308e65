/*
 * Keeps a row of fixed coin slots partly filled. At start it shuffles the slots and activates up
 * to maxCoinPerRow of them. Each disabled coin removes its index from used_indexes, and after a
 * random delay another free slot is filled. Indexes refer to positions in the shuffled
 * spawnLocations array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    [SerializeField]
    private Coin[] spawnLocations;

    /// <summary>
    /// Candidate slot indexes for refills; slots outside this list are never chosen by
    /// SpawnCoinOnLine.
    /// </summary>
    List<int> indexes = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    private List<int> used_indexes;

    private float m_respawnTimer;
    private float m_respawnDelay;

    // Use this for initialization
    void Start()
    {
        used_indexes = new List<int>(GameManager.CoinStats.maxCoinPerRow);
        // InitSpawn runs before the handlers are attached, so the coins it deactivates never call
        // OnCoinDisabled.
        InitSpawn();
        for (int i = 0; i < spawnLocations.Length; i++)
        {
            // Copies the loop variable so each handler keeps its own slot index instead of sharing
            // i.
            int iTemp = i;
            spawnLocations[i].OnDisabled += () => OnCoinDisabled(iTemp);
        }

        m_respawnDelay = UnityEngine.Random.Range(GameManager.CoinStats.coinRespawnTime.x, GameManager.CoinStats.coinRespawnTime.y);
    }

    private void InitSpawn()
    {
        GameManager.Random.Shuffle(spawnLocations);
        for (int i = 0; i < spawnLocations.Length; i++)
        {
            if (i < GameManager.CoinStats.maxCoinPerRow)
            {
                spawnLocations[i].gameObject.SetActive(true);
                // The int overload returns 0 to 100 inclusive; with bigCoinRate 20, draws 0 to 20
                // give a big coin, 21 of 101 outcomes.
                float rand = UnityEngine.Random.Range(0, 101);
                if (rand <= GameManager.CoinStats.bigCoinRate)
                {
                    spawnLocations[i].SetBigCoin();
                }
                else
                {
                    spawnLocations[i].SetNormalCoin();
                }
                used_indexes.Add(i);
            }
            else
            {
                spawnLocations[i].gameObject.SetActive(false);
            }
        }
    }

    private void SpawnCoinOnLine()
    {
        List<int> tempIndex = indexes.Except(used_indexes).ToList();

        int randomIndex = UnityEngine.Random.Range(0, tempIndex.Count);

        int coinIndex = tempIndex[randomIndex];

        spawnLocations[coinIndex].gameObject.SetActive(true);
        float rand = UnityEngine.Random.Range(0, 101);
        if (rand <= GameManager.CoinStats.bigCoinRate)
        {
            spawnLocations[coinIndex].SetBigCoin();
        }
        else
        {
            spawnLocations[coinIndex].SetNormalCoin();
        }
        used_indexes.Add(coinIndex);
    }

    public void OnCoinDisabled(int p_index)
    {
        used_indexes.Remove(p_index);
    }

    // Update is called once per frame
    void Update()
    {
        // The timer only runs while the row has a free place; when the row is full it holds its
        // value and resumes once a coin is disabled.
        if (used_indexes.Count < GameManager.CoinStats.maxCoinPerRow && m_respawnTimer < m_respawnDelay)
        {
            m_respawnTimer += Time.deltaTime;

            if (m_respawnTimer >= m_respawnDelay)
            {
                SpawnCoinOnLine();
                // Each refill draws a new delay between coinRespawnTime.x and coinRespawnTime.y
                // seconds.
                m_respawnDelay = UnityEngine.Random.Range(GameManager.CoinStats.coinRespawnTime.x, GameManager.CoinStats.coinRespawnTime.y);
                m_respawnTimer = 0f;
            }
        }
    }
}
