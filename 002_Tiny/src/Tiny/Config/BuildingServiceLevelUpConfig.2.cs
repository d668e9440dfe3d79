/*
 * Defines one service level-up record and its JSON loading. CreateFromJson fills a record and
 * ParseFromJson collects every member of a JSON object into a dictionary keyed by the record's Key
 * value.
 */
using Tiny.Serialize;
using System.Collections.Generic;
using Tiny.Config.Model;

namespace Tiny.Config
{
	public partial class BuildingServiceLevelUpConfig
	{
		public BuildingServiceLevelUpConfig()
		{
		}

		public int Key { get; set; } 
		public int CurLV { get; set; } 
		/// <summary>
		/// 等级所需经验
		/// </summary>
		public int Exp { get; set; } 
		public int Cost1 { get; set; } 
		public int Cost2 { get; set; } 
		public int ResCounter1 { get; set; } 
		public int ResCounter2 { get; set; } 
		public float ItemCD { get; set; } 
		
		public static BuildingServiceLevelUpConfig CreateFromJson(JsonNode jsonObject)
		{
			BuildingServiceLevelUpConfig config = new BuildingServiceLevelUpConfig();
			// Key through ResCounter2 are read with no ContainsKey check; only ItemCD is optional.
			config.Key = jsonObject["Key"].AsInt;
			config.CurLV = jsonObject["CurLV"].AsInt;
			config.Exp = jsonObject["Exp"].AsInt;
			config.Cost1 = jsonObject["Cost1"].AsInt;
			config.Cost2 = jsonObject["Cost2"].AsInt;
			config.ResCounter1 = jsonObject["ResCounter1"].AsInt;
			config.ResCounter2 = jsonObject["ResCounter2"].AsInt;
			if (jsonObject.ContainsKey("ItemCD"))
			{
				// ItemCD is the only float field and stays 0 when the key is missing.
				config.ItemCD = jsonObject["ItemCD"].AsFloat;
			}
			return config;
		}

		public static Dictionary<int, BuildingServiceLevelUpConfig> ParseFromJson(JsonNode jsonObject)
		{
			Dictionary<int, BuildingServiceLevelUpConfig> config = new Dictionary<int, BuildingServiceLevelUpConfig>();
			Dictionary<string, JsonNode> forEachDic = jsonObject.AsObject;
			foreach (JsonNode node in forEachDic.Values)
			{
				BuildingServiceLevelUpConfig buildingServiceLevelUp = CreateFromJson(node);
				// Add throws if two records share the same Key, so Key must be unique across the
				// JSON object.
				config.Add(buildingServiceLevelUp.Key, buildingServiceLevelUp);
			}
			return config;
		}
	}
}
