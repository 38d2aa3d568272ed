// Stand-in for the Google Analytics V4 plugin (GoogleAnalyticsV4) and the publisher's cross-promotion (MoreGameButton): both only log.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool publisherPage, string from)
    {
        Debug.Log("MoreGames: open " + (publisherPage ? "publisher page" : "more games") + " from " + from);
    }
}
