// Stand-in for the Facebook SDK for Unity (Facebook.Unity), an outside sign-in and analytics
// service: nothing reaches Facebook. Each call answers its callback at once with a result built
// from its arguments and the app id, and logged app events are recorded.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        string AccessToken { get; }
    }

    class Result : IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public string Url { get; set; }
        public string AccessToken { get; set; }
        public override string ToString() { return RawResult; }
    }

    public static class Constants
    {
        public static bool IsMobile { get { return Application.isMobilePlatform; } }
    }

    public static class FB
    {
        public static string AppId = "";
        public static readonly List<string> LoggedEvents = new List<string>();

        /// <summary>
        /// Only appends the event, its value and its parameters to LoggedEvents as one text line;
        /// the real SDK sends app events to Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = logEvent;
            if (valueToSum.HasValue) line += " " + valueToSum.Value;
            if (parameters != null) foreach (KeyValuePair<string, object> p in parameters) line += " " + p.Key + "=" + p.Value;
            LoggedEvents.Add(line);
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            string url = "fb" + AppId + "://";
            callback(new Result { Url = url, RawResult = "{\"url\":\"" + url + "\"}" });
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                // An empty AppId is the only failure here; the real SDK asks Facebook's servers
                // for a fresh token.
                if (string.IsNullOrEmpty(AppId))
                {
                    callback?.Invoke(new Result { Error = "No app id", RawResult = "{\"error\":\"No app id\"}" });
                    return;
                }
                string token = "token-" + AppId;
                callback?.Invoke(new Result { AccessToken = token, RawResult = "{\"access_token\":\"" + token + "\"}" });
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                string url = "fb" + AppId + "://deferred";
                callback?.Invoke(new Result { Url = url, RawResult = "{\"target_url\":\"" + url + "\"}" });
            }
        }
    }
}
