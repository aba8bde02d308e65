/*
 * Lets the player pick a number of years on a slider, previews the cash that work would earn, and
 * commits the jump on validation. The bar's width stands for the whole life: the left part covers
 * the years already lived and the slider fills the rest, so the slider's maximum is the remaining
 * years. Slider changes update the preview cash, which the shop list reads through updateButtons
 * to colour prices. ValidateChange writes the jump into PlayerInfo and saves.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimeLineController : MonoBehaviour
{

    public RectTransform m_overallBackground;
    public RectTransform m_currentAgeBackground;
    public LocalizationParamsManager m_currentAgeValue;

    public ListItemsPanelScript ListItemsPanel;
    public Slider m_slider;
    public TextMeshProUGUI m_sliderValue;

    public TextMeshProUGUI m_bankAccount;
    public TextMeshProUGUI m_bankAccountPopup;

    public GameObject m_playButton;
    public GameObject m_workButton;
    public GameObject m_workPlusOneButton;
    public GameObject m_arrowRight;
    public GameObject m_workMinusOneButton;

    public LocalizationParamsManager m_workButtonText;

    /// <summary>
    /// Cash the player would have after the selected years; it equals current cash when the slider
    /// is at zero.
    /// </summary>
    public int m_cashPreviewAmount = 0;

    public void Start()
    {
        ResizeSlider();

        m_currentAgeValue.SetParameterValue("YEARS", GameManager.PlayerInfo.currentAge.ToString(), true);
        m_slider.value = 0;
        m_slider.maxValue = GameManager.PlayerInfo.lifeDuration - GameManager.PlayerInfo.currentAge;


        m_workMinusOneButton.gameObject.SetActive(false);
        // With no years left, the plus button and the arrow are hidden and only the play button
        // remains.
        m_workPlusOneButton.gameObject.SetActive(!(m_slider.maxValue == 0));
        m_arrowRight.gameObject.SetActive(!(m_slider.maxValue == 0));
        m_workButton.gameObject.SetActive(false);
        m_playButton.gameObject.SetActive(true);

    }

    public void ResizeSlider()
    {

        //Background
        float height = (this.transform as RectTransform).rect.height;
        float width = (this.transform as RectTransform).rect.width;

        //Slider
        float yearOldToPixel = (this.transform as RectTransform).rect.width / GameManager.PlayerInfo.lifeDuration;
        float sizeForTotalAge = GameManager.PlayerInfo.currentAge * yearOldToPixel;

        //Current Age Fill
        m_currentAgeBackground.anchoredPosition = new Vector2(sizeForTotalAge / 2, 0);
        m_currentAgeBackground.sizeDelta = new Vector2(sizeForTotalAge, height);

        //Slider Fill
        (m_slider.transform as RectTransform).anchoredPosition = new Vector2(sizeForTotalAge + (width - sizeForTotalAge) / 2, 0);
        (m_slider.transform as RectTransform).sizeDelta = new Vector2((width - sizeForTotalAge), height);
    }

    public void OnSliderValueChanged(float p_value)
    {
        if (m_slider.value >= 1.0f)
        {
            // Salary per day times 365 for each selected year, computed as a float and then
            // truncated; cash of 1,000, a salary of 50 and 3 years give 55,750.
            m_cashPreviewAmount = (int)(GameManager.PlayerInfo.currentCash + GameManager.PlayerInfo.currentSalary * m_slider.value * 365);
            m_bankAccount.color = Color.green;
            m_bankAccount.text = m_cashPreviewAmount.ToString("N0");
            m_bankAccountPopup.text = m_cashPreviewAmount.ToString("N0");
            m_sliderValue.text = "+" + m_slider.value;
            m_workButtonText.SetParameterValue("YEARS", m_slider.value.ToString(), true);

            m_workMinusOneButton.gameObject.SetActive(true);
            m_workPlusOneButton.gameObject.SetActive(m_slider.value < m_slider.maxValue);
            m_arrowRight.gameObject.SetActive(false);
            m_workButton.gameObject.SetActive(true);
            m_playButton.gameObject.SetActive(false);
        }
        else
        {
            m_cashPreviewAmount = GameManager.PlayerInfo.currentCash;
            m_bankAccount.color = Color.white;
            m_bankAccount.text = m_cashPreviewAmount.ToString("N0");
            m_bankAccountPopup.text = m_cashPreviewAmount.ToString("N0");
            m_sliderValue.text = string.Empty;

            m_workMinusOneButton.gameObject.SetActive(false);
            m_workPlusOneButton.gameObject.SetActive(!(m_slider.maxValue == 0));
            m_arrowRight.gameObject.SetActive(!(m_slider.maxValue == 0));
            m_workButton.gameObject.SetActive(false);
            m_playButton.gameObject.SetActive(true);
        }

        // Refreshes the shop items so their price colours follow the new preview.
        ListItemsPanel.updateButtons();

    }

    public void AddValueToSlider(int p_value)
    {
        // The Slider clamps the result to its range, so extra presses at either end change
        // nothing.
        m_slider.value += p_value;
    }

    public void ValidateChange()
    {
        if(m_slider.value > 0)
        {
            GameManager.PlayerInfo.CurrentDate = GameManager.PlayerInfo.CurrentDate.AddYears((int)m_slider.value);
            GameManager.PlayerInfo.currentCash += GameManager.PlayerInfo.currentSalary * (int)m_slider.value * 365;
            GameManager.PlayerInfo.NumberOfJumpInTime++;
            m_currentAgeValue.SetParameterValue("YEARS", GameManager.PlayerInfo.currentAge.ToString(), true);
            ResizeSlider();
            // Recomputed after the age moves forward and before the value is reset, so the slider
            // again spans only the remaining years.
            m_slider.maxValue = GameManager.PlayerInfo.lifeDuration - GameManager.PlayerInfo.currentAge;
            m_slider.value = 0;

            GameManager.SaveData();
        }
       
    }

    public void Reset()
    {
        m_slider.value = 0;
    }
}
