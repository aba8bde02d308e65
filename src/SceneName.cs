/// <summary>
/// None is the default value and stands for no screen shown yet.
/// </summary>
public enum SceneName
{
    None,
    Intro,
    Action,
    Store,
    End
}
