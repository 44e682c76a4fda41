/*
 * Starts the game twice on one save: the first start writes a current-version save and opens on
 * the logo, and once rank 5 and the seen opening are saved, the second start restores rank 5 and
 * opens on training.
 */
using UnityEngine;
using Xunit;

public class J01_StartTests : GameTest
{
	[Fact]
	public void FirstStartCreatesTheSaveAndTheNextStartLoadsIt()
	{
		StartGame();
		Assert.Empty(EngineHost.Errors);
		Assert.True(SaveDataManager.Instance.HasSaveData());
		Assert.False(SaveDataManager.Instance.DifferentVersionNo(GameScene.VersionNo));
		Assert.Equal("UI_Logo", ScreenId);

		UserData.NowRank = 5;
		UserData.IsOpeningAlreadyShowed = true;
		UserData.SaveAllUserData();
		EngineHost.ApplicationQuit();
		EngineHost.Reset();

		StartGame();
		Assert.Equal(5, UserData.NowRank);
		Assert.Equal("UI_Training", ScreenId);
		Assert.Empty(EngineHost.Errors);
	}
}
