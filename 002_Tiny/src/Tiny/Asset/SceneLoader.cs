/*
 * Changes scenes either at once or through a three-state machine. LoadScene loads the scene
 * synchronously, through Addressables or by name through SceneManager. LoadScneAsync stores the
 * target name and enters BeforeLoad, which opens a transition scene. Once that scene is active,
 * InLoading starts the Addressables load and polls its handle every update. AfterLoad marks the
 * end, and each state writes loadState on entry. Init must run before LoadScneAsync, because it
 * creates fsm.
 */
using System.Collections.Generic;
using Tiny.Fsm;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace Tiny.Asset
{
    public class SceneLoader:Singleton<SceneLoader>
    {
        public LoadState loadState;
        public IFsm<SceneLoader> fsm;
        /// <summary>
        /// Written by LoadScneAsync and read by InLoading when it is entered.
        /// </summary>
        public object sceneLoadName { get; private set; }
        public void Init()
        {
            var fsmStates = new List<FsmState<SceneLoader>>()
            {
                new BeforeLoad(),
                new InLoading(),
                new AfterLoad()

            };
            // The state machine is named by this instance's hash code and owned by it, so the
            // states reach loadState and sceneLoadName through fsm.Owner.
            fsm = MonoSingleton<AppController>.Instance.fsmManager.CreateFsm<SceneLoader>(this.GetHashCode().ToString(),this,fsmStates.ToArray());
            // Starts in AfterLoad, the idle state, so loadState reads afterLoad before any load is
            // requested.
            fsm.Start<AfterLoad>();
        }

        public void LoadScene(object sceneName,bool loadFromBundle = true)
        {
            if (loadFromBundle)
            {
                // Single mode replaces all open scenes, the scene activates on load, priority is
                // 100, and WaitForCompletion blocks until it is done.
                Addressables.LoadSceneAsync(sceneName,LoadSceneMode.Single,true,100).WaitForCompletion();
                return;
            }
            // Without a bundle, the name must be a scene included in the build.
            SceneManager.LoadScene(sceneName.ToString());

        }

        /// <summary>
        /// Returns immediately; the load proceeds over later state machine updates.
        /// </summary>
        public void LoadScneAsync(object sceneName)
        {
            sceneLoadName = sceneName;
            fsm.ChangeState<BeforeLoad>();
        }

    }
    

    public class AfterLoad : FsmState<SceneLoader>
    {
        protected internal override void OnEnter(IFsm<SceneLoader> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.loadState = LoadState.afterLoad;
        }

        protected internal override void OnUpdate(IFsm<SceneLoader> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            
        }

        protected internal override void OnLeave(IFsm<SceneLoader> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
    public class BeforeLoad : FsmState<SceneLoader>
    {
        readonly string transitionSceneName = "TransitionScene";
        protected internal override void OnEnter(IFsm<SceneLoader> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.loadState = LoadState.beforeLoad;

            // SceneManager.LoadScene takes effect on a later frame, so the arrival of the
            // transition scene is checked in OnUpdate, not here.
            SceneManager.LoadScene(transitionSceneName);

        }

        protected internal override void OnUpdate(IFsm<SceneLoader> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            // Moves on only once the transition scene is the active scene.
            if (SceneManager.GetActiveScene().name.Equals(transitionSceneName))
            {
                ChangeState<InLoading>(fsm);
            }

        }

        protected internal override void OnLeave(IFsm<SceneLoader> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);

        }
    }

    public class InLoading : FsmState<SceneLoader>
    {
        private object loadSceneName;
        private AsyncOperationHandle<SceneInstance> loadSceneHandle;
        
        protected internal override void OnEnter(IFsm<SceneLoader> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.loadState = LoadState.inLoading;
            
            loadSceneName = fsm.Owner.sceneLoadName;

            // Same load settings as the bundle path of LoadScene, but the handle is kept for
            // polling instead of blocking.
            loadSceneHandle = Addressables.LoadSceneAsync(loadSceneName,LoadSceneMode.Single,true,100);
        }

        protected internal override void OnUpdate(IFsm<SceneLoader> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            // IsDone becomes true on success or failure, and both cases move to AfterLoad.
            if (loadSceneHandle.IsDone)
            {
                ChangeState<AfterLoad>(fsm);
            }
            else
            {
                // Logs the download percentage every frame until the handle is done.
                var downRatio = loadSceneHandle.GetDownloadStatus().Percent;
                
                Debug.LogWarning("当前场景加载进度=" + downRatio);
            }
        }

        protected internal override void OnLeave(IFsm<SceneLoader> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
