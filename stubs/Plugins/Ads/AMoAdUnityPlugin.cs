// Stands in for the AMoAd ad plugin (AMoAdUnityPlugin): banner and interstitial calls with their option
// enums. There is no network: nothing is shown, and each call is logged.
using UnityEngine;

public static class AMoAdUnityPlugin
{
    public enum BannerSize { B320x50 }
    public enum HorizontalAlign { Center }
    public enum VerticalAlign { Bottom }
    public enum AdjustMode { Fixed }
    public enum RotateTransition { FlipFromLeft }
    public enum ClickTransition { Jump }
    public enum AndroidRotateTransition { None }
    public enum AndroidClickTransition { None }

    /// <summary>
    /// Only sid, size, alignment, image name and position reach the log here; the adjust mode and
    /// the four transition arguments are ignored, whereas the plugin uses them for the banner it
    /// registers.
    /// </summary>
    public static void Register(string sid, BannerSize bannerSize, HorizontalAlign hAlign, VerticalAlign vAlign,
        AdjustMode adjustMode, RotateTransition rotateTransition, ClickTransition clickTransition, string imageName,
        int x, int y, AndroidRotateTransition androidRotateTransition, AndroidClickTransition androidClickTransition)
    {
        Debug.Log("AMoAd: register " + sid + " " + bannerSize + " " + hAlign + "/" + vAlign + " image '" + imageName + "' at " + x + "," + y);
    }

    public static void Show(string sid) { Debug.Log("AMoAd: show " + sid); }
    public static void Hide(string sid) { Debug.Log("AMoAd: hide " + sid); }
    public static void RegisterInterstitialAd(string sid) { Debug.Log("AMoAd: register interstitial " + sid); }
    public static void SetInterstitialPanel(string sid, string imageName) { Debug.Log("AMoAd: interstitial panel " + sid + " " + imageName); }
    public static void ShowInterstitialAd(string sid) { Debug.Log("AMoAd: show interstitial " + sid); }
}
