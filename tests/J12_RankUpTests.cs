/*
 * Drives the RankUp screen from the end of the Buddha story and checks the first docking, then a
 * reroll. RankUpScreenPrefab must run before StartGame so the screen exists when the flow opens
 * it. OpenRankUp fills the UserData fields the story flow reads and blocks until the close button
 * is active, which marks the end of the docking sequence. The test then spends one reroll and
 * compares the newly docked pair with the saved one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MainGameManager.GameState;

public class J12_RankUpTests : ScreenPrefabTest
{
	/// The RankUp screen prefab; the objects the scene shows later start hidden.
	internal static void RankUpScreenPrefab()
	{
		var rankUp = Wire<RankUpManager>(ScreenPrefab("RankUp"), 2);
		// Hiding these first means each later activeSelf assertion proves the screen turned the
		// object on itself.
		foreach (var name in new[] { "windowObjects", "closeButton", "resetMuscleObjects", "invisibleButtonObject", "intensiveLineObject", "resultEffectObject" })
			Get<GameObject>(rankUp, name).SetActive(false);
		foreach (var best in Get<GameObject[]>(rankUp, "bestDockingObjects")) best.SetActive(false);
		Get<GameObject>(rankUp, "resultHero").name = "ResultHero"; // ResetMuscle finds it by name
		PlayerCharacterPrefab().AddComponent<Animator>();
	}

	/// The end of the Buddha story: FromStory opens the RankUp screen, which docks the part.
	internal static RankUpManager OpenRankUp(int position, int enemy)
	{
		UserData.IsOpeningAlreadyShowed = true;
		UserData.IsTrainingTutorialAlreadyShowed = true;
		UserData.IsTrainingFase = false;
		UserData.nowBattlingMusclePositionID = position;
		UserData.nowBattlingEnemyMuscleID = enemy;
		// The story major and minor IDs select which story just ended; the minor ID is one past
		// the current rank.
		MainGameManager.NowGameState = State.BuddhaStory;
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
		UserData.NowStoryMinorID = UserData.NowRank + 1;
		Flow("FlowLogic_FromStory", "", "RankUp");
		var rankUp = RankUpManager.Instance;
		RunUntil(() => Get<GameObject>(rankUp, "closeButton").activeSelf);
		return rankUp;
	}

	[Fact]
	public void PurifiedMuscleDocksOntoTheHeroAndTheRerollDocksANewOne()
	{
		RankUpScreenPrefab();
		DialogPopupPrefab();
		StartGame();
		UserData.TransmigrationCount = 6;
		// Position and enemy are the same part, so the captured muscle docks into its own slot.
		var rankUp = OpenRankUp((int)MuscleData.muscleType.LeftUpperArm, (int)MuscleData.muscleType.LeftUpperArm);

		var muscles = MuscleDataManager.Instance.muscleData;
		Assert.Equal(MuscleData.muscleType.LeftUpperArm, muscles[(int)MuscleData.muscleType.LeftUpperArm].partsID);
		// Docking clears both battle IDs back to 0.
		Assert.Equal((0, 0), (UserData.nowBattlingMusclePositionID, UserData.nowBattlingEnemyMuscleID));
		Assert.Equal("LeftUpperArmが仲間に加わり、\n大胸筋が「Rank 1」に進化した！", Get<Text>(rankUp, "explainText").text);
		Assert.True(Get<GameObject>(rankUp, "windowObjects").activeSelf);
		Assert.True(Get<GameObject[]>(rankUp, "bestDockingObjects")[0].activeSelf);
		Assert.True(Get<GameObject>(rankUp, "resetMuscleObjects").activeSelf);

		// Reroll: the spell dialog, yes, the ad, then a tap on the full-screen button.
		new GameObject("ResetMuscleButton").AddComponent<Button_ResetMuscle>().ShowResetMuscleDialog();
		Assert.Equal("リセマラ！", Get<Text>(DialogPopup.Instance, "yesButtonText").text);
		DialogYesButton.DetectAndExecute();
		Assert.True(Get<GameObject>(rankUp, "invisibleButtonObject").activeSelf);
		// The full-screen button is shown at once but only becomes tappable later, so the tap
		// waits for it.
		RunUntil(() => Get<Button>(rankUp, "invisibleButton").interactable);
		Object.FindObjectOfType<Button_ResetMuscle>().OnClickInvisibleButton();

		var save = SaveDataManager.Instance;
		Assert.Equal(4, save.LoadResetableCount());
		Assert.False(Get<GameObject>(rankUp, "resetMuscleObjects").activeSelf);
		// The rerolled pair is random, so it is read from the save, and UserData must agree with
		// it.
		int position = save.LoadNowBattlingMusclePositionID(), enemy = save.LoadNowBattlingEnemyMuscleID();
		Assert.Equal((position, enemy), (UserData.nowBattlingMusclePositionID, UserData.nowBattlingEnemyMuscleID));
		RunUntil(() => Get<GameObject>(rankUp, "closeButton").activeSelf);
		Assert.Equal((MuscleData.muscleType)enemy, muscles[position].partsID);
		// If the reroll lands on the same slot, the new part overwrites it, so the old slot is
		// checked for None only otherwise.
		if (position != (int)MuscleData.muscleType.LeftUpperArm)
			Assert.Equal(MuscleData.muscleType.None, muscles[(int)MuscleData.muscleType.LeftUpperArm].partsID);
		Assert.Empty(EngineHost.Errors);
	}
}
