/*
 * Runs the staff roll in two frame-driven phases, with Update advancing whichever flag is set.
 * First StoryManager's scroll view climbs until y reaches 900, then the text panel climbs 9000
 * units; holding the mouse button doubles the speed. When the panel passes 9000, a coroutine plays
 * the ending animation and waits for it, then marks the roll finished. Update turns that into
 * isBellEffectEnd, which gates StaffRollButton. ShowStaffRoll must run first because it creates
 * the panel that the movement and getter read.
 */
using UnityEngine;
using System.Collections;

using Dortefen.PageFlow;

public class StaffRollManager : SingletonBehaviour<StaffRollManager>{
		#region CONST
		private const float  SCROLL_VIEW_REQUIRE_TIME_TO_GO_UP = 3.0f;//	秒間かけてICスタートからスタッフロール始点まで移動
		private const float  STAFF_ROLL_REQUIRE_TIME_TO_GO_UP = 30.0f;//	秒間かけてスクロールビュー画面から最終的に見切れるまで移動
		/// <summary>
		/// Used only to compute speed; the scroll view moves from wherever it already is, not from
		/// this y.
		/// </summary>
		private const int   SCROLL_VIEW_START_POSITION_Y = 85;//	（-568-0）IC始点
		private const int   SCROLL_VIEW_END_POSITION_Y = 900;//	（0-2010）スタッフロール始点
		/// <summary>
		/// Both the distance the text panel travels per 30 s and the y it must pass to end the
		/// roll.
		/// </summary>
		private const int   STAFF_ROLL_VERTEX_SIZE = 9000;
		private const int   DISPLAY_HEIGHT = 1136;
		private const float PLAY_SPEED_DEFAULT = 1.0f;
		private const float PLAY_SPEED_MAX = 2.0f;
		private const float WAIT_BEFORE_RING_BELL = 0.5f;
		private const float WAIT_AFTER_RING_BELL = 1.0f;
		#endregion

		private GameObject staffRollParentObject;
		private GameObject staffRollTextObject;

		[HideInInspector] public bool	isScrollViewMoving;							// スクロールビュー移動中？
		[HideInInspector] public bool	isStaffRollMoving;							// スタッフロール移動中？

		private bool 	isStaffRollAllEnd	= false;		// スタッフロールが全て終了した

		// 一度レビューのお願いのウィンドウを表示したら、もう二度と表示しない
		public bool isReviewDialogEnd = false;
		// 鐘の音処理
		private float	timer				= 0.0f;
		private bool	isBellPLayed		= false;		// Bell音再生したか
		/// <summary>
		/// Sole gate for StaffRollButton; Update forces it true every frame once isStaffRollAllEnd
		/// is set.
		/// </summary>
		private bool	isBellEffectEnd		= false;		// Bell再生からウェイトもして演出終了か
		private float 	playSpeed = PLAY_SPEED_DEFAULT;

		#region Awake & Start & Update
		void Awake(){
			

		}
		// Use this for initialization
		void Start () {
		
		}

		// Update is called once per frame
		void Update () {
		
			#region スクロール演出

			// Checked every frame, so speed returns to 1x as soon as the button is released.
			if(Input.GetMouseButton(0)) {
				playSpeed = PLAY_SPEED_MAX;
			} else {
				playSpeed = PLAY_SPEED_DEFAULT;
			}
			// スクロールビューの移動
			if(this.isScrollViewMoving){
				
				MoveScrollViewObject();
			}
			
			// スタッフロールの移動
			if(this.isStaffRollMoving){
			
				MoveStaffRoll();
			}

			// 演出終了
			if(isStaffRollAllEnd){
				// Overwrites the false written in EndMoveStaffRoll on the next frame, so the
				// button works one frame after the animation ends.
				isBellEffectEnd = true;

			}
			#endregion
		}
		#endregion

		#region スクロールビュー演出
		public void ShowStaffRoll()
		{
			// プレハブ読込
			GameObject prefab = (GameObject) Resources.Load("Prefabs/Story/StaffRollParent");
			staffRollParentObject = InstantiateManager.Instantiate(this.gameObject, prefab);
			// Finds the child by name; if the prefab has no StaffRollText, FindChild returns null
			// and reading .gameObject throws.
			staffRollTextObject = staffRollParentObject.transform.FindChild("StaffRollText").gameObject;



			// 演出開始
			this.isScrollViewMoving = true;
			// Ensures only the first phase runs; MoveScrollViewObject hands over to the text phase
			// itself.
			this.isStaffRollMoving = false;
		}
		
		// スクロールビューを移動する演出
		private void MoveScrollViewObject(){
		
			// １フレーム分で移動する距離
			float vector = ((SCROLL_VIEW_END_POSITION_Y - SCROLL_VIEW_START_POSITION_Y) / SCROLL_VIEW_REQUIRE_TIME_TO_GO_UP) * Time.deltaTime * playSpeed;
			
			// スクロールビューをY方向に移動させる。
			SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition = new Vector3(0, SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition.y + vector);
			
			// 移動が終了したら、スタッフロールを移動開始
			if(SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition.y >= SCROLL_VIEW_END_POSITION_Y){
				// Update checks isStaffRollMoving after this returns, so the text panel already
				// moves in the same frame as the hand-off.
				this.isScrollViewMoving = false;
				this.isStaffRollMoving = true;
			}
		}
		#endregion
		
		#region スタッフロール
		/// <summary>
		/// Moves at 9000 / 30 = 300 units per second, or 600 while the mouse button is held.
		/// </summary>
		private void MoveStaffRoll(){
		
			// １フレーム分で移動する距離
			float vector = (STAFF_ROLL_VERTEX_SIZE / STAFF_ROLL_REQUIRE_TIME_TO_GO_UP) * Time.deltaTime * playSpeed;
			
			// スタッフロールテキストのパネルを移動させる。
			staffRollTextObject.transform.localPosition = new Vector3(0, staffRollTextObject.transform.localPosition.y + vector);
			
			// スタッフロール終了
			if(staffRollTextObject.transform.localPosition.y > STAFF_ROLL_VERTEX_SIZE) {
				// Cleared before starting the coroutine so the ending starts only once.
				isStaffRollMoving = false;
				StartCoroutine(EndMoveStaffRoll());
			}
		}
		
		private IEnumerator EndMoveStaffRoll(){
			
			Debug.Log("[EndMoveStaffRoll]");
			bool isTrueEnd = false;
			
			// Three or more transmigrations pick the true ending; counts 0 to 2 get the normal
			// one.
			if(UserData.TransmigrationCount >= 3) {
					isTrueEnd = true;
			}
			
			// エンディングアニメーション開始
			SingletonBehaviour<StaffRollController>.Instance.PlayEndingAnimation(isTrueEnd);
			
			// エンディングアニメーション完了まで待つ
			while (SingletonBehaviour<StaffRollController>.Instance.IsPlayEndingAnimation()) {
				// Polls once per frame until the controller reports the animation finished.
				yield return null;
			}
			
			isStaffRollAllEnd = true;
			isBellEffectEnd = false;
			isBellPLayed = false;
		}
		#endregion
		
		#region 演出終了
		public void StaffRollButton(){
			
			// 演出終了してたら
			if(isBellEffectEnd){
				// Reloaded from UserData on each press, so the field's earlier value is ignored.
				isReviewDialogEnd = UserData.neverShowStaffRollReviewDialog;
				if (isReviewDialogEnd == false) { 
					// ★スタッフロールで但し書き表示
					PopupManager.CreatePopup("DialogPopup", true);
					string comment = "ああ^～いい話なんじゃああ^～！\nここまで遊んでくれてサンキューな！\nよかったら感想、聞かせてくれ！";
					SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.StaffRollReview, DialogPopup.DialogFunctionKind.StaffRollReview, comment, string.Empty, false, false);
				} else {
					// Taken when the review prompt is suppressed; the scene changes immediately.
					SingletonBehaviour<StoryManager>.Instance.MoveToNextScene ();	//	シーン遷移
				}
			}
		}
		#endregion

		#region Getter
		// スタッフロールのパネルのスクロール量を取得する
		public float GetStaffRollPosY(){
			// Throws if ShowStaffRoll has not created the panel yet.
			return staffRollTextObject.transform.localPosition.y;
		}


		#endregion
	}
