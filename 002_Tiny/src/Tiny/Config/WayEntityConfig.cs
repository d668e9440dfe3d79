/*
 * A serializable config row for moving way entities: type enum, speed, spawn point and a list of
 * model CRC strings.
 */
using System.Collections.Generic;
using Tiny.Gamelogic;
using UnityEngine;

namespace Tiny.Config
{
    [System.Serializable]
    public class WayEntityConfig : ConfigBase
    {
        public int TypeId;
        public WayMoveEntityType EntityTypeEnum;
        public float MoveSpeed;
        public Vector3 SpawnePointV3;
        public List<string> ModelCRCS;
    }
}
