// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics (no Firebase here): each event is printed.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue) => Print(name, parameterName, parameterValue);

        public static void LogEvent(string name, string parameterName, int parameterValue) => Print(name, parameterName, parameterValue);

        public static void LogEvent(string name, string parameterName, long parameterValue) => Print(name, parameterName, parameterValue);

        public static void LogEvent(string name, string parameterName, double parameterValue) => Print(name, parameterName, parameterValue);

        static void Print(string name, string parameterName, object parameterValue)
        {
            Debug.Log("[firebase] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
