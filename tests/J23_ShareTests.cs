// J23: sharing a screenshot to SNS, and the share reward (more enemies on the field), once a day.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class J23_ShareTests : ServiceJobTest
{
	[Fact]
	public void ASharedScreenshotRaisesTheEnemyMaximumOnceADay()
	{
		StartGame();
		CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.Training];   // as the Training screen reports itself
		var image = Application.persistentDataPath + "/image.png";
		var share = new GameObject("ShareButton").AddComponent<Button_Share>();

		share.OpenTwitter();
		RunUntil(() => UserData.virtueCreateMax != 10);
		Assert.Equal("鍛えてマッスル #大胸筋RPG\n", SocialConnectorAndroid.LastShareText);
		Assert.Equal(image, SocialConnectorAndroid.LastShareImagePath);
		Assert.True(File.Exists(image));
		Assert.Equal(15, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.InRange(DateTime.UtcNow - DateTime.Parse(SaveDataManager.Instance.LoadLastShareRewardGetTime()), TimeSpan.Zero, TimeSpan.FromMinutes(1));

		// A second share the same day posts, but gives nothing more.
		CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.OraclePopup];
		share.OpenLine(string.Empty);
		RunUntil(() => SocialConnectorAndroid.LastShareText == "今日の運勢、占いマッスル \n");
		Frames(1);
		Assert.Equal(15, UserData.virtueCreateMax);
		Assert.Equal(15, SaveDataManager.Instance.LoadVirtueCreateMax());
		Assert.Empty(EngineHost.Errors);
	}
}
