/*
 * Tests that pausing and quitting both write LastActiveTime as the current UTC time, and that the
 * next start reads it back with no inactivity bonus. The theory covers the cases where pausing
 * does not overwrite it: a stored time in the future, or debug no-save mode.
 */
using System;
using UnityEngine;
using Xunit;

public class J32_LifecycleTests : GameTest
{
	static DateTime SavedLastActiveTime() => DateTime.Parse(SaveDataManager.Instance.LoadLastActiveTime());

	/// <summary>
	/// The window of −1 to 5 seconds allows for the time between the save and the check.
	/// </summary>
	static void AssertNow(DateTime time) => Assert.InRange((DateTime.UtcNow - time).TotalSeconds, -1, 5);

	[Fact]
	public void PauseAndQuitSaveTheLastActiveTimeThatTheNextStartReads()
	{
		StartGame();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.LastActiveTime = DateTime.UtcNow.AddHours(-3);
		UserData.SaveAllUserData();
		// A time three hours back round-trips through the save within ±0.1 h.
		Assert.InRange((DateTime.UtcNow - SavedLastActiveTime()).TotalHours, 2.9, 3.1);

		EngineHost.ApplicationPause(true);
		AssertNow(SavedLastActiveTime());
		EngineHost.ApplicationPause(false);

		// The time is pushed back three hours again, so the save on quit must write a fresh time
		// to pass.
		UserData.LastActiveTime = DateTime.UtcNow.AddHours(-3);
		EngineHost.ApplicationQuit();
		AssertNow(SavedLastActiveTime());
		Assert.Empty(EngineHost.Errors);

		EngineHost.Reset();
		StartGame();
		Assert.Equal("UI_Training", ScreenId);
		AssertNow(UserData.LastActiveTime);
		// The gap since the last active time is only seconds, so no inactivity bonus is given.
		Assert.Equal(0, UserData.inactiveTimeBonus);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(3, false, false)]
	[InlineData(-3, true, false)]
	public void PauseKeepsAStoredTimeInTheFutureAndSavesNothingInNoSaveMode(int storedHoursFromNow, bool noSaveMode, bool saved)
	{
		StartGame();
		UserData.LastActiveTime = DateTime.UtcNow.AddHours(storedHoursFromNow);
		UserData.SaveAllUserData();
		DebugManager.Instance.SetIsNotSaveMode(noSaveMode);
		EngineHost.ApplicationPause(true);
		var hours = (SavedLastActiveTime() - DateTime.UtcNow).TotalHours;
		// saved is false in both cases, so the check is that the stored time did not move, within
		// ±0.01 h (36 s). For −3 with no-save mode, the past time stays.
		Assert.InRange(hours, saved ? -0.01 : storedHoursFromNow - 0.01, saved ? 0.01 : storedHoursFromNow + 0.01);
	}
}
