/*
 * Caches the fixed scene objects that the page flow works with, each looked up by its exact name.
 * A getter searches only while its cached field compares equal to null. A missing object is
 * therefore searched for again on every call. A cached object that Unity has destroyed also
 * compares equal to null, so it is found anew. GameObject.Find skips inactive objects, so an
 * object that is later deactivated is reachable only if it was cached while it was still active.
 * The header and menu, which PageFlowManager deactivates, depend on this.
 */
using UnityEngine;

namespace Dortefen.PageFlow
{
	/// <summary>
	/// このクラスの変数は、シーンでアクティブなオブジェクトの中からnullの時に
	/// シーン検索、代入を行っているため、シーン間でオブジェクトが切り替わることもない
	/// Awakeやstaticの初期化でシーン中のこれらを検索するとオブジェクトが生成されていない
	/// 事があるため、事前にアクセスしないこと
	/// </summary>
	public static class GameObjectManager
	{
		/// <summary>Mainカメラオブジェクト</summary>
		static GameObject mainCamera = null;
		/// <summary>UIのBGカメラオブジェクト</summary>
		static GameObject uiBgCamera = null;
		/// <summary>UIのルートカメラオブジェクト</summary>
		static GameObject uiRootCamera = null;
		/// <summary>エフェクトのカメラオブジェクト</summary>
		static GameObject effectCamera = null;

		/// <summary>UI入力フィルターオブジェクト</summary>
		static GameObject uiInputFilterObj = null;

		/// <summary>手前フェードオブジェクト</summary>
		static GameObject fadeFrontObj = null;
		/// <summary>奥フェードオブジェクト</summary>
		static GameObject fadeBackObj = null;

		/// <summary>Mainアンカーオブジェクト</summary>
		static GameObject mainAnchorObj = null;
		/// <summary>UIアンカーオブジェクト</summary>
		static GameObject uIAnchorObj = null;
		/// <summary>BGアンカーオブジェクト</summary>
		static GameObject bgAnchorObj = null;

		/// <summary>Mainルートオブジェクト</summary>
		static GameObject mainRootObj = null;
		/// <summary>UI base 系列パレントオブジェクト</summary>
		static GameObject uiBaseParentObj = null;
		/// <summary>UI Popup 系列パレントオブジェクト</summary>
		static GameObject uiPopupParentObj = null;

		/// <summary>UI系のスクリーン画面オブジェクト</summary>
		static GameObject uiScreenParentObj = null;
		/// <summary>BG系のスクリーン画面オブジェクト</summary>
		static GameObject bgScreenParentObj = null;
		/// <summary>Main系のスクリーン画面オブジェクト</summary>
		static GameObject mainScreenParentObj = null;

		/// <summary>base系Headerオブジェクト</summary>
		static GameObject baseHeaderObj = null;
		/// <summary>base系Menuオブジェクト</summary>
		static GameObject baseMenuObj = null;
		/// <summary>base系Menu操作フィルターオブジェクト</summary>
		static GameObject baseMenuFilterObj = null;




		#region ゲームオブジェクトを返します
		/// <summary>
		/// Mainカメラオブジェクトを返します
		/// </summary>
		/// <returns>Mainカメラオブジェクト</returns>
		public static GameObject GetMainCamera()
		{
			// Every getter follows this pattern. A failed search leaves the field null and returns
			// null, so callers that use the result directly throw when the object is absent.
			if (mainCamera == null)
			{
				// This matches the object's name, not its tag. If several active objects share the
				// name, whichever one GameObject.Find returns is cached.
				mainCamera = GameObject.Find("MainCamera");
			}
			return mainCamera;
		}


		/// <summary>
		/// UIのBGカメラオブジェクトを返します
		/// </summary>
		/// <returns>UIのBGカメラオブジェクト</returns>
		public static GameObject GetUIBgCamera()
		{
			if (uiBgCamera == null)
			{
				uiBgCamera = GameObject.Find("BGCamera");
			}
			return uiBgCamera;
		}


		/// <summary>
		/// UIのルートカメラオブジェクトを返します
		/// </summary>
		/// <returns>UIのルートカメラオブジェクト</returns>
		public static GameObject GetUIRootCamera()
		{
			if (uiRootCamera == null)
			{
				uiRootCamera = GameObject.Find("UICamera");
			}
			return uiRootCamera;
		}


		/// <summary>
		/// エフェクトのカメラオブジェクトを返します
		/// </summary>
		/// <returns>エフェクトのカメラオブジェクト</returns>
		public static GameObject GetEffectCamera()
		{
			if (effectCamera == null)
			{
				// The name includes a space and must match exactly.
				effectCamera = GameObject.Find("Effect Camera");
			}
			return effectCamera;
		}


		/// <summary>
		/// UI入力フィルターオブジェクトを返します
		/// </summary>
		/// <returns>UI入力フィルターオブジェクト</returns>
		public static GameObject GetUIInputFilterObj()
		{
			if (uiInputFilterObj == null)
			{
				uiInputFilterObj = GameObject.Find("UIInputFilter");
			}
			return uiInputFilterObj;
		}


		/// <summary>
		/// 手前フェードオブジェクトを返します
		/// </summary>
		/// <returns>手前フェードオブジェクト</returns>
		public static GameObject GetFadeFrontObj()
		{
			if (fadeFrontObj == null)
			{
				fadeFrontObj = GameObject.Find("FadeFrontObj");
			}
			return fadeFrontObj;
		}


		/// <summary>
		/// 奥フェードオブジェクトを返します
		/// </summary>
		/// <returns>奥フェードオブジェクト</returns>
		public static GameObject GetFadeBackObj()
		{
			if (fadeBackObj == null)
			{
				fadeBackObj = GameObject.Find("FadeBackObj");
			}
			return fadeBackObj;
		}


		/// <summary>
		/// Mainアンカーオブジェクトを返します
		/// </summary>
		/// <returns>Mainアンカーオブジェクト</returns>
		public static GameObject GetMainAnchorObj()
		{
			if (mainAnchorObj == null)
			{
				mainAnchorObj = GameObject.Find("MainAnchor");
			}
			return mainAnchorObj;
		}


		/// <summary>
		/// UIアンカーオブジェクトを返します
		/// </summary>
		/// <returns>UIアンカーオブジェクト</returns>
		public static GameObject GetUIAnchorObj()
		{
			if (uIAnchorObj == null)
			{
				uIAnchorObj = GameObject.Find("UIAnchor");
			}
			return uIAnchorObj;
		}


		/// <summary>
		/// BGアンカーオブジェクトを返します
		/// </summary>
		/// <returns>BGアンカーオブジェクト</returns>
		public static GameObject GetBGAnchorObj()
		{
			if (bgAnchorObj == null)
			{
				bgAnchorObj = GameObject.Find("BGAnchor");
			}
			return bgAnchorObj;
		}


		/// <summary>
		/// mainルートオブジェクトを返します
		/// </summary>
		/// <returns>mainルートオブジェクト</returns>
		public static GameObject GetMainRootObj()
		{
			if (mainRootObj == null)
			{
				mainRootObj = GameObject.Find("MainRoot");
			}
			return mainRootObj;
		}


		/// <summary>
		/// UI base 系列パレントオブジェクトを返します
		/// </summary>
		/// <returns>UI base 系列パレントオブジェクト</returns>
		public static GameObject GetUiBaseParentObj()
		{
			if (uiBaseParentObj == null)
			{
				uiBaseParentObj = GameObject.Find("UIBaseParent");
			}
			return uiBaseParentObj;
		}


		/// <summary>
		/// UI Popup 系列パレントオブジェクトを返します
		/// </summary>
		/// <returns>UI Popup 系列パレントオブジェクト</returns>
		public static GameObject GetUiPopupParentObj()
		{
			if (uiPopupParentObj == null)
			{
				uiPopupParentObj = GameObject.Find("UIPopupParent");
			}
			return uiPopupParentObj;
		}


		/// <summary>
		/// UIスクリーン系列パレントオブジェクトを返します
		/// </summary>
		/// <returns>UIスクリーン系列パレントオブジェクト</returns>
		public static GameObject GetUiScreenParentObj()
		{
			if (uiScreenParentObj == null)
			{
				// Parent of all screen instances. FlowBaseLogic creates screens under it, and
				// PageFlowManager finds and destroys screens among its children by name.
				uiScreenParentObj = GameObject.Find("UIScreenParent");
			}
			return uiScreenParentObj;
		}


		/// <summary>
		/// BGスクリーン系列パレントオブジェクトを返します
		/// </summary>
		/// <returns>BGスクリーン系列パレントオブジェクト</returns>
		public static GameObject GetBgScreenParentObj()
		{
			if (bgScreenParentObj == null)
			{
				bgScreenParentObj = GameObject.Find("BGScreenParent");
			}
			return bgScreenParentObj;
		}


		/// <summary>
		/// main系列のスクリーン画面オブジェクトを返します
		/// </summary>
		/// <returns>main系列のスクリーン画面オブジェクト</returns>
		public static GameObject GetMainScreenParentObj()
		{
			if (mainScreenParentObj == null)
			{
				mainScreenParentObj = GameObject.Find("MainScreenParent");
			}
			return mainScreenParentObj;
		}




		/// <summary>
		/// base系Headerオブジェクトを返します
		/// </summary>
		/// <returns>base系Headerオブジェクト</returns>
		public static GameObject GetBaseHeaderObj()
		{
			if (baseHeaderObj == null)
			{
				// PageFlowManager reparents this object onto each new screen or onto the scene
				// root, and deactivates it when the header is hidden. After that, only the cached
				// reference keeps it reachable, because GameObject.Find would no longer see it.
				baseHeaderObj = GameObject.Find("Base_Header");
			}
			return baseHeaderObj;
		}


		/// <summary>
		/// base系Menuオブジェクトを返します
		/// </summary>
		/// <returns>base系Menuオブジェクト</returns>
		public static GameObject GetBaseMenuObj()
		{
			if (baseMenuObj == null)
			{
				// Handled the same way as the header: it moves between screens and may be
				// inactive, so later calls rely on the cache.
				baseMenuObj = GameObject.Find("Base_Menu");
			}
			return baseMenuObj;
		}


		/// <summary>
		/// base系Menu操作フィルターオブジェクトを返します
		/// </summary>
		/// <returns>base系MenuMenuFilterオブジェクト</returns>
		public static GameObject GetBaseMenuFilterObj()
		{
			// The filter is found as a child of the menu rather than by a global search. It is
			// cached only once the menu itself is found.
			if (baseMenuFilterObj == null)
			{
				GameObject baseMenuObj = GetBaseMenuObj();
				// When the menu is missing, this returns null, and the next call searches again.
				if (baseMenuObj != null)
				{
					// Transform.Find matches a direct child named "MenuFilter" and, unlike
					// GameObject.Find, also finds inactive children.
					baseMenuFilterObj = baseMenuObj.transform.Find("MenuFilter").gameObject;
				}

			}
			return baseMenuFilterObj;
		}
		#endregion
	}
}
