/*
 * Drives the intro screen. The continue button shows only when a save is flagged. A new life
 * resets state and loads the action scene, while continuing restores the save and loads the store.
 */
using UnityEngine;

public class IntroStartButton : MonoBehaviour
{
    public GameObject PopupConfirm;
    public GameObject ContinueButton;

    public void Start()
    {
        ContinueButton.SetActive(GameManager.HasSavedGame());
    }

    public void StartNewLife(bool p_ShowWarning = true)
    {
        // Passing false skips the confirmation popup even when a save exists.
        if (p_ShowWarning && GameManager.HasSavedGame())
        {
            PopupConfirm.SetActive(true);
        }
        else
        {
            Analytics.Instance.AddValue(Keys.NB_OF_GAMES_STARTED, 1);
            GameManager.ResetData();
            SceneManager.Instance.LoadAction();
        }
    }

    public void Continue()
    {
        Analytics.Instance.AddValue(Keys.NB_OF_GAMES_CONTINUED, 1);
        GameManager.RestoreData();
        SceneManager.Instance.LoadStore();
    }
}
