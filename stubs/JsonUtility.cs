// Stand-in for the Unity engine, which this machine lacks: JsonUtility over public and
// [SerializeField] fields. As Unity does, a null string is written as "" and a null list or array
// as [], enums as numbers; reading keeps the initial value of any field the text leaves out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) =>
            Write(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });

        /// <summary>
        /// T may be an array, list, string, enum or number here; Unity throws unless the JSON text
        /// is an object.
        /// </summary>
        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T), null);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);

        /// <summary>
        /// There is no [Serializable] check: a field of a custom class or struct without the
        /// attribute is written and read here, while Unity skips it.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized);

        static Type Element(Type t) =>
            t.IsArray ? t.GetElementType() :
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static JsonNode Write(object value, Type t)
        {
            if (t == typeof(string))
                return JsonValue.Create((string)value ?? "");
            if (t.IsEnum)
                return JsonValue.Create(Convert.ToInt32(value));
            if (t.IsPrimitive)
                return JsonSerializer.SerializeToNode(value, t);
            Type e = Element(t);
            if (e != null)
                return new JsonArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(x => Write(x, e)).ToArray());
            JsonObject o = new JsonObject();
            value ??= Activator.CreateInstance(t);
            foreach (FieldInfo f in Fields(t))
                o[f.Name] = Write(f.GetValue(value), f.FieldType);
            return o;
        }

        static object Read(JsonNode node, Type t, object into)
        {
            if (t == typeof(string))
                return node?.GetValue<string>() ?? "";
            if (t.IsEnum)
                return Enum.ToObject(t, node.GetValue<int>());
            if (t.IsPrimitive)
                return node.Deserialize(t);
            Type e = Element(t);
            if (e != null)
            {
                List<object> items = node.AsArray().Select(x => Read(x, e, null)).ToList();
                IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            object o = into ?? Activator.CreateInstance(t);
            JsonObject fields = node.AsObject();
            foreach (FieldInfo f in Fields(t))
                if (fields.TryGetPropertyValue(f.Name, out JsonNode n))
                    f.SetValue(o, Read(n, f.FieldType, null));
            return o;
        }
    }
}
