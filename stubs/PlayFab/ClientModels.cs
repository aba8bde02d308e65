// Stands in for the online service (PlayFab): request, result and model classes of the client calls.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Only the device fields and CreateAccount are modeled. The PlayFab request also carries
    /// TitleId, OS and further login options.
    /// </summary>
    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDevice { get; set; }
        public string AndroidDeviceId { get; set; }
        public bool CreateAccount { get; set; }
    }

    public class LoginResult
    {
        public string PlayFabId { get; set; }
    }

    public class GetAccountInfoRequest
    {
        public string PlayFabId { get; set; }
    }

    public class GetAccountInfoResult
    {
        public UserAccountInfo AccountInfo { get; set; }
    }

    public class UserAccountInfo
    {
        public UserTitleInfo TitleInfo { get; set; }
    }

    public class UserTitleInfo
    {
        public string DisplayName { get; set; }
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName { get; set; }
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName { get; set; }
    }

    public class GetUserDataRequest
    {
        public string PlayFabId { get; set; }
        public List<string> Keys { get; set; }
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data { get; set; }
    }

    /// <summary>
    /// UserDataRecord holds only Value here; the PlayFab record also carries LastUpdated and
    /// Permission.
    /// </summary>
    public class UserDataRecord
    {
        public string Value { get; set; }
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data { get; set; }
    }

    public class UpdateUserDataResult
    {
    }

    public class StatisticUpdate
    {
        public string StatisticName { get; set; }
        public int Value { get; set; }
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics { get; set; }
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetPlayerStatisticsRequest
    {
        public List<string> StatisticNames { get; set; }
    }

    public class GetPlayerStatisticsResult
    {
        public List<StatisticValue> Statistics { get; set; }
    }

    public class StatisticValue
    {
        public string StatisticName { get; set; }
        public int Value { get; set; }
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName { get; set; }
        public int StartPosition { get; set; }
        public int? MaxResultsCount { get; set; }
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard { get; set; }
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId { get; set; }
        public int Position { get; set; }
        public int StatValue { get; set; }
        public string DisplayName { get; set; }
        public PlayerProfileModel Profile { get; set; }
    }

    public class PlayerProfileModel
    {
        public string DisplayName { get; set; }
    }
}
