// J25: the daily login reward of the carrier ("official") build, stamped on the Status screen.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25_LoginRewardTests : ServiceJobTest
{
	/// A cold start of the carrier build: a new process (UserData at its defaults), the example's scene
	/// and the status screen it may show.
	void OfficialStart()
	{
		EngineHost.ApplicationQuit();
		EngineHost.Reset();
		foreach (var field in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		StatusPrefab("Screen/UI/UI_Status");
		StartGame(inspector: scene => Set(GameScene.Get<DebugManager>(scene), "carrierOfficialMode", true));
	}

	[Fact]
	public void YesterdaysPlayerGetsTheNextStampOnTheStatusScreenAndASecondLaunchKeepsIt()
	{
		StartGame();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.virtueCreateMax = 15;                                     // one login stamp so far
		UserData.lastShareRewardGetTime = DateTime.Now.AddDays(-1);        // the last login yesterday
		UserData.SaveAllUserData();

		OfficialStart();
		Assert.Equal("UI_Status", ScreenId);
		var status = StatusPopup.Instance;
		var stamps = Get<GameObject[]>(status, "stampObjects");
		RunUntil(() => stamps[1].activeSelf);                              // today's stamp is pushed

		Assert.Equal(20, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.Equal(DateTime.Today, DateTime.Parse(SaveDataManager.Instance.LoadLastShareRewardGetTime()).Date);
		Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(stamps, o => o.activeSelf));
		Assert.Equal("ログイン御朱印帳", Get<Text>(status, "vermilionSealNameText").text);
		Assert.All(Get<GameObject[]>(status, "officialHideObjects"), o => Assert.False(o.activeSelf));
		Assert.False(TimeManager.Instance.IsLogInRewardAvailable());       // the next one tomorrow

		// A second launch the same day goes to training and keeps the book.
		OfficialStart();
		Assert.Equal("UI_Training", ScreenId);
		Assert.Equal(20, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.Empty(EngineHost.Errors);
	}
}
