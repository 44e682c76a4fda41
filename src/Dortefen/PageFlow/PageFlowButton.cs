/*
 * On press, builds a transition logic object from the name of the assigned TextAsset and copies
 * this button's inspector settings into it. It then passes the object to PageFlowManager with the
 * fade and flow patterns. With no asset assigned, the logic stays null and Flow returns without
 * any transition.
 */
using System;
using UnityEngine;

namespace Dortefen.PageFlow
{
	/// <summary>
	/// ページ遷移ボタン
	/// </summary>
	public class PageFlowButton : ButtonBase
	{
		/// <summary>次画面のscreenId</summary>
		[SerializeField]
		protected string nextSceenId;

		/// <summary>ページフロークラス</summary>
		[SerializeField]
		private TextAsset flowLogic;

		/// <summary>画面遷移パターン</summary>
		[SerializeField]
		private PageFlowConst.PageFlowPattern flowPattern;

		/// <summary>次画面表示時ヘッダー</summary>
		[SerializeField]
		private bool isVisibleCommonHeader = true;

		/// <summary>次画面表示時メニュー</summary>
		[SerializeField]
		private bool isVisibleCommonMenu = true;

		/// <summary>フェード時ヘッダー、メニュー</summary>
		[SerializeField]
		private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.MenuFade;



		/// <summary>
		/// ボタン押下時処理
		/// </summary>
		public override void OnThisPress()
		{
			AbstractFlowLogic logic = null;

			// The asset's name is used as a class name. For example, "FlowBaseLogic" is resolved
			// by PageFlowManager.GetFlowLogicType. A name that matches no type makes
			// Activator.CreateInstance throw ArgumentNullException.
			if (flowLogic != null)
			{
				// ページフロークラスをインスタンス化
				logic = (AbstractFlowLogic)Activator.CreateInstance(PageFlowManager.GetFlowLogicType(flowLogic.name));

				if (logic != null)
				{
					// 必要な値をセット
					logic.NextScreenId = nextSceenId;
					logic.IsVisibleCommonHeader = isVisibleCommonHeader;
					logic.IsVisibleCommonMenu = isVisibleCommonMenu;
					// The logic can reach the pressed button through ButtonObject.
					logic.ButtonObject = this.gameObject;
				}
			}
			// ページ遷移マネージャクラスに汎用ページ遷移処理を任し、ページ遷移を開始する。
			PageFlowManager.Instance.Flow(logic, fadePattern, flowPattern);
		}
	}
}
