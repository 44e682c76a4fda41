/// <summary>
/// Holds resource path strings for prefabs, in two forms that are not interchangeable. Values
/// starting with Prefabs/ are complete paths, while the PopupPrefabName_ values are bare names
/// handed to PopupManager.CreatePopup, as CommonUtil does with PopupPrefabName_Dialog. Any folder
/// for those bare names has to come from the popup side. CommonPath, UIResourcePathPopup and
/// ParticlePath hold prefix segments, but nothing here joins them, and the particle paths repeat
/// ParticlePath's text inline. Settings and SettingPopup are distinct names, so they resolve to
/// different prefabs.
/// </summary>
public class PrefabConst {

	// リソース共通パス
	public const string CommonPath = "Prefabs/";

	// UI用リソースパス
	public const string UIResourcePathPopup = "Popup/";

    // パーティクル共通プレハブパス
    public const string ParticlePath = "Prefabs/Particle/";


	// Popup Prefab //
	// UI_CharacterSelect
	public const string PopupPrefabName_CharacterSelect = "CharacterSelect";
	// UI_Settings
	public const string PopupPrefabName_Settings = "Settings";
	// UI_Pause
	public const string PopupPrefabName_Pause = "Pause";
	// UI_Gift
	public const string PopupPrefabName_FreeGift = "FreeGift";
	// UI_AdMovieDialog
	public const string PopupPrefabName_AdMovieDialog = "AdMovieDialog";
	// UI_ReviewModeInfo
	public const string PopupPrefabName_ReviewModeInfo = "ReviewModeInfo";


	// トレーニング共通プレハブパス
	// 徳アイテム
	public const string Virtue_Item = "Prefabs/Training/VirtueItem";
	// トレーニング用動物
	public const string TrainingAnimal = "Prefabs/Training/TrainingAnimal";

	//仏ゲットUI
	//詳細画面
	public const string PopupPrefabName_BuddhaDetail = "BuddhaDetail";
	//詳細案内画面（状態）
	public const string PopupPrefabName_BuddhaInformation = "BuddhaInformation";


	//鑑定画面
	public const string PopupPrefabName_Oracle = "OraclePopup";


	//設定画面
	public const string PopupPrefabName_Setting = "SettingPopup";
	//仏ステージ画面
	public const string PopupPrefabName_Status = "StatusPopup"; 


	// オファーウォール共通プレハブ
	// オファーウォール
	public const string PopupPrefabName_OfferWall = "OfferWallPopup";

	//ダイアログ
	public const string PopupPrefabName_Dialog = "DialogPopup";

	//ダミー動画インセンティブポップアップ（Android10本目以降）
	public const string PopupPrefabName_DummyAdMovie = "DummyAdMoviePopup";

	//購入
	public const string PopupPrefabName_Buy = "BuyPopup";


	// トレーニング共通プレハブパス
	// 仏様の力解放用プレハブリソースのパス
	public const string BuddhaPowerUnleash = "Prefabs/Training/BuddhaPowerUnleash";

	// 仏様が息を吹き返す演出プレハブリソースのパス
	public const string BreathLifeEffect = "Prefabs/Training/GetBuddhaEffect/GetBuddhaEffect";

	// コレクション画面共通プレハブパス
	//New用のPrefabパス
	public const string NewIcon = "Prefabs/Collection/New";

	// 筋肉詳細画面
	// ポップアップ
	public const string PopupPrefabName_MuscleDetail = "MuscleDetailPopup";

	// エフェクトPrefab
	//筋肉の徳玉を表示するPrefab
	public const string PrefabName_MuscleParticle = "Prefabs/Particle/MuscleParticle";

	// BattlePrefav
	//キャラクターのアニメーションを含むパス
	public const string PrefabName_PlayerCharacter = "Prefabs/Common/PlayerCharacter";
	// 戦闘エフェクトPrefab
	public const string PrefabName_CombatEffect = "Prefabs/Particle/CombatEffect";
	// 戦闘テキストエフェクトの親のPrefab
	public const string PrefabName_DamageTextEffectParent = "Prefabs/Common/DamageTextEffectParent";

	// 汎用
	// 紙吹雪エフェクト
	public const string PrefabName_Confetti = "Prefabs/Particle/Confetti";

}
