/*
 * Carries a trie node in JSON as the value returned by its Serialize method and rebuilds it from a
 * Base64 string through the node's static Deserialize.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Reflection;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class PatriciaTrieNodeConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(PatriciaTrieNode<T>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var bytes = reader.Value == null ? null : Convert.FromBase64String(reader.Value.ToString());

            if (bytes == null)
            {
                return null;
            }

            var deserializeMethod = typeof(PatriciaTrieNode<T>).GetMethod("Deserialize", BindingFlags.Public | BindingFlags.Static);
            // Deserialize is found by reflection and given the bytes followed by nulls for its
            // remaining parameters, up to four in all. For a three-parameter Deserialize, the call
            // gets bytes, null, null.
            var deserializeParams = new byte[][] { bytes, null, null, null }.Take(deserializeMethod.GetParameters().Length).ToArray();
            return deserializeMethod.Invoke(null, deserializeParams);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var node = value as PatriciaTrieNode<T>;
            writer.WriteValue(node.Serialize());
        }
    }
}
