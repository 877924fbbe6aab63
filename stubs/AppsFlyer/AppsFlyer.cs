// Stand-in for the AppsFlyer Unity plugin's AppsFlyer class (no AppsFlyer here): each call is printed, nothing is sent.
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("[appsflyer] setAppsFlyerKey");
    }

    public static void setIsDebug(bool shouldEnable)
    {
        Debug.Log("[appsflyer] setIsDebug " + shouldEnable);
    }

    public static void setAppID(string appleAppId)
    {
        Debug.Log("[appsflyer] setAppID " + appleAppId);
    }

    public static void init(string devKey, string callbackObject)
    {
        Debug.Log("[appsflyer] init (callbacks to " + callbackObject + ")");
    }
}
