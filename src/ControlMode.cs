/// <summary>
/// Stored as an int in PlayerPrefs; 1 is the two-button mode.
/// </summary>
public enum ControlMode
{
    OneButtonGame,
    TwoButtonGame
}
