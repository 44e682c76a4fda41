/*
 * Adds a callBack handler in Awake that re-enables the footer ad after the close tween finishes.
 */
using UnityEngine;
using Casual.Advertisements;

public class Button_PopupCloseSettings : Button_PopupCloseAnimation {

    void Awake()
    {
        callBack += () => 
        {
            AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        };
    }
}
