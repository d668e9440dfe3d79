/*
 * Decides whether a game module is unlocked, using ModuleUnlockConfig entries that chain to a
 * parent through FID. IsModuleUnlock first walks that chain with GetUnlockParent to find the
 * nearest locked ancestor. If there is one, that ancestor's condition is tested; otherwise the
 * module's own condition is. Type 1 entries test player level, type 2 entries test a develop point
 * or develop stage, and any other type counts as unlocked. A failed check can show a floating tip
 * or a jump popup.
 */
using System;
using Tiny.Config;
using Tiny.Battle;
using Tiny.Gamelogic;
using ProtoVO;
using Tiny.UIFrame;
using UnityEngine;
using Tiny.Utility;

namespace Tiny
{
    public class ModuleUnlockManager : Singleton<ModuleUnlockManager>
    {
        public bool IsModuleUnlock(ModuleType type, bool isShowTip = true)
        {
            ModuleUnlockConfig config = Singleton<ConfigManager>.Instance.Get<ModuleUnlockConfig>((int)type);
            ModuleUnlockConfig parentConfig = GetUnlockParent(config);
            ModuleUnlockConfig targetConfig;
            // Example: module A has an FID pointing to B, and B has FID -1, Type 1 and LevelUnlock
            // 10, with the player at level 5. GetUnlockParent(A) finds B locked and returns it, so
            // B's level check below fails and the tip shows 10.
            if (parentConfig == null)
            {
                targetConfig = config;
            }
            else
            {
                targetConfig = parentConfig;
            }
            if (targetConfig.Type == 1)
            {
                bool flag = true;
                // A LevelUnlock of zero or less means there is no level requirement.
                if (targetConfig.LevelUnlock > 0 && Singleton<GameData>.Instance.playerInfo.level < targetConfig.LevelUnlock)
                {
                    flag = false;
                    if (isShowTip)
                    {
                        PopupBoxManager.ShowFlutterPopupBox(string.Format(Singleton<ConfigManager>.Instance.Get<TipsConfigData>(1200001).Dec, targetConfig.LevelUnlock));
                    }
                }
                return flag;
            }
            if (targetConfig.Type == 2)
            {
                // -1 marks an unused condition; when both conditions are set, only the develop
                // point is checked.
                if (targetConfig.DevelopPointUnlock != -1)
                {
                    bool flag = MonoEngine.MonoSingleton<BattleModel>.Instance.DevelopIsActive(targetConfig.DevelopPointUnlock);
                    if (!flag && isShowTip)
                    {
                        MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<JumpDevelopPopupBoxView>().UpdateSelf(targetConfig);
                    }
                    return flag;
                }
                if (targetConfig.DevelopStageUnlock != -1)
                {
                    bool flag = MonoEngine.MonoSingleton<BattleModel>.Instance.DevelopStageIsActive(targetConfig.DevelopStageUnlock);
                    if (!flag && isShowTip)
                    {
                        MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<JumpDevelopPopupBoxView>().UpdateSelf(targetConfig);
                    }
                    return flag;
                }
            }
            // Reached for types other than 1 and 2, and for type 2 when both conditions are -1.
            return true;
        }

        private ModuleUnlockConfig GetUnlockParent(ModuleUnlockConfig childConfig)
        {
            // Recursion continues only through ancestors that are already unlocked, so the
            // returned config is the locked one closest to the child. Null means there is no
            // ancestor or every ancestor is unlocked.
            if (childConfig.FID != -1)
            {
                ModuleUnlockConfig parentConfig = Singleton<ConfigManager>.Instance.Get<ModuleUnlockConfig>(childConfig.FID);
                if (IsUnlock(parentConfig) == false)
                {
                    return parentConfig;
                }
                else
                {
                    return GetUnlockParent(parentConfig);
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the same rules as IsModuleUnlock but shows no tips; it is used only to test
        /// ancestors.
        /// </summary>
        private bool IsUnlock(ModuleUnlockConfig config)
        {
            if (config.Type == 1)
            {
                //等级解锁
                bool flag = true;
                if (config.LevelUnlock > 0 && Singleton<GameData>.Instance.playerInfo.level < config.LevelUnlock)
                {
                    flag = false;
                }
                return flag;
            }
            else if (config.Type == 2)
            {
                //开发点解锁
                if (config.DevelopPointUnlock != -1)
                {
                    return MonoEngine.MonoSingleton<BattleModel>.Instance.DevelopIsActive(config.DevelopPointUnlock);
                }
                else if (config.DevelopStageUnlock != -1)
                {
                    return MonoEngine.MonoSingleton<BattleModel>.Instance.DevelopStageIsActive(config.DevelopStageUnlock);
                }
            }
            return true;
        }
    }
}
