// Stage rules: the MP quota table the game picks on start from the cycle (TransmigrationCount),
// and the clear condition StageManager.CheckVirtueQuota that training, the legacy items and the
// debug menu share.
using UnityEngine;
using Xunit;

public class StageRulesTests : GameTest
{
	[Theory]
	[InlineData(0, nameof(LevelDesignConst.REQUIRE_VIRTUE_FIRST))]
	[InlineData(1, nameof(LevelDesignConst.REQUIRE_VIRTUE_SECOND))]
	[InlineData(2, nameof(LevelDesignConst.REQUIRE_VIRTUE_THIRD))]
	[InlineData(3, nameof(LevelDesignConst.REQUIRE_VIRTUE_FOURTH_OVER))]
	[InlineData(7, nameof(LevelDesignConst.REQUIRE_VIRTUE_FOURTH_OVER))]
	public void TheCycleChoosesTheQuotaTableAndAStageClearsAtItsQuota(int cycle, string table)
	{
		StartGame();
		EngineHost.ApplicationQuit();
		UserData.TransmigrationCount = cycle;
		UserData.SaveAllUserData();
		PlayerPrefs.Save();
		EngineHost.Reset();
		StartGame();

		Assert.Same(typeof(LevelDesignConst).GetField(table).GetValue(null), StageManager.virtueQuota);
		Assert.Equal(7, StageManager.virtueQuota.Length);
		for (UserData.NowStage = 0; UserData.NowStage < StageManager.virtueQuota.Length; UserData.NowStage++)
		{
			int quota = StageManager.virtueQuota[UserData.NowStage];
			Assert.False(StageManager.CheckVirtueQuota(quota - 1));
			Assert.True(StageManager.CheckVirtueQuota(quota));
			Assert.True(StageManager.CheckVirtueQuota(quota + 0.5f));
		}
		Assert.False(StageManager.CheckVirtueQuota(1e9f));              // past the last stage: never clears

		UserData.NowStage = 0;
		DebugManager.Instance.isCannotClear = true;                     // the debug "cannot clear" switch
		Assert.False(StageManager.CheckVirtueQuota(1e9f));
		Assert.Empty(EngineHost.Errors);
	}
}
