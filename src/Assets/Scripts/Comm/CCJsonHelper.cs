/*
 * Serializes objects to JSON without their null members, and deserializes JSON so that any
 * AnyBaseParameter-typed value becomes the concrete class named by its "TypeName" property.
 * JsonCreationConverter reads each matching JSON object into a JObject and has a subclass create
 * the instance. The serializer then fills that instance from the same JSON.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
public class CCJsonHelper
{
    public static string ToJson(object t)
    {
        JsonSerializerSettings set = new JsonSerializerSettings();
        // Null members are left out of the output rather than written as null.
        set.NullValueHandling = NullValueHandling.Ignore;
        return JsonConvert.SerializeObject(t,set);
    }

    public static void FromJson<T>(string data,out T obj)
    {
        // The converter is consulted for every value whose declared type is assignable to
        // AnyBaseParameter, nested ones included.
        obj = JsonConvert.DeserializeObject<T>(data, new JsonAnyBaseParaConverter());
    }
}

public abstract class JsonCreationConverter<T> : JsonConverter
{
    protected abstract T Create(Type objectType, JObject jsonObject);
    public override bool CanConvert(Type objectType)
    {
        return typeof(T).IsAssignableFrom(objectType);
    }
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JObject jObject = JObject.Load(reader);
        T target = Create(objectType, jObject);
        // Create only chooses the instance; the serializer fills its members from the buffered
        // JObject.
        serializer.Populate(jObject.CreateReader(), target);
        return target;
    }
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotImplementedException();
    }
}

public class JsonAnyBaseParaConverter : JsonCreationConverter<AnyBaseParameter>
{
    protected override AnyBaseParameter Create(Type objectType, JObject jsonObject)
    {
        // A JSON object without "TypeName" makes this indexer return null, and ToString then
        // throws.
        string typeName = jsonObject["TypeName"].ToString();
        return ReflectionHelper.CreateInstance<AnyBaseParameter>(typeName);
    }
}
}
