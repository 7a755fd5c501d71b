// Part of the engine stand-in: Instantiate. A game object is copied with its children and components;
// serialized fields (public or [SerializeField]) are copied, and references to objects inside the copied
// hierarchy point at their copies, as the engine does. An asset (ScriptableObject) is copied deeply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Action<GameObject> place = null)
        {
            if (original is ScriptableObject so)
            {
                return ScriptableObject.Copy(so);
            }
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
            {
                // Any other object, such as a Material, comes back as the same instance in this
                // stub, whereas Unity returns a new copy.
                return original;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map, true);
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            place?.Invoke(copy);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            copy.SetActive(source.activeSelf);
            return original is Component ? map[original] : copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, bool root)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = false;
            map[source] = copy;
            RectTransform st = (RectTransform)source.transform;
            RectTransform ct = (RectTransform)copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            ct.anchorMin = st.anchorMin;
            ct.anchorMax = st.anchorMax;
            ct.pivot = st.pivot;
            ct.sizeDelta = st.sizeDelta;
            foreach (Component comp in source.components)
            {
                if (comp is Transform || comp.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(comp.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                map[comp] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cchild = CopyTree(child.gameObject, map, false);
                cchild.transform.SetParent(ct, false);
            }
            copy.activeSelfValue = !root && source.activeSelfValue;
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            CopyPlain(from, to, map);
            if (to is Component comp)
            {
                Engine.ComponentAdded(comp);
            }
        }

        /// <summary>A new object as the engine makes it: by its parameterless constructor, else uninitialized.</summary>
        internal static object New(Type t)
        {
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
            {
                return false;
            }
            return IsSerializable(f.FieldType);
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array a:
                    Type et = a.GetType().GetElementType();
                    Array na = Array.CreateInstance(et, a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        na.SetValue(CopyValue(a.GetValue(i), et, map), i);
                    }
                    return na;
                case IList list when value.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(value.GetType());
                    Type lt = value.GetType().GetGenericArguments()[0];
                    foreach (object item in list)
                    {
                        nl.Add(CopyValue(item, lt, map));
                    }
                    return nl;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum)
            {
                return value;
            }
            object copy = vt.IsValueType ? value : New(vt);
            // A struct is kept as it is in this stub, so an Object reference inside it still
            // points at the original, whereas Unity copies serializable structs field by field and
            // points such references at their copies.
            if (vt.IsValueType)
            {
                return value;
            }
            CopyPlain(value, copy, map);
            return copy;
        }

        internal static void CopyPlain(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
                    }
                }
            }
        }
    }
}
