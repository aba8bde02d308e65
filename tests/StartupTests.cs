/*
 * Boot-level tests for game startup: each test calls Boot, sometimes more than once to act as a
 * restart, then drives the UI through Do command strings such as "click", "pick" and "wait", and
 * checks screen text, the Analytics, LoginService and MusicManager singletons, PlayerPrefs and the
 * PlayFab client. Whatever is set before a Boot, such as PlayerPrefs, the device chosen with
 * UseDevice or environment variables, is what that Boot reads, so the order of setup calls and
 * boots matters. The helpers at the top write a local best-life record and read user data back
 * from PlayFab.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class StartupTests : GameTest
{
    /// <summary>
    /// Stores a best-life record in PlayerPrefs as JSON under BEST_LIFE, holding the given final
    /// cash and a single GPJump bonus, so the next Boot has a local best to compare with the online
    /// one.
    /// </summary>
    private static void SetLocalBest(int p_cash)
    {
        PlayerPrefs.SetString(Keys.BEST_LIFE, JsonUtility.ToJson(new LifeStats { FinalCash = p_cash, ObjectList = new List<BonusType> { BonusType.GPJump } }));
    }

    private static Dictionary<string, UserDataRecord> OnlineData()
    {
        Dictionary<string, UserDataRecord> data = null;
        // The success callback fills data, and the method returns whatever it holds right after
        // the call, so a callback that has not run yet leaves null; a PlayFab error becomes an
        // exception carrying the error report.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => data = r.Data, e => throw new Exception(e.GenerateErrorReport()));
        return data;
    }

    private static int OnlineBest()
    {
        // Parses the online BEST_LIFE JSON back into LifeStats; if the key is absent the
        // dictionary indexer throws, so use OnlineData().ContainsKey where absence is expected.
        return JsonUtility.FromJson<LifeStats>(OnlineData()[Keys.BEST_LIFE].Value).FinalCash;
    }

    [Fact]
    public void BootLogsInWithTheDeviceAndLoadsTheIntro()
    {
        Boot();
        Analytics.Instance.SetValue(Keys.USERNAME, "Ann");
        // Waits after setting the name, so the later check that PlayerPrefs holds "Ann" after the
        // device switch and second Boot covers a value carried over from the first session.
        Do("wait 0.1");

        UseDevice("device-1", "reinstalled");
        string screen = Boot().ScreenText();

        Assert.Contains("== Intro ==", screen);
        Assert.True(LoginService.Instance.IsLoggedIn);
        Assert.Equal("Ann", PlayerPrefs.GetString(Keys.USERNAME));
    }

    [Fact]
    public void FailedLoginStillLoadsTheIntro()
    {
        // With PLAYFAB_OFFLINE set to "1" the login does not succeed, as the IsLoggedIn check
        // confirms, yet the intro screen must still appear.
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", "1");

        Assert.Contains("== Intro ==", Boot().ScreenText());
        Assert.False(LoginService.Instance.IsLoggedIn);
    }

    [Fact]
    public void BestLifeSyncKeepsTheHigherOfLocalAndOnline()
    {
        // Four stages: a local 500 goes online; after a reinstall on device-1 the local best comes
        // back as 500; a higher local 800 replaces the online 500; device-2 sees no BEST_LIFE
        // online at all.
        SetLocalBest(500);
        Boot();
        Do("wait 0.1");
        Assert.Equal(500, OnlineBest());

        UseDevice("device-1", "reinstalled");
        Boot();
        Assert.Equal(500, Analytics.Instance.GetCurrentBestLife().FinalCash);

        SetLocalBest(800);
        Boot();
        Do("wait 0.1");
        Assert.Equal(800, OnlineBest());

        UseDevice("device-2");
        Boot();
        Do("wait 0.1");
        Assert.False(OnlineData().ContainsKey(Keys.BEST_LIFE));
    }

    [Fact]
    public void LocalStatsLastAcrossRunsAndNameAndLanguageGoOnline()
    {
        Boot();
        // Two AddValue calls must read back as 2 after the reboot below, so the count is kept
        // across runs.
        Analytics.Instance.AddValue(Keys.NB_OF_GAMES_STARTED);
        Analytics.Instance.AddValue(Keys.NB_OF_GAMES_STARTED);
        Analytics.Instance.SetValue(Keys.USERNAME, "Ann");
        Do("pick LanguageDropdown 1", "wait 0.1");

        Boot();
        Assert.Equal(2, Analytics.Instance.GetIntValue(Keys.NB_OF_GAMES_STARTED));
        string name = null;
        // With a null error callback, a failed call leaves name null, and the assertion below then
        // fails.
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), r => name = r.AccountInfo.TitleInfo.DisplayName, null);
        Assert.Equal("Ann", name);
        // The file named by PLAYFAB_DATA must contain the quoted code "fr", which is the language
        // picked as dropdown option 1 above.
        Assert.Contains("\"fr\"", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYFAB_DATA")));
    }

    [Fact]
    public void ChosenLanguageIsStoredAndEveryTextFollowsIt()
    {
        Boot();
        Assert.Equal("A life of work", Text("Title"));
        Do("pick LanguageDropdown 1");
        Assert.Equal("Une vie de travail", Text("Title"));

        Boot();
        // After the reboot the dropdown's selected option text must read "fr", so the choice was
        // stored and restored.
        Assert.Equal("fr", Find<UnityEngine.UI.Dropdown>("LanguageDropdown").options[Find<UnityEngine.UI.Dropdown>("LanguageDropdown").value].text);
        Do("click NewLife");
        // The date label uses the French "M" month-and-day pattern, then ", " and the year.
        Assert.Equal(GameManager.PlayerInfo.CurrentDate.ToString("M", new CultureInfo("fr")) + ", " + GameManager.PlayerInfo.CurrentDate.Year, Text("Days"));
        Assert.Equal("20 ans", Text("Age"));
    }

    [Fact]
    public void SoundToggleMutesAndIsRememberedAndMusicFollowsTheScreen()
    {
        Boot();
        // Intro music is checked only after a 1.5 second wait.
        Do("wait 1.5");
        AudioSource introMusic = Find<AudioSource>("IntroMusic");
        Assert.True(introMusic.isPlaying);
        Do("click Sound");
        // Muting drives the mixer's exposed Volume parameter to -80 dB. After the reboot IsMuted
        // shows the state was kept, and unmuting sets the volume back to -20.
        MusicManager.Instance.mixer.GetFloat("Volume", out float volume);
        Assert.Equal(-80f, volume);

        Boot();
        Assert.True(MusicManager.Instance.IsMuted);
        Do("click Sound");
        MusicManager.Instance.mixer.GetFloat("Volume", out volume);
        Assert.Equal(-20f, volume);

        Do("click NewLife", "wait 1.5");
        Assert.True(Find<AudioSource>("ActionMusic").isPlaying);
        Assert.False(Find<AudioSource>("IntroMusic").isPlaying);
    }

    [Fact]
    public void OneBigSceneKeepsOneInstancePerScreenAndShowsOne()
    {
        Boot();
        // Going into play twice, with a pause and a give-up in between, must not leave a second
        // Action(Clone) root behind.
        Do("click Play", "click Pause", "click GiveUp", "click Play");

        List<string> shown = new List<string>();
        int actions = 0;
        // Counts Action(Clone) roots whether active or not, and lists every active root except
        // Game as a shown screen.
        foreach (GameObject root in EngineHost.Roots)
        {
            actions += root.name == "Action(Clone)" ? 1 : 0;
            if (root.activeSelf && root.name != "Game")
            {
                shown.Add(root.name);
            }
        }
        Assert.Equal(1, actions);
        Assert.Equal(new[] { "Action(Clone)" }, shown);
        // Find returning null means no loading text is left in the scene.
        Assert.Null(Find<TMPro.TMP_Text>("LoadingText"));
    }

    [Fact]
    public void SceneManagerLoadsWholeScenes()
    {
        // Boot(true) takes the whole-scene loading path, unlike the single-scene test above; after
        // Play exactly two roots exist.
        Boot(true);
        Assert.StartsWith("== Intro ==", m_player.ScreenText());

        string screen = Do("click Play");

        Assert.StartsWith("== Action ==", screen);
        Assert.DoesNotContain("[TryAgain]", screen);
        Assert.Equal(2, EngineHost.Roots.Count);
        // Skipping the day, waiting 5 and giving up must end on a screen without a Continue
        // button.
        Assert.DoesNotContain("[Continue]", Do("click SkipDay", "wait 5", "click GiveUp"));
    }

    [Fact]
    public void SmallPartsShowTheVersionOpenTheLinkAndListUserData()
    {
        Boot();
        Analytics.Instance.SetValue(Keys.USERNAME, "Ann");
        Analytics.Instance.UpdatePlayerData();
        Do("wait 0.1");
        StringWriter console = new StringWriter();
        TextWriter previous = Console.Out;
        // Console output is captured to check the logged URL and the user-data listing; the
        // finally block restores the previous writer even if a click throws.
        Console.SetOut(console);
        try
        {
            Do("click Website", "click PlayfabLogin");
        }
        finally
        {
            Console.SetOut(previous);
        }

        Assert.Equal("v1.0", Text("Version"));
        Assert.Contains("Open URL: https://example.org/", console.ToString());
        // The listing prints each user-data entry as key=value after a colon, and games started
        // reads 0 because this test never adds to it.
        Assert.Contains(": " + Keys.NB_OF_GAMES_STARTED + "=0", console.ToString());
    }
}
