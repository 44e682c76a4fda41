/*
 * Holds the current and previous screen ids in a scene component that FlowBaseLogic and
 * PageFlowManager share.
 */
using UnityEngine;


namespace Dortefen.PageFlow
{
	/// <summary>
	/// 次の画面で使用する値を保持するクラス
	/// 
	/// <remarks>
	/// 注意：
	/// 現行バージョンからは、このパターンを使用せず、
	/// 各シーンの画面作成時に遷移元画面上でインスタンス化してリストを持ち
	/// 遷移先画面に作成した画面の参照を渡すようにする。
	/// </remarks>
	/// </summary>
	public class PageFlowDataStorage : MonoBehaviour
	{
		static PageFlowDataStorage instance = null;

		public static PageFlowDataStorage Instance
		{
			get
			{
				if (instance == null)
				{
					// Found lazily. Without this component in the scene, Instance is null.
					instance = (PageFlowDataStorage)FindObjectOfType(typeof(PageFlowDataStorage));
				}
				return instance;
			}
		}

		// 画面ID
		public string screenId;
		// 1つ前の画面ID
		public string previousScreenId;
		// ポップを表示する画面で使用するポップ名
		public string displayPopupPrefabName;
	}
}
