// Stands in for the Adtech Studio measurement plugin (AdtechStudioPlugin): there is no network, each call
// is logged.
using UnityEngine;

public static class AdtechStudioPlugin
{
    public static void initialize() { Debug.Log("AdtechStudio: initialize"); }
    public static void setObject(string key, string value) { Debug.Log("AdtechStudio: " + key + " = " + value); }
    public static void launchIfNeeded() { Debug.Log("AdtechStudio: launch"); }
}
