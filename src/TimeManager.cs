/*
 * Keeps the game's timestamps in UserData and writes each change through SaveDataManager as
 * default ToString text. The last active time is saved on quit and pause; GetInactiveSpan and
 * GetInactiveTimeBonus turn the gap since then into a reward. Update runs
 * CreateFieldVirtueWithTimeSpan every frame, converting seconds since virtueCureStartTime into
 * virtue at one per 10 seconds and rewinding that start to keep leftover seconds. The other checks
 * gate oracle, ad movie, share, login and Buddha rewards; oracle and Buddha touch times are stored
 * in local time, the rest in UTC.
 */
using UnityEngine;
using System;

/// <summary>
/// TimeManager.
/// </summary>
public class TimeManager : SingletonBehaviour<TimeManager>
{
    /// <summary>
    /// The NOW time.
    /// </summary>
    private string nowTime;

    /// <summary>
    /// 年月日時分秒の年の最小値.
    /// </summary>
    private const int MIN_YEAR = 2015;

    /// <summary>
    /// 年月日時分秒の年の最大値.
    /// </summary>
    private const int MAX_YEAR = 3000;


    /// <summary>
    /// Fixed UTC+9 offset with no daylight adjustment; within this class it only feeds log text
    /// through ConvertJPNTime.
    /// </summary>
    private static System.TimeSpan timeDifferenceJPN = new System.TimeSpan(9, 0, 0);


    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CreateFieldVirtueWithTimeSpan();
    }

    /// <summary>
    /// Raises the application quit event.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("quit");
        SaveNowTime();
    }

    /// <summary>
    /// 一時停止状態になった直後に一回だけ呼び出されるメソッド。
    /// </summary>
    /// <param name="pauseStatus"><c>true</c>の場合、一時停止した。<c>false</c>の場合、再開した。</param>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("<color=#66ff66ff>pauseStatus:" + pauseStatus + "</color>");
        // Only the pause transition saves; a resume leaves LastActiveTime alone.
        if (pauseStatus)
        {
            SaveNowTime();
        }
    }


    private void ShowNowTime()
    {
        nowTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        Debug.Log("nowTime:" + nowTime);
    }

    /// <summary>
    /// Gets the inactive span.
    /// </summary>
    /// <returns>The inactive span.</returns>
    public static double GetInactiveSpan()
    {
        // ２月３０日に起動した後に編集で３月３１日をオーバーしてしまう問題を
        // 起動時に現在日時をオーバーしない日付にすることで解決
        UserData.LastActiveTime = FormatCorrectTime(UserData.LastActiveTime);

        // 現在経過時間（世界標準時刻）をとりあえず求める
        System.TimeSpan todayTimeSpan = DateTime.UtcNow - UserData.LastActiveTime;
        // Seconds since LastActiveTime as a double; negative if the stored time lies in the
        // future.
        double inactiveSpanSec = todayTimeSpan.TotalSeconds;
        Debug.Log("[GetInactiveSpan] spantime:" + inactiveSpanSec);

        return inactiveSpanSec;
    }
    
    /// <summary>
    /// Converts the time to JPN time.
    /// </summary>
    /// <returns>The JPN time.</returns>
    /// <param name="time">Time.</param>
    public static DateTime ConvertJPNTime(DateTime time)
    {
        //【注意】
        //デバッガだと時刻描画関数が時差を考慮した時刻が表示されるので注意.
        //UtcNowが適正ではない
        DateTime convertTime = time + timeDifferenceJPN;
        return convertTime;
    }
    /// <summary>
    /// Formats the correct time.
    /// </summary>
    /// <returns>The correct time.</returns>
    /// <param name="srcTime">Source time.</param>
    public static DateTime FormatCorrectTime(DateTime srcTime)
    {
        DateTime ret = srcTime;
        // Only the year can really change here, into 2015..3000, since the other components of a
        // valid DateTime already lie within these bounds. Rebuilding through this constructor
        // drops milliseconds and leaves Kind Unspecified: 2010-05-03 10:00:00.750 becomes
        // 2015-05-03 10:00:00.
        ret = new DateTime(
            Mathf.Max(MIN_YEAR, srcTime.Year),
            Mathf.Max(1, srcTime.Month),
            Mathf.Max(1, srcTime.Day),
            Mathf.Max(0, srcTime.Hour),
            Mathf.Max(0, srcTime.Minute),
            Mathf.Max(0, srcTime.Second)
        );

        ret = new DateTime(
            Mathf.Min(MAX_YEAR, ret.Year),
            Mathf.Min(DateTime.MaxValue.Month, ret.Month),
            Mathf.Min(DateTime.MaxValue.Day, ret.Day),
            Mathf.Min(DateTime.MaxValue.Hour, ret.Hour),
            Mathf.Min(DateTime.MaxValue.Minute, ret.Minute),
            Mathf.Min(DateTime.MaxValue.Second, ret.Second)
        );

        // Milliseconds are not compared, so their loss alone is not logged.
        if (srcTime.Year != ret.Year
            || srcTime.Month != ret.Month
            || srcTime.Hour != ret.Hour
            || srcTime.Day != ret.Day
            || srcTime.Minute != ret.Minute
            || srcTime.Second != ret.Second
        )
        {
            DebugManager.DebugLogWithColor("srcTime is illegal. formatted. src:" + srcTime.ToString() + ", ret:" + ret.ToString(), "#ff0000ff");
        }

        return ret;
    }

    /// <summary>
    /// Sets the now time.
    /// </summary>
    public static void SaveNowTime()
    {
        DateTime beforeTime = UserData.LastActiveTime;
        // CompareTo compares ticks and ignores Kind; a stored time after the current UTC time is
        // logged and left unchanged, and nothing is saved.
        if (beforeTime.CompareTo(DateTime.UtcNow) > 0)
        {
            DebugManager.DebugLogWithColor("illegal LastActiveTime:" + ConvertJPNTime(UserData.LastActiveTime).ToString(), "#ff0000ff");
            return;
        }


        UserData.LastActiveTime = DateTime.UtcNow;
        if (Debug.isDebugBuild) Debug.Log("SaveNowTime:" + ConvertJPNTime(UserData.LastActiveTime).ToString());

        // Persisted as default ToString text, which carries no milliseconds or time-zone marker.
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastActiveTime(UserData.LastActiveTime.ToString());
    }

    /// <summary>
    /// お告げタイムを保存
    /// </summary>
    public void SaveOracleTime()
    {
        // The guard checks LastActiveTime, not LastOracleTime, and the oracle time is then stored
        // in local time rather than UTC.
        DateTime beforeTime = UserData.LastActiveTime;
        if (beforeTime.CompareTo(DateTime.UtcNow) > 0)
        {
            DebugManager.DebugLogWithColor("illegal LastActiveTime:" + ConvertJPNTime(UserData.LastActiveTime).ToString(), "#ff0000ff");
            return;
        }


        UserData.LastOracleTime = System.DateTime.Now;
        if (Debug.isDebugBuild) Debug.Log("SaveOracleTime:" + UserData.LastOracleTime.ToString());

        SingletonBehaviour<SaveDataManager>.Instance.SavelastOracleTime(UserData.LastOracleTime.ToString());
    }

    /// <summary>
    /// お告げがやってきているかどうか.
    /// 1日に1回.
    /// </summary>
    public bool IsOracleAvailable()
    {
        bool ret = false;

        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText =
            "lastPlayAdMovieTime:" + UserData.lastPlayAdMovieTime.ToString()
            + ", Now:" + DateTime.Now.ToString();

        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText +=
           ", LastOracleTime:" + UserData.LastOracleTime.ToString();
        // True once the local calendar date moves past the last oracle: the stored time must be
        // earlier and in an earlier year or day-of-year. Last 2023-12-31 with now 2024-01-01 is
        // true by year; any later time on the same date is false.
        if (UserData.LastOracleTime.CompareTo(DateTime.Now) < 0)
        {
            if (UserData.LastOracleTime.Year.CompareTo(DateTime.Now.Year) < 0
                || UserData.LastOracleTime.DayOfYear.CompareTo(DateTime.Now.DayOfYear) < 0
            )
            {
                ret = true;
            }

        }

        return ret;
    }

    /// <summary>
    /// 動画広告視聴後の時刻を保存
    /// </summary>
    public void SavePlayAdMovieTime()
    {
        Debug.Log("" + UserData.lastPlayAdMovieTime + "\n" + DateTime.UtcNow);

        UserData.lastPlayAdMovieTime = DateTime.UtcNow;
        if (Debug.isDebugBuild) Debug.Log("SavePlayAdMovieTime:" + ConvertJPNTime(UserData.lastPlayAdMovieTime).ToString());

        SingletonBehaviour<SaveDataManager>.Instance.SaveLastPlayAdMovieTime(UserData.lastPlayAdMovieTime.ToString());

        Debug.Log("" + UserData.lastPlayAdMovieTime + "\n" + DateTime.UtcNow);
    }

    /// <summary>
    /// 動画を見れるかどうか.
    /// </summary>
    public bool IsAdMovieAvailable()
    {
        // A rank at or beyond the end of isMovieRewardGot blocks the movie; an unclaimed reward
        // for the current rank allows it at once, skipping the timer.
        if (UserData.NowRank >= UserData.isMovieRewardGot.Length)
        {
            return false;
        }
        if (UserData.isMovieRewardGot[UserData.NowRank] == false)
        {
            return true;
        }


        bool ret = false;

        // 3分おきに見られるようにする.
        if (UserData.lastPlayAdMovieTime.CompareTo(DateTime.UtcNow) < 0)
        {
            // Requires the last play to be earlier than now and at least
            // MOVIE_REWARD_GETABLE_MINUTE minutes ago, measured in UTC.
            if ((DateTime.UtcNow - UserData.lastPlayAdMovieTime).TotalMinutes >= LevelDesignConst.MOVIE_REWARD_GETABLE_MINUTE)
            {
                ret = true;
            }
        }

        if (!ret)
        {
            SingletonBehaviour<DebugManager>.Instance.debugOnGUIText =
                "lastPlayAdMovieTime:" + UserData.lastPlayAdMovieTime.ToString()
            + ", UtcNow:" + System.DateTime.UtcNow.ToString();
        }

        return ret;
    }

    public bool IsShareRewardAvailable()
    {
        bool ret = false;

        // While virtueCreateMax still equals its default, the share reward is always available.
        if (UserData.virtueCreateMax == LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT)
        {
            return true;
        }


        TimeSpan timeSpan = DateTime.UtcNow - UserData.lastShareRewardGetTime;

        Debug.Log("lastShareRewardGetTime:" + UserData.lastShareRewardGetTime.ToString()
            + ", UtcNow:" + DateTime.UtcNow.ToString()
            + "\n, timeSpan.Sec:" + (int)timeSpan.TotalSeconds
            + ", timeSpan.Min:" + (int)timeSpan.TotalMinutes
            + ", timeSpan.Hour:" + timeSpan.TotalHours
            + "\n, 1日は" + (3600 * 24) + "秒"
        );
        // Strictly more than 86400 seconds since the last share reward; exactly 24 hours is still
        // false.
        if (timeSpan.TotalSeconds > 3600 * 24)
        {
            return true;
        }

        return ret;
    }

    public bool IsNewYearWeek()
    {
        // Uses UTC+9 dates: 2023-12-31 16:00 UTC is January 1 at 01:00 there, so it counts,
        // through January 7.
        DateTime jpnTime = DateTime.UtcNow + new System.TimeSpan(9, 0, 0);
        if(jpnTime.Month == 1 && jpnTime.Day >= 1 && jpnTime.Day <= 7)
        {
            return true;
        }

        return false;
    }


    public void UpdateVirtueCureStartTime()
    {
        Debug.Log("[UpdateVirtueCureStartTime]");

        UserData.virtueCureStartTime = System.DateTime.UtcNow;
        SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());
    }

    public int GetTimeSpanFromVirtueCureStartTime()
    {
        // Truncated to whole seconds and negative while virtueCureStartTime lies in the future,
        // which UpdateVirtueDelayTime can cause by adding 50 seconds.
        return (int)(System.DateTime.UtcNow - UserData.virtueCureStartTime).TotalSeconds;
    }

    private void CreateFieldVirtueWithTimeSpan()
    {
        // -1 on the field disables regeneration entirely.
        if(UserData.NowVirtueQuantityOnField == -1)
        {
            return;
        }

        // No regeneration once the stage quota is reached; virtueQuota is indexed by NowStage.
        if (UserData.NowVirtueQuantity >= StageManager.virtueQuota[UserData.NowStage])
        {
            return;
        }

        int createCount = 0;


        // 10秒に1個作成.
        createCount = GetTimeSpanFromVirtueCureStartTime() / 10;


        // At the cap the start time is not moved, so elapsed time keeps piling up: with cap 5 and
        // 60 seconds waited, removing one virtue makes createCount 6, and the non-training branch
        // adds 6 then clamps back to 5.
        if (UserData.NowVirtueQuantityOnField >= UserData.virtueCreateMax)
        {
            SingletonBehaviour<DebugManager>.Instance.debugOnGUIText4 = "UtcNow:" + System.DateTime.UtcNow + ", 開始:" + UserData.virtueCureStartTime.ToString() + ", 敵最大";
            return;
        }


        // A negative elapsed time divides to zero or less (-25 / 10 is -2), so nothing is created.
        if (createCount > 0)
        {
            Debug.Log("createCount:" + createCount + ", virtueCureStartTime:" + UserData.virtueCureStartTime);

            // Without a TrainingManager only the count grows, clamped to virtueCreateMax; with
            // one, each item is spawned as an object and the count is not clamped here.
            if (SingletonBehaviour<TrainingManager>.Instance == null)
            {
                UserData.NowVirtueQuantityOnField += createCount;
                UserData.NowVirtueQuantityOnField = Mathf.Min(UserData.NowVirtueQuantityOnField, UserData.virtueCreateMax);
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の徳の数:" + UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;
            }
            else
            {
                for(int i=0; i< createCount; i++)
                {
                    SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObj();
                }
            }


            // 経過した時間。
            int nowTimeSpan = GetTimeSpanFromVirtueCureStartTime();

            // 経過した時間 - (テレビの生成時間 * 生成した徳玉。)
            int restTimeSpan = nowTimeSpan % 10;
            
            TimeSpan tempTimeSpan = new System.TimeSpan(0, 0, restTimeSpan);
            // The start is rewound by the leftover seconds so they carry into the next item: 37
            // seconds elapsed gives 3 items, a remainder of 7, and the next item after 3 more
            // seconds.
            UserData.virtueCureStartTime = System.DateTime.UtcNow - tempTimeSpan;

            SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());
            Debug.Log("TM 326 restTimeSpan:" + restTimeSpan + ", UtcNow:" + System.DateTime.UtcNow + ", tempTimeSpan:" + tempTimeSpan + ", virtueCureStartTime:" + UserData.virtueCureStartTime);
        }

        TimeSpan elapsed = System.DateTime.UtcNow - UserData.virtueCureStartTime;
        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText4 = "UtcNow:" + System.DateTime.UtcNow + ", 開始:" + UserData.virtueCureStartTime.ToString() + ", あと" + (10 - elapsed.TotalSeconds).ToString("F1") + "秒";
    }

    private bool IsWithInVirtueDelayTime()
    {
        double timeSpan = GetTimeSpanFromVirtueDelayTime();
        // Within 180 seconds of the last delay, inclusive.
        bool isWithIn = 180 >= timeSpan;

        return isWithIn;
    }

    public void UpdateVirtueDelayTime()
    {
        // At most once per 180 seconds this pushes the regeneration start 50 seconds later,
        // postponing the next virtue by that much.
        if(IsWithInVirtueDelayTime() == false)
        {
            UserData.virtueDelayTime = System.DateTime.UtcNow;
            SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueDelayTime(UserData.virtueDelayTime.ToString());

            UserData.virtueCureStartTime += new System.TimeSpan(0, 0, 50);
            SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());

            Debug.Log("virtueDelayTime" + UserData.virtueDelayTime);
        }
    }

    private double GetTimeSpanFromVirtueDelayTime()
    {
        TimeSpan timeSpan = System.DateTime.UtcNow - UserData.virtueDelayTime;

        Debug.Log("GetTimeSpanFromVirtueDelayTime:" + timeSpan.TotalSeconds);

        return timeSpan.TotalSeconds;
    }

    public bool IsLogInRewardAvailable()
    {
        bool isAvailable = false;

        // A default virtueCreateMax always qualifies; otherwise true only on the local calendar
        // day right after lastShareRewardGetTime, so a claim on March 10 qualifies on March 11 but
        // not March 12.
        if (UserData.virtueCreateMax == LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT)
        {
            return true;
        }

        if (UserData.lastShareRewardGetTime.AddDays(1f).DayOfYear == System.DateTime.Now.DayOfYear
            && UserData.lastShareRewardGetTime.AddDays(1f).Year == System.DateTime.Now.Year)
        {
            return true;
        }

        return isAvailable;
    }

    public bool IsLogInRewardReset()
    {
        // False on the same local day as the last share reward and on the day after; any other
        // day, including two or more days later, counts as a reset.
        if (
                (UserData.lastShareRewardGetTime.DayOfYear == System.DateTime.Now.DayOfYear)
             && (UserData.lastShareRewardGetTime.Year == System.DateTime.Now.Year)
            )
        {
            return false;
        }

        if (
                (UserData.lastShareRewardGetTime.AddDays(1f).DayOfYear == System.DateTime.Now.DayOfYear)
            &&
                (UserData.lastShareRewardGetTime.AddDays(1f).Year == System.DateTime.Now.Year)
            )
        {

        }
        else
        {
            return true;
        }



        return false;
    }



    public void SaveBuddhaTouchTime()
    {
        DateTime beforeTime = UserData.LastActiveTime;
        // Same guard as SaveNowTime; the touch time itself is stored in local time.
        if (beforeTime.CompareTo(DateTime.UtcNow) > 0)
        {
            DebugManager.DebugLogWithColor("illegal LastActiveTime:" + ConvertJPNTime(UserData.LastActiveTime).ToString(), "#ff0000ff");
            return;
        }


        UserData.LastBuddhaTouchTime = System.DateTime.Now;
        if (Debug.isDebugBuild) Debug.Log("SaveOracleTime:" + ConvertJPNTime(UserData.LastBuddhaTouchTime).ToString());

        SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaTouchTime(UserData.LastBuddhaTouchTime.ToString());
    }

    /// <summary>
    /// 仏に触れられるかどうか.
    /// 1日に1回.
    /// </summary>
    public bool IsBuddhaAvailable()
    {
        bool ret = false;

        // Same calendar-day test as IsOracleAvailable, plus no virtue may be on the field.
        if (UserData.LastBuddhaTouchTime.CompareTo(DateTime.Now) < 0)
        {

            if (UserData.LastBuddhaTouchTime.Year.CompareTo(DateTime.Now.Year) < 0
                || UserData.LastBuddhaTouchTime.DayOfYear.CompareTo(DateTime.Now.DayOfYear) < 0
            )
            {
                // 徳玉が画面上にあったら動かない.
                if (UserData.NowVirtueQuantityOnField == 0)
                {
                    ret = true;
                }
            }

        }

        return ret;
    }

    public int GetInactiveTimeBonus()
    {
        double inactiveSec = GetInactiveSpan();

        // Scans thresholds from index 5 down and returns the reward paired with the first one
        // exceeded, so indexes 0 through 5 must exist; with ascending thresholds this picks the
        // largest exceeded. Calling GetInactiveSpan also rewrites LastActiveTime with its clamped
        // value. Below every threshold the bonus is 0.
        for (int i = 5; 0 <= i; i--)
        {
            if (inactiveSec > LevelDesignConst.GET_REWARD_INACTIVE_TIMES[i])
            {
                return LevelDesignConst.INACTIVE_TIME_REWARD_MONSTER_QUANTITY[i];
            }
        }

        return 0;
    }
}
