/*
 * Loads scenes asynchronously one at a time, with a fade transition. Each request becomes a
 * SceneObject: it starts loading at once if nothing is in progress, otherwise it waits in a queue.
 * The SceneObject reports back through the Start, FadeOutComplete and OnActive handlers, which run
 * its fade and wait coroutines as TaskManager tasks and raise the public events. When a scene
 * becomes active, the next queued scene starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tiny.Coroutine;
using UnityEngine.SceneManagement;




namespace Tiny.Scenes
{
    public class GameSceneManager : Singleton<GameSceneManager>
    {
        /// <summary>
        /// Non-null while a load is in progress; new requests are queued during that time.
        /// </summary>
        public SceneObject CurrentLoadingScene { get; private set; }
        public SceneObject ActiveScene { get; private set; }

        public event Action<string> OnStart;
        public event Action<string> OnActiveAsync;
        public event Action<string> OnFadeOutAsync;
        public event Action OnComplete;

        private Queue<SceneObject> m_scenes = new Queue<SceneObject>();
        private float m_fadeOutDuration = 0.3f;
        private float m_fadeInDuration = 0.3f;
        private Color m_fadeColor = Color.black;

        /// <summary>
        /// Affects only SceneObjects created after this call; loads already queued keep their old
        /// fade settings.
        /// </summary>
        public void Init(float fadeOut, float fadeIn, Color c)
        {
            m_fadeColor = c;
            m_fadeInDuration = fadeIn;
            m_fadeOutDuration = fadeOut;
        }
        public GameSceneManager()
        {

        }

        /// <summary>
        /// Passes 0 as the bundleCRC.
        /// </summary>
        public void LoadSceneAsync(string level, bool waitingTime = false)
        {
            var so = new SceneObject(0,level, m_fadeOutDuration, m_fadeInDuration, m_fadeColor, waitingTime);
            LoadSceneAsync(so);
        }

        public void LoadSceneAsync(long bundleCRC, string level, bool waitingTime = false)
        {
            var so = new SceneObject(bundleCRC, level, m_fadeOutDuration, m_fadeInDuration, m_fadeColor, waitingTime);
            LoadSceneAsync(so);
        }

        /// <summary>
        /// Hooks the callbacks up before the SceneObject can start loading, so the first one it
        /// reports is not missed.
        /// </summary>
        private void LoadSceneAsync(SceneObject so)
        {
            so.OnStart = Start;
            so.OnFadeOutComplete = FadeOutComplete;
            so.OnActive = OnActive;
            if (CurrentLoadingScene == null)
            {
                CurrentLoadingScene = so;
                LoadLevelAsync(CurrentLoadingScene);
            }
            else
            {
                m_scenes.Enqueue(so);
            }
        }

        /// <summary>
        /// ActiveScene is set before the events fire, so handlers already see the new scene.
        /// CurrentLoadingScene is cleared before LoadNextLevel, so the queue can start the next
        /// load.
        /// </summary>
        private void OnActive(string levle)
        {
             Debug.Log("GameSceneManager.OnActive " + levle);

            ActiveScene = CurrentLoadingScene;

            OnActiveAsync?.Invoke(levle);
            OnComplete?.Invoke();
            if (CurrentLoadingScene != null)
            {
                CurrentLoadingScene = null;
                LoadNextLevel();
            }
        }


     
        /// <summary>
        /// Loads synchronously, outside the queue and without a fade; only OnStart is raised.
        /// </summary>
        public void LoadScene(string level)
        {
            OnStart?.Invoke(level);
            SceneManager.LoadScene(level);
        }

        /// <summary>
        /// Does nothing when no asynchronous load is in progress.
        /// </summary>
        public void Resume()
        {
            if (CurrentLoadingScene != null)
            {
                CurrentLoadingScene.Resume();
            }
        }

        #region Private
        private void LoadLevelAsync(SceneObject scene)
        {
             Debug.Log("GameSceneManager [LoadLevelAsync] " + scene.Level);
            scene.LoadSceneAsync();
        }


        /// <summary>
        /// When the queue is empty, CurrentLoadingScene stays null, so the next request starts at
        /// once.
        /// </summary>
        private void LoadNextLevel()
        {
            if (m_scenes.Count > 0)
            {
                CurrentLoadingScene = m_scenes.Dequeue();
                LoadLevelAsync(CurrentLoadingScene);
            }
        }

        /// <summary>
        /// This handler and FadeOutComplete use CurrentLoadingScene, so they rely on callbacks only
        /// coming from the scene that is currently loading.
        /// </summary>
        private void Start(string level)
        {
            OnStart?.Invoke(level);
            TaskManager.Instance.CreateTask("SceneFade",CurrentLoadingScene.TransitionFade());
        }
        private void FadeOutComplete(string level)
        {
            TaskManager.Instance.CreateTask("SceneWaitLoad", CurrentLoadingScene.WaitForSceneLoad());
            OnFadeOutAsync?.Invoke(level);
        }
        #endregion






    }
}
