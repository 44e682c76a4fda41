/*
 * Plays the rank-up combine sequence. Start runs Init, which spawns the player figure, loads the
 * new part image and places both from the per-position tables; it then runs Move, which tweens
 * both toward each other, shakes them, and fades a white overlay in and out. When the overlay
 * reaches full white, AllWhite swaps to the result view and adds the muscle to the player. When
 * the overlay clears, FinishCombineEffect raises the result figure, and on arrival
 * AfterCombineEffect reveals the window, close button and optional reset controls. ResetMuscle
 * undoes the added muscle, rerolls the enemy and reruns Init then Move, which must run in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Dortefen.PageFlow;

public class RankUpManager : SingletonBehaviour<RankUpManager>{
	/// <summary>
	/// Vertical gap Move uses for the new part's end y, signed by the side the part starts on.
	/// </summary>
	const float DEST_POS_SPACE_Y = 100;
	/// <summary>
	/// Seconds the invisible button stays non-interactable after being shown disabled; Update
	/// counts this down.
	/// </summary>
	const float INVISIBLE_BUTTON_DISABLE_TIME = 0.5f;

//	0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 
//	顔、首、胸、背中、尻、腰、右前腕、右上腕、右大腿、右下腿脛、右足、右ふくらはぎ、左前腕、左上腕、左大腿、左下腿脛、左足、左ふくらはぎ
	static float[] DEFAULT_POS_ARRAY_X = {
		0, 
		0, 
		0, 
		0, 
		0, 
		0, 
		370, 
		520, 
		600, 
		-270, 
		-520, 
		-600, 
		320, 
		400, 
		490, 
		-320, 
		-400, 
		-490
	};
	/// <summary>
	/// Paired with the X table above, this gives playerCharaObjParent's starting local position for
	/// each muscle position ID 0-17; for example, ID 7 starts at (520, -380).
	/// </summary>
	static float[] DEFAULT_POS_ARRAY_Y = {
		0, 
		-325, 
		-450, 
		0, 
		465, 
		665, 
		-300, 
		-380, 
		-560, 
		-300, 
		-380, 
		-560, 
		850, 
		900, 
		1120, 
		850, 
		900, 
		1120
	};

//	0:none(無し) 1:上(少し角度) 2:右(少し角度) 3:下(上下余白) 4:右下(両方角度) 5:右上 6:左下 7:左上
	static float[] DEFAULT_POS_ARRAY_X_P = {
		0, 
		0, 
		0, 
		0, 
		-270, 
		220, 
		-270, 
		270
	};
	/// <summary>
	/// With the X_P and ANGLE_P tables, this is indexed by newPartsGroupID, not by position ID, and
	/// places newPartsObjParent; for example, group 4 starts at (-270, 380), rotated 225 degrees.
	/// </summary>
	static float[] DEFAULT_POS_ARRAY_Y_P = {
		0, 
		450, 
		0, 
		-420, 
		380, 
		380, 
		-420, 
		-420
	};
	/// <summary>
	/// Applied as the z value of eulerAngles, so it is a world rotation in degrees.
	/// </summary>
	static float[] DEFAULT_POS_ARRAY_ANGLE_P = {
		0, 
		0, 
		0, 
		0, 
		225, 
		135, 
		315, 
		45
	};

//	0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 
//	顔、首、胸、背中、尻、腰、右前腕、右上腕、右大腿、右下腿脛、右足、右ふくらはぎ、左前腕、左上腕、左大腿、左下腿脛、左足、左ふくらはぎ
	static float[] PARTICLE_POS_ARRAY_X = {
		0, 
		0, 
		0, 
		0, 
		0, 
		0, 
		-100, 
		-420, 
		-370, 
		100, 
		420, 
		370, 
		-100, 
		-300, 
		-230, 
		100, 
		300, 
		230
	};
	/// <summary>
	/// With the X table above, this gives muscleBeatObject1's local position for each muscle
	/// position ID.
	/// </summary>
	static float[] PARTICLE_POS_ARRAY_Y = {
		0, 
		0, 
		115, 
		0, 
		-240, 
		-430, 
		0, 
		50, 
		220, 
		0, 
		50, 
		220, 
		-550, 
		-630, 
		-800, 
		-550, 
		-630, 
		-800
	};

//	0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 
//	顔、首、胸、背中、尻、腰、右前腕、右上腕、右大腿、右下腿脛、右足、右ふくらはぎ、左前腕、左上腕、左大腿、左下腿脛、左足、左ふくらはぎ
	static float[] PLAYER_DEST_POS_X = {
		0, 
		0, 
		0, 
		0, 
		0, 
		0, 
		200, 
		350, 
		350, 
		-200, 
		-350, 
		-350, 
		100, 
		310, 
		250, 
		-100, 
		-310, 
		-250
	};
	/// <summary>
	/// With the X table above, this is where Move sends playerCharaObjParent over four seconds; for
	/// example, ID 12 travels from (320, 850) to (100, 530).
	/// </summary>
	static float[] PLAYER_DEST_POS_Y = {
		0, 
		0, 
		-120, 
		0, 
		250, 
		450, 
		0, 
		-60, 
		-170, 
		0, 
		-60, 
		-170, 
		530, 
		610, 
		800, 
		530, 
		610, 
		800
	};

	[SerializeField]
	private Text explainText;

	[SerializeField]
	private GameObject combineEffectObject;

	[SerializeField]
	private Image fadeImage;
	[SerializeField]
	private GameObject	fadeImageObject;

	[SerializeField]
	private GameObject resultEffectObject;
	/// <summary>
	/// Holds whichever figure was spawned last: the combine figure from Init, then the result
	/// figure from AllWhite, which FinishCombineEffect tweens.
	/// </summary>
	private GameObject playerCharaObj;

	[SerializeField]
	private GameObject playerCharaObjParent;
	[SerializeField]
	private GameObject shakeParent1;
	[SerializeField]
	private Image playerCharaImage;
	[SerializeField]
	private GameObject muscleBeatObject1;

	[SerializeField]
	private GameObject newPartsObjParent;
	[SerializeField]
	private GameObject shakeParent2;
	[SerializeField]
	private Image newPartsImage;
	[SerializeField]
	private GameObject muscleBeatObject2;

	[SerializeField]
	private GameObject resultHero;
	[SerializeField]
	private GameObject intensiveLineObject;
	[SerializeField]
	private GameObject windowObjects;
	/// <summary>
	/// Group of the muscle being added; Init sets it and Move reads it to choose the part's end
	/// offsets.
	/// </summary>
	private int newPartsGroupID;


	[SerializeField]
	private GameObject closeButton;

	/// <summary>
	/// Set in Move. ResetMuscle deletes the muscle at this position, and the face position keeps
	/// both the reset controls and the debug reset button hidden.
	/// </summary>
	private MuscleData.muscleType lastAddMusclePosition;

	[SerializeField]
	private GameObject invisibleButtonObject;
	[SerializeField]
	private Button invisibleButton;

	[SerializeField]
	private GameObject resetMuscleObjects;

	[SerializeField]
	private GameObject[] bestDockingObjects;
	/// <summary>
	/// True when the enemy muscle ID equals the position ID it is attached to; AfterCombineEffect
	/// then shows bestDockingObjects.
	/// </summary>
	private bool isBestDocking;

	/// <summary>
	/// Scratch values reused by SetVector3 and SetColor to avoid new allocations. Vector3 and Color
	/// are structs, so each return hands the caller a copy it can keep.
	/// </summary>
	private Vector3		tempVec		= Vector3.zero;
	private Color		tempColor	= new Color();

	private Vector3 SetVector3(float x, float y, float z) {
		tempVec.x = x;
		tempVec.y = y;
		tempVec.z = z;
		return tempVec;
	}
	private Color SetColor(float r, float g, float b, float a) {
		tempColor.r = r;
		tempColor.g = g;
		tempColor.b = b;
		tempColor.a = a;
		return tempColor;
	}



	/// <summary>
	/// Order matters: Move reads newPartsGroupID and the part position that Init sets.
	/// </summary>
	void Start () {
		Init();
		Move();
	}

	/// <summary>
	/// Static, so the count is shared by every instance and is not reset when a new instance
	/// starts.
	/// </summary>
	private static float invisibleTime = 0;
	
	// Update is called once per frame
	void Update () {
		// Counts only while the button object is shown but disabled; past 0.5 s the button becomes
		// clickable and the count restarts at zero. A partial count left when the object is hidden
		// carries into its next showing.
		if (invisibleButtonObject.activeSelf && !invisibleButton.interactable) {
			invisibleTime += Time.deltaTime;
			if (invisibleTime > INVISIBLE_BUTTON_DISABLE_TIME) {
				invisibleButton.interactable = true;
				invisibleTime = 0;
			}
		}
	}

	/// <summary>
	/// Debug-only reset button, drawn once the result window is open and the added muscle isn't the
	/// face.
	/// </summary>
	void OnGUI() {
		//デバッグモードの場合のみ
		if (DebugManager.Instance.IsDebugVisibleMode() == false) {
			return;
		}
		if (!windowObjects.activeSelf) {
			return;
		}

		if (lastAddMusclePosition != MuscleData.muscleType.Face && 
			GUI.Button(new Rect(200, 10, 200, 80), "<size=24>リセマラ</size>")) {
			ResetMuscle();
		}
	}

	private void Init() {
		// Names the rank being reached: rank IDs come in blocks of ten that cycle every three
		// transmigrations, plus one for the next rank; for example, NowRank 4 after 5
		// transmigrations reads 4 + 1 + 2*10 = 25.
		int transCount = UserData.TransmigrationCount % 3;
		explainText.text = CommonUtil.ParseEnemyName("<enemyName>が仲間に加わり、\n大胸筋が「" + RankManager.Instance.GetData(UserData.NowRank + 1 + transCount * 10).rankName + "」に進化した！", false);

		closeButton.SetActive(false);

		combineEffectObject.SetActive(true);
		resultEffectObject.SetActive(false);
        SoundManager.Instance.StopBGM();
		SoundPlayManager.Instance.PlayJgSoukai ();
		
		//ランクアップ時の　アナリティクス関数
		CommonUtil.Instance.CallAnalyticsMethod(CommonUtil.UINameType.RankUp);

		// Spawned under shakeParent1 so the shake tween moves it, then scaled 2x with its Animator
		// off so it holds its pose.
		GameObject playerResourceObject = ResourcesLoadManager.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
		playerCharaObj = InstantiateManager.Instantiate (shakeParent1, playerResourceObject);
		CommonConst.CharacterID charaId = CommonConst.CharacterID.MainHeroWhite;
		if (UserData.isSuntannedProgress) {
			charaId = CommonConst.CharacterID.MainHeroBlack;
		} else {
			charaId = CommonConst.CharacterID.MainHeroWhite;
		}
		ResourceManager.Instance.ApplyMultiJointCharaImages (playerCharaObj, (int)charaId);
		playerCharaObj.transform.localPosition = new Vector3(0, 0, 0);
		playerCharaObj.transform.localScale = new Vector3(2, 2, 1);
		playerCharaObj.GetComponent<Animator>().enabled = false;

		// Without muscle data the new part is left unconfigured; Start still calls Move
		// afterwards.
		if (MuscleDataManager.Instance.muscleData == null) {
			return;
		}

		//新しくつく筋肉に関するオブジェクトの位置調整
		newPartsGroupID = (int)MuscleDataManager.Instance.muscleData[UserData.nowBattlingMusclePositionID].groupID;
		Debug.Log("新しくつく筋肉の groupID:" + newPartsGroupID + ", type:" + (MuscleData.groupType)newPartsGroupID);

		// Starting point for the player figure, taken from the position tables; Move later tweens
		// it to PLAYER_DEST_POS.
		playerCharaObjParent.transform.localPosition = SetVector3(DEFAULT_POS_ARRAY_X[UserData.nowBattlingMusclePositionID], DEFAULT_POS_ARRAY_Y[UserData.nowBattlingMusclePositionID], 0);
		//顔と尻とふくらはぎは真ん中じゃない
		if (DEFAULT_POS_ARRAY_X[UserData.nowBattlingMusclePositionID] == 0) {
			muscleBeatObject2.transform.localPosition = SetVector3(0, muscleBeatObject2.transform.localPosition.y, 0);
		}
		// The face uses the user's current face sprite from faceData; any other muscle looks up a
		// sprite by its resource name. Both pick the tanned or untanned set.
		if (UserData.nowBattlingEnemyMuscleID == (int)MuscleData.muscleType.Face) {
			//日焼けの場合
			if (UserData.isSuntannedProgress) {
				newPartsImage.sprite = UserData.faceData.blackFaceColor[(int)UserData.nowFace].sprite;
			} else {
				newPartsImage.sprite = UserData.faceData.whiteFaceColor[(int)UserData.nowFace].sprite;
			}
		} else {
			string muscleName = ResourceManager.resourceMuscleNameString[UserData.nowBattlingEnemyMuscleID];
			//日焼けの場合
			if (UserData.isSuntannedProgress) {
				newPartsImage.sprite = ResourceManager.Instance.GetSpriteFromImageName(muscleName, CommonConst.CharacterID.MainHeroBlack);
			} else {
				newPartsImage.sprite = ResourceManager.Instance.GetSpriteFromImageName(muscleName, CommonConst.CharacterID.MainHeroWhite);
			}
		}

		// Sizes the image to its sprite before the rect height is read below and before Move reads
		// sizeDelta.
		newPartsImage.SetNativeSize();

		// Placement here is by group, not by position ID.
		newPartsObjParent.transform.localPosition = SetVector3(DEFAULT_POS_ARRAY_X_P[newPartsGroupID], DEFAULT_POS_ARRAY_Y_P[newPartsGroupID], 0);
		newPartsObjParent.transform.eulerAngles = SetVector3(0, 0, DEFAULT_POS_ARRAY_ANGLE_P[newPartsGroupID]);
		newPartsObjParent.transform.localScale = new Vector3(1, 1, 1);

		muscleBeatObject1.transform.localPosition = SetVector3(PARTICLE_POS_ARRAY_X[UserData.nowBattlingMusclePositionID], PARTICLE_POS_ARRAY_Y[UserData.nowBattlingMusclePositionID], 0);

		// Face and neck put the second beat effect one image height below the part, all others one
		// height above; a 200-high image gives y -200 or 200.
		switch ((MuscleData.muscleType)UserData.nowBattlingMusclePositionID) {
		case MuscleData.muscleType.Face:
		case MuscleData.muscleType.Neck:
			muscleBeatObject2.transform.localPosition = SetVector3(0, -newPartsImage.rectTransform.rect.height, 0);
			break;
		default:
			muscleBeatObject2.transform.localPosition = SetVector3(0, newPartsImage.rectTransform.rect.height, 0);
			break;
		}

		SoundPlayManager.Instance.PlayJgAppend1 ();

		// Compares the enemy's muscle ID with the position it is being attached to.
		if (UserData.nowBattlingEnemyMuscleID == UserData.nowBattlingMusclePositionID) {
			isBestDocking = true;
		} else {
			isBestDocking = false;
		}
	}

	void Move () {
		//強さ演出
		lastAddMusclePosition = (MuscleData.muscleType)UserData.nowBattlingMusclePositionID;

		// Timeline: both objects travel for 4 s while shaking for 4.8 s. The overlay fades to
		// white from 3.8 s to 4.2 s, then back to clear from 4.4 s to 4.8 s.
		float moveTime = 4;
		Vector3 destPos = SetVector3(PLAYER_DEST_POS_X[UserData.nowBattlingMusclePositionID], PLAYER_DEST_POS_Y[UserData.nowBattlingMusclePositionID], 0);
		//動き始める
		float shakeTime = moveTime * 1.2f;
		float shakeAmount = 20f;

		//強さにあわせて初期位置に配置する
		iTween.MoveTo(playerCharaObjParent, iTween.Hash("position", destPos, "easeType", iTween.EaseType.easeInQuad, "time", moveTime, "loopType", iTween.LoopType.none, "islocal", true));
		iTween.ShakePosition(shakeParent1, iTween.Hash("amount", new Vector3(shakeAmount, shakeAmount), "islocal", true, "time", shakeTime, "looptype", iTween.LoopType.none));


		float initialPosX = 0;
		float initialPosY = 0;

		MuscleData.groupType groupType = (MuscleData.groupType)newPartsGroupID;
		// Neck, chest and body groups end centred on x. Other groups end one image width toward
		// their starting side; a start at x = -270 with width 300 ends at x = -300.
		switch (groupType) {
			//顔・首・胸で上下に来る時
			case MuscleData.groupType.Neck:
			case MuscleData.groupType.Chest:
			//胴体
			case MuscleData.groupType.Body:
				initialPosX = 0;
				break;
			default:
				//右上に来る時
				initialPosX = Mathf.Sign(newPartsObjParent.transform.localPosition.x) * newPartsImage.rectTransform.sizeDelta.x;
				break;
		}
		// Mathf.Sign returns 1 for zero, so a part starting at y = 0 ends 100 above.
		initialPosY = Mathf.Sign(newPartsObjParent.transform.localPosition.y) * DEST_POS_SPACE_Y;

		// The glutes position overrides both offsets and ends at (0, -150).
		switch ((MuscleData.muscleType)UserData.nowBattlingMusclePositionID) {
			case MuscleData.muscleType.GluteusMaximus: //尻
				initialPosX = 0;
				initialPosY = -150;
				break;
		}
		destPos = SetVector3(initialPosX, initialPosY, 0);

		iTween.MoveTo(newPartsObjParent, iTween.Hash("position", destPos, "easeType", iTween.EaseType.easeInQuad, "time", moveTime, "loopType", iTween.LoopType.none, "islocal", true));
		iTween.ShakePosition(shakeParent2, iTween.Hash("amount", new Vector3(shakeAmount, shakeAmount), "islocal", true, "time", shakeTime, "looptype", iTween.LoopType.none));

		//白くなるタイミング
		float fadeTime = 0.4f;
		// Completion callbacks are passed as method names via Action.Method.Name, so the strings
		// follow any rename; oncompletetarget makes iTween call them on this object.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", moveTime - 0.2f, "time", fadeTime, "easeType", iTween.EaseType.easeInSine, "onUpdate", "UpdateAlpha", "oncomplete", new Action(AllWhite).Method.Name, "oncompletetarget", gameObject));

		//白から戻るタイミング
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", moveTime + fadeTime, "time", fadeTime, "easeType", iTween.EaseType.easeInSine, "onUpdate", "UpdateAlpha", "oncomplete", new Action(FinishCombineEffect).Method.Name, "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Shared onUpdate target for both fades: a white overlay whose alpha goes from 0 to 1 and
	/// back.
	/// </summary>
	private void UpdateAlpha(float value) {
		fadeImage.color = SetColor(1, 1, 1, value);
	}

	/// <summary>
	/// Runs at full white, so the overlay hides the swap to the result view.
	/// </summary>
	private void AllWhite() {
		combineEffectObject.SetActive(false);
		resultEffectObject.SetActive(true);

		GameObject playerResourceObject = ResourcesLoadManager.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
		// The muscle is added to the player before the result figure's images are applied.
		MuscleDataManager.Instance.AddNewMuscleToPlayer();

		playerCharaObj = InstantiateManager.Instantiate (resultHero, playerResourceObject);
		CommonConst.CharacterID charaId = CommonConst.CharacterID.MainHeroWhite;
		if (UserData.isSuntannedProgress) {
			charaId = CommonConst.CharacterID.MainHeroBlack;
		} else {
			charaId = CommonConst.CharacterID.MainHeroWhite;
		}
		ResourceManager.Instance.ApplyMultiJointCharaImages (playerCharaObj, (int)charaId);

		playerCharaObj.transform.localPosition = SetVector3(0, 50, 0);
	}

	/// <summary>
	/// Waits 1 s after the overlay clears, then raises the result figure to y 320 over 0.3 s;
	/// AfterCombineEffect runs when it arrives.
	/// </summary>
	private void FinishCombineEffect() {
		//３Ｄのプレイヤー上昇
		Vector3 destPos = SetVector3(0, 320, 0);

		float waitTime = 1;
		float moveTime = 0.3f;

		iTween.MoveTo(playerCharaObj, iTween.Hash("position", destPos, "easeType", iTween.EaseType.linear, "delay", waitTime, "time", moveTime, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", new Action(AfterCombineEffect).Method.Name, "oncompletetarget", gameObject));

        // Stops the append sound that Init started.
        SoundManager.Instance.StopSE("jgl_append1");
		
	}

	private void AfterCombineEffect () {
		intensiveLineObject.SetActive(true);
		windowObjects.SetActive(true);
		closeButton.SetActive(true);
		fadeImageObject.SetActive(false);

		SoundPlayManager.Instance.PlayJgAppend2 ();

		//リセットボタン表示
		if (lastAddMusclePosition != MuscleData.muscleType.Face && UserData.TransmigrationCount >= 6) {
			// Reset is offered only when the added muscle isn't the face and after at least six
			// transmigrations.
			resetMuscleObjects.SetActive(true);
		}

		//最適部位の表示
		if (isBestDocking) {
			foreach (GameObject bestDockingObject in bestDockingObjects) {
				bestDockingObject.SetActive(true);
			}
		}

		//shakeを止める
		iTween.Stop(shakeParent1);
		iTween.Stop(shakeParent2);
	}

	/// <summary>
	/// Replays the sequence with a rerolled enemy; each call uses up one reset.
	/// </summary>
	public void ResetMuscle() {
		//回数消費（大事）
		UserData.resetableCount --;
		// The decremented count is saved before anything is undone.
		SaveDataManager.Instance.SaveResetableCount(UserData.resetableCount);


	
		// Hides the reset and best-docking visuals so the replay starts from the same view as the
		// first run.
		resetMuscleObjects.SetActive(false);

		//最適部位演出を止める
		foreach (GameObject bestDockingObject in bestDockingObjects) {
			bestDockingObject.SetActive(false);
		}

		//筋肉情報削除
		MuscleDataManager.Instance.DeleteMuscleFromPlayer(lastAddMusclePosition);

		//リロール
		MuscleDataManager.Instance.DecideBattleEnemyType();

    	// Both figures are found by the name PlayerCharacter: one under shakeParent1, the other
    	// under a scene object named ResultHero. Init and AllWhite spawn fresh ones.
    	Destroy(shakeParent1.transform.Find("PlayerCharacter").gameObject);
    	Destroy(GameObject.Find("ResultHero/PlayerCharacter").gameObject);

		intensiveLineObject.SetActive(false);
		windowObjects.SetActive(false);
		closeButton.SetActive(false);
		// Brings the overlay back so the next fades have an image to drive.
		fadeImageObject.SetActive(true);
		Init();
		Move ();
	}

	/// <summary>
	/// Showing the object with buttonEnable false starts the Update countdown, which enables the
	/// button after 0.5 s.
	/// </summary>
	public void SetInvisibleButtonEnable(bool objValue, bool buttonEnable = false) {
		invisibleButtonObject.SetActive(objValue);
		invisibleButton.interactable = buttonEnable;
	}
}
