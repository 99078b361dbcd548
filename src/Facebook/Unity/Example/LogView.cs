namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    /// <summary>
    /// The example's log, newest line first.
    /// </summary>
    internal static class LogView
    {
        public static readonly List<string> Events = new List<string>();

        public static void AddLog(string log)
        {
            Events.Insert(0, log);
        }
    }
}
