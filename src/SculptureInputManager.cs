/*
 * Turns the primary mouse button or touch into world-space input each frame. Press and release
 * points are recorded first, and a release runs CheckDirection, which can hide the Buddha
 * information panel on a short tap. While the button is held and nothing blocks input, the offset
 * point under the finger is hit-tested. Each touched object goes to
 * SculptureManager.SculptureUpdate, followed by one SculptureUpdate(null) call. The static
 * TapPoint, IsDragNow and MovedDistance are shared with other classes; TapPoint (-1, -1) means not
 * touching.
 */
using UnityEngine;

public class SculptureInputManager : SingletonBehaviour<SculptureInputManager>
{
    //--- フィールド ---

    public static Vector2 TapPoint { get; set; }
    public static Vector2 MouseDownPoint { get; set; }
    public static Vector2 MouseUpPoint { get; set; }
    public static bool IsDragNow { get; set; }

    public static Vector2 MovedDistance { get; set; }
    public static Vector2 lastMousePosition { get; set; }

    private const float MIN_DISTANCE = 0.5f;

    /// <summary>
    /// Counts frames while the Buddha information panel exists; reset to 0 only when CheckDirection
    /// hides the panel.
    /// </summary>
    private int buddhaInformationExistFrame = 0;

    public bool isBuddhaPowerUnleashObjectAlive = false;

    // --- メソッド ---

    void Awake()
    {
    }

    void Start()
    {
        if (!UserData.IsSculptureTutorialAlreadyShowed)
        {
            SingletonBehaviour<TutorialManager>.Instance.StartTutorial(2);
        }
    }

    void Update()
    {
        if (Button_GetNewBuddhasInfomation.isBuddhaInformationCreated)
        {
            buddhaInformationExistFrame++;
        }

        // Press and release are captured before the early returns below, so a release is still
        // checked while a popup is shown.
        if (Input.GetMouseButtonDown(0))
        {
            MouseDownPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            MouseUpPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            CheckDirection();
        }

        // Returning here also skips the SculptureUpdate(null) call and the MovedDistance update,
        // so both keep their last values while input is blocked.
        if (PopupManager.isPopupCreated || SculptureManager.isBreatheLifeEffectAppear)//すでにポップアップが出ていたらreturn
        {
            return;
        }

        if (SingletonBehaviour<StoryManager>.Instance != null)
        {
            return;
        }

        if (isBuddhaPowerUnleashObjectAlive)
        {
            return;
        }

        if (Input.GetMouseButton(0) && UserData.IsSculptureTutorialAlreadyShowed)//左クリックを押していなかったら座金のコード分ける必要ない
        {
            IsDragNow = true;

            // The sampled point is 20 pixels left of and above the pointer: a pointer at (300,
            // 400) samples (280, 420).
            Vector2 _tappos = new Vector2(Input.mousePosition.x - 20, Input.mousePosition.y + 20);//左クリックの一点の座標を求めて、二次元座標に変える

            TapPoint = Camera.main.ScreenToWorldPoint(_tappos);
            Collider2D[] _hits = Physics2D.OverlapPointAll(TapPoint);//左クリックの座標から当たるGameObjectを呼ぶ
            if (_hits.Length > 0)
            {
                foreach (Collider2D _hit in _hits)
                {
                    GameObject _touchedObj = _hit.transform.gameObject;

                    //座金に触っている時の処理
                    if (SingletonBehaviour<SculptureManager>.Instance != null)
                    {
                        // Runs once per overlapping collider, so one frame can call
                        // SculptureUpdate several times before the null call below.
                        SingletonBehaviour<SculptureManager>.Instance.SculptureUpdate(_touchedObj);
                    }
                }
            }
        }
        else
        {
            IsDragNow = false;
            TapPoint = new Vector2(-1, -1);
        }

        if (SingletonBehaviour<SculptureManager>.Instance != null)
        {
            SingletonBehaviour<SculptureManager>.Instance.SculptureUpdate(null);
        }


        // The first frame of a drag seeds lastMousePosition with TapPoint, giving zero movement;
        // later frames give the step since the previous frame, e.g. (2, 3) then (2.5, 3) yields
        // (0.5, 0).
        if (TapPoint.x == -1 && TapPoint.y == -1)
        {
            MovedDistance = new Vector2(0.0f, 0.0f);
            lastMousePosition = new Vector2(-1, -1);

        }
        else
        {
            if (lastMousePosition.x == -1 && lastMousePosition.y == -1)
            {
                lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
            }

            MovedDistance = new Vector2(TapPoint.x - lastMousePosition.x, TapPoint.y - lastMousePosition.y);
            lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
        }
    }
    /// <summary>
    /// 移動量が指定した距離を超えているかどうか。
    /// </summary>
    /// <param name="distance">距離。</param>
    public static bool IsMoved(float distance = 0)
    {
        float _sum;

        // Sums absolute components and compares strictly, so the default 0 means any movement at
        // all; (0.3, -0.4) sums to 0.7.
        _sum = (Mathf.Abs(MovedDistance.x) + Mathf.Abs(MovedDistance.y));

        if (_sum > distance)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    private void CheckDirection()
    {
        Vector2 _distance = new Vector2();

        _distance = new Vector2
            (
                MouseDownPoint.x - MouseUpPoint.x,
                MouseDownPoint.y - MouseUpPoint.y
            );


        // A horizontal move under MIN_DISTANCE (0.5 world units) here and a vertical one under it
        // below are both needed before the panel can be hidden; larger moves fall through with no
        // effect.
        if ((Mathf.Abs(_distance.x) < MIN_DISTANCE) && (Mathf.Abs(_distance.x) < MIN_DISTANCE))
        {
            if (Button_GetNewBuddhasInfomation.isBuddhaInformationCreated)//仏情報が表示されてたらそれを消されます
            {
                if ((Mathf.Abs(_distance.y) < MIN_DISTANCE) && (Mathf.Abs(_distance.y) < MIN_DISTANCE))
                {
                    //仏情報を作って直後はまだタッチ判定が出来てないので何もさせない
                    if (buddhaInformationExistFrame > 5)
                    {
                        Debug.Log("buddhaInformationExistFrame:" + buddhaInformationExistFrame);
                        buddhaInformationExistFrame = 0;
                        SingletonBehaviour<Button_GetNewBuddhasInfomation>.Instance.HideBuddhaInformation();
                    }
                }

            }
            else if (PopupManager.isPopupCreated)//この段階でポップアップが既に出てたらreturn
            {
                return;
            }


            return;
        }
    }
}
