/*
 * Drives the statue detail screen: the statue and background sprites, material and background
 * cycling, the tool buttons, the statue name fade, and the sliding animation between statues.
 * DetailViewInputManager calls in with drag offsets through ApplyNextStatueImage and with
 * completed swipes through AddViewStatueID. Both paths end in ResetStatuePosition, which runs when
 * the iTween slide finishes, puts the objects back in place, clears isMoving and fades the name
 * in. Shared state lives in static IDs (current and next statue, material, background) and in
 * flags such as isMoving and isNameAppearComplete, which the input manager reads to block
 * gestures. User choices are written to UserData and saved at once through SaveDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class DetailViewManager : SingletonBehaviour<DetailViewManager> {
    
    #region Private_Enum
    /// <summary>
    /// The enum order must match the order of the buttons array set in the Inspector, since values
    /// are used as indexes into it.
    /// </summary>
    private enum ButtonKind
    { ShareButton, ChangeBackgroundButton, ChangeMaterialButton, MemoryButton, InfoButton, HideButton}
    #endregion

    #region Const

	/// <summary>
	/// Resource path prefixes for the detail sprites and the name sprites.
	/// </summary>
	public const string DETAIL_VIEW_STATUE_PATH = "Sprite/DetailView/Statue/";
    public const string DETAIL_VIEW_BACKGROUND_PATH = "Sprite/DetailView/Background/";
    public const string BUDDHA_GET_NAME_PATH = "Sprite/Sculpture/BuddhaName/GetNewBuddha_name";
    //宗教画画像移動させる時のスピードを司る変数
    private const float SWIPE_MOVE_TIME = 0.2f;
    #endregion
    
    #region Field
    /// <summary>
    /// Scene references set in the Inspector: statueObject is the moving parent of statueImage, and
    /// nextStatueObject carries the incoming statue during a slide.
    /// </summary>
    [SerializeField] private Image backgroundImage;
    [SerializeField] private Image statueImage;
    [SerializeField] private GameObject statueObject;
    
    [SerializeField] private GameObject[] buttons;
    
    [SerializeField] private Image nextStatueImage;
    [SerializeField] private GameObject nextStatueObject;
    
    /// <summary>
    /// Set while a slide animation runs and cleared in ResetStatuePosition; while it is true, new
    /// swipes and several input checks are ignored.
    /// </summary>
    [HideInInspector]
    public bool isMoving = false;
    
    //静的変数
    public static int nowBackgroundID = 0;
    /// <summary>
    /// IDs run from 0 to 19 and wrap around in both directions. nextStatueID is only the preview
    /// target during a drag.
    /// </summary>
    public static int nowStatueID = 0;
    public static int nextStatueID = 0;
    //木または金
    public static int nowMaterialID = 0;
    /// <summary>
    /// Material IDs index materialName: 0 is wood and 1 is gold, as assumed by ChangeMaterial and
    /// AddViewNextStatueID.
    /// </summary>
    public static int nextMaterialID = 0;

    /// <summary>
    /// Background IDs index this array; each entry must match a sprite name in backgroundSprites,
    /// or GetBackgroundSpriteFromImageName returns null.
    /// </summary>
    public static string[] backgroundName = { "bg1", "bg2", "bg3", "bg4", "bg5" };
    /// <summary>
    /// The material string is appended to the statue imageName to build its sprite name.
    /// </summary>
    public static string[] materialName = { "0", "1" };
    // materialNameの添字 (木:0)
    public enum MaterialKinds { Wood }
    
    /// <summary>
    /// Searched by sprite name in GetBackgroundSpriteFromImageName.
    /// </summary>
    [SerializeField] private Sprite[] backgroundSprites;
    
    /// <summary>
    /// The statue name image; its alpha is tweened by ChangeName (fade in) and HideName (fade out).
    /// </summary>
    [SerializeField] private GameObject nameObject;
    [SerializeField] private Image nameImage;
    /// <summary>
    /// Name fade flags: isNameTweening guards against starting a second fade-out, isHiding blocks
    /// HideName calls from ApplyNextStatueImage, and isNameAppearComplete blocks swipes and taps in
    /// the input manager.
    /// </summary>
    public bool isNameTweening = false;
    public bool isHiding = false;
    public bool isHidComplete = false;
    public bool isNameAppearComplete = false;
    
    /// <summary>
    /// Read by the input manager to decide whether a tap shows the buttons or navigates back.
    /// </summary>
    [HideInInspector]
    public bool isButtonsActive = true;
    
    /// <summary>
    /// Objects hidden in official mode.
    /// </summary>
    [SerializeField]
    private GameObject[] officialHideObjects;
    #endregion
    // Use this for initialization
    void Awake()
    {

    }

    /// <summary>
    /// Runs once on entering the screen and restores the statue, material, background and name
    /// visibility saved by the user.
    /// </summary>
    void Start()
    {
        isButtonsActive = true;
        //リリースバージョンでは不要となるボタン
        if (DebugManager.Instance.IsOfficialMode())
        {
            foreach (var hideObject in officialHideObjects)
            {
                //v1.1対応でNEW表示を止める
                hideObject.SetActive(false);
            }
        }

        //金製の場合
        if (UserData.GoldBuddhaQuantity[nowStatueID] > 0) {
            // With a gold copy owned, the last chosen material is restored and the material switch
            // is offered; otherwise wood is forced.
            nowMaterialID = UserData.lastBuddhaMaterial[nowStatueID];
            //マテリアルチェンジボタンの表示
            buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(true);
        }
        //木製の場合
        else {
            nowMaterialID = (int)MaterialKinds.Wood;
            //マテリアルチェンジボタンの非表示
            buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(false);
        }
        //宗教画の画像を表示
        statueImage.sprite = BuddhaDataManager.Instance.GetDetailStatueSpriteFromImageName(BuddhaDataManager.Instance.GetData(nowStatueID).imageName+materialName[UserData.lastBuddhaMaterial[nowStatueID]]);
        //背景画像を表示
        nowBackgroundID = UserData.lastCorrectionBackgroundImageID;
        // The background comes from the saved ID, so it must be a valid index into backgroundName.
        backgroundImage.sprite = GetBackgroundSpriteFromImageName(backgroundName[UserData.lastCorrectionBackgroundImageID]);
        //宗教画の名称が見えるなら
        if (UserData.isBuddhaNameVisible) {
            //名称画像の透明度を0
            UpdateNameAlpha(0);
            //名称画像の表示
            nameObject.SetActive(true);
            //宗教画の名前を修正
            ChangeName();
        } else {
            //名称画像の非表示
            HideName();
        }
    }

    /// <summary>
    /// No per-frame work; all changes come from button handlers, input calls and tween callbacks.
    /// </summary>
    void Update()
    {

    }

    //次のマテリアルに変更する
    public void ChangeMaterial()
    {
        //金製に変更
        nowMaterialID++;
        //マテリアルの最大値を超えた場合
        if (nowMaterialID >= materialName.Length) {
            //木製に変更
            nowMaterialID = (int)MaterialKinds.Wood;
        }
        //金製なので所持数が0以下なら
        if (nowMaterialID == 1 && UserData.GoldBuddhaQuantity[nowStatueID] <= 0) {
            //木製に変更
            nowMaterialID = (int)MaterialKinds.Wood;
        }

        //最後の宗教画の素材を現在の素材に変更
        UserData.lastBuddhaMaterial[nowStatueID] = nowMaterialID;
        // The material ID cycles 0 → 1 → 0, and 1 falls back to 0 when no gold copy is owned, so a
        // wood-only statue always stays at 0. The choice is saved before the sprite is replaced.
        SaveDataManager.Instance.SaveLastBuddhaMaterial(UserData.lastBuddhaMaterial);

        //宗教画の素材を変更
        statueImage.sprite = BuddhaDataManager.Instance.GetDetailStatueSpriteFromImageName(BuddhaDataManager.Instance.GetData(nowStatueID).imageName+materialName[nowMaterialID]);
    }
    
    //背景の変更
    public void ChangeBackgroundImage()
    {
        // Cycles through the five backgrounds, going from 4 back to 0, saves the choice, then
        // swaps the sprite.
        nowBackgroundID++;
        if (nowBackgroundID >= DetailViewManager.backgroundName.Length) {
            nowBackgroundID = 0;
        }
        //最後の背景画像を現在の背景画像に変更
        UserData.lastCorrectionBackgroundImageID = nowBackgroundID;
        SaveDataManager.Instance.SaveLastCorrectionBackgroundImageID(UserData.lastCorrectionBackgroundImageID);

        backgroundImage.sprite = GetBackgroundSpriteFromImageName(DetailViewManager.backgroundName[nowBackgroundID]);
    }
    
    //ボタンの非表示
    public void HideButtons(bool isCallFrommBuddhaInfo = false)
    {
        //全てのボタン非表示
        foreach (GameObject button in buttons) {
            // isButtonsActive is updated inside the loop, so it changes only when the array has
            // entries.
            button.SetActive(false);
            //アクティブ管理変数が偽
            isButtonsActive = false;
        }

        //宗教画情報表示中ならHideボタンを表示
        if (isCallFrommBuddhaInfo) {
            // When called for the info panel, only the HideButton comes back, so the panel can be
            // closed.
            buttons[(int)ButtonKind.HideButton].SetActive(true);
        }
    }
    
    //ボタンの表示
    public void ShowButtons()
    {
        //全てのボタン表示
        foreach (GameObject button in buttons) {
            //アクティブ管理変数が真
            isButtonsActive = true;
            //リリースバージョンならShareは表示しない
            if (DebugManager.Instance.IsOfficialMode())
            {
                // In official mode the share button is matched by its GameObject name and left
                // hidden.
                if (button.name == "ShareButton")
                    continue;
            }
            button.SetActive(true);
        }
        //金宗教画であるならマテリアルチェンジボタン表示
        if (UserData.GoldBuddhaQuantity[nowStatueID] > 0) {
            // The material button follows gold ownership, overriding the loop above.
            buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(true);
            return;
        }
        //木宗教画であるならマテリアルチェンジボタン非表示
        buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(false);
    }
    
    //表示する宗教画のIDを操作
    //Directionでのスワイプ判定でスワイプした時に実行されるメソッド
    public void AddViewStatueID(int value)
    {
        //ポップアップが出ていなかったら
        //Buddha InfoとSettingsのみ
        if (PopupManager.isPopupCreated && Button_BuddhaInformation.isBuddhaInformationCreated==false) {
            // Swipes are ignored while a popup other than the info panel is open, or while a slide
            // is already running.
            return;
        }
        //移動中
        if (isMoving) {
            return;
        }
        //時計回りの場合は数値を足す。逆時計回りなら数値を引く
        nowStatueID += value;

        //宗教画IDが0より小さくなってたら19に変更
        if (nowStatueID < 0) {
            // Wraps the ID so that -1 becomes 19 and 20 becomes 0.
            nowStatueID = 19;
        }
        //宗教画IDが19より大きかったら0に変更
        if (nowStatueID > 19) {
            nowStatueID = 0;
        }
        //選択している宗教画を持っているか
        //金宗教画である
        if (UserData.GoldBuddhaQuantity[nowStatueID] > 0) {
            //最後に選んだ素材ID
            nowMaterialID = UserData.lastBuddhaMaterial[nowStatueID];
            //アクティブ状態を管理する変数が真なら
            if (isButtonsActive) {
                //金宗教画に変更するために使用するボタンを表示
                buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(true);
            }
        }
        //木宗教画である
        else if (UserData.WoodBuddhaQuantity[nowStatueID] > 0) {
            //木宗教画の素材ID
            nowMaterialID = (int)MaterialKinds.Wood;
            //金宗教画に変更するボタンを非ボタンに
            buttons[(int)ButtonKind.ChangeMaterialButton].SetActive(false);
        }
        //選択した宗教画がどちらの宗教画も所持していない
        else {
            //持っている宗教画まで進めて、移動はそちらで行う
            AddViewStatueID(value);
            // An unowned ID is skipped by calling again with the same step. The inner call
            // performs the animation, so this call returns to avoid starting a second one.
            return;
        }
        // Set before the tweens start so that no further swipe or drag begins until
        // ResetStatuePosition clears it.
        isMoving = true;
        //active=false状態にあったらactive=trueに変更
        if (!nextStatueObject.activeSelf) {
            // The incoming statue slides to x 0 while the current one leaves on the opposite side:
            // a Right swipe sends it to +640, and anything else to −640.
            nextStatueObject.SetActive(true);
        }
        //仏像拡縮不可
        DetailViewInputManager.Instance.isClickable = false;
        //プレゼンの宗教画画像
        iTween.MoveTo(nextStatueObject, iTween.Hash("x", 0f, "easeType", iTween.EaseType.easeOutExpo, "time", SWIPE_MOVE_TIME, "loopType", iTween.LoopType.none, "islocal", true));
        //現在の宗教画画像を移動さ動かし終わったらResetStatuePositionメソッドを実行
        //変数の初期化
        float targetX = 0;
        //右スワイプ時
        if (DetailViewInputManager.nowDirection == DetailViewInputManager.Direction.Right) {
            // Direction comes from the input manager's last release, which is why the input
            // manager must set nowDirection before calling this method.
            targetX = 640;
        } else {
            targetX = -640;
        }
        //現在表示している宗教画を移動させて、移動後に所定メソッド実行
        iTween.MoveTo(statueObject, iTween.Hash("x", targetX, "easeType", iTween.EaseType.easeOutExpo, "time", SWIPE_MOVE_TIME, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ResetStatuePosition", "oncompletetarget", this.gameObject));
    }
    
    //表示する次の宗教画を操作
    public void AddViewNextStatueID(int value)
    {
        //IDに対して操作
        //画面移動処理と次の宗教画表示処理を分けるためにIDを分けている
        nextStatueID += value;
        //IDに対して初期化
        //仏像IDが0より小さいなら19にする
        if (nextStatueID < 0) {
            // Same 0..19 wrap as AddViewStatueID, but only for the drag preview ID.
            nextStatueID = 19;
        }
        //仏像IDが19より大きいなら0にする
        if (nextStatueID > 19) {
            nextStatueID = 0;
        }
        //金の仏像を持っている
        if (UserData.GoldBuddhaQuantity[nextStatueID] > 0) {
            // Unowned IDs recurse with the same step. The final line then always replaces
            // nextMaterialID with the saved material for the chosen ID.
            nextMaterialID = 1;
        }
        //木の仏像を持っている
        else if (UserData.WoodBuddhaQuantity[nextStatueID] > 0) {
            nextMaterialID = 0;
        }
        //持っていないなら、スキップ処理
        else {
            // The recursion has no return, so each caller level also runs the final assignment;
            // they all read the same, already updated nextStatueID.
            AddViewNextStatueID(value);
        }

        //次に表示する宗教画の素材ID
        nextMaterialID = UserData.lastBuddhaMaterial[nextStatueID];
    }
    
    //次に画面に表示する仏像画像の枚数制御
    //DetectNowDragDirectionメソッドから実行される
    public void ApplyNextStatueImage(float distanceX)
    {
        //名称が表示されている場合はfalseに変更
        if (!isHiding) {
            // The first drag frame fades the name out if it is visible; isHiding keeps later
            // frames from restarting the fade.
            if (nameImage.color.a > 0) {
                HideName();
            }
        }
        //dragしてない
        if (distanceX == 0) {
            // A distance of 0 (vertical drag) snaps everything back and ends the preview.
            ResetStatuePosition();
            return;
        }
        //画像移動用変数
        float plus = 0;
        //右スワイプの場合は現在の仏像を左に移動
        if (DetailViewInputManager.draggingDirection == DetailViewInputManager.Direction.Left) {
            // A Left drag (finger moving left) brings the next statue in from +640; a Right drag
            // brings it from −640.
            plus = 640;
        }
        //左スワイプの場合は現在の仏像を右に移動
        else if (DetailViewInputManager.draggingDirection == DetailViewInputManager.Direction.Right) {
            plus = -640;
        }

        //次の宗教画を変更
        nextStatueImage.sprite = BuddhaDataManager.Instance.GetDetailStatueSpriteFromImageName(BuddhaDataManager.Instance.GetData(nextStatueID).imageName +materialName[UserData.lastBuddhaMaterial[nextStatueID]]);
        // Both statues move by 30 times the world distance. Example: a Left drag with distanceX =
        // 1 puts the current statue at −30 and the next one at 610.
        nextStatueObject.transform.localPosition = new Vector3(plus - distanceX * 30, 0, 0);
        statueObject.transform.localPosition = new Vector3(-distanceX * 30, 0, 0);

        //画像移動用の親オブジェクトがアクティブでない時は、アクティブに変更
        if (!nextStatueObject.activeSelf) {
            nextStatueObject.SetActive(true);
        }
    }

    //前の現在表示中の宗教画を元の位置に戻す
    public void MoveToDefaultStatuePosition()
    {
        //移動中は何もしない
        if (isMoving) {
            // Returns unfinished drags to rest: the current statue slides back to x 0 and the next
            // one back off screen, after which ResetStatuePosition finishes the job.
            return;
        }
        isMoving = true;
        //今ドラッグしていない時は、次の仏像を画面上に固定, Vector3.left
        iTween.MoveTo(statueObject, iTween.Hash("x", 0f, "easeType", iTween.EaseType.easeOutExpo, "time", SWIPE_MOVE_TIME, "loopType", iTween.LoopType.none, "islocal", true));
        float targetX = 0;
        // With no swipe direction, the next statue returns to whichever side it is currently on.
        switch(DetailViewInputManager.nowDirection)
        {
            //x座標のみスイッチ切り替え
            case DetailViewInputManager.Direction.Right:
                targetX = 640;
                break;
            case DetailViewInputManager.Direction.Left:
                targetX = -640;
                break;
            default:
                //nextStatueObjectのx座標が0より大きいなら640
                //小さければ-640
                if (nextStatueObject.transform.localPosition.x > 0) {
                    targetX = 640;
                } else {
                    targetX = -640;
                }
                break;
        }
        iTween.MoveTo(nextStatueObject, iTween.Hash("x", targetX, "easeType", iTween.EaseType.easeOutExpo, "time", SWIPE_MOVE_TIME, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ResetStatuePosition", "oncompletetarget", this.gameObject));
    }
    //宗教画像をスワイプした時の自動移動
    private void ResetStatuePosition()
    {
        //現在表示しているかを判定しているオブジェクトの表示位置を初期化
        statueObject.transform.localPosition = new Vector3(0, 0, 0);
        //飛んでくる宗教画画像の表示位置を初期化
        if (nextStatueObject.transform.localPosition.x > 0) {
            // The next statue is parked off screen on the side it ended on, then hidden.
            nextStatueObject.transform.localPosition = new Vector3(640, 0, 0);
        } else {
            nextStatueObject.transform.localPosition = new Vector3(-640, 0, 0);
        }
        //変数の初期化
        statueImage.sprite = BuddhaDataManager.Instance.GetDetailStatueSpriteFromImageName(BuddhaDataManager.Instance.GetData(nowStatueID).imageName + materialName[UserData.lastBuddhaMaterial[nowStatueID]]);
        // The current sprite is rebuilt from nowStatueID, so after a swipe the visible statue now
        // shows the new ID.
        nextStatueObject.SetActive(false);
        // Clearing isMoving here ends the slide lock set in AddViewStatueID or
        // MoveToDefaultStatuePosition.
        isMoving = false;
        //Sculptureの宗教画名称の表示が終わっていないなら
        if (UserData.isBuddhaNameVisible == false) {
            //仏像拡縮可
            DetailViewInputManager.Instance.isClickable = true;
        }
        //Changeメソッドの実行
        ChangeName();
    }
    //宗教画背景IDから背景画像を取得する関数
    private Sprite GetBackgroundSpriteFromImageName(String srcString)
    {
        //BuddhaBackgroundスプライトの中身全てを変数に格納
        foreach (Sprite sprite in backgroundSprites) {
            //背景IDを変数が持っている名称と一致する場合
            if (srcString == sprite.name) {
                // Returns the first sprite whose name matches exactly, or null when none matches.
                return sprite;
            }
        }
        return null;
    }
    //Detailの宗教画名称の表示処理
    public void ShowName()
    {
        //名称が表示中ならisNameTweaning=false
        isNameTweening = false;
        //宗教画名称のオブジェクトがアクティブなら
        if (nameObject.activeSelf) {
            //宗教画名称のオブジェクトを非表示
            nameObject.SetActive(false);
            //宗教画名称を透明状態に
            HideName();
            //宗教画名称が見える判定を偽にする
            UserData.isBuddhaNameVisible = false;
        }
        //オブジェクトが非表示なら
        else {
            //宗教画名称の修正
            ChangeName();
            //更新する宗教画名称の透明度
            UpdateNameAlpha(0f);
            //宗教画名称のオブジェクトを表示
            nameObject.SetActive(true);
            //宗教画名称が見える判定
            UserData.isBuddhaNameVisible = true;
        }
        //宗教画名称が見える判定のセーブ
        SaveDataManager.Instance.SaveIsBuddhaNameVisible(UserData.isBuddhaNameVisible);
    }
    //Detail宗教画名称の非表示処理
    public void HideName()
    {
        //宗教画が表示完了していないので偽
        isNameAppearComplete = false;
        //名称表示判定が偽なら
        if (!UserData.isBuddhaNameVisible) {
            //宗教画名称を非表示する
            nameObject.SetActive(false);
            // When names are turned off, the object is just hidden; the fade-out only starts from
            // full opacity and when no fade is running.
            return;
        }
        //名称画像の透明度が1 かつ 名称がアニメーション中でないなら
        if (nameImage.color.a == 1 && !isNameTweening) {
            //名称のアニメーション中なので真にする
            isNameTweening = true;
            //名称を非表示にした
            isHiding = true;
            //名称非表示のアニメーション開始
            isHidComplete = false;
            //宗教画名称の透明度・宗教画名称のオブジェクト非表示設定
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", 0.01f, "time", SWIPE_MOVE_TIME, "onUpdate", "UpdateNameAlpha", "onComplete", "CompleteNameAlphaChange"));
        }
    }
    //宗教画の暗転処理完了したか
    private void CompleteNameAlphaChange()
    {
        // Runs when the fade-out tween ends and clears the hiding flags, so the next drag can fade
        // the name again.
        isNameTweening = false;
        isHiding = false;
        isHidComplete = true;
    }
    
    //名称画像の透明度更新
    private void UpdateNameAlpha(float value)
    {
        // Colour is fixed to white; only the alpha changes.
        nameImage.color = new Color(1, 1, 1, value);
    }
    
    //宗教画の名前を表示
    public void ChangeName()
    {
        //文字部分の文字列
        isNameAppearComplete = false;
        // The name sprite key is the prefix plus the statue imageName without its final character.
        string buddhaName = "GetNewBuddha_name" + BuddhaDataManager.Instance.GetData(nowStatueID).imageName;
        //宗教画名称画像から指定した判定を行う時に文字数を自動的に計算して、指定した文字数を削除する
        buddhaName = buddhaName.Remove(buddhaName.Length - 1, 1);
        //名称を文字部分の文字列から取得
        nameImage.sprite = BuddhaDataManager.Instance.GetBuddhaNameSpriteFromImageName(buddhaName);
        //宗教画の名称が見えるようにするために表示
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f, "onUpdate", "UpdateNameAlpha", "onComplete", "CompleteNameAlphaUpdate"));
    }
    //宗教画名称の表示完了
    private void CompleteNameAlphaUpdate()
    {
        // Runs when the 0.3-second fade-in ends; it unlocks swipes and taps that wait on the name,
        // and re-enables zoom.
        isNameAppearComplete = true;
        //仏像拡縮可能
        DetailViewInputManager.Instance.isClickable = true;
    }
    
    //宗教画の大きさを変更するメソッド
    public void SetStatueSize(float setSize)
    {
        // Scales only X and Y; Z stays at 1.
        statueObject.transform.localScale = new Vector3(setSize, setSize, 1);
    }
    
    //宗教画が次スワイプで表示されそうかのチェック
    public void NextStatueObjectSetActive(bool setValue)
    {
        //非表示でかつ更新するなら
        if (nextStatueObject.activeSelf != setValue) {
            //透明は表示に
            nextStatueObject.SetActive(setValue);
        }
    }
    
}
