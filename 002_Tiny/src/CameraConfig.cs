/*
 * Holds inspector-editable camera tuning: swipe and pinch speeds, a height range on Y, and
 * boundary ranges on X and Z.
 */
using UnityEngine;

public class CameraConfig : MonoBehaviour
{
   [Header("滑动速度")]
   public float swipeSpeed = 3;
   [Header("缩放速度")]
   public float pinchSpeed = 5;
   [Header("最低高度限制")]
   public float minY = 30;
   [Header("最高高度限制")]
   public float maxY = 80f;

   [Header("左边边界限制")]
   public float minX = -60;
   [Header("右边边界限制")]
   public float maxX = 20;
   [Header("下边边界限制")]
   public float minZ = -70;
   [Header("上边边界限制")]
   public float maxZ = 150;
}
