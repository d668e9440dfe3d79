/*
 * Checks that the game's config tables load from the real asset folder and that the ids they hold
 * point at rows of other tables. Before each test, the constructor walks up from three start
 * folders until it finds 002_Tiny/Assets and sets Engine.AssetsFolder. All reads go through the
 * process-wide Singleton instances of ConfigDataLoader and ConfigManager, so state persists from
 * test to test. The first test loads every ConfigBase subtype explicitly. The other tests call Get
 * and GetDataList directly, without loading first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Tiny.Config;
using Tiny.Gamelogic;
using UnityEngine;
using Xunit;

namespace Tiny.Tests
{
    // The engine stand-in's asset loading is not thread-safe: run alone, not beside the game tests.
    [CollectionDefinition("Config tables", DisableParallelization = true)]
    public class ConfigTablesCollection
    {
    }

    [Collection("Config tables")]
    public class ConfigTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this search runs before every one. It
        /// tries the build output folder, then the working directory, then this source file's
        /// folder, climbing parent folders from each. The first match wins. If nothing matches,
        /// AssetsFolder keeps its previous value and nothing throws.
        /// </summary>
        public ConfigTests()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "002_Tiny", "Assets")))
                    {
                        Engine.AssetsFolder = Path.Combine(dir.FullName, "002_Tiny", "Assets");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path, so the search can start inside the
        /// source tree when tests run from a folder outside it.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// GetDataList is generic, so reflection closes it over a Type known only at runtime; the
        /// result is read through the non-generic IList.
        /// </summary>
        private static IList Rows(Type type)
        {
            MethodInfo getDataList = typeof(ConfigManager).GetMethod("GetDataList").MakeGenericMethod(type);
            return (IList)getDataList.Invoke(Singleton<ConfigManager>.Instance, null);
        }

        // Every table the preloader finds loads from its asset and is indexed by TypeId.
        [Fact]
        public void EveryTableLoadsAndIndexesByTypeId()
        {
            Type[] types = Tools.GetChildTypes(typeof(ConfigBase));
            // This makes the test fail if the type scan misses a known table, rather than pass
            // over an empty or short list.
            Assert.Contains(typeof(BuildingBaseConfig), types);
            foreach (Type type in types)
            {
                Singleton<ConfigDataLoader>.Instance.LoadConfig(type);
                Assert.True(Singleton<ConfigManager>.Instance.HasLoadConfig(type), type.Name);
                IList rows = Rows(type);
                FieldInfo typeId = type.GetField("TypeId");
                // GetField finds only a public field named TypeId. A table without one has no id
                // index, and its row list is expected to be empty.
                if (typeId == null)
                {
                    Assert.Empty(rows);
                    continue;
                }
                Assert.True(rows.Count > 0, type.Name + " has no rows");
                MethodInfo get = typeof(ConfigManager).GetMethod("Get").MakeGenericMethod(type);
                foreach (object row in rows)
                {
                    // Same, not Equal: Get must return the very object held in the list. For
                    // example, the row whose TypeId is 5 must come back from Get(5).
                    Assert.Same(row, get.Invoke(Singleton<ConfigManager>.Instance, new object[] { typeId.GetValue(row) }));
                }
            }
        }

        // InitConfig rows fill the static values the game reads directly.
        [Fact]
        public void InitConfigFillsItsStaticValues()
        {
            // A non-empty Value in this row shows that InitConfig was read. The following asserts
            // check the static fields filled from its rows.
            Assert.False(string.IsNullOrEmpty(Singleton<ConfigManager>.Instance.Get<InitConfig>(999).Value));
            Assert.Equal(50, InitConfig.vitality_max);
            Assert.Equal(3, InitConfig.player_taskRefreshLimit);
            Assert.Equal(10f, InitConfig.formula_par41);
            Assert.Equal(0.4f, InitConfig.FurnitureFair_Bargain_Scale3_scale);
            // The Value is parsed as an int and integer-divided by 60. The check passes only for
            // values 120 to 179, and a non-numeric Value makes int.Parse throw.
            Assert.Equal(2, int.Parse(Singleton<ConfigManager>.Instance.Get<InitConfig>(19).Value) / 60);
        }

        // The ids one table names are rows of the table they point at.
        [Fact]
        public void TablesReferToEachOther()
        {
            ConfigManager config = Singleton<ConfigManager>.Instance;
            foreach (BuildingBaseConfig building in config.GetDataList<BuildingBaseConfig>())
            {
                Assert.NotEmpty(building.buildUpgradeCfgDic);
                // Only the part of BuildCost before the first '_' is checked, as an ItemConfig id;
                // the rest of the string is not read here.
                Assert.NotNull(config.Get<ItemConfig>(int.Parse(building.BuildCost.Split('_')[0])));
                foreach (int service in building.ServiceId)
                {
                    // Each service a building lists must name that same building back and have a
                    // level-1 row in BuildingServiceLevelUpConfig.
                    Assert.Equal(building.TypeId, config.Get<RentRequireConfig>(service).BelongBuilding);
                    Assert.Contains(config.GetDataList<BuildingServiceLevelUpConfig>(), x => x.ServiceID == service && x.Level == 1);
                }
            }
            foreach (BuildingUpgradeConfig level in config.GetDataList<BuildingUpgradeConfig>())
            {
                BuildingBaseConfig building = config.Get<BuildingBaseConfig>(level.BuildingId);
                // buildUpgradeCfgDic is keyed by Level and must hold the loaded row itself, not a
                // copy.
                Assert.Same(level, building.buildUpgradeCfgDic[level.Level]);
                if (level.LevelId != 0)
                {
                    // A LevelId of 0 ends the chain. Any other value must be the row exactly one
                    // level higher: level 2 must link to a level-3 row.
                    Assert.Equal(level.Level + 1, config.Get<BuildingUpgradeConfig>(level.LevelId).Level);
                }
                if (building.Type == 1)
                {
                    // Only Type 1 buildings are checked. An empty UnlockServiceId splits into one
                    // empty part, which int.Parse rejects, so each such level needs at least one
                    // id.
                    foreach (string service in level.UnlockServiceId.Split(','))
                    {
                        Assert.Contains(int.Parse(service), building.ServiceId);
                    }
                }
                Assert.Contains(config.GetDataList<BuildingUpgradeDecConfig>(), x => x.BuildingId == level.BuildingId);
            }
            foreach (BuildingDecorationConfig decoration in config.GetDataList<BuildingDecorationConfig>())
            {
                // Every decoration must belong to a Type 2 building and name an existing
                // requirement row.
                Assert.Equal(2, config.Get<BuildingBaseConfig>(decoration.BuildingId).Type);
                Assert.NotNull(config.Get<RentRequireConfig>(decoration.RequireId));
            }
            foreach (CardConfig card in config.GetDataList<CardConfig>())
            {
                Assert.NotNull(config.Get<ItemConfig>(card.ItemId));
                // Each card's level dictionary must have key 1 holding a Level 1 row, and that
                // row's buff must exist.
                Assert.Equal(1, card.cardUpgradeCfgDic[1].Level);
                Assert.NotNull(config.Get<BUFFConfig>(card.cardUpgradeCfgDic[1].BuffId));
            }
            foreach (DevelopPointConfig point in config.GetDataList<DevelopPointConfig>())
            {
                // The link runs both ways: a point's stage must list the point back in its
                // PointList.
                Assert.Contains(point.TypeId, config.Get<DevelopStageConfig>(point.StageID).PointList);
                Assert.All(point.UnlockID, id => Assert.NotNull(config.Get<DevelopUnlockConfig>(id)));
            }
            foreach (ModuleType module in Enum.GetValues(typeof(ModuleType)))
            {
                // Every ModuleType value, cast to int, must be a ModuleUnlockConfig id.
                Assert.NotNull(config.Get<ModuleUnlockConfig>((int)module));
            }
            foreach (int guide in new[] { GuideId.stepThree_30001, GuideId.stepFour_40001, GuideId.stepFive_50001 })
            {
                // Per reads as "kind_id". A first part of "1" names a DevelopPointConfig id; any
                // other first part names a DevelopStageConfig id.
                string[] per = config.Get<GuideConfig>(guide).Per.Split('_');
                if (per[0] == "1")
                {
                    Assert.NotNull(config.Get<DevelopPointConfig>(int.Parse(per[1])));
                }
                else
                {
                    Assert.NotNull(config.Get<DevelopStageConfig>(int.Parse(per[1])));
                }
            }
            foreach (BoxConfig box in config.GetDataList<BoxConfig>())
            {
                Assert.NotNull(box.itemConfig);
                // Each rewardList entry is a string array whose first element must parse to an
                // ItemConfig id.
                Assert.All(box.rewardList, reward => Assert.NotNull(config.Get<ItemConfig>(int.Parse(reward[0]))));
            }
        }

        // The chest guide's chest (301001) holds, of the card that step 30007 levels up, the piece that unlocks it
        // and the pieces its level 1 needs: the level-up button is there right after the chest.
        [Fact]
        public void ChestGuidesChestLetsItsCardLevelUp()
        {
            ConfigManager config = Singleton<ConfigManager>.Instance;
            // Here Per is parsed whole as a CardConfig id, with no '_' split as in the guide loop
            // above.
            CardConfig card = config.Get<CardConfig>(int.Parse(config.Get<GuideConfig>(30007).Per));
            // Sums the counts (second element) of every chest entry whose first element matches
            // the card's item id as a string. For example, two entries with counts 3 and 2 give 5.
            int pieces = config.Get<BoxConfig>(301001).rewardList.Where(r => r[0] == card.ItemId.ToString()).Sum(r => int.Parse(r[1]));
            // One piece unlocks the card, and level 1 needs Nums more. With Nums 4, at least 5
            // pieces must be in the chest.
            Assert.True(pieces >= 1 + card.cardUpgradeCfgDic[1].Nums, pieces + " pieces");
        }

        // A trading point that needs a card (UnlockCondition "type_level") can be unlocked: a research node or stage
        // pays a card of that type, or a chest holding one.
        [Fact]
        public void ResearchPaysTheCardsTradingPointsNeed()
        {
            ConfigManager config = Singleton<ConfigManager>.Instance;
            List<int> paid = config.GetDataList<DevelopPointConfig>().SelectMany(p => p.UnlockRewardId)
                .Concat(config.GetDataList<DevelopStageConfig>().SelectMany(s => s.UnlockRewardId)).ToList();
            // Ids that are also BoxConfig rows add their contents, one level deep only. The ToList
            // copy is needed because AddRange would otherwise enumerate paid while it grows.
            paid.AddRange(paid.Select(id => config.Get<BoxConfig>(id)).Where(b => b != null).SelectMany(b => b.rewardList.Select(r => int.Parse(r[0]))).ToList());
            foreach (TradingPointConfig point in config.GetDataList<TradingPointConfig>().Where(t => t.unlockCardLevel > 0))
            {
                // The point passes if any card of its unlockCardType has an item id in the paid
                // list; the card's level is not compared.
                Assert.Contains(config.GetDataList<CardConfig>(), c => c.Type == point.unlockCardType && paid.Contains(c.ItemId));
            }
        }

        // The rows the game's jobs look up through other rows, in the form the reading code splits them.
        [Fact]
        public void JobsFindTheRowsTheyLookUp()
        {
            ConfigManager config = Singleton<ConfigManager>.Instance;
            // Demands, tasks and research pay exp (item 97000) besides the demand's first entry, coin.
            foreach (RentRequireConfig require in config.GetDataList<RentRequireConfig>())
            {
                Assert.StartsWith("98000_", require.RequireReward);
                // The leading comma means exp must be a later entry, never the first one.
                Assert.Contains(",97000_", require.RequireReward);
                // The range is inclusive: both 0 and 100 pass.
                Assert.InRange(require.ExtraRequireRandom, 0, 100);
            }
            // At least one row must have a nonzero ExtraRequireRandom and an ExtraBuildingId that
            // resolves, so that branch is reachable.
            Assert.Contains(config.GetDataList<RentRequireConfig>(), r => r.ExtraRequireRandom > 0 && config.Get<BuildingBaseConfig>(r.ExtraBuildingId) != null);
            Assert.All(config.GetDataList<TaskListConfig>(), t => Assert.StartsWith("97000_", t.ItemReward));
            Assert.All(config.GetDataList<DevelopPointConfig>(), p => Assert.Contains(GameConst.ITEM_TYPE_ID_EXP, p.UnlockRewardId));
            // A research node's detail names what it unlocks (the third '#' part).
            Assert.All(config.GetDataList<DevelopUnlockConfig>(), u => Assert.False(string.IsNullOrWhiteSpace(u.Desc2) || string.IsNullOrWhiteSpace(u.Desc4)));
            // The renovation's task button opens the list of a goal's first item, or of its item type where that is -1.
            Assert.All(config.GetDataList<TaskBuildGoalConfig>(), g => Assert.NotEmpty(g.GoalItemID));
            // Fit-ups name two furniture positions of the house their apartment shows.
            foreach (BuildingDecorationConfig decoration in config.GetDataList<BuildingDecorationConfig>())
            {
                // The building's Prefabs string must parse to a CityBuildingConfig id, and the
                // decoration must name exactly two positions.
                Assert.NotNull(config.Get<CityBuildingConfig>(int.Parse(config.Get<BuildingBaseConfig>(decoration.BuildingId).Prefabs)));
                Assert.Equal(2, decoration.PositionId.Count);
            }
            // Renovation, principal and exhibition tasks open their house; develop nodes give develop tasks.
            foreach (TaskListConfig task in config.GetDataList<TaskListConfig>().FindAll(t => t.TaskType == 1 || t.TaskType == 3 || t.TaskType == 6))
            {
                // Task types 1, 3 and 6 must link to an existing house and carry a non-empty
                // BuildItemLimit.
                Assert.NotNull(config.Get<CityBuildingConfig>(task.LinkHouse));
                Assert.NotEmpty(task.BuildItemLimit);
            }
            foreach (DevelopPointConfig point in config.GetDataList<DevelopPointConfig>())
            {
                // UnlockTask and TaskSkipID are paired by index, so their lengths must match. Each
                // unlock task must be of type 5.
                Assert.Equal(point.UnlockTask.Count, point.TaskSkipID.Count);
                Assert.All(point.UnlockTask, id => Assert.Equal(5, config.Get<TaskListConfig>(id).TaskType));
                Assert.All(point.TaskSkipID, id => Assert.NotNull(config.Get<SkipConfigData>(id)));
            }
            // Without this, the loop above would pass even if no node unlocked any task.
            Assert.Contains(config.GetDataList<DevelopPointConfig>(), p => p.UnlockTask.Count > 0);
            // Pavilions: the guide's first hall 1001, the home's condition and skip, the chain and the tasks.
            Assert.Equal(1, config.Get<PavilionConfig>(1001).ChallengeType);
            foreach (PavilionConfig pavilion in config.GetDataList<PavilionConfig>())
            {
                if (pavilion.ChallengeType == 2)
                {
                    // ChallengeType 2 halls skip the chain checks below. Their UnlockCond must be
                    // a hall, and their skip row's Par must parse to a hall id.
                    Assert.NotNull(config.Get<PavilionConfig>(pavilion.UnlockCond));
                    Assert.NotNull(config.Get<PavilionConfig>(int.Parse(config.Get<SkipConfigData>(pavilion.SkipId).Par)));
                    continue;
                }
                // For other halls, a NextChallengeId of 0 ends the chain, and each hall's linked
                // task must be of type 6.
                Assert.True(pavilion.NextChallengeId == 0 || config.Get<PavilionConfig>(pavilion.NextChallengeId) != null);
                Assert.Equal(6, config.Get<TaskListConfig>(pavilion.LinkTask).TaskType);
            }
            // The first hall's task waits for its guide: not a building a new player already has.
            TaskListConfig firstHall = config.Get<TaskListConfig>(config.Get<PavilionConfig>(1001).LinkTask);
            // This fails only when both hold: the task targets unLocakIdStore, and the building it
            // names has Initial set to 1.
            Assert.False(firstHall.TaskTarget == (int)Tiny.Gamelogic.ExhibitionTaskType.unLocakIdStore
                         && config.Get<BuildingBaseConfig>(firstHall.TaskObject).Initial == 1);
        }
    }
}
