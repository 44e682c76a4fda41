/*
 * Runs the ending story's staff roll on a Story screen that also carries the staff roll manager
 * and controller. Page 2 starts the scroll with the first alive animal shown. The mouse stays down
 * until both the scroll view and the staff roll stop, after which the last dead animal and the
 * ending animator appear. The staff-roll button then opens the review dialog, and yes saves the
 * never-show flag and leads to Title.
 */
using UnityEngine;
using Xunit;

public class J18_StaffRollTests : ScreenPrefabTest
{
	/// The Story screen with the staff roll manager and controller (animals ride the scroll view up to
	/// the marker).
	static StaffRollController StaffRollScreenPrefab()
	{
		var story = StoryScreenPrefab(screen => Wire<StoryManager>(screen, 6));
		Get<GameObject>(story, "contentObj").AddComponent<ScrollViewController>();
		foreach (var name in new[] { "fadeObject", "skipButton", "tutorialArrow" }) Get<GameObject>(story, name).SetActive(false);
		var screen = story.gameObject;
		screen.AddComponent<StaffRollManager>();
		Asset("StaffRollText", Prefab("Prefabs/Story/StaffRollParent"));

		var controller = Wire<StaffRollController>(screen, 5);
		// Dead animals and the ending animator start hidden, so their later activeSelf checks show
		// the controller switched them on.
		foreach (var dead in Get<GameObject[]>(controller, "deadAnimals")) dead.SetActive(false);
		// Moved under the scroll view while keeping their local values, the alive animals travel
		// with it.
		foreach (var alive in Get<GameObject[]>(controller, "aliveAnimals")) alive.transform.SetParent(story.scrollViewObject.transform, false);
		Get<Transform>(controller, "animalDeadPositionObj").localPosition = new Vector3(0, 600, 0);
		Get<Animator>(controller, "endingAnimator").gameObject.SetActive(false);
		return controller;
	}

	[Fact]
	public void StaffRollScrollsToTheEndThenAsksForAReviewAndMovesOn()
	{
		StaffRollScreenPrefab();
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
		// The mouse is released only after the wait, so the whole roll runs with the screen held.
		Input.SetMouse(Vector3.zero, true);
		RunUntil(() => !manager.isScrollViewMoving && !manager.isStaffRollMoving, 2400);
		Input.SetMouse(Vector3.zero, false);
		Frames(2);
		Assert.True(Get<GameObject[]>(controller, "deadAnimals")[4].activeSelf);
		var ending = Get<Animator>(controller, "endingAnimator");
		Assert.True(ending.gameObject.activeSelf);
		// The animator state is compared by the hash of its short name.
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
