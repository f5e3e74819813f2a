// Plain stand-in for the Google Analytics plugin: its tracker logs each hit with the app's name and
// version as they stand when the hit is made.
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour
{
    public string appname, appversion;
    public GoogleAnalyticsTracker analytics;

    public CGoogleAnalytics() { analytics = new GoogleAnalyticsTracker(this); }
}

public class GoogleAnalyticsTracker
{
    readonly CGoogleAnalytics owner;

    public GoogleAnalyticsTracker(CGoogleAnalytics owner) { this.owner = owner; }

    public void TrackSession(bool start) { Log(start ? "session start" : "session end"); }
    public void TrackAppview(string screen) { Log("appview " + screen); }

    void Log(string hit) { Debug.Log("GA " + hit + " [" + owner.appname + " " + owner.appversion + "]"); }
}
