/*
 * Scrolls a shelf so that the button for the most recently cleared statue is in view, then lights
 * that statue up. MoveToBuddha chooses the button by ending or story progress and tweens this
 * object's local position relative to that button. LightOn, ResetPosition and PlaySE take no input
 * and act on shared state: LightOn lights UserData.lastGetStatueID through CollectionManager and
 * sets isInShelfMoveEnd, which tells other code the move has finished.
 */
using UnityEngine;

//この画面では開いた時は必ずボタンを一回押さないといけない
public class InShelfController : SingletonBehaviour<InShelfController>
{
    //その時点で最後に獲得した宗教画IDのボタンのGameObjectを取り出し、Y軸のこの面でのオフセット値プラス上記の値とGameObjectのY軸を足して、棚を移動
    //アニメーションが終了した場合は、trueになる
    public bool isInShelfMoveEnd;

    // Use this for initialization
    void Start () {
        // Stays false until LightOn runs.
        isInShelfMoveEnd = false;
	}
	
	//棚の移動処理
    //この関数はボタンが押された箇所の位置や、棚モジュールの状態から移動する
    public void MoveToBuddha ()
    {
        //現在状態からボタンのゲームオブジェクト名を取得
        string targetButtonName = "DetailButton";
        // The button name is "DetailButton" followed by a number: 19 for the TRUEEND ending, 20
        // for NORMALEND2, and otherwise NowStoryMinorID + 1 (for example, minor ID 3 gives
        // "DetailButton4").
        switch(UserData.nowEndingID)
        {
            //現在、1周目か2周目かのケース分けを行って、最後クリアした仏像とセットの名前を取得
            case (int)MuscleDataManager.ENDING_ID.TRUEEND:
                targetButtonName += 19;
                break;
            case (int)MuscleDataManager.ENDING_ID.NORMALEND2:
                targetButtonName += 20;
                break;
            default:
                // The target local position keeps the button's x, uses its y minus 89 (−84 plus
                // the −5 adjustment), and has z = 0; the shelf then slides there over 0.2 seconds.
                targetButtonName += (UserData.NowStoryMinorID+1);
                break;
        }
        //取得したオブジェクトのY方向の位置を格納する変数
        Vector3 moveVec = GameObject.Find(targetButtonName).transform.localPosition;
        //ローカルポジションの差異をとる変数を格納（両開きのドアの間の場所は移動後の位置が固定のため）
        int adjustment = -5;
        //ボタンがクリックされた場所を格納する変数を移動させて、位置情報更新
        moveVec = new Vector3(moveVec.x, moveVec.y-84+adjustment);
        
        //iTween処理
        iTween.MoveTo(gameObject, iTween.Hash("position",
            moveVec, "easeType", iTween.EaseType.easeOutExpo, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));
    }

    //獲得した仏像を明るくする処理 関数名は曖昧でしたが、animationで実行されているま
    private void LightOn()
    {   
        Debug.Log("[LightOn] id:"+UserData.lastGetStatueID);
        // Lights the last obtained statue through CollectionManager, then marks the shelf move as
        // finished.
        SingletonBehaviour<CollectionManager>.Instance.AddLight(UserData.lastGetStatueID, false, true);
        isInShelfMoveEnd = true;
    }
    //ローカルポジションを変更 関数名は曖昧でしたが、animationで実行されているま
    private void ResetPosition()
    {
        // Puts the shelf back at the local origin (z = 0).
        gameObject.transform.localPosition = new Vector3(0,0); 
    }

    //音を鳴らす関数 関数名は曖昧でしたが、animationで実行されているま
    private void PlaySE()
    {
        // Plays the placement sound effect through SoundPlayManager.
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySePut();
    }
}
