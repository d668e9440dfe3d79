// Stands in for a prefab's saved layout: `<Assets>/Layouts/<name>.prefab.json` describes a prefab in its
// plainest working form. A node is {"name", "tag", "active", "children", "refs"}; the file is the root node.
// A node that lists "children" holds exactly those (Find of another name gives null, as in Unity); a node
// without the list stays a placeholder (missing art) that makes up the children asked for. "refs" are the
// editor-set references: "Component.field" -> a path under the node ("" for the node itself).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLayout
    {
        internal static string FindFile(string name)
        {
            if (string.IsNullOrEmpty(Engine.AssetsFolder)) return null;
            var p = Path.Combine(Engine.AssetsFolder, "Layouts", name + ".prefab.json");
            return File.Exists(p) ? p : null;
        }

        internal static void Build(GameObject root, string file)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var refs = new List<(GameObject, JsonElement)>();
            Apply(root, doc.RootElement, refs);
            foreach (var (go, r) in refs)
                foreach (var p in r.EnumerateObject()) SetRef(go, p.Name, p.Value.GetString());
        }

        private static void Apply(GameObject go, JsonElement node, List<(GameObject, JsonElement)> refs)
        {
            if (node.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (node.TryGetProperty("active", out var active)) go.activeSelfFlag = active.GetBoolean();
            if (node.TryGetProperty("refs", out var r)) refs.Add((go, r));
            if (!node.TryGetProperty("children", out var children)) return;
            go.described = true;
            foreach (var c in children.EnumerateArray())
            {
                var child = new GameObject(c.GetProperty("name").GetString(), go.isAsset) { placeholder = true };
                if (go.transform is RectTransform) child.AddComponent<RectTransform>();
                child.transform.SetParent(go.transform, false);
                Apply(child, c, refs);
            }
        }

        private static void SetRef(GameObject go, string member, string path)
        {
            var dot = member.IndexOf('.');
            var type = ComponentType(member.Substring(0, dot));
            var owner = go.GetComponent(type);
            var target = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            if (owner == null || target == null) throw new InvalidDataException("layout of " + go.name + ": no " + member + " -> " + path);
            var name = member.Substring(dot + 1);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var field = type.GetField(name, all);
            var prop = field == null ? type.GetProperty(name, all) : null;
            var valueType = field != null ? field.FieldType : prop.PropertyType;
            object value = valueType == typeof(GameObject) ? target.gameObject
                : valueType.IsInstanceOfType(target) ? target : (object)target.gameObject.GetComponent(valueType);
            if (field != null) field.SetValue(owner, value);
            else prop.SetValue(owner, value);
        }

        private static Type ComponentType(string name)
            => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }
}
