using System;
using UnityEngine;
using GoogleMobileAds.Api;
using NendUnityPlugin.AD;

namespace Casual.Advertisements
{
    public class AdManager : MonoBehaviour
    {
        // Typedefines
        public enum AdMode
        {
            None = 0,
            Dummy,
            Test,
            Normal
        }

        private enum AdPattern
        {
            Nend = 0,
            AdMob,
            AmoAd
        }

        public enum AdType
        {
            Header = 0,
            Footer,
            Interstitial,
        }

        // Const variables
        public const int INTERSTITIAL_INTERVAL_COUNT = 5;
        private const string AMOAD_TEST_ID = "YOUR_AMOAD_TEST_SID";
        public int InterstitialIntervalNow { get { return interstitialIntervalNow; } set { interstitialIntervalNow = value; } }
        public bool CanRequest { get { return canRequest; } set { canRequest = value; } }

        // Instance
        private static AdManager instance;
        private static int interstitialIntervalNow;

        // Variables
        public bool automaticInit = true;
        [Header("AdMob Settings")]
        [SerializeField] public AdMobAdInfo adMobBannerFooter;
        [SerializeField] public AdMobAdInfo adMobInterstitial;
        [Serializable] public class AdMobAdInfo
        {
            [SerializeField] internal string androidAdUnitId;
            [SerializeField] internal string iOSAdUnitId;
        }
        public string[] adMobTestDeviceIds;
        private BannerView adMobBannerFooterBannerView;
        private InterstitialAd adMobInterstitialAd;

        [Header("AmoAd Settings")]
        [SerializeField] public AmoAdInfo amoAdBannerFooter;
        [SerializeField] public AmoAdInfo amoAdInterstitial;
        [Serializable] public class AmoAdInfo
        {
            [SerializeField] internal string androidSID;
            [SerializeField] internal string iOSSID;
        }
        private static string PANEL_IMAGE_NAME = "amoad_panel";

        [Header("Dummy Ad Settings")]
        [SerializeField] public GameObject dummyAdHeader;
        public GameObject dummyAdFooter;
        public GameObject dummyAdInterstitial;

        [SerializeField] public NendAd nendAdBanner;
        [SerializeField] public GameObject nendDummyAdBanner;

        public AdMode adVisibleMode = AdMode.Normal;
        private bool canRequest = true;
        private AdPattern useAdPattern;

        // プロパティ
        public static AdManager Instance
        {
            get
            {
                // インスタンスを探す
                if (instance == null)
                {
                    instance = (AdManager)FindObjectOfType(typeof(AdManager));
                }
                return instance;
            }
        }
        public static bool isBannerAdShowing = false;   // バナー広告が表示中かどうか

        //-------------------------------------------------------------
        // public methods
        //-------------------------------------------------------------
        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            if (automaticInit)
            {
                Init();
            }
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            if (canRequest == false) return;

            // ダミー広告初期化
            SetActiveDummyAd(AdType.Header, false);
            SetActiveDummyAd(AdType.Footer, false);
            SetActiveDummyAd(AdType.Interstitial, false);
            isBannerAdShowing = false;
            interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;

            // 使用する広告を設定する
            useAdPattern = AdPattern.AdMob;
            if (DebugManager.Instance.selectedAdMobAd != DebugManager.AdType.None)
            {
                useAdPattern = AdPattern.AdMob;
            }
            if (DebugManager.Instance.selectedAmoAd != DebugManager.AdType.None)
            {
                useAdPattern = AdPattern.AmoAd;
            }

            // 初期化
            switch (useAdPattern)
            {
                // Admob
                case(AdPattern.AdMob):
                    if (DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.TestID ||
                        DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.ProductID)
                    {
                        LoadAdMobRequestInterstitial();         // インタースティシャル読み込み
                        LoadAdMobRequestBannerFooter();         // バナー読み込み
                    }
                    break;
                // AmoAd
                case (AdPattern.AmoAd):
                    if (DebugManager.Instance.selectedAmoAd == DebugManager.AdType.TestID ||
                        DebugManager.Instance.selectedAmoAd == DebugManager.AdType.ProductID)
                    {
                        // テスト広告チェック
                        if (DebugManager.Instance.selectedAmoAd == DebugManager.AdType.TestID)
                        {
                            amoAdBannerFooter.androidSID = AMOAD_TEST_ID;
                            amoAdBannerFooter.iOSSID  = AMOAD_TEST_ID;
                            amoAdInterstitial.androidSID = AMOAD_TEST_ID;
                            amoAdInterstitial.iOSSID = AMOAD_TEST_ID;
                        }
                        AmoAdBannerInit();                     // AmoAd初期化
                        AmoAdInterstitialInit();
                    }
                    break;
            }
        }

        /// <summary>
        /// 広告を表示するよう設定する
        /// </summary>
        /// <param name="adType"></param>
        public void EnableAd(AdType adType)
        {
            if (canRequest == false) return;

            if (adVisibleMode == AdMode.Dummy)
            {
                if (adType == AdType.Interstitial)
                {
                    if (IsShowInterstitialInterval())
                    {
                        interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                        SetActiveDummyAd(adType, true);
                    }
                    InterstitialIntervalDecrement();
                }
                else
                {
                    SetActiveDummyAd(adType, true);
                    isBannerAdShowing = true;
                }
            }
            else
            {
                switch (useAdPattern)
                {
                    // AdMob
                    case(AdPattern.AdMob):
                        switch (adType)
                        {
                            case (AdType.Footer):
                                isBannerAdShowing = true;
                                if (DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.TestID ||
                                    DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.ProductID)
                                {
                                    adMobBannerFooterBannerView?.Show();
                                }
                                break;
                            case (AdType.Interstitial):    // インタースティシャル広告表示スタート
                                Debug.Log("interstitialIntervalNow" + interstitialIntervalNow);
                                if (IsShowInterstitialInterval())
                                {
                                    interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                                    if (DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.TestID ||
                                        DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.ProductID)
                                    {
                                        if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
                                        {
                                            adMobInterstitialAd.Show();
                                        }
                                        else
                                        {
                                            LoadAdMobRequestInterstitial();
                                        }
                                    }
                                    else
                                    {
                                        SetActiveDummyAd(adType, true);
                                    }
                                }
                                else
                                {
                                    // 何を元に表示するか判断する
                                    if (DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.TestID ||
                                        DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.ProductID)
                                    {
                                        if (adMobInterstitialAd != null)
                                        {
                                            if (!adMobInterstitialAd.IsLoaded())
                                            {
                                                LoadAdMobRequestInterstitial();
                                            }
                                        }
                                    }
                                }
                                InterstitialIntervalDecrement();
                                break;
                        }
                        break;
                    // AmoAd
                    case(AdPattern.AmoAd):
                        switch (adType)
                        {
                            case (AdType.Footer):
                                isBannerAdShowing = true;
                                if (DebugManager.Instance.selectedAmoAd == DebugManager.AdType.TestID ||
                                    DebugManager.Instance.selectedAmoAd == DebugManager.AdType.ProductID)
                                {
                                    ShowAmoAdBanner();
                                }
                                break;
                            case(AdType.Interstitial):
                                if (IsShowInterstitialInterval())
                                {
                                    interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                                    if (DebugManager.Instance.selectedAmoAd == DebugManager.AdType.TestID ||
                                        DebugManager.Instance.selectedAmoAd == DebugManager.AdType.ProductID)
                                    {
                                        ShowAmoAdInterstitial();
                                    }
                                    else
                                    {
                                        SetActiveDummyAd(adType, true);
                                    }
                                }
                                InterstitialIntervalDecrement();
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 広告を表示する
        /// </summary>
        public void ForciblyShowInterstitial()
        {
            if (adVisibleMode == AdMode.Dummy)
            {
                SetActiveDummyAd(AdType.Interstitial, true);
            }
            else if (adVisibleMode == AdMode.Test || adVisibleMode == AdMode.Normal)
            {
                switch (useAdPattern)
                {
                    // AdMob
                    case(AdPattern.AdMob):
                        if (adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded())
                        {
                            adMobInterstitialAd.Show();
                        }
                        else
                        {
                            LoadAdMobRequestInterstitial();
                        }
                        break;
                    // AmoAd
                    case(AdPattern.AmoAd):
                        ShowAmoAdInterstitial();
                        break;
                }
            }
        }

        /// <summary>
        /// 広告を非表示にする
        /// </summary>
        /// <param name="adType"></param>
        public void DisableAd(AdType adType)
        {
            if (canRequest == false) return;

            if (adVisibleMode == AdMode.Dummy)
            {
                SetActiveDummyAd(adType, false);
                if (adType != AdType.Interstitial) isBannerAdShowing = false;
            }
            else
            {
                // バナーはフッターのみ
                if (adType != AdType.Footer) return;
                isBannerAdShowing = false;
                switch (useAdPattern)
                {
                    // AdMob
                    case(AdPattern.AdMob):
                        if (DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.TestID ||
                            DebugManager.Instance.selectedAdMobAd == DebugManager.AdType.ProductID)
                        {
                            adMobBannerFooterBannerView?.Hide();
                        }
                        break;
                    // AmoAd
                    case(AdPattern.AmoAd):
                        if (DebugManager.Instance.selectedAmoAd == DebugManager.AdType.TestID ||
                            DebugManager.Instance.selectedAmoAd == DebugManager.AdType.ProductID)
                        {
                            HideAmoAdBanner();
                        }
                        break;
                }
            }
        }

        //-------------------------------------------------------------
        // private methods
        //-------------------------------------------------------------
        /// <summary>
        /// バナー読み込み
        /// </summary>
        private void LoadAdMobRequestBannerHeader()
        {

        }
        /// <summary>
        /// バナー読み込み
        /// </summary>
        private void LoadAdMobRequestBannerFooter()
        {
            adMobBannerFooterBannerView = CreateAdMobRequestBanner(adMobBannerFooter, AdPosition.Bottom);
        }
        /// <summary>
        /// アドモブバナーリクエストの生成
        /// </summary>
        /// <param name="adInfo"></param>
        /// <param name="adPosition"></param>
        /// <returns></returns>
        private BannerView CreateAdMobRequestBanner(AdMobAdInfo adInfo, AdPosition adPosition)
        {
#if UNITY_ANDROID
            var adUnitId = adInfo.androidAdUnitId;
#elif UNITY_IOS
            var adUnitId = adInfo.iOSAdUnitId;
#endif

            if (string.IsNullOrEmpty(adUnitId)) return null;

            var bannerView = new BannerView(adUnitId, AdSize.Banner, adPosition);

            AdRequest request;
            // Admobのテスト広告を使用する場合
            if (adVisibleMode == AdMode.Test)
            {
                var builder = new AdRequest.Builder();
                builder.AddTestDevice("SIMULATOR");
                foreach (var deviceId in adMobTestDeviceIds)
                {
                    builder.AddTestDevice(deviceId);
                }
                request = builder.Build();
            }
            else
            {
                var builder = new AdRequest.Builder();
                request = builder.Build();
            }

            bannerView.LoadAd(request);
            bannerView.Hide();
            return bannerView;
        }
        /// <summary>
        /// インタースティシャルインターバルの減算
        /// </summary>
        public void InterstitialIntervalDecrement()
        {
            interstitialIntervalNow--;
            Debug.Log("InterstitialIntervalDecrement:" + interstitialIntervalNow);
            if(interstitialIntervalNow <= 0)
            {
                interstitialIntervalNow = 0;
            }
        }
        /// <summary>
        /// インタースティシャルリクエストの読み込み
        /// </summary>
        private void LoadAdMobRequestInterstitial()
        {
            if (canRequest == false) return;

            if (adVisibleMode == AdMode.Dummy) return;

            AdMobInitInterstitial();
        }
        /// <summary>
        /// 表示スパンの設定
        /// </summary>
        /// <returns></returns>
        private bool IsShowInterstitialInterval()
        {
            return interstitialIntervalNow <= 0;
        }
        /// <summary>
        /// ダミー広告のセットアクティブ
        /// </summary>
        /// <param name="adType"></param>
        /// <param name="val"></param>
        private void SetActiveDummyAd(AdType adType, bool val)
        {
            switch(adType)
            {
                case (AdType.Header):
                    if (dummyAdHeader != null) dummyAdHeader.SetActive(val);
                    break;
                case (AdType.Footer):
                    if (dummyAdFooter != null) dummyAdFooter.SetActive(val);
                    break;
                case (AdType.Interstitial):
                    if(dummyAdInterstitial != null)
                    {
                        if (val)
                        {
                            interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                            dummyAdInterstitial.SetActive(val);
                        }
                        else
                        {
                            dummyAdInterstitial.SetActive(val);
                        }
                    }
                    break;
            }
        }

#region インタースティシャル
        /// <summary>
        /// インタースティシャルの初期化
        /// </summary>
        private void AdMobInitInterstitial()
        {
#if UNITY_ANDROID 
            string adUnitId = adMobInterstitial.androidAdUnitId;
#elif UNITY_IOS
            string adUnitId = adMobInterstitial.iOSAdUnitId;
#endif
           if(adMobInterstitialAd != null)
            {
                adMobInterstitialAd.Destroy();
            }
            // 新しいインタースティシャルを作成する
            var interstitial = new InterstitialAd(adUnitId);
            // インタースティシャル広告 ここから
            AdRequest request;
            // Admobのテスト広告を使用する場合
            if (adVisibleMode == AdMode.Test)
            {
                var builder = new AdRequest.Builder();
                builder.AddTestDevice("SIMULATOR");
                foreach (var deviceId in adMobTestDeviceIds)
                {
                    builder.AddTestDevice(deviceId);
                }
                request = builder.Build();
            }
            else
            {
                var builder = new AdRequest.Builder();
                request = builder.Build();
            }
            // 広告を読み込む
            interstitial.LoadAd(request);
            adMobInterstitialAd = interstitial;
            // インタースティシャル広告 ここまで
        }
#endregion

#region AmoAd
        /// <summary>
        /// AmoAd初期化（バナー）
        /// </summary>
        private void AmoAdBannerInit()
        {
#if UNITY_ANDROID
            string sid = string.Empty;
            sid = amoAdBannerFooter.androidSID;
#elif UNITY_IOS
            string sid = string.Empty;
            sid = amoAdBannerFooter.iOSSID;
#endif
            // バナー登録
            AMoAdUnityPlugin.Register(sid, 
                AMoAdUnityPlugin.BannerSize.B320x50, 
                AMoAdUnityPlugin.HorizontalAlign.Center, 
                AMoAdUnityPlugin.VerticalAlign.Bottom,
                AMoAdUnityPlugin.AdjustMode.Fixed, 
                AMoAdUnityPlugin.RotateTransition.FlipFromLeft, 
                AMoAdUnityPlugin.ClickTransition.Jump,
                string.Empty, 
                0, 
                0, 
                AMoAdUnityPlugin.AndroidRotateTransition.None, 
                AMoAdUnityPlugin.AndroidClickTransition.None);
        }

        /// <summary>
        /// AmoAd初期化（インタースティシャル）
        /// </summary>
        private void AmoAdInterstitialInit()
        {
#if UNITY_ANDROID
            string sid = string.Empty;
            sid = amoAdInterstitial.androidSID;
#elif UNITY_IOS
            string sid = string.Empty;
            sid = amoAdInterstitial.iOSSID;
#endif
            AMoAdUnityPlugin.RegisterInterstitialAd(sid);
            AMoAdUnityPlugin.SetInterstitialPanel(sid, PANEL_IMAGE_NAME);
        }

        /// <summary>
        /// バナー表示
        /// </summary>
        public void ShowAmoAdBanner()
        {
#if UNITY_ANDROID
            string sid = string.Empty;
            sid = amoAdBannerFooter.androidSID;
#elif UNITY_IOS
            string sid = string.Empty;
            sid = amoAdBannerFooter.iOSSID;
#endif
            AMoAdUnityPlugin.Show(sid);
        }
        /// <summary>
        /// バナー非表示
        /// </summary>
        public void HideAmoAdBanner()
        {
#if UNITY_ANDROID
            string sid = string.Empty;
            sid = amoAdBannerFooter.androidSID;
#elif UNITY_IOS
            string sid = string.Empty;
            sid = amoAdBannerFooter.iOSSID;
#endif
            AMoAdUnityPlugin.Hide(sid);
        }

        /// <summary>
        /// インタースティシャル広告表示
        /// </summary>
        public void ShowAmoAdInterstitial()
        {
#if UNITY_ANDROID
            string sid = string.Empty;
            sid = amoAdInterstitial.androidSID;
#elif UNITY_IOS
            string sid = string.Empty;
            sid = amoAdInterstitial.iOSSID;
#endif
            AMoAdUnityPlugin.ShowInterstitialAd(sid);
        }
            #endregion
        }
}
