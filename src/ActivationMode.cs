/// <summary>
/// Two choices of timing, with OnAwake as 0 and OnStart as 1 underneath.
/// </summary>
public enum ActivationMode
{
    OnAwake,
    OnStart
}
