// Base of the oracle, reward-video, ads, purchase, share, status and login-reward tests (J19-J25):
// puts back the static state these jobs change and builds the popups they open.
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class ServiceJobTest : GameTest
{
	/// Puts back the static state these jobs change, so that later tests start as a new game would.
	public override void Dispose()
	{
		PopupManager.isPopupCreated = false;
		Button_Fever.isFeverNow = false;
		AdfurikunManager.canRequest = true;
		ClearBilling();
		base.Dispose();
	}

	/// The store's static events outlive a scene, and each start adds the game's handlers again.
	protected static void ClearBilling()
	{
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionProductConsumed = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
		InAppPurchaseManager.storeKitInitFlg = false;
		InAppPurchaseManager.closeAfterUnityEvent = null;
	}

	/// The status prefab at `path` (the StatusPopup popup or the UI_Status screen) with its stamp,
	/// and the hero prefab it shows.
	protected static StatusPopup StatusPrefab(string path)
	{
		PlayerCharacterPrefab();
		var prefab = Prefab(path);
		Wire<StampController>(Asset("Stamp", prefab));
		return Wire<StatusPopup>(prefab);
	}

	/// The DialogPopup prefab.
	protected static DialogPopup DialogPopupPrefab() => Prefab<DialogPopup>("Popup/DialogPopup");

	/// The text of the open dialog.
	protected static string DialogText => Get<Text>(DialogPopup.Instance, "detailTextObj").text;

	/// The OraclePopup prefab, with the tarot sprites by name and T on its close button.
	protected static OracleController OraclePopupPrefab<T>() where T : Button_PopupCloseAnimation
	{
		var popup = Prefab("Popup/OraclePopup");
		var oracle = Wire<OracleController>(popup);
		var sprites = new Sprite[14];
		for (var i = 0; i < sprites.Length; i++)
			sprites[i] = new Sprite { name = "Tarot" + BuddhaDataManager.Instance.GetData(i / 2).imageName + DetailViewManager.materialName[i % 2] };
		Set(oracle, "todayMuscleSprites", sprites);
		CloseButton<T>(popup, oracle.closeButton, 0.2f);
		return oracle;
	}
}
