/*
 * Displays one leaderboard row. Each setter stores its value and then redraws position, name and
 * score together, while SetColor tints every background image.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardEntry : MonoBehaviour
{

    [SerializeField]
    private Image[] m_backgrounds;
    [SerializeField]
    private TextMeshProUGUI m_positionText;
    [SerializeField]
    private TextMeshProUGUI m_scoreText;
    [SerializeField]
    private TextMeshProUGUI m_username;

    private int m_position;
    private int m_score;
    private string m_name;

    public void SetPosition(int p_position)
    {
        m_position = p_position;
        UpdateView();
    }

    public void SetName(string p_name)
    {
        m_name = p_name;
        UpdateView();
    }

    public void SetScore(int p_score)
    {
        m_score = p_score;
        UpdateView();
    }

    public void SetInfo(int p_position, string p_name, int p_score)
    {
        m_position = p_position;
        m_name = p_name;
        m_score = p_score;
        UpdateView();
    }

    /// <summary>
    /// Colour is not part of UpdateView, so later setters leave the tint untouched.
    /// </summary>
    public void SetColor(Color p_color)
    {
        foreach (Image image in m_backgrounds)
        {
            image.color = p_color;
        }
    }

    void UpdateView()
    {
        // A position of 3 renders as "3.".
        m_positionText.text = m_position.ToString("###0") + ".";
        m_username.text = m_name;
        // The final 0 placeholder makes a zero score show "0" rather than nothing.
        m_scoreText.text = m_score.ToString("### ### ### ### ##0");
    }
}
