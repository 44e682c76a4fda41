// Stands in for the SocialConnector share plugin (SocialConnector, and SocialConnectorAndroid, its Android
// entry point): no share sheet is opened; each share is logged, and the Android entry point keeps the
// last text and image for reading.
using UnityEngine;

public static class SocialConnector
{
    public enum ServiceType { Twitter, Facebook, Line }

    public static void Share(string text)
    {
        Share(text, null, null);
    }

    public static void Share(string text, string url, string textureUrl)
    {
        Debug.Log("Share: " + text + " | url: " + url + " | image: " + textureUrl);
    }
}

public static class SocialConnectorAndroid
{
    public static string LastShareText { get; private set; }
    public static string LastShareImagePath { get; private set; }

    public static void Share(string text, string url, string imagePath)
    {
        LastShareText = text;
        LastShareImagePath = imagePath;
        Debug.Log("Share (Android): " + text + " | url: " + url + " | image: " + imagePath);
    }
}
