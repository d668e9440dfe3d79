/*
 * A house of the city: its room id (= CityBuildingConfig id), the room inside it, its roof and
 * the highlight shown when it is picked. Made by BuildManager.CreateHouse from a house resource
 * name "<kind>_<w>x<d>_<roomId>".
 */
using HighlightingSystem;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class House : MonoBehaviour
    {
        public int roomId;
        public Highlighter highlighter;
        public GameObject roof;

        private Room m_room;
        public Room containRoom
        {
            get { return m_room; }
        }

        public RoomData roomData
        {
            get { return MonoSingleton<BuildModel>.Instance.GetRoomData(roomId); }
        }

        public CityBuildingConfig config
        {
            get { return ConfigManager.Instance.Get<CityBuildingConfig>(roomId); }
        }

        public void Init(int roomId, Vector2 cellCount)
        {
            this.roomId = roomId;
            highlighter = gameObject.AddComponent<Highlighter>();
            roof = new GameObject("Roof");
            roof.transform.SetParent(transform, false);
            GameObject roomGo = new GameObject("Room");
            roomGo.transform.SetParent(transform, false);
            m_room = roomGo.AddComponent<Room>();
            m_room.Init(roomId, cellCount);
        }

        /// <summary>
        /// 房内地面上不在家具占地内的随机一点(世界坐标)
        /// </summary>
        public Vector3 GetNavRandomPoint()
        {
            Vector3 point = Vector3.zero;
            for (int i = 0; i < 50; i++)
            {
                point = m_room.transform.TransformPoint(new Vector3(Random.Range(0f, m_room.size.x), 0, Random.Range(0f, m_room.size.y)));
                if (!m_room.ContainInFurniture(point))
                {
                    break;
                }
            }
            return point;
        }
    }
}
