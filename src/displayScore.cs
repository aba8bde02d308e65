using I2.Loc;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-game screen: adds each bought item's price to the cash, saves and publishes a new best,
/// clears the save, and asks for a name before leaving.
/// </summary>
public class displayScore : MonoBehaviour
{
    [SerializeField] private Transform m_canvas;
    [SerializeField] private GameObject m_usernamePanel;
    [SerializeField] private InputField m_inputField;

    public TextMeshProUGUI scoreTextGUI;

    public TextMeshProUGUI bestScoreTextGUI;

    //Audio 
    private AudioSource audioSource;

    //Animation of New Best Score
    public GameObject newBestScoreAnimation;

    //Hold on Tap to go to next scene
    public GameObject tapToGoNext;

    //Can be true to end the game
    public bool canQuit;

    private double bestScore;

    public TextMeshProUGUI m_randomQuote;
    public LocalizedString[] MoneyQuotes;

    [Header("Falling Item")]
    public GameObject FallingItem;
    public Vector2 spawnValues;

    [Header("Falling Item UI")]
    public GameObject FallingItemUI;
    public Vector2 spawnValuesUI;

    public float addToScoreWait = 0.3f;

    private void Start()
    {
        // Counted on every start of this screen.
        Analytics.Instance.AddValue(Keys.NB_OF_GAMES_FINISHED, 1);

        //load high score and set it
        bestScore = Analytics.Instance.GetIntValue(Keys.BEST_SCORE);

        audioSource = GetComponent<AudioSource>();

        scoreTextGUI.text = GameManager.PlayerInfo.currentCash.ToString("N0");

        newBestScoreAnimation.SetActive(false);// Hide new best score animation

        tapToGoNext.gameObject.SetActive(false);

        // Random.Range with ints excludes the max, so the index stays in range; an empty array
        // makes this throw.
        int rand = Random.Range(0, MoneyQuotes.Length);

        m_randomQuote.text = MoneyQuotes[rand];

        m_randomQuote.gameObject.SetActive(true);

        StartCoroutine(addScoreItems());

    }

    public void addToScore(Bonus bonus)
    {
        //Spawn position
        Vector2 spawnPos = new Vector2(Random.Range(-spawnValues.x, spawnValues.x), Random.Range(spawnValues.y - 2, spawnValues.y));

        //Quaternion to deetermin rotation of the fooling item , Quaternion.identity  means no rotatation
        Quaternion spawnRotation = Quaternion.identity;

        //Spawn the falling item as follow
        GameObject temp = Instantiate(FallingItem, spawnPos, spawnRotation);
        temp.GetComponent<SpriteRenderer>().sprite = bonus.sprite;

        GameManager.PlayerInfo.currentCash += bonus.Price;

        scoreTextGUI.text = GameManager.PlayerInfo.currentCash.ToString("N0");

        //Play sound when Item Get Collected In Game
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    public void addToScoreUI(Bonus bonus)
    {
        //Spawn position
        Vector2 spawnPos = new Vector2(Random.Range(-spawnValuesUI.x, spawnValuesUI.x), Random.Range(spawnValuesUI.y-30, spawnValuesUI.y+30));

        //Quaternion to deetermin rotation of the fooling item , Quaternion.identity  means no rotatation
        Quaternion spawnRotation = Quaternion.identity;

        //Spawn the falling item as follow
        GameObject temp = Instantiate(FallingItemUI, spawnPos, spawnRotation, m_canvas);
        RectTransform rectTransform = temp.transform as RectTransform;
        temp.GetComponent<Image>().sprite = bonus.sprite;

        rectTransform.localPosition = spawnPos;

        // Random.Range(0, 2) yields 0 or 1, so the item is sent left or right with equal chance.
        temp.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(0, 2) >= 1 ? -100 : 100, 200);

        GameManager.PlayerInfo.currentCash += bonus.Price;

        scoreTextGUI.text = GameManager.PlayerInfo.currentCash.ToString("N0");

        //Play sound when Item Get Collected In Game
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }


    /// <summary>
    /// Adds each bought item's value one by one, then compares against the best score read at
    /// Start.
    /// </summary>
    IEnumerator addScoreItems()
    {
        yield return new WaitForSeconds(1);

        foreach (BonusType bonus in GameManager.PlayerInfo.BoughtObjects)
        {
            // Items with no BonusList entry are skipped and add nothing.
            if (GameManager.BonusInfoList.BonusList.ContainsKey(bonus))
            {
                addToScoreUI(GameManager.BonusInfoList.BonusList[bonus]);
                yield return new WaitForSeconds(addToScoreWait);
            }
        }

        //compare score with last high score and take decision accordingly
        if (bestScore < GameManager.PlayerInfo.currentCash)
        {
            Analytics.Instance.SaveCurrentLifeAsBest();

            StartCoroutine(Analytics.PublishScore(GameManager.PlayerInfo.currentCash));

            //Activate New best score animation
            newBestScoreAnimation.SetActive(true);
        }

        // The run's save is deleted whether or not it was a new best.
        GameManager.DeleteCurrentSave();

        yield return new WaitForSeconds(addToScoreWait);
        // Quitting is enabled only after all items are counted and the best score is handled.
        canQuit = true;

        tapToGoNext.gameObject.SetActive(true);
    }

    /// <summary>
    /// An empty input is ignored, which keeps the panel open.
    /// </summary>
    public void SetUserName()
    {
        if (!string.IsNullOrEmpty(m_inputField.text))
        {
            Analytics.Instance.SetValue(Keys.USERNAME, m_inputField.text);
            QuitGame();
        }
    }

    //When Click on Screen Bring You To Intro Scene
    //Initiate the game variables when you quit the game screen 
    public void QuitGame()
    {
        if (canQuit)
        {
            // Without a stored username the name panel opens instead of leaving; SetUserName
            // stores one and calls this again.
            if (string.IsNullOrEmpty(Analytics.Instance.GetStringValue(Keys.USERNAME)))
            {
                m_usernamePanel.SetActive(true);
            }
            else
            {
                GameManager.ResetData();

                //move to main menu/intro
                SceneManager.Instance.LoadIntro();
            }
        }
    }
}
