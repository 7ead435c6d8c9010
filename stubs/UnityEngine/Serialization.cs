// Stand-in for Unity's serialization: which fields are serialized, JsonUtility, and the copying
// that Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rules: public or [SerializeField] instance fields, not readonly, of a serializable type.
    /// </summary>
    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly
                    && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType));
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? string.Empty).StartsWith("System"))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Copies a serialized value as Instantiate does: references into the cloned tree are
        /// pointed at their clones, collections and plain classes are copied.
        /// </summary>
        internal static object Copy(object value, Type type, IDictionary<Object, Object> map)
        {
            // A null plain-class field stays null in the clone, whereas Unity's serializer gives
            // such a field a new instance.
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var clone) ? clone : obj;
            }
            if (type.IsArray)
            {
                var source = (Array) value;
                var array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(Copy(source.GetValue(i), type.GetElementType(), map), i);
                }
                return array;
            }
            if (value is IList list)
            {
                var copy = (IList) Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    copy.Add(Copy(item, type.GetGenericArguments()[0], map));
                }
                return copy;
            }
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
            {
                return value;
            }
            var result = New(type);
            CopyFields(value, result, map);
            return result;
        }

        internal static void CopyFields(object source, object target, IDictionary<Object, Object> map)
        {
            foreach (var field in Fields(source.GetType()))
            {
                field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map));
            }
        }

        internal static JsonNode Write(object value, Type type)
        {
            if (value == null || value is Object)
            {
                return null;
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            if (value is string || type.IsPrimitive)
            {
                return JsonValue.Create(value is float f ? (double) (decimal) f : value);
            }
            if (value is IList list)
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var array = new JsonArray();
                foreach (var item in list)
                {
                    array.Add(Write(item, element));
                }
                return array;
            }
            var node = new JsonObject();
            foreach (var field in Fields(type))
            {
                // Fields that hold Unity objects are left out of the JSON here; Unity's
                // JsonUtility writes them as instance IDs.
                if (!typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    node[field.Name] = Write(field.GetValue(value), field.FieldType);
                }
            }
            return node;
        }

        internal static object Read(JsonNode node, Type type, object existing)
        {
            if (node == null)
            {
                return existing;
            }
            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }
            if (type == typeof(bool))
            {
                return node.GetValue<bool>();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(node.GetValue<double>(), type);
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = node.AsArray().Select(n => Read(n, element, null)).ToArray();
                var array = Array.CreateInstance(element, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            var result = existing ?? New(type);
            var json = node.AsObject();
            foreach (var field in Fields(type))
            {
                if (!typeof(Object).IsAssignableFrom(field.FieldType) && json.TryGetPropertyValue(field.Name, out var value))
                {
                    field.SetValue(result, Read(value, field.FieldType, field.GetValue(result)));
                }
            }
            return result;
        }
    }

    /// <summary>
    /// JSON of serialized fields, enums as numbers, as Unity writes and reads it.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : Serializer.Write(obj, obj.GetType()).ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            return (T) Serializer.Read(JsonNode.Parse(json), typeof(T), null);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Serializer.Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
        }
    }

    /// <summary>
    /// What Instantiate does: copies a GameObject tree, its components and their serialized fields.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            Player.Suspend(true);
            try
            {
                root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        Serializer.CopyFields(pair.Key, pair.Value, map);
                    }
                }
                if (parent != null)
                {
                    root.transform.SetParent(parent, false);
                }
            }
            finally
            {
                Player.Suspend(false);
            }
            Player.Refresh(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name)
            {
                _activeSelf = source._activeSelf,
                tag = source.tag,
                hideFlags = source.hideFlags
            };
            // Only the position and local scale are copied from the source Transform; Unity's
            // Instantiate also copies the rotation.
            clone.transform.position = source.transform.position;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source._components.Skip(1))
            {
                var copy = (Component) Activator.CreateInstance(component.GetType(), true);
                copy._gameObject = clone;
                clone._components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }
    }
}
