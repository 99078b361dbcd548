// Stand-in for the platform sign-in service behind the Unity engine's Social API: nobody is
// signed in anywhere; it answers every sign-in with the answer the host set (yes unless told
// otherwise) and records what it was asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback)
        {
            Social.asked.Add("Authenticate");
            authenticated = Social.signInAnswer;
            callback?.Invoke(authenticated);
        }
    }

    public static class Social
    {
        public static bool signInAnswer = true;
        public static readonly List<string> asked = new List<string>();
        public static LocalUser localUser { get; private set; } = new LocalUser();

        public static void SignOut()
        {
            asked.Add("SignOut");
            localUser.authenticated = false;
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            asked.Add("ReportScore " + board + " " + score);
            callback?.Invoke(localUser.authenticated);
        }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            asked.Add("ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(localUser.authenticated);
        }
        public static void ShowAchievementsUI() { asked.Add("ShowAchievementsUI"); }

        internal static void Reset()
        {
            signInAnswer = true;
            asked.Clear();
            localUser = new LocalUser();
        }
    }
}
