/*
 * Walks through the end of one cycle. The last normal story at rank and stage 5 opens the ending
 * select. Choosing ending 1 plays its story and records it as the last exit, and the end of that
 * story returns to Title with a new cycle saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MainGameManager.GameState;

public class J17_EndingTests : ScreenPrefabTest
{
	[Fact]
	public void ChosenEndingEndsTheCycleAndTransmigrates()
	{
		Wire<EndingSelectManager>(ScreenPrefab("EndingSelect"), 4);
		DialogPopupPrefab("FlowLogic_ToStory");
		StartGame();
		UserData.IsOpeningAlreadyShowed = UserData.IsTrainingTutorialAlreadyShowed = true;
		UserData.NowRank = UserData.NowStage = 5;
		// Ending 0 counts as seen, so its button is disabled and its finish marker is shown, while
		// ending 1 stays selectable and the true ending stays hidden.
		UserData.isEndingShowed[0] = true;
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
		UserData.NowStoryMinorID = 10;

		// The last normal story ends on the ending select screen.
		Flow("FlowLogic_FromStory", "", "EndingSelect");
		var select = EndingSelectManager.Instance;
		Assert.True(Get<GameObject[]>(select, "finishButtonObjects")[0].activeSelf);
		Assert.False(Get<Button[]>(select, "endingSelectButtons")[0].enabled);
		Assert.True(Get<Button[]>(select, "endingSelectButtons")[1].enabled);
		Assert.False(Get<GameObject>(select, "trueEndingButtonObject").activeSelf);
		Assert.Equal("父さんの救出を優先する", Get<Text[]>(select, "selectButtonText")[1].text);
		var save = SaveDataManager.Instance;
		// Entering the ending select saves a flag that is cleared again once the cycle restarts.
		Assert.True(save.LoadIsExitFromEndingSelect());

		new GameObject("Ending1").AddComponent<Button_EndingSelect>().ShowEndingSelectDialog(1);
		Assert.Equal("父さんの救出を優先する", Get<Text>(DialogPopup.Instance, "titleTextObj").text);
		Frames(1);
		DialogYesButton.DetectAndExecute();
		Settle("Story");
		Assert.Equal(State.SelectedEnding, MainGameManager.NowGameState);
		Assert.Equal(((int)StoryData.STORY_MAJOR_ID.ENDING, 1), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		Assert.Equal(1, save.LoadLastExitFromNormalEnding());

		// Not all three endings seen: the ending story leads to the title and a new cycle.
		Flow("FlowLogic_FromStory", "", "Title");
		Assert.Equal(new[] { true, true, false }, save.LoadIsEndingShowed()[..3]);
		Assert.Equal(1, save.LoadTransmigrationCount());
		// The new cycle resets rank and stage to 0 and restores 5 rerolls, and the last exit goes
		// back to -1.
		Assert.Equal((0, 0, 5), (save.LoadNowRank(), save.LoadNowStage(), save.LoadResetableCount()));
		Assert.Equal(-1, save.LoadLastExitFromNormalEnding());
		Assert.False(save.LoadIsExitFromEndingSelect());
		Assert.Empty(EngineHost.Errors);
	}
}
