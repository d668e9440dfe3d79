/*
 * A serializable config row placing one Vector3 point for a WayMoveEntityType.
 */
using Tiny.Gamelogic;
using UnityEngine;

namespace Tiny.Config
{
    [System.Serializable]
    public class WayPointConfig : ConfigBase
    {
        public int TypeId;
        public WayMoveEntityType EntityTypeEnum;
        public Vector3 PointV3;
    }
}
