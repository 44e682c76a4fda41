/*
 * Tests of the save layer. One test round-trips one value of each kind UserData holds, another
 * checks that InitSave deletes exactly the keys named in SaveKeyConst, and a third restarts with a
 * different verNo to check that the old save is wiped. Values are written with SaveAllUserData and
 * read back with Load after UserData.Init has cleared memory, so an assertion passes only if the
 * value went through PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveRulesTests : GameTest
{
	[Fact]
	public void SaveAllUserDataThenLoadRestoresEveryKindOfValue()
	{
		StartGame();
		UserData.NowVirtueQuantity = 12.5f;
		UserData.NowRank = 4;
		UserData.TransmigrationCount = 2;
		UserData.IsTrainingFase = false;
		UserData.GoldBuddhaQuantity[7] = 2;
		UserData.isEndingShowed[1] = true;
		UserData.isStoryShowed[5] = true;
		// The time carries seconds, so the round trip must keep at least second precision.
		UserData.LastActiveTime = new DateTime(2020, 1, 2, 3, 4, 5);
		UserData.isBuyProtein = true;
		UserData.nowFace = FaceData.FacePattern.TypeC;
		UserData.faceData.isAdded[2] = true;
		UserData.lastExitFromNormalEnding = 2;
		UserData.virtueCreateMax = 20;                                    // more than a new game's 10
		UserData.NowVirtuePositionsOnField[14] = new Vector2(1, 2);
		UserData.SaveAllUserData();
		SaveDataManager.Instance.SaveFieldVirtuePositions(UserData.NowVirtuePositionsOnField);   // as going to the collection does

		// Clearing memory first ensures the asserts see loaded values, not leftovers from the
		// writes above.
		UserData.Init();
		SaveDataManager.Instance.Load();

		Assert.Equal(12.5f, UserData.NowVirtueQuantity);
		Assert.Equal(4, UserData.NowRank);
		Assert.Equal(2, UserData.TransmigrationCount);
		Assert.False(UserData.IsTrainingFase);
		Assert.Equal(2, UserData.GoldBuddhaQuantity[7]);
		Assert.True(UserData.isEndingShowed[1]);
		Assert.True(UserData.isStoryShowed[5]);
		Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), UserData.LastActiveTime);
		Assert.True(UserData.isBuyProtein);
		Assert.Equal(FaceData.FacePattern.TypeC, UserData.nowFace);
		Assert.True(UserData.faceData.isAdded[2]);
		Assert.Equal(2, UserData.lastExitFromNormalEnding);
		Assert.Equal(new Vector2(1, 2), UserData.NowVirtuePositionsOnField[14]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void InitSaveDeletesEveryKeyOfSaveKeyConstAndNoOther()
	{
		StartGame();
		// Reads every public static field of SaveKeyConst as a key string; the cast throws if any
		// field is not a string.
		var keys = typeof(SaveDataManager.SaveKeyConst).GetFields().Select(f => (string)f.GetValue(null)).ToArray();
		foreach (var key in keys) PlayerPrefs.SetString(key, "x");
		// A foreign key shows that InitSave removes only save keys instead of clearing all of
		// PlayerPrefs.
		PlayerPrefs.SetString("notASaveKey", "x");

		SaveDataManager.Instance.InitSave();

		Assert.False(SaveDataManager.Instance.HasSaveData());
		Assert.All(keys, key => Assert.False(PlayerPrefs.HasKey(key), key));
		Assert.True(PlayerPrefs.HasKey("notASaveKey"));
	}

	[Fact]
	public void RestartWithAnotherVersionNoStartsANewSave()
	{
		StartGame();
		UserData.NowRank = 4;
		UserData.IsOpeningAlreadyShowed = true;
		UserData.isBuyProtein = true;
		UserData.SaveAllUserData();
		// The save stays in PlayerPrefs while the engine state is reset, and the rebuilt scene
		// below declares version 1.0.3.
		EngineHost.Reset();

		Scene = GameScene.Build();
		GameScene.Get<CommonDataStorage>(Scene).verNo = "1.0.3";
		Frames(3);
		// The start-up flow must run to completion before the wiped save and the logo screen can
		// be checked.
		RunUntil(() => !Dortefen.PageFlow.PageFlowManager.Instance.IsPageFlowExecute);

		Assert.Equal(0, UserData.NowRank);
		Assert.Equal(0, SaveDataManager.Instance.LoadNowRank());
		Assert.False(SaveDataManager.Instance.LoadIsBuyProtein());
		Assert.Equal("UI_Logo", ScreenId);
		// After the restart the stored version number is the new one, so a later start with 1.0.3
		// keeps the save.
		Assert.False(SaveDataManager.Instance.DifferentVersionNo("1.0.3"));
		Assert.Empty(EngineHost.Errors);
	}
}
