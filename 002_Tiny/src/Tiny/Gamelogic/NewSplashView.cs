/*
 * Plays the splash. The image fades in from 0.1 opacity to full, fades out, swaps to a second
 * sprite, fades in and out again, then dispatches SignalManager.splashEnd. The opacity value
 * m_initOp is shared by all three coroutines.
 */
using Tiny.Coroutine;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class NewSplashView : UnityGuiView<NewSplashModel>
    {
        private float m_fadeDuration = 1f;
        /// <summary>
        /// Seconds for a full 0 to 1 fade: each frame changes opacity by deltaTime divided by this
        /// value.
        /// </summary>
        private float m_fadeCouter = 1f;
        private float m_initOp = 0.1f;
        [UIPath("SplashImg")] public Image m_imgSplash;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void OnInjectComplete(System.Collections.Generic.List<object> components)
        {
            base.OnInjectComplete(components);
            m_imgSplash.color = new Color(Color.white.r, Color.white.g, Color.white.b, m_initOp);
            m_imgSplash.sprite = Resources.Load<Sprite>("UI/Splash/TINY");
            // The Fade sequence is handed to a Tiny.Coroutine Task named StartScene. The Task
            // object itself is not stored.
            Task task = new Task("StartScene", Fade());
        }

        private System.Collections.IEnumerator FadeIn()
        {
            while (m_initOp < m_fadeDuration)
            {
                // Starting at 0.1, the first fade-in takes about 0.9 s. After a fade-out it starts
                // at 0 and takes 1 s. The clamp to 1 makes the loop end exactly.
                m_initOp += Time.deltaTime / m_fadeCouter;
                if (m_initOp > 1)
                {
                    m_initOp = 1;
                }

                m_imgSplash.color = new Color(Color.white.r, Color.white.g, Color.white.b, m_initOp);
                yield return 0;
            }
        }

        private System.Collections.IEnumerator FadeOut()
        {
            m_initOp = 1f;
            while (m_initOp > 0.0f)
            {
                m_initOp -= Time.deltaTime / m_fadeCouter;
                if (m_initOp < 0)
                {
                    m_initOp = 0;
                }

                m_imgSplash.color = new Color(Color.white.r, Color.white.g, Color.white.b, m_initOp);

                yield return 0;
            }
        }

        private System.Collections.IEnumerator Fade()
        {
            yield return FadeIn();
            yield return FadeOut();
            m_imgSplash.sprite = Resources.Load<Sprite>("UI/Splash/UWA");
            yield return FadeIn();
            yield return FadeOut();
            Singleton<SignalManager>.Instance.splashEnd.Dispatch();
        }
    }
}
