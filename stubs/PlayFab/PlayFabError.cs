// Stands in for the online service (PlayFab): the error handed to a call's error callback.
namespace PlayFab
{
    public class PlayFabError
    {
        public PlayFabErrorCode Error { get; set; } = PlayFabErrorCode.Unknown;
        public string ErrorMessage { get; set; }

        // HTTP status of the failed request; 0 when the service could not be reached.
        public int HttpCode { get; set; }

        // Name of the call that failed, used in the report.
        internal string ApiName { get; set; }

        // One readable line, for example "/Client/GetUserData: Must be logged in (NotAuthenticated, HTTP 401)".
        public string GenerateErrorReport()
        {
            string prefix = string.IsNullOrEmpty(ApiName) ? "" : ApiName + ": ";
            return prefix + (ErrorMessage ?? "Unknown error") + " (" + Error + ", HTTP " + HttpCode + ")";
        }
    }
}
