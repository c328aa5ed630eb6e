// Stand-in for the engine's Instantiate: clones an object tree with its components, copying their
// serialized fields, with references inside the tree pointing at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                // Unity also clones objects that are neither a GameObject nor a Component, such as
                // a ScriptableObject; this stub throws for them.
                throw new ArgumentException("Only objects in a scene tree can be instantiated here.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            Engine.AddRoot(clone);
            Engine.Activate(clone);
            return component != null ? (Object)map[component] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name, false);
            clone.tag = source.tag;
            clone.layer = source.layer;
            if (!source.activeSelf)
            {
                clone.SetActive(false);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                clone.transform.children.Add(childClone.transform);
                childClone.transform.parentTransform = clone.transform;
            }
            return clone;
        }

        /// <summary>
        /// Scripts keep their serialized fields; the engine's own components keep all their state.
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType || IsSerialized(f))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        /// <summary>
        /// A script's field that the engine's serializer keeps: public and not [NonSerialized], and
        /// not an array of more than one dimension, which it leaves out.
        /// </summary>
        static bool IsSerialized(FieldInfo f)
        {
            bool multiDimensional = f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1;
            // Unlike Unity, this skips private fields marked [SerializeField] and copies public
            // readonly fields, which Unity's serializer leaves out.
            return !multiDimensional && f.IsPublic && !f.IsNotSerialized;
        }

        /// <summary>
        /// As the engine's serializer does for a new script: serialized strings start empty and
        /// serialized arrays start with no elements, never null.
        /// </summary>
        internal static void InitSerialized(Component c)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f) && f.GetValue(c) == null)
                    {
                        if (f.FieldType == typeof(string))
                        {
                            f.SetValue(c, "");
                        }
                        else if (f.FieldType.IsArray)
                        {
                            f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        }
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A delegate is handed to the clone as it is, while Unity does not serialize delegate
            // fields and leaves the clone's own initial value.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Unity does not serialize dictionaries, so its clone keeps whatever its own field
            // initializer gives; this stub copies the entries.
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = CopyValue(entry.Value, map);
                }
                return copy;
            }
            if (value.GetType().IsSerializable)
            {
                // This is a shallow copy, so nested objects stay shared with the source, whereas
                // Unity's serializer copies a serializable class's fields all the way down.
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            }
            return value;
        }
    }
}
