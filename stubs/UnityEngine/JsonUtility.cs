// Stand-in for the engine's UnityEngine.JsonUtility, handing on to Newtonsoft.Json: the fields the
// engine serializes (public or [SerializeField], of serializable types), no properties; a missing
// list, array, string or plain class comes back empty rather than null, as the engine gives it; an
// asset or art reference is written as its name and read back through Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                Stack<Type> chain = new Stack<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    chain.Push(t);
                }
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Cloner.IsSerialized(f))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract)
                {
                    c.DefaultCreator = () => Cloner.New(objectType);
                }
                return c;
            }
        }

        private class AssetReference : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.Value is string path && path.Length > 0 ? Resources.Load(path, objectType) : null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Unlike Unity, which writes an Object reference as its instance ID, this stub
                // writes the object's name and reads it back through Resources.Load.
                writer.WriteValue(((Object)value)?.name ?? "");
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            Converters = { new AssetReference() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            FillNulls(obj, 0);
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // Newtonsoft.Json also reads a top-level array or primitive here, whereas Unity only
            // accepts JSON for an object type and throws an ArgumentException otherwise.
            object value = JsonConvert.DeserializeObject(json, type, settings);
            FillNulls(value, 0);
            return value;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            FillNulls(objectToOverwrite, 0);
        }

        private static void FillNulls(object obj, int depth)
        {
            if (obj == null || depth > 7)
            {
                return;
            }
            if (obj is IList list && !(obj is Array && obj.GetType().GetElementType().IsPrimitive))
            {
                foreach (object item in list)
                {
                    if (item != null && !(item is Object) && !item.GetType().IsPrimitive && !(item is string))
                    {
                        FillNulls(item, depth + 1);
                    }
                }
                return;
            }
            for (Type t = obj.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f) || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsPrimitive || f.FieldType.IsEnum)
                    {
                        continue;
                    }
                    object v = f.GetValue(obj);
                    if (v == null)
                    {
                        v = f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Cloner.New(f.FieldType);
                        f.SetValue(obj, v);
                    }
                    if (!(v is string) && !f.FieldType.IsValueType)
                    {
                        FillNulls(v, depth + 1);
                    }
                }
            }
        }
    }
}
