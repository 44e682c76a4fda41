/*
 * Starts a new game from a story button on the title and finishes the opening. It checks that
 * training opens while the story screen stays on as an overlay, and that the overlay's finish
 * button closes it and saves the training tutorial as seen.
 */
using UnityEngine;
using Xunit;

public class J06_TutorialTests : GameTest
{
	[Fact]
	public void OpeningEndStartsTheTrainingTutorialAndFinishingItSavesIt()
	{
		StartGame();
		Press(FlowButton(new GameObject("NewGameButton"), "FlowLogic_ToStory", "Story"));
		Assert.Equal("UI_Story", ScreenId);
		Assert.Equal((1, 1), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));

		// An empty next screen id leaves the choice to FromStory, which picks training here.
		Press(FlowButton(new GameObject("NextSceneButton"), "FlowLogic_FromStory", ""));
		Assert.Equal("UI_Training", ScreenId);
		Assert.Equal((2, 1), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		var overlay = GameObject.Find("UIScreenParent/UI_Story");
		Assert.NotNull(overlay);
		var save = SaveDataManager.Instance;
		Assert.True(save.LoadIsTutorialShowed()[1]);
		Assert.True(save.LoadIsOpeningAlreadyShowed());
		Assert.False(save.LoadIsTrainingTutorialAlreadyShowed());

		var finish = new GameObject("FinishTutorialButton").AddComponent<Button_FinishTutorial>();
		finish.transform.SetParent(overlay.transform, false);
		finish.FinishTutorial();
		// One frame lets the overlay's removal take effect before the test looks for it.
		Frames(1);
		Assert.Null(GameObject.Find("UIScreenParent/UI_Story"));
		Assert.True(UserData.IsTrainingTutorialAlreadyShowed);
		Assert.True(save.LoadIsTrainingTutorialAlreadyShowed());
		Assert.True(save.LoadIsTrainingFase());
		Assert.Equal("UI_Training", ScreenId);
		Assert.Empty(EngineHost.Errors);
	}
}
