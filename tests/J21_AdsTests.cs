// J21: banner and interstitial ads of the example's scene (AdMob with its placeholder unit ids); the ad
// plugin's log tells what it shows.
using System.Collections.Generic;
using System.Linq;
using Casual.Advertisements;
using UnityEngine;
using Xunit;

public class J21_AdsTests : ServiceJobTest
{
	readonly List<string> log = new List<string>();

	public J21_AdsTests() => Application.logMessageReceived += Log;

	void Log(string condition, string stackTrace, LogType type) => log.Add(condition);

	public override void Dispose()
	{
		Application.logMessageReceived -= Log;
		base.Dispose();
	}

	/// Opens the status popup `times` times; each opening asks for the banner and an interstitial.
	static void OpenStatus(int times)
	{
		var button = new GameObject("StatusButton").AddComponent<Button_Status>();
		for (var i = 0; i < times; i++)
		{
			button.ShowStatus();
			Frames(2);
		}
	}

	[Fact]
	public void StatusPopupsShowTheBannerAndTheSixthAnInterstitialUntilProteinIsBought()
	{
		StartGame();
		Assert.Equal("UI_Logo", ScreenId);

		StatusPrefab("Popup/StatusPopup");
		OpenStatus(5);
		Assert.NotNull(StatusPopup.Instance);
		Assert.Contains("GoogleMobileAds: banner admob-banner-footer show", log);
		Assert.True(AdManager.isBannerAdShowing);
		Assert.DoesNotContain("GoogleMobileAds: interstitial admob-interstitial show", log);
		OpenStatus(1);
		var shown = log.IndexOf("GoogleMobileAds: interstitial admob-interstitial show");
		Assert.True(shown >= 0);
		Assert.DoesNotContain("GoogleMobileAds: interstitial admob-interstitial destroy", log.Skip(shown));   // the ad on screen stays
		Assert.Empty(EngineHost.Errors);

		// A protein buyer's next start: no ad at all.
		UserData.isBuyProtein = true;
		SaveDataManager.Instance.SaveIsBuyProtein(true);
		EngineHost.ApplicationQuit();
		EngineHost.Reset();
		log.Clear();
		StartGame();
		StatusPrefab("Popup/StatusPopup");
		OpenStatus(6);
		Assert.NotNull(StatusPopup.Instance);
		Assert.False(AdManager.Instance.CanRequest);
		Assert.DoesNotContain(log, line => line.StartsWith("GoogleMobileAds") && line.EndsWith(" show"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void InTestModeTheBannerAndTheInterstitialAreAskedForWithTheTestDevices()
	{
		StartGame(inspector: scene =>
		{
			var ads = GameScene.Get<AdManager>(scene);
			ads.adVisibleMode = AdManager.AdMode.Test;
			ads.adMobTestDeviceIds = new[] { "test-device" };
		});
		Assert.Equal(2, log.Count(line => line == "GoogleMobileAds: test device test-device"));
		Assert.Empty(EngineHost.Errors);
	}
}
