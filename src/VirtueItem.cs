/*
 * Drives one floating token from idle bobbing, through a tapped drop or a fever fall, to its catch
 * and crediting. Start picks the token's value and the floor height from UserData, then begins the
 * Standby loop, which moves the token by a random offset of up to 0.5 on each axis and back again,
 * over and over. Fall replaces that loop with a tween to the shared floor, while fever items slide
 * down in Update instead. Touching the catcher plays effects and calls AddVirtue, which credits
 * the stage and lifetime totals through OnlyAddVirtue, zeroes the value and may trigger stage
 * clear. An item destroyed while its value still equals the full rate is credited on the way out,
 * so zeroing after a catch prevents double counting.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 徳アイテム.
/// </summary>
public class VirtueItem : MonoBehaviour
{
	/// <summary>
	/// 落下するy座標
	/// </summary>
	private const int DEFAULT_FLOOR_POS_Y = -285;

	/// <summary>
	/// ステージ３の場合の落下する場所
	/// </summary>
	private const int STAGE_3_FLOOR_POS_Y = -185;

	/// <summary>
	/// 画面画下のy座標
	/// </summary>
	private const int UNDER_DISPLAY_POS_Y = -700;

	/// <summary>
	/// 表示領域の幅
	/// </summary>
	private const int DISPLAY_WIDTH = 640;

	/// <summary>
	/// 表示領域の高さ
	/// </summary>
	private const int DISPLAY_HEIGHT = 1136;

	/// <summary>
	/// 通常落下の時間
	/// </summary>
	private const float FALL_SPEED_TIME = 1.5f;

	/// <summary>
	/// フィーバー時の落下の時間
	/// </summary>
	private const float FEVER_FALL_SPEED_TIME = 2f;

	/// <summary>
	/// 待機移動時間.
	/// </summary>
	private const float STANDBY_MOVE_TIME = 2f;

	/// <summary>
	/// 力範囲の最小値
	/// </summary>
	private const float RANGE_MIN = -0.5f;

	/// <summary>
	/// 力範囲の最大値
	/// </summary>
	private const float RANGE_MAX = 0.5f;

	/// <summary>
	/// フィーバー時の落下速度
	/// </summary>
	private const float FEVER_FALL_SPEED = 500f;

	/// <summary>
	/// 徳の上限
	/// </summary>
	private const float TOTAL_VIRTUE_MAX_LIMIT = 1000000000;

	/// <summary>
	/// 落下する座標
	/// </summary>
	private static int floorPosY = 0;

	/// <summary>
	/// iTween使用中かどうか
	/// </summary>
	private bool isITweenFalling = false;

	/// <summary>
	/// フィーバー中に落下させるアイテムかどうか
	/// </summary>
	private bool isFeverItem = false;

	/// <summary>
	/// 徳が増えた時の徳のエフェクト
	/// </summary>
	[SerializeField]
	private GameObject goodEffectObject = null;

	/// <summary>
	/// 大徳が増えた時の徳のエフェクト
	/// </summary>
	[SerializeField]
	private GameObject veryGoodEffectObject = null;

	/// <summary>
	/// 最終石の時の徳が増えた時の徳のエフェクト
	/// </summary>
	[SerializeField]
	private GameObject hotokeGoodEffectObject = null;

	/// <summary>
	/// 徳イメージオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject virtueImageObject = null;

	/// <summary>
	/// 大徳スプライト
	/// </summary>
	[SerializeField]
	private Sprite veryGoodSprite = null;

	/// <summary>
	///　徳スプライト
	/// </summary>
	[SerializeField]
	private Sprite goodSprite = null;

	/// <summary>
	/// 仏スプライト
	/// </summary>
	[SerializeField]
	private Sprite hotokeSprite = null;

	/// <summary>
	/// エフェクト画像
	/// </summary>
	[SerializeField]
	private Image effectObject = null;

	/// <summary>
	/// スタート地点のy座標.
	/// </summary>
	private float startPosY;

	/// <summary>
	/// キャスターエフェクトを表示する親オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject catcherEffectParent = null;

	/// <summary>
	/// 徳のイメージコンポーネント
	/// </summary>
	[SerializeField]
	private Image virtueImage = null;

	/// <summary>
	/// 最終石場合の徳のスプライト
	/// </summary>
	[SerializeField]
	private Sprite lastStageVirtueSprite = null;

	/// <summary>
	/// どれだけ徳を増やすか
	/// </summary>
	private float addVirtueValue = 1f;

	/// <summary>
	/// 初期化したときの呼び出されます.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// 開始したときに呼び出されます.
	/// </summary>
	private void Start()
	{
		// Cleared so that Fall can start a drop; Fall sets it and OnCompleteHandler clears it on
		// landing. startPosY, recorded next, is where EffectOnCompleteHandler puts the object
		// back.
		isITweenFalling = false;
		//スタート地点のy座標取得
		startPosY = gameObject.transform.localPosition.y;

		//画像セット
		if (UserData.NowRank == RankManager.RANK_MAX) {
			// Rank 6 swaps in the last-stage sprite; SetNativeSize then resizes the image to
			// whichever sprite it holds.
			virtueImage.sprite = lastStageVirtueSprite;
		}
		virtueImage.SetNativeSize();

		//徳の数設定
		if (!isFeverItem) {
			// Fever items keep the value FeverFall gave them; others get the full rate for the
			// transmigration count, e.g. count 1 gives 2 and count 5 gives 4. The catch effects
			// and AddDestroyedVirtueOnFloor compare against this same table.
			switch(UserData.TransmigrationCount) {
			case 0:
				addVirtueValue = 1;
				break;
			case 1:
				addVirtueValue = 2;
				break;
			case 2:
				addVirtueValue = 3;
				break;
			default:
				addVirtueValue = 4;
				break;
			}
		}

		//ステージ3の場合
		switch(UserData.NowRank) {
		// floorPosY is static, so every item shares the floor height written by the latest Start;
		// rank 3 uses -185 and all other ranks use -285.
		case 3:
			floorPosY = STAGE_3_FLOOR_POS_Y;
			break;
		default:
			floorPosY = DEFAULT_FLOOR_POS_Y;
			break;
		}

		//移動開始.
		Standby();
	}

	/// <summary>
	/// 毎フレーム呼び出されます.
	/// </summary>
	private void Update()
	{
		// Only fever items move here; tapped items are moved by iTween.
		if (isFeverItem) {
			//落下状態の場合
			if (addVirtueValue > 0) {
				// Falls at 500 units per second scaled by frame time, but only while the value is
				// positive; AddVirtue zeroes it on a catch, which stops the slide.
				gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - FEVER_FALL_SPEED * Time.deltaTime);
			}

			//徳が消えたら消える
			if (gameObject.transform.localPosition.y < UNDER_DISPLAY_POS_Y) {
				// Below -700 the item is removed, and AddDestroyedVirtueOnFloor skips fever items,
				// so a missed fever token gives nothing. From y = 0 this takes 1.4 s.
				Destroy (gameObject);
			}
		}
	}

	/// <summary>
	/// トリガー処理が発生したときに呼び出されます.
	/// </summary>
	/// <param name="col">衝突した<see cref="Collider2D"/>.</param>
	private void OnTriggerEnter2D(Collider2D col)
	{
		//ノルマ達成してたら以下の処理を行わない
		if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity)) {
			// Once the stage quota is met, contacts are ignored, so no effects play and nothing is
			// credited.
			return;
		}

		//当たったオブジェクトがキャッチャーの場合、獲得処理
		if (col.gameObject.name.Contains("ItemCatcher")) {
			// Matched by substring, so any object whose name contains ItemCatcher counts as the
			// catcher.
			virtueImageObject.SetActive(false);//徳消す
			SingletonBehaviour<CatcherBehaviour> .Instance.ShowGetVirtueEffect();//徳完了演出

			//大徳の値
			float maxVirtueValue = 0;
			// Same rate table as Start. An item at the full rate gets the big effect and the Jika
			// sound; a lower value, which only fever items have past count 0, gets the small
			// effect and the Yuka sound. E.g. at count 3 a fever value of 3 against a maximum of 4
			// takes the small branch.
			switch(UserData.TransmigrationCount) {
			case 0:
				maxVirtueValue = 1;
				break;
			case 1:
				maxVirtueValue = 2;
				break;
			case 2:
				maxVirtueValue = 3;
				break;
			default:
				maxVirtueValue = 4;
				break;
			}

			//徳量により処理わける
			if (UserData.NowRank == RankManager.RANK_MAX) {
				//最終ステージの場合
				hotokeGoodEffectObject.SetActive(true);//エフェクト
				SingletonBehaviour<SoundPlayManager> .Instance.PlaySeTokuCatchJika();//効果音
			} else {
				if (addVirtueValue == maxVirtueValue) {
					//大徳の場合
					veryGoodEffectObject.SetActive(true);//エフェクト
					SingletonBehaviour<SoundPlayManager> .Instance.PlaySeTokuCatchJika();//効果音
				} else {
					//それ以下の場合
					goodEffectObject.SetActive(true);//エフェクト
					SingletonBehaviour<SoundPlayManager> .Instance.PlaySeTokuCatchYuka();//効果音
				}
			}

			// Credits after the effect is chosen; for rank 6 AddVirtue changes the value before
			// using it.
			AddVirtue();//徳の獲得処理
		}
	}

	/// <summary>
	/// こいつのインスタンスが消える直前に処理する
	/// </summary>
	private void OnDestroy()
	{
		// Crediting on destruction covers items removed before reaching the catcher; the value
		// check inside keeps caught items, which AddVirtue zeroed, from counting twice.
		AddDestroyedVirtueOnFloor();
	}

	/// <summary>
	/// ゲーム終了時の処理
	/// </summary>
	void OnApplicationQuit()
	{
		// Quit runs the same crediting; a credited item's value becomes 0, so the OnDestroy that
		// follows adds nothing more.
		AddDestroyedVirtueOnFloor();
	}

	/// <summary>
	/// 落とす処理.
	/// </summary>
	/// <param name="delay">遅延.</param>
	public void Fall(float delay = 0)
	{
		// The guard makes repeated taps during a drop, and taps on fever items, do nothing, so the
		// field count drops once per drop.
		if(!isITweenFalling && !isFeverItem) {
			// Set before the tween starts. The tween below eases down to floorPosY over 1.5 s
			// after the given delay, then calls OnCompleteHandler on this object when it lands.
			isITweenFalling = true;

			//下に移動させる
			iTween.MoveTo (gameObject, iTween.Hash ("y", floorPosY, "easeType", iTween.EaseType.easeInSine, "time", FALL_SPEED_TIME, "delay", delay, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));

			//徳封印モード用 新規徳がでてくるまでの時間計測開始
			SingletonBehaviour<TrainingManager>.Instance.SetLastVirtueCureCountStart();

			//フィールド上の徳枚数減らす
			UserData.NowVirtueQuantityOnField--;
			// Clamped at 0 so the stored field count never goes negative; e.g. 0 becomes -1 and
			// then 0 again.
			UserData.NowVirtueQuantityOnField = Mathf.Max(0, UserData.NowVirtueQuantityOnField);//下限0
			SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の徳の数:" + UserData.NowVirtueQuantityOnField +"/" + UserData.virtueCreateMax;

			//フィールド上の徳が0になったら
			if(UserData.NowVirtueQuantityOnField <= 0 && AdfurikunManager.isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()) {
				//最初のステージの場合出さない
				if(UserData.TransmigrationCount == 0 && UserData.NowRank == 0) {
					// On the very first stage of the first cycle, this returns before the field
					// count is saved and the touch sound plays.
					return;
				}

				//チャージ出現
				SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(true);

				//チュートリアル
				if(!UserData.isTutorialShowed[(int)TutorialManager.TUTO.MEMORY_CHARGE]) {
					// The MEMORY_CHARGE tutorial starts only while it is still unshown.
					SingletonBehaviour<TutorialManager>.Instance.StartTutorial((int)TutorialManager.TUTO.MEMORY_CHARGE);
				}
			}

			//フィールド上の徳枚数保存
			SingletonBehaviour<SaveDataManager> .Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);

			//効果音
			SingletonBehaviour<SoundPlayManager> .Instance.PlaySeTokuTouch();
		}
	}

	/// <summary>
	/// アイテムがフィーバーモードの場合の設定
	/// </summary>
	public void FeverFall()
	{
		// Marks the item for the Update slide; Fall and AddDestroyedVirtueOnFloor both skip fever
		// items. If this runs before Start, the value set here survives, because Start leaves
		// fever values alone.
		isFeverItem = true;

		//徳数増やす
		switch(UserData.TransmigrationCount) {
		// The fever value is 1 for counts 0 to 2 and 3 from count 3 on.
		case 0:
			addVirtueValue = 1;
			break;
		case 1:
			addVirtueValue = 1;
			break;
		case 2:
			addVirtueValue = 1;
			break;
		default:
			addVirtueValue = 3;
			break;
		}
	}

	/// <summary>
	/// iTweenの処理が終了したら
	/// </summary>
	private void OnCompleteHandler() {
		// Landing clears the drop flag, so a later Fall may start another drop.
		isITweenFalling = false;
		//単発モードの場合はもう徳数増やさない
		if(!isFeverItem) {
			// Non-fever items get the full value back on landing, which is what
			// AddDestroyedVirtueOnFloor checks when the item is later destroyed.
			switch(UserData.TransmigrationCount) {
			case 0:
				addVirtueValue = 1;
				break;
			case 1:
				addVirtueValue = 2;
				break;
			case 2:
				addVirtueValue = 3;
				break;
			default:
				addVirtueValue = 4;
				break;
			}
		}
	}

	private void OnCompeteHanderDelete() {
		Destroy(gameObject);
	}

	/// <summary>
	/// 徳の獲得処理
	/// </summary>
	private void AddVirtue()
	{
		//徳の値が0の場合
		if(addVirtueValue == 0) {
			// A zero value means this item was already credited, so nothing is added twice.
			return;
		}

		//仏獲得処理
		if (UserData.NowRank == RankManager.RANK_MAX) {
			//仏の場合
			addVirtueValue = 1;
			//仏徳音演出分タップで生成した徳は無視
			if (!StageManager.CheckVirtueQuota (UserData.NowVirtueQuantity)) {
				// At rank 6 the value is forced to 1 and, while the quota is still open, a
				// replacement item is spawned at once through TrainingManager.
				SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObj(0, 0);
			}
		}

		//大徳エフェクト発動
		float maxVirtueValue = 0;
		switch(UserData.TransmigrationCount) {
		case 0:
			maxVirtueValue = 1;
			break;
		case 1:
			maxVirtueValue = 2;
			break;
		case 2:
			maxVirtueValue = 3;
			break;
		default:
			maxVirtueValue = 4;
			break;
		}
		// The big effect plays when the value equals the full rate; ShowEffect still uses the
		// hotoke sprite for fever items and rank 6.
		if(addVirtueValue == maxVirtueValue) {
			ShowEffect(true);
		} else {
			ShowEffect(false);
		}

		//徳獲得
		OnlyAddVirtue();

		// Zeroed after crediting, so Update stops a fever slide and neither OnDestroy nor quit can
		// credit this item again.
		addVirtueValue = 0;

		//ノルマ達成してたらステージクリア処理
		if (StageManager.CheckVirtueQuota (UserData.NowVirtueQuantity)) {
			// Reaching the quota shows the clear screen, picks the battle enemy and saves all user
			// data.
			StageManager.ShowStageClear ();
			SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
			//セーブ
			UserData.SaveAllUserData();
		}

		//徳の量テキスト
		SingletonBehaviour<StatusInfoController>.Instance.UpdateVirtueText();
	}

	/// <summary>
	/// 徳のセーブとかこの場所でしか使用しない
	/// </summary>
	private void OnlyAddVirtue() {

		//徳ノルマを超えていなかったら
		UserData.NowVirtueQuantity += addVirtueValue;

		//徳ノルマを超えていたら徳ノルマに調整する
		if (UserData.NowVirtueQuantity > StageManager.virtueQuota[UserData.NowStage])
		{
			// The stage count is capped at this stage's quota: with quota 100, a count of 99 plus
			// 4 gives 100. The lifetime total below still receives the full 4.
			UserData.NowVirtueQuantity = StageManager.virtueQuota[UserData.NowStage];
		}

		//徳保存
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);

		//総徳量
		UserData.TotalVirtueQuantity += addVirtueValue;

		//9桁以上の場合
		if (UserData.TotalVirtueQuantity >= TOTAL_VIRTUE_MAX_LIMIT) {
			// The lifetime total stops at 1,000,000,000.
			UserData.TotalVirtueQuantity = TOTAL_VIRTUE_MAX_LIMIT;
		}
		//総徳保存
		SingletonBehaviour<SaveDataManager>.Instance.SaveTotalVirtue(UserData.TotalVirtueQuantity);
	}

	/// <summary>
	/// 徳アイテムの待機移動.
	/// </summary>
	public void Standby()
	{
		//新たな移動値.
		var	newPos = new Vector3 (Random.Range (RANGE_MIN, RANGE_MAX), Random.Range (RANGE_MIN, RANGE_MAX), 0);

		//移動処理.
		iTween.MoveAdd (gameObject, iTween.Hash ("time", STANDBY_MOVE_TIME, "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.none, "amount", new Vector3 (newPos.x, newPos.y, 0), "islocal", true));

		//移動値を戻して且つ移動完了後にループ.
		iTween.MoveAdd (gameObject, iTween.Hash (
			"delay", STANDBY_MOVE_TIME,
			"time", STANDBY_MOVE_TIME,
			"easeType", iTween.EaseType.easeInOutQuad,
			"loopType", iTween.LoopType.none,
			"amount", new Vector3 (-newPos.x, -newPos.y, 0), "islocal", true,
			"oncomplete", "Standby",
			"oncompletetarget", gameObject));
	}

	/// <summary>
	/// こいつを削除します。
	/// </summary>
	public void DestroyThis()
	{
		//親の親が徳アイテムならそっちを消す
		if(transform.parent.GetComponentInParent<VirtueItem>() != null) {
			// Destroys the nearest VirtueItem's object above this object, then this object itself.
			Destroy(transform.parent.GetComponentInParent<VirtueItem>().gameObject);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// エフェクト
	/// </summary>
	/// <param name="isVeryGood">If set to <c>true</c> is very good.</param>
	private void ShowEffect(bool isVeryGood) {
		//値による画像差し替え
		if(isVeryGood) {
			// Picks the big or small sprite; fever items and rank 6 then switch to the hotoke
			// sprite instead.
			effectObject.sprite = veryGoodSprite;
		} else {
			effectObject.sprite = goodSprite;
		}
		//仏の場合
		if(isFeverItem || UserData.NowRank == RankManager.RANK_MAX) {
			effectObject.sprite = hotokeSprite;
		}
		effectObject.SetNativeSize();

		// Stops every iTween on this object, but not on its children, ending the Standby loop or a
		// running drop before the effect tweens start.
		iTween.Stop(gameObject, false);

		//alpha
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "delay", 0.1f, "onUpdate", "UpdateAlpha"));

		//エフェクトを上に移動
		iTween.MoveAdd(catcherEffectParent, iTween.Hash(
			"y", 1,
			"time", 1f,
			"loopType", iTween.LoopType.none,
			"islocal",true,
			"delay", 0.2f,
			"easeType", iTween.EaseType.easeOutCirc,
			"oncomplete", "EffectOnCompleteHandler",
			"oncompletetarget", gameObject));
	}

	/// <summary>
	/// 徳のアルファ値変更
	/// </summary>
	/// <param name="value">Value.</param>
	private void UpdateAlpha(float value)
	{
		// Called each frame by the ValueTo tween, with alpha rising from 0 to 1 over 0.2 s after a
		// 0.1 s delay.
		effectObject.color = new Color(1, 1, 1, value);
	}

	/// <summary>
	/// エフェクト終了
	/// </summary>
	private void EffectOnCompleteHandler()
	{
		// Runs when the effect parent's 1 s rise ends; the position and alpha are reset just
		// before the object is destroyed.
		gameObject.transform.localPosition = new Vector3(0, startPosY, 0);
		effectObject.color = new Color (1f, 1f, 1f, 0f);
		Destroy (gameObject);
	}

	/// <summary>
	/// 特定の徳を床に置いた時に獲得(パーフェクトループ用)
	/// </summary>
	private void AddDestroyedVirtueOnFloor()
	{
		//フィーバーアイテムの場合の時は処理をしない
		if(isFeverItem) {
			// Fever items are never credited on destruction.
			return;
		}

		//基本徳
		bool isGetVirtue = false;
		// Credits only when the value still equals the full rate that Start and OnCompleteHandler
		// set; e.g. count 2 needs exactly 3. A caught item holds 0 and fails every case.
		switch (UserData.TransmigrationCount) {
		case(0):
			if(addVirtueValue == 1) {
				isGetVirtue = true;
			}
			break;
		case(1):
			if(addVirtueValue == 2) {
				isGetVirtue = true;
			}
			break;
		case(2):
			if(addVirtueValue == 3) {
				isGetVirtue = true;
			}
			break;
		default:
			if(addVirtueValue == 4) {
				isGetVirtue = true;
			}
			break;
		}

		//徳獲得処理
		if (isGetVirtue) {
			AddVirtue ();
		}
	}
}
