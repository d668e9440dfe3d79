/*
 * Shows a building on the map whose look follows its level: level 0 shows a static sprite, and
 * higher levels destroy and replace a DragonBones animation object chosen from
 * BuildingUpgradeConfig. Init loads BuildData2D and applies the current level; LevelUp plays
 * effects and sounds, then swaps the look, with the swap delayed when unlocking. The sprite stays
 * enabled and is hidden by alpha only, so its colliders keep working.
 */
using Tiny.Timers;
using UnityEngine;

namespace Tiny.Battle
{
    public class House2D : SpriteBase
    {
        public BuildData2D buildData;
        
        /// <summary>
        /// A building counts as unlocked at any level other than 0.
        /// </summary>
        public bool unLock
        {
            get
            {
                if (buildData.level != 0)
                    return true;

                return false;
            }
        }

        private Transform m_HudRoot;
        /// <summary>
        /// Looked up lazily under animationObj; Unity reports a destroyed Transform as null, so
        /// after SetImage swaps animationObj the next read finds the new HudRoot.
        /// </summary>
        public Transform hudRoot
        {
            get
            {
                if (m_HudRoot == null && animationObj != null)
                {
                    m_HudRoot = animationObj.transform.Find("HudRoot");
                }

                return m_HudRoot;
            }
        }
        
        public GameObject animationObj;
        public DragonBones.UnityArmatureComponent unityArmature;

        protected override void Awake()
        {
            base.Awake();
            // Trigger box on the sprite object, 2 by 1.5 units, lifted 0.5 up.
            var boxCollider = spriteRender.gameObject.AddComponent<BoxCollider2D>();
            boxCollider.offset = new Vector2(0, .5f);
            boxCollider.size = new Vector2(2, 1.5f);
            boxCollider.isTrigger = true;
            
            HideSprite();
        }

        public void Init(int typeId)
        {
            buildData = BattleModel.Instance.GetBuildData(typeId);
            SetImage(buildData.level);
            name = buildData.cfgData.TypeId.ToString();
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="level"></param>
        public void LevelUp(int level)
        {
            if (level == 1)
            {
                //解锁建筑
                var fx = BattleManager.Instance.resourceLoader.Instantiate("Xiao_fx_6_1");
                fx.transform.position = transform.position;
                BattleManager.Instance.resourceLoader.DestroyInstance(fx, 1.5f);
                vp_Timer.In(1.5f, () =>
                {
                    var unlockFx = BattleManager.Instance.resourceLoader.Instantiate("Xiao_fx_6_2");
                    unlockFx.transform.position = transform.position;
                    BattleManager.Instance.resourceLoader.DestroyInstance(unlockFx, 1.5f);
                });
                Debug.LogWarning("建筑解锁！buildId=" + buildData.typeId);
                AudioManager.Instance.PlayEffect("zjm_build");
                vp_Timer.In(2.5f, () =>
                {
                    SetImage(level);
                });
            }
            else
            {
                //升级建筑
                var fx = BattleManager.Instance.resourceLoader.Instantiate("Xiao_fx_6_2");
                fx.transform.position = transform.position;
                BattleManager.Instance.resourceLoader.DestroyInstance(fx, 1.5f);
                Debug.LogWarning("建筑升级！buildId=" + buildData.typeId + " Level=" + level);
                SetImage(level);
                AudioManager.Instance.PlayEffect("zjm_build_upgrade");
            }
        }
        
        //设置图片
        void SetImage(int level)
        {
            // Level 0 shows InitialImage; any other level looks up the upgrade row matching typeId
            // and level.
            if (level == 0)
            {
                ShowSprite();
                spriteRender.sprite = BattleManager.Instance.resourceLoader.LoadAsset<Sprite>(buildData.cfgData.InitialImage);
            }
            else 
            {
                HideSprite();
                var cfg = Config.ConfigManager.Instance.GetDataList<Config.BuildingUpgradeConfig>()
                     .Find(x => x.BuildingId.Equals(buildData.typeId) && x.Level.Equals(level));
                if (cfg == null)
                {
                    Debug.LogWarning("找不到配置表数据,BuildingId=" + buildData.typeId.ToString() + "  等级=" + level.ToString());
                    // When no row matches, this returns early, so the old animation and collider
                    // stay in place.
                    return;
                }
                if (animationObj != null)
                {
                    // The previous level's animation is destroyed before the new one is spawned,
                    // so it does not remain attached.
                    BattleManager.Instance.resourceLoader.DestroyInstance(animationObj);
                }
                animationObj = BattleManager.Instance.resourceLoader.Instantiate(cfg.UnlockImage);
                animationObj.transform.SetParent(transform, false);
                animationObj.transform.localPosition = Vector3.zero;
                animationObj.transform.localScale = Vector3.one;
                unityArmature = animationObj.GetComponentInChildren<DragonBones.UnityArmatureComponent>();
                // The new animation starts frozen on frame 0 of action until Play is called.
                Stop();
            }
            
            // The collider is rebuilt after every successful image change, so its shape follows
            // the sprite now assigned.
            DestroyImmediate(pCollider2D);
            pCollider2D = spriteRender.gameObject.AddComponent<PolygonCollider2D>();
        }

        void ShowSprite()
        {
            spriteRender.color = new Color(1,1,1,1);
        }

        void HideSprite()
        {
            spriteRender.color = new Color(1,1,1,0);
        }

        ////////////////////////////////////////
        /// 动画操作
        ////////////////////////////////////////
        public void Play()
        {
            // Does nothing when no armature is present, e.g. at level 0 before any animation was
            // loaded.
            unityArmature?.animation.Play("action");
        }
        
        public void Stop()
        {
            unityArmature?.animation.GotoAndStopByTime("action", 0);
        }
    }
}
