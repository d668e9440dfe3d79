/*
 * Holds one building's unlock level, per-level experience costs and upgrade costs, and can only be
 * built through CreateFromJson because the constructor is private. CreateFromJson reads each field
 * from a JSON object, leaving absent numbers at 0 and absent collections empty rather than null.
 * ParseFromJson applies it to every member of a top-level JSON object and indexes the results by
 * Id.
 */
using System;
using System.Collections.Generic;
using Tiny.Config.Model;
using Tiny.Serialize;

namespace Tiny.Config
{
    public class BuildingBaseConfig
    {
        private BuildingBaseConfig()
        {
        }
        public int Id { get; set; }
        /// <summary>
        ///  能开放的相应等级
        /// </summary>
        public int PlayerLevel { get; set; }
        /// <summary>
        /// 升到这个等级所需的玩家等级和经验
        /// </summary>
        public SortedDictionary<int, int> LevelExpCost { get; set; }

        /// <summary>
        /// 升级所需卡牌 类型->数量
        /// </summary>
        public Dictionary<int, int> UpgradeCardCost { get; set; }
        /// <summary>
        /// 升级所需金币
        /// </summary>
        public int UpgradeGoldCost { get; set; }
        /// <summary>
        /// 升级所需钻石
        /// </summary>
        public int UpgradeDiamondCost { get; set; }

        /// <summary>
        /// 升级cd，单位s
        /// </summary>
        public int UpgradeCD { get; set; }

        /// <summary>
        /// 解锁等级（中级别解锁)
        /// </summary>
        public List<int> UnlockLevels { get; set; }

        /// <summary>
        /// Builds one record from a JSON object; Id and PlayerLevel stay 0 when their keys are
        /// missing.
        /// </summary>
        public static BuildingBaseConfig CreateFromJson(JsonNode jsonObject)
        {
            BuildingBaseConfig config = new BuildingBaseConfig();

            if (jsonObject.ContainsKey("Id"))
            {
                config.Id = jsonObject["Id"].AsInt;
            }

            if (jsonObject.ContainsKey("PlayerLevel"))
            {
                config.PlayerLevel = jsonObject["PlayerLevel"].AsInt;
            }

            // Created before the key check so the property is an empty dictionary, never null,
            // when the key is absent.
            config.LevelExpCost = new SortedDictionary<int, int>();
            if (jsonObject.ContainsKey("LevelExpCost"))
            {
                JsonNode levelExpCost = jsonObject["LevelExpCost"];
                //键值对输入
                string[] pairs = levelExpCost.AsString.Split('|');
                foreach (string pair in pairs)
                {
                    // Each pair is "key,value"; for example "1,100|2,250" gives {1:100, 2:250}. A
                    // pair without a comma makes the index 1 lookup throw, and a non-numeric or
                    // empty part makes int.Parse throw, so an empty string, which splits into one
                    // empty pair, also throws.
                    int key = int.Parse(pair.Split(',')[0]);
                    int value = int.Parse(pair.Split(',')[1]);

                    // SortedDictionary keeps entries in ascending key order whatever the input
                    // order, and Add throws on a repeated key.
                    config.LevelExpCost.Add(key, value);
                }
            }

            // Same "key,value|key,value" format as LevelExpCost, but held in an unordered
            // Dictionary; a repeated key also throws.
            config.UpgradeCardCost = new Dictionary<int, int>();
            if (jsonObject.ContainsKey("UpgradeCardCost"))
            {
                JsonNode upgradeCardCost = jsonObject["UpgradeCardCost"];
                //键值对输入
                string[] pairs = upgradeCardCost.AsString.Split('|');
                foreach (string pair in pairs)
                {
                    int key = int.Parse(pair.Split(',')[0]);
                    int value = int.Parse(pair.Split(',')[1]);

                    config.UpgradeCardCost.Add(key, value);
                }
            }

            // Each of the three costs is reset to 0 and replaced only when its key is present.
            config.UpgradeGoldCost = 0;
            if (jsonObject.ContainsKey("UpgradeGoldCost"))
            {
                JsonNode upgradeGoldCost = jsonObject["UpgradeGoldCost"];
                config.UpgradeGoldCost = upgradeGoldCost.AsInt;
            }

            config.UpgradeDiamondCost = 0;
            if (jsonObject.ContainsKey("UpgradeDiamondCost"))
            {
                JsonNode upgradeDiamondCost = jsonObject["UpgradeDiamondCost"];
                config.UpgradeDiamondCost = upgradeDiamondCost.AsInt;
            }

            config.UpgradeCD = 0;
            if (jsonObject.ContainsKey("UpgradeCD"))
            {
                JsonNode upgradeCD = jsonObject["UpgradeCD"];
                config.UpgradeCD = upgradeCD.AsInt;
            }

            config.UnlockLevels = new List<int>();
            if (jsonObject.ContainsKey("UnlockLevels"))
            {
                JsonNode unlockLevels = jsonObject["UnlockLevels"];
                // A plain list of ints separated by '|', for example "3|5|8" gives [3, 5, 8];
                // order and duplicates are kept.
                string[] levels = unlockLevels.AsString.Split('|');
                foreach (string level in levels)
                {
                    config.UnlockLevels.Add(int.Parse(level));
                }
            }

            return config;
        }

        /// <summary>
        /// Turns a JSON object whose members are building records into a lookup by Id; the member
        /// names themselves are not used.
        /// </summary>
        public static Dictionary<int, BuildingBaseConfig> ParseFromJson(JsonNode jsonObject)
        {
            Dictionary<int, BuildingBaseConfig> config = new Dictionary<int, BuildingBaseConfig>();

            Dictionary<string, JsonNode> forEachDic = jsonObject.AsObject;

            foreach (JsonNode node in forEachDic.Values)
            {
                BuildingBaseConfig buildingBase = CreateFromJson(node);

                // Add throws on two records with the same Id, including two that both lack Id and
                // so both hold 0.
                config.Add(buildingBase.Id, buildingBase);
            }

            return config;
        }
    }
}
