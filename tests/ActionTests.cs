/*
 * Plays the action day through a headless player driven by text commands, checking the start
 * banner, jumping and facing, coin pickup, pooled rivals and stomps, the salary at the day's end,
 * skipping, pausing, control mode, giving up and the last day. Day boots, clicks NewLife and runs
 * a setup hook before waiting 1.5 s for the player. CoinlessDay zeroes the coin sources, so each
 * coin a test sees is one Drop placed. Stomp stages a kill and returns the coins it added.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ActionTests : GameTest
{
    /// <summary>
    /// The setup runs between the click and the wait, while the player does not exist yet, so stat
    /// changes made there shape the coming day.
    /// </summary>
    private PlayerController Day(Action p_setup = null)
    {
        Boot();
        Do("click NewLife");
        p_setup?.Invoke();
        Do("wait 1.5");
        return Find<PlayerController>("Player");
    }

    // A day with no coins but those a test drops.
    private PlayerController CoinlessDay(Action p_setup = null)
    {
        return Day(() =>
        {
            GameManager.CoinStats.maxCoinPerRow = 0;
            GameManager.CoinStats.specialCoinNumber = 0;
            GameManager.CoinStats.specialCoinRainWaves = 0;
            // The caller's setup runs after the zeroing, so it can still set coin stats such as
            // the multiplier.
            p_setup?.Invoke();
        });
    }

    private static Coin Drop(Vector3 p_at)
    {
        // Taken from the coin pool, not made new; Reset and SetNormalCoin return it to a plain
        // coin before it is switched on at the given point.
        Coin coin = PoolingService.Instance.CoinPool.Spawn(p_at, Quaternion.identity);
        coin.Reset();
        coin.SetNormalCoin();
        coin.gameObject.SetActive(true);
        return coin;
    }

    private EnemyController[] Rivals()
    {
        // The spawner's list also keeps pooled rivals that are switched off, so only active ones
        // count as in play.
        return Find<EnemySpawner>("EnemySpawner").enemies.Where(e => e.gameObject.activeSelf).ToArray();
    }

    // Drops the player onto the rival from just above and returns the coins it gained.
    private int Stomp(PlayerController p_player, EnemyController p_rival)
    {
        int before = p_player.collectedCoins;
        // The player is placed 1.05 units above the rival with the rival's velocity plus 1 unit/s
        // downward, so it closes in from above whatever the rival's motion; 0.1 s lets the contact
        // resolve.
        p_player.transform.position = p_rival.transform.position + new Vector3(0f, 1.05f, 0f);
        p_player.m_rigidBody.velocity = p_rival.GetComponent<Rigidbody2D>().velocity - new Vector2(0f, 1f);
        Do("wait 0.1");
        return p_player.collectedCoins - before;
    }

    private static PlayerInfo Saved()
    {
        // Reads the save straight from PlayerPrefs, so a check sees what was written rather than
        // the in-memory PlayerInfo.
        return JsonUtility.FromJson<PlayerInfo>(PlayerPrefs.GetString("jsonPlayerInfo"));
    }

    [Fact]
    public void DayStartShowsDateAndAgeAndSwitchesTheDayOn()
    {
        Boot();
        Do("click NewLife");
        Assert.Null(Find<PlayerController>("Player"));
        Do("wait 1.5");
        DateTime date = GameManager.PlayerInfo.CurrentDate;
        // Month-day and year patterns of the current date, under the invariant culture that
        // GameTest sets.
        Assert.Equal(date.ToString("M") + ", " + date.ToString("yyyy"), Text("Days"));
        Assert.Equal("20 years old", Text("Age"));
        Assert.NotNull(Find<PlayerController>("Player"));
        Assert.NotNull(Find<EnemySpawner>("EnemySpawner"));
        Assert.NotNull(Find<CoinManager>("CoinRow"));
        Assert.NotNull(Find<SpecialCoinSpawner>("SpecialCoinSpawner"));
        // The first coin rain (10 coins) took the 8 prewarmed coins and 2 new ones.
        Assert.Equal(10, PoolingService.Instance.GetComponentsInChildren<Coin>(true).Length);
        Assert.Equal(1, GameManager.PlayerInfo.NumberOfActionPhase);
        Do("wait 5");
        // Five seconds later the date banner is gone.
        Assert.Null(Text("Days"));
    }

    [Fact]
    public void TapJumpsAndTheTappedHalfSetsTheDirection()
    {
        PlayerController player = StartDay();
        float x = player.transform.position.x;
        Do("tap left");
        Assert.True(player.m_rigidBody.velocity.y > 0f);
        Do("wait 0.5");
        Assert.True(player.transform.position.x < x);
        Do("wait 0.3");
        x = player.transform.position.x;
        // The right tap turns the player to face right (positive x scale) and moves it right.
        Do("tap right", "wait 0.5");
        Assert.True(player.transform.localScale.x > 0f);
        Assert.True(player.transform.position.x > x);
    }

    [Fact]
    public void PickingACoinAddsValueTimesMultiplierAndShowsIt()
    {
        PlayerController player = CoinlessDay(() => GameManager.CoinStats.coinMultiplier = 3);
        Coin coin = Drop(player.transform.position);
        Do("wait 0.05");
        // One dropped coin with multiplier 3 adds 3, shows +3 and switches the coin off; the Coins
        // counter catches up only after the 1.2 s wait.
        Assert.Equal(3, player.collectedCoins);
        Assert.Equal("+3", Text("ScoreText"));
        Assert.False(coin.gameObject.activeSelf);
        Do("wait 1.2");
        Assert.Equal("3", Text("Coins"));
    }

    [Fact]
    public void RivalsComeFromThePoolEverySpawnRateSecondsAndAStompKills()
    {
        PlayerController player = CoinlessDay(() => GameManager.EnemyStats.spawnRate = 2);
        Assert.Empty(Rivals());
        // With spawnRate 2, one rival is out after 1.6 s and a second 2 s later.
        Do("wait 1.6");
        Assert.Single(Rivals());
        Do("wait 2");
        EnemyController[] rivals = Rivals();
        Assert.Equal(2, rivals.Length);
        Assert.All(rivals, r => Assert.Equal(PoolingService.Instance.transform, r.transform.parent));
        // The four prewarmed rivals serve: none is made anew.
        Assert.Equal(4, PoolingService.Instance.GetComponentsInChildren<EnemyController>(true).Length);
        // A stomp with default stats pays 2 and bounces the player up.
        Assert.Equal(2, Stomp(player, rivals[0]));
        Assert.True(player.m_rigidBody.velocity.y > 0f);
        Assert.Equal("2", Text("Coins"));
    }

    [Fact]
    public void DayEndShowsTheSalaryAndSavesCashAndDate()
    {
        // Both random sources are seeded so the 25 s day plays the same on every run.
        UnityEngine.Random.InitState(7);
        GameManager.Random = new System.Random(7);
        PlayerController player = StartDay();
        DateTime date = GameManager.PlayerInfo.CurrentDate;
        Do("wait 25");
        int coins = player.collectedCoins;
        Assert.True(coins > 0);
        Assert.Equal(coins.ToString("N0"), Text("Salary"));
        Assert.Equal("(+" + coins + ")", Text("SalaryDiff"));
        Assert.NotNull(Find<UnityEngine.UI.Button>("Shop"));
        Assert.Null(Find<UnityEngine.UI.Button>("Finish"));
        // Reloading the save shows the day's coins became cash and the date moved one day on.
        GameManager.RestoreData();
        Assert.Equal(coins, GameManager.PlayerInfo.currentCash);
        Assert.Equal(date.AddDays(1), GameManager.PlayerInfo.CurrentDate);
        Assert.NotEmpty(ActionSceneLauncher.Instance.m_enemySpawner.enemies);
        Assert.All(ActionSceneLauncher.Instance.m_enemySpawner.enemies, r => Assert.Equal(LayerMask.NameToLayer("Ghost"), r.gameObject.layer));
    }

    [Fact]
    public void SkipDayShowsZeroAndNoGainAndIsCounted()
    {
        PlayerController player = CoinlessDay();
        Drop(player.transform.position);
        DateTime date = GameManager.PlayerInfo.CurrentDate;
        // Even with a coin dropped on the player, a skipped day reports 0 and an empty diff.
        Do("click SkipDay", "wait 4");
        Assert.Equal(date.AddDays(1), Saved().CurrentDate);
        Assert.Equal("0", Text("Salary"));
        Assert.Equal("", Text("SalaryDiff"));
        Assert.Equal(1, Analytics.Instance.GetIntValue(Keys.NB_OF_SKIPPED_DAY));
        Assert.True(GameManager.HasSavedGame());
    }

    [Fact]
    public void PauseStopsTimeAndHomeSavesTheRun()
    {
        PlayerController player = StartDay();
        Vector3 position = player.transform.position;
        Do("click Pause", "wait 1");
        Assert.Equal(position, player.transform.position);
        // With time scale 0 the player stays put during the wait; Home restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        string screen = Do("click Home");
        Assert.Contains("== Intro ==", screen);
        Assert.Contains("[Continue]", screen);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameManager.HasSavedGame());
    }

    /// <summary>
    /// Earning 7 against a salary of 10 keeps 10 with no diff, cash 100 to 110; earning 12 raises
    /// it to 12, shows (+2), cash 112. Cash gains the kept salary, not the day's coins.
    /// </summary>
    [Theory]
    [InlineData(7, 10, "")]
    [InlineData(12, 12, "(+2)")]
    public void SalaryNeverDecreasesAndCashGainsIt(int p_coins, int p_salary, string p_diff)
    {
        PlayerController player = CoinlessDay(() =>
        {
            GameManager.PlayerInfo.levelDuration = 3f;
            GameManager.PlayerInfo.currentSalary = 10;
            GameManager.PlayerInfo.currentCash = 100;
            // The multiplier equals the wanted take, so the one dropped coin makes the whole day's
            // earnings.
            GameManager.CoinStats.coinMultiplier = p_coins;
        });
        Drop(player.transform.position);
        Do("wait 7");
        Assert.Equal(p_coins.ToString(), Text("Salary"));
        Assert.Equal(p_salary.ToString(), Text("BestSalary"));
        Assert.Equal(p_diff, Text("SalaryDiff"));
        Assert.Equal(p_salary, Saved().currentSalary);
        Assert.Equal(100 + p_salary, Saved().currentCash);
    }

    [Fact]
    public void KillBonusIsCappedAndTheWalletComesOnTop()
    {
        PlayerController player = CoinlessDay(() =>
        {
            GameManager.EnemyStats.spawnRate = 1;
            GameManager.EnemyStats.enemyBonus = 15;
            GameManager.EnemyStats.enemyKillMultiplier = 2;
            GameManager.EnemyStats.walletCapacity = 2;
            GameManager.CoinStats.coinMultiplier = 3;
        });
        Do("wait 2");
        EnemyController rival = Rivals()[0];
        // The rival takes the coin, not the player, and its wallet stops at the cap of 2 though
        // the coin is worth 3.
        Coin coin = Drop(rival.transform.position);
        Do("wait 0.05");
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(2, rival.CollectedCoins);
        Assert.Equal(0, player.collectedCoins);
        // The stomp pays 22, the 2 wallet coins on top of the kill reward, and empties the wallet.
        Assert.Equal(22, Stomp(player, rival));
        Assert.Equal(0, rival.CollectedCoins);
    }

    [Fact]
    public void ChainedKillsAddTheProgressiveBonus()
    {
        PlayerController player = CoinlessDay(() =>
        {
            GameManager.EnemyStats.spawnRate = 1;
            GameManager.EnemyStats.enemyKillMultiplier = 2;
        });
        Do("wait 2.7");
        EnemyController[] rivals = Rivals();
        // With kill multiplier 2 the first kill pays 4 and the chained second pays 6.
        Assert.Equal(4, Stomp(player, rivals[0]));
        Assert.Equal(6, Stomp(player, rivals[1]));
    }

    [Fact]
    public void AToughRivalIsOnlyHitByTheFirstStomp()
    {
        PlayerController player = CoinlessDay(() =>
        {
            GameManager.EnemyStats.spawnRate = 1;
            GameManager.EnemyStats.enemyHP = 2;
        });
        Do("wait 2");
        EnemyController rival = Rivals()[0];
        // With 2 HP the first stomp pays nothing and leaves 1 HP; after 0.2 s a second stomp kills
        // and pays 2.
        Assert.Equal(0, Stomp(player, rival));
        Assert.Equal(1, rival.HP);
        Do("wait 0.2");
        Assert.Equal(2, Stomp(player, rival));
    }

    [Fact]
    public void TheDayEndsOnlyOnceThePlayerHasLanded()
    {
        PlayerController player = CoinlessDay(() => GameManager.PlayerInfo.levelDuration = 3f);
        // The jump starts just before the 3 s day runs out; the spawner is still on while airborne
        // and off once landed.
        Do("wait 2.5", "tap left", "wait 0.2");
        Assert.True(player.m_rigidBody.velocity.y != 0f);
        Assert.True(ActionSceneLauncher.Instance.m_enemySpawner.enabled);
        Do("wait 0.6");
        Assert.False(ActionSceneLauncher.Instance.m_enemySpawner.enabled);
    }

    [Fact]
    public void OneButtonModeKeepsTheDirectionAndIsRemembered()
    {
        PlayerController player = StartDay();
        Do("click Pause", "toggle ControlMode", "click Resume", "tap left");
        Assert.True(player.m_rigidBody.velocity.y > 0f);
        // In one-button mode a left tap still jumps but the player keeps facing right; the mode is
        // saved and a fresh boot starts in it.
        Assert.True(player.transform.localScale.x > 0f);
        Assert.Equal((int)ControlMode.OneButtonGame, PlayerPrefs.GetInt("ControlMode"));
        Assert.Equal(ControlMode.OneButtonGame, StartDay().currentMode);
    }

    [Fact]
    public void GiveUpDeletesTheSaveAndIsCounted()
    {
        StartDay();
        // Home saves the first run, so NewLife asks to replace it (Yes) before GiveUp is pressed
        // from the new day's pause menu.
        Do("click Pause", "click Home", "click NewLife", "click Yes", "wait 1.5", "click Pause");
        string screen = Do("click GiveUp");
        Assert.Contains("== Intro ==", screen);
        Assert.DoesNotContain("[Continue]", screen);
        Assert.False(GameManager.HasSavedGame());
        Assert.Equal(1, Analytics.Instance.GetIntValue(Keys.NB_OF_GIVE_UP));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TryAgainPlaysTheNextDayWithTheNightShiftAndShopLeadsToTheStore()
    {
        StartDay();
        Do("click SkipDay", "wait 4");
        // Bought while the summary is up, so TryAgain starts day two with the night-shift
        // background.
        GameManager.PlayerInfo.BoughtObjects.Add(BonusType.SleeplessNight);
        Do("click TryAgain");
        Assert.Equal(2, GameManager.PlayerInfo.NumberOfActionPhase);
        Assert.StartsWith(GameManager.PlayerInfo.CurrentDate.ToString("M"), Text("Days"));
        Assert.True(Find<Animator>("Background").GetBool("HasNightshift"));
        Assert.Null(Find<SalarySummary>("SalarySummary"));
        Do("wait 1.5");
        Assert.NotNull(Find<PlayerController>("Player"));
        Assert.Contains("== Store ==", Do("click SkipDay", "wait 4", "click Shop"));
    }

    [Fact]
    public void AtNinetyTheLastDayEndsOnTheEndScreen()
    {
        StartDay();
        // 70 × 365 days past the start date; Home, Continue and Play reload it into a day labelled
        // as the last.
        GameManager.PlayerInfo.CurrentDate = GameManager.PlayerInfo.StartingDate.AddDays(70 * 365);
        Do("click Pause", "click Home", "click Continue", "click Play");
        Assert.Equal("Last day of your life", Text("Days"));
        Do("wait 1.5", "click SkipDay", "wait 4");
        // The last day's summary offers neither Shop nor TryAgain.
        Assert.Null(Find<UnityEngine.UI.Button>("Shop"));
        Assert.Null(Find<UnityEngine.UI.Button>("TryAgain"));
        Assert.Contains("== End ==", Do("click Finish"));
    }
}
