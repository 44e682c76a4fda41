/*
 * Opens the confirm dialog of the Memory kind. Confirming it runs the statue story through
 * Button_Dialog.
 */
using UnityEngine;

public class Button_Memory : Button_PopupCloseAnimation {

 	public void ShowMemoryConfirmDialog()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
        SoundPlayManager.Instance.PlayCommonButton();
		PopupManager.CreatePopup("DialogPopup");
		string text = "俺達の思い出見る？///";
		DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.Memory, text, string.Empty, false);
	}

	//Common Buttons
 	public void Close()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		CloseAnimation();
	}

	private void CloseAnimation()
	{
		base.Close(false);
	}
}
