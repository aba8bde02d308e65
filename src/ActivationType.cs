/// <summary>
/// Two choices, with Activate as 0 and Instantiate as 1 underneath.
/// </summary>
public enum ActivationType
{
    Activate,
    Instantiate
}
