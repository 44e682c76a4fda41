// J21: banner and interstitial ads (the dummy ads of the Dummy ad mode stand for what is shown).
using Casual.Advertisements;
using UnityEngine;
using Xunit;

public class J21_AdsTests : ServiceJobTest
{
	GameObject footer, interstitial;

	void StartWithDummyAds()
	{
		StartGame(inspector: scene =>
		{
			var ads = GameScene.Get<AdManager>(scene);
			ads.adVisibleMode = AdManager.AdMode.Dummy;
			ads.dummyAdFooter = footer = new GameObject("DummyAdFooter");
			ads.dummyAdInterstitial = interstitial = new GameObject("DummyAdInterstitial");
			footer.SetActive(false);
			interstitial.SetActive(false);
		});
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
		StartWithDummyAds();
		Assert.Equal("UI_Logo", ScreenId);
		Assert.False(footer.activeSelf);

		StatusPrefab("Popup/StatusPopup");
		OpenStatus(5);
		Assert.NotNull(StatusPopup.Instance);
		Assert.True(footer.activeSelf);
		Assert.True(AdManager.isBannerAdShowing);
		Assert.False(interstitial.activeSelf);
		OpenStatus(1);
		Assert.True(interstitial.activeSelf);
		Assert.Empty(EngineHost.Errors);

		// A protein buyer's next start: no ad at all.
		UserData.isBuyProtein = true;
		SaveDataManager.Instance.SaveIsBuyProtein(true);
		EngineHost.ApplicationQuit();
		EngineHost.Reset();
		StartWithDummyAds();
		StatusPrefab("Popup/StatusPopup");
		OpenStatus(6);
		Assert.NotNull(StatusPopup.Instance);
		Assert.False(AdManager.Instance.CanRequest);
		Assert.False(footer.activeSelf);
		Assert.False(interstitial.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}
