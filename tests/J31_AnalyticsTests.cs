using Dortefen.Analytics;
using UnityEngine;
using Xunit;

public class J31_AnalyticsTests : GameTest
{
	[Fact]
	public void OnADesktopPlatformScreensAreNamedButNothingIsSent()
	{
		StartGame();
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Training);
		SimpleGoogleAnalytics.Instance.TrackEvent("EndingSelect", "0", "1", 0);
		Assert.Equal("Training", CommonUtil.nowUIName);
		Assert.Empty(SimpleGoogleAnalytics.Instance.analytics.Calls);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(CommonUtil.UINameType.Training, "1_Training_3")]
	[InlineData(CommonUtil.UINameType.Battle, "1_Battle_3")]
	[InlineData(CommonUtil.UINameType.Story, "1_Story_4_5")]
	[InlineData(CommonUtil.UINameType.Status, "1_Status")]
	[InlineData(CommonUtil.UINameType.OraclePopup, "1_OraclePopup")]
	public void OnAPhoneTheScreenViewNamesTheCycleTheScreenAndItsStageOrStory(CommonUtil.UINameType screen, string sent)
	{
		StartGame();
		SimpleGoogleAnalytics.Instance.CanRequest = true; // as GameInitManager leaves it on Android/iOS
		UserData.TransmigrationCount = 1;
		UserData.NowStage = 2;
		UserData.NowStoryMajorID = 4;
		UserData.NowStoryMinorID = 5;
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(screen);
		Assert.Equal(new[] { "TrackScreenview(" + sent + ")" }, SimpleGoogleAnalytics.Instance.analytics.Calls);
		Assert.Equal(screen.ToString(), CommonUtil.nowUIName);
	}
}
