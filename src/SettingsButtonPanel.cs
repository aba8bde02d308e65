/*
 * Shows the leaderboard button only when a username is stored. While not logged in, it listens for
 * LoginService's login response and then re-evaluates.
 */
using UnityEngine;

public class SettingsButtonPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_leaderboardButton;

    private void OnEnable()
    {
        if (!LoginService.Instance.IsLoggedIn)
        {
            // Removing before adding keeps a single subscription across repeated enables.
            LoginService.Instance.OnLoginResponse -= OnLogin;
            LoginService.Instance.OnLoginResponse += OnLogin;
        }

        if (!string.IsNullOrEmpty(Analytics.Instance.GetStringValue(Keys.USERNAME)))
        {
            m_leaderboardButton.SetActive(true);
        }
        else
        {
            m_leaderboardButton.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if(LoginService.Instance != null)
        {
            LoginService.Instance.OnLoginResponse -= OnLogin;
        }
    }

    private void OnLogin(bool p_isConnected)
    {
        LoginService.Instance.OnLoginResponse -= OnLogin;
        // Re-running OnEnable refreshes the button, and resubscribes only if still not logged in.
        OnEnable();
    }
}
