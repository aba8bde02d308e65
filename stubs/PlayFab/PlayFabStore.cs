// Stands in for the online service (PlayFab): the shared JSON file holding every account, and the
// common steps of a call (offline check, session check, read-change-write, callbacks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PlayFab
{
    internal static class PlayFabStore
    {
        private static readonly JsonSerializerOptions m_jsonOptions = new JsonSerializerOptions { WriteIndented = true };

        // PlayFabId of the logged-in account, or null.
        internal static string SessionPlayFabId { get; set; }

        internal sealed class Account
        {
            public string PlayFabId { get; set; }
            public string AndroidDeviceId { get; set; }
            public string AndroidDevice { get; set; }
            public string DisplayName { get; set; }
            public string Language { get; set; }
            public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Statistics { get; set; } = new Dictionary<string, int>();
        }

        // The file holds a JSON array of accounts, in creation order.
        internal static Account Find(List<Account> accounts, string playFabId)
        {
            return accounts.Find(a => a.PlayFabId == playFabId);
        }

        // Thrown inside a call to answer through the error callback.
        internal sealed class Failure : Exception
        {
            internal PlayFabErrorCode Code { get; }

            internal Failure(PlayFabErrorCode code, string message) : base(message)
            {
                Code = code;
            }
        }

        // Answers through the error callback (InvalidParams) unless condition holds.
        internal static void Require(bool condition, string message)
        {
            if (!condition)
            {
                throw new Failure(PlayFabErrorCode.InvalidParams, message);
            }
        }

        internal static string DataPath()
        {
            string path = Environment.GetEnvironmentVariable("PLAYFAB_DATA");
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify);
            return string.IsNullOrEmpty(path) ? Path.Combine(home, ".game-online", "playfab.json") : path;
        }

        // Runs one call. body gets all accounts and the session account (null when needsLogin is
        // false); the file is written back when writes is true, before the callback runs.
        internal static void Call<TResult>(string apiName, bool needsLogin, bool writes, Func<List<Account>, Account, TResult> body,
            Action<TResult> onSuccess, Action<PlayFabError> onError)
        {
            TResult result;
            try
            {
                if (Environment.GetEnvironmentVariable("PLAYFAB_OFFLINE") == "1")
                {
                    throw new Failure(PlayFabErrorCode.ConnectionError, "Cannot reach the online service (PLAYFAB_OFFLINE=1)");
                }
                if (needsLogin && SessionPlayFabId == null)
                {
                    throw new Failure(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
                }
                result = Run(needsLogin, writes, body);
            }
            catch (Failure failure)
            {
                int httpCode = failure.Code switch
                {
                    PlayFabErrorCode.ConnectionError => 0,
                    PlayFabErrorCode.NotAuthenticated => 401,
                    _ => 400
                };
                onError?.Invoke(new PlayFabError { ApiName = apiName, Error = failure.Code, ErrorMessage = failure.Message, HttpCode = httpCode });
                return;
            }
            onSuccess?.Invoke(result);
        }

        private static TResult Run<TResult>(bool needsLogin, bool writes, Func<List<Account>, Account, TResult> body)
        {
            string path = DataPath();
            List<Account> accounts = File.Exists(path) ? JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(path)) : new List<Account>();
            Account session = needsLogin ? Find(accounts, SessionPlayFabId) : null;
            if (needsLogin && session == null)
            {
                throw new Failure(PlayFabErrorCode.NotAuthenticated, "The logged-in account no longer exists");
            }
            TResult result = body(accounts, session);
            if (writes)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, JsonSerializer.Serialize(accounts, m_jsonOptions));
            }
            return result;
        }
    }
}
