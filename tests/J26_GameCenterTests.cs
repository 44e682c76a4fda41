using System.Linq;
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

public class J26_GameCenterTests : GameTest
{
	static string Released() => SaveDataManager.Instance.LoadReleaseAchievement();

	static int[] NewlyReleased() =>
		AchievementManager.Instance.GetNewReleaseAchievementList().Cast<AchievementManager.AchievementData>().Select(a => a.no).ToArray();

	[Fact]
	public void StoryEndReleasesReachedAchievementsOnceAndDebugButtonsReleaseAndResetAll()
	{
		StartGame(nextScreenId: "Training");                               // a returning player signs in
		// The end of the story after the true ending sends the achievements reached so far.
		UserData.NowRank = 5;
		UserData.TotalVirtueQuantity = 101;
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
		UserData.NowStoryMinorID = 2;
		PageFlowManager.Instance.Flow(PageFlowManager.Instance.CreateFlowLogic("FlowLogic_FromStory", "", true, true),
			PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Assert.Equal("UI_Training", ScreenId);
		Assert.Equal("1,4,5", Released());
		Assert.Equal(new[] { "ReportProgress(1, 100)", "ReportProgress(4, 100)", "ReportProgress(5, 100)" }, Social.Reports);
		// The ranking button posts the total virtue and opens the leaderboard.
		MyGameCenterManager.Instance.SubmitTotalVirtue();
		MyGameCenterManager.Instance.ShowLeaderboard();
		Assert.Equal("ReportScore(101, total_virtue)", Social.Reports.Last());

		// The next start reads the released list back: nothing is released or reported twice.
		EngineHost.Reset();
		StartGame(nextScreenId: "Training");
		UserData.NowRank = 5;
		Assert.Empty(NewlyReleased());
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
		Assert.Equal("1,4,5", Released());
		Assert.Empty(Social.Reports);

		// Debug menu: release all, then reset.
		var debug = new GameObject("DebugButton").AddComponent<DebugButton>();
		debug.ReleaseAchievement();
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
		Assert.Equal("1,4,5,2,3,6,7", Released());
		debug.ResetAchievement();
		Assert.Equal("", Released());
		DebugManager.Instance.achieveReleaseMode = false;
		Assert.Equal(new[] { 4, 5 }, NewlyReleased());
		Assert.Empty(EngineHost.Errors);
	}
}
