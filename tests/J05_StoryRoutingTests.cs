/*
 * Exercises the two story flow logics. The fact runs ToStory and then FromStory through buttons on
 * a resumed training screen. The theories run each logic's pre-process on its own: they set the
 * game state, rank, endings seen and story ids, then read back the chosen screen, state, story
 * pair and rank.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;
using State = MainGameManager.GameState;

public class J05_StoryRoutingTests : GameTest
{
	/// <summary>
	/// Adds a component of type T under the current screen and gives it a TextAsset named after the
	/// flow logic, which is how the button names the logic it runs.
	/// </summary>
	static T Button<T>(string name, string flowLogic) where T : Component
	{
		var screen = GameObject.Find("UIScreenParent/" + ScreenId);
		var button = new GameObject(name).AddComponent<T>();
		button.transform.SetParent(screen.transform, false);
		Set(button, "flowLogic", new TextAsset { name = flowLogic });
		return button;
	}

	/// <summary>
	/// Steps the enumerator to its end in one call; the loop ignores each yielded value, so nested
	/// enumerators and waits are neither run nor honoured.
	/// </summary>
	static void Run(System.Collections.IEnumerator process)
	{
		while (process.MoveNext()) { }
	}

	/// <summary>
	/// Clears the two static after-battle-start flags; both story tests call this right after the
	/// flow may have entered the battle.
	/// </summary>
	static void ResetBattleStartFlags()
	{
		SculptureManager.isImmediatelyAfterBattleStart = false;
		BattleAnimationManager.isImmediatelyAfterBattleStart = false;
	}

	[Fact]
	public void TrainingClearPlaysTheAfterTrainingStoryThenGoesToBattle()
	{
		StartGame();
		UserData.NowRank = 2;
		UserData.IsOpeningAlreadyShowed = true;
		UserData.NowVirtueQuantity = 40;
		UserData.NowStamina = 10;
		UserData.SaveAllUserData();
		EngineHost.Reset();
		StartGame();
		Assert.Equal("UI_Training", ScreenId);

		var toStory = Button<PageFlowButton>("StageClearButton", "FlowLogic_ToStory");
		Set(toStory, "nextSceenId", "Story");
		Press(toStory);
		Assert.Equal("UI_Story", ScreenId);
		// At rank 2, training clear is expected to select minor story 5.
		Assert.Equal(((int)StoryData.STORY_MAJOR_ID.STORY, 5), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));

		Press(Button<PageMultiFlowButton>("NextSceneButton", "FlowLogic_FromStory"));
		ResetBattleStartFlags();
		Assert.Equal("UI_Battle", ScreenId);
		Assert.Equal(State.Sculpture, MainGameManager.NowGameState);
		Assert.Null(GameObject.Find("UIScreenParent/UI_Story"));
		Assert.True(GameObject.Find("UI_Battle/Base_Header") != null);
		var save = SaveDataManager.Instance;
		// Index 5 of the story-seen flags is the minor id that was just shown.
		Assert.True(save.LoadIsStoryShowed()[5]);
		Assert.False(save.LoadIsTrainingFase());
		// Entering the battle is expected to save 0 MP, full stamina and the training phase off.
		Assert.Equal(0f, save.LoadNowVirtue());
		Assert.Equal(UserData.MaxStamina, save.LoadNowStamina());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row gives the state, rank, head route, endings seen and starting story pair, then the
	/// expected state, pair and rank. For example, RankUp at rank 2 goes to story (3, 6) at rank 3,
	/// but with the head route on it stays RankUp with story (6, 4) at rank 2.
	/// </summary>
	[Theory]
	[InlineData(State.Training, 2, false, 0, 1, 1, State.StoryAfterTraining, 3, 5, 2)]
	[InlineData(State.Sculpture, 2, false, 0, 1, 1, State.BuddhaStory, 4, 3, 2)]
	[InlineData(State.RankUp, 2, false, 0, 1, 1, State.StoryAfterRankUp, 3, 6, 3)]
	[InlineData(State.RankUp, 2, true, 0, 1, 1, State.RankUp, 6, 4, 2)]
	[InlineData(State.DetailView, 2, false, 0, 3, 7, State.Memory, 4, 7, 2)]
	[InlineData(State.NewGameStart, 0, false, 0, 1, 5, State.NewGameStart, 1, 1, 0)]
	[InlineData(State.Init, 0, false, 0, 1, 5, State.Init, 1, 5, 0)]
	[InlineData(State.Sculpture, 2, false, 3, 1, 1, State.Sculpture, 5, 4, 2)]
	[InlineData(State.RankUp, 2, false, 3, 1, 1, State.RankUp, 6, 4, 3)]
	[InlineData(State.Training, 2, false, 3, 1, 1, State.Training, 1, 1, 2)]
	[InlineData(State.Training, 2, false, 3, 5, 3, State.StoryAfterTraining, 3, 5, 2)]
	public void ToStoryPicksTheStoryByGameState(State state, int rank, bool headRoute, int endingsSeen, int major, int minor,
		State stateAfter, int majorAfter, int minorAfter, int rankAfter)
	{
		StartGame();
		MainGameManager.NowGameState = state;
		UserData.NowRank = rank;
		UserData.isGetHeadRoute = headRoute;
		// Marks the first endingsSeen endings as shown. With 3 seen, the Sculpture and RankUp rows
		// switch to major 5 and 6 stories, and Training at story (1, 1) keeps its pair.
		for (var i = 0; i < endingsSeen; i++) UserData.isEndingShowed[i] = true;
		UserData.NowStoryMajorID = major;
		UserData.NowStoryMinorID = minor;

		// Every row expects the Story screen id to come back unchanged.
		var logic = new FlowLogic_ToStory { NextScreenId = "Story", MonoBehaviourObject = PageFlowManager.Instance };
		Run(logic.ExecutePreProcess());

		Assert.Equal("Story", logic.NextScreenId);
		Assert.Equal(stateAfter, MainGameManager.NowGameState);
		Assert.Equal((majorAfter, minorAfter), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		Assert.Equal(rankAfter, UserData.NowRank);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row gives the story shown, state, opening flag and endings seen, then the next screen
	/// and the expected state and pair. For example, ending story (5, 1) leads to Title and resets
	/// to Init with (1, 1), while (5, 3) leads to Battle with the pair zeroed.
	/// </summary>
	[Theory]
	[InlineData(3, 10, State.StoryAfterTraining, true, 0, "EndingSelect", State.StoryAfterTraining, 3, 10)]
	[InlineData(5, 4, State.Sculpture, true, 3, "Logo", State.Init, 1, 1)]
	[InlineData(6, 1, State.Init, true, 0, "", State.Init, 6, 1)]
	[InlineData(6, 2, State.SelectedEnding, true, 2, "Training", State.SelectedEnding, 6, 2)]
	[InlineData(6, 3, State.Training, true, 3, "RankUp", State.RankUp, 6, 3)]
	[InlineData(6, 4, State.RankUp, true, 3, "EndingSelect", State.RankUp, 6, 4)]
	[InlineData(5, 3, State.SelectedEnding, true, 0, "Battle", State.Sculpture, 0, 0)]
	[InlineData(5, 1, State.SelectedEnding, true, 0, "Title", State.Init, 1, 1)]
	[InlineData(5, 2, State.SelectedEnding, true, 2, "Story", State.SelectedEnding, 6, 2)]
	[InlineData(1, 1, State.Init, false, 0, "Training", State.Init, 1, 1)]
	[InlineData(3, 1, State.StoryAfterTraining, true, 0, "Battle", State.Sculpture, 3, 1)]
	[InlineData(4, 3, State.BuddhaStory, true, 0, "RankUp", State.RankUp, 4, 3)]
	[InlineData(3, 6, State.StoryAfterRankUp, true, 0, "Training", State.Training, 3, 6)]
	[InlineData(4, 3, State.Memory, true, 0, "DetailView", State.Training, 4, 3)]
	public void FromStoryMarksTheStorySeenAndPicksTheNextScreen(int major, int minor, State state, bool openingShowed, int endingsSeen,
		string screen, State stateAfter, int majorAfter, int minorAfter)
	{
		StartGame();
		MainGameManager.NowGameState = state;
		UserData.IsOpeningAlreadyShowed = openingShowed;
		for (var i = 0; i < endingsSeen; i++) UserData.isEndingShowed[i] = true;
		UserData.NowStoryMajorID = major;
		UserData.NowStoryMinorID = minor;

		var logic = new FlowLogic_FromStory { NextScreenId = "", MonoBehaviourObject = PageFlowManager.Instance };
		Run(logic.ExecutePreProcess());
		// FromStory can enter the battle, so the battle-start flags are cleared before the next
		// row runs.
		ResetBattleStartFlags();

		Assert.Equal(screen, logic.NextScreenId);
		Assert.Equal(stateAfter, MainGameManager.NowGameState);
		Assert.Equal((majorAfter, minorAfter), (UserData.NowStoryMajorID, UserData.NowStoryMinorID));
		var save = SaveDataManager.Instance;
		// Picks the seen-flag array kept for the story's major id, 3 to 6; other majors have no
		// array to check.
		var seen = major == 3 ? save.LoadIsStoryShowed() : major == 4 ? save.LoadIsBuddhaStoryShowed()
			: major == 5 ? save.LoadIsEndingStoryShowed() : major == 6 ? save.LoadIsOtherStoryShowed() : null;
		if (seen != null) Assert.True(seen[minor]);
		Assert.Empty(EngineHost.Errors);
	}
}
