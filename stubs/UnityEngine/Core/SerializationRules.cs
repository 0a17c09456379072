// Stand-in for UnityEngine's serialization rules (the engine can't be had here): which fields Unity keeps,
// used by Instantiate's copy and by JsonUtility.
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // IsSerializable/IsNotSerialized are exactly Unity's [Serializable]/[NonSerialized] rule

namespace UnityEngine
{
    internal static class SerializationRules
    {
        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        /// <summary>Unity's rule: a non-static, non-readonly field that is public or [SerializeField], not [NonSerialized], of a serializable type.</summary>
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableFieldType(f.FieldType);
        }

        internal static bool IsSerializableFieldType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElementType(t.GetGenericArguments()[0]);
            return IsSerializableElementType(t);
        }

        static bool IsSerializableElementType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (t == typeof(decimal) || t == typeof(IntPtr) || t == typeof(UIntPtr)) return false;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (IsEngineType(t)) return t.IsValueType || t.IsSerializable;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable;
        }

        /// <summary>The fields Unity would keep for a type, base classes first; engine base classes (Object...MonoBehaviour) are left out.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                chain.Insert(0, t);
            List<FieldInfo> result = new List<FieldInfo>();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerializedField(f)) result.Add(f);
            return result;
        }
    }
}
