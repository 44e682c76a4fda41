// Stands in for CGoogleAnalytics, the Google Analytics component that SimpleGoogleAnalytics extends: its
// settings fields and its `analytics` tracker. There is no network: each tracker call is logged and kept
// in the tracker's Calls list.
using System.Collections.Generic;
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour
{
    public string appname;
    public string appversion;
    public string profileId;

    // Made with the component, so scripts may track from their own Awake or Start.
    public GoogleAnalyticsHelper analytics = new GoogleAnalyticsHelper();
}

public class GoogleAnalyticsHelper
{
    public List<string> Calls { get; } = new List<string>();

    public void SetCustomerId(string customerId) { Track("SetCustomerId(" + customerId + ")"); }
    public void SetVersion(string version) { Track("SetVersion(" + version + ")"); }
    public void TrackEvent(string category, string label, string action, int value) { Track("TrackEvent(" + category + ", " + label + ", " + action + ", " + value + ")"); }
    public void TrackSession(bool start) { Track("TrackSession(" + start + ")"); }
    public void TrackAppview(string contentDescription) { Track("TrackAppview(" + contentDescription + ")"); }
    public void TrackScreenview(string contentDescription) { Track("TrackScreenview(" + contentDescription + ")"); }
    public void TrackTiming(string category, string variable, string label, int timeInMs) { Track("TrackTiming(" + category + ", " + variable + ", " + label + ", " + timeInMs + ")"); }

    void Track(string call)
    {
        Calls.Add(call);
        Debug.Log("Analytics: " + call);
    }
}
