/*
 * Boxes one Vector3 in a class, so every holder of the object shares its value.
 */
using UnityEngine;

namespace Tiny.DTween
{
    /// <summary>
    /// 可被补间修改的Vector3容器(补间改写vtr，持有者读取)
    /// </summary>
    public class tVector3
    {
        public Vector3 vtr;
    }
}
