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
		StartGame();
		// The end of the story after the true ending sends the achievements reached so far.
		UserData.NowRank = 5;
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
		UserData.NowStoryMinorID = 2;
		PageFlowManager.Instance.Flow(PageFlowManager.Instance.CreateFlowLogic("FlowLogic_FromStory", "", true, true),
			PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Assert.Equal("UI_Training", ScreenId);
		Assert.Equal("4,5", Released());
		// Nobody is signed in: the leaderboard buttons send nothing and throw nothing.
		MyGameCenterManager.Instance.SubmitTotalVirtue();
		MyGameCenterManager.Instance.ShowLeaderboard();
		Assert.False(Casual.GameCenter.GameCenterServiceManager.Instance.IsAuthenticated);

		// The next start reads the released list back: nothing is released twice.
		EngineHost.Reset();
		StartGame();
		UserData.NowRank = 5;
		Assert.Empty(NewlyReleased());
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
		Assert.Equal("4,5", Released());

		// Debug menu: release all, then reset.
		var debug = new GameObject("DebugButton").AddComponent<DebugButton>();
		debug.ReleaseAchievement();
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
		Assert.Equal("4,5,1,2,3,6,7", Released());
		debug.ResetAchievement();
		Assert.Equal("", Released());
		DebugManager.Instance.achieveReleaseMode = false;
		Assert.Equal(new[] { 4, 5 }, NewlyReleased());
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(99, 2, 0, new int[0])]
	[InlineData(100, 2, 0, new[] { 1 })]
	[InlineData(10000, 3, 0, new[] { 1, 2, 4 })]
	[InlineData(0, 5, 1, new[] { 4, 5, 6 })]
	[InlineData(1000000, 0, 3, new[] { 1, 2, 3, 6, 7 })]
	public void AchievementIsReleasedWhenItsValueIsReached(float totalVirtue, int rank, int transmigration, int[] expected)
	{
		StartGame();
		UserData.TotalVirtueQuantity = totalVirtue;
		UserData.NowRank = rank;
		UserData.TransmigrationCount = transmigration;
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
		Assert.Equal(string.Join(",", expected), Released());
		Assert.Empty(NewlyReleased());
	}
}
