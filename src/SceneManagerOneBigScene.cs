/*
 * Replaces scene loading with prefab instances inside one scene. Each Load method destroys that
 * screen's current instance, creates a fresh one, records the target in CurrentScene and then
 * updates visibility so only that screen is active. Music now starts in UpdatePrefabVisibility
 * instead.
 */
using UnityEngine;

public class SceneManagerOneBigScene : SceneManager
{
    public GameObject IntroPrefab, ActionPrefab, StorePrefab, EndPrefab, LoadingScreen;

    private GameObject IntroInstance, ActionInstance, StoreInstance, EndInstance;

	[SerializeField] private SceneName CurrentScene;

    public override void LoadIntro()
    {
        // After DestroyImmediate, Unity's overloaded null check is true at once, so the branch
        // always builds a fresh copy and the screen restarts from its prefab state.
        DestroyImmediate(IntroInstance);
        if (IntroInstance == null)
        {
            IntroInstance = Instantiate(IntroPrefab);
            IntroInstance.transform.SetAsLastSibling();
        }
        CurrentScene = SceneName.Intro;
        UpdatePrefabVisibility();
    }
        
    public override void LoadAction()
    {
        DestroyImmediate(ActionInstance);
        if (ActionInstance == null )
        {
            ActionInstance = Instantiate(ActionPrefab);
            ActionInstance.transform.SetAsLastSibling();
        }
        CurrentScene = SceneName.Action;
        UpdatePrefabVisibility();
    }

    public override void LoadStore()
    {
        DestroyImmediate(StoreInstance);
        if (StoreInstance == null)
        {
            StoreInstance = Instantiate(StorePrefab);
            StoreInstance.transform.SetAsLastSibling();
        }
        CurrentScene = SceneName.Store;
        UpdatePrefabVisibility();
    }

    public override void LoadEnd()
    {
        DestroyImmediate(EndInstance);
        if (EndInstance == null)
        {
            EndInstance = Instantiate(EndPrefab);
            EndInstance.transform.SetAsLastSibling();
        }
        CurrentScene = SceneName.End;
        UpdatePrefabVisibility();
    }

    private void UpdatePrefabVisibility()
    {
        MusicManager.Instance.PlayMusic(CurrentScene);

        // The loading screen shows only for SceneName.None, which none of these Load methods sets.
        LoadingScreen.SetActive(CurrentScene == SceneName.None);
        IntroInstance?.SetActive(CurrentScene == SceneName.Intro);
        ActionInstance?.SetActive(CurrentScene == SceneName.Action);
        StoreInstance?.SetActive(CurrentScene == SceneName.Store);
        EndInstance?.SetActive(CurrentScene == SceneName.End);
    }
}
