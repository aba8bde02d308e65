/*
 * Drives the cash and age display for moving the player's life forward in fixed jumps. Each jump
 * checks the life limit, adds salary times days to PlayerInfo, advances CurrentDate, then
 * refreshes both bank labels and the localized age parameter.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class TimeAndCashPanelScript : MonoBehaviour
{
    public TextMeshProUGUI dailySalaryTextGui;
    public TextMeshProUGUI dailySalaryTextPopup;
    [SerializeField]
    private TextMeshProUGUI bankAccountValueTextGui;
    [SerializeField]
    private TextMeshProUGUI bankAccountValuePopup;
    public LocalizationParamsManager currentAgeTextGui;

    AudioSource clickSound;

    void Start()
    {
        // The click sound is the first AudioSource on this object.
        clickSound = GetComponents<AudioSource>()[0];

        SetBankAccountValue(GameManager.PlayerInfo.currentCash);
        dailySalaryTextGui.text = GameManager.PlayerInfo.currentSalary.ToString("N0");
        dailySalaryTextPopup.text = GameManager.PlayerInfo.currentSalary.ToString("N0");
    }
    public void StartTheGame()
    {
        SceneManager.Instance.LoadAction();
    }

    public void AddTenYears()
    {
        // The jump is refused if it would pass lifeDuration; at age 75 with a lifeDuration of 80,
        // only one-year steps still work.
        if (GameManager.PlayerInfo.currentAge + 10 <= GameManager.PlayerInfo.lifeDuration)
        {
            clickSound.Play();
            // currentSalary is treated as a daily amount: ten years count as 3650 days, so a
            // salary of 100 adds 365,000.
            GameManager.PlayerInfo.currentCash += GameManager.PlayerInfo.currentSalary * 3650;

            bankAccountValueTextGui.text = GameManager.PlayerInfo.currentCash.ToString("N0");
            bankAccountValuePopup.text = GameManager.PlayerInfo.currentCash.ToString("N0");

            GameManager.PlayerInfo.CurrentDate = GameManager.PlayerInfo.CurrentDate.AddYears(10);

            // Runs after CurrentDate moves, so the age label shows the value PlayerInfo reports
            // for the new date.
            SetYearsOld(GameManager.PlayerInfo.currentAge);
        }
    }

    public void AddOneYear()
    {
        if (GameManager.PlayerInfo.currentAge + 1 <= GameManager.PlayerInfo.lifeDuration)
        {
            clickSound.Play();
            GameManager.PlayerInfo.CurrentDate = GameManager.PlayerInfo.CurrentDate.AddYears(1);
            GameManager.PlayerInfo.currentCash += GameManager.PlayerInfo.currentSalary * 365;
            bankAccountValueTextGui.text = GameManager.PlayerInfo.currentCash.ToString("N0");
            bankAccountValuePopup.text = GameManager.PlayerInfo.currentCash.ToString("N0");
            SetYearsOld(GameManager.PlayerInfo.currentAge);
        }
    }

    private void SetYearsOld(int p_currentYearsOld)
    {
        currentAgeTextGui.SetParameterValue("YEARS", GameManager.PlayerInfo.currentAge.ToString(), true);
    }
    public void SetBankAccountValue(int p_value)
    {
        // N0 formats with thousands separators and no decimals, following the current culture.
        bankAccountValueTextGui.text = p_value.ToString("N0");
        bankAccountValuePopup.text = p_value.ToString("N0");
    }
    private void Update()
    {

    }
}
