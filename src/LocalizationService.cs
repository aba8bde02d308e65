/*
 * Wraps the I2 localization manager and keeps the chosen language code in PlayerPrefs under
 * UserLanguage, applying it on Awake.
 */
using UnityEngine;
using I2.Loc;

public class LocalizationService : MonoBehaviour
{

    public static LocalizationService Instance;

    public string UserLanguageCode
    {
        get => PlayerPrefs.GetString("UserLanguage");
        set => PlayerPrefs.SetString("UserLanguage", value);
    }

    public string CurrentLanguageCode
    {
        get => LocalizationManager.CurrentLanguageCode;
        set => LocalizationManager.CurrentLanguageCode = value;
    }

    private void Awake()
    {
        if (CurrentLanguageCode != UserLanguageCode)
        {
            CurrentLanguageCode = UserLanguageCode;
        }

        Instance = this;
    }

    /// <summary>
    /// Stores the code first and then applies it, so the choice survives a restart.
    /// </summary>
    public void SetLanguageCode(string p_code)
    {
        UserLanguageCode = p_code;
        CurrentLanguageCode = UserLanguageCode;
    }
}
