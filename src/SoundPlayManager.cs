/*
 * Maps game events to named clips on the SoundManager singleton, so callers name an event instead
 * of a file. The two volume setters read mute flags from CommonDataStorage and apply either 0 or
 * the full default volume. BGM methods are coroutines that wait briefly before PlayBGM. Calling
 * them without StartCoroutine runs nothing, because an iterator body only executes when it is
 * iterated. A few effects pick a clip at random, and the fever and story methods also stop other
 * sounds and set a shared fever flag.
 */
using UnityEngine;
using System.Collections;
using Dortefen;
using Dortefen.PageFlow;

public class SoundPlayManager : SingletonBehaviour<SoundPlayManager>
{
		#region CONST
		/// <summary>
		/// Full volume used whenever the matching mute flag is off; muting always sets 0 rather
		/// than scaling this value.
		/// </summary>
		private const float DefaultBgmVolume = 1f;
		private const float DefaultSeVolume = 1f;
		#endregion
		#region Public
		/// <summary>
		/// The mute flag is read at call time, so this must be called again after the flag changes
		/// for the new state to be heard.
		/// </summary>
		public void SetBgmVolume()
		{
			if (SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute)
			{
				SoundManager.Instance.SetVolumeBGM(0f);
			}
			else
			{
				SoundManager.Instance.SetVolumeBGM(DefaultBgmVolume);
			}
		}

		public void SetSeVolume()
		{
			if (SingletonBehaviour<CommonDataStorage>.Instance.isSeMute)
			{
				SoundManager.Instance.SetVolumeSE(0f);
			}
			else
			{
				SoundManager.Instance.SetVolumeSE(DefaultSeVolume);
			}
		}

		public void PlayCommonButton()
		{
			SoundManager.Instance.PlaySE("se_enter");
		}
		
		public void PlayPopupClose()
		{
			SoundManager.Instance.PlaySE("se_cancel");
		}
		
		/// <summary>
		/// Must be started with StartCoroutine; the BGM begins after waitTime seconds, 0.3 by
		/// default.
		/// </summary>
		public IEnumerator PlayMainthemeTokuBGM (float waitTime = 0.3f)
		{
			yield return new WaitForSeconds (waitTime);
			SoundManager.Instance.PlayBGM("bgm_traning");
		}
		
		public IEnumerator PlayMainthemeHoriBGM (float waitTime = 0.3f)
		{
			yield return new WaitForSeconds (waitTime);
			SoundManager.Instance.PlayBGM("bgm_battle");
		}
		
		public IEnumerator PlayMainthemeStoryBGM()
		{
			// 強制的にフィーバー音を止める。ストーリー分岐のときにフィーバーのサウンドが止まらないので、、
			SoundManager.Instance.StopSE("jgl_fever");
			// Both stops run before the delay, so the jingles are silenced at once while the story
			// BGM starts 0.3 s later.
			SoundManager.Instance.StopSE ("jg_soukai");
			
			yield return new WaitForSeconds (0.3f);
			SoundManager.Instance.PlayBGM("bgm_talk1");
		}
		
		//文字でBGMを流す 文字はファイル名
		public IEnumerator PlayBGMWithName(string bgmName)
		{
			Debug.Log("PlayBGMWithName:"+bgmName);
			// The delay is fixed here, unlike the two theme methods whose wait is a parameter.
			yield return new WaitForSeconds (0.3f);
			SoundManager.Instance.PlayBGM(bgmName);
		}
		
		public void PlaySeCancel()
		{
			SoundManager.Instance.PlaySE("se_cancel");
		}
		
		public void PlaySeClear()
		{
			SoundManager.Instance.PlaySE("se_clear");
		}
		
		public void PlaySeDecide()
		{
			SoundManager.Instance.PlaySE("se_enter");
		}
		
		public void PlaySeMoji()
		{
			SoundManager.Instance.PlaySE("se_click");
		}
		
		public void PlaySeSelect()
		{
			SoundManager.Instance.PlaySE("se_select");
		}
		
		public void PlaySeShake()
		{
			SoundManager.Instance.PlaySE("se_attack2");
		}
		
		public void PlaySeTokuCatchJika()
		{
			SoundManager.Instance.PlaySE("se_toku_catch_jika");
		}
		
		public void PlaySeTokuCatchYuka()
		{
			SoundManager.Instance.PlaySE("se_toku_catch_yuka");
		}
		
		public void PlaySeTokuTouch()
		{
			SoundManager.Instance.PlaySE("se_toku_touch");
		}
		
		
		public void PlayJgSoukai()
		{
			SoundManager.Instance.PlaySE("jg_soukai");
		}
		
		public void PlaySeClose ()
		{
			SoundManager.Instance.PlaySE("se_cancel");
		}
		
		public void PlaySeOpen ()
		{
			SoundManager.Instance.PlaySE("se_enter");
		}

		public void PlaySeSlash ()
		{
			// Random.Range with int arguments excludes the maximum, so randNum is 1 to 99. That
			// gives 49 even values for se_slash1 and 50 odd values for se_slash2.
			int randNum = UnityEngine.Random.Range(1, 100);
			if(randNum%2 == 0) {
				SoundManager.Instance.PlaySE("se_slash1");
			} else {
				SoundManager.Instance.PlaySE("se_slash2");
			}
		}
		
		public void PlaySeLotToku ()
		{
			// Raised before the BGM stops; this class never clears it, so resetting it is left to
			// code elsewhere.
			Button_Fever.isFeverJinglePlaying = true;
			// フィーバー時はBGMを止める
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlaySE("jgl_fever");
		}
		
		public void PlayJgGet ()
		{
			SoundManager.Instance.PlaySE("jg_get");
		}
		
		public void PlaySeEye ()
		{
			SoundManager.Instance.PlaySE("se_eye");
		}
		
		public void PlaySeIttouNyuukon ()
		{
			SoundManager.Instance.PlaySE("se_ittounyuukon");
		}
		
		public void PlaySeKaihouWord ()
		{
			// Always plays the first numbered variant; there is no random choice here.
			SoundManager.Instance.PlaySE("se_kaihou_word_1");
		}
		
		public void PlaySeKaihou ()
		{
			SoundManager.Instance.PlaySE("se_kaihou");
		}
		
		public void PlaySeNyukon ()
		{
			SoundManager.Instance.PlaySE("se_nyukon");
		}
		
		public void PlaySeWord ()
		{
			SoundManager.Instance.PlaySE("se_word");
		}
		
		public void PlaySeKaifuku ()
		{
			SoundManager.Instance.PlaySE("se_kaifuku");
		}
		
		public void PlaySeKaihouHikari ()
		{
			SoundManager.Instance.PlaySE("se_kaihou_hikari");
		}


		public void PlaySePut ()
		{
			SoundManager.Instance.PlaySE ("se_put");
		}

		public void PlaySeAttack ()
		{
			// Same 1 to 99 split as PlaySeSlash: 49 chances for se_attack1 and 50 for se_attack2.
			int randNum = UnityEngine.Random.Range(1, 100);
			if(randNum%2 == 0) {
				SoundManager.Instance.PlaySE("se_attack1");
			} else {
				SoundManager.Instance.PlaySE("se_attack2");
			}
		}
		
		public void PlayJgMpMax ()
		{
			SoundManager.Instance.PlaySE("jgl_mpmax");
		}
		
		public void PlayJgWin ()
		{
			SoundManager.Instance.PlaySE("jgl_win");
		}
		
		public void PlaySeCure ()
		{
			SoundManager.Instance.PlaySE("se_cure");
		}
		
		public void PlaySeMpUp ()
		{
			SoundManager.Instance.PlaySE("se_mpup");
		}
		
		public void PlaySeReady ()
		{
			SoundManager.Instance.PlaySE("se_ready");
		}
		
		public void PlaySeRoar ()
		{
			int randNum = UnityEngine.Random.Range(1, 100);
			// With randNum in 1 to 99, values 1 to 32 give roar1 (32 values), 33 to 65 give roar2
			// (33), and 66 to 99 give roar3 (34).
			if(randNum < 33) {
				SoundManager.Instance.PlaySE("se_roar1");
			} else if(randNum >= 33 && randNum < 66) {
				SoundManager.Instance.PlaySE("se_roar2");
			} else {
				SoundManager.Instance.PlaySE("se_roar3");
			}
			
		}
		
		public void PlayJgAppend1 ()
		{
			SoundManager.Instance.PlaySE("jgl_append1");
		}
		
		public void PlayJgAppend2 ()
		{
			SoundManager.Instance.PlaySE("jgl_append2");
		}
		
		public void PlaySeBomb ()
		{
			SoundManager.Instance.PlaySE("se_bomb");
		}
		
		public void PlaySeFlash ()
		{
			SoundManager.Instance.PlaySE("se_flash");
		}
		#endregion

}
