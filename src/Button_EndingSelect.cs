/*
 * Opens the confirm dialog for choosing an ending. It stores the chosen ID in
 * EndingSelectManager.nowSelectingEndingID, which Button_Dialog.ChangeScreen later reads.
 */
using UnityEngine;

public class Button_EndingSelect : Button_PopupCloseAnimation {

 	public void ShowEndingSelectDialog(int id)
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		EndingSelectManager.nowSelectingEndingID = id;
		SoundPlayManager.Instance.PlayCommonButton();
		PopupManager.CreatePopup("DialogPopup");
		string titleText = string.Empty;
			// The id must be a valid index into CommonConst.EndingTitleTexts.
			titleText = CommonConst.EndingTitleTexts[EndingSelectManager.nowSelectingEndingID];
		string text = "この選択肢でいいんだな？";
		DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.SelectEnding, text, titleText, false);
	}
}
