// Base of the rank-up, collection, detail-view and ending tests (J12-J18): resets the screens' static
// state, builds the dialog popup their buttons open and runs page flows to the end.
using Dortefen.Fade;
using Dortefen.PageFlow;
using UnityEngine;

public abstract class ScreenPrefabTest : GameTest
{
	/// Static screen state other tests may leave behind.
	protected ScreenPrefabTest()
	{
		PopupManager.isPopupCreated = false;
		Button_BuddhaInformation.isBuddhaInformationCreated = false;
		CollectionManager.isMuscleComplete = false;
		DetailViewManager.nowBackgroundID = 0;
	}

	/// The DialogPopup prefab; its yes/review buttons run Button_Dialog with the given flow logic.
	protected static void DialogPopupPrefab(string flowLogic = null)
	{
		var dialog = Prefab<DialogPopup>("Popup/DialogPopup", 6);
		foreach (var buttons in new[] { "yesButtonObject", "reviewButtonParentObject", "staffRollReviewButtonParentObject" })
		{
			var button = Get<GameObject>(dialog, buttons).AddComponent<Button_Dialog>();
			button.flowLogic = flowLogic == null ? null : new TextAsset { name = flowLogic };
			button.closePopupObj = dialog.gameObject;
		}
	}

	/// The yes (or review) button shown in the open dialog; Button_Dialog.DetectAndExecute is its handler.
	protected static Button_Dialog DialogYesButton => UnityEngine.Object.FindObjectOfType<Button_Dialog>();

	/// Starts a flow as the game's buttons do, and runs it until screen UI_<id> is up and settled.
	protected static void Flow(string flowLogic, string nextScreenId, string expectedScreen)
	{
		var manager = PageFlowManager.Instance;
		manager.Flow(manager.CreateFlowLogic(flowLogic, nextScreenId, true, true),
			PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
		Settle(expectedScreen);
	}

	/// Runs frames until the running page flow has shown screen UI_<id> and finished.
	protected static void Settle(string expectedScreen)
	{
		RunUntil(() => ScreenId == "UI_" + expectedScreen);
		Frames(30);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute && !FadeManager.Instance.IsFade());
	}
}
