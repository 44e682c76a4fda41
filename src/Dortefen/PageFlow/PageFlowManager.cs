/*
 * Runs each transition as one coroutine with these stages: pre phase, fade in, intermediate phase,
 * removal or keeping of the previous screen by flow pattern, post phase, attaching or detaching
 * the shared header and menu, and fade out. Between stages it polls the logic's wait flags and
 * isErrorBreak every frame. BreakError during a phase ends the transition at that phase's check.
 * The finally block clears both flags whether the coroutine completes or breaks. isPageFlowExecute
 * is true while a transition runs, and the Invoke helpers and TransitionReleace can also change
 * it.
 */
using System;
using System.Collections;
using Dortefen.Fade;
using UnityEngine;


namespace Dortefen.PageFlow
{
	/// <summary>
	/// ページ遷移やフェード総合管理
	/// </summary>
	public class PageFlowManager : MonoBehaviour
	{
		/// <summary>
		/// Cached on first use with FindObjectOfType. Instance stays null while no PageFlowManager
		/// exists in the scene.
		/// </summary>
		static PageFlowManager instance = null;

		public static PageFlowManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (PageFlowManager)FindObjectOfType(typeof(PageFlowManager));
				}
				return instance;
			}
		}

		/// <summary>
		/// ExecuteFlow sets this at start and clears it in finally. Flow itself does not read it;
		/// callers read it through IsPageFlowExecute.
		/// </summary>
		private bool isPageFlowExecute = false;
		public bool IsPageFlowExecute { get { return this.isPageFlowExecute; } set { this.isPageFlowExecute = value; } }
		/// <summary>実行中画面終了処理</summary>
		private bool isErrorBreak = false;


		/// <summary>
		/// ページフロークラスを作成して返す
		/// </summary>
		/// <param name="logicClassName">ページフロークラス名</param>
		/// <param name="nextScreenId">次画面情報</param>
		/// <param name="isVisibleCommonHeader">ヘッダー表示フラグ</param>
		/// <param name="isVisibleCommonMenu">メニュー表示フラグ</param>
		/// <returns></returns>
		public AbstractFlowLogic CreateFlowLogic(string logicClassName, string nextScreenId, bool isVisibleCommonHeader, bool isVisibleCommonMenu)
		{
			AbstractFlowLogic logic = null;
			// A null name returns null, which Flow treats as "do not transition".
			if (logicClassName != null)
			{
				logic = (AbstractFlowLogic)Activator.CreateInstance(GetFlowLogicType(logicClassName));
				if (logic != null)
				{
					logic.NextScreenId = nextScreenId;
					logic.IsVisibleCommonHeader = isVisibleCommonHeader;
					logic.IsVisibleCommonMenu = isVisibleCommonMenu;
				}
				else
				{
					// ぬるぽ(´･ω･`)
					Debug.LogError("null");
				}
			}
			return logic;
		}

		/// <summary>
		/// ページフロークラスの型を名前から取得する（名前空間内のクラスはクラス名だけでも見つける）
		/// </summary>
		public static Type GetFlowLogicType(string logicClassName)
		{
			// Type.GetType needs a namespace-qualified name. For example, "FlowBaseLogic" returns
			// null there. The fallback then scans this assembly and returns the first type whose
			// short name matches, here Dortefen.PageFlow.FlowBaseLogic, or null if none matches.
			return Type.GetType(logicClassName) ?? Array.Find(typeof(AbstractFlowLogic).Assembly.GetTypes(), type => type.Name == logicClassName);
		}

		/// <summary>
		/// ページ遷移を開始する
		/// 現在の画面から別の画面へのページ遷移は、AbstractFlowLogic抽象クラスを継承した
		/// 継承クラスの内容に基づいて共通処理(遷移の方法はサンプルクラスを見ること)を行う。
		/// </summary>
		/// <param name="logic">ページ遷移のロジックを持つクラスのインスタンス(サンプル参照)</param>
		/// <param name="fadePattern">
		/// 
		/// ページ遷移時のフェード時ヘッダー、メニュー使用確認用 <br/>
		/// - 消す: PageFlowFadePattern.None
		/// - メニューよりも前にフェードをかける: PageFlowFadePattern.MenuFade
		/// - フェードの上にメニューをかける: PageFlowFadePattern.AllFade
		/// 
		/// </param>
		/// <param name="pageFlowPattern">
		/// ページ遷移パターン <br/>
		/// 
		/// - 通常遷移: PageFlowPattern.Normal <br/>
		/// - 遷移先画面で遷移元画面の情報を引き継ぐ: PageFlowPattern.ScreenDontDestroy <br/>
		/// - 遷移先画面で1つ前に遷移した画面の情報を引き継ぐ: PageFlowPattern.BackScreenDontDestroy <br/>
		/// 
		/// </param>
		public void Flow(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern pageFlowPattern)
		{
			// ページフロークラスがなければ遷移しない
			if (logic == null) return;

			// 動作クラスを実行させるためにMonoBehaviourを渡す
			logic.MonoBehaviourObject = this;

			// ページ遷移を開始する
			StartCoroutine(ExecuteFlow(logic, fadePattern, pageFlowPattern));
		}

		/// <summary>
		/// ページ遷移を開始する処理
		/// </summary>
		private IEnumerator ExecuteFlow(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern pageFlowPattern)
		{
			// Runs inside Unity's coroutine scheduler through Flow, so each yield below waits one
			// frame.
			Debug.Log("PageFlowManager.flowExecute(): start.");
			//実行中State
			isPageFlowExecute = true;
			//実行失敗確認
			isErrorBreak = false;

			// A yield break inside this try still runs the finally block, so both flags are reset
			// on early exits too.
			try
			{
				Debug.Log("PageFlowManager.flowExecute(): pre process start.");
				/*
				 * 前処理：
				 * 前の画面を終了させる時の処理
				 */
				// 前画面から終了処理
				StartCoroutine(logic.ExecutePreProcess());
				// StartCoroutine runs the phase synchronously up to its first yield. A flag set
				// before that yield is seen here. If the flag is still false, the loop is skipped
				// within the same frame.
				while (logic.IsPreProcessWait == true)
				{
					// 待ち
					yield return null;
				}
				// isErrorBreak was reset at the start, so only a BreakError call during this
				// transition stops it here.
				if (isErrorBreak == true)
				{
					// 前画面から終了処理がおかしかったら終了する
					yield break;
				}

				//遷移時のフェード
				switch (fadePattern)
				{
					// PageFlowFadePattern.None matches neither case and starts no fade. The IsFade
					// loop below then passes at once, unless another fade is already running.
					case PageFlowConst.PageFlowFadePattern.MenuFade:
						FadeManager.Instance.PlayMenu(FadeManager.FadeType.FADEIN);
						break;

					case PageFlowConst.PageFlowFadePattern.AllFade:
						FadeManager.Instance.PlayAll(FadeManager.FadeType.FADEIN);
						break;
				}
				//フェード(入)を終わるまで待つ
				while (FadeManager.Instance.IsFade() == true)
				{
					yield return null;
				}


				Debug.Log("PageFlowManager.flowExecute(): pre process end.");




				Debug.Log("PageFlowManager.flowExecute(): intermediate process start.");
				/*
				 * 中間処理：
				 * 次の画面に遷移する時の処理
				 */
				// 遷移時→次画面生成
				StartCoroutine(logic.ExecuteIntermediateProcess());
				while (logic.IsIntermediateProcessWait == true)
				{
					// 待ち
					yield return null;
				}
				if (isErrorBreak == true)
				{
					// 次画面生成がおかしかったら終了する
					yield break;
				}


				//遷移パターンに応じて遷移先と遷移直前の画面
				switch (pageFlowPattern)
				{
					// Destroys the screen named by the previous id that the intermediate phase
					// recorded. After a same-screen flow, that is the "(Old)" instance. When no
					// child has that name, Find returns null and nothing is destroyed.
					case PageFlowConst.PageFlowPattern.Normal:
						//画面を削除
						GameObject.Destroy(GameObjectManager.GetUiScreenParentObj().transform.Find(PageFlowDataStorage.Instance.previousScreenId)?.gameObject);
						break;
					// The previous screen stays under the parent, so a later flow to it reuses
					// that instance instead of loading the prefab again.
					case PageFlowConst.PageFlowPattern.ScreenDontDestroy:
						//何もしない
						break;
					// At this stage it behaves the same as Normal.
					case PageFlowConst.PageFlowPattern.BackScreenDontDestroy:
						//画面を削除
						GameObject.Destroy(GameObjectManager.GetUiScreenParentObj().transform.Find(PageFlowDataStorage.Instance.previousScreenId)?.gameObject);
						break;
				}



				Debug.Log("PageFlowManager.flowExecute(): intermediate process end.");




				Debug.Log("PageFlowManager.flowExecute(): post process start.");
				/*
				 * 後処理：
				 * 次の画面に遷移した後の処理
				 */
				// 次画面生成完了→次画面初期化
				StartCoroutine(logic.ExecutePostProcess());
				while (logic.IsPostProcessWait == true)
				{
					// 待ち
					yield return null;
				}
				if (isErrorBreak == true)
				{
					// 次画面初期化がおかしかったら終了する
					yield break;
				}

				// After the post phase, the flow still waits for the pre-process flag to clear. It
				// then finds the new screen by screenId and either parents the header and menu to
				// it with zeroed local position, or moves them to the scene root and deactivates
				// them. Moving them to the root keeps them out of any screen that is destroyed
				// later.
				while (logic.IsPreProcessWait == true)
				{
					// 待ち
					yield return null;
				}



				//遷移先画面取得
				GameObject screen = GameObjectManager.GetUiScreenParentObj().transform.Find(PageFlowDataStorage.Instance.screenId).gameObject;


				//ヘッダー要素が表示指定
				if (logic.IsVisibleCommonHeader == true)
				{
					//base_header有効
					Dortefen.PageFlow.GameObjectManager.GetBaseHeaderObj().SetActive(true);
					//header要素の確定に実インスタンスをするために遷移後画面に接続
					GameObjectManager.GetBaseHeaderObj().transform.SetParent(screen.transform.transform, false);
					//遷移後に接続した座標を初期化
					GameObjectManager.GetBaseHeaderObj().transform.localPosition = Vector3.zero;
				}
				else
				{
					//画面上からも接続をはずし
					GameObjectManager.GetBaseHeaderObj().transform.SetParent(null, false);
					//base_header無効
					Dortefen.PageFlow.GameObjectManager.GetBaseHeaderObj().SetActive(false);
				}

				//menu要素が表示指定
				if (logic.IsVisibleCommonMenu == true)
				{
					//base_menu有効
					Dortefen.PageFlow.GameObjectManager.GetBaseMenuObj().SetActive(true);
					//Menu要素の確定に実インスタンスをするために遷移後画面に接続
					GameObjectManager.GetBaseMenuObj().transform.SetParent(screen.transform.transform, false);
					//遷移後に接続した座標を初期化
					GameObjectManager.GetBaseMenuObj().transform.localPosition = Vector3.zero;
				}
				else
				{
					//画面上からも接続をはずし
					GameObjectManager.GetBaseMenuObj().transform.SetParent(null, false);
					//base_menu無効
					Dortefen.PageFlow.GameObjectManager.GetBaseMenuObj().SetActive(false);
				}


				//遷移時のフェード(僅かに遅延を起こす)
				switch (fadePattern)
				{
					// The fade-out is started with a 0.1 second delay. With None, no fade-out is
					// played.
					case PageFlowConst.PageFlowFadePattern.MenuFade:
						FadeManager.Instance.PlayMenu(FadeManager.FadeType.FADEOUT, 0.1f);
						break;

					case PageFlowConst.PageFlowFadePattern.AllFade:
						FadeManager.Instance.PlayAll(FadeManager.FadeType.FADEOUT, 0.1f);
						break;
				}

				//フェード(抜け)を終わるまで待つ
				while (FadeManager.Instance.IsFade() == true)
				{
					// The flow waits for the fade-out to end, then once more for the pre-process
					// flag, before finishing.
					yield return null;
				}

				//画面データの終了を終わるまで待つ
				while (logic.IsPreProcessWait == true)
				{
					// 待ち
					yield return null;
				}


				Debug.Log("PageFlowManager.flowExecute(): post process end.");
			}
			finally
			{
				/*
				 * 終了処理：
				 */
				isPageFlowExecute = false;
				// Clearing both flags lets the next transition start clean, even after a break.
				isErrorBreak = false;

				Debug.Log("PageFlowManager.flowExecute(): end.");
			}
		}


		/// <summary>
		/// Uses the same pattern switch as ExecuteFlow, but with a caller-chosen fade type and a
		/// 0.15 second delay. None plays nothing.
		/// </summary>
		private void PlayFade(PageFlowConst.PageFlowFadePattern fadePattern, FadeManager.FadeType fadeType)
		{
			//遷移時のフェード
			switch (fadePattern)
			{
				case PageFlowConst.PageFlowFadePattern.MenuFade:
					FadeManager.Instance.PlayMenu(fadeType, 0.15f);
					break;

				case PageFlowConst.PageFlowFadePattern.AllFade:
					FadeManager.Instance.PlayAll(fadeType, 0.15f);
					break;
			}
		}




		#region Invoke用
		/// <summary>消えていく状態を今何もアクセスできないと公開</summary>
		public void ViewInError()
		{
			// Only clears the running flag. It does not touch isErrorBreak or any running
			// coroutine.
			isPageFlowExecute = false;
		}
		/// <summary>現れる状態を今はアクセスによる影響がないと公開</summary>
		public void ViewOutError()
		{
			// Marks the manager as running even when no transition coroutine is active.
			isPageFlowExecute = true;
		}
		/// <summary>画面を移動するような重大なエラーを終了させる</summary>
		public void BreakError()
		{
			// This is read at the next phase check of the running ExecuteFlow. That coroutine's
			// finally block clears it again.
			isErrorBreak = true;
		}
		#endregion


		#region 画面遷移使用確認Invoke用
		/// <summary>
		/// ページ遷移の開始確認用のフラグを設定するトリガー
		/// </summary>
		/// <param name="transitionStateReleaceTime">解除するまでに掛かる時間（遅らせないとフェード再生前にtrueのフラグをチェックあれてしまうため）</param>
		public void TransitionReleace(float transitionStateReleaceTime)
		{
			// Clears the running flag after a delay, so a check made before a fade starts still
			// sees it set.
			StartCoroutine(TransitionReleaceCallback(transitionStateReleaceTime));
		}

		/// <summary>
		/// 指定時間後にtrueのフラグをなくす（UIはisPlay = trueの間、操作をキャンセル）
		/// </summary>
		private IEnumerator TransitionReleaceCallback(float transitionStateReleaceTime)
		{
			// WaitForSeconds uses scaled time, so a time scale of zero delays the reset
			// indefinitely.
			yield return new WaitForSeconds(transitionStateReleaceTime);

			isPageFlowExecute = false;
		}
		#endregion
	}
}
