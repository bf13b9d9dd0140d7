// Stand-in for the analytics service's component: prints each hit instead of sending it.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("analytics screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("analytics event " + eventCategory + " / " + eventAction + " / " + eventLabel + " " + value);
    }
}
