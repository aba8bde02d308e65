/*
 * Plays out the last day of a saved run and follows the end screen through to the leaderboard. The
 * final cash is shown and saved as the best life and best score. The save is dropped and one of
 * four end quotes appears. A name is then asked for, and the score is published under it.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests : GameTest
{
    [Fact]
    public void EndScreenCountsItemsSavesAndPublishesTheBestLifeThenAsksForAName()
    {
        GameManager.PlayerInfo.currentCash = 1000;
        GameManager.PlayerInfo.currentSalary = 1000;
        // A start date 70 years back makes the next day the last, so SkipDay then Finish reaches
        // the end screen.
        GameManager.PlayerInfo.StartingDate = GameManager.PlayerInfo.CurrentDate.AddYears(-70);
        GameManager.PlayerInfo.BoughtObjects.Add(BonusType.RivalSlow);
        GameManager.SaveData();
        Boot();
        Do("click Continue", "click Play", "wait 2", "click SkipDay", "wait 5", "click Finish");
        Assert.Contains("== End ==", Do("wait 3"));

        Assert.Equal(77000, GameManager.PlayerInfo.currentCash);
        Assert.Equal(77000.ToString("N0"), Text("FinalCash"));
        LifeStats best = Analytics.Instance.GetCurrentBestLife();
        Assert.Equal(77000, best.FinalCash);
        Assert.Equal(new[] { BonusType.RivalSlow }, best.ObjectList);
        Assert.Equal(77000, PlayerPrefs.GetInt(Keys.BEST_SCORE));
        Assert.False(GameManager.HasSavedGame());
        Assert.Contains(Text("Quote"), Enumerable.Range(1, 4).Select(i => LocalizationManager.GetTranslation("End/Quote" + i)));

        Do("click TapToGoNext", "click OK");
        Assert.NotNull(Find<InputField>("UsernameInput"));
        Assert.Contains("== Intro ==", Do("type UsernameInput Bob", "click OK", "wait 1"));
        Assert.Equal("Bob", PlayerPrefs.GetString(Keys.USERNAME));
        Assert.Empty(GameManager.PlayerInfo.BoughtObjects);

        // Memory is cleared and the game booted again, so the leaderboard shows what was
        // published.
        GameManager.ResetData();
        Boot();
        Do("click Leaderboard", "wait 0.5");
        Assert.Equal("1.", Text("Position"));
        Assert.Equal("Bob", Text("Name"));
        Assert.Equal("77 000", Text("Score").Trim());
    }
}
