/*
 * Drives one scene change through an intermediate transition scene while a colored full-screen
 * overlay covers the screen. LoadSceneAsync loads the transition scene and shows the overlay. When
 * that scene arrives, OnSceneLoaded optionally loads an asset bundle and starts loading the target
 * level with activation held back. The caller runs TransitionFade and WaitForSceneLoad as
 * coroutines: the first fades the overlay in, and the second waits for the level and for any hold
 * lifted by Resume, activates it, then fades the overlay out and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using Tiny.AB;
using UnityEngine.SceneManagement;

namespace Tiny.Scenes
{
    public class SceneObject
    {
        private Transform _root;

        private readonly float _fadeOutDuration;
        private readonly float _fadeInDuration;
        private readonly Color _color;
        /// <summary>
        /// While true, WaitForSceneLoad keeps the loaded level inactive; Resume clears it.
        /// </summary>
        private bool _isWaiting;

        /// <summary>
        /// A value above zero makes OnSceneLoaded load the bundle with this CRC from cache before
        /// loading the level.
        /// </summary>
        public readonly long BundleCRC;
        public readonly string Level;
        public Action<string> OnStart;
        public Action<string> OnFadeOutComplete;
        public Action OnFadeInComplete;
        public Action<string> OnActive;
        public Action<Scene> OnComplete;

        private AsyncOperation _asyncOp;
        private Image m_image;
        private string m_transitionScene = "TransitionScene";

        public SceneObject(long bundleCRC, string level, float fadeOutDuration,
                       float fadeInDuration, Color color, bool isWaiting)
        {
            _fadeOutDuration = fadeOutDuration;
            _fadeInDuration = fadeInDuration;
            _color = color;
            _isWaiting = isWaiting;

            Level = level;
            BundleCRC = bundleCRC;
        }

        /// <summary>
        /// OnStart is invoked without a null check, so it must be assigned before this call.
        /// DontDestroyOnLoad keeps the overlay alive through both scene loads.
        /// </summary>
        public void LoadSceneAsync()
        {

            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadSceneAsync(m_transitionScene);

            var transition = Resources.Load<GameObject>("Prefabs/UI/SceneTransition");
            _root = GameObject.Instantiate(transition).transform;
            GameObject.DontDestroyOnLoad(_root.gameObject);


            m_image = _root.Find("Canvas/Image").GetComponent<Image>();
            m_image.color = _color;

            OnStart(Level);
        }

        private void FadeOutComplete()
        {
            OnFadeOutComplete(Level);
        }

        /// <summary>
        /// Raises the overlay alpha from 0 to 1 over the fade-out duration, then forces it to 1 and
        /// calls OnFadeOutComplete, which must be assigned. Example: a 0.5 s duration gives a scale
        /// of 2, so 0.2 s in, with 0.3 s left, alpha is 0.4. A zero duration skips the loop.
        /// </summary>
        public IEnumerator TransitionFade()
        {
            float time = Time.time + _fadeOutDuration;
            float scale = 1.0f / _fadeOutDuration;

            // fade
            float a = 0;

            while (time > Time.time)
            {
                a = 1 - (time - Time.time) * scale;

                m_image.color = new Color(_color.r, _color.g, _color.b, a);

                yield return new WaitForEndOfFrame();
            }

            m_image.color = new Color(_color.r, _color.g, _color.b, 1);

            FadeOutComplete();
        }



        public IEnumerator WaitForSceneLoad()
        {
            while (_asyncOp == null)
            {
                yield return 0;
            }

            // With allowSceneActivation false, Unity holds progress at 0.9 until activation is
            // allowed, so reaching 0.9 means the level is ready.
            while (_asyncOp.progress < 0.9f)
            {
                yield return 0;
            }

            while (_isWaiting)
            {
                yield return 0;
            }

            _asyncOp.allowSceneActivation = true;

            while (!_asyncOp.isDone)
            {
                yield return 0;
            }

            _asyncOp = null;

            if (OnActive != null)
            {
                OnActive(Level);
            }

            var color = m_image.color;
            float a = color.a;
            float transTime = Time.time + _fadeInDuration;

            float scale = 1.0f / _fadeInDuration;

            // Alpha falls from 1 to 0 over the fade-in duration; for example, with 1 s, alpha is
            // 0.75 after 0.25 s. No final alpha is set because FadeInComplete destroys the overlay
            // right after.
            while (transTime > Time.time)
            {
                a = (transTime - Time.time) * scale;
                m_image.color = new Color(_color.r, _color.g, _color.b, a);

                yield return new WaitForEndOfFrame();
            }

            FadeInComplete();
        }

        /// <summary>
        /// Called for every scene load while subscribed: the transition scene starts the real load,
        /// and any other scene ends the subscription and reports completion.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("SceneObject.OnSceneLoaded scene name " + scene.name + " curLevel " + Level + " loadmodel " + mode.ToString());
            if (scene.name == m_transitionScene)
            {
                if (BundleCRC > 0)
                {
                    Tiny.AB.AssetManager.Instance.LoadBundleFromCache(BundleCRC);
                }
                _asyncOp = SceneManager.LoadSceneAsync(Level);
                _asyncOp.allowSceneActivation = false;
            }
            else
            {
                SceneManager.sceneLoaded -= OnSceneLoaded;
                if (OnComplete != null)
                {
                    OnComplete(scene);
                }
            }
        }


        private void FadeInComplete()
        {
            if (OnFadeInComplete != null)
            {
                OnFadeInComplete();
            }
            GameObject.Destroy(_root.gameObject);
        }

        /// <summary>
        /// Lets WaitForSceneLoad go on to activate the level.
        /// </summary>
        public void Resume()
        {
            _isWaiting = false;
        }
    }
}
