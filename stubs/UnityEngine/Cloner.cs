// Stand-in for Unity's Object.Instantiate: clones a GameObject with its children and components.
// Serialized fields (public or [SerializeField], with lists, arrays and [Serializable] classes)
// are copied; references into the original point at the clone's parts, references outside are
// kept; other fields keep their initial values. The clone is in the scene and wakes at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity's serializer would write for type, base classes included.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (!_fields.TryGetValue(type, out fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) &&
                                    !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                }
                _fields[type] = fields = list.ToArray();
            }
            return fields;
        }

        internal static Object Instantiate(Object original)
        {
            // A null original fails here with a NullReferenceException from the cast, unlike
            // Unity, which throws an ArgumentException saying the object to instantiate is null.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneObject(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component)
                {
                    foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
                    {
                        field.SetValue(pair.Value, Copy(field.GetValue(pair.Key), map));
                    }
                }
            }
            Engine.Refresh(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            bool building = Engine.BuildingPrefab;
            Engine.BuildingPrefab = false;
            var clone = new GameObject(source.name) { tag = source.tag };
            Engine.BuildingPrefab = building;
            clone._activeSelf = source._activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform._parent = parent;
                parent._children.Add(clone.transform);
            }
            foreach (Component c in source.Components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                copy.name = c.name;
                clone.Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform._children)
            {
                CloneObject(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            Type type = value == null ? null : value.GetType();
            if (value == null || value is string || type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                var array = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map));
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo field in SerializedFields(type))
                {
                    field.SetValue(copy, Copy(field.GetValue(value), map));
                }
                return copy;
            }
            // A field that holds an instance of a class that is neither [Serializable] nor a list
            // or array gets the original's reference here, unlike Unity, which does not serialize
            // such a field, so the clone keeps its initial value.
            return value;
        }
    }
}
