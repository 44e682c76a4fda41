/*
 * Tests screen-view and share tracking. On a normal build each call is recorded on
 * SimpleGoogleAnalytics.Instance.analytics as a string. In carrier official mode no call is sent,
 * although nowUIName is still updated. The theory shows how the screen-view name is built from the
 * cycle count, the screen and its stage or story.
 */
using Dortefen.Analytics;
using UnityEngine;
using Xunit;

public class J31_AnalyticsTests : GameTest
{
	[Fact]
	public void OnAndroidScreenViewsAndSharesAreSentButAnOfficialBuildSendsNothing()
	{
		StartGame();
		// The recorder is taken from the running instance. After the reset it is read again,
		// because the new start makes a new one.
		var calls = SimpleGoogleAnalytics.Instance.analytics.Calls;
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Training);
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Status);
		new GameObject("ShareButton").AddComponent<Button_Share>().OpenTwitter();
		Assert.Equal(new[] { "TrackScreenview(0_Training_1)", "TrackScreenview(0_Status)", "TrackEvent(Twitter, Status, Share, 0)" }, calls);

		EngineHost.Reset();
		StartGame(inspector: scene => Set(GameScene.Get<DebugManager>(scene), "carrierOfficialMode", true));
		calls = SimpleGoogleAnalytics.Instance.analytics.Calls;
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Training);
		new GameObject("ShareButton").AddComponent<Button_Share>().OpenTwitter();
		// Even a screen-tracking component added to the scene sends nothing in official mode.
		new GameObject("Screen").AddComponent<AnalyticsTrackScreen>().screenName = "Title";
		Frames(1);
		Assert.Equal("Training", CommonUtil.nowUIName);
		Assert.Empty(calls);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(CommonUtil.UINameType.Training, "1_Training_3")]
	[InlineData(CommonUtil.UINameType.Story, "1_Story_4_5")]
	[InlineData(CommonUtil.UINameType.Status, "1_Status")]
	public void OnAPhoneTheScreenViewNamesTheCycleTheScreenAndItsStageOrStory(CommonUtil.UINameType screen, string sent)
	{
		StartGame();
		UserData.TransmigrationCount = 1;
		UserData.NowStage = 2;
		UserData.NowStoryMajorID = 4;
		UserData.NowStoryMinorID = 5;
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(screen);
		Assert.Equal(new[] { "TrackScreenview(" + sent + ")" }, SimpleGoogleAnalytics.Instance.analytics.Calls);
		Assert.Equal(screen.ToString(), CommonUtil.nowUIName);
	}
}
