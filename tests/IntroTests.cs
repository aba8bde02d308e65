/*
 * Checks the intro screen: Continue and the confirm before a new life, the tutorial's first-run
 * opening and paging, and the leaderboard, from when its button appears to the listing, name
 * changes and a failed login. Tests boot several times because local and online data outlive a
 * boot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void ContinueResumesTheSaveAndNewLifeAsksFirst()
    {
        Boot();
        // Without a save there is no Continue button.
        Assert.Null(Find<Button>("Continue"));

        GameManager.PlayerInfo.currentCash = 1234;
        GameManager.SaveData();
        Boot();
        Do("click Continue");
        Assert.Contains("== Store ==", m_player.ScreenText());
        // The balance is shown in N0 format under the invariant culture.
        Assert.Equal("1,234", Text("BankAccount"));

        Boot();
        Do("click NewLife");
        // A save exists, so NewLife first opens the confirm popup; Yes starts a fresh life with
        // cash 0.
        Assert.True(Find<IntroStartButton>("Menu").PopupConfirm.activeSelf);
        Do("click Yes");
        Assert.Equal(0, GameManager.PlayerInfo.currentCash);
        Assert.Contains("== Action ==", m_player.ScreenText());
        Assert.Equal(1, Analytics.Instance.GetIntValue(Keys.NB_OF_GAMES_STARTED));
        Assert.Equal(1, Analytics.Instance.GetIntValue(Keys.NB_OF_GAMES_CONTINUED));
    }

    [Fact]
    public void TutorialOpensItselfOnlyTheFirstTimeAndPagesMove()
    {
        Boot();
        Animator popup = Find<Animator>("TutorialPopup");
        // The popup opens by itself on the first boot; three Next clicks leave the pages at index
        // 2.
        Assert.Equal("PopupIn", popup.CurrentState);
        Do("click Next", "click Next", "click Next");
        Assert.Equal(2, Find<HorizontalScrollSnap>("Pages").CurrentPage);
        Do("click TutorialClose");
        Assert.Equal("PopupOut", popup.CurrentState);

        Boot();
        // On a later boot it stays shut until the Tutorial button opens it, and both openings are
        // counted.
        Assert.Null(Find<Animator>("TutorialPopup").CurrentState);
        Do("click Tutorial");
        Assert.Equal("PopupIn", Find<Animator>("TutorialPopup").CurrentState);
        Assert.Equal(2, Analytics.Instance.GetIntValue(Keys.NB_POPUP_OPENED));
    }

    [Fact]
    public void LeaderboardButtonShowsOnceALoginAnswerBringsAName()
    {
        Boot();
        Assert.Null(Find<Button>("Leaderboard"));
        Analytics.Instance.SetValue(Keys.USERNAME, "Ann");
        Do("wait 0.1");

        // Same device id, fresh local data and no connection, so the name cannot come back yet and
        // no button shows.
        UseDevice("device-1", "reinstalled");
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", "1");
        Boot();
        Assert.Null(Find<Button>("Leaderboard"));
        GameObject settings = Find<SettingsButtonPanel>("Settings").gameObject;
        // Switching the panel off and on twice must still leave exactly one of its handlers on the
        // login event, read here by reflection.
        settings.SetActive(false);
        settings.SetActive(true);
        settings.SetActive(false);
        settings.SetActive(true);
        Delegate handlers = (Delegate)typeof(LoginService).GetField("OnLoginResponse", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(LoginService.Instance);
        Assert.Single(handlers.GetInvocationList(), p_handler => p_handler.Target is SettingsButtonPanel);
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", null);
        // Back online, a login brings the name stored for this device id, and the button appears.
        LoginService.Instance.Login();
        Do("wait 0.1");
        Assert.NotNull(Find<Button>("Leaderboard"));
    }

    [Fact]
    public void LeaderboardListsTheTopScoresWithTheOwnRowColoured()
    {
        for (int i = 1; i <= 17; i++)
        {
            UseDevice("device-" + i);
            // Device i gets a best life of i × 100 with two items, so scores run from 100 to 1700.
            PlayerPrefs.SetString(Keys.BEST_LIFE, JsonUtility.ToJson(new LifeStats { FinalCash = i * 100, ObjectList = new List<BonusType> { BonusType.CoinBig, BonusType.GPJump } }));
            Boot();
            // The top account has no name: its row shows an empty name.
            if (i < 17)
            {
                Analytics.Instance.SetValue(Keys.USERNAME, "Player " + i);
            }
            Do("wait 0.1");
        }
        UseDevice("device-16");
        Boot();
        // From device 16 (1600): 15 rows, the top at 1 700 in white and the own row, second, in
        // another colour; BestScore and two item icons come from the own best life.
        Do("click Leaderboard");

        LeaderBoardEntry[] entries = Find<Transform>("Entries").GetComponentsInChildren<LeaderBoardEntry>();
        Assert.Equal(15, entries.Length);
        Assert.Equal("1.", Kit.Find(entries[0].transform, "Position").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("1 700", Kit.Find(entries[0].transform, "Score").GetComponent<TMPro.TMP_Text>().text.Trim());
        Assert.Equal(Color.white, entries[0].GetComponentInChildren<Image>().color);
        Assert.NotEqual(Color.white, entries[1].GetComponentInChildren<Image>().color);
        Assert.Equal("1,600", Text("BestScore"));
        Assert.Equal(2, Find<Transform>("BestLifeItems").childCount);
        Assert.Null(Find<Transform>("Loading"));
    }

    [Fact]
    public void LeaderboardTakesANameButNotAnEmptyOne()
    {
        Boot();
        Analytics.Instance.SetValue(Keys.USERNAME, "Ann");
        Do("wait 0.1");
        Boot();
        // An empty name is refused: the input stays open and the stored name is unchanged.
        Do("click Leaderboard", "click ChangeName", "type UsernameInput ", "click OK");
        Assert.NotNull(Find<InputField>("UsernameInput"));
        Assert.Equal("Ann", PlayerPrefs.GetString(Keys.USERNAME));

        Do("type UsernameInput Bob", "click OK");
        Assert.Null(Find<InputField>("UsernameInput"));
        Assert.Equal("Bob", Text("Username"));
        Assert.Equal("Bob", PlayerPrefs.GetString(Keys.USERNAME));

        Do("click ChangeName", "type UsernameInput Ann", "click OK");
        Boot();
        Assert.Equal("Ann", PlayerPrefs.GetString(Keys.USERNAME));
    }

    [Fact]
    public void LeaderboardShowsAConnectionProblemWhenLoginFails()
    {
        PlayerPrefs.SetString(Keys.USERNAME, "Ann");
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", "1");
        Boot();

        Do("click Leaderboard");

        Assert.Equal("Connection problem", Text("ConnectionProblemText"));
        Assert.Null(Find<Transform>("Loading"));
    }
}
