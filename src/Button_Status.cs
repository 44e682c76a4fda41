/*
 * Opens the status popup with the common button sound and closes it through the inherited popup
 * animation, with both actions gated by CheckTransition.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_Status : Button_PopupCloseAnimation {

    public void ShowStatus() {

        if (!CheckTransition())
            return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("StatusPopup", true);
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
