/*
 * Handles the toggles and link buttons on the settings screen. The three toggles act only after
 * ViewSettings reports initFinished, so taps during setup are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;

public class Button_Settings : Button_Base {

    public void SetBgmVolume()
    {
        if (!CheckTransition()) return;

        // The BGM mute flag in CommonDataStorage is flipped first, then ViewSettings applies the
        // volume, then the selection sound plays.
        if (SingletonBehaviour<ViewSettings>.Instance.initFinished) {
            SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
            SingletonBehaviour<ViewSettings>.Instance.SetBgmVolume();
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
        }
    }

    public void SetSeVolume()
    {
        if (!CheckTransition()) return;
        
        // Same order as the BGM toggle, but for the sound effect mute flag.
        if (SingletonBehaviour<ViewSettings>.Instance.initFinished) {
            SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
            SingletonBehaviour<ViewSettings>.Instance.SetSeVolume();
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
        }
    }

    public void SetAlertMute()
    {
        if (!CheckTransition()) return;

        if (SingletonBehaviour<ViewSettings>.Instance.initFinished) {
            // Unlike the two volume toggles, no flag is flipped here; ViewSettings.SetAlertMute
            // handles the alert state itself.
            SingletonBehaviour<ViewSettings>.Instance.SetAlertMute();
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
        }
    }

    public void DalbeZoUrl()
    {
        if (!CheckTransition()) return;

        // Both link buttons check CheckTransition and then open an external page with
        // Application.OpenURL; neither plays a sound.
        Application.OpenURL("http://portal.example/r/");
    }

    public void SupportUrl()
    {
        if (!CheckTransition()) return;

        Application.OpenURL("http://portal.example/r/support");
    }
}
