/*
 * Builds the development tree at runtime from config tables and keeps it in step with server data.
 * InitData makes one DevelopStage per stage config, then one DevelopNode per point config. Each
 * node is linked to its stage and grid position, and child and parent links are wired in a later
 * pass. InitData then subscribes RespDevelopList and asks BattleModel for the player's list.
 * RespDevelopList copies server states onto the nodes, refreshes stage activation and signals red
 * point and UI updates. The view shares the focus fields, pooled icons and cached line sizes kept
 * here, and CloseView resets them.
 */
using Newtonsoft.Json;
using ProtoVO;
using System;
using System.Collections.Generic;
using System.IO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Asset;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class DevelopDataManager : Singleton<DevelopDataManager>
    {
        /// <summary>
        /// Keyed by stage TypeId and rebuilt by every InitData call.
        /// </summary>
        public Dictionary<int, DevelopStage> Stages = new Dictionary<int, DevelopStage>();
        /// <summary>
        /// Keyed by point TypeId, so the scans in SetFoucsNode find the same node a key lookup
        /// would.
        /// </summary>
        public Dictionary<int, DevelopNode> Nodes = new Dictionary<int, DevelopNode>();
        /// <summary>
        /// The grid is built once in the DevelopPosition constructor, and ParserData reads each
        /// node's position from it.
        /// </summary>
        public DevelopPosition NodePosition = new DevelopPosition();
        /// <summary>
        /// Set by SetFoucsNode or SetFoucsStage, and cleared by ClearFoucs and CloseView.
        /// </summary>
        public DevelopNode CurrentNode;
        public DevelopStage CurrentStage;
        public float CurXpercent;
        /// <summary>
        /// Set by OpenLearning and reset by CloseView.
        /// </summary>
        public bool IsLearning;
        /// <summary>
        /// Created only on the first InitData call; its null check also makes the sprite load run
        /// once.
        /// </summary>
        public Pool PoolIcon;

        private DevelopView m_dv;
        private Vector2 m_dvPos;

        /// <summary>
        /// Icon objects now on screen; ClearIconFo hides them and hands them back to PoolIcon.
        /// </summary>
        private List<FreeObject> m_iconFo = new List<FreeObject>();
        /// <summary>
        /// Sprite cache keyed by DevelopPointConfig.Pic, filled in InitData.
        /// </summary>
        private Dictionary<string, Sprite> m_iconSprit = new Dictionary<string, Sprite>();
        /// <summary>
        /// Keeps the first size stored for each name until ClearIconLineSize.
        /// </summary>
        private Dictionary<string, Vector2> m_iconLineSizes = new Dictionary<string, Vector2>();

        public void InitData()
        {
            // Later calls skip pool and sprite creation and only rebuild stage and node data.
            if (PoolIcon == null)
            {
                PoolIcon = new Pool();
                PoolIcon.Create("DevelopIcon", 65);
                List<DevelopPointConfig> developList = ConfigManager.Instance.GetDataList<DevelopPointConfig>();
                ResourceLoader loader = new ResourceLoader();
                foreach (DevelopPointConfig c in developList)
                {
                    // A repeated Pic is loaded again and replaces the earlier sprite under the
                    // same key.
                    m_iconSprit[c.Pic] = loader.LoadSprite(c.Pic);
                }
            }

            // Clearing first keeps repeated InitData calls from hitting duplicate keys in Add.
            Stages.Clear();
            Nodes.Clear();

            foreach (KeyValuePair<int, DevelopStageConfig> pair in ConfigManager.Instance.GetDatas<DevelopStageConfig>())
            {
                DevelopStageConfig c = pair.Value;

                DevelopStage d = new DevelopStage();
                d.StageConfig = c;
                // Config rows are 1-based and stored rows are 0-based to match DevelopNode.x; e.g.
                // StartRowIndex 3 becomes 2.
                d.StartRowIndex = c.StartRowIndex - 1;
                d.EndRowIndex = c.EndRowIndex - 1;
                // This is only the first value; RespDevelopList refreshes it when the server list
                // arrives.
                d.Actived = BattleModel.Instance.DevelopStageIsActive(c.TypeId);

                if (c.UnlockID != null && c.UnlockID.Count > 0)
                {
                    foreach (int unlockId in c.UnlockID)
                    {
                        DevelopUnlockConfig unlockConfig = ConfigManager.Instance.Get<DevelopUnlockConfig>(unlockId);
                        d.UnlockConfigs.Add(unlockConfig);
                    }
                }

                if (c.UnlockRewardId.Count > 0)
                {
                    foreach (int unlockRewardId in c.UnlockRewardId)
                    {
                        ItemConfig ic = ConfigManager.Instance.Get<ItemConfig>(unlockRewardId);
                        d.UnlockItemConfigs.Add(ic);
                    }
                }

                // All stages must exist before the node loop, because ParserData looks up
                // Stages[dpc.StageID].
                Stages.Add(d.StageConfig.TypeId, d);
                Debug.Log("developDataManager.RespDevelopList StageId " + c.TypeId + " actived " + d.Actived);
            }

            foreach (KeyValuePair<int, DevelopPointConfig> pair in ConfigManager.Instance.GetDatas<DevelopPointConfig>())
            {
                DevelopPointConfig dpc = pair.Value;
                DevelopStageConfig stageConfig = ConfigManager.Instance.Get<DevelopStageConfig>(dpc.StageID);

                DevelopNode d = new DevelopNode();
                d.Data = new DevelopData();
                d.Data.id = dpc.TypeId;
                // Every node starts in state 1 (UnActive) until RespDevelopList brings server data
                // for its id.
                d.Data.state = 1;
                ParserData(dpc, d);
                Nodes.Add(d.PointConfig.TypeId, d);
            }

            //供作构建child和parent用
            foreach (KeyValuePair<int, DevelopNode> pair in Nodes)
            {
                DevelopNode node = pair.Value;
                if (node.PointConfig.CPointList != null && node.PointConfig.CPointList.Count > 0)
                {
                    foreach (int c in node.PointConfig.CPointList)
                    {
                        // Links are made after all nodes exist; a child id with no loaded point is
                        // skipped.
                        if (Nodes.ContainsKey(c))
                        {
                            node.Childs.Add(Nodes[c]);
                        }
                    }
                }

                if (node.PointConfig.FPointList != null && node.PointConfig.FPointList.Count > 0)
                {
                    foreach (int p in node.PointConfig.FPointList)
                    {
                        // Parent ids are looked up without a ContainsKey check, so each must name
                        // a loaded point.
                        node.Parents.Add(Nodes[p]);
                    }
                }

            }

            // The listener is attached before the request, so the response updates the nodes just
            // built.
            SignalManager.Instance.RespDevelopList.AddListener(RespDevelopList);
            ReqDevelopList();
        }

        public void AddIconFo(FreeObject fo)
        {
            m_iconFo.Add(fo);
        }

        public void ClearIconFo()
        {
            // Each icon's images, lines and effects are hidden before it returns to PoolIcon, so a
            // reused icon shows nothing old. The list is emptied afterwards.
            for (int i = 0; i < m_iconFo.Count; i++)
            {
                FreeObject f = m_iconFo[i];
                f.ActiveTransform.Find("imgStage").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgUnlockbg").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgIcon").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgHalfLockbg").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgLockbg").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgAskbg").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgRightLine").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgLeftLine").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgVLine").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgRightLine2").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgLeftLine2").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage/imgActiving").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage/imgCanActive").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage/imgUnActive").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage/imgStageRedPoint").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgNextStage/Xiao_fx_5_stage").gameObject.SetActive(false);
                f.ActiveTransform.Find("imgRedPoint").gameObject.SetActive(false);
                f.ActiveTransform.Find("fx_11").gameObject.SetActive(false);
                PoolIcon.SpawnIn(f);
            }

            m_iconFo.Clear();
        }

        public Sprite GetIconSprit(string key)
        {
            // A key not loaded by InitData makes the indexer throw KeyNotFoundException.
            return m_iconSprit[key];
        }

        public Vector2 GetIconLineSize(string name)
        {
            // An unknown name yields a zero vector.
            if (m_iconLineSizes.ContainsKey(name))
            {
                return m_iconLineSizes[name];
            }

            return new Vector2();
        }

        public void AddLIconLineSize(string name, Vector2 size)
        {
            // Only the first size for a name is kept; later adds for it are ignored.
            if (!m_iconLineSizes.ContainsKey(name))
            {
                m_iconLineSizes.Add(name, size);
            }
        }

        public void ClearIconLineSize()
        {
            m_iconLineSizes.Clear();
        }

        public void Dispose()
        {
            // Needs InitData to have run first, since PoolIcon is created there.
            PoolIcon.Clear();
            SignalManager.Instance.RespDevelopList.RemoveListener(RespDevelopList);
        }

        public bool AllUnActiveByStage(DevelopStage stage)
        {
            // Returns true only if every point of the stage is in state 1; an empty PointList also
            // gives true.
            foreach (int pointId in stage.StageConfig.PointList)
            {
                DevelopNode n = Nodes[pointId];
                if (!Nodes[pointId].UnActive)
                {
                    return false;
                }
            }

            return true;
        }

        public bool ActvingByStageParentNode(DevelopStage stage)
        {
            // Returns true as soon as any parent point is in state 2; a stage with no parent
            // points gives false.
            for (int i = 0; i < stage.StageConfig.FPointList.Count; i++)
            {
                int pointId = stage.StageConfig.FPointList[i];
                DevelopNode n = Nodes[pointId];
                if (Nodes[pointId].Activing)
                {
                    return true;
                }
            }

            return false;
        }

        public bool ActivedByStageParentNode(DevelopStage stage)
        {
            // Returns true as soon as any parent point is in state 4 (Actived).
            for (int i = 0; i < stage.StageConfig.FPointList.Count; i++)
            {
                int pointId = stage.StageConfig.FPointList[i];
                DevelopNode n = Nodes[pointId];
                if (Nodes[pointId].Actived)
                {
                    return true;
                }
            }

            return false;
        }

        public bool ActivedByStage(DevelopStage stage)
        {
            // Asks BattleModel directly instead of reading the cached DevelopStage.Actived.
            return BattleModel.Instance.DevelopStageIsActive(stage.StageConfig.TypeId);
        }

        public bool CanActiveByStage(DevelopStage stage)
        {
            // A stage can be activated once any parent point is actived and BattleModel does not
            // yet report the stage active.
            if (ActivedByStageParentNode(stage) && !ActivedByStage(stage))
            {
                return true;
            }

            return false;
        }

        public void ReqDevelopList()
        {
            Debug.Log("DevelopDataManager.ReqDevelopList ");
            BattleModel.Instance.ReqDevelopList();
        }

        private void ParserData(DevelopPointConfig dpc, DevelopNode node)
        {
            node.PointConfig = dpc;
            // Relies on InitData having filled Stages before the nodes are parsed.
            node.Stage = Stages[dpc.StageID];
            // Config coordinates are 1-based, and x picks the grid row while y picks the column.
            // E.g. config (3,2) gives Positions[2,1] = (-123, -420).
            node.x = dpc.x - 1;
            node.y = dpc.y - 1;
            // x must fall in 0..98 and y in 0..4, or the array access throws
            // IndexOutOfRangeException.
            node.Position = NodePosition.Positions[node.x, node.y];

            if (dpc.UnlockID != null && dpc.UnlockID.Count > 0)
            {
                foreach (int unlockId in dpc.UnlockID)
                {
                    DevelopUnlockConfig unlockConfig = ConfigManager.Instance.Get<DevelopUnlockConfig>(unlockId);
                    node.UnlockConfigs.Add(unlockConfig);
                }
            }

            if (dpc.UnlockTask != null && dpc.UnlockTask.Count > 0)
            {
                foreach (int unlockTaskId in dpc.UnlockTask)
                {
                    TaskListConfig unlockTaskConfig = ConfigManager.Instance.Get<TaskListConfig>(unlockTaskId);
                    node.UnlockTaskConfigs.Add(unlockTaskConfig);
                }
            }

            if (dpc.UnlockRewardId.Count > 0)
            {
                foreach (int unlockRewardId in dpc.UnlockRewardId)
                {
                    ItemConfig ic = ConfigManager.Instance.Get<ItemConfig>(unlockRewardId);
                    node.UnlockItemConfigs.Add(ic);
                }
            }
        }

        public void RespDevelopList()
        {
            List<DevelopData> newDatas = BattleModel.Instance.GetDevelopDataList();
            Debug.Log("DevelopDataManager.RespDevelopList count " + newDatas.Count);

            foreach (KeyValuePair<int, DevelopNode> pair in Nodes)
            {
                DevelopNode d = pair.Value;
                // A node with no matching server entry keeps its current Data, which is state 1
                // right after InitData.
                foreach (DevelopData newData in newDatas)
                {
                    if (newData.id == d.PointConfig.TypeId)
                    {
                        d.Data = newData;
                        break;
                    }
                }

                // Stages are refreshed through their nodes, so a stage with no nodes keeps its
                // InitData value.
                d.Stage.Actived = BattleModel.Instance.DevelopStageIsActive(d.Stage.StageConfig.TypeId);
            }

            // The signals fire only after every node is updated, so listeners see the new states.
            SignalManager.Instance.UpdateDevelopRedPoint.Dispatch(true);
            HelperSignal.RefreshHelperSignal.Dispatch();

            //刷新图标等资源
            SignalManager.Instance.UpdateDevelopListUI.Dispatch();
        }


        public bool HasRedPoint()
        {
            // Node red points are checked before stage red points.
            if (HasRedPointByNode())
            {
                return true;
            }

            if (HasRedPointByStage())
            {
                return true;
            }

            return false;
        }

        //最新求点的红点显示
        public bool HasRedPointByNode()
        {
            foreach (KeyValuePair<int, DevelopNode> pair in Nodes)
            {
                DevelopNode d = pair.Value;
                if (d.CanActive)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasRedPointByStage()
        {
            foreach (KeyValuePair<int, DevelopStage> pair in Stages)
            {
                DevelopStage d = pair.Value;
                // A stage with IFUnlock 1 never raises a stage red point.
                if (CanActiveByStage(d) && d.StageConfig.IFUnlock != 1)
                {
                    return true;
                }
            }

            return false;
        }

        //最新求点的红点显示
        public DevelopNode GetRedPointNode()
        {
            // Returns the first node in state 3 in Nodes enumeration order, or null if there is
            // none.
            foreach (KeyValuePair<int, DevelopNode> pair in Nodes)
            {
                DevelopNode d = pair.Value;
                if (d.CanActive)
                {
                    return d;
                }
            }

            return null;
        }

        public void ClearFoucs()
        {
            CurrentNode = null;
            CurrentStage = null;
        }

        public void SetFoucsNode(int fcousNodeConfigId)
        {
            foreach (KeyValuePair<int, DevelopNode> pair in Nodes)
            {
                DevelopNode d = pair.Value;
                // If no node matches, CurrentNode keeps its old value.
                if (d.PointConfig.TypeId == fcousNodeConfigId)
                {
                    CurrentNode = d;
                    break;
                }
            }
        }

        public void SetFoucsStage(int stageConfigId)
        {
            foreach (KeyValuePair<int, DevelopStage> pair in Stages)
            {
                DevelopStage d = pair.Value;
                if (d.StageConfig.TypeId == stageConfigId)
                {
                    CurrentStage = d;

                    // Focus moves to the stage's node in its first row, where x equals
                    // StartRowIndex (both 0-based). If no node matches, CurrentNode keeps its old
                    // value.
                    foreach (int pointId in d.StageConfig.PointList)
                    {
                        DevelopNode dn = Nodes[pointId];
                        if (dn.x == CurrentStage.StartRowIndex)
                        {
                            CurrentNode = dn;
                            return;
                        }
                    }
                    break;
                }
            }
        }

        //已经是激活的最后一个节点
        public DevelopStage GetLastActivedStage()
        {
            // Picks the highest Order among stages that are active or have IFUnlock 1. On equal
            // Order the first stage seen stays, and null is returned if none qualifies.
            int order = int.MinValue;
            DevelopStage lastDs = null;
            foreach (KeyValuePair<int, DevelopStage> pair in Stages)
            {
                DevelopStage d = pair.Value;
                if (d.Actived || d.StageConfig.IFUnlock == 1)
                {
                    if (d.StageConfig.Order > order)
                    {
                        order = d.StageConfig.Order;
                        lastDs = d;
                    }
                }
            }

            return lastDs;
        }

        public void OpenViewFromMainUI()
        {
            ContextBase<DevelopContext>.Instance.OpenView<DevelopView>();
            Debug.Log("DevelopDataManager.OpenViewFromMainUI");
        }

        public void OpenLearning()
        {
            // Only sets the flag; CloseView clears it.
            IsLearning = true;
        }

        public void CloseView()
        {
            // Resets learning and focus, returns pooled icons, closes the view and stops any
            // looping sound effect.
            IsLearning = false;
            ClearFoucs();
            ClearIconFo();
            ContextBase<DevelopContext>.Instance.CloseView<DevelopView>();
            AudioManager.Instance.StopEffectLoop();
            Debug.Log("DevelopDataManager.CloseView");
        }
    }
}
