/*
 * Wraps Addressables loading and instantiation for one owner and remembers what it handed out so
 * Dispose can release it in one pass. Synchronous LoadAsset and Instantiate record their results
 * in objects and gameObjects. The Task-returning loads do not record theirs. DestroyInstance
 * releases a single instance, either at once or after a vp_Timer delay, and drops it from the
 * tracked list. Sprites named in "atlas+sprite" form are resolved through GameManager rather than
 * Addressables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using Tiny.Timers;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Tiny.Asset
{
    public class ResourceLoader
    {
        /// <summary>
        /// Assets from LoadAsset, LoadAssetNoLogError, LoadGrayMaterial and the callback
        /// LoadAssetAsync; released in Dispose.
        /// </summary>
        private readonly List<UnityEngine.Object> objects = new List<UnityEngine.Object>();
        /// <summary>
        /// Instances created by Instantiate; removed by DestroyInstance and released in Dispose.
        /// </summary>
        private readonly List<GameObject> gameObjects = new List<GameObject>();
        /// <summary>
        /// One timer handle per GameObject for delayed destroys; entries are never removed.
        /// </summary>
        private System.Collections.Generic.Dictionary<UnityEngine.GameObject, vp_Timer.Handle> destroyTimeDic = new System.Collections.Generic.Dictionary<UnityEngine.GameObject, vp_Timer.Handle>();
    
        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="key"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T LoadAsset<T>(object key) where T : UnityEngine.Object
        {
            // WaitForCompletion blocks the calling thread until the load finishes; only a non-null
            // asset is tracked.
            var asset = Addressables.LoadAssetAsync<T>(key).WaitForCompletion();
            if (asset != null)
            {
                objects.Add(asset);
                return asset;
            }
            // Fallback for sprite keys in "atlas+sprite" form, such as "UI+icon", which resolve
            // through GameManager; the sprite returned this way is not added to objects.
            if (typeof(T).Equals(typeof(Sprite)) && key.ToString().Contains("+"))
            {
   
                return this.LoadSprite(key.ToString()) as T;
            }
            Debug.LogError("Addressables 资源加载异常 找不到key=" + key);
            return default(T);
        }

        /// <summary>
        /// Same as LoadAsset without the sprite fallback or error log: a miss just returns null.
        /// </summary>
        public T LoadAssetNoLogError<T>(object key) where T : UnityEngine.Object
        {
            var asset = Addressables.LoadAssetAsync<T>(key).WaitForCompletion();
            if (asset != null)
            {
                objects.Add(asset);
                return asset;
            }
            return default(T);
        }

        /// <summary>
        /// Results of this overload are not added to objects, so Dispose does not release them.
        /// </summary>
        public async Task<T> LoadAssetAsync<T>(object key)where T : UnityEngine.Object
        {
            var handle = Addressables.LoadAssetAsync<T>(key);
            // Only an invalid handle takes the error path; a valid handle whose load fails still
            // returns Result after the await.
            if (handle.IsValid())
            {
                await handle.Task;
                return handle.Result;
            }

            Debug.LogError("Addressables key不存在=" + key);
            return default;
        }

        public async Task<IList<T>> LoadAssetsAsync<T>(ArrayList arrayList)where T : UnityEngine.Object
        {
            // The null argument means no per-item callback; the returned list is not tracked
            // either.
            var handle = Addressables.LoadAssetsAsync<T>(arrayList,null);
            if (handle.IsValid())
            {
                await handle.Task;
                return handle.Result;
            }

            Debug.LogError("Addressables 加载失败 type=" + typeof(T));
            return null;
        }
        
       
        

        /// <summary>
        /// 异步加载资源
        /// </summary>
        /// <param name="key"></param>
        /// <param name="assetCallBack"></param>
        /// <typeparam name="T"></typeparam>
        public void LoadAssetAsync<T>(object key, System.Action<T> assetCallBack) where T : UnityEngine.Object
        {
            Addressables.LoadAssetAsync<T>(key).Completed += (t) =>
            {
                // Result is tracked and passed to the callback whether or not the load succeeded.
                objects.Add(t.Result);
                assetCallBack.Invoke(t.Result);
            };
        }

        /// <summary>
        /// 实例化资源
        /// </summary>
        /// <param name="key"></param>
        /// <param name="parent"></param>
        /// <param name="worldSpace"></param>
        /// <returns></returns>
        public GameObject Instantiate(object key, Transform parent = null, bool worldSpace = false)
        {
            // Blocks until the instance exists; the last argument asks Addressables to track the
            // handle, so ReleaseInstance can later release it by the GameObject alone.
            var go = Addressables.InstantiateAsync(key, parent, worldSpace, true).WaitForCompletion();
            if (go == null)
            {
                Debug.LogError("找不到资源 key=" + key);
            }
            // A null result is still added and returned; Dispose skips null entries.
            gameObjects.Add(go);
            return go;
        }
        
        
     
       
        /// <summary>
        /// 加载Sprite
        /// </summary>
        /// <param name="atlasName"></param>
        /// <param name="spriteName"></param>
        /// <returns></returns>
        public Sprite LoadSprite(string atlasName, string spriteName)
        {
            // Builds the key GameManager expects, e.g. "UI" and "icon" give "UI+icon", the same
            // form LoadAsset's fallback detects.
            var cidsName = atlasName+"+"+spriteName;
            return MonoSingleton<GameManager>.Instance.LoadSprite(cidsName);
        }

        /// <summary>
        /// 加载Sprite
        /// </summary>
        /// <param name="spriteInfo"></param>
        /// <returns></returns>
        public Sprite LoadSprite(string spriteInfo)
        {
            return MonoSingleton<GameManager>.Instance.LoadSprite(spriteInfo);
        }
        
        /// <summary>
        /// 移除实例(已处理异步加载完成操作)
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="delay"></param>
        public void DestroyInstance(GameObject gameObject,float delay = 0)
        {

           
            // A delay of zero or below releases at once.
            if (delay <= 0)
            {
                
                Addressables.ReleaseInstance(gameObject);
                if (gameObjects.Contains(gameObject))
                {
                    gameObjects.Remove(gameObject);
                }
                
            }
            else
            {
                // The handle is created on the first delayed destroy of this GameObject and reused
                // by later calls for it.
                if (!destroyTimeDic.ContainsKey(gameObject))
                {
                    destroyTimeDic.Add(gameObject,new vp_Timer.Handle());
                }
                vp_Timer.In(delay, () =>
                {
                    // The object may have been destroyed while waiting; Unity's null check then
                    // skips the release, but the list entry is still removed.
                    if (gameObject != null)
                    {
                        Addressables.ReleaseInstance(gameObject);
                    }
                    
                    if (gameObjects.Contains(gameObject))
                    {
                        gameObjects.Remove(gameObject);
                    }
                }, destroyTimeDic[gameObject]);
            }


        }
        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            // Each tracked asset is released through Addressables, and any that is not a
            // GameObject is also unloaded through Resources.UnloadAsset.
            for (int i = 0; i < objects.Count; i++)
            {
                Addressables.Release(objects[i]);
                if (!(objects[i] is GameObject)) Resources.UnloadAsset(objects[i]);
            }
            objects.Clear();

            for (int i = 0; i < gameObjects.Count; i++)
            {
                // Instances destroyed elsewhere compare equal to null and are skipped.
                if (gameObjects[i] == null)
                {
                    continue;
                }
                Addressables.ReleaseInstance(gameObjects[i]);
            }
            gameObjects.Clear();
        }


        /// <summary>
        /// 加载灰图材质球
        /// </summary>
        /// <returns></returns>
        public Material LoadGrayMaterial()
        {
            // Goes through LoadAsset, so the material is tracked and a missing key is logged.
            var material = this.LoadAsset<Material>("GrayMaterial");
            return material;
        }

        
    }
}
