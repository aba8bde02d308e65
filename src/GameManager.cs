/*
 * Holds the game's shared state as static objects: bonuses, player info, and player, enemy and
 * coin stats. It saves them as JSON strings in PlayerPrefs. SaveData writes all five and then
 * raises a SavedGame flag. RestoreData reads them back and replaces the objects, and ResetData
 * swaps in fresh instances. DeleteCurrentSave only lowers the flag, so HasSavedGame turns false
 * while the old JSON strings stay stored.
 */
using System;
using UnityEngine;

public static class GameManager
{
    public static System.Random Random = new System.Random();

    public static BonusInfoList BonusInfoList = new BonusInfoList();
    public static PlayerInfo PlayerInfo = new PlayerInfo();

    public static PlayerStats PlayerStats = new PlayerStats();
    public static EnemyStats EnemyStats = new EnemyStats();

    public static CoinStats CoinStats = new CoinStats();

    public static bool HasThisBonus(BonusType bonusType)
    {
        return PlayerInfo.BoughtObjects.Contains(bonusType);
    }

    /// <summary>
    /// Changes the current stats objects in place. A later ResetData or RestoreData replaces those
    /// objects, so this mode only lasts if it is applied after them.
    /// </summary>
    public static void SetZombieMode()
    {
        PlayerStats.speed = 0.4f;
        EnemyStats.speed = 0.4f;
    }

    public static void SetHomelessMode()
    {
        EnemyStats.enemyKillMultiplier = 0;
    }

    /// <summary>
    /// Each object goes under its own key, and the SavedGame flag is written last, after all five
    /// strings.
    /// </summary>
    public static void SaveData()
    {
        string jsonBonusInfoList = JsonUtility.ToJson(BonusInfoList);
        string jsonPlayerInfo = JsonUtility.ToJson(PlayerInfo);
        string jsonPlayerStats = JsonUtility.ToJson(PlayerStats);
        string jsonEnemyStats = JsonUtility.ToJson(EnemyStats);
        string jsonCoinStats = JsonUtility.ToJson(CoinStats);

        PlayerPrefs.SetString("jsonBonusInfoList", jsonBonusInfoList);
        PlayerPrefs.SetString("jsonPlayerInfo", jsonPlayerInfo);
        PlayerPrefs.SetString("jsonPlayerStats", jsonPlayerStats);
        PlayerPrefs.SetString("jsonEnemyStats", jsonEnemyStats);
        PlayerPrefs.SetString("jsonCoinStats", jsonCoinStats);
        PlayerPrefs.SetInt("SavedGame", 1);
    }

    public static void RestoreData()
    {
        string jsonBonusInfoList = PlayerPrefs.GetString("jsonBonusInfoList");
        string jsonPlayerInfo = PlayerPrefs.GetString("jsonPlayerInfo");
        string jsonPlayerStats = PlayerPrefs.GetString("jsonPlayerStats");
        string jsonEnemyStats = PlayerPrefs.GetString("jsonEnemyStats");
        string jsonCoinStats = PlayerPrefs.GetString("jsonCoinStats");

        // Each FromJson builds a new instance, so the static reference is replaced rather than the
        // existing object being filled.
        BonusInfoList = JsonUtility.FromJson<BonusInfoList>(jsonBonusInfoList);
        PlayerInfo = JsonUtility.FromJson<PlayerInfo>(jsonPlayerInfo);
        PlayerStats = JsonUtility.FromJson<PlayerStats>(jsonPlayerStats);
        EnemyStats = JsonUtility.FromJson<EnemyStats>(jsonEnemyStats);
        CoinStats = JsonUtility.FromJson<CoinStats>(jsonCoinStats);
    }

    public static void DeleteCurrentSave()
    {
        PlayerPrefs.SetInt("SavedGame", 0);
    }

    public static bool HasSavedGame()
    {
        // GetInt returns the default 0 when the key was never written, so a fresh install reports
        // no save.
        return PlayerPrefs.GetInt("SavedGame", 0) > 0;
    }

    public static void ResetData()
    {
        PlayerInfo = new PlayerInfo();
        BonusInfoList = new BonusInfoList();
        PlayerStats = new PlayerStats();
        EnemyStats = new EnemyStats();
        CoinStats = new CoinStats();
    }
}
