/*
 * Shows the coins granted for watching an ad video, then closes itself after closeTime seconds.
 * Closing, whether by the timer or the button, re-enables the footer ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ViewAdMovieReward : SingletonBehaviour<ViewAdMovieReward>
{
	public GameObject parentObj;	//! 親のオブジェクト
	public Text getCoinText;
	public Button_PopupCloseAnimation buttonClose;
	public float closeTime = 2f;

	void Awake()
	{
		buttonClose.callBack += () => {
			Casual.Advertisements.AdManager.Instance.EnableAd (Casual.Advertisements.AdManager.AdType.Footer);
		};
	}

	//! 購入したコインのポップアップの初期化
	public void Init(int getCoin)
	{
		getCoinText.text = getCoin.ToString();
		// Each call starts its own timer, which closes the popup after closeTime, 2 seconds by
		// default.
		StartCoroutine (AutoClose ());
	}

	//! ポップアップ自動終了
	IEnumerator AutoClose()
	{
		yield return new WaitForSeconds (closeTime);
		buttonClose.Close ();
	}
}
