// Stand-in for the game engine (Unity): JSON of serializable fields.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Engine rules: public fields and [SerializeField] ones (not static, readonly or [NonSerialized]) of
    /// int, long, float, double, bool, string, enum (as its number), [Serializable] classes and structs,
    /// and List/arrays of these; other fields are left out. Numbers use the invariant culture.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            using MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                WriteObject(writer, obj, obj.GetType());
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                throw new ArgumentException("JSON parse error: The document is empty.");
            }
            using JsonDocument doc = JsonDocument.Parse(json);
            // Any type is created here; Unity refuses to deserialize into a new MonoBehaviour or
            // ScriptableObject.
            return (T)ReadObject(doc.RootElement, typeof(T));
        }

        /// <summary>
        /// GetFields does not return private fields declared in base classes, so an inherited
        /// private [SerializeField] field is skipped, though Unity writes it.
        /// </summary>
        private static FieldInfo[] Fields(Type type) => s_fields.GetOrAdd(type, t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && !f.IsInitOnly && IsSupported(f.FieldType, true))
            .ToArray());

        private static bool IsComposite(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
            && !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && !t.IsEnum && !typeof(Delegate).IsAssignableFrom(t);

        private static Type ElementType(Type t) => t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        /// <summary>
        /// Other primitive types, such as byte, short, uint or char, are left out here, though
        /// Unity writes them.
        /// </summary>
        private static bool IsSupported(Type t, bool allowCollection)
        {
            Type element = ElementType(t);
            return element != null ? allowCollection && IsSupported(element, false)
                : t == typeof(int) || t == typeof(long) || t == typeof(float) || t == typeof(double) || t == typeof(bool)
                    || t == typeof(string) || t.IsEnum || IsComposite(t);
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, Type type)
        {
            writer.WriteStartObject();
            // A null nested object is written as {} here; Unity writes a default instance with all
            // its fields.
            foreach (FieldInfo field in obj != null ? Fields(type) : Array.Empty<FieldInfo>())
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type)
        {
            Type element = ElementType(type);
            if (element != null)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value ?? Array.Empty<object>())
                {
                    WriteValue(writer, item, element);
                }
                writer.WriteEndArray();
                return;
            }
            switch (value)
            {
                case null when type == typeof(string): writer.WriteStringValue(""); break;
                case string s: writer.WriteStringValue(s); break;
                case bool b: writer.WriteBooleanValue(b); break;
                case int or long or Enum: writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
                case float f: writer.WriteNumberValue(f); break;
                case double d: writer.WriteNumberValue(d); break;
                default: WriteObject(writer, value, type); break;
            }
        }

        /// <summary>
        /// Creates the instance through its constructor, then sets only the fields present in the text.
        /// Works on the boxed instance so structs are filled correctly.
        /// </summary>
        private static object ReadObject(JsonElement json, Type type)
        {
            object obj = Activator.CreateInstance(type, true);
            FieldInfo[] fields = Fields(type);
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = Array.Find(fields, f => f.Name == property.Name);
                if (field != null && TryRead(property.Value, field.FieldType, out object value))
                {
                    field.SetValue(obj, value);
                }
            }
            return obj;
        }

        // False when the text does not fit the type: the field then keeps its constructed value.
        private static bool TryRead(JsonElement json, Type type, out object value)
        {
            value = null;
            Type element = ElementType(type);
            if (element != null)
            {
                if (json.ValueKind != JsonValueKind.Array)
                {
                    return false;
                }
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(TryRead(item, element, out object read) ? read : element.IsValueType ? Activator.CreateInstance(element) : null);
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    list = array;
                }
                value = list;
                return true;
            }
            switch (json.ValueKind)
            {
                case JsonValueKind.String when type == typeof(string):
                    value = json.GetString();
                    return true;
                case JsonValueKind.True or JsonValueKind.False when type == typeof(bool):
                    value = json.GetBoolean();
                    return true;
                case JsonValueKind.Number when type == typeof(int) || type == typeof(long) || type.IsEnum:
                    long number = json.TryGetInt64(out long exact) ? exact : (long)json.GetDouble();
                    value = type.IsEnum ? Enum.ToObject(type, number) : type == typeof(int) ? (object)unchecked((int)number) : number;
                    return true;
                case JsonValueKind.Number when type == typeof(float) || type == typeof(double):
                    value = type == typeof(float) ? (object)json.GetSingle() : json.GetDouble();
                    return true;
                case JsonValueKind.Object when IsComposite(type):
                    value = ReadObject(json, type);
                    return true;
                default:
                    return false;
            }
        }
    }
}
