// J22: buying "protein". The billing stand-in answers unpaid; only a result the test raises itself
// is a paid one.
using Casual.Advertisements;
using UnityEngine;
using Xunit;

public class J22_PurchaseTests : ServiceJobTest
{
	/// <summary>
	/// Set by StartAndOpenBuyPopup and read by both tests after the purchase settles. It is the
	/// menu's label instance, used to check its text, its button state and its purchased-only
	/// objects.
	/// </summary>
	ViewBuyButton buyButtons;

	/// Starts the game (the store sets up), with the buy button and its label on the menu, and opens
	/// the buy popup; returns the popup's buy button.
	Button_BuyPopup StartAndOpenBuyPopup()
	{
		ClearBilling();
		var popup = Prefab("Popup/BuyPopup");
		var view = Wire<ViewBuyPopup>(popup);
		// The popup's close component is wired here. Both tests wait for ViewBuyPopup.Instance to
		// become null, and that only happens once the popup closes itself.
		view.buttonCloseComponent = CloseButton<Button_BuyPopup>(popup, view.closeButton, 0.2f);
		Asset("BuyButton", popup).AddComponent<Button_BuyPopup>();
		DialogPopupPrefab();
		var labels = Prefab("Menu/BuyButton");
		Wire<ViewBuyButton>(labels);
		StartGame();
		Assert.True(InAppPurchaseManager.storeKitInitFlg);
		Assert.False(UserData.isBuyProtein);                               // nothing to restore
		// The label prefab is instantiated and placed under Base_Menu. Passing false keeps its
		// local transform instead of its world position.
		buyButtons = Object.Instantiate(labels).GetComponent<ViewBuyButton>();
		buyButtons.transform.SetParent(GameObject.Find("Base_Menu").transform, false);

		new GameObject("BuyItemButton").AddComponent<Button_BuyItem>().ShowBuyPopup();
		// One frame lets the popup opened by ShowBuyPopup come up before ViewBuyPopup.Instance is
		// read.
		Frames(1);
		Assert.NotNull(ViewBuyPopup.Instance);
		// This finds the child named "BuyButton" that was given Button_BuyPopup while the prefab
		// was being built.
		return ViewBuyPopup.Instance.transform.Find("BuyButton").GetComponent<Button_BuyPopup>();
	}

	[Fact]
	public void BuyingFailsAndGrantsNothing()
	{
		var buy = StartAndOpenBuyPopup();
		Assert.Equal("Pロテイン未購入", buyButtons.proteinText.text);

		buy.BuyProtein();
		Assert.True(ViewBuyPopup.Instance.buyProcessInputBlockObj.activeSelf);
		RunUntil(() => ViewBuyPopup.Instance == null);

		Assert.Contains("購入処理に失敗しました", DialogText);
		Assert.False(UserData.isBuyProtein);
		Assert.False(SaveDataManager.Instance.LoadIsBuyProtein());
		// After a failed purchase ads may still be requested, and the label and its button stay as
		// they were before.
		Assert.True(AdManager.Instance.CanRequest);
		Assert.Equal("Pロテイン未購入", buyButtons.proteinText.text);
		Assert.True(buyButtons.buyButton.interactable);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void APaidResultRaisedByTheTestUnlocksProteinAndStopsTheAds()
	{
		StartAndOpenBuyPopup();

		// The SKU must equal the manager's product id for the result to count as protein. An empty
		// JSON object is enough for the purchase record.
		var purchase = new GooglePurchaseTemplate { SKU = InAppPurchaseManager.Instance.googlePlayProductId, originalJson = "{}" };
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(AndroidInAppPurchaseManager.ResponseOk, "test", purchase));
		RunUntil(() => ViewBuyPopup.Instance == null);

		Assert.True(UserData.isBuyProtein);
		Assert.True(SaveDataManager.Instance.LoadIsBuyProtein());
		// A paid result turns off ad requests, and the saved flag makes this hold after a restart
		// as well.
		Assert.False(AdManager.Instance.CanRequest);
		Assert.Equal("Pロテイン愛飲中", buyButtons.proteinText.text);
		Assert.False(buyButtons.buyButton.interactable);
		Assert.All(buyButtons.isBuyActiveObjs, o => Assert.True(o.activeSelf));
		Assert.False(buyButtons.getPopupObj.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}
