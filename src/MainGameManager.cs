using UnityEngine;


/// メインゲームの共通フロー処理
public class MainGameManager : MonoBehaviour {

    private static MainGameManager instance;
    /// シーン追加の際に追加が必要
    public enum GameState
    {
		Init, // 初期化    
		Start, // ゲーム開始
		NewGameStart, // 新規ゲーム開始

		Logo, // ロゴシーン
		Opening, // オープニング
		CommonStory, // コモンストーリー
		Training, // トレーニング
		TrainingTutorial, // トレーニングチュートリアル
		StoryAfterTraining, // 修行終了後のストーリー
		Sculpture, // 仏造
		SculptureTutorial, // 仏造チュートリアル
		BuddhaStory, // 立ち絵ストーリー
		StoryAfterRankUp, // ランク昇格後
		RankUp, // ランクアップ
		DetailView, // 拡大
		Memory, // 記憶
		SelectedEnding, // エンディング
		TrueEnding, // ハッピーエンド
		// ゲーム終了

        End
    }

    public static MainGameManager Instance {
		get {
			if ( instance == null ) {
				instance = (MainGameManager)GameObject.FindObjectOfType ( typeof( MainGameManager ) );
			}
			return instance;
		}
	}
	/// 現在のゲーム内フロー
	public static GameState NowGameState { get; set; }

    void Start ()
	{
		NowGameState = GameState.Init;
	}

	/// GameInitManagerで初回の画面が表示された後に
	/// ゲームのスタートフラグを立てる
    public void GameStart ()
	{
		Debug.Log(string.Empty);
		NowGameState = GameState.Start;
	}

    void Update ()
	{}

}
