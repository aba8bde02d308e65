/*
 * Fills and shows the end-of-day salary panel: one random tip, the day's collected coins, the
 * stored salary and its gain, and the navigation buttons that apply.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SalarySummary : MonoBehaviour
{
    public Animator m_panelAnimator;
    public ActionSceneLauncher m_actionSceneLauncher;
    public TextMeshProUGUI m_currentSalary;
    public TextMeshProUGUI m_bestSalary;
    public TextMeshProUGUI m_bestSalaryDiff;
    public Animator m_newScore;
    public Transform TipsList;
    public GameObject ButtonTryAgain;
    public GameObject ButtonShop;
    public GameObject ButtonFinish;
    public void Show()
    {
        m_actionSceneLauncher.PlayerController.gameObject.layer = LayerMask.NameToLayer("Ghost");

        // The integer Range excludes its upper bound, so exactly one tip is active. With no
        // children, no tip is shown.
        int randomIndex = Random.Range(0, TipsList.childCount);

        for (int i = 0; i < TipsList.childCount; i++)
        {
            TipsList.GetChild(i).gameObject.SetActive(i == randomIndex);
        }

        if (m_actionSceneLauncher.SkippedDay)
        {
            m_currentSalary.text = "0";
        }
        else
        {
            m_currentSalary.text = m_actionSceneLauncher.PlayerController.collectedCoins.ToString("N0");
        }

        int currentSalary = GameManager.PlayerInfo.currentSalary;
        m_bestSalary.text = currentSalary.ToString("N0");
        // The gain appears only when positive and the day was not skipped; for example, 1500
        // against a previous 1200 shows (+300).
        int salaryDiff = currentSalary - GameManager.PlayerInfo.previousSalary;
        if (salaryDiff > 0 && !m_actionSceneLauncher.SkippedDay)
        {
            m_bestSalaryDiff.text = "(+" + salaryDiff + ")";
        }
        else
        {
            m_bestSalaryDiff.text = string.Empty;
        }

        gameObject.SetActive(true);

        // Once age reaches lifeDuration only the finish button remains. Otherwise try-again also
        // needs the tutorial counter to be at least 1.
        if (GameManager.PlayerInfo.currentAge >= GameManager.PlayerInfo.lifeDuration)
        {
            ButtonTryAgain.SetActive(false);
            ButtonShop.SetActive(false);
            ButtonFinish.SetActive(true);
        }
        else
        {
            ButtonTryAgain.SetActive(Analytics.Instance.GetIntValue(Keys.TUTO_DISPLAYED) >= 1);
            ButtonShop.SetActive(true);
            ButtonFinish.SetActive(false);
        }

        m_panelAnimator.Play("Show");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
