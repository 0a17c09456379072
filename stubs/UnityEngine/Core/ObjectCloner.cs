// Stand-in for UnityEngine's Instantiate (the engine can't be had here): a deep copy of a GameObject hierarchy and its
// components; fields are copied by reflection (scripts: Unity's serialized fields; engine parts: all their state) and
// references into the copied hierarchy are remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // IsSerializable is exactly Unity's [Serializable] rule

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const int MaxDepth = 10;

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if ((object)go == null && original is Component comp) go = comp.gameObject;
            if ((object)go == null)
            {
                // For script assets such as a ScriptableObject, CopyFields rewrites only
                // serialized fields, so any other field keeps whatever MemberwiseCopy gave it.
                // Unity builds such a copy from serialized data alone, so those fields start from
                // their initializers there.
                Object copy = original.MemberwiseCopy();
                Dictionary<object, object> none = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CopyFields(original, copy, none, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CreateTree(go, null, map);
            root.name = go.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component src && !(src is Transform)) CopyComponent(src, (Component)pair.Value, map);
            }

            Transform rt = root.transform;
            Transform ot = go.transform;
            if ((object)parent != null) rt.SetParent(parent, false);
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation ?? Quaternion.identity;
            }
            else if ((object)parent == null || worldSpace)
            {
                rt.position = ot.position;
                rt.rotation = ot.rotation;
            }
            else
            {
                rt.localPosition = ot.localPosition;
                rt.localRotation = ot.localRotation;
            }
            rt.localScale = ot.localScale;
            root.SetActive(go.activeSelf);
            return (Object)map[original];
        }

        // The copy's root is created inactive so that no script message runs before its fields are set.
        static GameObject CreateTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_ActiveSelf = (object)parent != null && src.activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.hideFlags = src.hideFlags;
            map[src] = dst;
            if (src.transform.GetType() != typeof(Transform)) Lifecycle.ReplaceTransform(dst, src.transform.GetType());
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            if ((object)parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (st.GetType() != typeof(Transform)) CopyDeclaredFields(st, dt, st.GetType(), typeof(Transform), map);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                map[c] = Lifecycle.CreateComponent(dst, c.GetType());
            }
            foreach (Transform child in st.m_Children)
                CreateTree(child.gameObject, dt, map);
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            CopyFields(src, dst, map, SerializationRules.IsEngineType(src.GetType()));
        }

        /// <summary>Copies the fields of src to dst: Unity's serialized fields for scripts, all fields for engine objects.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool engine)
        {
            if (engine)
            {
                Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : src is Component ? typeof(Component) : typeof(Object);
                CopyDeclaredFields(src, dst, src.GetType(), stop, map);
                return;
            }
            foreach (FieldInfo f in SerializationRules.SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, false, 0));
        }

        static void CopyDeclaredFields(object src, object dst, Type from, Type stop, Dictionary<object, object> map, int depth = 0)
        {
            for (Type t = from; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral) continue;
                    bool engineField = SerializationRules.IsEngineType(t);
                    if (!engineField && !SerializationRules.IsSerializedField(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engineField, depth));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool engine, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Delegate) return null;
            if (depth >= MaxDepth) return engine ? v : null;
            if (IsUnityEvent(t))
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                foreach (KeyValuePair<Object, string> call in ((Events.UnityEventBase)v).persistentCalls)
                    copy.persistentCalls.Add(new KeyValuePair<Object, string>((Object)CopyValue(call.Key, map, engine, depth), call.Value));
                return copy;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engine, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, engine, depth + 1));
                return list;
            }
            bool engineType = SerializationRules.IsEngineType(t);
            if (engineType)
            {
                if (t.IsValueType) return v;
                object copy = New(t);
                CopyDeclaredFields(v, copy, t, typeof(object), map, depth + 1);
                return copy;
            }
            if (engine)
            {
                if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    IDictionary nd = (IDictionary)Activator.CreateInstance(t);
                    foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map, true, depth + 1);
                    return nd;
                }
                return v;
            }
            if (!t.IsSerializable || (t.Namespace != null && t.Namespace.StartsWith("System"))) return t.IsValueType ? v : null;
            object result = New(t);
            foreach (FieldInfo f in SerializationRules.SerializedFields(t))
                f.SetValue(result, CopyValue(f.GetValue(v), map, false, depth + 1));
            return result;
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.FullName == "UnityEngine.Events.UnityEventBase") return true;
            return false;
        }
    }
}
