/*
 * Checks pieces below the screens: a run left from the day summary continuing after a restart,
 * save and restore round-tripping four stat objects, the pool's reuse and take-back, camera sizes
 * and HUD scale following the screen, and the boot object outliving scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void ADayLeftHomeIsContinuedAfterARestart()
    {
        StartDay();
        Do("click SkipDay", "wait 5", "click Home");
        int cash = GameManager.PlayerInfo.currentCash;
        DateTime date = GameManager.PlayerInfo.CurrentDate;

        // ResetData clears memory, so Continue reads the saved run, one day past its start.
        GameManager.ResetData();
        Boot();
        Assert.Contains("== Store ==", Do("click Continue"));
        Assert.Equal(date, GameManager.PlayerInfo.CurrentDate);
        Assert.Equal(cash, GameManager.PlayerInfo.currentCash);
        Assert.Equal(1, (date - GameManager.PlayerInfo.StartingDate).Days);
    }

    [Fact]
    public void SaveRestoreGivesBackTheWholeRun()
    {
        PlayerInfo run = GameManager.PlayerInfo;
        run.currentCash = 1234;
        run.currentSalary = 56;
        run.lifeDuration = 100;
        run.CurrentDate = run.CurrentDate.AddYears(5).AddDays(3);
        run.BoughtObjects.AddRange(new[] { BonusType.CoinRain, BonusType.GPJump });
        GameManager.SetZombieMode();
        GameManager.SetHomelessMode();
        GameManager.CoinStats.coinRespawnTime = new Vector2(3, 4);
        DateTime start = run.StartingDate, current = run.CurrentDate;
        // Snapshot taken before saving; every later change must be undone by RestoreData.
        string[] saved = Json();
        GameManager.SaveData();

        run.currentCash = 0;
        run.BoughtObjects.Clear();
        GameManager.EnemyStats.speed = 9f;
        GameManager.RestoreData();
        Assert.Equal(saved, Json());
        Assert.Equal(1234, GameManager.PlayerInfo.currentCash);
        Assert.Equal(start, GameManager.PlayerInfo.StartingDate);
        Assert.Equal(current, GameManager.PlayerInfo.CurrentDate);
        // Age 25: the date was moved 5 years past a start at 20.
        Assert.Equal(25, GameManager.PlayerInfo.currentAge);
        Assert.Equal(new[] { BonusType.CoinRain, BonusType.GPJump }, GameManager.PlayerInfo.BoughtObjects);
        Assert.Equal(0.4f, GameManager.EnemyStats.speed, 3);
        Assert.Equal(0.4f, GameManager.PlayerStats.speed, 3);
        Assert.Equal(0, GameManager.EnemyStats.enemyKillMultiplier);

        Assert.True(GameManager.HasSavedGame());
        GameManager.DeleteCurrentSave();
        Assert.False(GameManager.HasSavedGame());
        GameManager.ResetData();
        Assert.Equal(0, GameManager.PlayerInfo.currentCash);
        Assert.Empty(GameManager.PlayerInfo.BoughtObjects);
        // ResetData brings back defaults such as enemy speed 2.
        Assert.Equal(2f, GameManager.EnemyStats.speed);
    }

    /// <summary>
    /// Each object becomes JSON so the whole state compares as a list of strings.
    /// </summary>
    private static string[] Json() => new object[] { GameManager.PlayerInfo, GameManager.PlayerStats, GameManager.EnemyStats, GameManager.CoinStats }
        .Select(JsonUtility.ToJson).ToArray();

    [Fact]
    public void PoolReusesBeforeCreatingAndTakesAnObjectBackOnce()
    {
        StartDay();
        ObjectPool<EnemyController> pool = PoolingService.Instance.EnemyPool;
        // The first four spawns use the prewarmed rivals, distinct and switched on; the fifth is
        // created.
        EnemyController[] prewarmed = Enumerable.Range(0, 4).Select(i => pool.Spawn()).ToArray();
        Assert.Equal(4, prewarmed.Distinct().Count());
        Assert.All(prewarmed, p_enemy => Assert.True(p_enemy.gameObject.activeSelf));
        EnemyController created = pool.Spawn();
        Assert.DoesNotContain(created, prewarmed);
        Assert.Equal(5, PoolingService.Instance.GetComponentsInChildren<EnemyController>(true).Length);

        created.gameObject.SetActive(true);
        pool.Despawn(created);
        // A second despawn adds nothing: the object returns once, and the next spawn gives
        // another.
        pool.Despawn(created);
        Assert.False(created.gameObject.activeSelf);
        Assert.Same(created, pool.Spawn());
        Assert.NotSame(created, pool.Spawn());

        prewarmed[0].gameObject.SetActive(true);
        pool.DespawnAll();
        Assert.False(prewarmed[0].gameObject.activeSelf);
    }

    [Theory]
    [InlineData("1200x1600", "5", "1.33", "3.8")]
    [InlineData("1080x2400", "5.11", "0.8", "6.33")]
    public void CameraSizesFollowTheScreen(string p_size, string p_action, string p_scale, string p_end)
    {
        Environment.SetEnvironmentVariable("SCREEN_SIZE", p_size);
        Boot();
        string screen = Do("click NewLife", "wait 0.1");
        // Sizes and scale are read from the screen text; LoadEnd is called directly, and the end
        // camera is checked after the next wait.
        Assert.Contains("Main Camera: size " + p_action + "\n", screen);
        Assert.Contains("HUD: scale " + p_scale + "\n", screen);
        SceneManager.Instance.LoadEnd();
        Assert.Contains("Main Camera: size " + p_end + "\n", Do("wait 0.1"));
    }

    [Fact]
    public void BootObjectSurvivesSceneLoadsAndTheDecorIsSwitchedOn()
    {
        // Boot(true) loads real scenes; the Analytics object stays a root after Intro is gone, and
        // the HUD's Decor is on.
        Boot(true);
        GameObject boot = Analytics.Instance.gameObject;
        Do("click NewLife", "wait 1.5");
        Assert.DoesNotContain(EngineHost.Roots, r => r.name == "Intro");
        Assert.Contains(boot, EngineHost.Roots);
        Assert.True(Analytics.Instance != null && LoginService.Instance != null);
        Assert.True(Kit.Find(Find<RatioScaler>("HUD").transform, "Decor").activeSelf);
    }
}
