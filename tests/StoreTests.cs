/*
 * Store screen tests. EnterStore saves a chosen cash, salary and set of owned bonuses, reboots and
 * clicks Continue to land in the store, then each test drives the shop list, item popup, Buy
 * button and year timeline through Do commands. Moving the Timeline slider only previews cash, as
 * current cash plus salary × 365 × years. Work, Buy and the PlusOneYear and PlusTenYears buttons
 * commit that cash and add the years to the age. Shop items are named after their bonus's display
 * name, which is also the click target that opens an item's popup.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    private void EnterStore(int p_cash, int p_salary, params BonusType[] p_owned)
    {
        GameManager.PlayerInfo.currentCash = p_cash;
        GameManager.PlayerInfo.currentSalary = p_salary;
        GameManager.PlayerInfo.BoughtObjects.AddRange(p_owned);
        // Saving before Boot makes the seeded values the ones the reboot loads; Continue then
        // leads into the store.
        GameManager.SaveData();
        Boot();
        Do("click Continue");
    }

    /// <summary>
    /// Looks up a bonus's display name in BonusInfoList; shop items and their click targets carry
    /// this name.
    /// </summary>
    private static string Name(BonusType p_type) => GameManager.BonusInfoList.BonusList[p_type].descriptions.name;

    /// <summary>
    /// Kit.Find searches under the item's transform for a child named p_part, such as Price or
    /// Checked.
    /// </summary>
    private GameObject Part(BonusType p_item, string p_part) => Kit.Find(Find<ShopItem>(Name(p_item)).transform, p_part);

    private Color PriceColor(BonusType p_item) => Part(p_item, "Price").GetComponent<TMP_Text>().color;

    [Fact]
    public void ShopListShowsOwnedItemsCheckedAndPricesColouredByPreviewedCash()
    {
        // Cash 100,000 with salary 100: at slider 0 the preview is 100,000, so SleeplessNight is
        // affordable and RivalHat is not. Sliding one year raises the preview to 100,000 + 100 ×
        // 365 = 136,500, enough for RivalHat but not for Transhumanism. The owned RivalSlow shows
        // its check mark instead of a price.
        EnterStore(100000, 100, BonusType.RivalSlow);
        Assert.Equal(15, Find<ListItemsPanelScript>("ShopList").GetComponentsInChildren<ShopItem>().Length);
        Assert.True(Part(BonusType.RivalSlow, "Checked").activeSelf);
        Assert.False(Part(BonusType.RivalSlow, "Price").activeSelf);
        Assert.Equal(Color.green, PriceColor(BonusType.SleeplessNight));
        Assert.Equal(Color.red, PriceColor(BonusType.RivalHat));

        Do("slide Timeline 1");
        Assert.Equal(Color.green, PriceColor(BonusType.RivalHat));
        Assert.Equal(Color.red, PriceColor(BonusType.Transhumanism));
    }

    [Fact]
    public void WorkingYearsOnTheTimelineAndTheYearButtonsAddCashAndAge()
    {
        EnterStore(1000, 10);
        // The slide to 3, with PlusOne and MinusOne cancelling out, leaves 3 years: preview 1,000
        // + 10 × 365 × 3 = 11,950. Current cash stays 1,000 until Work commits it and the age goes
        // from 20 to 23.
        Do("slide Timeline 3", "click PlusOne", "click MinusOne");
        Assert.Equal(11950.ToString("N0"), Text("BankAccount"));
        Assert.Equal(1000, GameManager.PlayerInfo.currentCash);

        Do("click Work");
        Assert.Equal(11950, GameManager.PlayerInfo.currentCash);
        Assert.Equal(23, GameManager.PlayerInfo.currentAge);
        Assert.Equal(0f, Find<Slider>("Timeline").value);
        Assert.Null(Find<Button>("Work"));

        // PlusOneYear and PlusTenYears commit at once: 11 years add 10 × 365 × 11 = 40,150, giving
        // 52,100 and age 34, and the slider maximum becomes 56, which is 90 − 34.
        Do("click PlusOneYear", "click PlusTenYears");
        Assert.Equal(52100, GameManager.PlayerInfo.currentCash);
        Assert.Equal(34, GameManager.PlayerInfo.currentAge);
        Assert.Equal(52100.ToString("N0"), Text("BankAccount"));
        Assert.Equal(56f, Find<Slider>("Timeline").maxValue);
        Do("click PlusTenYears");
        // Ten more years bring cash to 88,600, above RivalSlow's 75,000 price.
        Assert.Equal(Color.green, PriceColor(BonusType.RivalSlow));
        // At age 44 a slide of 70 asks for more years than are left, and working ends at age 90,
        // the same cap the slider maximum showed.
        Do("slide Timeline 70", "click Work");
        Assert.Equal(90, GameManager.PlayerInfo.currentAge);
        Assert.Contains("== Action ==", Do("click Play"));
    }

    [Fact]
    public void BuyingCommitsTheTimelinePaysAppliesTheEffectAndSaves()
    {
        EnterStore(0, 100);
        // Three years at salary 100 preview 0 + 100 × 365 × 3 = 109,500, and opening RivalSlow
        // shows its texts and its 75,000 price.
        Do("slide Timeline 3", "click " + Name(BonusType.RivalSlow));
        Assert.Equal("SLOW RIVALS", Text("ItemTitle"));
        Assert.Equal("Rivals run slower and each rival you stop pays more.", Text("ItemEffect"));
        Assert.Equal(75000.ToString("N0"), Text("ItemPrice"));

        // Buy commits the three previewed years (age 23) and pays from the 109,500, leaving
        // 34,500. The bonus's effects show at once in CoinStats and EnemyStats.
        Do("click Buy");
        Assert.True(GameManager.HasThisBonus(BonusType.RivalSlow));
        Assert.Equal(109500 - 75000, GameManager.PlayerInfo.currentCash);
        Assert.Equal(34500.ToString("N0"), Text("BankAccountPopup"));
        Assert.Equal(23, GameManager.PlayerInfo.currentAge);
        Assert.Equal(3, GameManager.CoinStats.maxCoinPerRow);
        Assert.Equal(1.2f, GameManager.EnemyStats.speed, 3);
        // Opening an item that is already owned offers no Buy button.
        Do("click " + Name(BonusType.RivalSlow));
        Assert.Null(Find<Button>("Buy"));

        // Resetting and then restoring reloads everything from saved data, so the purchase, the
        // cash and the stats that follow from the bonus must all have been saved.
        GameManager.ResetData();
        GameManager.RestoreData();
        Assert.Equal(new[] { BonusType.RivalSlow }, GameManager.PlayerInfo.BoughtObjects);
        Assert.Equal(34500, GameManager.PlayerInfo.currentCash);
        Assert.Equal(3, GameManager.CoinStats.maxCoinPerRow);
        Assert.Equal(1.2f, GameManager.EnemyStats.speed, 3);
    }

    [Theory]
    [InlineData(BonusType.RivalSlow, "EnemyStats.enemyKillMultiplier", 2)]
    [InlineData(BonusType.RivalMore, "EnemyStats.spawnRate", 2)]
    [InlineData(BonusType.RivalHat, "EnemyStats.bounceForceBonus", 1)]
    [InlineData(BonusType.RivalWallet, "EnemyStats.walletCapacity", int.MaxValue)]
    [InlineData(BonusType.RivalStronger, "EnemyStats.enemyHP", 2)]
    [InlineData(BonusType.CoinBig, "CoinStats.bigCoinRate", 50)]
    [InlineData(BonusType.CoinMore, "CoinStats.coinMultiplier", 2)]
    [InlineData(BonusType.CoinRain, "CoinStats.specialCoinNumber", 8)]
    [InlineData(BonusType.CoinRiverBigger, "CoinStats.riverLevel", 2)]
    [InlineData(BonusType.CoinRiverBlue, "CoinStats.riverLevel", 3)]
    [InlineData(BonusType.GPSpeed, "PlayerStats.speed", 4)]
    [InlineData(BonusType.GPJump, "CoinStats.bigCoinRate", 30)]
    [InlineData(BonusType.GPJetpack, "CoinStats.bigCoinRate", 35)]
    [InlineData(BonusType.SleeplessNight, "PlayerInfo.levelDuration", 30)]
    [InlineData(BonusType.Transhumanism, "PlayerInfo.lifeDuration", 100)]
    public void EachBonusChangesItsStat(BonusType p_bonus, string p_stat, double p_expected)
    {
        EnterStore(2000000, 10);
        Do("click " + Name(p_bonus), "click Buy");
        // p_stat names a static GameManager field and a field on its value, e.g.
        // "EnemyStats.enemyHP" reads GameManager.EnemyStats.enemyHP. A misspelled name makes
        // GetField return null and this step throw. Values go through double so int and float
        // stats compare the same way, to three decimal places.
        string[] path = p_stat.Split('.');
        object stats = typeof(GameManager).GetField(path[0]).GetValue(null);
        Assert.Equal(p_expected, Convert.ToDouble(stats.GetType().GetField(path[1]).GetValue(stats)), 3);
    }

    [Fact]
    public void ShopColumnsAreRivalsPlayerCoinsSortedByPriceAndPaddedWithBlanks()
    {
        Boot();
        // Moving RivalWallet into the player category before reloading the store checks that the
        // columns follow Category.
        GameManager.BonusInfoList.RivalWallet.Category = BonusCategory.PlayerEnhancer;
        SceneManager.Instance.LoadStore();
        Do("wait 0.1");
        Transform list = Find<ListItemsPanelScript>("ShopList").transform;
        // Children are read in order, with "-" for blank slots that have no ShopItem; each run of
        // six is one column, sorted by ascending price with blanks at the end.
        string order = string.Join(" ", Enumerable.Range(0, list.childCount)
            .Select(i => list.GetChild(i).GetComponent<ShopItem>()?.bonusType.ToString() ?? "-"));
        Assert.Equal("RivalSlow RivalHat RivalMore RivalStronger - - "
            + "SleeplessNight GPSpeed GPJump RivalWallet GPJetpack Transhumanism "
            + "CoinRiverBigger CoinBig CoinRiverBlue CoinRain CoinMore -", order);
        // Six rows, blanks included.
        Assert.Equal(960f, list.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void TimelinePreviewsCashForTheYearsAndGoesBackToCashAtZero()
    {
        EnterStore(5000, 20);
        TimeLineController timeline = Find<TimeLineController>("TimeLine");
        Do("slide Timeline 5");
        // Five years at salary 20 give 5,000 + 20 × 5 × 365 = 41,500, shown in the popup's bank
        // text, and the slider label reads +5.
        Assert.Equal(5000 + 20 * 5 * 365, timeline.m_cashPreviewAmount);
        Assert.Equal(41500.ToString("N0"), Text("BankAccountPopup"));
        Assert.Equal("+5", Text("SliderValue"));

        // Back at zero the preview equals current cash, the plain bank label and the Play button
        // return, and nothing was committed.
        Do("slide Timeline 0");
        Assert.Equal(5000, timeline.m_cashPreviewAmount);
        Assert.Equal(5000.ToString("N0"), Text("BankAccount"));
        Assert.NotNull(Find<Button>("Play"));
        Assert.Equal(5000, GameManager.PlayerInfo.currentCash);
    }

    [Theory]
    [InlineData("Prices1.0/CoinMore_Price", 1200000)]
    [InlineData("Prices1.0/NoSuchBonus_Price", 75000)]
    public void PriceComesFromTheTextTableWhenItParses(string p_term, int p_expected)
    {
        Boot();
        // Points RivalSlow's price term at another entry: a term that parses yields that entry's
        // 1,200,000, while an unknown one gives 75,000. The popup and the list item must show the
        // same value.
        GameManager.BonusInfoList.RivalSlow.descriptions.price = p_term;
        SceneManager.Instance.LoadStore();
        Do("wait 0.1", "click " + Name(BonusType.RivalSlow));
        Assert.Equal(p_expected.ToString("N0"), Text("ItemPrice"));
        Assert.Equal(p_expected.ToString("N0"), Part(BonusType.RivalSlow, "Price").GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void PurchaseAboveThePreviewedCashIsRefused()
    {
        EnterStore(0, 100);
        Do("click " + Name(BonusType.RivalSlow));
        // With no cash and no previewed years the Buy button is disabled.
        Assert.False(Find<Button>("Buy").interactable);

        // The item is opened while three years are previewed, then the slider goes back to 0
        // before Buy, so the purchase must be refused, leaving no bonus, cash 0 and age 20.
        Do("slide Timeline 3", "click " + Name(BonusType.RivalSlow), "slide Timeline 0", "click Buy");
        Assert.False(GameManager.HasThisBonus(BonusType.RivalSlow));
        Assert.Equal(0, GameManager.PlayerInfo.currentCash);
        Assert.Equal(20, GameManager.PlayerInfo.currentAge);
    }
}
