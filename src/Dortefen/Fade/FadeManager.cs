/*
 * Fades the screen for the page flow and the battle. PlayAll fades the front fade object (over
 * everything), PlayMenu the back one (under the header and menu), by the alpha of a CanvasGroup on
 * them, over the given seconds. FADEIN covers the screen, FADEOUT reveals it. IsFade() is true
 * while a fade runs.
 */
using UnityEngine;
using Dortefen.PageFlow;

namespace Dortefen.Fade
{
	/// <summary>
	/// 画面フェード管理
	/// </summary>
	public class FadeManager : MonoBehaviour
	{
		public enum FadeType
		{
			/// <summary>画面を覆う</summary>
			FADEIN,
			/// <summary>画面を見せる</summary>
			FADEOUT,
		}

		/// <summary>時間指定がない時のフェード時間(秒)</summary>
		private const float DEFAULT_FADE_TIME = 0.5f;

		static FadeManager instance = null;

		public static FadeManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (FadeManager)FindObjectOfType(typeof(FadeManager));
				}
				return instance;
			}
		}

		private bool isFade = false;
		private CanvasGroup fadeGroup;
		private float fadeTime;
		private float elapsedTime;
		private float startAlpha;
		private float endAlpha;

		/// <summary>
		/// フェード中か
		/// </summary>
		public bool IsFade()
		{
			return isFade;
		}

		/// <summary>
		/// 全体(メニューの上)をフェードする
		/// </summary>
		public void PlayAll(FadeType fadeType, float time = DEFAULT_FADE_TIME)
		{
			Play(GameObjectManager.GetFadeFrontObj(), fadeType, time);
		}

		/// <summary>
		/// メニューの下をフェードする
		/// </summary>
		public void PlayMenu(FadeType fadeType, float time = DEFAULT_FADE_TIME)
		{
			Play(GameObjectManager.GetFadeBackObj(), fadeType, time);
		}

		private void Play(GameObject fadeObj, FadeType fadeType, float time)
		{
			fadeGroup = (fadeObj != null) ? fadeObj.GetComponent<CanvasGroup>() : null;
			endAlpha = (fadeType == FadeType.FADEIN) ? 1f : 0f;
			startAlpha = (fadeGroup != null) ? fadeGroup.alpha : 1f - endAlpha;
			fadeTime = time;
			elapsedTime = 0f;
			isFade = true;
		}

		void Update()
		{
			if (!isFade)
			{
				return;
			}

			elapsedTime += Time.deltaTime;
			float rate = (fadeTime > 0f) ? Mathf.Clamp01(elapsedTime / fadeTime) : 1f;
			if (fadeGroup != null)
			{
				fadeGroup.alpha = Mathf.Lerp(startAlpha, endAlpha, rate);
			}
			if (rate >= 1f)
			{
				isFade = false;
			}
		}
	}
}
