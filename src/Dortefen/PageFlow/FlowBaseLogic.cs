/*
 * Default transition logic. The pre and post phases only log. The intermediate phase records the
 * current screen as the previous one and makes sure an instance of the next screen exists under
 * the UI screen parent. It never sets a wait flag, so the manager moves past each phase as soon as
 * that phase reaches its single yield.
 */
using UnityEngine;
using System.Collections;


namespace Dortefen.PageFlow
{
	/// <summary>
	/// 抽象クラスを継承したサンプルを作成
	/// 現在の画面から別の画面へのページ遷移は、この抽象クラスを継承した
	/// 継承クラスの内容に基づいて共通処理を行う。
	/// </summary>
	public class FlowBaseLogic : AbstractFlowLogic
	{
		/// <summary>
		/// 前処理：前の画面を終了させる時の処理
		/// </summary>
		/// <remarks>
		/// 前画面からのデータの取得、終了処理などを行う。
		/// </remarks>
		public override IEnumerator ExecutePreProcess()
		{
			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): start.");
            // 前の画面を終了させる時の処理を実行

			// 継承クラスにて各画面独自の処理を実装します。


			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): end.");

			// Because nothing comes before this yield but logging, the manager's StartCoroutine
			// call returns here within the same frame.
			yield return null;
		}




		/// <summary>
		/// 中間処理：次の画面に遷移する時の処理
		/// </summary>
		/// <remarks>
		/// オブジェクトの生成、データのやり取りなどを行う。
		/// </remarks>
		public override IEnumerator ExecuteIntermediateProcess()
		{
			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.intermediateProcess(): start.");

            // 次の画面に遷移する時の処理を実行
			// 今の画面を前の画面として記録し、次の画面 UI_<NextScreenId> を UIScreenParent の下に生成する
			PageFlowDataStorage data = PageFlowDataStorage.Instance;
			Transform parent = GameObjectManager.GetUiScreenParentObj().transform;
			// The order matters: the old id must be copied before it is overwritten.
			// PageFlowManager later destroys or keeps the screen named by previousScreenId.
			data.previousScreenId = data.screenId;
			// For example, with screenId "UI_Title" and NextScreenId "Home", this yields
			// previousScreenId "UI_Title" and screenId "UI_Home".
			data.screenId = PageFlowConst.UIPrefabNamePrefixScreenUI + NextScreenId;
			// 同じ画面へ遷移する時は、前の画面を別名にして削除対象と区別する
			if (data.previousScreenId == data.screenId)
			{
				// When flowing from "UI_Home" to "UI_Home", the previous id becomes
				// "UI_Home(Old)". The manager's destroy step then targets only the old instance.
				data.previousScreenId += "(Old)";
				// After the existing instance is renamed, the Find below no longer matches, so a
				// fresh instance is created. A screen kept earlier under ScreenDontDestroy is
				// still matched and reused instead of being loaded again.
				parent.Find(data.screenId).name = data.previousScreenId;
			}
			// 残してある画面へ戻る時は、その画面を使う
			if (parent.Find(data.screenId) == null) InstantiateManager.Instantiate(parent.gameObject, (GameObject)Resources.Load(PageFlowConst.UIResourcePathScreenUI + data.screenId));

			// 継承クラスにて各画面独自の処理を実装します。


			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.intermediateProcess(): end.");

			// 別フレームに処理を回す
			yield return null;
		}




		/// <summary>
		/// 後処理：次の画面に遷移した後の処理
		/// </summary>
		/// <remarks>
		/// 指定したオブジェクトを親の子階層に持たせる、データのやり取りなどを行う。
		/// </remarks>
		public override IEnumerator ExecutePostProcess()
		{
			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): start.");

			// 1秒を待つ、エフェクトをだす、シーンを終了するか等を行える

            // 次の画面に遷移した後の処理を実行

			// 継承クラスでの次画面指定は不要、次画面の遷移処理はCommonPageに行わせる


			Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): end.");

			yield return null;
		}
	}
}
