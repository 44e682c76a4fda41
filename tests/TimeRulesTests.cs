// The time rules the reward jobs rest on: the come-back bonus by time away (J8), and when the reward
// video (J20), the share reward (J23), the oracle (J19) and the login reward (J25) are due. The saved
// times are set relative to now; the clock is the real one.
using System;
using UnityEngine;
using Xunit;

public class TimeRulesTests : GameTest
{
	[Theory]
	[InlineData(11.9, 0, 0)]
	[InlineData(12.1, 0, 10)]
	[InlineData(168.1, 0, 50)]
	[InlineData(12.1, 30, 30)]                                             // a larger bonus still owed is kept
	public void ComingBackToTrainingOwesAnEnemyBonusByTheHoursAway(double hoursAway, int owed, int expected)
	{
		StartGame();
		TrainingManager.isGetRewardByInactiveTime = false;
		UserData.inactiveTimeBonus = owed;
		BuddhaPowerUnleashManager.Instance.bonusVirtueItemQuantity = owed;
		EngineHost.ApplicationPause(true);
		UserData.LastActiveTime = DateTime.UtcNow.AddHours(-hoursAway);    // the phone slept so long
		EngineHost.ApplicationPause(false);

		var bonus = TimeManager.Instance.GetInactiveTimeBonus();
		Assert.Equal(expected, UserData.inactiveTimeBonus);
		Assert.Equal(expected, BuddhaPowerUnleashManager.Instance.bonusVirtueItemQuantity);
		Assert.Equal(bonus > 0, TrainingManager.isGetRewardByInactiveTime);  // the next Training screen starts the fever
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(0, false, 0, true)]                                        // a rank's first video: any time
	[InlineData(7, false, 10, false)]                                      // none after the last rank
	[InlineData(1, true, 0, false)]                                        // watched this minute
	[InlineData(1, true, 3, true)]
	[InlineData(1, true, 1440, true)]
	[InlineData(1, true, -10, false)]                                      // watched "later": clock set back
	public void AnotherVideoIsDueThreeMinutesAfterTheLast(int rank, bool watchedThisRank, int minutesAgo, bool expected)
	{
		StartGame();
		var now = DateTime.UtcNow;
		UserData.NowRank = rank;
		if (rank < UserData.isMovieRewardGot.Length) UserData.isMovieRewardGot[rank] = watchedThisRank;
		UserData.lastPlayAdMovieTime = minutesAgo == 0
			? new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0)
			: now.AddMinutes(-minutesAgo);
		Assert.Equal(expected, TimeManager.Instance.IsAdMovieAvailable());
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(10, 0.0, true)]                                            // the first share: any time
	[InlineData(15, 23.9, false)]
	[InlineData(15, 24.1, true)]
	[InlineData(30, 24.1, true)]
	public void TheShareRewardIsDueADayAfterTheLastAndAddsFiveUpToThirty(int createMax, double hoursAgo, bool expected)
	{
		StartGame();
		UserData.virtueCreateMax = createMax;
		UserData.lastShareRewardGetTime = DateTime.UtcNow.AddHours(-hoursAgo);
		Assert.Equal(expected, TimeManager.Instance.IsShareRewardAvailable());

		CommonUtil.Instance.GetShareReward();
		var after = expected ? Math.Min(createMax + 5, 30) : createMax;
		Assert.Equal(after, UserData.virtueCreateMax);
		if (expected) Assert.Equal(after, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.False(TimeManager.Instance.IsShareRewardAvailable());            // the next one a day later
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(-1L, true)]                                                // drawn yesterday, at the last moment
	[InlineData(-365 * TimeSpan.TicksPerDay, true)]
	[InlineData(0L, false)]                                                // drawn today
	[InlineData(TimeSpan.TicksPerDay, false)]                              // drawn "tomorrow": clock set back
	public void TheOracleIsDueOnceALocalDay(long ticksFromMidnight, bool expected)
	{
		StartGame();
		UserData.LastOracleTime = DateTime.Today.AddTicks(ticksFromMidnight);
		Assert.Equal(expected, TimeManager.Instance.IsOracleAvailable());
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(30, 1, true, false)]                                       // given yesterday to a full book
	[InlineData(15, 2, false, true)]                                       // a day missed: back to the start
	[InlineData(10, 0, true, false)]                                       // at the start: always due
	public void TheLoginRewardIsDueTheDayAfterTheLastAndResetsAfterAMissedDay(int createMax, int daysAgo, bool due, bool reset)
	{
		StartGame();
		UserData.virtueCreateMax = createMax;
		UserData.lastShareRewardGetTime = DateTime.Now.AddDays(-daysAgo);
		Assert.Equal(due, TimeManager.Instance.IsLogInRewardAvailable());
		Assert.Equal(reset, TimeManager.Instance.IsLogInRewardReset());

		LogInManager.Instance.GetLogInReward();
		Assert.Equal(due ? Math.Min(createMax + 5, 30) : createMax, UserData.virtueCreateMax);
		Assert.False(TimeManager.Instance.IsLogInRewardAvailable());
		Assert.Empty(EngineHost.Errors);
	}
}
