/*
 * Defines the decoration record and its JSON loading: CreateFromJson fills one record, and
 * ParseFromJson indexes every member of a JSON object by the record's Id.
 */
using Tiny.Serialize;
using System.Collections.Generic;
using Tiny.Config.Model;

namespace Tiny.Config
{
	public partial class BuildingDecorationConfig
	{
		public BuildingDecorationConfig()
		{
		}

		public int Id { get; set; } 
		public string ModelPath { get; set; } 
		public int Weight { get; set; } 
		public int CD { get; set; } 
		
		public static BuildingDecorationConfig CreateFromJson(JsonNode jsonObject)
		{
			BuildingDecorationConfig config = new BuildingDecorationConfig();
			// Id and ModelPath are read without a ContainsKey check, while Weight and CD are read
			// only when present and otherwise stay 0.
			config.Id = jsonObject["Id"].AsInt;
			config.ModelPath = jsonObject["ModelPath"].AsString;
			if (jsonObject.ContainsKey("Weight"))
			{
				config.Weight = jsonObject["Weight"].AsInt;
			}
			if (jsonObject.ContainsKey("CD"))
			{
				config.CD = jsonObject["CD"].AsInt;
			}
			return config;
		}

		public static Dictionary<int, BuildingDecorationConfig> ParseFromJson(JsonNode jsonObject)
		{
			Dictionary<int, BuildingDecorationConfig> config = new Dictionary<int, BuildingDecorationConfig>();
			Dictionary<string, JsonNode> forEachDic = jsonObject.AsObject;
			foreach (JsonNode node in forEachDic.Values)
			{
				BuildingDecorationConfig buildingDecoration = CreateFromJson(node);
				// Add throws on a repeated Id; the JSON member names are ignored.
				config.Add(buildingDecoration.Id, buildingDecoration);
			}
			return config;
		}
	}
}
