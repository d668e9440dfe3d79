/*
 * Holds a resource loader and caches the rent tenant config table, keyed by int, fetched once at
 * construction.
 */
using System.Collections.Generic;
using Tiny;
using Tiny.Asset;
namespace HotFix_Project
{
	public class ActivityModel
	{
		ResourceLoader loader;
		Dictionary<int, Tiny.Config.RentTenantConfig> tenantConfigDic;

		public ActivityModel(ResourceLoader _loader)
		{
			loader = _loader;
			tenantConfigDic = Tiny.Singleton<Tiny.Config.ConfigManager>.Instance.GetDatas<Tiny.Config.RentTenantConfig>();
		}
	}
}
