// Stands in for Unity's Transform and RectTransform: hierarchy and plain position math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public bool hasChanged { get; set; }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        // A placeholder (missing prefab art) makes the children an index asks for, as Find does by name;
        // a node whose children a prefab layout describes holds only those.
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && !gameObject.described && index >= children.Count) Find(children.Count.ToString(), true);
            return children[index];
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 localPosition { get => localPos; set { localPos = value; hasChanged = true; } }
        public Quaternion localRotation { get => localRot; set { localRot = value; hasChanged = true; } }
        public Vector3 localScale { get => localScl; set { localScl = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Matrix4x4 localToWorldMatrix => parentT == null ? Matrix4x4.TRS(localPos, localRot, localScl) : parentT.localToWorldMatrix * Matrix4x4.TRS(localPos, localRot, localScl);

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? local : parentT.TransformPoint(local);
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Vector3.Scale(Inv(localScl), Quaternion.Inverse(localRot) * (q - localPos));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
        public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);
        private static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo != null ? relativeTo.TransformDirection(t) : t;
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            var wasActive = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            var wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (p != null && p.gameObject.isAsset != gameObject.isAsset) Engine.SetAsset(gameObject, p.gameObject.isAsset);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = Vector3.Scale(ws, Inv(ps));
            }
            var isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive) Engine.Activate(gameObject);
            else if (wasActive && !isActive) Engine.Deactivate(gameObject);
            OnParentChanged();
        }
        internal virtual void OnParentChanged() { }

        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : Engine.RootIndex(gameObject);
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) { Engine.SetRootIndex(gameObject, index); return; }
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }

        public Transform Find(string n) => Find(n, true);
        internal Transform FindNoCreate(string n) => Find(n, false);

        // A missing child of a placeholder (missing prefab art) is made on the spot, as a placeholder too,
        // unless a prefab layout describes the placeholder's children.
        private Transform Find(string n, bool create)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
                if (next == null)
                {
                    if (!create || !t.gameObject.placeholder || t.gameObject.described) return null;
                    var go = new GameObject(part, t.gameObject.isAsset) { placeholder = true };
                    if (t is RectTransform) go.AddComponent<RectTransform>();
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        internal static RectTransform Upgrade(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { gameObject = go, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl, parentT = old.parentT };
            rt.children.AddRange(old.children);
            foreach (var c in rt.children) c.parentT = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            go.components[0] = rt;
            old.destroyed = true;
            return rt;
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // the anchored position is kept as localPosition.xy (anchors taken at the parent's pivot)
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPos.x, localPos.y);
            set => localPosition = new Vector3(value.x, value.y, localPos.z);
        }
        public Vector3 anchoredPosition3D
        {
            get => localPos;
            set => localPosition = value;
        }
        public Rect rect
        {
            get
            {
                var parentSize = parentT is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
                var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentSize);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var parentSize = parentT is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
            var i = (int)axis;
            var sd = sizeDelta;
            sd[i] = size - parentSize[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = sd;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            var axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            var end = edge == Edge.Top || edge == Edge.Right;
            var a = end ? 1f : 0f;
            var amin = anchorMin; amin[axis] = a; anchorMin = amin;
            var amax = anchorMax; amax[axis] = a; anchorMax = amax;
            var sd = sizeDelta; sd[axis] = size; sizeDelta = sd;
            var ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1f - pivot[axis]) : inset + size * pivot[axis];
            anchoredPosition = ap;
        }
        public void GetWorldCorners(Vector3[] corners) => GetCorners(corners, true);
        public void GetLocalCorners(Vector3[] corners) => GetCorners(corners, false);
        /// <summary>
        /// There is no length check here, so an array shorter than four throws
        /// IndexOutOfRangeException, unlike Unity, which logs an error and returns.
        /// </summary>
        private void GetCorners(Vector3[] corners, bool world)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin);
            corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax);
            corners[3] = new Vector3(r.xMax, r.yMin);
            if (world) for (var i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
        /// <summary>
        /// Empty in this stub, unlike Unity, which forces pending rect recalculation; here rect is
        /// derived from the fields on every read, so nothing is ever pending.
        /// </summary>
        public void ForceUpdateRectTransforms() { }
    }
}
