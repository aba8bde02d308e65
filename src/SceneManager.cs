/*
 * Loads the Intro, End, Store or Action Unity scene after starting its music, and exposes the most
 * recently awakened instance through Instance. The methods are virtual so SceneManagerOneBigScene
 * can switch prefabs instead of scenes.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public static SceneManager Instance;

    public virtual void Awake()
    {
        Instance = this;
    }

    public virtual void LoadIntro()
    {
        MusicManager.Instance.PlayMusic(SceneName.Intro);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
    }

    public virtual void LoadEnd()
    {
        MusicManager.Instance.PlayMusic(SceneName.End);
        UnityEngine.SceneManagement.SceneManager.LoadScene("End");
    }

    public virtual void LoadStore()
    {
        MusicManager.Instance.PlayMusic(SceneName.Store);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Store");
    }

    public virtual void LoadAction()
    {
        MusicManager.Instance.PlayMusic(SceneName.Action);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Action");
    }
}
