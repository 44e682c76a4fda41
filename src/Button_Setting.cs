/*
 * Opens the settings popup and closes it through the inherited popup close animation, with both
 * actions gated by CheckTransition.
 */
using UnityEngine;

public class Button_Setting : Button_PopupCloseAnimation {

    public void ShowSetting() {
        if (!CheckTransition())
            return;
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeOpen();
        PopupManager.CreatePopup("SettingPopup", true);
    }

    public void Close() {
        if (!CheckTransition())
            return;
        CloseAnimation();
    }

    private void CloseAnimation() {
        // Closes with the base class animation, passing false.
        base.Close(false);
    }

}
