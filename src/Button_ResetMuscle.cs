/*
 * Opens the ResetMuscle confirm dialog. Confirming it shows an ad in Button_Dialog and enables an
 * invisible button, and tapping that button resets the muscles.
 */
using UnityEngine;

public class Button_ResetMuscle : MonoBehaviour {

    public void ShowResetMuscleDialog()
    {
        Debug.Log("[ShowResetMuscleDialog]");
        SoundPlayManager.Instance.PlaySeOpen();
        PopupManager.CreatePopup("DialogPopup");
        string text = "くっついた筋肉と位置をやりなおす\n「リセマラ」の呪文を唱えるチャンスだ。\nどうする？";
        DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.ResetMuscle, text, string.Empty, true);
    }

    public void OnClickInvisibleButton()
    {
        // The button is disabled before the reset, so only one tap goes through.
        RankUpManager.Instance.SetInvisibleButtonEnable(false);
        RankUpManager.Instance.ResetMuscle();
    }
}
