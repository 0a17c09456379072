// Stand-in for UnityEngine's JsonUtility (the engine can't be had here), with Unity's rules: public and [SerializeField]
// fields of [Serializable] types (base class first), no properties, no dictionaries; nulls are written as empty values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            using (JsonTextWriter w = new JsonTextWriter(sw))
            {
                w.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                w.Indentation = 4;
                w.FloatFormatHandling = FloatFormatHandling.DefaultValue;
                if (t.IsPrimitive || t.IsEnum || obj is string || obj is IEnumerable)
                {
                    w.WriteStartObject();
                    w.WriteEndObject();
                }
                else WriteObject(w, obj, t, 0);
            }
            return sw.ToString();
        }

        static void WriteObject(JsonWriter w, object obj, Type t, int depth)
        {
            w.WriteStartObject();
            if (depth < MaxDepth)
            {
                foreach (FieldInfo f in SerializationRules.SerializedFields(t))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            }
            w.WriteEndObject();
        }

        static void WriteValue(JsonWriter w, object v, Type type, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = v as Object;
                w.WriteStartObject();
                w.WritePropertyName("instanceID");
                w.WriteValue(Object.IsAlive(o) ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (type == typeof(string)) { w.WriteValue((string)v ?? ""); return; }
            if (type.IsEnum) { w.WriteValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (type == typeof(bool)) { w.WriteValue((bool)v); return; }
            if (type == typeof(float)) { w.WriteValue((float)v); return; }
            if (type == typeof(double)) { w.WriteValue((double)v); return; }
            if (type == typeof(char)) { w.WriteValue((int)(char)v); return; }
            if (type == typeof(ulong)) { w.WriteValue((ulong)v); return; }
            if (type.IsPrimitive) { w.WriteValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                w.WriteStartArray();
                if (v != null && depth < MaxDepth)
                    foreach (object item in (IEnumerable)v) WriteValue(w, item, element, depth + 1);
                w.WriteEndArray();
                return;
            }
            if (v == null)
            {
                if (depth >= MaxDepth) { w.WriteStartObject(); w.WriteEndObject(); return; }
                v = ObjectCloner.New(type);
            }
            WriteObject(w, v, type, depth);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object target = ObjectCloner.New(type);
            Populate(json, target);
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            Populate(json, objectToOverwrite);
        }

        static readonly JsonSerializer s_Reader = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            Culture = CultureInfo.InvariantCulture,
            MaxDepth = 64
        });

        static void Populate(string json, object target)
        {
            try
            {
                using (JsonTextReader r = new JsonTextReader(new StringReader(json)))
                {
                    lock (s_Reader) s_Reader.Populate(r, target);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        /// <summary>Reads only the fields Unity serializes (no properties, no object references).</summary>
        sealed class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in SerializationRules.SerializedFields(objectType))
                    if (!typeof(Object).IsAssignableFrom(f.FieldType)) members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.PropertyName = member.Name;
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                p.Converter = null;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null || c.CreatorParameters.Count > 0 || c.OverrideCreator != null)
                {
                    c.OverrideCreator = null;
                    c.CreatorParameters.Clear();
                    c.DefaultCreator = () => ObjectCloner.New(objectType);
                    c.DefaultCreatorNonPublic = false;
                }
                return c;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (objectType.IsPrimitive || objectType.IsEnum || objectType == typeof(string) || objectType.IsArray
                    || (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>))
                    || (Nullable.GetUnderlyingType(objectType) != null))
                    return base.CreateContract(objectType);
                return CreateObjectContract(objectType);
            }
        }
    }
}
