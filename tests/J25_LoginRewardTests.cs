// J25: the daily login reward of the carrier ("official") build, stamped on the Status screen.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25_LoginRewardTests : ServiceJobTest
{
	[Fact]
	public void ALoginAfterAMissedDayStartsTheStampBookAgainOnTheStatusScreen()
	{
		StartGame();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.virtueCreateMax = 25;                                     // three login stamps so far
		UserData.lastShareRewardGetTime = DateTime.Now.AddDays(-3);        // the last login three days ago
		UserData.SaveAllUserData();
		EngineHost.ApplicationQuit();
		EngineHost.Reset();

		StatusPrefab("Screen/UI/UI_Status");
		StartGame(inspector: scene => Set(GameScene.Get<DebugManager>(scene), "carrierOfficialMode", true));
		Assert.Equal("UI_Status", ScreenId);
		var status = StatusPopup.Instance;
		var stamps = Get<GameObject[]>(status, "stampObjects");
		RunUntil(() => stamps[0].activeSelf);                              // the reset book gets today's stamp

		Assert.Equal(15, UserData.virtueCreateMax);
		Assert.Equal(15, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.Equal(DateTime.Today, DateTime.Parse(SaveDataManager.Instance.LoadLastShareRewardGetTime()).Date);
		Assert.Equal(new[] { true, false, false, false, false }, Array.ConvertAll(stamps, o => o.activeSelf));
		Assert.Equal("ログイン御朱印帳", Get<Text>(status, "vermilionSealNameText").text);
		Assert.All(Get<GameObject[]>(status, "officialHideObjects"), o => Assert.False(o.activeSelf));
		Assert.False(TimeManager.Instance.IsLogInRewardAvailable());       // the next one tomorrow
		Assert.Empty(EngineHost.Errors);
	}
}
