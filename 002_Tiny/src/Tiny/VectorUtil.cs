/*
 * Component-wise Vector2 and Vector3 arithmetic, rotation, forward and inverse per-axis
 * interpolation, and reading the current pointer position; UIUtil's anchor offsets rely on
 * Vector2Multiply.
 */
using UnityEngine;

namespace Tiny
{
    public class VectorUtil
    {
        public static Vector2 GetTouchPos()
        {
            // On Android and iOS players the first touch is read, so at least one touch must be
            // active; other platforms use the mouse.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Input.GetTouch(0).position;
            }
            else
            {
                return Input.mousePosition;
            }
        }

        public static Vector2 Vector2Multiply(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        public static Vector2 Vector2Divide(Vector2 a, Vector2 b)
        {
            // Zero components in b give infinite or NaN results rather than an exception.
            return new Vector2(a.x / b.x, a.y / b.y);
        }

        public static Vector2 Vector2Rotate(Vector2 a, float angle)
        {
            // Rotates counterclockwise by angle degrees around z.
            return Quaternion.Euler(0, 0, angle) * a;
        }

        public static Vector3 Vector3Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 Vector3Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        public static Vector3 Vector3ABS(Vector3 a)
        {
            return new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
        }

        /// <summary>
        /// 求val相对于min和max的插值系数
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static float ToFloatLerpT(float min, float max, float val)
        {
            // Example: min 10, max 20, val 15 gives 0.5, and val 25 clamps to 1; equal min and max
            // divide by zero.
            return Mathf.Clamp01((val - min) / (max - min));
        }

        public static Vector2 ToV2LerpT(Vector2 min, Vector2 max, Vector2 val)
        {
            return new Vector2(ToFloatLerpT(min.x, max.x, val.x), ToFloatLerpT(min.y, max.y, val.y));
        }

        /// <summary>
        /// 插值
        /// </summary>
        /// <param name="t">取值在0~1之间</param>
        /// <returns></returns>
        public static Vector2 V2Lerp(Vector2 min, Vector2 max, Vector2 t)
        {
            // Per-axis counterpart of ToV2LerpT; Mathf.Lerp clamps each t to 0..1.
            return new Vector2(Mathf.Lerp(min.x, max.x, t.x), Mathf.Lerp(min.y, max.y, t.y));
        }
    }
}
