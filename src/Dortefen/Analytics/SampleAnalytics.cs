/*
 * Shows use of the analytics wrapper: a MainScreen screen view at Start and a tap event from
 * OnTapEvent, each also written to the console.
 */
using UnityEngine;

namespace Dortefen.Analytics
{
    public class SampleAnalytics : MonoBehaviour
    {
	    void Start()
	    {
            ViewScreen();
	    }

        // 画面表示
        public void ViewScreen()
        {
            // メインメニュー画面
            SimpleGoogleAnalytics.Instance.TrackScreenview("MainScreen");
            Debug.Log("TrackScreenview: View MainScreen");
        }

        // ボタンタップ
        public void OnTapEvent()
        {
            // Arguments run category, label, action, value; the label is left empty and the value
            // is 0.
            SimpleGoogleAnalytics.Instance.TrackEvent("TapEvent", string.Empty, "PressEventButton", 0);
            Debug.Log("TrackEvent: TapEvent");
        }
    }
}
