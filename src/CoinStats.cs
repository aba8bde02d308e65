/*
 * Serializable set of coin spawn settings, editable in the inspector, with the defaults shown.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinStats
{
    public int bigCoinRate = 15;
    public int specialCoinNumber = 2;
    public int specialCoinRainWaves = 1;
    public int maxCoinPerRow = 2;
    public Vector2 coinRespawnTime = new Vector2(7, 8);
    public int coinMultiplier = 1;
    public int riverLevel = 1;
}
