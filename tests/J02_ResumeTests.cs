/*
 * Checks which screen and game state a restart resumes on, from flags saved before the quit. The
 * replay test restarts twice to show that the first resume clears a one-time flag in the save. The
 * theory walks a priority ladder of exit flags, with each row turning off one more of the higher
 * flags.
 */
using UnityEngine;
using Xunit;

public class J02_ResumeTests : GameTest
{
	/// <summary>
	/// Writes every user value, quits and resets the engine before starting again, so the
	/// assertions that follow see only what the save restores.
	/// </summary>
	void SaveAndRestart()
	{
		UserData.SaveAllUserData();
		EngineHost.ApplicationQuit();
		EngineHost.Reset();
		StartGame();
	}

	[Fact]
	public void ExitDuringTheRankUpStoryReplaysItOnceThenResumesTraining()
	{
		StartGame();
		UserData.NowRank = 3;
		UserData.IsOpeningAlreadyShowed = true;
		UserData.isIllegalExitFromGetBuddha = true;
		SaveAndRestart();

		Assert.Equal("UI_Story", ScreenId);
		Assert.Equal(MainGameManager.GameState.StoryAfterRankUp, MainGameManager.NowGameState);
		Assert.Equal((3, 6), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		Assert.False(SaveDataManager.Instance.LoadIsIllegalExitFromGetBuddha());
		Assert.Empty(EngineHost.Errors);

		// Nothing is saved between these two starts, so the training screen here can only come
		// from the save that the first resume rewrote with the exit flag off.
		EngineHost.Reset();
		StartGame();
		Assert.Equal("UI_Training", ScreenId);
		Assert.Equal(3, UserData.NowRank);
	}

	// Each row also sets every flag of the lower priorities, so the first match must win.
	[Theory]
	[InlineData(1, true, true, true, true, 1, "UI_Story", MainGameManager.GameState.SelectedEnding, 3)]
	[InlineData(-1, true, true, true, true, 1, "UI_EndingSelect", MainGameManager.GameState.SelectedEnding, 3)]
	[InlineData(-1, false, true, true, true, 1, "UI_Story", MainGameManager.GameState.StoryAfterRankUp, 3)]
	[InlineData(-1, false, false, true, true, 1, "UI_Training", MainGameManager.GameState.Training, 3)]
	[InlineData(-1, false, false, true, false, 1, "UI_Battle", MainGameManager.GameState.Sculpture, 3)]
	[InlineData(-1, false, false, false, true, 1, "UI_Logo", MainGameManager.GameState.Init, 3)]
	[InlineData(-1, false, false, false, true, 0, "UI_Logo", MainGameManager.GameState.Init, 0)]
	public void GameStartPicksTheFirstMatchingResume(int lastExitFromNormalEnding, bool exitFromEndingSelect,
		bool illegalExitFromGetBuddha, bool openingShowed, bool trainingFase, int transmigration,
		string screen, MainGameManager.GameState state, int rankAfter)
	{
		StartGame();
		UserData.NowRank = 3;
		UserData.isBuyProtein = true;
		UserData.lastExitFromNormalEnding = lastExitFromNormalEnding;
		UserData.isExitFromEndingSelect = exitFromEndingSelect;
		UserData.isIllegalExitFromGetBuddha = illegalExitFromGetBuddha;
		UserData.IsOpeningAlreadyShowed = openingShowed;
		UserData.IsTrainingFase = trainingFase;
		UserData.TransmigrationCount = transmigration;
		SaveAndRestart();

		Assert.Equal(screen, ScreenId);
		Assert.Equal(state, MainGameManager.NowGameState);
		// Only the last row, with a transmigration count of 0, expects the saved rank to fall from
		// 3 to 0, and the protein purchase is expected to survive exactly when the rank does.
		Assert.Equal(rankAfter, SaveDataManager.Instance.LoadNowRank());
		Assert.Equal(rankAfter != 0, SaveDataManager.Instance.LoadIsBuyProtein());
		// Only a positive ending number resumes into that ending's story, using the number as its
		// minor id; -1 means no exit from an ending.
		if (lastExitFromNormalEnding > 0)
			Assert.Equal(((int)StoryData.STORY_MAJOR_ID.ENDING, lastExitFromNormalEnding), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		Assert.Empty(EngineHost.Errors);
	}
}
