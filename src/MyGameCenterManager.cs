/*
 * Bridges game events to the achievement, leaderboard and game center services through their
 * singletons. It keeps a counter score in PlayerPrefs under one key, shared by OnAddScore,
 * SaveScore and LoadScore, and OnSubmitScore sends that stored value to the leaderboard.
 */
using UnityEngine;

public class MyGameCenterManager : SingletonBehaviour<MyGameCenterManager>
{

    private const string SCORE_SAVE_KEY = "score_data";

    void Start() { }

    public void OnAchieveReleaseToGameCenter()
    {
        // Each newly released achievement is cast to AchievementData only for the log line, then
        // passed to Add as the original object.
        foreach (var data in AchievementManager.Instance.GetNewReleaseAchievementList())
        {
            AchievementManager.AchievementData achieveData = (AchievementManager.AchievementData)data;
            Debug.Log("<color=#00ffffff>" + "AchieveRelease:no=[" + achieveData.no + "], title=[" + achieveData.title + "]" + "</color>");
            AchievementManager.Instance.Add(data);
        }
    }

    public void OnAchieveReset()
    {
        Debug.Log("AchievementReset!");

        AchievementManager.Instance.ResetAchievements();

        // The reload follows the reset, so later reads use data loaded after the reset.
        AchievementManager.Instance.LoadAchievementsData();     //データ再読み込み
    }

    public void OnAddScore()
    {
        // A missing key reads as 0, so the first call stores 1.
        int score = PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);

        score += 1;    //スコア加算

        SaveScore(score);

        Debug.Log("AddScore:scoreNow=[" + score + "]");
    }

    public void OnSubmitScore()
    {
        int score = PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);

        Debug.Log("SubmitScore:score=[" + score + "]");

        LeaderboardManager.Instance.SubmitScore(score);
    }

    public void SubmitTotalVirtue(){
        Debug.Log("SubmitScore:score=[" + UserData.TotalVirtueQuantity + "]");

        // The total is floored to an int for submission, so 12.9 is sent as 12.
        LeaderboardManager.Instance.SubmitScore(Mathf.FloorToInt(UserData.TotalVirtueQuantity));
    }

    public void ShowLeaderboard()
    {
        Debug.Log("ShowLeaderboard");

        LeaderboardManager.Instance.ShowLeaderboard();
    }

    public void SaveScore(int score)
    {
        PlayerPrefs.SetInt(SCORE_SAVE_KEY, score);
    }

    public int LoadScore()
    {
        return PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);
    }

    public void Init()
    {
        // Game center setup is skipped entirely when the device reports no network, and nothing
        // here retries it.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Casual.GameCenter.GameCenterServiceManager.Instance.Init();
        }
    }

}
