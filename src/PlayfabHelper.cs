/*
 * Logs into PlayFab with the Android device ID, creating an account if needed, and stores the
 * returned PlayFabId in PlayerPrefs. It then fetches every user-data record and writes each one to
 * the log. Failures of either request are only logged, and nothing else is changed.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

public class PlayfabHelper : MonoBehaviour
{

    public void Login()
    {
        var request_android = new LoginWithAndroidDeviceIDRequest { AndroidDevice = SystemInfo.deviceModel, AndroidDeviceId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
        PlayFabClientAPI.LoginWithAndroidDeviceID(request_android, OnLoginSuccess, OnLoginFailure);
    }

    void GetUserData()
    {
        // Setting Keys to null asks for all of the player's records.
        var request = new GetUserDataRequest()
            {
                PlayFabId = PlayerPrefs.GetString("PlayFabId"),
                Keys = null
            };
        PlayFabClientAPI.GetUserData(request, (result) => {
                Debug.Log("Got user data:");
                int i = 0;
                foreach (KeyValuePair<string, UserDataRecord> pair in result.Data)
                {
                    // Each record is logged as its index, key and value, for example "0: level=3".
                    Debug.Log(i++ + ": " + pair.Key + "=" + pair.Value.Value);
                }
            }, (error) => {
                Debug.Log("Got error retrieving user data:");
                Debug.Log(error.GenerateErrorReport());
            });
    }

    void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Login Success!");
        PlayerPrefs.SetString("PlayFabId", result.PlayFabId);

        GetUserData();
    }

    public void OnLoginFailure(PlayFabError error)
    {
        Debug.LogWarning("Request Failed!");
        Debug.LogError(error.GenerateErrorReport());
    }
}
