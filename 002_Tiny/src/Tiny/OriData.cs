/*
 * Plain fields with no logic: a selected flag, entity id, position, rotation and parent transform.
 */
using UnityEngine;

namespace Tiny
{
    /// <summary>
    /// 选中已放置家具时它原来的位置，摆放不合法时据此放回
    /// </summary>
    public class OriData
    {
        public bool slted;
        public int eid;
        public Vector3 pos;
        public Vector3 rot;
        public Transform parTran;
    }
}
