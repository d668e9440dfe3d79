/*
 * Six float totals, one per attribute, all zero on construction; nothing here computes or updates
 * them.
 */
namespace Tiny
{
    /// <summary>
    /// 一个房间所有家具与粉刷的属性合计 (BuildItemConfig)
    /// </summary>
    public class RoomAttributeData
    {
        public float totalComfort;
        public float totalTechnology;
        public float totalEntertainment;
        public float totalNatural;
        public float totalArt;
        public float totalSport;
    }
}
