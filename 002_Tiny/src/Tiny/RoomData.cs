/*
 * Plain room record; both lists start empty rather than null, so a new instance can be filled with
 * Add directly.
 */
using System.Collections.Generic;
using Tiny.Gamelogic;

namespace Tiny
{
    /// <summary>
    /// 服务器存的一个房间：装修花费、家具、粉刷
    /// </summary>
    public class RoomData
    {
        public int roomId;
        public int cost;
        public List<FurnitureData> furnitureDataList = new List<FurnitureData>();
        public List<PaintData> paintDataList = new List<PaintData>();
    }
}
