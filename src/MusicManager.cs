/*
 * Crossfades background music between per-scene groups of AudioSources and handles a persisted
 * mute setting. PlayMusic picks the target group for a scene and turns the previous target into
 * the outgoing group. Over one second, Update pulls outgoing volumes towards 0, stopping each
 * source that reaches it. It also pulls incoming volumes towards 1, starting any that are stopped.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    public AudioMixer mixer;

    public static MusicManager Instance { get; private set; }

    public bool IsMuted { get; private set; }

    public GameObject Intro;
    public GameObject Action;
    public GameObject Store;
    public GameObject End;

    private bool m_isInit;

    private AudioSource[] AudioClipIntroSources;
    private AudioSource[] AudioClipActionSources;
    private AudioSource[] AudioClipStoreSources;
    private AudioSource[] AudioClipEndSources;

    private AudioSource[] m_currentAudioSources;
    private AudioSource[] m_targetAudioSources;

    private SceneName m_currentSceneMode;

    private float m_currentLerpTime;
    private float m_lerpTime = 1.0f;
    private float m_perc;

    private void Awake()
    {
        // A second instance destroys only this component, and the first one remains as Instance.
        if (Instance != null)
            Destroy(this);
        else
        {
            Instance = this;
        }
    }

    public void Start()
    {
        // Setup runs once. Update checks the same flag, so no fading happens before it.
        if (!m_isInit)
        {
            // A missing key reads as 0, so sound is on by default.
            IsMuted = PlayerPrefs.GetInt("Settings.IsMuted") != 0;

            if (IsMuted)
            {
                Mute();
            }

            AudioClipIntroSources = Intro.GetComponents<AudioSource>();
            AudioClipActionSources = Action.GetComponents<AudioSource>();
            AudioClipStoreSources = Store.GetComponents<AudioSource>();
            AudioClipEndSources = End.GetComponents<AudioSource>();

            m_isInit = true;
        }
    }

    public void PlayMusic(SceneName p_sceneMode)
    {
        // On a scene change, the group targeted so far becomes the outgoing one. Asking for the
        // same scene again leaves nothing to fade out and only restarts the fade-in timer.
        if (m_currentSceneMode != p_sceneMode)
        {
            m_currentAudioSources = m_targetAudioSources;
            m_currentSceneMode = p_sceneMode;
        }
        else
        {
            m_currentAudioSources = null;
        }

        m_currentLerpTime = 0;
        switch (p_sceneMode)
        {
            // None falls back to the intro music, and unknown values keep the previous target.
            case SceneName.None:
                m_targetAudioSources = AudioClipIntroSources;
                break;
            case SceneName.Intro:
                m_targetAudioSources = AudioClipIntroSources;
                break;
            case SceneName.Action:
                m_targetAudioSources = AudioClipActionSources;
                break;
            case SceneName.Store:
                m_targetAudioSources = AudioClipStoreSources;
                break;
            case SceneName.End:
                m_targetAudioSources = AudioClipEndSources;
                break;
            default:
                break;
        }
    }

    public void Mute()
    {
        PlayerPrefs.SetInt("Settings.IsMuted", 1);
        // -80 dB is the mixer's floor and silences the output. Unmute restores -20 dB rather than
        // 0.
        mixer.SetFloat("Volume", -80);
        IsMuted = true;
    }

    public void Unmute()
    {
        PlayerPrefs.SetInt("Settings.IsMuted", 0);
        mixer.SetFloat("Volume", -20);
        IsMuted = false;
    }

    public void Update()
    {
        if (m_isInit)
        {
            m_currentLerpTime += Time.deltaTime;

            if (m_currentLerpTime > m_lerpTime)
                m_currentLerpTime = m_lerpTime;

            // m_perc is the elapsed time over 1 s, clamped to 1. For example, after 0.25 s each
            // fade covers a quarter of its remaining distance that frame, and at 1 s the volumes
            // land exactly on their targets.
            m_perc = m_currentLerpTime / m_lerpTime;

            if (m_currentAudioSources != null)
            {
                for (int i = 0; i < m_currentAudioSources.Length; i++)
                {
                    AudioSource targetClip = m_currentAudioSources[i];

                    if (targetClip != null && targetClip.isPlaying)
                    {
                        targetClip.volume = Mathf.Lerp(targetClip.volume, 0.0f, m_perc);

                        if (targetClip.volume <= 0.0f)
                        {
                            targetClip.Stop();
                        }
                    }
                }
            }

            if (m_targetAudioSources != null)
            {
                for (int i = 0; i < m_targetAudioSources.Length; i++)
                {
                    AudioSource targetClip = m_targetAudioSources[i];

                    if (targetClip != null)
                    {
                        targetClip.volume = Mathf.Lerp(targetClip.volume, 1.0f, m_perc);

                        if (!targetClip.isPlaying)
                        {
                            targetClip.Play();
                        }
                    }
                }
            }
        }
    }
}
