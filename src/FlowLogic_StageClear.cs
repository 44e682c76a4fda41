/*
 * Runs when a whole stage ends, with the footer ad always turned off first. Once all three endings
 * are seen, the next story becomes Other story 3, which FromStory turns into the head route's
 * rank-up. Otherwise the battle is reset for the next round and the normal story for this rank is
 * queued. The post step always resets the field virtue, and turns the ad back on when heading to
 * Sculpture.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// "StageClear"用のフローロジック.
/// Stage全体が終了した際に発生するフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
using Casual.Advertisements;
public class FlowLogic_StageClear : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): start.");
				Debug.Log ("nowEndingID:" + UserData.nowEndingID);

				AdManager.Instance.DisableAd(AdManager.AdType.Footer);

				// ボツ画像にするルート.
				if (UserData.isEndingShowed [0] && UserData.isEndingShowed [1] && UserData.isEndingShowed [2]) {
						NextScreenId = "Story";
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
						UserData.NowStoryMinorID = 3;
				} else {
						UserData.IsTrainingFase = false;

						UserData.inactiveTimeBonus = 0;

						UserData.isMovieRewardGot [UserData.NowRank] = false;
						SaveDataManager.Instance.SaveIsMovieRewardGot (UserData.isMovieRewardGot);

						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
						// Odd minor IDs are the post-training stories, as in ToStory: at rank 2
						// this queues normal story 5.
						UserData.NowStoryMinorID = UserData.NowRank * 2 + 1;

						// Stamina and enemy HP are refilled and saved, and the resettable count is
						// set to 5 before a new enemy type is chosen.
						UserData.NowStamina = UserData.MaxStamina;
						SaveDataManager.Instance.SaveNowStamina (UserData.NowStamina);

						UserData.nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
						UserData.resetableCount = LevelDesignConst.MUSCLE_RESETABLE_COUNT_MAX;
						SaveDataManager.Instance.SaveNowEnemyHP (UserData.nowEnemyHP);

								MuscleDataManager.Instance.DecideBattleEnemyType ();
				}

				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): end.");
				yield return null;
		}

		public override IEnumerator ExecutePostProcess ()
		{
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.");

				//*重要*Stage3終了時(die以外)にVirtuePositionをリセットする
				UserData.NowVirtueQuantityOnField = -1;
				// The reset field virtue is saved at once, whichever route the pre step took.
				SaveDataManager.Instance.SaveFieldVirtue (UserData.NowVirtueQuantityOnField);
				
				if (NextScreenId == "Sculpture") {
						//*重要*バトル遷移時に広告表示
						AdManager.Instance.EnableAd(AdManager.AdType.Footer);
				}

				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.");
				yield return null;
		}

		public override IEnumerator ExecuteIntermediateProcess ()
		{
				yield return MonoBehaviourObject.StartCoroutine (base.ExecuteIntermediateProcess ());
		}
}
