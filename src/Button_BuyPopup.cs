/*
 * Handles the buy popup's buttons. Buying and restoring each pass the transition gate, play the
 * button sound, turn on the popup's input-block object and then start the purchase or the restore.
 * Closing passes the gate and then calls the base popup close.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_BuyPopup : Button_PopupCloseAnimation
{
	public void BuyProtein ()
	{
		if ( CheckTransition () == false )
		{
			return;
		}

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<ViewBuyPopup>.Instance.SetActiveBuyProcessInputBlockObj();
		SingletonBehaviour<InAppPurchaseManager>.Instance.BuyProducts();
	}

	public void Restore ()
	{
		if ( CheckTransition () == false )
		{
			return;
		}

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<ViewBuyPopup>.Instance.SetActiveBuyProcessInputBlockObj();
		SingletonBehaviour<InAppPurchaseManager>.Instance.RestorePurchases();
	}

	public void Close ()
	{
		if ( CheckTransition () == false )
		{
			return;
		}
		CloseAnimation ();
	}

	private void CloseAnimation ()
	{
		// アニメーションと連動しているのでBase側ではなくこっちで処理
		base.Close ( false );
	}
}
