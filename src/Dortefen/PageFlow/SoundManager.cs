using UnityEngine;

namespace Dortefen.PageFlow
{
	public class SoundManager : MonoBehaviour
	{
		// BGM
		public AudioClip[] BGM;
		// SE
		public AudioClip[] SE;

		private AudioSource trackBGM;					// BGM用のオーディオ
		private AudioSource[] trackSE = new AudioSource[16];	// SE用のオーディオ
		private float volumeBGM = 1.0f;			// BGM音量
		private float volumeSE = 1.0f;			// SE用音量
		private bool isMute = false;        // ミュート用フラグ
		private const float BGMFadeOutTime = 2.0f; //BGMのフェードアウトの時間
		private static SoundManager instance = null;
		public static SoundManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				}
				return instance;
			}
		}

		/// <summary>
		/// ゲームが重複しないように終了させる
		/// </summary>
		public void OnApplicationQuit()
		{
			if (instance != null)
			{
				Destroy(instance);
			}

			instance = null;
		}

		void Awake()
		{
			Init();
		}
		public void Init()
		{
			//BGM用のトラックを作成
			trackBGM = gameObject.AddComponent<AudioSource>();
			trackBGM.loop = true;

			//SE用のトラックを作成
			for (int i = 0; i < trackSE.Length; i++)
			{
				trackSE[i] = gameObject.AddComponent<AudioSource>();
			}

			//音量の設定を反映させる
			ChangeVolume();
		}

		//volumeBGMやvolumeSEの値が変更された時に、trackに反映させるための関数
		public void ChangeVolume()
		{
			//ミュートを反映
			trackBGM.mute = isMute;
			foreach (AudioSource a in trackSE)
			{
				a.mute = isMute;
			}

			//現在のトラックに設定されている音量の値を上書き
			trackBGM.volume = volumeBGM;
			foreach (AudioSource a in trackSE)
			{
				a.volume = volumeSE;
			}
		}

		/// <summary>
		/// BGMを切り替えながら流す(index版)
		/// </summary>
		/// <remarks>
		/// 切り替えたい楽曲が流れている場合は処理を行わない
		/// 今流れている楽曲がバラバラな場合はフェードアウトを行う。
		/// </remarks>
		/// <param name="index">インスペクタ上のListのindex</param>
		public void PlayBGM(int index)
		{
			if (index < 0 || BGM.Length <= index)
			{
				//len0はここに引っかかる
				return;
			}

			//連続で同じ曲をPlayされても何もしない
			if (trackBGM.clip == BGM[index])
			{
				return;
			}


			//BGMが流れている場合はフェードアウトさせる
			if (IsPlayingBGM())
			{
				iTween.ValueTo(this.gameObject, iTween.Hash("from", trackBGM.volume, "to", 0.0f, "time", BGMFadeOutTime, "onupdate", "BGMFadeUpdateHandler", "oncomplete", "BGMFadeCompleteHandler", "oncompleteparams", index, "oncompletetarget", this.gameObject));
			}
			else
			{
				BGMFadeCompleteHandler(index);
			}
		}

		/// <summary>
		/// BGMのフェードアウトiTweenの中身
		/// </summary>
		/// <param name="val">フェード音量</param>
		public void BGMFadeUpdateHandler(float val)
		{
			trackBGM.volume = val;
		}

		/// <summary>
		/// BGMのフェードアウト後のPlay処理
		/// </summary>
		/// <param name="index">BGMのindex値</param>
		public void BGMFadeCompleteHandler(int index)
		{
			trackBGM.Stop();
			trackBGM.volume = this.volumeBGM;
			trackBGM.clip = BGM[index];
			trackBGM.Play();
		}

		/// <summary>
		/// BGMの文字列からindexに変換する処理
		/// </summary>
		/// <param name="bgmId">bgmの文字列ID</param>
		/// <returns>bgmのindex値</returns>
		public int ConvertStringBgmIdToInt(string bgmId)
		{
			var id = -1;
			for (var i = 0; i < BGM.Length; i++)
			{
				var bgm = BGM[i];
				if (bgm == null)
				{
					continue;
				}
				if (bgmId == bgm.name)
				{
					id = i;
					break;
				}
			}
			return id;
		}

		/// <summary>
		/// SEの文字列からindexに変換する処理
		/// </summary>
		/// <param name="seId">seの文字列ID</param>
		/// <returns>seのindex値</returns>
		public int ConvertStringSEIdToInt(string seId)
		{
			var id = -1;
			for (var i = 0; i < SE.Length; i++)
			{
				var se = SE[i];
				if (se == null)
				{
					continue;
				}
				if (seId == se.name)
				{
					id = i;
					break;
				}
			}
			return id;
		}


		/// <summary>
		/// BGMを流す(文字列ID版)
		/// </summary>
		/// <remarks>
		/// 切り替えたい楽曲が流れている場合は処理を行わない
		/// 今流れている楽曲がバラバラな場合はフェードアウトを行う
		/// 内部処理を見れば文字列IDからindexに変換をして
		/// index版の処理を行う
		/// </remarks>
		/// <param name="bgmId">インスペクタ上で設定したBGMの文字列ID</param>
		public void PlayBGM(string bgmId)
		{
			var id = -1;
			for (var i = 0; i < BGM.Length; i++)
			{
				var bgm = BGM[i];
				if (bgm == null)
				{
					continue;
				}
				if (bgmId == bgm.name)
				{
					id = i;
					break;
				}
			}

			if (id == -1)
			{
				Debug.LogError("PlayBGM:" + bgmId);
			}
			PlayBGM(id);
		}

		/// <summary>
		/// SEを流す
		/// </summary>
		/// <remarks>
		/// こちらは空いているトラックが無い場合重複して鳴らすので
		/// 呼出し過ぎると歪むので注意
		/// </remarks>
		/// <param name="index">設定されている効果音のリストのindex</param>
		public void PlaySE(int index)
		{
			if (index < 0 || SE.Length <= index)
			{
				return;
			}
			//空いているトラックで音を流す
			foreach (AudioSource a in trackSE)
			{
				if (a == null)
				{
					continue;
				}
				if (!a.isPlaying)
				{
					a.clip = SE[index];
					a.Play();
					break;
				}
			}
		}

		/// <summary>
		/// SEを流す
		/// （文字列ID版）
		/// </summary>
		/// <remarks>
		/// こちらは空いているトラックが無い場合重複して鳴らすので
		/// 呼出し過ぎると歪むので注意
		/// 内部処理を見れば文字列IDからindexに変換をして
		/// index版の処理を行う
		/// </remarks>
		/// <param name="seId">インスペクタ上で設定したSEの文字列ID</param>
		public void PlaySE(string seId)
		{
			var id = -1;
			for (var i = 0; i < SE.Length; i++)
			{
				var se = SE[i];
				if (se == null)
				{
					continue;
				}
				if (seId == se.name)
				{
					id = i;
					break;
				}
			}
			PlaySE(id);
		}

		/// <summary>
		/// BGMを停止させる
		/// </summary>
		public void StopBGM()
		{
			trackBGM.Stop();
			trackBGM.clip = null;
		}

		/// <summary>
		/// SEを停止させる
		/// </summary>
		/// <remarks>
		/// trackSEのトラックにある音楽を止める、clipをnullにする
		/// </remarks>
		public void StopSE()
		{
			foreach (AudioSource a in trackSE)
			{
				a.Stop();
				a.clip = null;
			}
		}

		/// <summary>
		/// 指定したindex値のSEを停止させる
		/// </summary>
		/// <param name="index">index値</param>
		public void StopSE(int index)
		{
			if (index < 0 || SE.Length <= index)
			{
				return;
			}

			//trackSEから同じSEを再生している箇所を探す
			foreach (AudioSource a in trackSE)
			{
				if (a == null)
				{
					continue;
				}
				if (a.clip == SE[index] && a.isPlaying)
				{
					a.Stop();
					a.clip = null;
					break;
				}
			}
		}

		/// <summary>
		/// 指定した文字列ID値のSEを停止させる
		/// </summary>
		/// <param name="seId">文字列ID値</param>
		public void StopSE(string seId)
		{
			var id = -1;
			for (var i = 0; i < SE.Length; i++)
			{
				var se = SE[i];
				if (se == null)
				{
					continue;
				}
				if (seId == se.name)
				{
					id = i;
					break;
				}
			}
			StopSE(id);
		}

		/// <summary>
		/// 音量設定
		/// </summary>
		/// <remarks>
		/// volumeとそのトラックの音量を比較して
		/// 違う場合はその値音量を変更する
		/// </remarks>
		/// <param name="volume">画面表示で設定された0.0-1.0の音量</param>
		public void SetVolume(float volume)
		{
			if (this.volumeBGM != volume || this.volumeSE != volume)
			{
				//音量が違ったら、
				trackBGM.volume = volume;
				foreach (AudioSource a in trackSE)
				{
					a.volume = volume;
				}
				this.volumeBGM = volume;
				this.volumeSE = volume;
			}
		}

		/// <summary>
		/// BGMの音量設定
		/// </summary>
		/// <remarks>
		/// volumeとそのトラックの音量を比較して
		/// 違う場合はその値音量を変更する
		/// </remarks>
		/// <param name="volume">画面表示で設定された0.0-1.0の音量</param>
		public void SetVolumeBGM(float volume)
		{
			if (volumeBGM != volume)
			{
				this.volumeBGM = volume;
				trackBGM.volume = volume;
			}
		}

		/// <summary>
		/// SEの音量設定
		/// </summary>
		/// <remarks>
		/// volumeとそのトラックの音量を比較して
		/// 違う場合はその値音量を変更する
		/// </remarks>
		/// <param name="volume">画面表示で設定された0.0-1.0の音量</param>
		public void SetVolumeSE(float volume)
		{
			if (volumeSE != volume)
			{
				this.volumeSE = volume;

				//音量が違ったら、
				foreach (AudioSource a in trackSE)
				{
					a.volume = volume;
				}
			}
		}

		/// <summary>
		/// ミュート設定
		/// </summary>
		/// <remarks>
		/// SE,BGM両方にmute値を設定し効果音と音楽の再生を停止する
		/// </remarks>
		/// <param name="isMute">ミュートするかどうか</param>
		public void SetMute(bool isMute)
		{
			if (this.isMute != isMute)
			{
				trackBGM.mute = isMute;

				foreach (AudioSource a in trackSE)
				{
					a.mute = isMute;
				}
				this.isMute = isMute;
			}
		}

		/// <summary>
		/// 現在流れているBGMの値を返す
		/// </summary>
		/// <remarks>
		/// インスペクタで登録しているListを検索してtrackBGMの曲のIDと
		/// 登録している曲のIDを比較してその値を返す
		/// </remarks>
		/// <returns>現在登録されている曲</returns>
		public int GetPlayingBGMID()
		{
			for (var i = 0; i < BGM.Length; i++)
			{
				if (trackBGM.clip == BGM[i])
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// BGMが流れている
		/// </summary>
		/// <returns>フラグ</returns>
		public bool IsPlayingBGM()
		{
			return trackBGM.isPlaying;
		}

		/// <summary>
		/// 現在流れているBGMの値と一致するかどうか
		/// </summary>
		/// <remarks>
		/// インスペクタで登録しているListを検索してtrackBGMの曲と
		/// ""登録している曲""を比較してtrueかfalseを返す
		/// </remarks>
		/// <returns>フラグ</returns>
		public bool IsPlayingBGM(int index)
		{
			if (trackBGM.clip == BGM[index])
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 指定したSE用トラックが再生中かどうか
		/// </summary>
		/// <param name="track">SE用のトラック番号</param>
		/// <returns>再生中かどうか</returns>
		public bool IsPlayingSE(int track)
		{
			return trackSE[track].isPlaying;
		}

		/// <summary>
		/// 現在BGMを取得して一旦止める
		/// </summary>
		/// <remarks>
		/// BGMと関わりのないトラックが、このtrackBGM
		/// のトラックを使い回し音楽を止めてしまうので注意
		/// </remarks>
		public void PauseBGM()
		{
			trackBGM.Pause();
		}

		/// <summary>
		/// SEを取得して一時停止させる
		/// </summary>
		/// <remarks>
		/// trackSEが違うtrackの場合はPauseされないので注意
		/// </remarks>
		/// <param name="track">SE用のトラックを選択する</param>
		public void PauseSE(int track)
		{
			trackSE[track].Pause();
		}

		/// <summary>
		/// 止めていたBGMを再生する
		/// </summary>
		/// <remarks>
		/// 別のBGMが流れてしまう場合があるので注意
		/// </remarks>
		public void RestartBGM()
		{
			trackBGM.Play();
		}

		/// <summary>
		/// ポーズ中のSE(指定したtrack)を再生させる
		/// </summary>
		/// <remarks>
		/// 別のSEが流れてしまう場合があるので注意
		/// </remarks>
		/// <param name="track">SEの流しているtrackのみ(BGMtrack番号指定だと再生が失敗します)</param>
		public void RestartSE(int track)
		{
			trackSE[track].Play();
		}

		/// <summary>
		/// Preload段階での使用を想定
		/// BGMのロード
		/// </summary>
		/// <remarks>
		/// BGM配列を上書きする
		/// </remarks>
		/// <param name="track">BGMlistの中で上書きするindex値</param>
		/// <param name="path">読み込むmp3のパス</param>
		public void LoadBGM(int track, string path)
		{
			BGM[track] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		}

		/// <summary>
		/// Preload段階での使用を想定
		/// SEのロード
		/// </summary>
		/// <remarks>
		/// SE配列を上書きする
		/// </remarks>
		/// <param name="track">SElistの中で上書きするindex値</param>
		/// <param name="path">読み込むmp3のパス</param>
		public void LoadSE(int track, string path)
		{
			SE[track] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		}
	}
}
