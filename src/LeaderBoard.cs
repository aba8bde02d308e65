/*
 * Shows the online best-score leaderboard alongside the local best life. On enable it reuses an
 * existing login, waits on one in progress, or starts one, and listens to OnLoginResponse until a
 * result arrives. A success fetches the top 15 entries from PlayFab and rebuilds the list, tinting
 * the row whose id matches the stored PlayFabId. SetUserName saves a typed name and updates both
 * the header and that row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;

public class LeaderBoard : MonoBehaviour
{
    [SerializeField]
    private Color myEntryColor;
    [SerializeField]
    private Transform m_content;
    [SerializeField]
    private LeaderBoardEntry m_leaderboardEntryPrefab;
    [SerializeField]
    private GameObject m_loadingAnimation;
    [SerializeField]
    private GameObject m_connectionProblem;

    [SerializeField]
    private TextMeshProUGUI m_bestScore;
    [SerializeField]
    private TextMeshProUGUI m_username;
    [SerializeField]
    private InputField m_inputField;
    [SerializeField]
    private GameObject m_usernamePanel;

    [SerializeField]
    private Transform m_objectList;

    private LeaderBoardEntry myEntry;

    private void OnEnable()
    {
        m_loadingAnimation.SetActive(true);
        m_connectionProblem.SetActive(false);

        m_username.text = Analytics.Instance.GetStringValue(Keys.USERNAME);

        if (LoginService.Instance.IsLoggedIn == true)
        {
            GetLeaderboard();
        }
        else if(LoginService.Instance.IsWaitingForLogin == true)
        {
            LoginService.Instance.OnLoginResponse += OnLoginResponse;
        }
        else
        {
            LoginService.Instance.OnLoginResponse += OnLoginResponse;
            LoginService.Instance.Login();
        }

        LifeStats life = Analytics.Instance.GetCurrentBestLife();
        m_bestScore.text = life.FinalCash.ToString("N0");

        // Children already under the object list stay when the best life holds no objects.
        // Otherwise they are cleared before the sprites are added.
        if (life.ObjectList.Count > 0)
        {
            UnityUIHelper.ClearChildren(m_objectList);
        }

        foreach (var item in life.ObjectList)
        {
            // Items with no entry in the bonus list are skipped and get no sprite.
            if (GameManager.BonusInfoList.BonusList.ContainsKey(item))
            {
                GameObject go = new GameObject("Sprite_" + item, typeof(RectTransform));
                (go.transform as RectTransform).sizeDelta = new Vector2(25, 25);
                Image image = go.AddComponent<Image>();
                image.sprite = GameManager.BonusInfoList.BonusList[item].sprite;
                image.preserveAspect = true;

                go.transform.SetParent(m_objectList);
                // Set after parenting, since SetParent here keeps the world position and can
                // change the local scale.
                go.transform.localScale = Vector2.one;
            }
        }
    }

    public void OnLoginResponse(bool p_result)
    {
        if (!p_result)
        {
            m_loadingAnimation.SetActive(false);
            m_connectionProblem.SetActive(true);
        }
        else
        {
            GetLeaderboard();
        }

        // Unsubscribes after the first response, whether success or failure, so a later login
        // elsewhere does not refetch the board.
        LoginService.Instance.OnLoginResponse -= OnLoginResponse;
    }

    private void OnDisable()
    {
        // Also unsubscribes here in case the panel closes before any response arrives.
        LoginService.Instance.OnLoginResponse -= OnLoginResponse;
    }

    void GetLeaderboard()
    {
        var request = new GetLeaderboardRequest
        {
            StatisticName = Keys.BEST_SCORE,
            MaxResultsCount = 15,
            StartPosition = 0
        };
        PlayFabClientAPI.GetLeaderboard(request, OnLeaderboardSuccess, OnLeaderBoardError);
    }

    private void OnLeaderboardSuccess(GetLeaderboardResult p_result)
    {
        UnityUIHelper.ClearChildren(m_content);

        foreach (var playerLeaderboardEntry in p_result.Leaderboard)
        {
            LeaderBoardEntry entry = Instantiate(m_leaderboardEntryPrefab, m_content);
            // PlayFab positions start at 0, so the top entry is shown as 1.
            entry.SetInfo(playerLeaderboardEntry.Position + 1, playerLeaderboardEntry.Profile.DisplayName, playerLeaderboardEntry.StatValue);
            string playFabId = PlayerPrefs.GetString("PlayFabId");

            // Compares against the id LoginService stored on login. myEntry keeps the last match
            // so that SetUserName can rename that row.
            if (playerLeaderboardEntry.PlayFabId.Equals(playFabId))
            {
                entry.SetColor(myEntryColor);
                myEntry = entry;
            }

        }

        m_loadingAnimation.SetActive(false);
    }

    public void SetUserName()
    {
        // An empty field is ignored, and the name panel stays open.
        if (!string.IsNullOrEmpty(m_inputField.text))
        {
            Analytics.Instance.SetValue(Keys.USERNAME, m_inputField.text);
            m_username.text = m_inputField.text;

            if (myEntry != null)
            {
                myEntry.SetName(m_inputField.text);
            }

            m_usernamePanel.SetActive(false);
        }
    }

    void OnLeaderBoardError(PlayFabError p_error)
    {
        // Only the spinner is hidden here; the connection-problem panel is shown only on login
        // failure.
        m_loadingAnimation.SetActive(false);
        Debug.LogWarning("Get Leaderboard Failed!");
        Debug.LogError(p_error.GenerateErrorReport());
    }
}
