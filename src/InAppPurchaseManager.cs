/*
 * Handles the in-app purchase of a single product through the Android billing plugin. InitStore
 * chooses the debug or release product id, subscribes the callbacks and starts store setup.
 * OnBillingConnected then requests product details, and OnRetrieveProductsFinised restores an
 * owned purchase and sets storeKitInitFlg. Until that flag is true, BuyProducts and
 * RestorePurchases show a failure dialog and GetLocalizePrice returns an empty string. A purchase
 * or restore of the chosen id goes through UnlockProducts, which saves isBuyProtein and turns ads
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using UnityEngine.Events;
using Casual.Advertisements;

/// 課金処理を行うクラス
public class InAppPurchaseManager : SingletonBehaviour<InAppPurchaseManager>
{

	/// <summary>
	/// Static so the static billing callbacks can compare SKUs against it; it is written only by
	/// InitStore.
	/// </summary>
	private static string productId; // 商品
    /// <summary>
    /// Cleared at the start of InitStore and set only after product details load successfully.
    /// </summary>
    public static bool storeKitInitFlg; // 初期化フラグ
    
    /// <summary>
    /// May be null. When set, it is invoked after each failure dialog and after every purchase
    /// result.
    /// </summary>
    public static UnityEvent closeAfterUnityEvent;

    private Text debugText; // 画面上のテキスト

    // [始]アイテム対応表
    /// Google Playコンソールで設定した購入アイテムプロダクトID
    public string googlePlayProductId = "com.cymera.pumpup.protein";
    /// iTunes Connectで設定した購入アイテムプロダクトID
    public string itunesConnectProductId = "com.cymera.pumpup.protein";
    /// テスト時に使用するGoogle Playコンソールで設定した購入アイテムプロダクトID
    public string debugGooglePlayProductId = "com.cymera.nativeassistant.sample11";
    /// テスト時に使用するiTunes Connectで設定した購入アイテムプロダクトID
    public string debugItunesConnectProductId = "com.cymera.pumpup.sample1";
    // [終]アイテム対応表

    /// 初期化
	void Start ()
	{    
	}

	/// 初期化メインの処理
	/// 商品一覧を取得して購入情報を保持する
	/// 
	/// <param name="isDebug">商品情報を切り替えるためのデバッグ識別子</param>
	public void InitStore(bool isDebug=false)
	{
       	storeKitInitFlg = false; // 未初期化の状態で始める
		// Only the two Google Play ids are chosen here; isDebug picks the debug one.
		if ( isDebug ) {
			productId = debugGooglePlayProductId;
		} else {
			productId = googlePlayProductId;
		}

		// [始]ストアの商品情報
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(productId);
		// The purchased and consumed handlers stay subscribed; only the setup handler removes
		// itself, in OnBillingConnected.
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
		// [終]ストアの商品情報
	}

	/// 購入ボタンのクリックイベントに割り当てる
	public void BuyProducts ()
	{
        if ( storeKitInitFlg ) {
            // The outcome arrives later through OnProductPurchased.
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(productId);
        } else {
            PopupManager.CreatePopup ("DialogPopup", true);
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog (DialogPopup.DialogButtonKind.OK, DialogPopup.DialogFunctionKind.Default, "購入処理に失敗しました", "購入失敗", false, true);

            // 退出アクション
            if (closeAfterUnityEvent != null) {
                closeAfterUnityEvent.Invoke ();
            }
        }
    }

    /// 購入情報をストアから取得して購入などを復元する
    public void RestorePurchases ()
	{
        // The initialized branch does nothing; owned purchases are restored by UpdateStoreData
        // when product details load.
        if ( storeKitInitFlg ) {
        } else {
			PopupManager.CreatePopup("DialogPopup",true);
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK,DialogPopup.DialogFunctionKind.Default,"復元処理に失敗しました","復元失敗",false,true);

            // 退出アクション
            if (closeAfterUnityEvent != null) {
                closeAfterUnityEvent.Invoke ();
            }
        }
    }

	/// 購入した商品をアンロックする
	/// 
	/// <param name="pId"></param>
	private static void UnlockProducts ( string pId )
	{        
		// 通常枠の開放
		if ( pId == productId ) {
			// 現状はプロテイン購入以外になし
			UnityEngine.Debug.Log("プロテインアンロック成功");

			// アプリ内課金したか
			UserData.isBuyProtein = true;
			// セーブ
			SaveDataManager.Instance.SaveIsBuyProtein(UserData.isBuyProtein);

			// Adsを切る
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
			AdManager.Instance.DisableAd(AdManager.AdType.Header);
			// impactのAdsを無効化
			AdManager.Instance.CanRequest = false;
		}
	}

	/// ストアからローカライズされた価格情報を取得する
	/// 外国人にも対応したアイテム価格を出す
	/// 
	/// <returns></returns>
	public string GetLocalizePrice()
	{
		string productPrice = string.Empty;

		if ( storeKitInitFlg ) {
			// The details may be null when the product is missing from the inventory, which leaves
			// the price empty.
			var googleProuct = 
                SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.GetProductDetails ( productId );
			if ( googleProuct != null ) {
				productPrice = googleProuct.LocalizedPrice;
			}
		}

		Debug.Log("product price:" + productPrice);
		return productPrice;
	}

	private static void OnBillingConnected(BillingResult result)
	{
		// A one-shot handler: it unsubscribes itself, and on success it requests product details
		// and subscribes their callback.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		}
		UnityEngine.Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}

	/// インベントリ情報取得後処理
	/// 
	/// <param name="result"></param>
	private static void OnRetrieveProductsFinised (BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if(result.isSuccess) {
			UpdateStoreData();
			// Set after UpdateStoreData, so a restore unlock runs while the flag is still false.
			storeKitInitFlg = true;
		} else {
			UnityEngine.Debug.Log("ストア情報の取得処理に失敗しました");

			UnityEngine.Debug.Log("Connection Responce" + result.response.ToString() + " " + result.message);
		}
	}

	private static void UpdateStoreData ()
	{
		//now we can chear our products info
		foreach(GoogleProductTemplate tpl in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + tpl.Title + tpl.SKU);
		}
		// google play上で復元
		if ( SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased ( productId ) ) {
			Debug.Log("google play restore! : " + productId);
			UnlockProducts (productId);
		}
	}

	/// アンロック済みアイテムの情報に格納
    private static void OnProductPurchased(BillingResult result) {
        if(result.isSuccess) {
            // UnlockProducts acts only when the purchased SKU equals productId.
            UnlockProducts(result.purchase.SKU);
        } else {
			PopupManager.CreatePopup("DialogPopup",true);
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK,DialogPopup.DialogFunctionKind.Default,"購入処理に失敗しました","購入失敗",false,true);

            UnityEngine.Debug.Log("購入処理に失敗しました");
        }

        // 退出アクション
        if (closeAfterUnityEvent != null) {
            // Runs on success and failure alike.
            closeAfterUnityEvent.Invoke ();
        }
        
        UnityEngine.Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
        UnityEngine.Debug.Log(result.purchase.originalJson);
    }

    /// 消費アイテムを消費した場合にしか呼ばれない
    /// <param name="result"></param>
	private static void OnProductConsumed (BillingResult result)
	{
	}
}
