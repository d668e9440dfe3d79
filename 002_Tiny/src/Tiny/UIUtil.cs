/*
 * Positions RectTransforms by turning a world point into the parent's local space with
 * InverseTransformAnchoredPoint. It then shifts the point by anchor offsets, which are differences
 * from anchorMax scaled by the parent size. It also shifts by pivot offsets, which are differences
 * from the element's own pivot scaled by its rect size and optionally by its scale relative to the
 * root canvas. Every Set and Cal method shares this chain, so changing one offset helper moves
 * every placement. GetPerfectFocusHV combines the world-space Bounds from GetBounds, the
 * containment tests and the scroll helpers to compute normalized ScrollRect positions. The rest
 * are small conversions between world, viewport, screen and interface points, plus layout queries,
 * polygon hit tests and show and hide by scale.
 */
using System;
using DG.Tweening;
using Tiny;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Tiny
{
    public class UIUtil
    {
        // 设置 RectTransform 上的物体（锚点为targetPivot）刚好在世界坐标wpos上
        public static void SetWPosWithPivot(RectTransform targetRT, Vector2 targetPivot, Vector2 wpos,
            bool useParentPivot = false)
        {
            // v comes from GetAnchorOffset; targetPivot is then read against the element's own
            // rect and pivot.
            var v = InverseTransformAnchoredPoint(targetRT, wpos, useParentPivot);
            targetRT.anchoredPosition = v - GetPivotOffset(targetRT, targetPivot);
        }

        // 设置targetRT的位置，使得 basePivot 的点正好在 targetRT 上的 targetPivot 的位置加上偏移 offset 的位置上
        public static void SetPosRelativeToBase
        (
            RectTransform baseRT, Vector2 basePivot,
            RectTransform targetRT, Vector2 targetPivot, Vector2 offset, bool useParentPivot = false)
        {
            // If either transform is missing, targetRT is left untouched.
            if (baseRT == null || targetRT == null)
            {
                return;
            }

            // Starts from baseRT's world pivot in targetRT's anchored coordinates. Adding baseRT's
            // pivot offset moves to basePivot, and subtracting targetRT's offset makes targetPivot
            // land there. Example: a base 200 wide with pivot 0.5 and basePivot.x 1 adds 100. A
            // target 50 wide with pivot 0.5 and targetPivot.x 0 subtracts -25. The target's left
            // edge therefore sits 100 units right of the base centre, plus offset.
            var v = InverseTransformAnchoredPoint(targetRT, baseRT.position, useParentPivot);
            targetRT.anchoredPosition = v +
                                        UIUtil.GetPivotOffset(baseRT, basePivot) -
                                        UIUtil.GetPivotOffset(targetRT, targetPivot) + offset;
        }

        // 设置targetRT的位置，使得 basePivot 的点正好在 targetRT 上的 targetPivot 的位置加上偏移 offset 的位置上
        public static void SetPosRelativeToBaseWithScale
        (
            RectTransform bassRT, Vector2 basePivot,
            RectTransform targetRT, Vector2 targetPivot, Vector2 offset, bool useParentPivot = false,
            float lossyScale = -1f)
        {
            if (bassRT == null || targetRT == null)
            {
                return;
            }

            // Same chain as SetPosRelativeToBase, but each pivot offset is scaled by that
            // element's x lossy scale divided by the root canvas scale; passing -1 looks the
            // canvas scale up separately for each element.
            var v = InverseTransformAnchoredPoint(targetRT, bassRT.position, useParentPivot);
            targetRT.anchoredPosition = v + UIUtil.GetPivotOffset(bassRT, basePivot, true, lossyScale) -
                                        UIUtil.GetPivotOffset(targetRT, targetPivot, true, lossyScale) + offset;
        }


        // 计算targetRT的位置，使得 basePivot 的点正好在 targetRT 上的 targetPivot 的位置加上偏移 offset 的位置上
        public static Vector2 CalPosRelativeToBase
        (
            RectTransform bassRT, Vector2 basePivot,
            RectTransform targetRT, Vector2 targetPivot,
            bool useParentPivot = false, bool useLossyScale = false, float lossyScale = -1f)
        {
            if (bassRT == null || targetRT == null)
            {
                // The Vector3 zero converts to a zero Vector2, so a missing transform is
                // indistinguishable from a real zero result.
                return Vector3.zero;
            }

            // Same arithmetic as the Set methods without assigning it; lossyScale is ignored
            // unless useLossyScale is true.
            return InverseTransformAnchoredPoint(targetRT, bassRT.position, useParentPivot) +
                   UIUtil.GetPivotOffset(bassRT, basePivot, useLossyScale, lossyScale) -
                   UIUtil.GetPivotOffset(targetRT, targetPivot, useLossyScale, lossyScale);
        }


        // 转换世界坐标到targetRT的锚点相对位置
        // 本质是将世界坐标转换成相对于parent缩放后的位置信息
        // 结果 = 本地坐标系中wp点上的坐标值 + 偏移量
        public static Vector2 InverseTransformAnchoredPoint(RectTransform rt, Vector2 wp, bool useParentPivot = false)
        {
            // rt must have a RectTransform parent, or the casts here and in GetAnchorOffset fail;
            // the world point becomes coordinates relative to the parent's pivot, with z dropped.
            var localPos = (Vector2) rt.parent.InverseTransformPoint(wp);
            var anchor = useParentPivot ? ((RectTransform) rt.parent).pivot : new Vector2(0.5f, 0.5f);
            // Adding the offset from anchorMax to the centre (or parent pivot) turns parent-pivot
            // coordinates into anchoredPosition terms. Example: parent 400 by 300 with centre
            // pivot and anchorMax (1,1) gives (-0.5,-0.5)*(400,300) = (-200,-150), so the parent's
            // centre maps to (-200,-150).
            return localPos + UIUtil.GetAnchorOffset(rt, anchor);
        }

        // 求 targetRT 上的 anchor 锚点位置相对于 targetRT 的偏移
        public static Vector2 GetAnchorOffset(RectTransform rt, Vector2 anchor)
        {
            // 获取父级的宽高
            var parentRectSize = ((RectTransform) rt.parent).rect.size;

            // 取 targetRT 的 anchorMax
            var targetAnchor = rt.anchorMax;

            //（锚点差值） * 父级的宽高
            return Tiny.VectorUtil.Vector2Multiply(anchor - targetAnchor, parentRectSize);
        }


        /// <summary>
        /// 调整rt的位置到rangeRT的范围中
        /// </summary>
        /// <param name="rangeRT"></param>
        /// <param name="rt"></param>
        public static void SetRTInRect(RectTransform rangeRT, RectTransform rt)
        {
            // Edges are anchoredPosition plus rt's local rect corners, compared directly with
            // rangeRT's local rect values; no transform between the two is applied.
            var rtMaxPos = rt.anchoredPosition + rt.rect.max;
            var rtMinPos = rt.anchoredPosition + rt.rect.min;
            var res = rt.anchoredPosition;
            // Each overflowing edge is snapped flush to the matching range edge. Example: range x
            // from -100 to 100, rt rect x from -30 to 30 at x 90: max 120 exceeds 100, so x
            // becomes 70.
            if (rtMaxPos.x > rangeRT.rect.xMax)
                res.x = rangeRT.rect.xMax - rt.rect.xMax;
            if (rtMaxPos.y > rangeRT.rect.yMax)
                res.y = rangeRT.rect.yMax - rt.rect.yMax;

            // Min checks run after max checks, so an rt larger than the range on an axis ends up
            // aligned to the minimum edge.
            if (rtMinPos.x < rangeRT.rect.xMin)
                res.x = rangeRT.rect.xMin - rt.rect.xMin;
            if (rtMinPos.y < rangeRT.rect.yMin)
                res.y = rangeRT.rect.yMin - rt.rect.yMin;

            rt.anchoredPosition = res;
        }

        // 获取X方向（水平）上的偏移
        public static float GetAnchorOffsetX(RectTransform rt, float anchorX)
        {
            // Single-axis forms of GetAnchorOffset, with the same RectTransform-parent
            // requirement.
            var parentRectSize = ((RectTransform) rt.parent).rect.size;
            var targetAnchor = rt.anchorMax.x;
            return (anchorX - targetAnchor) * parentRectSize.x;
        }

        // 获取Y方向（垂直）上的偏移
        public static float GetAnchorOffsetY(RectTransform rt, float anchorY)
        {
            var parentRectSize = ((RectTransform) rt.parent).rect.size;
            var targetAnchor = rt.anchorMax.y;
            return (anchorY - targetAnchor) * parentRectSize.y;
        }

        public static Vector2 GetPivotOffset(RectTransform rt, Vector2 pivot, bool useLossyScale = false,
            float lossyScale = -1f)
        {
            return new Vector2(GetPivotOffsetX(rt, pivot.x, useLossyScale, lossyScale),
                GetPivotOffsetY(rt, pivot.y, useLossyScale, lossyScale));
        }

        // 获取X方向（水平）上的偏移
        public static float GetPivotOffsetX(RectTransform rt, float pivotX, bool useLossyScale = false,
            float lossyScale = -1f)
        {
            var scale = 1f;
            if (useLossyScale)
            {
                // -1 is a sentinel meaning look up the root canvas scale for rt, which searches
                // the parents on every call.
                if (lossyScale == -1f)
                {
                    lossyScale = GetTopMostCanvasLossyScale(rt);
                }

                // Ratio of rt's world x scale to the canvas scale, i.e. how much rt is scaled
                // inside the canvas. Example: canvas 0.01 and rt 0.02 give 2.
                scale = rt.lossyScale.x / lossyScale;
            }

            // Distance in rect units from rt's own pivot to pivotX. Example: width 100, pivot 0.5
            // and pivotX 1 give 50; pivotX 0 gives -50.
            return rt.rect.size.x * (pivotX - rt.pivot.x) * scale;
        }

        // 获取Y方向（垂直）上的偏移
        public static float GetPivotOffsetY(RectTransform rt, float pivotY, bool useLossyScale = false,
            float lossyScale = -1f)
        {
            var scale = 1f;
            if (useLossyScale)
            {
                if (lossyScale == -1f)
                {
                    lossyScale = GetTopMostCanvasLossyScale(rt);
                }

                // Uses the x components of both scales, the same factor as GetPivotOffsetX.
                scale = rt.lossyScale.x / lossyScale;
            }

            return rt.rect.size.y * (pivotY - rt.pivot.y) * scale;
        }

        // 获取相对位置的Pivot
        public static Vector2 GetRelatePivot(RectTransform rt, Vector2 relatePos)
        {
            // Inverse of a pivot offset: turns a position in anchoredPosition terms into the
            // normalized pivot lying there. Example: width 100, pivot 0.5, anchoredPosition x 0
            // and relatePos x 50 give pivot x 1. A zero-sized rect divides by zero.
            var offset = relatePos - rt.anchoredPosition;
            return rt.pivot + new Vector2(offset.x / rt.rect.size.x, offset.y / rt.rect.size.y);
        }

        /// <summary>
        /// 获取当前上下文的根Canvas的缩放
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public static float GetTopMostCanvasLossyScale(Component com)
        {
            // Returns 1 when com has no canvas above it, so scale ratios then fall back to the raw
            // lossy scale.
            var canvas = UIUtil.GetTopMostCanvas(com);
            if (canvas != null)
            {
                return canvas.transform.lossyScale.x;
            }

            return 1.0f;
        }

        /// <summary>
        /// 获取当前上下文的根Canvas
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public static Canvas GetTopMostCanvas(Component com)
        {
            // GetComponentInParent includes com's own object; a nested canvas defers to its
            // rootCanvas, and null means no canvas exists.
            var canvas = com.GetComponentInParent<Canvas>();
            if (canvas && canvas.isRootCanvas)
            {
                return canvas;
            }
            else if (canvas)
            {
                return canvas.rootCanvas;
            }
            else
            {
                return null;
            }
        }

        public static Vector3 RandomRingPos(Vector2 center, float inRadius, float outRadius)
        {
            // One random amount is drawn and applied along the radius, pulling the point in
            // from the outer radius by up to outRadius minus inRadius.
            var angle = UnityEngine.Random.Range(0f, 360f);
            var range = outRadius - inRadius;
            var radius = outRadius + UnityEngine.Random.Range(-range, 0f);
            var x = center.x + radius * Mathf.Cos(angle);


            var y = center.y + radius * Mathf.Sin(angle);
            return new Vector3(x, y, 0);
        }

        public static Vector3 ScaleAroundPiovt(RectTransform rt, Vector2 pivot, Vector3 scale)
        {
            var localPos = rt.anchoredPosition;
            var p = localPos + GetPivotOffset(rt, pivot) * rt.localScale.x;

            // Keeps the point p fixed (the position plus pivot's offset from rt's own pivot at the
            // current scale): the position's distance from p is multiplied by the ratio of new to
            // old x scale. Example: old scale 1, new 2, position (10,0), offset (-5,0) gives p
            // (5,0) and the new position (15,0); around rt's own pivot the position stays. The current x scale must be nonzero.
            var diff = localPos - (Vector2) p;
            var scale2 = scale.x / rt.localScale.x;
            var r = p + diff * scale2;

            rt.localScale = scale;
            rt.anchoredPosition = (Vector2) r;
            return r;
        }

        public static Vector3 ScaleAroundPos(Transform tf, Vector3 center, Vector3 scale)
        {
            var localPos = tf.localPosition;
            var p = center;

            // Same fixed-point scaling for a plain Transform around center in local coordinates;
            // the x ratio is applied to all axes.
            var diff = localPos - p;
            var scale2 = scale.x / tf.localScale.x;
            var r = p + diff * scale2;

            tf.localScale = scale;
            tf.localPosition = r;
            return r;
        }

        public static Vector2 GetRectTFSize(RectTransform root)
        {
            return root.rect.size;
        }


        public static Bounds GetBounds(RectTransform rt)
        {
            return new Bounds(GetCenter(rt), GetSize(rt));
        }

        // 获取中心点 
        public static Vector2 GetCenter(RectTransform rt)
        {
            // Midpoint of the world-space rect corners, independent of pivot; z is dropped, so the
            // Bounds from GetBounds are flat.
            var min = (Vector2) rt.TransformPoint(rt.rect.min);
            var max = (Vector2) rt.TransformPoint(rt.rect.max);
            var center = (min + max) / 2;
            return center;
        }

        // 获取边界范围
        public static Vector2 GetSize(RectTransform rt)
        {
            var min = (Vector2) rt.TransformPoint(rt.rect.min);
            var size = (Vector2) rt.TransformPoint(rt.rect.max) - min;
            // Absolute values keep the size positive when a negative scale flips the transformed
            // corners.
            return new Vector2(Mathf.Abs(size.x), Mathf.Abs(size.y));
        }

        public static bool IfRectTransContain(RectTransform rt1, RectTransform rt2)
        {
            var bound1 = GetBounds(rt1);
            var bound2 = GetBounds(rt2);
            // True only when rt2's world box lies entirely inside rt1's.
            return IfBoundContain(bound1, bound2);
        }

        /// <summary>
        /// 若任意一点rt2在rt1中，则返回true
        /// </summary>
        /// <param name="rt1"></param>
        /// <param name="rt2"></param>
        /// <returns></returns>
        public static bool IfRectTransIn(RectTransform rt1, RectTransform rt2)
        {
            var bound1 = GetBounds(rt1);
            var bound2 = GetBounds(rt2);
            return IfBoundIn(bound1, bound2);
        }

        public static bool IfBoundContain(Bounds bound1, Bounds bound2)
        {
            // For axis-aligned boxes, both the min and max corners lying inside means the whole
            // box does.
            var isMinIn = IfPointInBound(bound1, bound2.min);
            var isMaxIn = IfPointInBound(bound1, bound2.max);
            return isMinIn & isMaxIn;
        }

        public static bool IfBoundIn(Bounds bound1, Bounds bound2)
        {
            // The boxes share a point when both their x and y ranges overlap; edges count as
            // inside and z is ignored.
            return bound2.min.x <= bound1.max.x && bound2.max.x >= bound1.min.x &&
                   bound2.min.y <= bound1.max.y && bound2.max.y >= bound1.min.y;
        }

        // 获取bound2的中点是否在bound1中
        public static bool IfBoundMidIn(Bounds bound1, Bounds bound2)
        {
            var isMid = IfPointInBound(bound1, bound2.center);
            return isMid;
        }

        /// <summary>
        /// 获取bound2上面一点和bound1重合时的情况
        /// </summary>
        /// <param name="bound1"></param>
        /// <param name="bound2"></param>
        /// <returns></returns>
        public static bool IfBoundTopIn(Bounds bound1, Bounds bound2, Vector3 offset)
        {
            // Tests bound2's top-right corner shifted by offset, with z ignored.
            return IfPointInBound(bound1, (Vector2) bound2.max + (Vector2) offset);
        }

        /// <summary>
        /// 获取bound2下面一点和bound1重合时的情况
        /// </summary>
        /// <param name="bound1"></param>
        /// <param name="bound2"></param>
        /// <returns></returns>
        public static bool IfBoundBottomIn(Bounds bound1, Bounds bound2)
        {
            return IfPointInBound(bound1, bound2.min);
        }

        public static bool IfPointInBound(Bounds bound, Vector2 point)
        {
            // Points on an edge count as inside, and z is ignored.
            if (point.x < bound.min.x || point.y < bound.min.y)
            {
                return false;
            }

            if (point.x > bound.max.x || point.y > bound.max.y)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获得scrollRect的纵向位置参数
        /// </summary>
        /// <param name="scrollRect">滚动组件的scrollRect</param>
        /// <param name="viewPivot">用于表现位置的视锥的pivot 一般为（0.5,0.5） 中心点</param>
        /// <param name="rt">用于参照的RectTransform</param>
        /// <param name="tfPivot">用于参照的RectTransform的pivot</param>
        /// <param name="viewport">用于特殊情况的Viewport重写 hack 用</param>
        /// <returns></returns>
        public static Vector2 GetScrollRectFocusOnRTHV(UnityEngine.UI.ScrollRect sr, Vector2 viewPivot,
            RectTransform rt, Vector2 tfPivot, RectTransform viewport = null)
        {
            // 获取rt的左下角和viewport左下角的偏移
            var pos = rt.anchoredPosition + GetPivotOffset(rt, tfPivot);
            // pos is rt's anchored point moved from its pivot to tfPivot; the viewport point at
            // viewPivot is aligned with it.
            return GetScrollRectFocusOnPosHV(sr, viewPivot, pos, viewport);
        }


        public static Vector2 GetScrollRectFocusOnPosHV(UnityEngine.UI.ScrollRect sr, Vector2 viewPivot,
            Vector2 pos, RectTransform viewport = null)
        {
            // The scrollable range per axis is content size minus viewport size; the override
            // replaces only the viewport size used.
            var contentSize = GetRectTFSize(sr.content);
            var viewPortSize = viewport == null ? GetRectTFSize(sr.viewport) : GetRectTFSize(viewport);
            contentSize -= viewPortSize;
            // Subtracts the distance from the viewport's left edge to viewPivot so that point
            // aligns with pos; negative results clamp to the start.
            pos.x = Mathf.Max(0, pos.x - Mathf.Lerp(0, viewPortSize.x, viewPivot.x));
            // Positions further down the content have more negative y, so the sum is negated.
            // Example: content 1000 high, viewport 400, pos.y -300, viewPivot.y 0.5: -(-300 + 200)
            // = 100, and 100 / 600 ≈ 0.17, giving vertical 1 - 0.17 ≈ 0.83.
            pos.y = Mathf.Max(0, -(pos.y + Mathf.Lerp(viewPortSize.y, 0, viewPivot.y)));

            // When the content fits in the viewport on an axis, the current normalized position is
            // kept; vertical is inverted because ScrollRect uses 1 for the top.
            return new Vector2(
                contentSize.x > 0 ? Mathf.Clamp01(pos.x / contentSize.x) : sr.horizontalNormalizedPosition,
                contentSize.y > 0
                    ? Mathf.Lerp(1, 0, Mathf.Clamp01(pos.y / contentSize.y))
                    : sr.verticalNormalizedPosition);
        }

        /// <summary>
        /// 获得聚焦物体能完整显示在视窗中的水平和垂直归一化位置
        /// </summary>
        /// <param name="scrollRect"></param>
        /// <param name="targetRT"></param>
        /// <param name="hv"></param>
        /// <param name="topViewPivot">聚焦物体和scrollRect的上部对齐的盆建议Pivot 默认为右上对齐(1f,1f)</param>
        /// <param name="bottomViewPivot">聚焦物体和scrollRect的下部对齐的盆建议Pivot 默认为左下对齐(0f,0f)</param>
        /// <param name="topTfPivot">使用哪个物体中心为上对齐点</param>
        /// <param name="bottomTfPivot">使用哪个物体中心为下对齐点</param>
        /// <returns></returns>
        public static bool GetPerfectFocusHV(UnityEngine.UI.ScrollRect scrollRect, RectTransform targetRT,
            out Vector2 hv, Vector2 topViewPivot = default, Vector2 topTfPivot = default,
            Vector2 bottomViewPivot = default, Vector2 bottomTfPivot = default)
        {
            // hv stays zero and false is returned when the target is fully visible, or when
            // it does not overlap the viewport.
            bool result = false;
            hv = Vector2.zero;
            var viewportBounds = GetBounds(scrollRect.viewport);
            var targetRTBounds = GetBounds(targetRT);
            if (!IfBoundContain(viewportBounds, targetRTBounds))
            {
                if (IfBoundIn(viewportBounds, targetRTBounds))
                {
                    // If the target sticks out above, its topTfPivot is aligned with the
                    // viewport's topViewPivot; the default arguments are (0,0).
                    if (viewportBounds.max.y < targetRTBounds.max.y)
                    {
                        hv = GetScrollRectFocusOnRTHV(scrollRect, topViewPivot, targetRT, topTfPivot);
                        result = true;
                    }

                    // Checked after the top case, so when the target overflows both edges the
                    // bottom alignment overwrites hv.
                    if (viewportBounds.min.y > targetRTBounds.min.y)
                    {
                        hv = GetScrollRectFocusOnRTHV(scrollRect, bottomViewPivot, targetRT, bottomTfPivot);
                        result = true;
                    }
                }
            }

            return result;
        }

        public static Vector2 GetUIViewportPos(RectTransform rt, Camera camera = null)
        {
            // Viewport coordinates run from 0 to 1 across the camera view; depth is dropped by the
            // Vector2 conversion.
            if (camera == null)
            {
                // Without a camera (overlay canvas) the world position is already in screen pixels.
                var screenPos = RectTransformUtility.WorldToScreenPoint(null, rt.position);
                return new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);
            }

            return camera.WorldToViewportPoint(rt.position);
        }


        /// <summary>
        /// 通过视窗坐标获取本地坐标
        /// </summary>
        /// <param name="viewportPos"></param>
        /// <param name="tfRoot"> 依赖的基础引用transform </param>
        /// <param name="camera"></param>
        /// <param name="z"> viewport坐标中表示z轴的距离 确定m_FarClipPanel最优化大小 </param>
        /// <returns></returns>
        public static Vector3 CalLPosFromViewportPos(Vector2 viewportPos, Transform tfRoot, Camera camera, float z)
        {
            // z is the distance from the camera used to unproject; the returned z is that
            // distance, not the local z relative to tfRoot.
            var positionWorld = camera.ViewportToWorldPoint(new Vector3(viewportPos.x, viewportPos.y, z));
            var positionLocal = tfRoot.InverseTransformPoint(positionWorld);
            return new Vector3(positionLocal.x, positionLocal.y, z);
        }

        public static void ReCalcSize(RectTransform root)
        {
            // Forces an immediate layout pass so sizes read straight after content changes are
            // current.
            LayoutRebuilder.ForceRebuildLayoutImmediate(root);
        }

        public static float GetPreferredHeight(RectTransform root)
        {
            return LayoutUtility.GetPreferredHeight(root);
        }

        public static float GetPreferredWidth(RectTransform root)
        {
            return LayoutUtility.GetPreferredWidth(root);
        }

        /// <summary>
        /// 射线法判断点是否在多边形内部（偶数在外 奇数在内）
        /// </summary>
        /// <param name="poly"></param>
        /// <returns></returns>
        public static bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
        {
            // Ray casting: each edge from pJ to pI that spans p.y and crosses to the right of p
            // flips inside. The half-open y test counts a shared vertex once and guarantees pI.y
            // differs from pJ.y, so the division never hits zero. An empty array returns false.
            var j = polyPoints.Length - 1;
            bool inside = false;
            for (int i = 0; i < polyPoints.Length; j = i++)
            {
                var pI = polyPoints[i];
                var pJ = polyPoints[j];
                if (((pI.y <= p.y && p.y < pJ.y) || (pJ.y <= p.y && p.y < pI.y)) &&
                    (p.x < (pJ.x - pI.x) * (p.y - pI.y) / (pJ.y - pI.y) + pI.x))
                    inside = !inside;
            }

            return inside;
        }

        /// <summary>
        /// 修正尺寸 用于超出范围的计算调整
        /// </summary>
        /// <param name="sourceSize"></param>
        /// <param name="targetSize"></param>
        /// <param name="h">水平是否修正</param>
        /// <param name="v">垂直是否修正</param>
        /// <returns></returns>
        public static Vector2 FixRectSize(Vector2 sourceSize, Vector2 targetSize, bool h, bool v)
        {
            // x-only scales both axes by the x factor, y-only by the y factor, and both or neither
            // use the smaller factor, keeping the aspect ratio. A zero source component divides by
            // zero. Example: source (100,50), target (200,200): factors (2,4); both gives
            // (200,100), v only gives (400,200).
            var resizeRatio = new Vector2(targetSize.x / sourceSize.x, targetSize.y / sourceSize.y);
            if (h != v)
            {
                if (h)
                {
                    var resizeValue = sourceSize * resizeRatio.x;
                    return resizeValue;
                }
                else if (v)
                {
                    var resizeValue = sourceSize * resizeRatio.y;
                    return resizeValue;
                }
            }
            else if (h == v)
            {
                var lessRatio = Math.Min(resizeRatio.x, resizeRatio.y);
                var resizeValue = sourceSize * lessRatio;
                return resizeValue;
            }

            return sourceSize;
        }

        // 修正文本的空格
        public static string FixTextSpace(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // Non-breaking spaces stop text layout from wrapping at spaces; null or empty input
            // yields an empty string.
            return text.Replace(" ", "\u00A0");
        }

        public static void SetScaleShow(Transform tran)
        {
            tran.localScale = Vector3.one;
        }

        public static void SetScaleHide(Transform tran)
        {
            tran.localScale = Vector3.zero;
        }

        /// <summary>
        /// 设置显示和隐藏
        /// </summary>
        /// <param name="tran"></param>
        /// <param name="display"></param>
        public static void SetScale(Transform tran, bool display)
        {
            // Hides by zero scale rather than deactivating, so the object stays active.
            if (display)
            {
                SetScaleShow(tran);
            }
            else
            {
                SetScaleHide(tran);
            }
        }

        public static bool IsPointerOverGameObject()
        {
            // Only the first touch is checked, and only in the frame it begins; mouse input and
            // later touch phases always return false.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    // Asks the event system held by the UIManager singleton, using the touch's
                    // finger id.
                    if (MonoSingleton<UIManager>.Instance.eventSystem.IsPointerOverGameObject(touch.fingerId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static Vector2 WorldToUIPoint(RectTransform uiParent, Transform worldGo, Camera uiCamera,
            Camera worldCamera)
        {
            // Goes through screen space: project with the world camera, then map into uiParent's
            // local rect with the UI camera, which is null for an overlay canvas.
            Vector2 screenPos = worldCamera.WorldToScreenPoint(worldGo.transform.position);
            Vector2 uiPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(uiParent, screenPos, uiCamera, out uiPos);
            return uiPos;
        }
    }
}
