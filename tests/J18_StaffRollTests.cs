using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J18_StaffRollTests : ScreenPrefabTest
{
	/// The Story screen: StoryManager with its balloon, buttons and scroll view, the staff roll
	/// manager and controller (animals ride the scroll view up to the marker).
	static StaffRollController StoryScreenPrefab()
	{
		var screen = ScreenPrefab("Story");
		var ui = Asset("UIParent", screen);
		var buttons = Asset("Button", ui);
		var scrollView = Asset("ScrollView", ui);
		foreach (var parent in new[] { buttons, scrollView })
		{
			var next = Asset("NextSceneButton", parent, false).AddComponent<PageMultiFlowButton>();
			Set(next, "flowLogic", new TextAsset { name = "FlowLogic_FromStory" });
			Asset("FinishTutorialButton", parent, false);
		}
		Asset("NextPageButtonA", buttons).AddComponent<Button_NextPage>();
		var content = Asset("Content", scrollView);
		content.AddComponent<ScrollViewController>();
		var balloon = Asset("Balloon");
		balloon.AddComponent<LayoutElement>();
		Asset("Image", balloon).AddComponent<Image>();
		var text = Asset("Text", balloon);
		text.AddComponent<Text>();
		Asset("NextPage", text).AddComponent<Image>();

		var story = Wire<StoryManager>(screen);
		Set(story, "balloonPrefab", balloon);
		Set(story, "shoutBalloonPrefab", balloon);
		Set(story, "balloonParentObj", content);
		Set(story, "contentObj", content);
		story.scrollViewObject = scrollView;
		Set(story, "scrollViewsScrollRect", scrollView.AddComponent<ScrollRect>());
		foreach (var name in new[] { "fadeObject", "skipButton", "tutorialArrow" }) Get<GameObject>(story, name).SetActive(false);
		screen.AddComponent<StaffRollManager>();
		var roll = (GameObject)Resources.Load("Prefabs/Story/StaffRollParent");
		Asset("StaffRollText", roll);

		var controller = Wire<StaffRollController>(screen, 5);
		foreach (var dead in Get<GameObject[]>(controller, "deadAnimals")) dead.SetActive(false);
		foreach (var alive in Get<GameObject[]>(controller, "aliveAnimals")) alive.transform.SetParent(scrollView.transform, false);
		Get<Transform>(controller, "animalDeadPositionObj").localPosition = new Vector3(0, 600, 0);
		Get<Animator>(controller, "endingAnimator").gameObject.SetActive(false);
		return controller;
	}

	[Fact]
	public void StaffRollScrollsToTheEndThenAsksForAReviewAndMovesOn()
	{
		StoryScreenPrefab();
		DialogPopupPrefab();
		StartGame();
		UserData.IsOpeningAlreadyShowed = UserData.IsTrainingTutorialAlreadyShowed = true;
		MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
		UserData.NowStoryMinorID = 0;
		Flow("FlowLogic_ToStory", "Story", "Story");

		// Page 2 of the ending is the staff roll; holding the screen runs it at double speed.
		Frames(40);
		Object.FindObjectOfType<Button_NextPage>().ProgressNextPage();
		var manager = StaffRollManager.Instance;
		var controller = StaffRollController.Instance;
		Assert.True(manager.isScrollViewMoving);
		Assert.True(Get<GameObject[]>(controller, "aliveAnimals")[0].activeSelf);
		Input.SetMouse(Vector3.zero, true);
		RunUntil(() => !manager.isScrollViewMoving && !manager.isStaffRollMoving, 2400);
		Input.SetMouse(Vector3.zero, false);
		Frames(2);
		Assert.True(Get<GameObject[]>(controller, "deadAnimals")[4].activeSelf);
		var ending = Get<Animator>(controller, "endingAnimator");
		Assert.True(ending.gameObject.activeSelf);
		Assert.Equal(Animator.StringToHash("EndingText"), ending.GetCurrentAnimatorStateInfo(0).shortNameHash);

		new GameObject("StaffRollButton").AddComponent<Button_StaffRoll>().OnClickStaffRollButton();
		Assert.Equal(DialogPopup.DialogFunctionKind.StaffRollReview, DialogPopup.nowDialogFunctionKind);
		Assert.True(Get<GameObject>(DialogPopup.Instance, "staffRollReviewButtonParentObject").activeSelf);
		DialogYesButton.DetectAndExecute();
		Assert.True(SaveDataManager.Instance.LoadNeverShowStaffRollReviewDialog());
		Settle("Title");
		Assert.Empty(EngineHost.Errors);
	}
}
