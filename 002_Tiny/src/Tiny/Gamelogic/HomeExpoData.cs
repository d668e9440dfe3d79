/*
 * Holds one expo stall's state, its StallConfig and the goods on display, plus each goods entry's
 * sell state, slot Index, discount and FurnitureFairConfig. Goods are appended with AddGoods and
 * found again by their Index.
 */
using System.Collections.Generic;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 创建家装博览数据
    /// </summary>
    public class HomeExpoData
    {
        public int Id;
        public StallConfig ConfigData;
        public List<HomeExpoGoodsData> Goods = new List<HomeExpoGoodsData>();
        public float SayTimeCounter = float.MaxValue;

        public HomeExpoData(int id, StallConfig configData)
        {
            Id = id;
            ConfigData = configData;
        }
        public void AddGoods(HomeExpoGoodsData gd)
        {
            Goods.Add(gd);
        }
        /// <summary>
        /// Searches by slot Index, not by Id. Returns the first match in insertion order, or null
        /// when no goods occupy that slot.
        /// </summary>
        public HomeExpoGoodsData GetGoods(int index)
        {
            for (int i = 0; i < Goods.Count; i++)
            {
                HomeExpoGoodsData goods = Goods[i];
                if (goods.Index == index)
                {
                    return goods;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// 创建家装陈列物品数据
    /// </summary>
    public class HomeExpoGoodsData
    {
        public int Id;
        public GoodsSellStateType SellState;
        public int Index;
        public FurnitureFairConfig ConfigData;
        public float Discount;
        /// <summary>
        /// Resolves the config through ConfigManager by id; the other constructor takes an already
        /// loaded config.
        /// </summary>
        public HomeExpoGoodsData(int id, int configId)
        {
            Id = id;
            ConfigData = ConfigManager.Instance.Get<FurnitureFairConfig>(configId);
        }
        public HomeExpoGoodsData(int id, FurnitureFairConfig configData)
        {
            Id = id;
            ConfigData = configData;
        }
    }
}
