/*
 * Keeps the player's counters and best run in PlayerPrefs and mirrors them to PlayFab. The first
 * instance registers itself in Awake. Start seeds the language, then OnLogin runs now or on the
 * login event: it compares the locally stored best life with the online copy and uploads when
 * local has more cash or there is no online copy. SetValue on the language or username key also
 * pushes that change online while logged in. UpdatePlayerData and PublishScore send their requests
 * as coroutines after waiting for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.ProfilesModels;
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static Analytics Instance;

    /// <summary>
    /// Keeps the first instance; a later one removes only this component with Destroy(this), not
    /// its GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(this);
        }
        else { Instance = this; }
    }

    private void Start()
    {
        // Sets the language only when none is stored, so a language the player chose is not
        // overwritten on each launch.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(Keys.LANG)))
        {
            SetValue(Keys.LANG, LocalizationService.Instance.CurrentLanguageCode);
        }
        // If login has already finished, the sync runs now; otherwise it waits for the login
        // event.
        if (LoginService.Instance.IsLoggedIn)
        {
            OnLogin(true);
        }
        else
        {
           LoginService.Instance.OnLoginResponse += OnLogin;
        }
    }

    /// <summary>
    /// Unsubscribes so the login service does not call into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        if (LoginService.Instance != null)
        {
            LoginService.Instance.OnLoginResponse -= OnLogin;
        }
    }

    private void OnLogin(bool p_loggedIn)
    {
        if(p_loggedIn)
        {
            // The online best exists and is not empty, so both are parsed and only a strictly
            // higher local FinalCash is uploaded; online 500 and local 800 uploads, while equal
            // values do nothing.
            if (LoginService.Instance.PlayerData.ContainsKey(Keys.BEST_LIFE) && !string.IsNullOrEmpty(LoginService.Instance.PlayerData[Keys.BEST_LIFE].Value))
            {
                LifeStats currentOnlineStats = JsonUtility.FromJson<LifeStats>(LoginService.Instance.PlayerData[Keys.BEST_LIFE].Value);
                LifeStats offlineStats = Instance.GetCurrentBestLife();

                if (currentOnlineStats.FinalCash < offlineStats.FinalCash)
                {
                    Debug.Log("Updating online values because we did best offline");
                    UpdatePlayerData();
                    StartCoroutine(PublishScore(GetCurrentBestLife().FinalCash));
                }
                
            }
            else if (!LoginService.Instance.PlayerData.ContainsKey(Keys.BEST_LIFE))
            {
                // With no online best, the upload happens only when the local best has cash above
                // 0, so the empty default life is never sent.
                if(Instance.GetCurrentBestLife().FinalCash > 0)
                {
                    Debug.Log("Updating first online values");
                    UpdatePlayerData();
                    StartCoroutine(PublishScore(GetCurrentBestLife().FinalCash));
                }
            }
        }

        // Unsubscribes after the first response, whether login succeeded or not, so the sync runs
        // at most once per instance.
        LoginService.Instance.OnLoginResponse -= OnLogin;
    }

    // In order to increment, or overwrite, we can use the same
    public void SetValue(string p_key, float p_value)
    {
        PlayerPrefs.SetFloat(p_key, p_value);
    }

    public void SetValue(string p_key, int p_value)
    {
        PlayerPrefs.SetInt(p_key, p_value);
    }

    /// <summary>
    /// Stores locally first, because the language and username coroutines read the value back from
    /// PlayerPrefs.
    /// </summary>
    public void SetValue(string p_key, string p_value)
    {
        PlayerPrefs.SetString(p_key, p_value);
        if(p_key.Equals(Keys.LANG) && LoginService.Instance.IsLoggedIn)
        {
            StartCoroutine(UpdateLanguage());
        }
        if (p_key.Equals(Keys.USERNAME) && LoginService.Instance.IsLoggedIn)
        {
            StartCoroutine(UpdateUsername());
        }
    }

    /// <summary>
    /// Reads, adds and writes back; a missing key reads as 0, so the first add stores p_value
    /// itself.
    /// </summary>
    public void AddValue(string p_key, float p_value)
    {
        PlayerPrefs.SetFloat(p_key, PlayerPrefs.GetFloat(p_key) + p_value);
    }

    /// <summary>
    /// With no amount given, this counts one event.
    /// </summary>
    public void AddValue(string p_key, int p_value = 1)
    {
        PlayerPrefs.SetInt(p_key, PlayerPrefs.GetInt(p_key) + p_value);
    }

    public bool HasValue(string p_key)
    {
        return PlayerPrefs.HasKey(p_key);
    }

    public int GetIntValue(string p_key)
    {
        return PlayerPrefs.GetInt(p_key);
    }

    public float GetFloatValue(string p_key)
    {
        return PlayerPrefs.GetFloat(p_key);
    }

    public string GetStringValue(string p_key)
    {
        return PlayerPrefs.GetString(p_key);
    }

    /// <summary>
    /// Never returns null: with no stored best it returns a life with 0 cash and an empty list, so
    /// callers can compare FinalCash directly.
    /// </summary>
    public LifeStats GetCurrentBestLife()
    {
        if(PlayerPrefs.HasKey(Keys.BEST_LIFE))
        {
            return JsonUtility.FromJson<LifeStats>(PlayerPrefs.GetString(Keys.BEST_LIFE));
        }
        return new LifeStats
        {
            FinalCash = 0,
            ObjectList = new List<BonusType>()
        };
    }

    /// <summary>
    /// Writes only to PlayerPrefs; unlike SaveCurrentLifeAsBest, it sends nothing to PlayFab.
    /// </summary>
    public void SetGivenLifeAsBestLocal(LifeStats p_stats)
    {
        SetValue(Keys.BEST_SCORE, p_stats.FinalCash);
        PlayerPrefs.SetString(Keys.BEST_LIFE, JsonUtility.ToJson(p_stats));
    }

    /// <summary>
    /// Builds the best life from the current run, stores its score and JSON, then uploads the
    /// player data.
    /// </summary>
    public void SaveCurrentLifeAsBest()
    {
        SetValue(Keys.BEST_SCORE, GameManager.PlayerInfo.currentCash);

        LifeStats bestStats = new LifeStats
        {
            FinalCash = GameManager.PlayerInfo.currentCash,
            ObjectList = GameManager.PlayerInfo.BoughtObjects
        };

        PlayerPrefs.SetString(Keys.BEST_LIFE, JsonUtility.ToJson(bestStats));
        UpdatePlayerData();
    }

    /// <summary>
    /// Static, so other components can start it on their own MonoBehaviour; it does nothing when
    /// the PlayFab client is not logged in.
    /// </summary>
    public static IEnumerator PublishScore(int p_scoreToStore)
    {
        yield return new WaitForEndOfFrame();

        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            var request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate>
                {
                    new StatisticUpdate {StatisticName = Keys.BEST_SCORE, Value = p_scoreToStore}
                }
            };

            PlayFabClientAPI.UpdatePlayerStatistics(request,
                (result) =>
                {
                    Debug.LogWarning("UpdatePlayerStatisticsResult success!");
                },
                (error) =>
                {
                    Debug.LogWarning("UpdatePlayerStatisticsResult Failed!");
                    Debug.LogError(error.GenerateErrorReport());
                });
        }
    }
    
    /// <summary>
    /// Sends the stored values as two separate UpdateUserData requests, one for each dictionary.
    /// </summary>
    public void UpdatePlayerData()
    {
        Dictionary<string, string> dataToUpdate = new Dictionary<string, string>
        {
            { Keys.BEST_LIFE, PlayerPrefs.GetString(Keys.BEST_LIFE) },
            { Keys.NB_OF_COINBIG_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_COINBIG_BOUGHT).ToString() },
            { Keys.NB_OF_COINMORE_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_COINMORE_BOUGHT).ToString() },
            { Keys.NB_OF_COINRAIN_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_COINRAIN_BOUGHT).ToString() },
            { Keys.NB_OF_GPJETPACK_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_GPJETPACK_BOUGHT).ToString() },
            { Keys.NB_OF_GPJUMP_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_GPJUMP_BOUGHT).ToString() },
            { Keys.NB_OF_GPSPEED_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_GPSPEED_BOUGHT).ToString() },
            { Keys.NB_OF_RIVALHAT_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_RIVALHAT_BOUGHT).ToString() },
            { Keys.NB_OF_RIVALMORE_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_RIVALMORE_BOUGHT).ToString() },
            { Keys.NB_OF_RIVALSLOW_BOUGHT, PlayerPrefs.GetInt(Keys.NB_OF_RIVALSLOW_BOUGHT).ToString() }
        };

        Dictionary<string, string> dataToUpdateWithPublicPermission = new Dictionary<string, string>
        {
            { Keys.NB_OF_SKIPPED_DAY, PlayerPrefs.GetInt(Keys.NB_OF_SKIPPED_DAY).ToString() },
            { Keys.NB_OF_GAMES_FINISHED, PlayerPrefs.GetInt(Keys.NB_OF_GAMES_FINISHED).ToString() },
            { Keys.NB_OF_GIVE_UP, PlayerPrefs.GetInt(Keys.NB_OF_GIVE_UP).ToString() },
            { Keys.NB_OF_GAMES_STARTED, PlayerPrefs.GetInt(Keys.NB_OF_GAMES_STARTED).ToString() },
            { Keys.NB_OF_GAMES_CONTINUED, PlayerPrefs.GetInt(Keys.NB_OF_GAMES_CONTINUED).ToString() },
            { Keys.BEST_SALARY_OF_ALL_TIME, PlayerPrefs.GetInt(Keys.BEST_SALARY_OF_ALL_TIME).ToString() },
            { Keys.NB_POPUP_OPENED, PlayerPrefs.GetInt(Keys.NB_POPUP_OPENED).ToString() }
        };

        StartCoroutine(UpdatePlayerData(dataToUpdate));
        StartCoroutine(UpdatePlayerData(dataToUpdateWithPublicPermission));
    }

    /// <summary>
    /// Unlike PublishScore, this does not check login before sending.
    /// </summary>
    public IEnumerator UpdatePlayerData(Dictionary<string, string> p_dataToUpdate)
    {
        yield return new WaitForEndOfFrame();

        var request = new UpdateUserDataRequest()
        {
            Data = p_dataToUpdate
        };

        PlayFabClientAPI.UpdateUserData(request,
            (result) =>
            {
                Debug.LogWarning("UpdateUserData success!");
            },
            (error) =>
            {
                Debug.LogWarning("UpdateUserData Failed!");
                Debug.LogError(error.GenerateErrorReport());
            });
    }

    private IEnumerator UpdateLanguage()
    {
        yield return new WaitForEndOfFrame();

        var request = new SetProfileLanguageRequest()
        {
            Language = PlayerPrefs.GetString(Keys.LANG).ToLower()
        };

        PlayFabProfilesAPI.SetProfileLanguage(request,
            (result) =>
            {
                Debug.LogWarning("SetProfileLanguage success!");
            },
            (error) =>
            {
                Debug.LogWarning("SetProfileLanguage Failed!");
                Debug.LogError(error.GenerateErrorReport());
            });
    }

    private IEnumerator UpdateUsername()
    {
        // Skips the request when the stored name already equals the name LoginService holds.
        if(PlayerPrefs.GetString(Keys.USERNAME).Equals(LoginService.Instance.Username))
        {
            yield break;
        }
        yield return new WaitForEndOfFrame();

        var request = new UpdateUserTitleDisplayNameRequest()
        {
            DisplayName = PlayerPrefs.GetString(Keys.USERNAME)
        };

        PlayFabClientAPI.UpdateUserTitleDisplayName(request,
            (result) =>
            {
                // Stores the display name PlayFab returns, so a later call with the same name is
                // skipped.
                LoginService.Instance.Username = result.DisplayName;
                Debug.LogWarning("UpdateUsername success!");
            },
            (error) =>
            {
                Debug.LogWarning("UpdateUsername Failed!");
                Debug.LogError(error.GenerateErrorReport());
            });
    }
}
