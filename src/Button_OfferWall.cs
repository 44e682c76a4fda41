/*
 * Opens the offer-wall popup after the transition check, and closes it with the animated base
 * close.
 */
using UnityEngine;

public class Button_OfferWall : Button_PopupCloseAnimation {

	public void ShowOfferWall()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		SoundPlayManager.Instance.PlayCommonButton();
		PopupManager.CreatePopup("OfferWallPopup");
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
