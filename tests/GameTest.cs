using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on its own device data and online data, from a fresh engine.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected HeadlessPlayer m_player;

    protected GameTest()
    {
        UseDevice("device-1");
        Environment.SetEnvironmentVariable("PLAYFAB_DATA", Path.Combine(m_folder, "playfab.json"));
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", null);
        Environment.SetEnvironmentVariable("SCREEN_SIZE", null);
        EngineHost.Reset();
        GameManager.ResetData();
        // The action screen sets the thread's culture from the language a test may have chosen.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Another phone, or the same one with other local data: the same online service.
    /// </summary>
    protected void UseDevice(string p_id, string p_data = null)
    {
        Environment.SetEnvironmentVariable("DEVICE_ID", p_id);
        Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(m_folder, p_data ?? p_id));
        EngineHost.Reset();
    }

    protected HeadlessPlayer Boot(bool p_scenes = false)
    {
        m_player = new HeadlessPlayer(p_scenes);
        m_player.Start();
        return m_player;
    }

    /// <summary>
    /// Runs the commands and returns the screen after the last one.
    /// </summary>
    protected string Do(params string[] p_commands)
    {
        string screen = null;
        foreach (string command in p_commands)
        {
            screen = m_player.Execute(command);
        }
        return screen;
    }

    protected T Find<T>(string p_name) where T : Component
    {
        return m_player.Find<T>(p_name);
    }

    protected string Text(string p_name)
    {
        return Find<TMP_Text>(p_name)?.text;
    }

    /// <summary>
    /// Boots and starts a new life: the day runs and the player is on the floor.
    /// </summary>
    protected PlayerController StartDay()
    {
        Boot();
        Do("click NewLife", "wait 1.5");
        return Find<PlayerController>("Player");
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("PLAYFAB_OFFLINE", null);
        try
        {
            Directory.Delete(m_folder, true);
        }
        catch (IOException)
        {
        }
    }
}
