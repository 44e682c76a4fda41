/*
 * Tests page-flow navigation driven by menu buttons. Each button carries a PageFlowButton naming
 * the next screen and a flow logic, and Tap waits until the flow has finished. The tests check
 * that one flow runs per burst of taps, that the old screen is destroyed unless the pattern is
 * ScreenDontDestroy, that the menu moves onto the new screen, and how back logic and the Android
 * back key choose where to return.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J34_NavigationTests : GameTest
{
	static Transform Screens => GameObjectManager.GetUiScreenParentObj().transform;

	// A menu button as the scene wires it: a UI Button with a PageFlowButton naming the next screen and the logic.
	static Button MenuButton(string nextScreenId, string flowLogic, PageFlowConst.PageFlowPattern pattern = PageFlowConst.PageFlowPattern.Normal)
	{
		var obj = new GameObject("Button_" + nextScreenId + flowLogic);
		// The button is parented under the base menu. The menu itself moves onto each new screen,
		// as the Collection check shows.
		obj.transform.SetParent(GameObjectManager.GetBaseMenuObj().transform);
		var button = obj.AddComponent<Button>();
		// The flow pattern is written to the PageFlowButton by field name.
		Set(FlowButton(obj, flowLogic, nextScreenId), "flowPattern", pattern);
		return button;
	}

	static void Tap(Button button)
	{
		// A frame before the click lets a freshly added button start. The frame after it lets the
		// flow begin, so the wait below does not pass at once.
		Frames(1);
		button.onClick.Invoke();
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Frames(1);
	}

	[Fact]
	public void MenuButtonsSwitchScreensAndBackReturnsToTheMainScreen()
	{
		StartGame(nextScreenId: "Training");
		Assert.Equal("UI_Training", ScreenId);

		// A double tap, and a third tap during the fade, start one flow.
		var collection = MenuButton("Collection", "FlowLogic_Common");
		Frames(1);
		collection.onClick.Invoke();
		collection.onClick.Invoke();
		// Two clicks in one frame, five frames, then a third tap during the fade still give a
		// single flow, leaving one screen under the parent.
		Frames(5);
		Tap(collection);
		Assert.Equal("UI_Collection", ScreenId);
		Assert.Equal(1, Screens.childCount);
		Assert.Equal("UI_Training", PageFlowDataStorage.Instance.previousScreenId);
		Assert.Null(Screens.Find("UI_Training"));
		// The base menu now sits under the Collection screen, and the Training screen has been
		// destroyed.
		Assert.Same(Screens.Find("UI_Collection"), GameObjectManager.GetBaseMenuObj().transform.parent);
		Assert.True(GameObjectManager.GetBaseHeaderObj().activeSelf);

		// A logic in a namespace named by its class name alone; a button with no logic does nothing.
		Tap(MenuButton("Status", "FlowBaseLogic"));
		Assert.Equal("UI_Status", ScreenId);
		var noLogic = MenuButton("Collection", "FlowLogic_Common");
		// With the flow logic cleared, the tap starts no flow and the screen stays on Status.
		Set(noLogic.GetComponent<PageFlowButton>(), "flowLogic", null);
		Tap(noLogic);
		Assert.Equal("UI_Status", ScreenId);

		// FlowLogic_BackMain needs no next screen id, because it picks the main screen itself.
		Tap(MenuButton("", "FlowLogic_BackMain"));
		Assert.Equal("UI_Training", ScreenId);
		Assert.Null(Screens.Find("UI_Collection"));
		Assert.Equal(1, Screens.childCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BackInTheBattlePhaseGoesToBattleAndSavesIt()
	{
		StartGame();
		UserData.IsTrainingFase = false;
		UserData.NowRank = 2;
		Tap(MenuButton("", "FlowLogic_BackMain"));
		// In the battle phase, back goes to Battle. The phase and rank are saved, and the banner
		// ad is shown.
		Assert.Equal("UI_Battle", ScreenId);
		Assert.False(SaveDataManager.Instance.LoadIsTrainingFase());
		Assert.Equal(2, SaveDataManager.Instance.LoadNowRank());
		Assert.True(Casual.Advertisements.AdManager.isBannerAdShowing);
	}

	[Fact]
	public void AScreenKeptUnderADetailViewIsReusedWhenGoingBack()
	{
		StartGame("FlowLogic_Common", "Collection");
		var collection = Screens.Find("UI_Collection");
		// ScreenDontDestroy keeps the same Collection object under the detail view.
		Tap(MenuButton("DetailView", "FlowLogic_Common", PageFlowConst.PageFlowPattern.ScreenDontDestroy));
		Assert.Equal("UI_DetailView", ScreenId);
		Assert.Same(collection, Screens.Find("UI_Collection"));

		var back = MenuButton("", "FlowLogic_Common");
		// BackWithFlowLogic only needs a TextAsset whose name matches the logic, together with the
		// button object.
		CommonUtil.BackWithFlowLogic(new TextAsset { name = "FlowLogic_Common" }, back.gameObject);
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Frames(1);
		Assert.Equal("UI_Collection", ScreenId);
		Assert.Same(collection, Screens.Find("UI_Collection"));
		Assert.Null(Screens.Find("UI_DetailView"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheAndroidBackKeyClosesThePopupAndGoesBackFromTheDetailView()
	{
		// The detail view prefab from the detail view tests is needed for the last step of this
		// test.
		J15_DetailViewTests.DetailViewScreenPrefab();
		StartGame(nextScreenId: "Training");
		J27_SettingsTests.BuildSettingPopupPrefab();
		J27_SettingsTests.OpenSettings();
		Input.SetKeyUp(KeyCode.Escape);
		// The first Escape closes the settings popup and clears the popup flag.
		RunUntil(() => GameObjectManager.GetUiPopupParentObj().transform.childCount == 0);
		Assert.False(PopupManager.isPopupCreated);

		// With no popup up, the key leaves the game where it is.
		Input.SetKeyUp(KeyCode.Escape);
		Frames(1);
		Assert.False(PageFlowManager.Instance.IsPageFlowExecute);
		Assert.Equal("UI_Training", ScreenId);

		// On the detail view it goes back to the kept collection and asks for the banner again.
		Tap(MenuButton("Collection", "FlowLogic_Common"));
		var collection = Screens.Find("UI_Collection");
		// The statue must be owned before its detail view can be opened.
		UserData.WoodBuddhaQuantity[1] = 1;
		new GameObject("StatueButton").AddComponent<Button_StatueDetailView>().ViewStatueDetail(1);
		Tap(MenuButton("DetailView", "FlowLogic_Game", PageFlowConst.PageFlowPattern.ScreenDontDestroy));
		Assert.Equal("UI_DetailView", ScreenId);
		// The banner is hidden on the detail view. Going back with Escape returns to the kept
		// collection and shows the banner again.
		Assert.False(Casual.Advertisements.AdManager.isBannerAdShowing);
		Input.SetKeyUp(KeyCode.Escape);
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Assert.Equal("UI_Collection", ScreenId);
		Assert.Same(collection, Screens.Find("UI_Collection"));
		Assert.True(Casual.Advertisements.AdManager.isBannerAdShowing);
		Assert.Empty(EngineHost.Errors);
	}
}
