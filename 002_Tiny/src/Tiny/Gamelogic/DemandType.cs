/*
 * These are integer constants, not an enum; BUILD and HouseChange share the value 1000.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// DemandDetail.demandType: 1000 公寓装修需求, 2000 商业建筑服务需求
    /// </summary>
    public class DemandType
    {
        public const int BUILD = 1000;
        public const int HouseChange = 1000;
        public const int PRO = 2000;
    }
}
