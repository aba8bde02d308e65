// Stands in for the online service (PlayFab): the profile calls, answered from the shared data file.
using System;
using PlayFab.ProfilesModels;

namespace PlayFab
{
    public static class PlayFabProfilesAPI
    {
        // Keeps the language on the logged-in account.
        public static void SetProfileLanguage(SetProfileLanguageRequest request, Action<SetProfileLanguageResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Profile/SetProfileLanguage", true, true, (accounts, session) =>
            {
                PlayFabStore.Require(!string.IsNullOrEmpty(request?.Language), "Language is required");
                session.Language = request.Language;
                return new SetProfileLanguageResponse();
            }, resultCallback, errorCallback);
        }
    }
}
