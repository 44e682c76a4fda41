/*
 * Handles the result screen's buttons, each of which passes through CheckTransition and plays the
 * common button sound before acting.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;

public class Button_Result : Button_Base {

    public void AdMovie() {
        if (!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        // Opens the ad movie dialog as a popup, passing false as its second argument.
        PopupManager.CreatePopup("AdMovieDialog", false);

    }
    public void Ranking() {
        if (!CheckTransition()) return;

        // Ranking plays only the button sound here and does nothing else.
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
    }
    public void Share() {
        if (!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        // Screenshot capture and sharing are handed entirely to the SocialScreenShot singleton.
        SingletonBehaviour<SocialScreenShot>.Instance.ShareScreenShot();
    }
}
