/*
 * Sends one screen view, named by screenName, when the object starts.
 */
using UnityEngine;

namespace Dortefen.Analytics
{
    public class AnalyticsTrackScreen : MonoBehaviour
    {
        public string screenName;
        void Start()
        {
            SimpleGoogleAnalytics.Instance.TrackScreenview(screenName);
        }
    }
}
