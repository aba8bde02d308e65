// Stands in for the online service (PlayFab): the client calls, answered from the shared data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        // Local state only: true after a successful login, even while offline.
        public static bool IsClientLoggedIn()
        {
            return PlayFabStore.SessionPlayFabId != null;
        }

        // Forgets the logged-in session; the engine host calls it between tests.
        internal static void ResetSession()
        {
            PlayFabStore.SessionPlayFabId = null;
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Any non-empty device ID logs in here, and with CreateAccount a new account gets a
            // random ID of 16 hex digits. PlayFab also needs the title ID to be set and returns a
            // session ticket; this stub neither checks the one nor gives the other.
            PlayFabStore.Call("/Client/LoginWithAndroidDeviceID", false, true, (accounts, _) =>
            {
                PlayFabStore.Require(!string.IsNullOrEmpty(request?.AndroidDeviceId), "AndroidDeviceId is required");
                PlayFabStore.Account account = accounts.Find(a => a.AndroidDeviceId == request.AndroidDeviceId);
                if (account == null)
                {
                    if (!request.CreateAccount)
                    {
                        throw new PlayFabStore.Failure(PlayFabErrorCode.AccountNotFound, "No account is linked to this device");
                    }
                    account = new PlayFabStore.Account { PlayFabId = NewPlayFabId(accounts), AndroidDeviceId = request.AndroidDeviceId };
                    accounts.Add(account);
                }
                account.AndroidDevice = request.AndroidDevice ?? account.AndroidDevice;
                return new LoginResult { PlayFabId = account.PlayFabId };
            },
            result =>
            {
                PlayFabStore.SessionPlayFabId = result.PlayFabId;
                resultCallback?.Invoke(result);
            },
            errorCallback);
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The stub looks an account up by PlayFabId only. PlayFab's GetAccountInfo can also
            // find one by username, email or display name.
            PlayFabStore.Call("/Client/GetAccountInfo", true, false, (accounts, session) =>
            {
                string displayName = Target(accounts, session, request?.PlayFabId).DisplayName;
                return new GetAccountInfoResult { AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = displayName } } };
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/UpdateUserTitleDisplayName", true, true, (accounts, session) =>
            {
                // Any non-empty name is accepted here. PlayFab also requires 3 to 25 characters
                // and a name no other player of the title uses.
                PlayFabStore.Require(!string.IsNullOrEmpty(request?.DisplayName), "DisplayName is required");
                session.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult { DisplayName = session.DisplayName };
            }, resultCallback, errorCallback);
        }

        // Keys null means every key; requested keys that are not stored are left out.
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/GetUserData", true, false, (accounts, session) =>
            {
                Dictionary<string, UserDataRecord> data = Target(accounts, session, request?.PlayFabId).Data
                    .Where(pair => request?.Keys == null || request.Keys.Contains(pair.Key))
                    .ToDictionary(pair => pair.Key, pair => new UserDataRecord { Value = pair.Value });
                return new GetUserDataResult { Data = data };
            }, resultCallback, errorCallback);
        }

        // Merges the keys sent into the logged-in player's data.
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/UpdateUserData", true, true, (accounts, session) =>
            {
                foreach (KeyValuePair<string, string> pair in request?.Data ?? new Dictionary<string, string>())
                {
                    session.Data[pair.Key] = pair.Value;
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        // Each value sent replaces the stored one (last value wins).
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/UpdatePlayerStatistics", true, true, (accounts, session) =>
            {
                PlayFabStore.Require(request?.Statistics != null && request.Statistics.All(s => !string.IsNullOrEmpty(s?.StatisticName)),
                    "Statistics, each with a StatisticName, are required");
                foreach (StatisticUpdate update in request.Statistics)
                {
                    session.Statistics[update.StatisticName] = update.Value;
                }
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        // The logged-in player's statistics among StatisticNames (null: all, by name).
        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/GetPlayerStatistics", true, false, (accounts, session) =>
            {
                IEnumerable<string> names = request?.StatisticNames ?? (IEnumerable<string>)session.Statistics.Keys.OrderBy(n => n, StringComparer.Ordinal);
                List<StatisticValue> statistics = names.Distinct()
                    .Where(name => name != null && session.Statistics.ContainsKey(name))
                    .Select(name => new StatisticValue { StatisticName = name, Value = session.Statistics[name] })
                    .ToList();
                return new GetPlayerStatisticsResult { Statistics = statistics };
            }, resultCallback, errorCallback);
        }

        // Every account with the statistic, highest first (ties in account creation order), positions
        // from 0, starting at StartPosition, at most MaxResultsCount (null: 10) entries.
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabStore.Call("/Client/GetLeaderboard", true, false, (accounts, session) =>
            {
                // No upper bound is checked on MaxResultsCount here, while PlayFab allows at most
                // 100 entries per call.
                PlayFabStore.Require(!string.IsNullOrEmpty(request?.StatisticName) && request.StartPosition >= 0 && !(request.MaxResultsCount < 0),
                    "StatisticName, StartPosition >= 0 and MaxResultsCount >= 0 are required");
                string name = request.StatisticName;
                List<PlayerLeaderboardEntry> entries = accounts
                    .Where(a => a.Statistics.ContainsKey(name))
                    .OrderByDescending(a => a.Statistics[name])
                    .Select((a, position) => new PlayerLeaderboardEntry
                    {
                        PlayFabId = a.PlayFabId,
                        Position = position,
                        StatValue = a.Statistics[name],
                        DisplayName = a.DisplayName,
                        Profile = new PlayerProfileModel { DisplayName = a.DisplayName }
                    })
                    .Skip(request.StartPosition)
                    .Take(request.MaxResultsCount ?? 10)
                    .ToList();
                return new GetLeaderboardResult { Leaderboard = entries };
            }, resultCallback, errorCallback);
        }

        // The account a request names, or the session account when it names none.
        private static PlayFabStore.Account Target(List<PlayFabStore.Account> accounts, PlayFabStore.Account session, string playFabId)
        {
            if (string.IsNullOrEmpty(playFabId))
            {
                return session;
            }
            return PlayFabStore.Find(accounts, playFabId) ?? throw new PlayFabStore.Failure(PlayFabErrorCode.AccountNotFound, "No account with PlayFabId " + playFabId);
        }

        private static string NewPlayFabId(List<PlayFabStore.Account> accounts)
        {
            string id;
            do
            {
                id = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
            }
            while (PlayFabStore.Find(accounts, id) != null);
            return id;
        }
    }
}
