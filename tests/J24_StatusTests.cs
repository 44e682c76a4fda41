// J24: the status popup: total MP, rank, cycle count, the bromide stamps and the share countdown.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J24_StatusTests : ServiceJobTest
{
	[Fact]
	public void TheStatusPopupShowsTheProfileAndTheStampsEarnedBySharing()
	{
		StartGame();
		StatusPrefab("Popup/StatusPopup");
		DialogPopupPrefab();
		// 12345.6 is shown as "12,345 MP": the fraction is dropped and thousands are separated by
		// a comma.
		UserData.TotalVirtueQuantity = 12345.6f;
		UserData.NowRank = 2;
		UserData.TransmigrationCount = 4;
		UserData.virtueCreateMax = 20;                                     // two shares so far
		// The last share was 2 h 0 m 5 s ago. 24 h minus that is 21 h 59 m 55 s, which the
		// countdown shows as 21時間59分, with seconds cut off.
		UserData.lastShareRewardGetTime = DateTime.UtcNow.AddHours(-2).AddSeconds(-5);

		new GameObject("StatusButton").AddComponent<Button_Status>().ShowStatus();
		Frames(1);
		var status = StatusPopup.Instance;
		Assert.Equal("12,345 MP", Get<Text>(status, "totalVirtueText").text);
		Assert.Equal(RankManager.Instance.GetData(2 + 1 * 10).rankName, Get<Text>(status, "nowRankText").text);
		Assert.Equal("4 回", Get<Text>(status, "transmigrationCountText").text);
		Assert.All(Get<GameObject[]>(status, "transmigrationCountTextObjectArray"), o => Assert.True(o.activeSelf));
		var stamps = Get<GameObject[]>(status, "stampObjects");
		// Two of the five stamps are lit, matching the two shares counted in virtueCreateMax 20.
		Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(stamps, o => o.activeSelf));
		Assert.Equal("次のシェアまで21時間59分", Get<Text>(status, "stampTextObject").text);
		Assert.False(Get<GameObject[]>(status, "noticeObjects")[1].activeSelf);  // no share reward due
		// Exactly one player model is placed under playerParentObject when the popup opens.
		Assert.Equal(1, Get<GameObject>(status, "playerParentObject").transform.childCount);
		Assert.Equal("Status", CommonUtil.nowUIName);

		status.ShowVermilionSealInfoDialog();
		Assert.Contains("24時間ごとに", DialogText);
		Assert.Empty(EngineHost.Errors);
	}
}
