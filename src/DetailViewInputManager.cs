/*
 * Turns mouse or touch input on the statue detail screen into swipes, drag previews, taps and back
 * navigation, and passes them on to DetailViewManager. Each frame, Update first recomputes whether
 * a swipe is allowed, then records the press point. While the button is held, it tracks the drag
 * so the neighbouring statue slides in. On release, it classifies the gesture: a horizontal swipe
 * changes statue, and a short tap toggles buttons or the info panel or goes back. Its static
 * press, release and direction values are also read by DetailViewManager to choose slide targets.
 * When DetailViewManager.isMoving is set, the popup and button frame counters and the Android back
 * key are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailViewInputManager : SingletonBehaviour<DetailViewInputManager> {

    #region Enum
    /// <summary>
    /// Direction is measured from the press point to the current or release point in world units;
    /// Left and Right page between statues, while Up and Down only end a drag preview.
    /// </summary>
    public enum Direction
    {
        None,
        Up,
        Down,
        Right,
        Left,
    }
    #endregion

    #region Const
    // swipe directionを判定するための最小距離
    private const float MIN_DISTANCE = 0.5f;
    //仏像の最小サイズ
    private const float MIN_STATUE_SIZE = 0.7f;
    //仏像のデフォルトサイズ
    private const float DEFAULT_STATUE_SIZE = 1f;
    //仏像の最大サイズ
    private const float MAX_STATUE_SIZE = 2f;
    //拡縮速度の変化幅
    private const float SIZE_CHANGE_SPEED_MAX = 0.05f;
    /// <summary>
    /// The pinch zoom step starts at SIZE_CHANGE_SPEED_MIN, grows by that same amount on every
    /// frame the finger distance changes, and is capped at SIZE_CHANGE_SPEED_MAX.
    /// </summary>
    private const float SIZE_CHANGE_SPEED_MIN = 0.01f;
    #endregion

    #region Property
    /// <summary>
    /// Holds the current pointer position in world space while dragging, and (-1,-1) otherwise;
    /// MousePositionCheckAfter and JudgeButtonTap rely on that marker.
    /// </summary>
    public static Vector2 TapPoint { get; set; }
    //MouseDownPoint格納用プロパティ
    public static Vector2 MouseDownPoint { get; set; }
    //MouseUpPoint格納用プロパティ
    public static Vector2 MouseUpPoint { get; set; }
    //スワイプ中かどうか判定用プロパティ
    public static bool IsDragNow { get; set; }
    /*長押しチェック用*/
    public static Vector2 lastMousePosition { get; set; }
    #endregion

    #region Field
    //スワイプ方向格納用変数
    public static Direction nowDirection;
    /// <summary>
    /// Holds the live drag direction. DetailViewManager.ApplyNextStatueImage reads it to decide
    /// which side the next statue enters from.
    /// </summary>
    public static Direction draggingDirection;
    /// <summary>
    /// Compared with draggingDirection so the next statue ID is only recomputed when the drag
    /// direction changes, not on every frame.
    /// </summary>
    public static Direction lastDraggingDirection;
    //ボタンが押されたかどうか判定用変数
    private bool isButtonPush = false;
    //BuddhaCorrectionManagerに戻る用変数
    [SerializeField]
    private TextAsset flowLogic;
    //ポップアップが出たか判定用カウント変数
    private int popupExistFrame;
    //ボタンが消えたか判定用カウント変数
    private int buttonEnableFrame;
    //拡大率変更が行われたかどうかを確認するためのフラグ
    private bool isSizeChanged;
    //仏像の拡縮ができるかどうか
    public bool isClickable;
    /// <summary>
    /// Reset to true each frame by MousePositionCheck (only while no popup is open), then cleared
    /// by any blocking condition before the drag or release code reads it.
    /// </summary>
    private bool isSwipable = true;
    /// <summary>
    /// Current pinch scale, kept between MIN_STATUE_SIZE and MAX_STATUE_SIZE; any detected drag
    /// direction resets it to DEFAULT_STATUE_SIZE.
    /// </summary>
    public float nowStatueSize = 1f;
    //仏像の拡縮速度（タッチの変化速度ではない）
    private float nowSizeChangeSpeed = SIZE_CHANGE_SPEED_MIN;
    //touch情報格納用変数2種
    private Vector2 touchPosZero;
    /// <summary>
    /// The two touch positions captured when a pinch starts; the scale direction is judged against
    /// their distance.
    /// </summary>
    private Vector2 touchPosOne;
    //マウスボタンが押されたかを判別
    private bool isDowned = false;
    /// <summary>
    /// Statue ID when the press started; if it is unchanged at release, no swipe happened, which
    /// lets a tap reveal the name.
    /// </summary>
    private int oldBuddhaID = -1;
    #endregion
    // Use this for initialization

    void Awake()
    {

    }

    /// <summary>
    /// Zoom and press handling are enabled only when the statue name is hidden; ResetStatuePosition
    /// and CompleteNameAlphaUpdate set isClickable again later.
    /// </summary>
    void Start()
    {
        //仏像の名称が見えない場合は拡大縮小可能
        if (UserData.isBuddhaNameVisible == false) {
            isClickable = true;
        }
        //仏像の名称が見える場合は拡大縮小不可（Detail画面で見える場合は、v1.1より名称の表示は固定であるため使われていない）
        else {
            isClickable = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        //ポップアップが表示されているかどうかをチェック
        if (PopupManager.isPopupCreated == false) {
            //MOUSE CLICK 後チェック
            MousePositionCheck();
        }
        //拡縮できる対象で、マウスボタンが押されたら
        if (isClickable && Input.GetMouseButtonDown(0)) {
            //仏像IDをoldに
            oldBuddhaID = DetailViewManager.nowStatueID;
            //MOUSE DOWN POINT
            MouseDownPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //ボタンクリックチェック判定用初期化
            isButtonPush = false;
            // Initialise TapPoint to the press point so the first held frame measures a zero drag.
            TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //スワイプ中判定
            IsDragNow = true;
            //マウスボタンが押された
            isDowned = true;
        }
        //宗教画が拡大縮小できるかどうか、マウスボタンが押されているかどうか、
        //現在スワイプ中かどうかをチェック
        if (IsDragNow && Input.GetMouseButton(0))
        {
            // Called every held frame: TapPoint follows the pointer, any Button under it marks the
            // press as a button press, and the drag preview is updated only when swiping is
            // allowed.
            IsDragNow = true;
            //MOUSE CLICK 後チェック
            TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // スワイプ途中でのボタンチェック
            JudgeButtonTap();
            if (isSwipable)
            {	//拡縮できないとき
                //現在のドラッグ方向を検出
                DetectNowDragDirection();
            } else {	//拡縮できるとき
                //isDragNowをfalse,TapPointを初期化、ドラッグ方向を初期化
                IsDragNow = false;
                // When swiping is blocked, drag state is cleared in the same way as on release so
                // no preview continues.
                TapPoint = new Vector2(-1,-1);
                draggingDirection = Direction.None;
            }
        }
        //ドラッグ中でなければ
        else {
            //dragしているかのフラグ初期化
            IsDragNow = false;
            //進行度保存用TapPointの初期化
            TapPoint = new Vector2(-1,-1); //<- default
            //ドラッグ中の方向検出をしない
            draggingDirection = Direction.None;
        }
        //マウスのクリックが終了&&クリックが行われていたのなら
        if (Input.GetMouseButtonUp(0)&&isDowned) {
            // isDowned ensures a release only counts if its press was accepted, which means
            // isClickable was true at press time.
            isDowned = false;
            //ドラッグ終了
            IsDragNow = false;
            //現在のドラッグ方向格納用
            lastDraggingDirection = draggingDirection;
            //マウスのクリック終了点を格納
            MouseUpPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //子スワイプ1
            // 宗教画名称が表示されすぎているとき
            if (UserData.isBuddhaNameVisible && DetailViewManager.Instance.isNameAppearComplete) {
                // Swipes are blocked while the name is fully shown, while a slide animation runs,
                // or when zoom is disabled; these checks add to those made in MousePositionCheck.
                isSwipable = false;
            }
            // 宗教画移動中
            if (DetailViewManager.Instance.isMoving) {
                isSwipable = false;
            }
            //拡縮できないならマウスアウト位置はない
            if (isClickable == false) {
                isSwipable = false;
            }
            //どの方向からマウスのドラッグ・クリック行われたかのチェック
            CheckDirection(isSwipable);
            //スワイプ可なら前後の仏像画像表示をするメソッド呼び出し
            if (isSwipable) {
                // A Right swipe (pointer moved right) shows the previous ID, and a Left swipe
                // shows the next one. AddViewStatueID wraps the ID around 0..19.
                switch(nowDirection)
                {
                    //もし上記判定でRIGHTとなったなら
                    case Direction.Right:
                        DetailViewManager.Instance.AddViewStatueID(-1); //-1 を仏像IDに加算。
                        break;
                    //逆
                    case Direction.Left:
                        DetailViewManager.Instance.AddViewStatueID(1); //1 を仏像IDに加算。
                        break;
                    default:
                        break;
                }
            }
            // 動作なし & ポップアップを出しても良くて & 仏像名称が表示されすぎているわけでもないとき
            if (DetailViewManager.Instance.isMoving == false && oldBuddhaID == DetailViewManager.nowStatueID && !DetailViewManager.Instance.isNameAppearComplete && nowDirection != Direction.Right && nowDirection != Direction.Left) {
                // Reveals the name only on a plain tap: no slide is running, the ID did not
                // change, the name has not finished appearing, and the release was not horizontal.
                DetailViewManager.Instance.ChangeName();
            }
        }
        //マウスの座標をチェック
        MousePositionCheckAfter();
        // While a slide is animating, the frame counters and the Android back key are left
        // untouched until the slide ends.
        if (DetailViewManager.Instance.isMoving) {
            return;
        }
        // Counts frames since the info panel opened. CheckDirection closes the panel on tap only
        // after more than two frames, so the tap that opened it does not close it at once.
        if (Button_BuddhaInformation.isBuddhaInformationCreated)
        {
            popupExistFrame++;
        }
        else
        {
            popupExistFrame = 0;
        }
        // ボタンがアクティブかどうか
        if (DetailViewManager.Instance.isButtonsActive == false)
        {
            // Counts frames with the buttons hidden, with the same more-than-two-frames guard
            // before a tap shows them again.
            buttonEnableFrame++;
        }
        else
        {
            buttonEnableFrame = 0;
        }
        //Androidの戻るボタン処理
        if (Application.platform == RuntimePlatform.Android
            && PopupManager.isPopupCreated == false && Input.GetKeyUp(KeyCode.Escape)) {
            // On Android, the Escape key (the system back button) navigates via flowLogic when no
            // popup is open, and the footer ad is then re-enabled.
            CommonUtil.BackWithFlowLogic(flowLogic, gameObject);
            // 履歴さかのぼってる感じがするので、広告作成は明示的に行う
            Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
        }
    }
    //IsDragNow、TapPoint変更メソッド
    private void MousePositionCheck()
    {
        //子スワイプ1 スワイプを初期化
        isSwipable = true;
        // 宗教画名称が表示されすぎているときはスワイプ不可 : 目をつむらせていたが、v1.2より変更したため意味がない
        if (Button_BuddhaInformation.isBuddhaInformationCreated) {
            // While the info panel is open, swiping is only allowed for presses at world y 0.9 or
            // above.
            if (MouseDownPoint.y < 0.9f) {
                isSwipable = false;
            }
        }
        //子スワイプ2
        // 宗教画が1つしかないときはスワイプ不可
        int woodAmount = 0;
        // Adds up the wooden statue count for every ID; when exactly one is owned there is nothing
        // to page to, so swiping is blocked.
        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++)
        {
            woodAmount += UserData.WoodBuddhaQuantity[i];
        }

        if (woodAmount == 1)
        {
            isSwipable = false;
        }
        // マルチタッチ不可
        if (Input.touchCount > 1)
        {	
            // Two or more touches block swiping, so a multi-finger gesture is not read as a page
            // change.
            isSwipable = false;
        }
        //子スワイプ3
        // 宗教画移動中はスワイプ不可
        if (DetailViewManager.Instance.isMoving) {
            return;
        }
    }
    //マウス座標をチェック
    private void MousePositionCheckAfter()
    {
        //Updateの前半で行やっていると、前半に動かされて値がずれてしまう
        //TapPoint では、-1,-1の場合はlastPositionを初期化
        if (TapPoint.x == -1 && TapPoint.y == -1){
            // The end result is always lastMousePosition = TapPoint, so it is (-1,-1) whenever no
            // drag is in progress.
            lastMousePosition = new Vector2(-1,-1);
        }
        else if(lastMousePosition.x == -1 && lastMousePosition.y == -1)
        {	//lastMousePositionが-1,-1の初期化
            lastMousePosition = new Vector2(TapPoint.x,TapPoint.y);
        }
        //移動中の場合は、TapPointの座標を格納
        lastMousePosition = new Vector2(TapPoint.x,TapPoint.y);
    }
    //タッチが終了したときのベクトルをチェック
    private void CheckDirection(bool isSwipable)
    {
        // vector is press minus release, so a positive x means the pointer moved left. For
        // example, a press at (2,0) and a release at (0.5,0) give (1.5,0), which is read as Left.
        Vector2 vector=new Vector2();
        bool isHorrizonDirection = false;
        //移動幅の計算
        vector = new Vector2(MouseDownPoint.x -  MouseUpPoint.x,MouseDownPoint.y -  MouseUpPoint.y);

        //xの移動幅がyより大きい
        if (Mathf.Abs(vector.x) > Mathf.Abs(vector.y)) {
            isHorrizonDirection = true;
        }
        //移動幅がMIN_DISTANCEより小さかったら
        if ((Mathf.Abs(vector.x) < MIN_DISTANCE) && (Mathf.Abs(vector.y) < MIN_DISTANCE)) {
            // A movement below MIN_DISTANCE on both axes counts as a tap. nowDirection becomes
            // None, and a tap never changes statue.
            nowDirection = Direction.None;
            // When the info panel is open, a tap closes it and restores the buttons, but only
            // after more than two frames (see popupExistFrame).
            if (Button_BuddhaInformation.isBuddhaInformationCreated)
            {	//BuddhaInformationの表示中
                //移動幅がMIN_DISTANCEより小さかった場合
                if ((Mathf.Abs(vector.y) < MIN_DISTANCE) || (Mathf.Abs(vector.y) < MIN_DISTANCE)) {
                    //ポップアップが出てから1フレーム以上経過していたら
                    if(popupExistFrame >2)
                    {
                        //ポップアップを退避
                        Button_BuddhaInformation.isBuddhaInformationCreated = false;
                        //Buttonの表示
                        DetailViewManager.Instance.ShowButtons();
                        //宗教画IDを非表示に
                        Button_BuddhaInformation.Instance.HideBuddhaInformation();
                    }
                }	//移動幅がMIN_DISTANCEより小さかった判定ここまで
            }
            //BuddhaInformation非表示中
            else
            {
                //ポップアップが出てるなら、return
                if (PopupManager.isPopupCreated)
                {
                    // Any other popup absorbs the tap.
                    return;
                }
                //ボタン非表示中
                if (!DetailViewManager.Instance.isButtonsActive)
                {
                    //ボタンの情報を1フレーム以上経過していたら
                    if (buttonEnableFrame > 2)
                    {
                        //ボタンを表示
                        DetailViewManager.Instance.ShowButtons();
                        //BuddhaInformationの非表示
                        Button_BuddhaInformation.Instance.HideBuddhaInformation();
                    }
                    // When the buttons are hidden, a tap only shows them again and never navigates
                    // back.
                    return;
                }
                //ボタンが押されてなくて
                if(!isButtonPush)
                {
                    //DialogPopupあったらreturn
                    if(GameObject.Find("DialogPopup"))
                    {
                        // A tap that did not land on a Button, with the buttons visible and no
                        // DialogPopup in the scene, navigates back like the Android back key.
                        return;
                    }
                    //Android戻りボタンエミュレート
                    CommonUtil.BackWithFlowLogic(flowLogic, gameObject);
                    // 履歴さかのぼってる感じがするので、広告作成は明示的に行う
                    Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
                }
            }
            // Taps stop here; the direction code below only handles moves of at least
            // MIN_DISTANCE.
            return;
        }

        // When swiping is not allowed, nowDirection is not assigned here and keeps its previous
        // value.
        if (isSwipable) {
            //CheckDirectionの引数はisSwipable
            //宗教画のスワイプで画像が変更されるために使用する変数の初期化
            if (Mathf.Abs(vector.x) > Mathf.Abs(vector.y)) {
                if (vector.x > 0) {
                    nowDirection = Direction.Left;
                } else {
                    nowDirection = Direction.Right;
                }
            } else {
                if (vector.y > 0) {
                    nowDirection = Direction.Down;
                } else {
                    nowDirection = Direction.Up;
                }
            }
        }
    }
    //現在のタッチの移動ベクトルをチェック
    //TapPointが何度も変更されるメソッド
    private void DetectNowDragDirection()
    {
        //TapPointだけが動かされるとき
        //移動幅の計算
        Vector2 vector = new Vector2(MouseDownPoint.x -  TapPoint.x,MouseDownPoint.y -  TapPoint.y);
        //移動幅がMIN_DISTANCEより小さかったら
        if ((Mathf.Abs(vector.x) < MIN_DISTANCE) && (Mathf.Abs(vector.y) < MIN_DISTANCE)) {
            // vector is press minus current point. Small moves set no direction and trigger no
            // preview.
            draggingDirection = Direction.None;
        }
        //xの移動幅がyより大きい
        else if (Mathf.Abs(vector.x) > Mathf.Abs(vector.y)) {
            // A horizontal drag passes vector.x to ApplyNextStatueImage, which offsets both
            // statues by 30 times that distance to follow the finger.
            if (vector.x > 0) {
                draggingDirection = Direction.Left;
            } else {
                draggingDirection = Direction.Right;
            }
            //次の宗教画表示・移動
            DetailViewManager.Instance.ApplyNextStatueImage(vector.x);
        }
        //yの移動幅の方が大きい
        else {
            // A vertical drag passes 0, which makes ApplyNextStatueImage snap the statues back to
            // their rest positions.
            if (vector.y > 0) {
                draggingDirection = Direction.Down;
            } else {
                draggingDirection = Direction.Up;
            }
            //次の宗教画表示・移動
            DetailViewManager.Instance.ApplyNextStatueImage( 0);
        }

        if ( draggingDirection != Direction.None)
        {
            // Any real drag cancels pinch zoom and resets the scale and zoom speed.
            nowStatueSize = DEFAULT_STATUE_SIZE;
            nowSizeChangeSpeed = SIZE_CHANGE_SPEED_MIN;
            DetailViewManager.Instance.SetStatueSize(nowStatueSize);
        }

        //次の宗教画表示
        if (lastDraggingDirection != draggingDirection) {
            // Starts from the current ID each time, so AddViewNextStatueID steps exactly one owned
            // statue away in the drag direction.
            DetailViewManager.nextStatueID = DetailViewManager.nowStatueID;
            switch(draggingDirection)
            {
                //draggingDirectionがRight・Left時
                case Direction.Right:
                    DetailViewManager.Instance.AddViewNextStatueID(-1);
                    break;
                case Direction.Left:
                    DetailViewManager.Instance.AddViewNextStatueID(1);
                    break;
            }
        }
        // Saved here so the release code in Update can copy it when the button goes up.
        lastDraggingDirection = draggingDirection;
    }
    //Androidの戻りボタンのような処理の判定
    private void JudgeButtonTap()
    {
        //移動中のTapPointが何か判定
        Collider2D[] cols = Physics2D.OverlapPointAll(TapPoint);
        //もし何かに接触
        if(cols.Length > 0)
        {
            // 検出した全Colliderに対し繰り返し処理
            foreach (Collider2D col in cols) {
                // Checks every 2D collider under TapPoint. Once isButtonPush is set, it stays true
                // until the next press, so the release is not treated as a background tap.
                GameObject obj = col.transform.gameObject;
                //ボタンの1つならisButtonPushを更新
                if (obj.GetComponent<Button>()!=null) {
                    isButtonPush = true;
                }
            }
        }
    }
    //ピンチ処理－ドラッグ中でなく touchCount==2 (指が２本のとき)の時
    private void ScaleChangeWithPinch()
    {
        //指が2本のとき
        if (Input.touchCount != 2) {
            // Only runs with exactly two touches.
            return;
        }
        //スワイプ中でありホールドしている場合
        if (!isSizeChanged) {
            // The start distance is captured once, while isSizeChanged is false; later frames
            // compare against this fixed baseline rather than the previous frame.
            touchPosZero = Input.GetTouch(0).position;
            touchPosOne = Input.GetTouch(1).position;
            isSizeChanged = true;
        }
        //ピンチイン・ピンチアウト処理用
        Touch touchZero = Input.GetTouch(0);
        // Fingers farther apart than at the start enlarge the statue, and closer fingers shrink
        // it.
        Touch touchOne = Input.GetTouch(1);

        //２回押した位置の距離の比較
        //変更前
        float oldDistance = Vector2.Distance(touchPosZero, touchPosOne);
        //変更後
        float newDistance = Vector2.Distance(touchZero.position, touchOne.position);
        // Example with equal distances: no scale change happens, but SetStatueSize still applies
        // the current size.
        if(newDistance!=oldDistance)
        {
            //サイズ拡縮
            //以前の位置の方が現在位置より遠い
            if (oldDistance < newDistance) {
                // Example when growing from 1 with speed 0.01: sizes go 1.01, 1.03, 1.06 as the
                // speed rises to 0.02, 0.03, 0.04, and stop at 2.
                nowStatueSize += nowSizeChangeSpeed;
                nowStatueSize = Mathf.Min(nowStatueSize, MAX_STATUE_SIZE);
            } else {
                nowStatueSize -= nowSizeChangeSpeed;
                nowStatueSize = Mathf.Max(nowStatueSize, MIN_STATUE_SIZE);
            }
            //一定幅拡縮したら速度を上げる
            nowSizeChangeSpeed += SIZE_CHANGE_SPEED_MIN;
            // The speed never resets during a pinch; only a detected drag in
            // DetectNowDragDirection sets it back to the minimum.
            nowSizeChangeSpeed = Mathf.Min(nowSizeChangeSpeed, SIZE_CHANGE_SPEED_MAX);
        }

        //宗教画拡縮処理実行
        DetailViewManager.Instance.SetStatueSize(nowStatueSize);
    }

}
