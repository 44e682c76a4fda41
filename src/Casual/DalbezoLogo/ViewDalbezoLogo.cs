/*
 * Counts a display time down each frame and fires OnComplete when it runs out. Separately, a
 * coroutine fires OnPlayLogoSe a short delay after Init. Until Init runs, nothing counts down.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Casual.DalbezoLogo
{
    public class ViewDalbezoLogo : MonoBehaviour
    {
        public bool automaticInit = true;
        [Range(2.0f, 5.0f)]
        public float viewingTime = 2.8f;
        private const float PlayLogoSeDelay = 0.1f;

        public UnityEvent OnComplete;
        public UnityEvent OnPlayLogoSe;

        private float timer;
        private bool isComplete = true;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            if (automaticInit)
            {
                Init();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            isComplete = false;
            // Calling Init again restarts the countdown and starts another coroutine, so both
            // events fire again.
            timer = viewingTime;
            StartCoroutine(PlayLogoSeHandler());
        }

        /// <summary>
        /// 時間が経過したら自動でフェードアウト関数を呼ぶ
        /// </summary>
        private void Update()
        {
            //演出完了
            if (!isComplete)
            {
                timer -= Time.deltaTime;
                // With the default 2.8 s at 60 fps this trips after about 168 frames. The
                // isComplete latch then keeps OnComplete to one call per Init.
                if (timer <= 0)
                {
                    OnComplete.Invoke();
                    isComplete = true;
                }
            }
        }

        /// <summary>
        /// Gcafeロゴ演出までの間の経過時間経過後に SE を再生するイベントを呼ぶ
        /// Delegateで Loadなどの処理中だった場合に、初回プレイ時のみ再生ラグが発生する問題の対処
        /// </summary>
        private IEnumerator PlayLogoSeHandler()
        {
            // WaitForSeconds counts scaled time, so this waits 0.1 s of game time before the sound
            // event.
            yield return new WaitForSeconds(PlayLogoSeDelay);
            OnPlayLogoSe.Invoke();
        }
    }
}
