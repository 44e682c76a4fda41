using UnityEngine;

namespace Dortefen.PageFlow
{
	/// <summary>
	/// ページ遷移長押しボタン
	/// </summary>
	public class PageFlowLongPressButton : PageFlowButton
	{

		protected override void Start()
		{
			base.Start();

			//長押しを有効化
			IsEnabledLongPress = true;
		}

		/// <summary>
		/// ボタン押下時処理
		/// </summary>
		public override void OnThisPress()
		{
		}

		/// <summary>
		/// ボタン長押し時処理
		/// </summary>
		protected override void OnThisLongPress()
		{
			base.OnThisLongPress();

			//基本的にOnThisPressと同じ処理
			base.OnThisPress();
		}
	}
}
