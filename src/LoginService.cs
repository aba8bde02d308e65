/*
 * Logs the device into PlayFab and reports the outcome through OnLoginResponse. A login chains
 * several asynchronous steps: Android device-ID login, storing the PlayFabId, fetching the display
 * name into Analytics, then fetching user data to merge the online best life. Only the end of that
 * chain sets IsLoggedIn and fires true; any failing step clears both flags and fires false.
 * IsWaitingForLogin stays true in between.
 */
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class LoginService : MonoBehaviour
{

    public static LoginService Instance;

    public event System.Action<bool> OnLoginResponse;

    public bool IsWaitingForLogin = false;
    public bool IsLoggedIn = false;

    public string Username;

    public List<StatisticValue> PlayerStats = new List<StatisticValue>();
    public Dictionary<string, UserDataRecord> PlayerData = new Dictionary<string, UserDataRecord>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Application.targetFrameRate = 60;

        // OnLoginDone runs once on the first response, success or failure, and moves on to the
        // intro scene.
        OnLoginResponse += OnLoginDone;
        Login();
    }

    private void OnLoginDone(bool p_isLoggedIn)
    {
        OnLoginResponse -= OnLoginDone;
        SceneManager.Instance.LoadIntro();
    }

    /// <summary>
    /// Does nothing while an attempt is in progress, so a caller that subscribes first still
    /// receives that attempt's result.
    /// </summary>
    public void Login()
    {
        if(IsWaitingForLogin == false)
        {
            StartCoroutine(_Login());
        }
    }

    public IEnumerator _Login()
    {
        yield return new WaitForEndOfFrame();
        IsWaitingForLogin = true;

        // CreateAccount makes PlayFab register an unknown device instead of failing the login.
        var request_android = new LoginWithAndroidDeviceIDRequest { AndroidDevice = SystemInfo.deviceModel, AndroidDeviceId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
        PlayFabClientAPI.LoginWithAndroidDeviceID(request_android, OnLoginSuccess, OnLoginFailure);
    }

    void GetAccountInfo()
    {
        // Uses the id written by OnLoginSuccess, so this must follow a successful login.
        var request = new GetAccountInfoRequest { PlayFabId = PlayerPrefs.GetString("PlayFabId") };

        PlayFabClientAPI.GetAccountInfo(request, result =>
        {
            Debug.Log("Account Info received");
            Username = result.AccountInfo.TitleInfo.DisplayName;

            // The server display name overwrites the local username whenever the two differ.
            if (Analytics.Instance.GetStringValue(Keys.USERNAME) != Username)
            {
                Analytics.Instance.SetValue(Keys.USERNAME, Username);
            }

            GetUserData();
        },
        error =>
        {
            IsLoggedIn = false;
            IsWaitingForLogin = false;
            OnLoginResponse?.Invoke(false);
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    void GetUserData()
    {
        var request = new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayFabId"),
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, result =>
        {
            Debug.Log("User Data received");

            // Copies the returned records into a new dictionary, replacing any earlier data.
            PlayerData = new Dictionary<string, UserDataRecord>(result.Data);

            // Only a present, non-empty BEST_LIFE record is parsed; otherwise the local best is
            // left as it is.
            if (PlayerData.ContainsKey(Keys.BEST_LIFE) && !string.IsNullOrEmpty(PlayerData[Keys.BEST_LIFE].Value))
            {
                LifeStats onlineBestLife = JsonUtility.FromJson<LifeStats>(PlayerData[Keys.BEST_LIFE].Value);
                LifeStats bestLife = Analytics.Instance.GetCurrentBestLife();

                // The higher FinalCash wins. An online 5000 against a local 3000 replaces the
                // local best, while a local 3000 against an online 2000 leaves it untouched.
                if (onlineBestLife.FinalCash > bestLife.FinalCash)
                {
                    Debug.Log("Updating local value because we did best online");
                    Analytics.Instance.SetGivenLifeAsBestLocal(onlineBestLife);
                }
            }

            IsLoggedIn = true;
            IsWaitingForLogin = false;
            OnLoginResponse?.Invoke(true);
        },
        error =>
        {
            IsLoggedIn = false;
            IsWaitingForLogin = false;
            OnLoginResponse?.Invoke(false);
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    void GetUserStats()
    {
        var request = new GetPlayerStatisticsRequest()
        {
            StatisticNames = new List<string> { Keys.BEST_SCORE }
        };

        PlayFabClientAPI.GetPlayerStatistics(request, result =>
        {
            Debug.Log("User Stats received");
            PlayerStats = result.Statistics;
            IsLoggedIn = true;
            IsWaitingForLogin = false;
            OnLoginResponse?.Invoke(true);

        },
        error =>
        {
            IsLoggedIn = false;
            IsWaitingForLogin = false;
            OnLoginResponse?.Invoke(false);
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Login Success!");
        // Saved before the next requests, which read the id back from PlayerPrefs.
        PlayerPrefs.SetString("PlayFabId", result.PlayFabId);

        GetAccountInfo();
    }

    void OnLoginFailure(PlayFabError error)
    {
        IsLoggedIn = false;
        IsWaitingForLogin = false;
        OnLoginResponse?.Invoke(false);
        Debug.LogWarning("Login Failed!");
        Debug.LogError(error.GenerateErrorReport());
    }
}
