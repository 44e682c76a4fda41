/*
 * Opens the oracle popup after the transition check, and closes it with the animated base close.
 */
using UnityEngine;

public class Button_Oracle : Button_PopupCloseAnimation {

	public void ShowOracle()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		SoundPlayManager.Instance.PlayCommonButton();
		PopupManager.CreatePopup("OraclePopup");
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
