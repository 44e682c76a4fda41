/*
 * Decides where the game goes when a story scene ends, and records which story was seen.
 * ExecutePreProcess first marks the finished story (NowStoryMajorID, NowStoryMinorID) as shown and
 * saves that flag. It then checks a fixed list of special story IDs that end the game, reset it,
 * or branch into the head or true-ending routes. Any other story falls to DefaultProcess, which
 * reads MainGameManager.NowGameState (set by ToStory before the story began) and maps it to
 * Battle, RankUp, Training or DetailView. Each branch sets NextScreenId and turns the footer ad on
 * or off, and most save the UserData fields they change at once.
 */
using UnityEngine;
using System.Collections;
using Casual.Advertisements;

/// <summary>
/// "FromXXXXX"用フローロジック.
/// Storyシーンから出て次のシーンへ遷移する際のフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
public class FlowLogic_FromStory : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#cc8888ff>FlowLogic_FromStory</color>.preProcess(): start.");
				Debug.Log ("UserData.NowStoryMajorID:" + (StoryData.STORY_MAJOR_ID)UserData.NowStoryMajorID);

				// A negative minor ID skips the seen-flag update. Otherwise the minor ID is used
				// directly as the index into the seen array picked by the major ID, so it must fit
				// that array's length.
				if (UserData.NowStoryMinorID >= 0) {
						switch ((StoryData.STORY_MAJOR_ID)UserData.NowStoryMajorID) {
						case StoryData.STORY_MAJOR_ID.STORY:
								UserData.isStoryShowed [UserData.NowStoryMinorID] = true;
								SaveDataManager.Instance.SaveIsStoryShowed (UserData.isStoryShowed);
								break;
						case StoryData.STORY_MAJOR_ID.BUDDHA_STORY:
								UserData.isBuddhaStoryShowed [UserData.NowStoryMinorID] = true;
								SaveDataManager.Instance.SaveIsBuddhaStoryShowed (UserData.isBuddhaStoryShowed);
								break;
						case StoryData.STORY_MAJOR_ID.ENDING:
								UserData.isEndingStoryShowed [UserData.NowStoryMinorID] = true;
								SaveDataManager.Instance.SaveIsEndingStoryShowed (UserData.isEndingStoryShowed);
								break;
						case StoryData.STORY_MAJOR_ID.OTHER:
								UserData.isOtherStoryShowed [UserData.NowStoryMinorID] = true;
								SaveDataManager.Instance.SaveIsOtherStoryShowed (UserData.isOtherStoryShowed);
								break;
						}
				}

				// 特例処理.

				// エンディング1終了処理.
				if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.STORY
						&& UserData.NowStoryMinorID == 10) {
						// Normal story 10 closes the first ending, so the flow goes to the ending
						// select screen with the banner off.
						NextScreenId = "EndingSelect";
						AdManager.Instance.DisableAd (AdManager.AdType.Footer);
				}
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING
						&& UserData.NowStoryMinorID == 4) {
						// True story 4 finishes the game: the three ending flags are cleared, the
						// after-ending reset runs, everything is saved, the music stops,
						// achievements are sent and the flow returns to Logo.
						AdManager.Instance.DisableAd (AdManager.AdType.Footer);
						for(int i=0;i<3;i++){
							UserData.isEndingShowed[i] = false;
						}
						// The after-ending reset runs on both UserData and MuscleDataManager
						// before SaveAllUserData, so the save is taken after the reset.
						UserData.InitForAfterEnding ();
						MuscleDataManager.Instance.InitForAfterEnding ();
						UserData.SaveAllUserData ();
						SoundManager.Instance.StopBGM();
						NextScreenId = "Logo";
						MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter ();
				}
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER
						&& UserData.NowStoryMinorID == 1) {
						// Other story 1 only logs an error; NextScreenId and the ad are left as
						// they were, and the menu and header are still shown below.
						Debug.LogError("今回存在しないストーリーです。");
				}
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER
						&& UserData.NowStoryMinorID == 2) {
						// Other story 2 is the one JudgeTrueEnding queues once all three endings
						// are seen. Here minor ID 2 doubles as the ending index, so
						// isEndingShowed[2] is set. Then both ending-exit markers are cleared so
						// GameStart will not resume into an ending, and play returns to Training
						// with the banner on.
						UserData.isEndingShowed [UserData.NowStoryMinorID] = true;
						SaveDataManager.Instance.SaveIsEndingShowed (UserData.isEndingShowed);

						UserData.isExitFromEndingSelect = false;
						SaveDataManager.Instance.SaveIsExitFromEndingSelect(UserData.isExitFromEndingSelect);

						UserData.lastExitFromNormalEnding = (int)MuscleDataManager.ENDING_ID.NON;
						SaveDataManager.Instance.SaveLastExitFromNormalEnding (UserData.lastExitFromNormalEnding);

						// -1 resets the field virtue, as StageClear also does; unlike the flags
						// above it is not saved here.
						UserData.NowVirtueQuantityOnField = -1;

						NextScreenId = "Training";

						AdManager.Instance.EnableAd(AdManager.AdType.Footer);
						
						MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter ();
				}
				// ストーリー3終了(兜を押さなかったルート分岐)
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER && UserData.NowStoryMinorID == 3) {
						// Other story 3 is queued by StageClear when all endings were seen. It
						// goes straight to RankUp with battling position and enemy both set to the face
						// and saves the head-route flag, which ToStory later reads to queue Other
						// story 4.
						NextScreenId = "RankUp";
						MainGameManager.NowGameState = MainGameManager.GameState.RankUp;

						UserData.nowBattlingMusclePositionID = (int)MuscleData.muscleType.Face;
						UserData.nowBattlingEnemyMuscleID = (int)MuscleData.muscleType.Face;

						SaveDataManager.Instance.SaveNowBattlingMusclePositionID (UserData.nowBattlingMusclePositionID);
						SaveDataManager.Instance.SaveNowBattlingEnemyMuscleID (UserData.nowBattlingEnemyMuscleID);

						UserData.isGetHeadRoute = true;
						SaveDataManager.Instance.SaveIsGetHeadRoute (UserData.isGetHeadRoute);

						// From the sixth transmigration on, a random face is drawn if none is set,
						// and nowFace is saved before docking. Before that, the current nowFace is
						// docked as it is and only the added-face flags are saved.
						if (UserData.TransmigrationCount >= 6) {
								if (UserData.nowFace == FaceData.FacePattern.TypeA) {
										UserData.nowFace = MuscleDataManager.Instance.GetRandomFaceParts ();
								}

								SaveDataManager.Instance.SaveNowFace ((int)UserData.nowFace);
								UserData.faceData.DockingNewFace (UserData.nowFace);
								SaveDataManager.Instance.SaveIsFaceAdded (UserData.faceData.isAdded);
						}else{
								UserData.faceData.DockingNewFace(UserData.nowFace);
								SaveDataManager.Instance.SaveIsFaceAdded(UserData.faceData.isAdded);

						}
				}
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER && UserData.NowStoryMinorID == 4) {
						// Other story 4 closes the head route: the flag is cleared and saved and
						// the flow goes to ending select.
						NextScreenId = "EndingSelect";
						UserData.isGetHeadRoute = false;
						SaveDataManager.Instance.SaveIsGetHeadRoute (UserData.isGetHeadRoute);
				}
				// ストーリー10から、個別の「ストーリー」に移行する場合の特別処理.
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING && UserData.NowStoryMinorID == 3) {
						// 次回はバトルトランジションから。
						NextScreenId = "Battle";

						// True story 3 starts a fresh battle with the same setup as the
						// StoryAfterTraining case in DefaultProcess. It also refills enemy HP,
						// zeroes the resettable count, sets both story IDs to 0, clears both
						// ending-exit markers and saves everything.
						AdManager.Instance.EnableAd(AdManager.AdType.Footer);
						MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
						SculptureManager.isImmediatelyAfterBattleStart = true;
						BattleAnimationManager.isImmediatelyAfterBattleStart = true;

						UserData.IsTrainingFase = false;
						SaveDataManager.Instance.SaveIsTrainingFase (false);

						UserData.isMovieRewardGot [UserData.NowRank] = false;
						SaveDataManager.Instance.SaveIsMovieRewardGot (UserData.isMovieRewardGot);

						UserData.NowStamina = UserData.MaxStamina;
						SaveDataManager.Instance.SaveNowStamina (UserData.NowStamina);

						UserData.nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
						UserData.resetableCount = 0;
						SaveDataManager.Instance.SaveNowEnemyHP (UserData.nowEnemyHP);

						UserData.NowStoryMajorID = 0;
						UserData.NowStoryMinorID = 0;

						UserData.lastExitFromNormalEnding = (int)MuscleDataManager.ENDING_ID.NON;
						UserData.isExitFromEndingSelect = false;
						UserData.SaveAllUserData ();
				}
				// エンディングから、個別の「ストーリー」に移行する場合の特別処理.(本来reset訪問しないと来れないルート)
				else if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING) {
						// Any other true-ending story is an ending chosen from ending select, and
						// its ID is saved before it is overwritten. IDs below 3 are cleared to -1
						// and JudgeTrueEnding picks the next screen; IDs of 3 and above are kept
						// for the check below.
						UserData.nowEndingID = UserData.NowStoryMinorID;
						SaveDataManager.Instance.SaveNowEndingID (UserData.nowEndingID);

						if (UserData.nowEndingID < 3) {
								UserData.nowEndingID = (int)MuscleDataManager.ENDING_ID.NON;
								JudgeTrueEnding ();
						}

						// Example: nowEndingID 1 became -1 above, so this block is skipped and
						// JudgeTrueEnding's choice stands. nowEndingID 3 skips JudgeTrueEnding and
						// lands here, moving to another story with the TrueEnding state.
						if (UserData.nowEndingID != (int)MuscleDataManager.ENDING_ID.NON) {
								Debug.Log ("FlowLogic_FromStory:25");
								NextScreenId = "Story";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								MainGameManager.NowGameState = MainGameManager.GameState.TrueEnding;
						}
				}
				else {
						DefaultProcess ();
				}

				// Every branch, including the error and default ones, leaves the common menu and
				// header visible.
				IsVisibleCommonMenu = true;
				IsVisibleCommonHeader = true;

				Debug.Log ("<color=#cc8888ff>FlowLogic_FromStory</color>.preProcess(): end.");
				yield return null;
		}

		/// <summary>
		/// バトルパートからの遷移.
		/// バトルパートで発生したstatusの種類によって遷移先が異なる.
		/// </summary>
		public override IEnumerator ExecutePostProcess ()
		{
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.");
				Debug.Log ("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState + ", UserData.nowEndingID:" + UserData.nowEndingID);


				// The training tutorial starts only in the training phase, when it has not been
				// shown yet and the ending is neither the true nor the second normal one. It then
				// spawns virtueCreateMax virtue items at (0, 0), and no item is created while no
				// TrainingManager instance exists.
				if (UserData.nowEndingID != (int)MuscleDataManager.ENDING_ID.TRUEEND && UserData.nowEndingID != (int)MuscleDataManager.ENDING_ID.NORMALEND2 && UserData.IsTrainingFase && !UserData.IsTrainingTutorialAlreadyShowed) {
						TutorialManager.Instance.StartTutorial (1);

						for (int i = 0; i < UserData.virtueCreateMax; i++) {
								
								if (TrainingManager.Instance != null) {
										TrainingManager.Instance.CreateVirtueItemObj (0, 0);
								}
						}
				}
				
				Debug.Log ("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState);
				Debug.Log ("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.");
				yield return null;
		}

		
		/// <summary>
		/// 何もないときのデフォルト処理.
		/// </summary>
		private void DefaultProcess ()
		{
				Debug.Log ("[DefaultProcess], NextScreenId:" + NextScreenId + ", nowState:" + MainGameManager.NowGameState);

				// NextScreenId is cleared first, so a game state with no case below leaves it
				// empty.
				NextScreenId = string.Empty;

				// バフの解除.
				if (MainGameManager.NowGameState != MainGameManager.GameState.Memory) {
						// Virtue is zeroed, saved, and its cure timer restarted for every state
						// except Memory, so viewing a memory keeps the current amount.
						UserData.NowVirtueQuantity = 0f;
						SaveDataManager.Instance.SaveNowVirtue (UserData.NowVirtueQuantity);
						TimeManager.Instance.UpdateVirtueCureStartTime ();
				}

				//ゲーム起動中の初回時のみの特別処理
				if (!UserData.IsOpeningAlreadyShowed) {
						// The first story to end while the opening flag is unset goes to Training
						// whatever the game state, and the flag is saved so this happens once.
						NextScreenId = "Training";
						AdManager.Instance.EnableAd(AdManager.AdType.Footer);
						UserData.IsOpeningAlreadyShowed = true;
						SaveDataManager.Instance.SaveIsOpeningAlreadyShowed (true);
				}
				else {
						switch (MainGameManager.NowGameState) {
						case MainGameManager.GameState.StoryAfterTraining:
								// The story after training leads into battle. The state moves to
								// Sculpture and both battle managers are told the battle has just
								// started. The training-phase flag is cleared, this rank's movie
								// reward is made available again and stamina is refilled to max,
								// each saved at once.
								NextScreenId = "Battle";

								AdManager.Instance.EnableAd(AdManager.AdType.Footer);
								MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
								SculptureManager.isImmediatelyAfterBattleStart = true;
								BattleAnimationManager.isImmediatelyAfterBattleStart = true;

								UserData.IsTrainingFase = false;
								SaveDataManager.Instance.SaveIsTrainingFase (false);

								UserData.isMovieRewardGot [UserData.NowRank] = false;
								SaveDataManager.Instance.SaveIsMovieRewardGot (UserData.isMovieRewardGot);

								UserData.NowStamina = UserData.MaxStamina;
								SaveDataManager.Instance.SaveNowStamina (UserData.NowStamina);
								break;

						case MainGameManager.GameState.BuddhaStory:
								// 仏像を押すとここにくる.
								NextScreenId = "RankUp";
								// Reached after the Buddha story that ToStory queues from
								// Sculpture; the state becomes RankUp so ToStory takes its RankUp
								// path next.
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								

								MainGameManager.NowGameState = MainGameManager.GameState.RankUp;
								
								break;

						case MainGameManager.GameState.StoryAfterRankUp:
								// ランクアップ時の仏像取得から本編に戻ってくるとここから.
								NextScreenId = "Training";

								// Back from the rank-up story, training resumes and the phase
								// flag, stage, rank and both Buddha counts are saved.
								AdManager.Instance.EnableAd(AdManager.AdType.Footer);
								MainGameManager.NowGameState = MainGameManager.GameState.Training;
								UserData.IsTrainingFase = true;
								SaveDataManager.Instance.SaveIsTrainingFase (true);

								SaveDataManager.Instance.SaveNowStage (UserData.NowStage);
								SaveDataManager.Instance.SaveNowRank (UserData.NowRank);
								SaveDataManager.Instance.SaveWoodBuddhaQuantity (UserData.WoodBuddhaQuantity);
								SaveDataManager.Instance.SaveGoldBuddhaQuantity (UserData.GoldBuddhaQuantity);
								break;

						case MainGameManager.GameState.Memory:
								// Memory comes from ToStory's DetailView path; on return to
								// DetailView the state is restored to Training or Sculpture from
								// the training-phase flag.
								NextScreenId = "DetailView";
								AdManager.Instance.DisableAd(AdManager.AdType.Footer);
								if (UserData.IsTrainingFase) {
										MainGameManager.NowGameState = MainGameManager.GameState.Training;
								}
								else {
										MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
								}
								break;

						default:
								break;
						}
				}
		}

		/// <summary>
		/// これまでに見たエンディングによって、エンディングルートを次の状態にする.
		/// </summary>
		private void JudgeTrueEnding ()
		{
				Debug.Log ("[JudgeTrueEnding] nowEndID:" + UserData.NowStoryMinorID + ", Ending 0:" + UserData.isEndingShowed [0]
						+ ", 1:" + UserData.isEndingShowed [1] + ", 2:" + UserData.isEndingShowed [2]);

				// "Story" and a hidden banner are set first and stay for the true route; the other
				// route overrides the screen with Title.
				NextScreenId = "Story";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);

				// The story minor ID is the ending index here (0 to 2). Example: endings 0 and 1
				// were seen before and ending 2 is watched now, so all three flags are true and
				// the true route opens.
				UserData.isEndingShowed [UserData.NowStoryMinorID] = true;

				bool isEnableTrueRoute = false;

				// 今回見た場合にtrueルートになるか.
				if (UserData.isEndingShowed [0] && UserData.isEndingShowed [1] && UserData.isEndingShowed [2]) {
						isEnableTrueRoute = true;
				}
				
				if (isEnableTrueRoute) {
						// The true route jumps stage and rank to 5 and queues Other story 2; when
						// that story ends, ExecutePreProcess sends play back to Training.
						UserData.NowStage = 5;
						UserData.NowRank = 5;
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
						UserData.NowStoryMinorID = 2;

				} else {
						// Without all three endings the game resets after the ending. Title comes
						// next and minor ID 1 is set, which ExecutePreProcess only logs as an
						// error if that story ends. Achievements are sent, and all data is saved
						// after InitForAfterEnding.
						UserData.lastExitFromNormalEnding = (int)MuscleDataManager.ENDING_ID.NON;
						SaveDataManager.Instance.SaveLastExitFromNormalEnding (UserData.lastExitFromNormalEnding);

						NextScreenId = "Title";
						MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter ();
						UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
						UserData.NowStoryMinorID = 1;

						UserData.InitForAfterEnding ();
						UserData.SaveAllUserData ();
				}
		}
}
