/*
 * A flow button that, unlike PageFlowButton, always sends an empty next screen id and turns the
 * header and menu off. With those settings, the manager detaches and deactivates both the header
 * and the menu after the post phase.
 */
using System;
using UnityEngine;

namespace Dortefen.PageFlow
{
	/// <summary>
	/// 複数ページ遷移ボタン
	/// （次画面のscreenIdは呼び出し元から遷移先画面のスクリプトで設定する）
	/// </summary>
	public class PageMultiFlowButton : ButtonBase
	{
		/// <summary>ページフロークラス</summary>
		[SerializeField]
		private TextAsset flowLogic;

		/// <summary>画面遷移パターン</summary>
		[SerializeField]
		private PageFlowConst.PageFlowPattern flowPattern;

		/// <summary>フェード時ヘッダー、メニュー</summary>
		[SerializeField]
		private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.MenuFade;


		/// <summary>
		/// ボタン押下時処理
		/// </summary>
		public override void OnThisPress()
		{
			AbstractFlowLogic logic = null;

			// Without an assigned asset, the logic stays null and the transition is skipped.
			if (flowLogic != null)
			{
				// ページフロークラスをインスタンス化
				logic = (AbstractFlowLogic)Activator.CreateInstance(PageFlowManager.GetFlowLogicType(flowLogic.name));

				if (logic != null)
				{
					// 必要な値をセット
					logic.NextScreenId = string.Empty;
					logic.IsVisibleCommonHeader = false;
					logic.IsVisibleCommonMenu = false;
					// The same fade and flow patterns from the inspector are passed to the manager
					// as in PageFlowButton.
					logic.ButtonObject = gameObject;
				}
			}
			// ページ遷移マネージャクラスに汎用ページ遷移処理を任し、ページ遷移を開始する。
			PageFlowManager.Instance.Flow(logic, fadePattern, flowPattern);
		}
	}
}
