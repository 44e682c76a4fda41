/*
 * Acts as the gate that every button action calls first. It returns false while PageFlowManager
 * reports a page flow running. Otherwise it sets that flag and asks PageFlowManager to release it
 * after the given time (default 0 seconds), so a second tap before the release is ignored.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>
/// ボタンベースクラス.
/// </summary>
public class Button_Base : MonoBehaviour
{
	//-------------------- 変数 --------------------
	public const float TransitionStateReleaceTime = 0f;			// 画面遷移禁止時間
	
	//-------------------- メソッド --------------------
	
	/// <summary>
	/// 画面遷移ができるか調べる.
	/// </summary>
	/// <returns>調べたときのページステートの状態.</returns>
	/// <param name="transitionStateReleaceTime">Transition state releace time.</param>
	public bool CheckTransition( float transitionStateReleaceTime = TransitionStateReleaceTime )
	{
		// 画面遷移ができなくなっている場合は処理しない
		if ( PageFlowManager.Instance.IsPageFlowExecute == true )
		{
			return false;
		}
		
		// 画面遷移できなくする
		PageFlowManager.Instance.IsPageFlowExecute = true;
		PageFlowManager.Instance.TransitionReleace( transitionStateReleaceTime );
		
		return true;
	}
}
