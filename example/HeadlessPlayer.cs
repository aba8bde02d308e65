using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: builds the boot scene and the four screens in code, runs
/// frames, takes the player's typed commands and shows the screen as text.
/// </summary>
public class HeadlessPlayer
{
    private static readonly string[] s_screens = { "Intro", "Action", "Store", "End" };

    private readonly bool m_useScenes;
    private GameObject m_boot;

    /// <summary>
    /// With p_useScenes the boot object holds SceneManager and the screens are whole scenes;
    /// otherwise SceneManagerOneBigScene keeps one instance of each screen prefab.
    /// </summary>
    public HeadlessPlayer(bool p_useScenes = false)
    {
        m_useScenes = p_useScenes;
    }

    public static void BuildScreen(string p_name, GameObject p_root)
    {
        switch (p_name)
        {
            case "Intro":
                IntroScreen.Build(p_root);
                break;
            case "Action":
                ActionScreen.Build(p_root);
                break;
            case "Store":
                StoreScreen.Build(p_root);
                break;
            case "End":
                EndScreen.Build(p_root);
                break;
        }
    }

    /// <summary>
    /// Starts from nothing, builds the boot scene and runs until the login has answered.
    /// </summary>
    public void Start()
    {
        EngineHost.Reset();
        if (m_useScenes)
        {
            foreach (string screen in s_screens)
            {
                EngineHost.RegisterScene(screen, () => BuildScreen(screen, Kit.Node(screen, null)));
            }
        }
        EngineHost.Build(BuildBoot);
        EngineHost.Run(0.1f);
    }

    private void BuildBoot()
    {
        m_boot = new GameObject("Game");
        m_boot.AddComponent<DontDestroyOnLoad>();
        m_boot.AddComponent<LocalizationService>();
        MusicManager music = m_boot.AddComponent<MusicManager>();
        music.mixer = new AudioMixer();
        music.Intro = Kit.Node<AudioSource>("IntroMusic", m_boot.transform).gameObject;
        music.Action = Kit.Node<AudioSource>("ActionMusic", m_boot.transform).gameObject;
        music.Store = Kit.Node<AudioSource>("StoreMusic", m_boot.transform).gameObject;
        music.End = Kit.Node<AudioSource>("EndMusic", m_boot.transform).gameObject;
        m_boot.AddComponent<Analytics>();
        m_boot.AddComponent<LoginService>();
        m_boot.AddComponent<EventSystem>();
        if (m_useScenes)
        {
            m_boot.AddComponent<SceneManager>();
            return;
        }
        SceneManagerOneBigScene sceneManager = m_boot.AddComponent<SceneManagerOneBigScene>();
        sceneManager.IntroPrefab = EngineHost.Prefab("Intro", p_root => BuildScreen("Intro", p_root));
        sceneManager.ActionPrefab = EngineHost.Prefab("Action", p_root => BuildScreen("Action", p_root));
        sceneManager.StorePrefab = EngineHost.Prefab("Store", p_root => BuildScreen("Store", p_root));
        sceneManager.EndPrefab = EngineHost.Prefab("End", p_root => BuildScreen("End", p_root));
        sceneManager.LoadingScreen = Kit.Node("LoadingScreen", m_boot.transform);
        Kit.Text("LoadingText", sceneManager.LoadingScreen.transform, "Loading...");
    }

    /// <summary>
    /// Runs one command line and returns what it printed followed by the screen.
    /// </summary>
    public string Execute(string p_line)
    {
        string[] words = p_line.Trim().Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries);
        string message = words.Length == 0 ? "" : Run(words);
        return (message.Length > 0 ? message + "\n" : "") + ScreenText();
    }

    private string Run(string[] p_words)
    {
        string command = p_words[0];
        string name = p_words.Length > 1 ? p_words[1] : "";
        string argument = p_words.Length > 2 ? p_words[2] : "";
        switch (command)
        {
            case "wait":
                EngineHost.Run(float.Parse(name, CultureInfo.InvariantCulture));
                return "";
            case "tap":
                float x = name == "left" ? Screen.width * 0.25f : Screen.width * 0.75f;
                EngineHost.Touch(new Vector2(x, Screen.height / 2f), TouchPhase.Began);
                EngineHost.Frame();
                EngineHost.Touch(new Vector2(x, Screen.height / 2f), TouchPhase.Ended);
                EngineHost.Frame();
                return "";
            case "click":
                Button button = Find<Button>(name, b => b.interactable);
                if (button == null)
                {
                    return "No button '" + name + "' here.";
                }
                button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = Find<Slider>(name, s => s.interactable);
                if (slider == null)
                {
                    return "No slider '" + name + "' here.";
                }
                slider.value = float.Parse(argument, CultureInfo.InvariantCulture);
                break;
            case "pick":
                Dropdown dropdown = Find<Dropdown>(name, d => d.interactable);
                if (dropdown == null)
                {
                    return "No dropdown '" + name + "' here.";
                }
                dropdown.value = int.Parse(argument, CultureInfo.InvariantCulture);
                break;
            case "type":
                InputField input = Find<InputField>(name, i => i.interactable);
                if (input == null)
                {
                    return "No input field '" + name + "' here.";
                }
                input.text = argument;
                break;
            case "toggle":
                Toggle toggle = Find<Toggle>(name, t => t.interactable);
                if (toggle == null)
                {
                    return "No toggle '" + name + "' here.";
                }
                toggle.isOn = !toggle.isOn;
                break;
            default:
                return "Unknown command '" + command + "'. Commands: click NAME, tap left|right, wait SECONDS, slide NAME VALUE, pick NAME INDEX, type NAME TEXT, toggle NAME.";
        }
        EngineHost.Frame();
        return "";
    }

    /// <summary>
    /// The first active, enabled component of that type on an object of that name.
    /// </summary>
    public T Find<T>(string p_name, System.Predicate<T> p_usable = null) where T : Component
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            foreach (T found in root.GetComponentsInChildren<T>())
            {
                bool enabled = !(found is Behaviour behaviour) || behaviour.enabled;
                if (found.name == p_name && enabled && (p_usable == null || p_usable(found)))
                {
                    return found;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The shown screen's name, then each active text, control and panel animator.
    /// </summary>
    public string ScreenText()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in EngineHost.Roots)
        {
            if (root != m_boot && root.activeInHierarchy)
            {
                text.AppendLine("== " + root.name.Replace("(Clone)", "") + " ==");
                Describe(root.transform, text);
            }
        }
        if (text.Length == 0)
        {
            text.AppendLine("== Loading ==");
        }
        return text.ToString();
    }

    private static void Describe(Transform p_transform, StringBuilder p_text)
    {
        if (!p_transform.gameObject.activeInHierarchy)
        {
            return;
        }
        string name = p_transform.name;
        foreach (Component component in p_transform.GetComponents<Component>())
        {
            switch (component)
            {
                case TMP_Text label when !string.IsNullOrEmpty(label.text):
                    p_text.AppendLine(name + ": " + label.text);
                    break;
                case Button button:
                    p_text.AppendLine("[" + name + "]" + (button.interactable ? "" : " (disabled)"));
                    break;
                case Slider slider:
                    p_text.AppendLine(name + ": slider " + slider.value + " of " + slider.minValue + ".." + slider.maxValue);
                    break;
                case Dropdown dropdown:
                    p_text.AppendLine(name + ": dropdown " + (dropdown.options.Count > 0 ? dropdown.options[dropdown.value].text : ""));
                    break;
                case InputField input:
                    p_text.AppendLine(name + ": input \"" + input.text + "\"");
                    break;
                case Toggle toggle:
                    p_text.AppendLine(name + ": toggle " + (toggle.isOn ? "on" : "off"));
                    break;
                case Camera camera:
                    p_text.AppendLine(name + ": size " + camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture));
                    break;
                case RatioScaler scaler when scaler.transform.localScale != Vector3.one:
                    p_text.AppendLine(name + ": scale " + scaler.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
                    break;
                case Animator animator when p_transform is RectTransform && animator.CurrentState != null:
                    p_text.AppendLine(name + ": panel " + animator.CurrentState);
                    break;
            }
        }
        for (int i = 0; i < p_transform.childCount; i++)
        {
            Describe(p_transform.GetChild(i), p_text);
        }
    }
}
