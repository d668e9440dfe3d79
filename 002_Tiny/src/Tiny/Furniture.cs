/*
 * One piece of a room: a catalogue item (BuildItemConfig) placed by the player, the floor or a
 * wall. Its footprint on the floor comes from BuildItemConfig.Size "w_d" (metres) and turns with
 * the item; paintable pieces keep one paint id per face (child objects Face1, Face2). A tap on it
 * goes to BuildManager. Items that tenants use get a way point in front of them.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Tiny
{
    public class Furniture : MonoBehaviour, IPointerClickHandler
    {
        public int eId;
        /// <summary>
        /// 结构类型 (FurnitureType)
        /// </summary>
        public int typeId;
        public BuildItemConfig itemConfig;
        /// <summary>
        /// 进入装修前就在房间里
        /// </summary>
        public bool isOri;
        public FurnitureState state;
        public List<Transform> stateWayPoints = new List<Transform>();
        /// <summary>
        /// 各面的粉刷物品Id
        /// </summary>
        public List<int> paintIds = new List<int>();
        /// <summary>
        /// 占地大小(米) x宽 y深
        /// </summary>
        public Vector2 size = Vector2.one;

        public void Init(int eId, FurnitureType type, BuildItemConfig config, int faceCount)
        {
            this.eId = eId;
            typeId = (int)type;
            itemConfig = config;
            if (config != null && !string.IsNullOrEmpty(config.Size))
            {
                string[] sizeArray = config.Size.Split('_');
                size = new Vector2(float.Parse(sizeArray[0]), float.Parse(sizeArray[1]));
            }
            for (int i = 0; i < faceCount; i++)
            {
                GameObject face = new GameObject("Face" + (i + 1));
                face.transform.SetParent(transform, false);
            }
            if (type == FurnitureType.None)
            {
                GameObject point = new GameObject("WayPoint");
                point.transform.SetParent(transform, false);
                point.transform.localPosition = new Vector3(0, 0, size.y * 0.5f + 0.5f);
                stateWayPoints.Add(point.transform);
            }
        }

        public void SetState(FurnitureState state)
        {
            this.state = state;
        }

        /// <summary>
        /// 占地范围(房间坐标 x,z)
        /// </summary>
        public Rect GetArea()
        {
            bool turn = Mathf.RoundToInt(transform.localEulerAngles.y / 90f) % 2 != 0;
            float w = turn ? size.y : size.x;
            float d = turn ? size.x : size.y;
            Vector3 pos = transform.localPosition;
            return new Rect(pos.x - w * 0.5f, pos.z - d * 0.5f, w, d);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            MonoSingleton<BuildManager>.Instance.ClickFurniture(this);
        }
    }
}
