/*
 * After the transition gate, plays the button sound, removes the AdMovieDialog popup and disables
 * the footer ad.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual.Advertisements;

/// <summary>
/// 広告動画表示ボタンスクリプト.
/// </summary>
public class Button_AdMovie : Button_Base
{
	//-------------------- メソッド --------------------
	
	/// <summary>
	/// 動画を取得という画面を閉じて、広告を削除する.
	/// </summary>
	public void AdMovie()
	{
		if ( CheckTransition () == false )
		{
			return;
		}
		
		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		
		// ポップアップをクリア
		PopupManager.ClearPopup ( "AdMovieDialog" );

		// 広告を消す
		AdManager.Instance.DisableAd ( AdManager.AdType.Footer );
	}
}
