/*
 * Pause actions. Giving up counts a give-up and wipes the state and the save flag, while going
 * home saves first so that Continue is offered.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public void RestartGame()
    {
        Analytics.Instance.AddValue(Keys.NB_OF_GIVE_UP, 1);
        GameManager.ResetData();
        GameManager.DeleteCurrentSave();
        SceneManager.Instance.LoadIntro();
    }

    public void GoToHome()
    {
        GameManager.SaveData();
        SceneManager.Instance.LoadIntro();
    }
}
