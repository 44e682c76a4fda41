/*
 * Handles the top screen's buttons. Each popup button passes CheckTransition and plays the common
 * sound before opening its popup; the debug console button works only in debug builds.
 */
using UnityEngine;
using Casual.Advertisements;

public class Button_Top : Button_Base {
    /// <summary>
    /// Object that CharacterSelect deactivates once the character select popup has been created.
    /// </summary>
    public GameObject disabledBaseObj;

    public void CharacterSelect()
    {
        if (!CheckTransition()) return;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        PopupManager.CreatePopup("CharacterSelect", true);

        disabledBaseObj.SetActive(false);
    }

    public void Settings()
    {
        if (!CheckTransition()) return;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // The footer ad is disabled before the settings popup opens; this class does not turn it
        // back on.
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        PopupManager.CreatePopup("Settings", true);
    }

    public void CoinGet()
    {
        if (!CheckTransition()) return;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // The same footer ad handling as Settings, applied before the free gift popup.
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        PopupManager.CreatePopup("FreeGift", true);
    }

    public void ShowDebugConsoleWindow()
    {
        // Release builds return here, so the debug console can't be opened from them.
        if (!Debug.isDebugBuild) return;
        SingletonBehaviour<DebugManager>.Instance.debugConsole.Show();
    }
}
