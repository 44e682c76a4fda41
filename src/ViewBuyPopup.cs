/*
 * Runs the purchase popup: it shows the localized price, hides the restore button, closes on the
 * escape key and can block input while a purchase runs. When the purchase manager fires its close
 * event, the popup closes and the buy button UI is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ViewBuyPopup : SingletonBehaviour<ViewBuyPopup>
{
	public Text priceText;
	public GameObject restoreButtonObj;

	public GameObject buyProcessInputBlockObj;

	public GameObject closeButton;
	public Button_BuyPopup buttonCloseComponent;


	void Awake()
	{
		// A new event replaces any earlier one, so only the listener of the most recently woken
		// popup runs.
		InAppPurchaseManager.closeAfterUnityEvent = new UnityEvent ();
		InAppPurchaseManager.closeAfterUnityEvent.AddListener (() => {
			buttonCloseComponent.Close(false);
			SingletonBehaviour<ViewBuyButton>.Instance.ChangeBuyButtons();
		});
	}


	void Start()
	{
		// ラベルにローカライズされた値段をセット
		priceText.text = SingletonBehaviour<InAppPurchaseManager>.Instance.GetLocalizePrice();
		restoreButtonObj.SetActive (false);
	}


	void Update()
	{
		CommonUtil.CheckEscapeKey (closeButton);
	}

	/// 購入処理開始
	public void SetActiveBuyProcessInputBlockObj()
	{
		buyProcessInputBlockObj.SetActive (true);
	}
}
