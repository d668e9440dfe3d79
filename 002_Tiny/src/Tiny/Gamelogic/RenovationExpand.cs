/*
 * Builds the ordered furniture list for one sub-category of the renovation screen, and drives the
 * "new" red-point markers on the major and sub category buttons. SortOrder groups item configs by
 * ItemType and orders the groups by their configured rank. It orders items within a group by
 * UseCost, then moves locked items to the end. It reuses instance-level collections, so each call
 * overwrites the list returned by the previous one. The red-point methods share a caller-owned
 * list of NewItemData entries: ShowTypeRedPoint adds to it, the Set methods rebuild button markers
 * from it, and JudgeTypeRedPoint hides a marker only once no entry for that category is left.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Tiny.Asset;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class RenovationExpand
    {
        /// <summary>
        /// Result of SortOrder, cleared and refilled on every call, so a list a caller kept from an
        /// earlier call changes too.
        /// </summary>
        private List<BuildItemConfig> itemList = new List<BuildItemConfig>();
        /// <summary>
        /// Matching configs grouped by ItemType, rebuilt on each SortOrder call before the groups
        /// are ordered.
        /// </summary>
        private Dictionary<string, List<BuildItemConfig>> cacheDic = new Dictionary<string, List<BuildItemConfig>>();
        private List<ItemSortData> sortList = new List<ItemSortData>();
        /// <summary>
        /// In Apt mode only the ids in taskConfig.BuildItemLimit are considered; otherwise every
        /// BuildItemConfig is. A config is added once per occurrence of subIndex in its SortType2,
        /// so a repeated value lists it twice.
        /// </summary>
        public List<BuildItemConfig> SortOrder(TaskListConfig taskConfig, int subIndex)
        {
            Dictionary<int, BuildItemConfig> buildItemDic = Singleton<ConfigManager>.Instance.GetDatas<BuildItemConfig>();
            itemList.Clear();
            cacheDic.Clear();
            
            if (MonoSingleton<BuildManager>.Instance.limitType != LimitType.Apt)
            {
                foreach (var config in buildItemDic.Values)
                {
                    foreach (var index in config.SortType2)
                    {
                        if (index == subIndex)
                        {
                            if (!cacheDic.ContainsKey(config.ItemType))
                            {
                                List<BuildItemConfig> configList = new List<BuildItemConfig>();
                                cacheDic.Add(config.ItemType, configList);
                            }
                            cacheDic[config.ItemType].Add(config);
                        }
                    }
                }
            }
            else
            {
                foreach (var id in taskConfig.BuildItemLimit)
                {
                    // The indexer throws KeyNotFoundException if a limit id has no config entry.
                    BuildItemConfig config = buildItemDic[id];
                    foreach (var index in config.SortType2)
                    {
                        if (index == subIndex)
                        {
                            if (!cacheDic.ContainsKey(config.ItemType))
                            {
                                List<BuildItemConfig> configList = new List<BuildItemConfig>();
                                cacheDic.Add(config.ItemType, configList);
                            }
                            cacheDic[config.ItemType].Add(config);
                        }
                    }
                }
            }
            
            sortList.Clear();
            foreach (var list in cacheDic)
            {
                // Every ItemType that matched must have a rank in sortOrderDic, or this indexer
                // throws.
                int order = MonoSingleton<BuildModel>.Instance.buildInitData.sortOrderDic[list.Key];
                ItemSortData data = new ItemSortData();
                data.index = order;
                data.str = list.Key;
                sortList.Add(data);
                // Cheapest first within each type group; the groups keep their own order until the
                // sort below.
                list.Value.Sort((a, b) => a.UseCost.CompareTo(b.UseCost));
            }

            // Lower rank first; for example, types with ranks 3 and 1 place the rank-1 group
            // first.
            sortList.Sort((a, b) => a.index.CompareTo(b.index));

            foreach (var item in sortList)
            {
                itemList.AddRange(cacheDic[item.str]);
            }

            // Stable partition that runs exactly count times: a locked item at the cursor is moved
            // to the end without advancing the cursor, and an unlocked one advances it. For [A
            // locked, B unlocked, C locked], the steps give [B,C,A], then the cursor moves past B,
            // then C moves to give [B,A,C]. Locked items keep their relative order.
            int count = itemList.Count;
            int cacheCount = 0;
            for (int i = 0; i < count; i++)
            {
                BuildItemConfig config = itemList[cacheCount];
                if (!config.unlock)
                {
                    itemList.RemoveAt(cacheCount);
                    itemList.Add(config);
                }
                else
                {
                    cacheCount++;
                }
            }
            
            return itemList;
        }

        /// <summary>
        /// Outside Apt mode this is always false. In Apt mode it is true only when none of the
        /// task's allowed items lists majorId in SortType1. The break leaves only the inner loop,
        /// so later ids are still scanned after a match.
        /// </summary>
        public bool NotItemInMajor(TaskListConfig taskConfig, int majorId)
        {
            if (MonoSingleton<BuildManager>.Instance.limitType != LimitType.Apt)
            {
                return false;
            }
            bool isFind = false;
            Dictionary<int, BuildItemConfig> buildItemDic = Singleton<ConfigManager>.Instance.GetDatas<BuildItemConfig>();
            foreach (var id in taskConfig.BuildItemLimit)
            {
                BuildItemConfig config = buildItemDic[id];
                foreach (var type in config.SortType1)
                {
                    if (type == majorId)
                    {
                        isFind = true;
                        break;
                    }
                }
            }

            return !isFind;
        }

        /// <summary>
        /// Same test as NotItemInMajor, checked against SortType2 for a sub category id.
        /// </summary>
        public bool NotItemInSub(TaskListConfig taskConfig, int subId)
        {
            if (MonoSingleton<BuildManager>.Instance.limitType != LimitType.Apt)
            {
                return false;
            }
            bool isFind = false;
            Dictionary<int, BuildItemConfig> buildItemDic = Singleton<ConfigManager>.Instance.GetDatas<BuildItemConfig>();
            foreach (var id in taskConfig.BuildItemLimit)
            {
                BuildItemConfig config = buildItemDic[id];
                foreach (var type in config.SortType2)
                {
                    if (type == subId)
                    {
                        isFind = true;
                        break;
                    }
                }
            }

            return !isFind;
        }

        /// <summary>
        /// Hides every major button's marker, then shows it again for each button whose index
        /// equals some entry's majorId. Without the first loop, markers for categories with no new
        /// items left would stay visible.
        /// </summary>
        public void SetMajorTypeRedPoint(List<TypeBtnData> majorList, List<NewItemData> itemList)
        {
            //装修比赛不需要new标识
            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }
            foreach (var data in majorList)
            {
                UIUtil.SetScaleHide(data.redPoint);
            }
            foreach (var item in itemList)
            {
                foreach (var majorData in majorList)
                {
                    if (majorData.index.Equals(item.majorId))
                    {
                        UIUtil.SetScaleShow(majorData.redPoint);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same rebuild as SetMajorTypeRedPoint, matching button index against each entry's subId.
        /// </summary>
        public void SetSubTypeRedPoint(List<TypeBtnData> subList, List<NewItemData> itemList)
        {
            //装修比赛不需要new标识
            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }
            foreach (var data in subList)
            {
                UIUtil.SetScaleHide(data.redPoint);
            }
            foreach (var item in itemList)
            {
                foreach (var subData in subList)
                {
                    if (subData.index.Equals(item.subId))
                    {
                        UIUtil.SetScaleShow(subData.redPoint);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the item as new and records only the first SortType1 and SortType2 values as its
        /// categories, so an item listed under several categories lights only the first of each. It
        /// then shows the item's marker and the matching buttons' markers.
        /// </summary>
        public void ShowTypeRedPoint(List<TypeBtnData> majorList, List<TypeBtnData> subList, List<NewItemData> itemList, ItemObjData item)
        {
            item.isNew = true;
            UIUtil.SetScaleShow(item.redPoint);
            NewItemData data = new NewItemData();
            data.id = item.id;
            data.majorId = item.config.SortType1[0];
            data.subId = item.config.SortType2[0];
            itemList.Add(data);
            
            foreach (var majorData in majorList)
            {
                if (majorData.index.Equals(item.config.SortType1[0]))
                {
                    UIUtil.SetScaleShow(majorData.redPoint);
                    break;
                }
            }
            
            foreach (var subData in subList)
            {
                if (subData.index.Equals(item.config.SortType2[0]))
                {
                    UIUtil.SetScaleShow(subData.redPoint);
                    break;
                }
            }
        }

        /// <summary>
        /// The early returns mean a still-new item sharing the sub category keeps both markers. The
        /// major marker is checked only after the sub marker has been hidden. The entry for this
        /// item must already be gone from itemList, or the first check returns at once.
        /// </summary>
        public void JudgeTypeRedPoint(List<TypeBtnData> majorList, List<TypeBtnData> subList, List<NewItemData> itemList, ItemObjData item)
        {
            //装修比赛不需要new标识
            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }
            if (itemList.FindIndex((a) => {return a.subId.Equals(item.config.SortType2[0]);}) >= 0)
            {
                return;
            }
            UIUtil.SetScaleHide(subList.Find((a) => {return a.index.Equals(item.config.SortType2[0]);}).redPoint);
            
            if (itemList.FindIndex((a) => {return a.majorId.Equals(item.config.SortType1[0]);}) >= 0)
            {
                return;
            }
            UIUtil.SetScaleHide(majorList.Find((a) => {return a.index.Equals(item.config.SortType1[0]);}).redPoint);
        }
    }

    /// <summary>
    /// Pairs an ItemType key (str) with its rank from sortOrderDic (index) so SortOrder can sort
    /// the groups.
    /// </summary>
    public class ItemSortData
    {
        public int index;
        public string str;
    }
}
