// Stand-in for the Google Analytics v4 Unity plugin's GoogleAnalyticsV4 component (no Google Analytics here):
// each hit is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("[ga] event " + eventCategory + " / " + eventAction + " / " + eventLabel + " = " + value);
    }

    public void LogScreen(string title)
    {
        Debug.Log("[ga] screen " + title);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping)
    {
        Debug.Log("[ga] transaction " + transID + " / " + affiliation + " revenue=" + revenue + " tax=" + tax + " shipping=" + shipping);
    }
}
