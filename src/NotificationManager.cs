/*
 * Schedules three Android local retention notifications when the app is paused or destroyed, and
 * cancels all local notifications when it resumes. The delays are one, seven and thirty-one days
 * in seconds, cut to one, two and three minutes in the debug fast mode checked in Start. Each
 * message depends on whether the player is in the training phase.
 */
using UnityEngine;

public class NotificationManager : SingletonBehaviour<NotificationManager>
{

    private const string AndroidNotificationIcon = "app_icon";
    //通知時間(単位は秒)
    //1日後
    private int RetentionNortificationIntervalSec2 = 24 * 60 * 60;
    //7日後
    private int RetentionNortificationIntervalSec3 = 7 * 24 * 60 * 60;
    //31日後
    private int RetentionNortificationIntervalSec4 = 31 * 24 * 60 * 60;

    /// <summary>
    /// The fast-mode check happens once, so changing the debug flag after Start does not change
    /// these intervals.
    /// </summary>
    void Start()
    {
        //テストモード時は通知時間を変更する
        if (SingletonBehaviour<DebugManager>.Instance.isNotificationFastMode)
        {
            //1日後
            RetentionNortificationIntervalSec2 = 1 * 60;
            //7日後
            RetentionNortificationIntervalSec3 = 2 * 60;
            //31日後
            RetentionNortificationIntervalSec4 = 3 * 60;
        }
    }

    /// <summary>
    /// Going to the background schedules the reminders. Returning cancels every scheduled local
    /// notification, so reminders from the previous pause are dropped.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause");
        if (pauseStatus)
        {
            RetentionNortification();
        }
        else
        {
            ClearLocalNotification();
        }
    }

    /// <summary>
    /// Clears first so that reminders from an earlier pause are not left alongside the new set.
    /// </summary>
    void OnDestroy()
    {
        // 一時停止時に予約した通知は消してから予約し直す
        ClearLocalNotification();
        RetentionNortification();
    }

    public void RequestNotificationPermition()
    {
    }

    /// <summary>
    /// ローカル通知を消すメソッド
    /// ステータスバーにあるすべてのローカル通知を消す。
    /// </summary>
    public void ClearLocalNotification()
    {
        ClearBadge();
        SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
    }

    /// <summary>
    /// (複数)ローカル通知を送る用意を作成するメソッド
    /// </summary>
    private void RetentionNortification()
    {
        Debug.Log("[RetentionNortification]");

        //アプリを終了するときにローカル通知を呼び出すメソッド

        string messageRetention = string.Empty;
        // Each of the three slots picks its text from UserData.IsTrainingFase. The intervals,
        // 86400, 604800 and 2678400 seconds by default, are scheduled in that order.
        if (UserData.IsTrainingFase == true)
        {
            messageRetention = "よう、見てみろよ、画面に筋肉てんこもりだぞ。";
        }
        else
        {
            messageRetention = "紅芋みてぇな筋肉野郎なんざ早く倒しちまえよ、なっ？";
        }
        ScheduleLocalNotification(messageRetention, RetentionNortificationIntervalSec2);

        if (UserData.IsTrainingFase == true)
        {
            messageRetention = "調子はどうだ？マッチョ狩り手伝ってやっから、気が向いたら帰ってこい。";
        }
        else
        {
            messageRetention = "なかなかの長期線だな…ってオイ！せめてコイツだけでも倒してけ！";
        }
        ScheduleLocalNotification(messageRetention, RetentionNortificationIntervalSec3);

        if (UserData.IsTrainingFase == true)
        {
            messageRetention = "最近顔見てねぇけど大丈夫か？ボーっとしてっと肉が硬くなっちまうぞー。";
        }
        else
        {
            messageRetention = "最近顔見てねぇけど大丈夫か？ボーっとしてっと肉が硬くなっちまうぞー。";
        }
        ScheduleLocalNotification(messageRetention, RetentionNortificationIntervalSec4);
    }

    /// <summary>
    /// ローカル通知を予約するメソッド（RetentionNortificationから呼ばれる子メソッド）
    /// </summary>
    /// <param name="message">通知メッセージ。</param>
    /// <param name="seconds">通知までの秒数。</param>
    private void ScheduleLocalNotification(string message, int seconds)
    {
        //seconds秒後に通知を送る。
        var notif = new AndroidNotificationBuilder (SA_Singleton<AndroidNotificationManager>.Instance.GetNextId, "大胸筋RPG", message, seconds);
        // Each notification takes the next ID from the Android notification manager, a fixed title
        // and the given delay, and uses the app_icon drawable.
        notif.SetIconName (AndroidNotificationIcon);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (notif);
    }

    private void ClearBadge()
    {
    }

}
