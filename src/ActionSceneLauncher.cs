/*
 * Runs one day of the action phase. On start it shows the date and age, activates the scene
 * objects one per frame and fades the panel from its color to clear. Ending the day through
 * PlayerReadyToEnd, SkipDay or PlayOutro stops the spawner, player and enemies, walks them toward
 * one side and fades to fadeColor. When that fade completes, ShowScore pays the salary, advances
 * the date, saves and shows the summary. Update drives both fades from the shared currentLerpTime
 * and startColor, and m_endingDay makes the ending run once.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ActionSceneLauncher : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other components, such as enemies that spawn particles through
    /// ShowParticles.
    /// </summary>
    public static ActionSceneLauncher Instance;

    public Color fadeColor;
    public GameObject[] gameObjectsToActive;

    public TextMeshProUGUI Days;
    public TextMeshProUGUI Age;
    public Image fadePanel;
    public Sprite play;
    public Sprite pause;
    public Animator Background;

    public PlayerController PlayerController;

    public EnemySpawner m_enemySpawner;
    public SalarySummary m_SalarySummaryPanel;


    public LocalizedString m_lastDayOfyourLife;
    public LocalizedString m_yearsOld;

    /// <summary>
    /// Used as fade durations in seconds: each frame's progress is the elapsed time divided by
    /// these values.
    /// </summary>
    public float fadeInSpeed = 5f;
    public float fadeOutSpeed = 3f;
    private float currentLerpTime;
    private Color startColor;

    private bool m_fadeToClear;
    private bool m_fadeToBlack;
    /// <summary>
    /// Set by PlayOutro and never cleared here, so the outro, the fade and the score run once per
    /// instance.
    /// </summary>
    private bool m_endingDay;

    public bool FadeToClear
    {
        get { return m_fadeToClear; }
        // Starting a fade restarts the timer and captures the panel's current color, so the fade
        // begins from wherever the panel is; it also cancels the opposite fade so Update runs only
        // one.
        set
        {
            m_fadeToClear = value;
            if(value)
            {
                currentLerpTime = 0f;
                startColor = fadePanel.color;
                m_fadeToBlack = false;
            }
        }
    }

    public bool FadeToBlack
    {
        get { return m_fadeToBlack; }
        set
        {
            m_fadeToBlack = value;
            if(value)
            {
                currentLerpTime = 0f;
                startColor = fadePanel.color;
                m_fadeToClear = false;
            }
        }
    }

    /// <summary>
    /// True only when the day ended through SkipDay.
    /// </summary>
    public bool SkippedDay { get; private set; }

    IEnumerator WaitAndClean()
    {
        // WaitAndStart starts this together with FadeToClear, so the labels stay up for the first
        // second of the fade-in.
        yield return new WaitForSeconds(1f);
        Days.gameObject.SetActive(false);
        Age.gameObject.SetActive(false);
    }

    IEnumerator WaitAndStart()
    {
        yield return new WaitForSeconds(1f);
        foreach (GameObject go in gameObjectsToActive)
        {
            // Waits for the end of a frame before each activation, so a list of N objects takes N
            // frames before the fade-in begins.
            yield return new WaitForEndOfFrame();
            go.SetActive(true);
        }
        FadeToClear = true;
        StartCoroutine(WaitAndClean());
    }

    void Awake()
    {
        ActionSceneLauncher.Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        SkippedDay = false;
        // Incremented each time this component starts.
        GameManager.PlayerInfo.NumberOfActionPhase++;
        m_SalarySummaryPanel.Hide();
        fadePanel.gameObject.SetActive(true);
        Background.SetBool("HasNightshift", GameManager.HasThisBonus(BonusType.SleeplessNight));
        // Setting the thread culture makes the date formats below follow the selected language.
        System.Threading.Thread.CurrentThread.CurrentCulture = LocalizationManager.CurrentCulture;

        // At age 90 the Days label is activated and shows the last-day text; only this branch
        // activates it here.
        if(GameManager.PlayerInfo.currentAge == 90)
        {
            Days.gameObject.SetActive(true);
            Days.text = m_lastDayOfyourLife;
        }
        else
        {
            // "M" is the month-and-day pattern and "yyyy" the four-digit year, both in the culture
            // set above.
            Days.text = GameManager.PlayerInfo.CurrentDate.ToString("M") + ", " + GameManager.PlayerInfo.CurrentDate.ToString("yyyy");
        }
        Age.text = GameManager.PlayerInfo.currentAge.ToString() + " " + m_yearsOld;
        StartCoroutine(WaitAndStart());
    }

    public void PauseGame()
    {
        // A zero time scale also stalls WaitForSeconds and every deltaTime-driven fade and
        // movement.
        Time.timeScale = 0f;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1f;
    }

    public void RestartGame()
    {
        // Counts the give-up before the data is reset and the save deleted, then returns to the
        // intro.
        Analytics.Instance.AddValue(Keys.NB_OF_GIVE_UP, 1);

        GameManager.ResetData();
        GameManager.DeleteCurrentSave();
        SceneManager.Instance.LoadIntro();
    }

    public IEnumerator waitAndMove()
    {
        // Everything below the null check, including the fade to black and therefore ShowScore,
        // runs only when PlayerController is set.
        m_enemySpawner.Stop();
        m_enemySpawner.enabled = false;
        if(PlayerController != null)
        {
            PlayerController.Stop();
            foreach (EnemyController eC in m_enemySpawner.enemies)
            {
                if(eC != null)
                {
                    eC.Stop();
                    // EnemyController.Reset later restores the Enemy layer and non-trigger
                    // colliders that this outro changes.
                    eC.gameObject.layer = LayerMask.NameToLayer("Ghost");
                }
            }
            foreach (BoxCollider2D box in GetComponents<BoxCollider2D>())
            {
                box.isTrigger = true;
            }
            yield return new WaitForSeconds(0.5f);
            fadePanel.gameObject.SetActive(true);
            FadeToClear = false;
            FadeToBlack = true;
            // All walk the same way, chosen from the player's side: a player at x 2.5 sends
            // everyone LEFT, a player at x 0 or below sends everyone RIGHT.
            if (PlayerController.transform.position.x > 0)
            {
                PlayerController.setFollowingDirection(Direction.LEFT);
                foreach (EnemyController eC in m_enemySpawner.enemies)
                {
                    if(eC != null)
                    {
                        eC.setFollowingDirection(Direction.LEFT);
                    }
                }
            }
            else
            {
                PlayerController.setFollowingDirection(Direction.RIGHT);
                foreach (EnemyController eC in m_enemySpawner.enemies)
                {
                    if(eC != null)
                    {
                        eC.setFollowingDirection(Direction.RIGHT);
                    }
                }
            }
        }
    }

    public ParticleSystem ShowParticles(ParticleSystem p_prefab, Vector3 position)
    {
        // Spawned as a child of this object and moved to the given world position; the returned
        // instance is not destroyed here.
        ParticleSystem part = Instantiate(p_prefab, transform);
        part.transform.position = position;
        return part;
    }

    public void PlayerReadyToEnd()
    {
        if (m_endingDay) return;
        PlayOutro();
    }

    public void SkipDay()
    {
        if (m_endingDay) return;
        SkippedDay = true;
        // Saves before the outro, so a skipped day is saved even before ShowScore saves again.
        GameManager.SaveData();
        PlayOutro();
    }

    public void PlayOutro()
    {
        if (m_endingDay) return;
        m_endingDay = true;
        StartCoroutine(waitAndMove());
    }

    void Update()
    {
        if (FadeToClear || FadeToBlack)
        {
            currentLerpTime += Time.deltaTime;
        }

        if (FadeToClear)
        {
            fadingToClear();
        }
        else if (FadeToBlack)
        {
            fadingToBlack();
        }
    }

    void fadingToClear()
    {
        // Once elapsed time passes the duration, the timer is clamped so perc below is exactly 1,
        // the panel is hidden and the fade stops.
        if (currentLerpTime > fadeInSpeed)
        {
            fadePanel.color = Color.clear;
            fadePanel.gameObject.SetActive(false);
            FadeToClear = false;
            currentLerpTime = fadeInSpeed;
        }

        // Example: with fadeInSpeed 5, after 2.5 s perc is 0.5 and the panel is halfway from
        // startColor to clear.
        float perc = currentLerpTime / fadeInSpeed;

        fadePanel.color = Color.Lerp(startColor, Color.clear, perc);
    }

    public void fadingToBlack()
    {
        if (currentLerpTime > fadeOutSpeed)
        {
            currentLerpTime = fadeOutSpeed;
            fadePanel.color = fadeColor;
            // Clearing FadeToBlack here means ShowScore is called once per fade.
            FadeToBlack = false;
            ShowScore();
        }

        float perc = currentLerpTime / fadeOutSpeed;

        fadePanel.color = Color.Lerp(startColor, fadeColor, perc);
    }

    public void ShowScore()
    {
        GameManager.PlayerInfo.previousSalary = GameManager.PlayerInfo.currentSalary;

        // The salary becomes the larger of itself and today's coins: salary 10 with 14 coins gives
        // 14, with 6 coins it stays 10; either way that amount is added to cash.
        if (PlayerController.collectedCoins > GameManager.PlayerInfo.currentSalary)
        {
            GameManager.PlayerInfo.currentSalary = PlayerController.collectedCoins;
        }
        GameManager.PlayerInfo.currentCash += GameManager.PlayerInfo.currentSalary;

        GameManager.PlayerInfo.CurrentDate = GameManager.PlayerInfo.CurrentDate.AddDays(1);

        GameManager.SaveData();
        m_SalarySummaryPanel.Show();
    }

    public void TryAgain()
    {
        SceneManager.Instance.LoadAction();
    }

    public void GoToNext()
    {
        // Once age reaches lifeDuration the end scene loads instead of the store.
        if (GameManager.PlayerInfo.currentAge >= GameManager.PlayerInfo.lifeDuration)
        {
            SceneManager.Instance.LoadEnd();
        }
        else
        {
            SceneManager.Instance.LoadStore();
        }
    }

    public void GoToHome()
    {
        GameManager.SaveData();
        SceneManager.Instance.LoadIntro();
    }
}
