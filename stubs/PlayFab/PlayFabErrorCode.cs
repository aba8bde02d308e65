// Stands in for the online service (PlayFab): the reasons a call can fail.
namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Unknown = 1,
        ConnectionError = 2,
        NotAuthenticated = 4,
        AccountNotFound = 5,
        InvalidParams = 6
    }
}
