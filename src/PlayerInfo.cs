/*
 * Serializable state of one run: salary, cash, timing, start and current in-game dates, and bought
 * bonuses. Dates go through JsonDateTime so they survive JSON serialization.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerInfo
{
    public int previousSalary = 0;
    public int currentSalary = 0;
    public int currentCash = 0;
    public int NumberOfJumpInTime = 0;
    public int NumberOfActionPhase = 0;
    public float levelDuration = 20f;// duration of level transition in seconds
    public int lifeDuration = 90; //days

    /// <summary>
    /// Both dates start at the moment the object is created, so the age starts at 20.
    /// </summary>
    public JsonDateTime m_startingDate = System.DateTime.Now;
    public JsonDateTime m_currentDate = System.DateTime.Now;

    public DateTime StartingDate
    {
        get
        {
            return m_startingDate.ToDateTime();
        }
        set
        {
            m_startingDate.FromDateTime(value);
        }
    }

    public DateTime CurrentDate
    {
        get
        {
            return m_currentDate.ToDateTime();
        }
        set
        {
            m_currentDate.FromDateTime(value);
        }
    }

    /// <summary>
    /// Counts only whole 365-day years from the start: 730 days gives 20 + 2 = 22, and 729 days
    /// gives 21.
    /// </summary>
    public int currentAge { get { return 20 + (int)((CurrentDate - StartingDate).Days / 365f); } }
    public List<BonusType> BoughtObjects = new List<BonusType>();
}
