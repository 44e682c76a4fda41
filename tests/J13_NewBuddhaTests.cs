/*
 * Presses the RankUp close button while the state is RankUp and checks what the to-story flow
 * saves: a new wood statue, rank and stage 1, the training phase back on, the illegal-exit flag
 * off, the docked muscle, and the next normal story queued in StoryAfterRankUp state.
 */
using UnityEngine;
using Xunit;
using State = MainGameManager.GameState;

public class J13_NewBuddhaTests : ScreenPrefabTest
{
	[Fact]
	public void ClosingTheRankUpGivesAStatueAndSavesTheDockedMuscle()
	{
		StartGame();
		UserData.IsTrainingFase = false;
		UserData.isIllegalExitFromGetBuddha = true;
		MuscleDataManager.Instance.muscleData[(int)MuscleData.muscleType.LeftUpperArm].partsID = MuscleData.muscleType.LeftUpperArm;
		MainGameManager.NowGameState = State.RankUp;

		// The RankUp screen's close button.
		FlowButton(new GameObject("CloseButton"), "FlowLogic_ToStory", "Story").OnThisPress();
		Settle("Story");

		var save = SaveDataManager.Instance;
		var statue = UserData.lastGetStatueID;
		// The statue ID is random, so either 1 or 2 is accepted.
		Assert.Contains(statue, new[] { 1, 2 });
		Assert.Equal((0, 1, 0), (UserData.lastGetStatueMaterialID, save.LoadWoodBuddhaQuantity()[statue], save.LoadGoldBuddhaQuantity()[statue]));
		Assert.Equal((1, 1), (save.LoadNowRank(), save.LoadNowStage()));
		Assert.True(save.LoadIsTrainingFase());
		Assert.False(save.LoadIsIllegalExitFromGetBuddha());
		Assert.Equal((int)MuscleData.muscleType.LeftUpperArm, save.LoadMusclePartsID()[(int)MuscleData.muscleType.LeftUpperArm]);
		Assert.Equal(State.StoryAfterRankUp, MainGameManager.NowGameState);
		Assert.Equal(((int)StoryData.STORY_MAJOR_ID.STORY, 2), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		Assert.Empty(EngineHost.Errors);
	}
}
