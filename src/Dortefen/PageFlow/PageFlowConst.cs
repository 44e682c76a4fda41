namespace Dortefen.PageFlow
{
	public class PageFlowConst
	{
		/// <summary>Resourcesフォルダ配下のpath名: Canvas-UI など</summary>
		public const string UIResourcePath = "";
		/// <summary>Resourcesフォルダ配下のpath名: Canvas-UI/Screen/ など</summary>
		public const string UIResourcePathScreen = "Screen/";
		/// <summary>Resourcesフォルダ配下のpath名: Canvas-UI/Screen/UI/ など</summary>
		public const string UIResourcePathScreenUI = "Screen/UI/";
		/// <summary>Resourcesフォルダ配下のpath名: Canvas-UI/Screen/Main/ など</summary>
		public const string UIResourcePathScreenMain = "Screen/Main/";
		/// <summary>Resourcesフォルダ配下のpath名: Canvas-UI/Screen/BG/ など</summary>
		public const string UIResourcePathScreenBG = "Screen/BG/";


		/// <summary>Resourcesフォルダ配下のpath名 + ファイル名にキーワードを追加する: UI_xxxx など</summary>
		public const string UIPrefabNamePrefixScreenUI = "UI_";
		/// <summary>Resourcesフォルダ配下のpath名 + ファイル名にキーワードを追加する: Main_xxxx など</summary>
		public const string UIPrefabNamePrefixScreeMain = "Main_";
		/// <summary>Resourcesフォルダ配下のpath名 + ファイル名にキーワードを追加する: BG_xxxx など</summary>
		public const string UIPrefabNamePrefixScreenBG = "BG_";


		/// <summary>
		/// ページ遷移パターン
		/// </summary>
		public enum PageFlowPattern
		{
			/// <summary>通常遷移</summary>
			Normal,
			/// <summary>遷移先画面で遷移元画面の情報を引き継ぐ</summary>
			ScreenDontDestroy,
			/// <summary>遷移先画面で1つ前に遷移した画面の情報を引き継ぐ</summary>
			BackScreenDontDestroy,
		}

		/// <summary>フェードパターン</summary>
		public enum PageFlowFadePattern
		{
			/// <summary>フェードを消す</summary>
			None,
			/// <summary>メニューよりも前にフェードをかける</summary>
			MenuFade,
			/// <summary>フェードの上にメニューをかける</summary>
			AllFade,
		}
	}

	/// <summary>
	/// サウンド定数
	/// </summary>
	public class SoundConst
	{
		/// <summary>ButtonのSE Enum Value</summary>
		public enum ButtonPressSE : int
		{
			None,
			Decide,
			Cancel,
			Open,
			Close,
		}

		/// <summary>ボタンの効果音</summary>
		public static int[] buttonPressSEValue =
		{
			(int)ButtonPressSE.None, //なし
			(int)ButtonPressSE.Decide, //決定
			(int)ButtonPressSE.Cancel, // キャンセル
			(int)ButtonPressSE.Open, // 開く
			(int)ButtonPressSE.Close, // 閉じる
		};
	}
}
