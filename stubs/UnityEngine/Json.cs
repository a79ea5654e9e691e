// Stand-in for the Unity engine: JsonUtility hands on to System.Text.Json (public and [SerializeField] fields).
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } }
        };

        static void SerializedFieldsOnly(JsonTypeInfo info)
        {
            // Dictionaries pass this check and are serialized here, while Unity's JsonUtility
            // skips dictionary fields.
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            foreach (var field in World.SerializedFields(info.Type))
            {
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                var f = field;
                p.Get = o => f.GetValue(o);
                p.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        // Bad JSON is an ArgumentException, as in the engine.
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new System.ArgumentException(e.Message, e); }
        }
    }
}
