// Stands in for the online service (PlayFab): request and response classes of the profile calls.
namespace PlayFab.ProfilesModels
{
    public class SetProfileLanguageRequest
    {
        public string Language { get; set; }
    }

    public class SetProfileLanguageResponse
    {
    }
}
