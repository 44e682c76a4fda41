/*
 * Creates and removes popups under the shared UI popup parent object. Each prefab is loaded by
 * name from the Popup folder in Resources, and a static flag tracks whether a popup is taken to be
 * open.
 */
using UnityEngine;
using Dortefen.PageFlow;

public static class PopupManager {

	public static bool isPopupCreated = false;

    /// <summary>
    /// ポップアップ表示画面を産み出すプログラムです
    /// </summary>
    public static GameObject CreatePopup(string displayPopupPrefabName, bool isPopupDestroy = true)
    {
		Debug.Log ("CreatePopup");
		// By default every existing popup is removed first. A missing prefab only logs and returns
		// null, without setting the flag.
		if (isPopupDestroy) {
			ClearPopup ();
		}
		GameObject loadPrefab = (GameObject)Resources.Load ("Popup/" + displayPopupPrefabName);
		if (loadPrefab == null) {Debug.Log ("null:Popup/" + displayPopupPrefabName);}
		GameObject popup = null;
		if (loadPrefab != null) {
			popup = InstantiateManager.Instantiate (GameObjectManager.GetUiPopupParentObj (), loadPrefab);
			PageFlowDataStorage.Instance.displayPopupPrefabName = displayPopupPrefabName;
			isPopupCreated = true;
		}
		return popup;
    }

	public static void ClearPopup() {
		foreach (Transform child in GameObjectManager.GetUiPopupParentObj().transform) {
			Object.Destroy (child.gameObject);
		}
		isPopupCreated = false;
	}

	/// <summary>
	/// Destroys children with exactly that name. The flag stays true only if some other child
	/// remains, so with popups A and B open, clearing A leaves it true.
	/// </summary>
	public static void ClearPopup(string popupName) {
		bool isOtherPopup = false;
		foreach (Transform child in GameObjectManager.GetUiPopupParentObj().transform) {
			if (child.name == popupName) {
				Object.Destroy (child.gameObject);	
			} else {
				isOtherPopup = true;
			}
		}
		isPopupCreated = isOtherPopup;
	}

	// エラーポップアップ
	public static void CreateErrorPopup(string title, string contents) {
	}

	public static void CreateErrorPopupSystemError() {
		CreateErrorPopup ("警告", "システムエラーが発生しました。\nタイトルに戻ります。");
	}
}
