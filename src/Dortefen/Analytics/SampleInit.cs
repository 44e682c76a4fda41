/*
 * Turns off analytics requests outside Android and iOS players; Unity runs every Awake in a loaded
 * scene before any Start, so the flag is set before Start-time tracking.
 */
using UnityEngine;

namespace Dortefen.Analytics
{
    public class SampleInit : MonoBehaviour
    {
        void Awake()
        {
            if (Application.platform != RuntimePlatform.Android
                && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                SimpleGoogleAnalytics.Instance.CanRequest = false;
            }
        }
    }
}
