/*
 * Serializable player movement settings: speed, jump heights and gravity values, with the defaults
 * shown.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerStats
{
    public float speed = 3f;
    public float jumpHeight = 8.5f;
    public float baseGravity = 2.5f;
    public float jetpackGravity = 0.3f;
    public float doubleJumpHeight = 11.6f;
    public float jetPackHeight = 13.2f;
}   
