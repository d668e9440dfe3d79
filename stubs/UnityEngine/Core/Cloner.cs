// Stands in for Unity's Instantiate: copies a GameObject tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component src && !(src is Transform)) CopyFields(src, (Component)kv.Value, map);
            var t = clone.transform;
            if (position.HasValue)
            {
                t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null)
            {
                if (worldSpace)
                {
                    t.SetParent(parent, false);
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
                else t.SetParent(parent, false);
            }
            else if (source.transform.parentT != null)
            {
                t.localPos = source.transform.position;
                t.localRot = source.transform.rotation;
            }
            Engine.Activate(clone);
            return clone;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, placeholder = src.placeholder, described = src.described };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            var st = src.transform;
            if (st is RectTransform srt)
            {
                var rt = go.AddComponent<RectTransform>();
                rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; rt.sizeDelta = srt.sizeDelta;
            }
            var t = go.transform;
            t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
            map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.children)
            {
                if (child.destroyed) continue;
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentT = t;
                t.children.Add(cc.transform);
            }
            Engine.SetAsset(go, false);
            foreach (var c in go.components) if (c is MonoBehaviour) Engine.Track((MonoBehaviour)c);
            return go;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            var engineType = src.GetType().Assembly == typeof(Object).Assembly;
            for (var type = src.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (Convert(f.GetValue(src), map, 0, out var v)) f.SetValue(dst, v);
                }
        }

        private static bool Convert(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A null field stays null in the copy. Unity's serializer gives a null field of a
            // custom serializable class a new default instance instead.
            if (value == null) return true;
            var type = value.GetType();
            if (value is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (value is Delegate) return false;
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            // Nesting deeper than this depth is left at the copy's default value, so values nested
            // this deep are lost.
            if (depth > 7) return false;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (var i = 0; i < a.Length; i++) if (Convert(a.GetValue(i), map, depth + 1, out var e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) if (Convert(item, map, depth + 1, out var e)) list.Add(e);
                result = list;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) == 0 || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return false;
            // The copy takes the value's runtime type, so a derived instance stays derived. Plain
            // Unity serialization stores the field's declared type instead.
            var obj = Activator.CreateInstance(type, true);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType) && Convert(f.GetValue(value), map, depth + 1, out var fv))
                        f.SetValue(obj, fv);
            result = obj;
            return true;
        }
    }
}
