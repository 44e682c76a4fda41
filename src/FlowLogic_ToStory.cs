/*
 * Chooses which story plays before the Story screen opens and sets the game state that FromStory
 * reads afterwards. The footer ad is always turned off. DefaultProcess maps the current state to a
 * story ID and a follow-up state: Training to a post-training story, Sculpture to a Buddha story,
 * RankUp to a rank-up story, DetailView to a memory. Once all three endings are seen, Sculpture
 * and RankUp lead to the final stories instead.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// "ToStory"用フローロジック.
/// Storyシーンに行くときのフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
using Casual.Advertisements;

public class FlowLogic_ToStory : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePreProcess(): start.");
				Debug.Log ("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState);
				Debug.Log ("UserData.nowEndingID:" + UserData.nowEndingID);

				AdManager.Instance.DisableAd(AdManager.AdType.Footer);


				// 特殊ルートを作るフロー.
				// ストーリー10から誰かのストーリーにいくときに発生.
				if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING && UserData.NowStoryMinorID == 3) {
						DefaultProcess ();

				}
				// ストーリー3の終端でNEW FACEルートを作るフロー.
				else if (UserData.isEndingShowed [0] && UserData.isEndingShowed [1] && UserData.isEndingShowed [2]) {
						switch (MainGameManager.NowGameState) {
						case MainGameManager.GameState.Sculpture:
								// Sculpture queues true story 4, which FromStory ends by resetting
								// to Logo. RankUp queues Other story 4, raises the rank by one and
								// sends achievements. Other states leave the screen and story IDs
								// unchanged.
								NextScreenId = "Story";
								UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
								UserData.NowStoryMinorID = 4;
								break;
						
						case MainGameManager.GameState.RankUp:
								NextScreenId = "Story";
								UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
								UserData.NowStoryMinorID = 4;
								UserData.NowRank++;
								MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter ();
								break;
						}
				}else {
						DefaultProcess();
				}

				Debug.Log ("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState);
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePreProcess(): end.");
				yield return null;
		}

		/// <summary>
		/// ターゲットの内容に従ってストーリーシーンの中身を決める.
		/// </summary>
		private void DefaultProcess ()
		{
				MainGameManager.GameState tempState = MainGameManager.NowGameState;
				switch (tempState) {
				case MainGameManager.GameState.Training:
						MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterTraining;
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
						// Example: training at rank 2 queues normal story 5, and a later rank-up
						// at rank 3 queues even story 6.
						UserData.NowStoryMinorID = UserData.NowRank * 2 + 1;
						break;
				case MainGameManager.GameState.Sculpture:
						MainGameManager.NowGameState = MainGameManager.GameState.BuddhaStory;
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
						UserData.NowStoryMinorID = UserData.NowRank+1;
						break;

				case MainGameManager.GameState.RankUp:
						// On the head route Other story 4 is set, and the method returns before
						// the state changes or the Buddha data update runs.
						if(UserData.isGetHeadRoute){
							UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
							UserData.NowStoryMinorID = 4;
							return;
						}

						// 仏像取得の手前まではNewGameから取得.
						RankManager.DataUpdateForGetNewBuddha ();

						// NowRank is read after DataUpdateForGetNewBuddha. The illegal-exit flag
						// is cleared and saved, and GameStart checks that flag to replay this
						// story.
						MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterRankUp;
						

						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
						UserData.NowStoryMinorID = UserData.NowRank * 2;

						UserData.isIllegalExitFromGetBuddha = false;
						SaveDataManager.Instance.SaveIsIllegalExitFromGetBuddha (UserData.isIllegalExitFromGetBuddha);

						break;
				case MainGameManager.GameState.DetailView:
						MainGameManager.NowGameState = MainGameManager.GameState.Memory;
						// Only the major ID changes; the minor ID is left unchanged.
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
						break;

				default:
						// Among the remaining states only NewGameStart sets minor ID 1; the others
						// leave the state and IDs unchanged.
						if (tempState == MainGameManager.GameState.NewGameStart) {
								UserData.NowStoryMinorID = 1;
						}
						break;
				}
		}
}
