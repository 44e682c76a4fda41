/*
 * Flies a group of child effects toward the item catcher. Child 0 heads toward it at once.
 * Children 1 to 3 first fan out up, down-right and down-left, then home in. A scale tween on the
 * root times the finish and leads to Vanish. Vanish destroys the object and may trigger stage
 * clear and a save. At least four children are needed.
 */
using System;
using UnityEngine;


public class MuscleParticleBehaviour : MonoBehaviour {

	[SerializeField]
	private GameObject[] childEffects;

	private bool isIndirectMoveEnd = false;


	/// <summary>
	/// These set the detour offset in local units and its duration. The homing time is drawn once
	/// per particle between the minimum and maximum.
	/// </summary>
	private float INDIRECT_WAY_LENGTH = 2.5f;
	private float INDIRECT_WAY_TIME_LENGTH = 0.5f;
	private float MOVE_TIME_LENGTH_MIN = 0.5f;
	private float MOVE_TIME_LENGTH_MAX = 2f;

	private float randomMoveTimeLength;

	void Awake () {
	}


	void Start () {
		isIndirectMoveEnd = false;
		// For example, the draw might give 1.2, so child 0 homes for 1.7 s and the others for 1.2
		// s.
		randomMoveTimeLength = UnityEngine.Random.Range (MOVE_TIME_LENGTH_MIN, MOVE_TIME_LENGTH_MAX);
		MoveToPlayer ();

		//子エフェクトが全て揃うと移動を始める
		for (int i = 0; i < childEffects.Length; i++) {
			childEffects [i].SetActive (true);
		}
	}


	void Update () {
		// When no TrainingManager instance exists, the children are destroyed and the homing below
		// is skipped.
		if (TrainingManager.Instance == null) {

			for (int i = 0; i < childEffects.Length; i++) {
				Destroy (childEffects [i]);
			}
		}
		//初めの方向転換
		if (childEffects != null && TrainingManager.Instance != null) {

			if (childEffects [0] != null) {
				// MoveUpdate is called every frame with the catcher's current world x and y, so
				// the target follows the catcher as it moves. Child 0 also gets the 0.5 s detour
				// time added.
				iTween.MoveUpdate (childEffects [0],
					iTween.Hash ("x", TrainingManager.Instance.GetItemCatcherTransform ().position.x,
						"y", TrainingManager.Instance.GetItemCatcherTransform ().position.y,
						"time", randomMoveTimeLength + INDIRECT_WAY_TIME_LENGTH
					));
			}

			for (int i = 1; i < childEffects.Length; i++) {
				// Children 1 and up start homing only after the detour flag is set. All three
				// detours begin together with the same duration, so child 3 finishing stands for
				// all of them.
				if (childEffects [i] != null && isIndirectMoveEnd) {
					iTween.MoveUpdate (childEffects [i],
						iTween.Hash ("x", TrainingManager.Instance.GetItemCatcherTransform ().position.x,
							"y", TrainingManager.Instance.GetItemCatcherTransform ().position.y,
							"time", randomMoveTimeLength
						));
				}
			}
		}
	}


	public void MoveToPlayer(){
		//想定した移動先方向へ移動する

		//１番目に移動
		iTween.MoveTo (childEffects [0],
			iTween.Hash ("islocal", true,
				"x", childEffects [0].transform.localPosition.x + TrainingManager.Instance.GetItemCatcherTransform ().position.x / 3f,
				"y", childEffects [0].transform.localPosition.y + TrainingManager.Instance.GetItemCatcherTransform ().position.y / 3f,
				"time", INDIRECT_WAY_TIME_LENGTH,
				"easetype", iTween.EaseType.easeInCubic
			)
		);

		// No target scale is passed. The tween is used for its duration, randomMoveTimeLength +
		// 0.5 s, and its oncomplete, which calls VanishMainChild.
		iTween.ScaleTo (gameObject,
			iTween.Hash ("islocal", true,
				"time", randomMoveTimeLength + INDIRECT_WAY_TIME_LENGTH,
				"oncomplete", "VanishMainChild",
				"oncompletetarget", gameObject
			)
		);

		//残りが移動する迂回経路

		//上に移動
		var i1 = new Vector3[2];
		// The detour points are offsets from this root's local position, not the child's: (0,
		// +2.5), (+2.5, -2.5) and (-2.5, -2.5). Only element 0 of each array is used.
		i1 [0].Set (this.transform.localPosition.x, this.transform.localPosition.y + INDIRECT_WAY_LENGTH, 0);
		iTween.MoveTo (childEffects [1],
			iTween.Hash ("islocal", true,
				"x", i1 [0].x,
				"y", i1 [0].y,
				"time", INDIRECT_WAY_TIME_LENGTH,
				"easetype", iTween.EaseType.easeInCubic
			)
		);


		//右に移動
		var i2 = new Vector3[2];
		i2 [0].Set (this.transform.localPosition.x + INDIRECT_WAY_LENGTH, this.transform.localPosition.y - INDIRECT_WAY_LENGTH, 0);

		iTween.MoveTo (childEffects [2],
			iTween.Hash ("islocal", true,
				"x", i2 [0].x,
				"y", i2 [0].y,
				"time", INDIRECT_WAY_TIME_LENGTH,
				"easetype", iTween.EaseType.easeInCubic
			)
		);


		//左に移動
		var i3 = new Vector3[2];
		i3 [0].Set (this.transform.localPosition.x - INDIRECT_WAY_LENGTH, this.transform.localPosition.y - INDIRECT_WAY_LENGTH, 0);

		iTween.MoveTo (childEffects [3],
			iTween.Hash ("islocal", true,
				"x", i3 [0].x,
				"y", i3 [0].y,
				"time", INDIRECT_WAY_TIME_LENGTH,
				"easetype", iTween.EaseType.easeInCubic, 
				"oncomplete", "IndirectWayComplete",
				"oncompletetarget", gameObject
			)
		);
	}

	/// <summary>
	/// 迂回経路の移動終了後
	/// </summary>
	private void IndirectWayComplete(){
		isIndirectMoveEnd = true;
	}



	/// <summary>
	/// メインエフェクト(一番初めに移動するエフェクト)を消す
	/// </summary>
	private void VanishMainChild(){

		// A final 0.1 s scale to 1 runs before Vanish.
		iTween.ScaleTo (gameObject,
			iTween.Hash ("x", 1f, 
				"y", 1f,
				"time", 0.1f,
				"oncomplete", "Vanish",
				"oncompletetarget", gameObject
			));
	}

	private void Vanish(){
		Destroy (gameObject);
		// Vanish clears the input manager's effect flag and plays the gain sound. If the virtue
		// quota is met and the clear effect is not already showing, it shows stage clear, picks
		// the next battle enemy and saves all user data.
		TrainingInputManager.isDefeatEffectMoving = false;
		SoundPlayManager.Instance.PlaySeMpUp ();
		if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity) && !TrainingManager.Instance.isShowStageClearEffect) {
			StageManager.ShowStageClear ();

			//次のバトルの敵を決める
			MuscleDataManager.Instance.DecideBattleEnemyType ();

			UserData.SaveAllUserData ();

		}

	}



}
