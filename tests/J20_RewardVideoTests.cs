// J20: the reward video on the Training screen: charge button, confirm dialog, video, the day's
// oracle, then the power unleash that starts a fever.
using System.Collections;
using UnityEngine;
using Xunit;

public class J20_RewardVideoTests : ServiceJobTest
{
	[Fact]
	public void AWatchedVideoShowsTheOracleThenStartsAFever()
	{
		Button_Fever.isFeverNow = false;
		PlayerCharacterPrefab();
		var screen = ScreenPrefab("Training");
		var training = Wire<TrainingManager>(screen);
		Wire<BuddhaCollaborationManager>(screen);
		training.chargeButtonObject.AddComponent<UnityEngine.UI.Image>();
		training.chargeButtonObject.AddComponent<Button_Fever>();
		Get<GameObject>(DialogPopupPrefab(), "playButtonObject").AddComponent<Button_PlayAdMovie>();
		StartGame(nextScreenId: "Training");
		OraclePopupPrefab<Button_PopupCloseAdMovie>();
		UserData.TransmigrationCount = 1;                                  // the first cycle's first rank needs no charge
		UserData.isTutorialShowed[(int)TutorialManager.TUTO.MEMORY_CHARGE] = true;
		UserData.NowVirtueQuantityOnField = 0;                             // every enemy on the field beaten
		training = TrainingManager.Instance;
		var charge = training.chargeButtonObject;
		Assert.False(charge.activeSelf);

		// The plugin reports a video ready: the charge button comes up.
		AdfurikunManager.Instance.MovieRewardCallback(new ArrayList { "2", "MovieReward", "6001" });
		Assert.True(charge.activeSelf);
		charge.GetComponent<Button_Fever>().ShowAdMovieConfirmDialog();
		Frames(1);
		Assert.Contains("1日1回は占い付きだ！", DialogText);
		DialogPopup.Instance.transform.Find("playButtonObject").GetComponent<Button_PlayAdMovie>().ShowAdMovie();

		// The video plays and ends; today's oracle comes first.
		RunUntil(() => OracleController.Instance != null);
		Assert.False(charge.activeSelf);
		Assert.Null(GameObject.Find("DialogPopup"));
		Frames(90);
		OracleController.Instance.closeButton.GetComponent<Button_PopupCloseAdMovie>().CloseOracleAndCreateBuddhaPowerUnleash();
		var fever = Get<GameObject>(training, "feverEffectObject");
		Assert.True(fever.activeSelf);
		RunUntil(() => OracleController.Instance == null);

		BuddhaPowerUnleashManager.Instance.OnClickStartFeverButton();
		Assert.True(Button_Fever.isFeverNow);
		Assert.Equal(50, BuddhaPowerUnleashManager.Instance.bonusVirtueItemQuantity);
		Assert.False(fever.activeSelf);
		Assert.False(training.inputGuardObject.activeSelf);
		Assert.True(SaveDataManager.Instance.LoadIsMovieRewardGot()[UserData.NowRank]);
		Assert.False(TimeManager.Instance.IsAdMovieAvailable());           // the next video only in a few minutes
		Assert.False(TimeManager.Instance.IsOracleAvailable());            // and the next oracle tomorrow
		Assert.Equal(System.DateTime.Today, System.DateTime.Parse(SaveDataManager.Instance.LoadLastOracleTime()).Date);
		Assert.Empty(EngineHost.Errors);
	}
}
