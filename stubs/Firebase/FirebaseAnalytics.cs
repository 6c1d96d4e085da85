// Stands in for Firebase Analytics for Unity (Firebase.Analytics.FirebaseAnalytics.LogEvent):
// each logged event prints one line instead of being sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Host.Say("[analytics] " + name);
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Host.Say("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
