/*
 * When the app returns from the background, grants the absence bonus during training. Outside
 * training, or while a story plays, it only saves the current time, and only for story scenes. If
 * TrainingManager exists, the bonus fever starts at once; otherwise the bonus is stored and
 * TrainingManager.isGetRewardByInactiveTime is set.
 */
using UnityEngine;

/// <summary>
/// アクティブになった時の処理
/// </summary>
public class ComeBackManager : UnityEngine.MonoBehaviour
{

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Runs only on resume; pausing passes true and is ignored.
		if (pauseStatus)
		{
			return;
		}

		if (!UserData.IsTrainingFase || SingletonBehaviour<StoryManager>.Instance != null)
		{
			//ストーリーパート(御告げなど)の場合はここでバックグラウンドからの復帰を反映する
			if (SingletonBehaviour<StoryManager>.Instance != null) {
				TimeManager.SaveNowTime ();
			}
			return;
		}

		//不在ムカデレベル
		if (SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus () > 0) 
		{
			//トレーニングパートの場合(御告げなど他の画面の場合は反映しない)
			if (SingletonBehaviour<TrainingManager> .Instance != null) {
				PopupManager.ClearPopup ();
				// Keeps the larger bonus, so a stored 30 stays when the new bonus is 20.
				UserData.inactiveTimeBonus = Mathf.Max (UserData.inactiveTimeBonus, SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus ());
				SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity = UserData.inactiveTimeBonus;
				SingletonBehaviour<TrainingManager>.Instance.ComeBackFever ();
			} else {
				UserData.inactiveTimeBonus = Mathf.Max (UserData.inactiveTimeBonus, SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus ());
				SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity = UserData.inactiveTimeBonus;
				TrainingManager.isGetRewardByInactiveTime = true;
			}
		}
	}
}
