/*
 * Base class for page transition logic. A subclass supplies three coroutine phases, and this class
 * carries the settings that PageFlowManager reads between them. The manager starts each phase and
 * then polls the matching wait flag once per frame. A phase that needs more than its first frame
 * must set its flag to true before its first yield, and back to false when it is done. The header
 * and menu flags decide whether the shared header and menu are attached to the new screen or
 * detached and hidden.
 */
using UnityEngine;
using System;
using System.Collections;


namespace Dortefen.PageFlow
{
	/// <summary>
	/// この抽象クラスを継承し、ページ遷移のサンプルを継承クラス内に作成する。
	/// 現在の画面から別の画面へのページ遷移は、この抽象クラスを継承した
	/// 継承クラスの内容に基づいて共通処理を行う。
	/// </summary>
	public abstract class AbstractFlowLogic
	{
		// 動作クラスを実行させるためのMonoBehaviourクラス
		[SerializeField]
		private MonoBehaviour monoBehaviourObject;
		// 遷移先画面で使用する（ページ遷移処理を使用して次画面を表示する時はあるが自画面作成時には使用しない可能性がとても高い）
		[SerializeField]
		private String nextScreenId;

		// ボタンオブジェクトを渡す（ページ遷移処理を使用して存在を確認する可能性がとても高い）
		[SerializeField]
		private GameObject buttonObject;

		/// <summary>前処理の停止フラグ</summary>
		[SerializeField]
		protected bool isPreProcessWait;

		/// <summary>中間処理の停止フラグ</summary>
		[SerializeField]
		protected bool isIntermediateProcessWait;

		/// <summary>後処理の停止フラグ</summary>
		[SerializeField]
		protected bool isPostProcessWait;





		/// <summary>
		/// 前処理：前の画面を終了させる時の処理
		/// </summary>
		public abstract IEnumerator ExecutePreProcess();

		/// <summary>
		/// 中間処理：次の画面に遷移する時の処理
		/// </summary>
		public abstract IEnumerator ExecuteIntermediateProcess();

		/// <summary>
		/// 後処理：次の画面に遷移した後の処理
		/// </summary>
		public abstract IEnumerator ExecutePostProcess();


		/// <summary>次画面表示時ヘッダー表示確認用</summary>
		[SerializeField]
		protected bool isVisibleCommonHeader = true;

		/// <summary>次画面表示時メニュー表示確認用</summary>
		[SerializeField]
		protected bool isVisibleCommonMenu = true;



		#region getter-setter
		/// <summary>
		/// 動作クラスを実行させるためのMonoBehaviour
		/// </summary>
		public MonoBehaviour MonoBehaviourObject
		{
			// PageFlowManager.Flow sets this to the manager itself before any phase runs. A
			// subclass can use it to start its own coroutines.
			get { return monoBehaviourObject; }
			set { monoBehaviourObject = value; }
		}
		/// <summary>
		/// 遷移先画面で使用する
		/// </summary>
		public string NextScreenId
		{
			// FlowBaseLogic prefixes this with "UI_" to get both the screen object name and the
			// prefab name. For example, "Home" becomes "UI_Home", loaded from Resources at
			// "Screen/UI/UI_Home".
			get { return nextScreenId; }
			set { nextScreenId = value; }
		}
		/// <summary>
		/// ボタンオブジェクトを渡す
		/// </summary>
		public GameObject ButtonObject
		{
			// PageFlowButton and PageMultiFlowButton set this to the GameObject of the button that
			// was pressed.
			get { return buttonObject; }
			set { buttonObject = value; }
		}



		/// <summary>
		/// 前処理の停止フラグのプロパティ
		/// </summary>
		public bool IsPreProcessWait
		{
			// True holds the manager in its pre-process wait loop. The manager also checks this
			// flag again twice during the post phase, so clearing it late delays the end of the
			// whole transition.
			get { return isPreProcessWait; }
			set { isPreProcessWait = value; }
		}
		/// <summary>
		/// 中間処理の停止フラグのプロパティ
		/// </summary>
		public bool IsIntermediateProcessWait
		{
			get { return isIntermediateProcessWait; }
			set { isIntermediateProcessWait = value; }
		}
		/// <summary>
		/// 後処理の停止フラグのプロパティ
		/// </summary>
		public bool IsPostProcessWait
		{
			get { return isPostProcessWait; }
			set { isPostProcessWait = value; }
		}
		/// <summary>
		/// ヘッダー表示確認用
		/// </summary>
		public bool IsVisibleCommonHeader
		{
			get { return isVisibleCommonHeader; }
			set { isVisibleCommonHeader = value; }
		}
		/// <summary>
		/// メニュー表示確認用
		/// </summary>
		public bool IsVisibleCommonMenu
		{
			get { return isVisibleCommonMenu; }
			set { isVisibleCommonMenu = value; }
		}
		#endregion
	}
}
