/*
 * Runs the oracle popup: on Start it draws a tarot card, builds a random advice sentence, rolls a
 * rarity, then drops the card into place with an iTween move. GetRandomTarotFromIncidence sets the
 * private isRare flag. OracleDataInit uses that flag for the base sprite, and FinishMove, called
 * by iTween when the move ends, uses it to pick the rare or normal effect. The last tarot ID is
 * kept in UserData and saved so the next draw differs. The static lastFortuneName records the
 * fortune chosen by the weighted draw.
 */
using UnityEngine;
using UnityEngine.UI;

public class OracleController : SingletonBehaviour<OracleController>
{
    private const string ORACLE_STATUE_PATH = "Sprite/Oracle/OracleImage/Oracle";
    private const string ORACLE_TEXT_IMAGE_PATH = "Sprite/Oracle/OracleText/OracleText_0";

	[SerializeField]
	private Text todaysAdviceText;
	[SerializeField]
	private Image todaysMuscleImage;
    [SerializeField]
    public GameObject closeButton;
    [SerializeField]
    private Sprite[] todayMuscleSprites;
	[SerializeField]
	private GameObject dialogParent;
	[SerializeField]
	private GameObject tarotParent;
	private bool isRare = false;
	[SerializeField]
	private GameObject rareEffectObject;
	[SerializeField]
	private GameObject normalEffectObject;
	[SerializeField]
	private Image baseImage;
	[SerializeField]
	private Sprite[] baseSprites;
    //お告げ画面に遷移した筋肉を識別するために使用
    public static string lastFortuneName = "";



	void Awake()
    {
    }



    void Start ()
    {
		OracleDataInit ();
		InitMove ();
    }

    void Update ()
    {
        CommonUtil.CheckEscapeKey(closeButton);
    }

	// OnGUI is called for rendering and handling GUI events.
	void OnGUI ()
	{
		// In debug visible mode a button redraws the oracle. The running tween is stopped before
		// InitMove, so two moves never run on the card at once.
		if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
		{
			if (GUI.Button (new Rect (10, 10, 200, 80), "<size=24>引き直す</size>"))
			{
				OracleDataInit ();
				iTween.Stop (tarotParent);
				InitMove ();
			}

		}
	}

	private void OracleDataInit() {
		// Effects and rarity are reset before each draw, because FinishMove only turns one effect
		// on and never off.
		isRare = false;
		rareEffectObject.SetActive (false);
		normalEffectObject.SetActive (false);

		int fortuneId = GetRandomFortuneNameIdFromIncidence();
		CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.OraclePopup];

		// Must run before the base sprite choice, because isRare is only set inside this call.
		GetRandomTarotFromIncidence ();
		if (isRare) {
			baseImage.sprite = baseSprites [1];
		} else {
			baseImage.sprite = baseSprites [0];
		}
	}

	//始まり
	private void InitMove() {
		// The card starts at y = 1046 and moves to y = 198 in local space over one second, after a
		// 0.1 second delay. oncomplete names FinishMove as a string, so renaming that method
		// breaks the effect.
		tarotParent.transform.localPosition = new Vector3 (0f, 1046f, 0f);
		Vector3 targetPosition = new Vector3 (0f, 198f, 0f);
		iTween.MoveTo (tarotParent, iTween.Hash ("position", targetPosition, "easeType", iTween.EaseType.easeInOutQuad,  "delay", 0.1f,
			"time", 1f, "loopType", iTween.LoopType.none,  "islocal", true, "oncomplete", "FinishMove", "oncompletetarget", this.gameObject));
	}
	//終わり
	private void FinishMove() {
		if (isRare) {
			rareEffectObject.SetActive (true);
		} else {
			normalEffectObject.SetActive (true);
		}
	}

    /// <summary>
    /// FortuneNameの出現率を考慮して、配列fortuneNameから1つ選ぶメソッド
    /// </summary>
    /// <returns>配列「fortuneName」の要素番号。選ばれなかった場合は0。</returns>
    public int GetRandomFortuneNameIdFromIncidence()
    {
        // Weighted pick: each entry owns an open interval as wide as its weight. With weights 1
        // and 3 the total is 4; a draw of 2.5 misses (0, 1), falls in (1, 4), and returns 1.
        // fortuneIncidence is indexed up to the length of fortuneName, so it needs at least that
        // many entries.
        float totalIncidence = 0f;
        for (int i = 0; i < OracleData.fortuneName.Length; i++)
        {
            totalIncidence += OracleData.fortuneIncidence[i];
        }

        float randomValue = Random.Range(0f, totalIncidence);
        float lowerBound = 0f;
        for (int i = 0; i < OracleData.fortuneName.Length; i++)
        {
            // Bounds are strict, so a draw landing exactly on a boundary such as 0 matches no
            // interval. The method then returns 0 and leaves lastFortuneName unchanged.
            if (randomValue > lowerBound && randomValue < lowerBound + OracleData.fortuneIncidence[i])
            {
                lastFortuneName = OracleData.fortuneName[i];
                return i;
            }
            lowerBound += OracleData.fortuneIncidence[i];
        }
        return 0;
    }

    /// <summary>
    /// 詳細運勢の出現率を考慮して、配列detailFotuneNameから1つ選ぶメソッド
    /// </summary>
    /// <returns>配列「detailFotuneName」の要素番号。選ばれなかった場合は0。</returns>
    public int GetRandomDetailFortuneIdFromIncidence(int fortuneId)
    {
        // Same weighted pick, using row fortuneId of the two-dimensional detailFortuneIncidence
        // table as weights; fortuneId must be a valid row.
        float totalIncidence = 0f;
        for (int i = 0; i < OracleData.detailFotuneName.Length; i++)
        {
            totalIncidence += OracleData.detailFortuneIncidence[fortuneId, i];
        }

        float randomValue = Random.Range(0f, totalIncidence);
        float lowerBound = 0f;
        for (int i = 0; i < OracleData.detailFotuneName.Length; i++)
        {
            if (randomValue > lowerBound && randomValue < lowerBound + OracleData.detailFortuneIncidence[fortuneId, i])
            {
                return i;
            }
            lowerBound += OracleData.detailFortuneIncidence[fortuneId, i];
        }
        return 0;
    }

	public void GetRandomTarotFromIncidence() {
			int tarotId;
			// Integer Random.Range excludes its upper bound, giving 0 to 6. The loop redraws until
			// the result differs from the previous tarot, so the same card never comes up twice in
			// a row.
			do{
				tarotId = Random.Range (0, 7);
			} while(tarotId == UserData.LastTarotId);

			UserData.LastTarotId = tarotId;
			BuddhaData data = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(UserData.LastTarotId);

			//タロットのアドバイスだけ生成
			string advice = GetRandomAdvice ();

			//座右の銘を表示
			todaysAdviceText.text = CommonUtil.ParseLinebreak (advice);
			//今日の選ばれた範囲の「レア度」選出
			int materialID = Random.Range (1, 14);
			// materialID is drawn from 1 to 13. Values 1 to 10 give the normal material (10 in
			// 13); 11 to 13 give the rare one (3 in 13) and set isRare.
			if (materialID <= 10) {
				materialID = 0;
			} else {
				materialID = 1;
				isRare = true;
			}

			// The sprite is looked up by name among todayMuscleSprites, so a name with no match
			// leaves the image with a null sprite.
			todaysMuscleImage.sprite = GetTodaysBuddhaSpriteFromImageName ("Tarot"+data.imageName + DetailViewManager.materialName [materialID]);
			todaysMuscleImage.SetNativeSize ();

			SingletonBehaviour<SaveDataManager>.Instance.SaveLastOracleBuddhaId(UserData.LastTarotId);
	}

	/// <summary>
	/// Reads UserData.LastTarotId, so it must run after that ID is updated for the current draw.
	/// Each advice part is one random entry from its array, and integer Random.Range keeps the
	/// index below the length.
	/// </summary>
	private string GetRandomAdvice() {
		string fullAdvice = "";
		BuddhaData data = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(UserData.LastTarotId);
		fullAdvice += "<color=#f10000ff>" + OracleData.muscleName [UserData.LastTarotId] + "</color>";
		fullAdvice += "のタロットが囁く…\n「きこえますか…今あなたの筋肉に…\n直接、呼びかけています…」\n";
		fullAdvice += "「";
		fullAdvice += OracleData.adviceA [UnityEngine.Random.Range (0, OracleData.adviceA.Length)];
		fullAdvice += "、";
		fullAdvice += OracleData.adviceB [UnityEngine.Random.Range (0, OracleData.adviceB.Length)];
		fullAdvice += "\n";
		fullAdvice += OracleData.adviceC [UnityEngine.Random.Range (0, OracleData.adviceC.Length)];
		fullAdvice += "を披露すれば\n";
		fullAdvice += OracleData.adviceD [UnityEngine.Random.Range (0, OracleData.adviceD.Length)];
		fullAdvice += "が上昇しそうです…たぶん」";
		return fullAdvice;
	}


	//名前に一致するスプライトを返す
	private Sprite GetTodaysBuddhaSpriteFromImageName(string srcString) {
		// Linear search by exact name; returns the first match, or null.
		foreach(Sprite sprite in todayMuscleSprites) {
			if(srcString == sprite.name) {
				return sprite;
			}
		}
		return null;
	}
}
