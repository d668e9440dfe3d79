/*
 * Holds the camera to move, and Awake takes this object's own Camera if none was assigned.
 * MoveToPos jumps there at once with no easing, so the viewing depth never changes.
 */
using UnityEngine;

namespace Tiny.Battle
{
    /// <summary>
    /// 2D地图相机(标签"2DCamera")：观察相机，移动到指定位置
    /// </summary>
    public class TouchMoveCamera2D : MonoBehaviour
    {
        public Camera eyeCamera;

        void Awake()
        {
            if (eyeCamera == null)
            {
                eyeCamera = GetComponent<Camera>();
            }
        }

        /// <summary>
        /// 相机平移到目标的x,y，保持相机的z
        /// </summary>
        public void MoveToPos(Vector3 pos)
        {
            Vector3 p = eyeCamera.transform.position;
            eyeCamera.transform.position = new Vector3(pos.x, pos.y, p.z);
        }
    }
}
