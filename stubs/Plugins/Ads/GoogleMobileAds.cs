// Stands in for the Google Mobile Ads plugin (GoogleMobileAds.Api): banner and interstitial ads and the
// ad request builder. There is no network: nothing is drawn, an interstitial counts as loaded once
// LoadAd was called with a unit id, until it is shown (an ad shows once), and each call is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                Debug.Log("GoogleMobileAds: test device " + deviceId);
                return this;
            }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("GoogleMobileAds: banner " + adUnitId + " at " + position);
        }

        public void LoadAd(AdRequest request) { Debug.Log("GoogleMobileAds: banner " + adUnitId + " load (no network)"); }
        public void Show() { Debug.Log("GoogleMobileAds: banner " + adUnitId + " show"); }
        public void Hide() { Debug.Log("GoogleMobileAds: banner " + adUnitId + " hide"); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            Debug.Log("GoogleMobileAds: interstitial " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            Debug.Log("GoogleMobileAds: interstitial " + adUnitId + " load (no network)");
        }

        public bool IsLoaded() { return loaded; }
        public void Show() { loaded = false; Debug.Log("GoogleMobileAds: interstitial " + adUnitId + " show"); }
        public void Destroy() { Debug.Log("GoogleMobileAds: interstitial " + adUnitId + " destroy"); }
    }
}
