using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The Intro screen: start menu, settings, leaderboard, language, sound, links and the tutorial popup.
/// </summary>
public static class IntroScreen
{
    public static void Build(GameObject p_root)
    {
        Transform root = p_root.transform;
        Kit.Term("Title", root, "Intro/Title");
        AppVersion version = Kit.Text("Version", root).gameObject.AddComponent<AppVersion>();
        version.m_text = version.GetComponent<TextMeshProUGUI>();

        BuildMenu(root);
        GameObject leaderboardPanel = BuildLeaderboard(root);

        SettingsButtonPanel settings = Kit.Node<SettingsButtonPanel>("Settings", root);
        Transform settingsRoot = settings.transform;
        Kit.Set(settings, "m_leaderboardButton", Kit.Button("Leaderboard", settingsRoot, () => leaderboardPanel.SetActive(true)).gameObject);

        LanguageChanger language = Kit.Node<LanguageChanger>("Language", settingsRoot);
        Dropdown dropdown = Kit.Node<Dropdown>("LanguageDropdown", language.transform);
        dropdown.options = new List<Dropdown.OptionData> { new Dropdown.OptionData("en"), new Dropdown.OptionData("fr") };
        dropdown.onValueChanged.AddListener(language.SetLanguageFromDropdown);
        Kit.Set(language, "m_languageDropdown", dropdown);

        Button sound = Kit.Node<Button>("Sound", settingsRoot);
        ToggleSound toggleSound = sound.gameObject.AddComponent<ToggleSound>();
        toggleSound.ImageComponent = sound.gameObject.AddComponent<Image>();
        toggleSound.SpriteOn = Kit.Sprite("Graphics/UI/sound_on");
        toggleSound.SpriteOff = Kit.Sprite("Graphics/UI/sound_off");
        sound.onClick.AddListener(toggleSound.Toggle);

        Button website = Kit.Node<Button>("Website", settingsRoot);
        OpenWebLink webLink = website.gameObject.AddComponent<OpenWebLink>();
        webLink.link = "https://example.org/";
        website.onClick.AddListener(webLink.Open);

        Button login = Kit.Node<Button>("PlayfabLogin", settingsRoot);
        login.onClick.AddListener(login.gameObject.AddComponent<PlayfabHelper>().Login);

        Button play = Kit.Node<Button>("Play", root);
        play.onClick.AddListener(play.gameObject.AddComponent<SceneLoader>().LoadActionScene);

        BuildTutorial(root, settingsRoot);
    }

    private static void BuildMenu(Transform p_root)
    {
        IntroStartButton start = Kit.Node<IntroStartButton>("Menu", p_root);
        Transform menu = start.transform;
        Kit.Button("NewLife", menu, () => start.StartNewLife(true));
        start.ContinueButton = Kit.Button("Continue", menu, start.Continue).gameObject;
        GameObject popup = Kit.Node("ConfirmPopup", menu, false);
        Kit.Text("ConfirmText", popup.transform, "Start a new life? Your saved life will be lost.");
        Kit.Button("Yes", popup.transform, () => start.StartNewLife(false));
        Kit.Button("No", popup.transform, () => popup.SetActive(false));
        start.PopupConfirm = popup;
    }

    private static GameObject BuildLeaderboard(Transform p_root)
    {
        LeaderBoard board = Kit.Node<LeaderBoard>("LeaderboardPanel", p_root, false);
        Transform panel = board.transform;
        Kit.Set(board, "myEntryColor", new Color(1f, 0.92f, 0.016f, 1f));
        Kit.Set(board, "m_content", Kit.Node("Entries", panel).transform);
        GameObject entryPrefab = EngineHost.Prefab("Entry", p_entry =>
        {
            LeaderBoardEntry entry = p_entry.AddComponent<LeaderBoardEntry>();
            Kit.Set(entry, "m_backgrounds", new Image[] { Kit.Node<Image>("Background", p_entry.transform) });
            Kit.Set(entry, "m_positionText", Kit.Text("Position", p_entry.transform));
            Kit.Set(entry, "m_username", Kit.Text("Name", p_entry.transform));
            Kit.Set(entry, "m_scoreText", Kit.Text("Score", p_entry.transform));
        });
        Kit.Set(board, "m_leaderboardEntryPrefab", entryPrefab.GetComponent<LeaderBoardEntry>());

        GameObject loading = Kit.Node("Loading", panel);
        Kit.Text("LoadingText", loading.transform, "Loading...");
        Kit.Set(board, "m_loadingAnimation", loading);
        GameObject problem = Kit.Node("ConnectionProblem", panel, false);
        Kit.Text("ConnectionProblemText", problem.transform, "Connection problem");
        Kit.Set(board, "m_connectionProblem", problem);

        Kit.Set(board, "m_bestScore", Kit.Text("BestScore", panel));
        Kit.Set(board, "m_username", Kit.Text("Username", panel));
        Kit.Set(board, "m_objectList", Kit.Node("BestLifeItems", panel).transform);

        GameObject usernamePanel = Kit.Node("UsernamePanel", panel, false);
        Kit.Set(board, "m_usernamePanel", usernamePanel);
        Kit.Set(board, "m_inputField", Kit.Node<InputField>("UsernameInput", usernamePanel.transform));
        Kit.Button("OK", usernamePanel.transform, board.SetUserName);
        Kit.Button("ChangeName", panel, () => usernamePanel.SetActive(true));
        Kit.Button("Close", panel, () => board.gameObject.SetActive(false));
        return board.gameObject;
    }

    private static void BuildTutorial(Transform p_root, Transform p_buttonParent)
    {
        PopupPanel popup = Kit.Node<PopupPanel>("TutorialPopup", p_root);
        Kit.Set(popup, "m_animator", popup.gameObject.AddComponent<Animator>());
        HorizontalScrollSnap snap = Kit.Node<HorizontalScrollSnap>("Pages", popup.transform);
        Kit.Text("Page1", snap.transform, "Run to work and grab the coins on the way.");
        Kit.Text("Page2", snap.transform, "Stop the rivals before they reach the office.");
        Kit.Text("Page3", snap.transform, "Spend your salary in the shop on bonuses.");
        Kit.Set(popup, "m_rectSnap", snap);
        Kit.Button("Previous", popup.transform, () => popup.GoToScreen(snap.CurrentPage - 1));
        Kit.Button("Next", popup.transform, () => popup.GoToScreen(snap.CurrentPage + 1));
        Kit.Button("TutorialClose", popup.transform, popup.Close);
        Kit.Button("Tutorial", p_buttonParent, popup.Open);
    }
}
