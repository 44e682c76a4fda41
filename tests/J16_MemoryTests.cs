/*
 * Replays statue 3's story from the DetailView. The memory button opens a Memory dialog, and yes
 * switches to the Story screen in Memory state on Buddha story 3 and closes the dialog. The
 * story's next-scene flow then returns to DetailView, saves the story as seen and sets the state
 * to Training.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MainGameManager.GameState;

public class J16_MemoryTests : ScreenPrefabTest
{
	[Fact]
	public void MemoryReplaysTheStatuesStoryAndReturnsToTheDetailView()
	{
		DialogPopupPrefab("FlowLogic_ToStory");
		StartGame();
		UserData.IsOpeningAlreadyShowed = UserData.IsTrainingTutorialAlreadyShowed = true;
		UserData.WoodBuddhaQuantity[3] = 1;
		new GameObject("StatueButton").AddComponent<Button_StatueDetailView>().ViewStatueDetail(3);
		Flow("FlowLogic_Game", "DetailView", "DetailView");

		new GameObject("MemoryButton").AddComponent<Button_Memory>().ShowMemoryConfirmDialog();
		Assert.Equal(DialogPopup.DialogFunctionKind.Memory, DialogPopup.nowDialogFunctionKind);
		Assert.Contains("思い出", Get<Text>(DialogPopup.Instance, "detailTextObj").text);
		Frames(1);
		DialogYesButton.DetectAndExecute();
		Settle("Story");
		Assert.Null(GameObject.Find("DialogPopup"));
		Assert.Equal(State.Memory, MainGameManager.NowGameState);
		Assert.Equal(((int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY, 3), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));

		// The story's next-scene button.
		Flow("FlowLogic_FromStory", "", "DetailView");
		Assert.True(SaveDataManager.Instance.LoadIsBuddhaStoryShowed()[3]);
		Assert.Equal(State.Training, MainGameManager.NowGameState);
		Assert.Empty(EngineHost.Errors);
	}
}
