/*
 * Defines one decoration upgrade record and its JSON loading. CreateFromJson fills a record and
 * ParseFromJson collects every member of a JSON object into a dictionary keyed by Level; the
 * private constructor leaves CreateFromJson as the only way to build one.
 */
using System.Collections.Generic;
using Tiny.Config.Model;
using Tiny.Serialize;

namespace Tiny.Config
{
    public class BuildingUpgradeDecConfig
    {
        private BuildingUpgradeDecConfig()
        {
        }

        public int Level { get; set; }

        public int ClearCD { get; set; }
        /// <summary>
        /// 美观度平稳期CD
        /// </summary>
        public int BeautyPeriodCD { get; set; }

        /// <summary>
        /// A public field, left null when the JSON has no DescriptionShow.
        /// </summary>
        public string DescriptionShow;
        
        public static BuildingUpgradeDecConfig CreateFromJson(JsonNode jsonObject)
        {
            BuildingUpgradeDecConfig config = new BuildingUpgradeDecConfig();

            // Level and ClearCD are read unconditionally, while BeautyPeriodCD stays 0 when its
            // key is absent.
            config.Level = jsonObject["Level"].AsInt;
            config.ClearCD = jsonObject["ClearCD"].AsInt;
            if (jsonObject.ContainsKey("BeautyPeriodCD"))
            {
                config.BeautyPeriodCD = jsonObject["BeautyPeriodCD"].AsInt;
            }
            if (jsonObject.ContainsKey("DescriptionShow"))
            {
                config.DescriptionShow = jsonObject["DescriptionShow"].AsString;
            }
            return config;
        }

        public static Dictionary<int, BuildingUpgradeDecConfig> ParseFromJson(JsonNode jsonObject)
        {
            Dictionary<int, BuildingUpgradeDecConfig> config = new Dictionary<int, BuildingUpgradeDecConfig>();

            Dictionary<string, JsonNode> forEachDic = jsonObject.AsObject;

            foreach (JsonNode node in forEachDic.Values)
            {
                BuildingUpgradeDecConfig service = CreateFromJson(node);

                // Keyed by Level; a repeated Level makes Add throw.
                config.Add(service.Level, service);
            }

            return config;
        }
    }
}
