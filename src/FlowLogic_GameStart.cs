/*
 * Picks the first screen when the game starts from Game, resuming from any saved interruption. If
 * a next screen is already set, nothing is decided. Otherwise saved flags are checked in a fixed
 * priority: an interrupted ending, an exit from ending select, an exit during the Buddha rank-up
 * story, a normal resume, a later cycle, and finally a brand-new game. The first match sets
 * NextScreenId, the game state and the ad, and game center is initialised at the end except for a
 * new game.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// "GameStart"用フローロジック.
/// Gameから始まる時専用のフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
using Casual.Advertisements;
public class FlowLogic_GameStart : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#cc88ccff>FlowBaseLogic</color>.preProcess(): start.");

				bool isGameCenterInit = true;

				// A preset screen wins; the only work done then is yielding one frame before game
				// center init.
				if (NextScreenId.Length > 0) {
						yield return null;
				} else {

						string tempString = string.Empty;
						tempString += "UserData.lastExitFromNormalEnding:" + UserData.lastExitFromNormalEnding
								+ ", UserData.isExitFromEndingSelect:" + UserData.isExitFromEndingSelect
								+ ", UserData.isIllegalExitFromGetBuddha:" + UserData.isIllegalExitFromGetBuddha
								+ ", UserData.IsOpeningAlreadyShowed:" + UserData.IsOpeningAlreadyShowed
								+ ", UserData.IsTrainingFase:" + UserData.IsTrainingFase
								+ ", UserData.TransmigrationCount:" + UserData.TransmigrationCount
								;

						Debug.Log (tempString);

						// ネタバレ防止用に途中終了からエンディング途中終了、ランクアップ仏像取得中終了、通常開始と進める.
						if (UserData.lastExitFromNormalEnding != (int)MuscleDataManager.ENDING_ID.NON) {
								// The last exited normal ending is replayed as the true-story
								// minor ID, so the ending restarts instead of being skipped.
								UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
								UserData.NowStoryMinorID = UserData.lastExitFromNormalEnding;
								NextScreenId = "Story";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
						} else if (UserData.isExitFromEndingSelect) {
								NextScreenId = "EndingSelect";

								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
						} else if (UserData.isIllegalExitFromGetBuddha) {
								NextScreenId = "Story";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);

								MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterRankUp;
								UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
								// Example: an exit at rank 3 replays normal story 6, the same ID
								// ToStory sets for the rank-up story. The flag is cleared and
								// saved so the replay happens once.
								UserData.NowStoryMinorID = UserData.NowRank * 2;
								UserData.isIllegalExitFromGetBuddha = false;
								SaveDataManager.Instance.SaveIsIllegalExitFromGetBuddha (UserData.isIllegalExitFromGetBuddha);
						} else if (UserData.IsOpeningAlreadyShowed) {
								// In official mode with a login reward waiting, Status comes
								// first; otherwise the saved phase chooses Training or Battle.
								if (DebugManager.Instance.IsOfficialMode () && TimeManager.Instance.IsLogInRewardAvailable ()) {
										NextScreenId = "Status";
								} else if (UserData.IsTrainingFase) {
										NextScreenId = "Training";
										MainGameManager.NowGameState = MainGameManager.GameState.Training;
								} else {
										NextScreenId = "Battle";
										MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
								}
						} else if (UserData.TransmigrationCount > 0) {
								NextScreenId = "Logo";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
						} else {
								NextScreenId = "Logo";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								// A new game sets up and saves all user and muscle data before the
								// logo; game center init is left to another place.
								UserData.Init ();
								MuscleDataManager.Instance.FirstInit ();
								UserData.SaveAllUserData ();
								isGameCenterInit = false; // 別のところでやる.
						}
				}
				if (isGameCenterInit) {
						MyGameCenterManager.Instance.Init ();
				}
				Debug.Log ("<color=#cc88ccff>FlowBaseLogic</color>.preProcess(): end.");
				yield return null;
		}

		public override IEnumerator ExecutePostProcess ()
		{
				yield return null;
		}
}
