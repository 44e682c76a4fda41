/*
 * Tests the debug menu's actions, each on a new DebugButton. It checks the jump to ending select,
 * the save clear that restarts from the logo, and the full reset that wipes rank and achievements
 * and asks the host to quit. It also checks the toggle that stops gameplay saves but not settings,
 * and the phase switch that zeroes MP only when leaving battle.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

public class J33_DebugMenuTests : GameTest
{
	static DebugButton AddDebugButton() => new GameObject("DebugButton").AddComponent<DebugButton>();

	[Fact]
	public void DebugMenuJumpsToEndingSelectThenSaveClearStartsANewGameAndResetQuits()
	{
		StartGame();
		// A settings popup is opened first, so the check can show the debug popup opening beside
		// it rather than replacing it.
		PopupManager.CreatePopup("SettingPopup");
		var debug = AddDebugButton();
		debug.CreateDebugPopup();
		Assert.NotNull(GameObjectManager.GetUiPopupParentObj().transform.Find("DebugPopup"));
		Assert.NotNull(GameObjectManager.GetUiPopupParentObj().transform.Find("SettingPopup"));

		debug.GoToNowEndingSelect();
		RunUntil(() => ScreenId == "UI_EndingSelect");
		// The jump saves rank 5 and marks that the ending select was entered through the debug
		// menu.
		Assert.Equal(5, SaveDataManager.Instance.LoadNowRank());
		Assert.True(UserData.isExitFromEndingSelect);

		AddDebugButton().SaveClear();
		RunUntil(() => ScreenId == "UI_Logo");
		Assert.Equal(0, UserData.NowRank);
		Assert.False(UserData.isExitFromEndingSelect);

		UserData.NowRank = 3;
		SaveDataManager.Instance.SaveReleaseAchievement("4");
		// ResetUserData clears the save directly and requests quit instead of moving to another
		// screen.
		AddDebugButton().ResetUserData();
		Assert.Equal(0, SaveDataManager.Instance.LoadNowRank());
		Assert.Equal("", SaveDataManager.Instance.LoadReleaseAchievement());
		Assert.True(EngineHost.QuitRequested);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 3)]
	public void SaveIgnoreButtonTogglesWhetherGameplayIsSaved(int presses, int savedRank)
	{
		StartGame();
		var debug = AddDebugButton();
		// One press turns gameplay saving off, so rank stays 0. Two presses turn it back on, so
		// rank 3 is saved. The BGM mute setting is saved either way.
		for (var i = 0; i < presses; i++) debug.SaveIgnoreButton();
		SaveDataManager.Instance.SaveNowRank(3);
		SaveDataManager.Instance.SaveBgmIsMute(true);
		Assert.Equal(savedRank, SaveDataManager.Instance.LoadNowRank());
		Assert.True(SaveDataManager.Instance.LoadBgmIsMute());
	}

	[Theory]
	[InlineData(true, 50f)]
	[InlineData(false, 0f)]
	public void ChangePhaseOnlyTurnsBattleIntoTrainingWithNoMp(bool training, float mpAfter)
	{
		StartGame();
		UserData.IsTrainingFase = training;
		UserData.NowVirtueQuantity = 50f;
		// From battle, ChangePhase sets training and MP goes from 50 to 0. From training it stays
		// training and MP is kept.
		AddDebugButton().ChangePhase();
		Assert.True(UserData.IsTrainingFase);
		Assert.Equal(mpAfter, UserData.NowVirtueQuantity);
	}
}
