/*
 * Prefixes each message with its tag in brackets and writes it to Unity's log as info or warning.
 */
using UnityEngine;

namespace Dalmevan.Sauce
{
    public static class DalmevanLog
    {
        public static void Log(string tag, string message)
        {
            Debug.Log("[" + tag + "] " + message);
        }

        public static void LogW(string tag, string message)
        {
            Debug.LogWarning("[" + tag + "] " + message);
        }
    }
}
