/*
 * Opens the BuyPopup with the open sound once the transition gate allows it.
 */
using UnityEngine;

public class Button_BuyItem : Button_Base
{
	public void ShowBuyPopup ()
	{
		if ( CheckTransition () == false )
		{
			return;
		}

		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeOpen();

		PopupManager.CreatePopup ( "BuyPopup", true );
	}
}
