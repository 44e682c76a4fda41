// J19: the oracle (daily muscle tarot) popup and its draw.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J19_OracleTests : ServiceJobTest
{
	[Fact]
	public void TheOracleButtonDrawsANewTarotSavesItAndClosesAgain()
	{
		StartGame();
		var oracle = OraclePopupPrefab<Button_Oracle>();
		var button = new GameObject("OracleButton").AddComponent<Button_Oracle>();

		button.ShowOracle();
		// The popup exists before its tarot panel settles, so the wait also requires the panel to
		// reach y 198 before the results are read.
		RunUntil(() => OracleController.Instance != null && OracleController.Instance.transform.Find("tarotParent").localPosition.y == 198f);
		Frames(1);

		// Reads from the popup instance the button opened, not from the object returned when the
		// prefab was set up.
		oracle = OracleController.Instance;
		var id = UserData.LastTarotId;
		var rare = Get<bool>(oracle, "isRare");
		Assert.NotEqual(0, id);                                            // a new game's last tarot is 0
		Assert.Equal(id, SaveDataManager.Instance.LoadLastOracleBuddhaId());
		Assert.StartsWith("<color=#f10000ff>" + OracleData.muscleName[id] + "</color>のタロットが囁く", Get<Text>(oracle, "todaysAdviceText").text);
		// Sprite names join Tarot, the statue's image name, and 1 for rare or 0 for normal.
		Assert.Equal("Tarot" + BuddhaDataManager.Instance.GetData(id).imageName + (rare ? "1" : "0"), Get<Image>(oracle, "todaysMuscleImage").sprite.name);
		Assert.Same(Get<Sprite[]>(oracle, "baseSprites")[rare ? 1 : 0], Get<Image>(oracle, "baseImage").sprite);
		Assert.Equal(rare, Get<GameObject>(oracle, "rareEffectObject").activeSelf);
		Assert.Equal(!rare, Get<GameObject>(oracle, "normalEffectObject").activeSelf);
		Assert.Equal("OraclePopup", CommonUtil.nowUIName);

		oracle.closeButton.GetComponent<Button_Oracle>().Close();
		RunUntil(() => OracleController.Instance == null);
		// Closing the popup also clears the popup-created flag.
		Assert.False(PopupManager.isPopupCreated);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheDrawNeverRepeatsTheLastTarotAndFollowsTheWeights()
	{
		StartGame();
		OraclePopupPrefab<Button_Oracle>();
		PopupManager.CreatePopup("OraclePopup");
		var oracle = OracleController.Instance;
		var image = Get<Image>(oracle, "todaysMuscleImage");

		var tarots = new int[7];
		var rares = 0;
		for (var i = 0; i < 1300; i++)
		{
			var last = UserData.LastTarotId;
			// The flag is reset each round so that a rare draw cannot carry into the next count.
			Set(oracle, "isRare", false);
			oracle.GetRandomTarotFromIncidence();
			Assert.NotEqual(last, UserData.LastTarotId);
			// Tarot IDs index a seven-slot array, so every draw must be 0 to 6.
			tarots[UserData.LastTarotId]++;
			if (Get<bool>(oracle, "isRare")) rares++;
			Assert.EndsWith(Get<bool>(oracle, "isRare") ? "1" : "0", image.sprite.name);
		}
		Assert.All(tarots, n => Assert.InRange(n, 130, 250));               // 1300 / 7 = 186
		Assert.InRange(rares, 240, 360);                                   // 3 in 13: 300

		var fortunes = new int[OracleData.fortuneName.Length];
		// The weights add up to 32, so each weight unit expects 1000 of the 32000 draws, and the
		// bounds allow 15 percent either way.
		for (var i = 0; i < 32000; i++)
		{
			var id = oracle.GetRandomFortuneNameIdFromIncidence();
			// The returned ID and the static last fortune name must agree on every draw.
			Assert.Equal(OracleData.fortuneName[id], OracleController.lastFortuneName);
			fortunes[id]++;
		}
		for (var i = 0; i < fortunes.Length; i++)                          // weights 1,3,4,5,6,5,4,3,1 of 32
			Assert.InRange(fortunes[i], OracleData.fortuneIncidence[i] * 850, OracleData.fortuneIncidence[i] * 1150);
		Assert.Empty(EngineHost.Errors);
	}
}
