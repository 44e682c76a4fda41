/*
 * Wraps the inherited analytics object behind a scene-wide instance whose methods each forward one
 * call unless requests have been turned off. The flag starts true and can only be written, through
 * CanRequest, which SampleInit clears on non-phone platforms; once it is false, every forwarding
 * method returns without doing anything.
 */
using UnityEngine;

namespace Dortefen.Analytics
{
    public class SimpleGoogleAnalytics : CGoogleAnalytics
    {
        private static SimpleGoogleAnalytics instance;
        // google analytics profile id
        public string iOSProfileId;
        public string androidProfileId;
        bool canRequest = true;

        //---------- 公開プロパティ ----------
        public static SimpleGoogleAnalytics Instance
        {
            get
            {
                // The first access searches the scene and caches the result; if no instance
                // exists, FindObjectOfType returns null, so the search runs again on the next
                // access.
                if (instance == null)
                {
                    instance =
                       (SimpleGoogleAnalytics)FindObjectOfType(typeof(SimpleGoogleAnalytics));
                }
                return instance;
            }
        }

        public bool CanRequest
        {
            set
            {
                canRequest = value;
            }
        }

        /// <summary>
        /// Sets the base class's app name, version and profile id before any other script's Start
        /// can use the wrapper.
        /// </summary>
        void Awake()
        {
            appname = "大胸筋RPG";
            appversion = "1.0.2";
#if UNITY_IOS
            profileId = iOSProfileId;
#else
            profileId = androidProfileId;
#endif
        }

        // ユーザID
        public void SetCustomerId(string _customerId)
        {
            if(!canRequest) return;

            analytics.SetCustomerId(_customerId);
        }

        // バージョン
        public void SetVersion(string _version)
        {
            if (!canRequest) return;

            analytics.SetVersion(_version);
        }

        // イベント
        public void TrackEvent(string _category, string _label, string _action, int _value)
        {
            if (!canRequest) return;

            analytics.TrackEvent(_category, _label, _action, _value);
        }

        // セッション開始（true） or セッション終了（false）
        public void TrackSession(bool _start)
        {
            if (!canRequest) return;

            analytics.TrackSession(_start);
        }

        // アプリ内の特定の場所
        public void TrackAppview(string _contentDescription)
        {
            if (!canRequest) return;

            analytics.TrackAppview(_contentDescription);
        }

        // 画面 = _contentDescription
        public void TrackScreenview(string _contentDescription)
        {
            if (!canRequest) return;

            analytics.TrackScreenview(_contentDescription);
        }

        // タイミング
        public void TrackTiming(string _category, string _userTimingVarName, string _timingLabel, int _timeInMS)
        {
            if (!canRequest) return;

            analytics.TrackTiming(_category, _userTimingVarName, _timingLabel, _timeInMS);
        }
    }
}
