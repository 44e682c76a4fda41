/*
 * Tests the local retention notifications. Pausing schedules three of them, and resuming clears
 * them. Destroying the notification manager schedules them again, and a new start clears any still
 * pending. The theory builds the scene itself so the debug fast-mode flag is set before any frame
 * runs, then checks the first message against the phase and the three delays against the mode.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J30_NotificationTests : GameTest
{
	static AndroidNotificationManager Plugin => SA_Singleton<AndroidNotificationManager>.Instance;

	[Fact]
	public void PauseAndQuitScheduleThreeRetentionNotificationsThatResumeAndStartClear()
	{
		StartGame();
		Assert.Empty(Plugin.ScheduledNotifications);

		EngineHost.ApplicationPause(true);
		var scheduled = Plugin.ScheduledNotifications.ToArray();
		// 86400, 604800 and 2678400 seconds are 1, 7 and 31 days.
		Assert.Equal(new[] { 24 * 60 * 60, 7 * 24 * 60 * 60, 31 * 24 * 60 * 60 }, scheduled.Select(n => n.Seconds));
		Assert.All(scheduled, n => Assert.Equal("大胸筋RPG", n.Title));
		Assert.All(scheduled, n => Assert.Equal("app_icon", n.IconName));
		Assert.Equal(3, scheduled.Select(n => n.Id).Distinct().Count());

		EngineHost.ApplicationPause(false);
		Assert.Empty(Plugin.ScheduledNotifications);

		// The game closes: the manager is destroyed with the scene and schedules them again.
		Object.Destroy(NotificationManager.Instance.gameObject);
		// Destroy takes effect at the end of a frame, so one frame must pass before the scheduled
		// count is read.
		Frames(1);
		Assert.Equal(3, Plugin.ScheduledNotifications.Count);

		// The next start clears what the system still holds.
		EngineHost.Reset();
		// One notification is scheduled before the start, so the clearing done by StartGame can be
		// seen.
		Plugin.ScheduleLocalNotification(new AndroidNotificationBuilder(1, "大胸筋RPG", "", 60));
		StartGame();
		Assert.Empty(Plugin.ScheduledNotifications);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(false, false, "紅芋みてぇな筋肉野郎なんざ早く倒しちまえよ、なっ？", 86400, 604800, 2678400)]
	[InlineData(true, true, "よう、見てみろよ、画面に筋肉てんこもりだぞ。", 60, 120, 180)]
	public void MessageFollowsThePhaseAndFastModeShortensTheDelays(bool training, bool fastMode, string firstMessage, int s1, int s2, int s3)
	{
		Scene = GameScene.Build();
		GameScene.Get<DebugManager>(Scene).isNotificationFastMode = fastMode;
		Frames(3);
		UserData.IsTrainingFase = training;
		EngineHost.ApplicationPause(true);
		var scheduled = Plugin.ScheduledNotifications;
		Assert.Equal(firstMessage, scheduled[0].Message);
		// In fast mode the delays are 60, 120 and 180 seconds instead of days.
		Assert.Equal(new[] { s1, s2, s3 }, scheduled.Select(n => n.Seconds));
	}
}
