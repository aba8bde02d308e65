/// <summary>
/// Reports whether the device is an iPhone X; the property always returns false.
/// </summary>
public static class Platform
{
    public static bool IsIphoneX
    {
        get
        {
            return false;
        }
    }
}
