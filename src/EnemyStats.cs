using System;
using UnityEngine;

[Serializable]
public class EnemyStats
{
    public int walletCapacity;
    public int bounceForceBonus;
    public float speed = 2f;
    public float jumpHeight = 8.5f;
    public int spawnRate = 4;//rate of enemy spawning
    public int enemyBonus = 2;//amount add to enemy jump height
    public int baseMaxEnemyGain = 10;
    public int enemyKillMultiplier = 1;
    /// <summary>
    /// Four bounce force values, editable in the Inspector.
    /// </summary>
    public float[] bounceForce = {
      0.3f, 4.5f, 7.7f, 10f
    };
    public int enemyHP = 1;
}
