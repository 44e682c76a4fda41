/*
 * Runs when the Collection screen opens: the current field virtue amount and positions are saved
 * first and the footer ad is turned off. The post step only logs whether a Buddha was just made.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// "ToCollection"用フローロジック.
/// Collectionシーンへ移動するときのフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
using Casual.Advertisements;
public class FlowLogic_ToCollection : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#cc8888ff>FlowBaseLogic</color>.preProcess(): start.");

				// 現状の仏像の位置データを保存.
				SaveDataManager.Instance.SaveFieldVirtue (UserData.NowVirtueQuantityOnField);
				SaveDataManager.Instance.SaveFieldVirtuePositions (UserData.NowVirtuePositionsOnField);
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				Debug.Log ("<color=#cc8888ff>FlowBaseLogic</color>.preProcess(): end.");
				yield return null;
		}

		public override IEnumerator ExecutePostProcess ()
		{
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.");
				Debug.Log ("SculptureManager.isImmediatelyAfterBuddhaMade:" + SculptureManager.isImmediatelyAfterBuddhaMade);

				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.");
				yield return null;
		}
}
