/*
 * Spawns short-lived UI effects for gold gains and losses, experience and stamina. Each Create
 * method instantiates a named prefab through one shared ResourceLoader, reparents it under the UI
 * manager's popup canvas and attaches the matching effect component. The Show overloads then pass
 * the count and any world positions to that component's Play. GoldFly and ExpFly hand the flight
 * itself to BattleManager. They dispatch a lock signal with true before the flight and with false
 * from BattleManager's completion callback, so the lock covers the whole animation.
 */
using DG.Tweening;
using System;
using Tiny;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Tiny.Gamelogic
{
    /// <summary>效果管理</summary>
    public class EffectManager : Singleton<EffectManager>
    {
        /// <summary>
        /// One loader serves every prefab this manager instantiates.
        /// </summary>
        private ResourceLoader loader = new ResourceLoader();

        /// <summary>
        /// The object is reparented before AddComponent because the component's Awake runs inside
        /// AddComponent and immediately reads the content's position. The component is returned
        /// before Play so callers can still adjust it.
        /// </summary>
        public Effect_AddGold CreateAddGold() {
            GameObject obj = loader.Instantiate("Effect_AddGold");
            obj = Tools.SetParent(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox.gameObject, obj);
            Effect_AddGold showGold = obj.AddComponent<Effect_AddGold>();
            return showGold;
        }

        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        public void ShowAddGold(long count) {
            CreateAddGold().Play(count);
        }

        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowAddGold(long count, Vector3 startWorldPos) {
            // Only the start is replaced. The end stays as set in Awake: the first active UIGold
            // object, or else 200 units above the prefab's content position.
            CreateAddGold().Play(count, startWorldPos);
        }

        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowAddGold(long count, Vector3 startWorldPos, Vector3 endWorldPos) {
            CreateAddGold().Play(count, startWorldPos, endWorldPos);
        }

        /// <summary>
        /// Follows the same instantiate, reparent and attach steps as CreateAddGold, with a
        /// different prefab and Effect_AddGold2.
        /// </summary>
        public Effect_AddGold2 CreateAddGold2() {
            GameObject obj = loader.Instantiate("Xiao_fx_1");
            
            obj = Tools.SetParent(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox.gameObject, obj);
            Effect_AddGold2 showGold = obj.AddComponent<Effect_AddGold2>();
            return showGold;
        }
        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        public void ShowAddGold2(long count = 0) {
            // With the count-only overload the effect is just a two-second timer that then
            // destroys the object. The count defaults to 0.
            CreateAddGold2().Play(count);
        }

        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowAddGold2(long count, Vector3 startWorldPos) {
            CreateAddGold().Play(count, startWorldPos);
        }

        /// <summary>增加铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowAddGold2(long count, Vector3 startWorldPos, Vector3 endWorldPos) {
            CreateAddGold().Play(count, startWorldPos, endWorldPos);
        }


        /// <summary>金币飞舞效果</summary>
        public void GoldFly(Vector3 startPos = default) {
            // Vector3.zero, which is also the default, is taken to mean no position was given, so
            // a fixed fallback start is used. As a result, a flight can never start at the exact
            // origin.
            if(startPos==Vector3.zero)
            {
                startPos = new Vector3(0, 0, -2622);

            }

            //发送金币滚动事件
            Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(true);

            // The flight target is the world position of the Icon child under the object tagged
            // UIGold.
            Vector3 gold_icon =GameObject.FindGameObjectWithTag("UIGold").transform.Find("Icon").position;

            // The unlock is sent only from the completion callback, so the lock stays on until
            // BattleManager reports the flight finished.
            BattleManager.Instance.GoldFly(startPos, gold_icon, () => {
                Debug.Log("------------------------- 金币动画播放完成");
                Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(false);
            });
        }

        public void ExpFly(Vector3 startPos = default)
        {
            if (startPos == Vector3.zero)
            {
                startPos = new Vector3(0, 0, -2622);

            }

            //经验条未显示时不飞经验
            GameObject expInfo = GameObject.FindGameObjectWithTag("UIExp");
            // Returning before any dispatch means no lock signal is sent when there is no
            // experience bar to fly to.
            if (expInfo == null)
            {
                return;
            }

            //发送经验滚动事件
            Singleton<SignalManager>.Instance.lockUpdateExp.Dispatch(true);

            // The target is the world position of the Bg2 child under the experience bar.
            Vector3 exp_icon = expInfo.transform.Find("Bg2").position;

            BattleManager.Instance.ExpFly(startPos, exp_icon, () => {
                Debug.Log("------------------------- 经验动画播放完成");
                Singleton<SignalManager>.Instance.lockUpdateExp.Dispatch(false);
            });
        }




        /// <summary>
        /// Uses the same instantiate, reparent and attach steps as CreateAddGold, with the SubGold
        /// prefab and component.
        /// </summary>
        public Effect_SubGold CreateSubGold() {
            GameObject obj = loader.Instantiate("Effect_SubGold");
            obj = Tools.SetParent(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox.gameObject, obj);
            Effect_SubGold showGold = obj.AddComponent<Effect_SubGold>();
            return showGold;
        }

        /// <summary>减少铜板</summary>
        /// <param name="count"></param>
        public void ShowSubGold(long count) {
            CreateSubGold().Play(count);
        }

        /// <summary>减少铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowSubGold(long count, Vector3 startWorldPos) {
            // Effect_SubGold recomputes its end as 80 units above this new start.
            CreateSubGold().Play(count, startWorldPos);
        }

        /// <summary>减少铜板</summary>
        /// <param name="count"></param>
        /// <param name="startWorldPos"></param>
        public void ShowSubGold(long count, Vector3 startWorldPos, Vector3 endWorldPos) {
            CreateSubGold().Play(count, startWorldPos, endWorldPos);
        }

        /// <summary>开始体力领取特效</summary>
        public Effect_Vitality ShowVitality() {
            // Nothing is played here. Effect_Vitality starts its two-second timer from OnEnable
            // during AddComponent, so a caller can still assign playEndAction on the returned
            // component before the timer fires.
            GameObject obj = loader.Instantiate("Effect_Vitality");
            obj = Tools.SetParent(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox.gameObject, obj);
            Effect_Vitality eff = obj.AddComponent<Effect_Vitality>();
            return eff;
        }
    }
}
