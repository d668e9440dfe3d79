/*
 * Defines one building upgrade record and its JSON loading. CreateFromJson fills a record and
 * ParseFromJson collects every member of a JSON object into a dictionary keyed by Level; the
 * private constructor leaves CreateFromJson as the only way to build one.
 */
using System.Collections.Generic;
using Tiny.Config.Model;
using Tiny.Serialize;

namespace Tiny.Config
{
    public class BuildingUpgradeConfig
    {
        private BuildingUpgradeConfig()
        {
        }

        public int Level { get; set; }

        public int ClearCD { get; set; }

        public float AddExpRate { get; set; }

        public float ReduceCdRate { get; set; }

        /// <summary>
        /// A public field rather than a property, and left null when the JSON has no
        /// DescriptionShow.
        /// </summary>
        public string DescriptionShow;
        
        public static BuildingUpgradeConfig CreateFromJson(JsonNode jsonObject)
        {
            BuildingUpgradeConfig config = new BuildingUpgradeConfig();

            // Level and ClearCD are read without a ContainsKey check; the two rates stay 0 when
            // their keys are absent.
            config.Level = jsonObject["Level"].AsInt;
            config.ClearCD = jsonObject["ClearCD"].AsInt;
            if (jsonObject.ContainsKey("AddExpRate"))
            {
                config.AddExpRate = jsonObject["AddExpRate"].AsFloat;
            }
            if (jsonObject.ContainsKey("ReduceCdRate"))
            {
                config.ReduceCdRate = jsonObject["ReduceCdRate"].AsFloat;
            }
            if (jsonObject.ContainsKey("DescriptionShow"))
            {
                config.DescriptionShow = jsonObject["DescriptionShow"].AsString;
            }
            return config;
        }

        public static Dictionary<int, BuildingUpgradeConfig> ParseFromJson(JsonNode jsonObject)
        {
            Dictionary<int, BuildingUpgradeConfig> config = new Dictionary<int, BuildingUpgradeConfig>();

            Dictionary<string, JsonNode> forEachDic = jsonObject.AsObject;

            foreach (JsonNode node in forEachDic.Values)
            {
                BuildingUpgradeConfig service = CreateFromJson(node);

                // Records are keyed by Level, so two entries with the same Level make Add throw.
                config.Add(service.Level, service);
            }

            return config;
        }
    }
}
