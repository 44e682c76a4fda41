/*
 * Refreshes the purchase-related UI from UserData.isBuyProtein, both when the scene starts and
 * whenever ChangeBuyButtons is called again, such as from the purchase popup's close event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewBuyButton : SingletonBehaviour<ViewBuyButton>
{
	//! ボタンの表示・非表示のONOFF
	public GameObject[] isBuyActiveObjs;
	public GameObject getPopupObj;
	public Button buyButton;
	public Text proteinText;
	public string notPurchasedProteinText = "Pロテイン未購入";
	public string purchasedProteinText = "Pロテイン愛飲中";


	void Start()
	{
		ChangeBuyButtons ();
	}
		
	//! 表示更新
	public void ChangeBuyButtons()
	{
		// In official mode only the buy button is hidden, and the rest of the UI is left as it
		// was.
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
			buyButton.gameObject.SetActive (false);
			return;
		}
		foreach (GameObject itemObj in isBuyActiveObjs) {
			itemObj.SetActive (UserData.isBuyProtein);
		}
		getPopupObj.SetActive(!UserData.isBuyProtein);
		buyButton.interactable = !UserData.isBuyProtein;
		proteinText.text = UserData.isBuyProtein ? purchasedProteinText : notPurchasedProteinText;
	}
}
