using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Part = MuscleData.muscleType;

public class RankRulesTests : ScreenPrefabTest
{
	// Docking: the enemy's part goes to the battled position, white or (suntan route) black; best
	// docking when part and position match; the reroll from the 6th cycle, never for the face.
	[Theory]
	[InlineData(Part.LeftUpperArm, Part.LeftUpperArm, false, 0, 0, "Rank 1", true, false)]
	[InlineData(Part.RightUpperArm, Part.RightThigh, true, 6, 2, "Rank 3", false, true)]
	[InlineData(Part.Face, Part.Face, false, 7, 4, "Rank 15", true, false)]
	[InlineData(Part.None, Part.None, false, 6, 0, "Rank 1", true, true)]
	public void RankUpDocksThePartWhereItWasBattled(Part position, Part enemy, bool suntan, int cycles, int rank,
		string rankName, bool bestDocking, bool reroll)
	{
		J12_RankUpTests.RankUpScreenPrefab();
		StartGame();
		UserData.isSuntannedProgress = suntan;
		UserData.TransmigrationCount = cycles;
		UserData.NowRank = rank;
		var rankUp = J12_RankUpTests.OpenRankUp((int)position, (int)enemy);

		var docked = MuscleDataManager.Instance.muscleData[(int)position];
		Assert.Equal(suntan ? Part.None : enemy, docked.partsID);
		Assert.Equal(suntan ? enemy : Part.None, docked.blackPartsID);
		Assert.Contains("「" + rankName + "」", Get<Text>(rankUp, "explainText").text);
		Assert.Equal(bestDocking, Get<GameObject[]>(rankUp, "bestDockingObjects")[0].activeSelf);
		Assert.Equal(reroll, Get<GameObject>(rankUp, "resetMuscleObjects").activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	// The next battle, every position holding its own part but `empty`, whose part `holder` holds:
	// the abdominal part is kept for stage 1 only while another part is free (from the 3rd cycle, the
	// left upper arm first); at stage 1 it goes to the body when nothing else is missing; a hand
	// position with every hand and foot part used gets no part.
	[Theory]
	[InlineData(2, 0, Part.LeftUpperArm, Part.AbdominalMuscle, Part.LeftUpperArm, Part.AbdominalMuscle)]
	[InlineData(1, 1, Part.AbdominalMuscle, Part.None, Part.AbdominalMuscle, Part.AbdominalMuscle)]
	[InlineData(6, 3, Part.RightHand, Part.Face, Part.RightHand, Part.None)]
	public void TheNextBattleTakesAFreePartToAnEmptyPosition(int cycles, int stage, Part empty, Part holder, Part position, Part enemy)
	{
		StartGame();
		UserData.TransmigrationCount = cycles;
		UserData.NowStage = stage;
		var muscles = MuscleDataManager.Instance.muscleData;
		for (var i = 1; i < muscles.Length; i++) muscles[i].partsID = (Part)i;
		muscles[(int)empty].partsID = Part.None;
		if (holder != Part.None) muscles[(int)holder].partsID = empty;

		Assert.True(System.Threading.Tasks.Task.Run(MuscleDataManager.Instance.DecideBattleEnemyType).Wait(10000), "no enemy decided");
		Assert.Equal(((int)position, (int)enemy), (UserData.nowBattlingMusclePositionID, UserData.nowBattlingEnemyMuscleID));
		Assert.Equal((int)enemy, SaveDataManager.Instance.LoadNowBattlingEnemyMuscleID());
		Assert.Empty(EngineHost.Errors);
	}

	// The statue drawn on rank-up: ids NowStage*3..+2 without a gold copy (id 0 skipped at the very
	// first rank), 13 forced while 3, 4 and 8 have no wood copy, any id of the stage when all are
	// gold; the second copy is gold; ending 4 always gives wood statue 19.
	[Theory]
	[InlineData(0, 0, 0, -1, "", "", "1 2", 0)]
	[InlineData(0, 0, 1, -1, "", "", "0 1 2", 0)]
	[InlineData(1, 1, 0, -1, "5", "3 4", "5", 1)]
	[InlineData(4, 4, 0, -1, "", "", "13", 0)]
	[InlineData(4, 4, 0, -1, "3", "", "12 13 14", 0)]
	[InlineData(2, 2, 0, -1, "6 7 8", "6 7 8", "6 7 8", 1)]
	[InlineData(3, 3, 0, 4, "19", "", "19", 0)]
	public void NewBuddhaIsDrawnFromTheStageAndMadeGoldOnTheSecondCopy(int stage, int rank, int cycles, int endingId,
		string wood, string gold, string possibleIds, int material)
	{
		StartGame();
		for (var seed = 1; seed <= 8; seed++)
		{
			UserData.Init();
			UserData.NowStage = stage;
			UserData.NowRank = rank;
			UserData.TransmigrationCount = cycles;
			UserData.nowEndingID = endingId;
			foreach (var id in Ids(wood)) UserData.WoodBuddhaQuantity[id] = 1;
			foreach (var id in Ids(gold)) UserData.GoldBuddhaQuantity[id] = 1;
			Random.InitState(seed);

			RankManager.DataUpdateForGetNewBuddha();

			var got = UserData.lastGetStatueID;
			Assert.Contains(got, Ids(possibleIds));
			Assert.Equal(material, UserData.lastGetStatueMaterialID);
			var save = SaveDataManager.Instance;
			int hadWood = Ids(wood).Contains(got) ? 1 : 0, hadGold = Ids(gold).Contains(got) ? 1 : 0;
			Assert.Equal((hadWood + 1 - material, hadGold + material), (save.LoadWoodBuddhaQuantity()[got], save.LoadGoldBuddhaQuantity()[got]));
			Assert.Equal((rank + 1, stage + 1, got), (save.LoadNowRank(), save.LoadNowStage(), UserData.NowStoryMinorID));
			Assert.True(save.LoadIsTrainingFase());
		}
		Assert.Empty(EngineHost.Errors);
	}

	static System.Collections.Generic.List<int> Ids(string list)
	{
		return new System.Collections.Generic.List<int>(System.Array.ConvertAll(
			list.Split(' ', System.StringSplitOptions.RemoveEmptyEntries), int.Parse));
	}
}
