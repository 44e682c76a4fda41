/*
 * Animates the fever button into place and starts fever mode. It also opens the ad-movie offer
 * dialog. All state lives in statics, shared by every instance.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class Button_Fever : Button_PopupCloseAnimation {
    /// <summary>
    /// The value placed in timer on Start.
    /// </summary>
    public static float WAIT_TIME = 1.5f;
	public static bool isFeverNow = false;
    public static bool isFeverJinglePlaying = false;
    public static float timer = 0;
	public const int BONUS_VIRTUE_SPLIT_QUANTITY = 5;
	public static int nowVirtueCreateCount = 0;

    /// <summary>
    /// The static target position of the slide-in. It is shared, so the last enabled instance sets
    /// it for all.
    /// </summary>
    [HideInInspector]
    public static Vector3 destPos = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
        timer = WAIT_TIME;
        isFeverJinglePlaying = false;
        // Unity runs OnEnable before Start, so destPos is usually already set here. This branch
        // only refills it when its x is still zero.
        if(destPos.x == 0)
        {
            var pos = gameObject.transform.localPosition;
            destPos = new Vector3(pos.x, gameObject.transform.localPosition.y, 0);
        }
	}

	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
        var pos = gameObject.transform.localPosition;
        destPos = new Vector3(pos.x, gameObject.transform.localPosition.y, 0);
        // The button jumps to (-532, -224) and then tweens back to its own position over 1.5 s
        // after a 0.1 s delay.
        gameObject.transform.localPosition = new Vector3(-532, -224, 0);
        Debug.Log("destPos:" + destPos.ToString());
        iTween.MoveTo(gameObject, iTween.Hash("position", destPos, "easeType", iTween.EaseType.easeOutQuart, "time", 1.5f, "delay", 0.1f, "loopType", iTween.LoopType.none, "islocal", true));
    }

	public void Fever()
	{
		// A second tap while isFeverNow is true does nothing until something else clears the flag.
		// The first tap activates the input guard and resets the virtue count.
		if(!isFeverNow)
		{
			isFeverNow = true;
            TrainingManager.Instance.inputGuardObject.SetActive(true);
			nowVirtueCreateCount = 0;
			Debug.Log("Fever");
            SoundPlayManager.Instance.PlaySeLotToku();
		}
	}

	public void ShowAdMovieConfirmDialog()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
        System.GC.Collect();
        SoundPlayManager.Instance.PlaySeOpen();
		PopupManager.CreatePopup("DialogPopup");
		string text = string.Empty;

        // Four texts are chosen by two tests: whether today's oracle bonus is still available, and
        // whether the player is in the training phase or not.
        if (TimeManager.Instance.IsOracleAvailable())
        {
            if (UserData.IsTrainingFase)
            {
                text = "なあ＾～相棒、今動画見てくれたら\n俺様がマッチョかき集めてきてやんよ。\n1日1回は占い付きだ！";
            }
            else
            {
                text = "おいおいお～い、冗談キツいぜ相棒よぉ！\nコレ見てHP回復しろ、なっ？\n1日1回は占い付きだからよぉ！";
            }
        }
        else
        {
            if (UserData.IsTrainingFase)
            {
                text = "なあ＾～相棒、動画見てくれたら\n俺様がモンスター集めてきてやんよ。\nどんどんタップで倒してくれよォー？";
            }
            else
            {
                text = "おいおいお～い、冗談キツいぜ相棒よぉ！\nこんな芋みたいな色の肉に負けんなよぉ！\nコレを見てHP回復しろ、なっ？";
            }
        }

		// Default kind, so Button_Dialog.DetectAndExecute does nothing for this dialog.
		DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.Play, DialogPopup.DialogFunctionKind.Default, text, string.Empty, true);
	}

	//Common Buttons
 	public void Close()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		CloseAnimation();
	}

	private void CloseAnimation()
	{
		base.Close(false);
	}
}
