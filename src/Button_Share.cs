/*
 * Shares a screenshot with a message to Twitter, Facebook or LINE. Each Open method logs an
 * analytics event, sets the static shareMessage, deletes any old image and starts a coroutine by
 * name. The coroutine shows the logo, captures the screen, waits for the file, calls
 * SocialConnectorAndroid.Share, removes the logo and then grants the share reward. If a
 * StatusPopup exists, the reward waits until HideBigHideButton runs.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Dortefen.Analytics;

public class Button_Share : MonoBehaviour {
    /// <summary>
    /// Static message text. ApplyMessageTextFromUIName sets it for Twitter and LINE, while
    /// OpenFacebook clears it, so a Facebook share has no message of its own.
    /// </summary>
    public static string shareMessage = string.Empty;
    private string imagePath {
        get {
            // The capture coroutines pass the relative name "image.png" to
            // Application.CaptureScreenshot, which on mobile writes under persistentDataPath, so
            // this path points at the same file.
            return Application.persistentDataPath + "/image.png";
        }
    }

    void Awake() {

    }
    
    void Start () {
	
	}

    void Update () {
	
	}

    public void OpenTwitter() {
        Debug.Log("OpenTwitter");
        SimpleGoogleAnalytics.Instance.TrackEvent("Twitter", CommonUtil.nowUIName, "Share", 0);
        ApplyMessageTextFromUIName(false);
        // The old image is deleted before capture so the File.Exists wait in the coroutine reacts
        // only to the new screenshot.
        File.Delete(imagePath);
        // The coroutine is started by its string name, so renaming WaitSSForTwitter without
        // updating this string stops the share from starting.
        StartCoroutine("WaitSSForTwitter");
    }

    public void OpenFacebook() {
        Debug.Log("OpenFacebook");
        SimpleGoogleAnalytics.Instance.TrackEvent("Facebook", CommonUtil.nowUIName, "Share", 0);
        File.Delete(imagePath);
        shareMessage = string.Empty;
        StartCoroutine("WaitSSForFacebook");
    }

    public void OpenLine(string nowSceneName) {
        Debug.Log("OpenLine");
        SimpleGoogleAnalytics.Instance.TrackEvent("LINE", CommonUtil.nowUIName, "Share", 0);
        ApplyMessageTextFromUIName(true);
        File.Delete(imagePath);
        StartCoroutine("WaitSSForLine");
    }

    IEnumerator WaitSSForTwitter() {
        //ゲーム名の画像を作成
        SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();
        // The logo is shown just before capture so that it appears in the screenshot.
        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1f);

        // Waits 1 second, then checks for the file once a second up to 9 more times, so at most
        // about 10 seconds pass. Share runs after the loop whether or not the file has appeared.
        int breakCount = 10;
        while (!File.Exists(imagePath)) {
            breakCount--;
            if (breakCount <= 0) break;
            yield return new WaitForSeconds(1f);
        }

        SocialConnectorAndroid.Share(shareMessage, "[iOS] share.example/ios\n[Android] share.example/android\n[公式] share.example/site", imagePath);

        //あと片付け
        SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();

        // When a StatusPopup exists, only its big hide button is shown here and the reward is
        // granted later in HideBigHideButton; otherwise the reward is granted at once.
        if (SingletonBehaviour<StatusPopup>.Instance != null)
            SingletonBehaviour<StatusPopup>.Instance.bigHideButtonObj.SetActive(true);
        else SingletonBehaviour<CommonUtil>.Instance.GetShareReward();
    }

    IEnumerator WaitSSForFacebook() {
        //ゲーム名の画像を作成
        SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();
        Application.CaptureScreenshot("image.png");
        // Same capture, wait and share sequence as the Twitter coroutine; the message is empty
        // because OpenFacebook cleared it.
        yield return new WaitForSeconds(1f);

        int breakCount = 10;
        while (!File.Exists(imagePath)) {
            breakCount--;
            if (breakCount <= 0) break;
            yield return new WaitForSeconds(1f);
        }

        SocialConnectorAndroid.Share(shareMessage, "[iOS] share.example/ios\n[Android] share.example/android\n[公式] share.example/site", imagePath);

        //あと片付け
        SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();

        if (SingletonBehaviour<StatusPopup>.Instance != null)
            SingletonBehaviour<StatusPopup>.Instance.bigHideButtonObj.SetActive(true);
        else SingletonBehaviour<CommonUtil>.Instance.GetShareReward();
    }

    IEnumerator WaitSSForLine() {
        //ゲーム名の画像を作成
        SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();
        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1f);

        int breakCount = 10;
        while (!File.Exists(imagePath)) {
            breakCount--;
            if (breakCount <= 0) break;
            yield return new WaitForSeconds(1f);
        }

        // Same sequence as the Twitter coroutine; only the fixed link text passed to Share
        // differs.
        SocialConnectorAndroid.Share(shareMessage, "[iOS] https://share.example/ios\n[Android] https://share.example/android\n[公式] http://share.example/site", imagePath);

        //あと片付け
        SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();

        if (SingletonBehaviour<StatusPopup>.Instance != null)
            SingletonBehaviour<StatusPopup>.Instance.bigHideButtonObj.SetActive(true);
        else SingletonBehaviour<CommonUtil>.Instance.GetShareReward();
    }

    //LINEシェアのみ#大胸筋RPGをなくす
    private void ApplyMessageTextFromUIName(bool isLine) {
        // Builds shareMessage from CommonUtil.nowUIName. Names that match none of the branches
        // leave only the optional hashtag and the newline.
        string hashtagString = "#大胸筋RPG";
        shareMessage = string.Empty;

        // A Story screen is resolved to Training when a TrainingManager exists, and then to Battle
        // when a SculptureManager exists, so Battle wins if both exist. The result is written back
        // into the shared CommonUtil.nowUIName, and later readers see the changed value.
        if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Story])
        {
            if (SingletonBehaviour<TrainingManager>.Instance != null)//トレーニング
                CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.Training];
            if (SingletonBehaviour<SculptureManager>.Instance != null)//闘技場
                CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.Battle];
        }

        if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Training])//トレーニング
            shareMessage = "鍛えてマッスル ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Battle])//闘技場
            shareMessage = "戦ってマッスル ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.RankUp])
            shareMessage = "ボクこんな身体になっちゃった ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Collection])//コレクション
            shareMessage = "肉塊、あつめてマッスル ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.OraclePopup])//身体占い結果
            shareMessage = "今日の運勢、占いマッスル ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Status])//リザルト画面
            shareMessage = "マッスルなう、しマッスル ";
        else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Story])
            shareMessage = "肉がしゃべった！！！ ";

        if (!isLine)
            shareMessage += hashtagString;
        // A newline always ends the message; for example a Battle share on Twitter becomes the
        // battle phrase, the hashtag, then "\n".
        shareMessage += "\n";
        Debug.Log("nowUIName:" + CommonUtil.nowUIName + "shareMessage:" + shareMessage);
    }

    public void HideBigHideButton() {
        // Hides the button the share coroutines showed and grants the deferred share reward. It
        // needs a live StatusPopup instance.
        SingletonBehaviour<StatusPopup>.Instance.bigHideButtonObj.SetActive(false);
        SingletonBehaviour<CommonUtil>.Instance.GetShareReward();
    }

}
