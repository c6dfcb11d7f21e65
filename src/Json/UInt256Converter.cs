/*
 * Converts UInt256 values, and arrays of them, to and from JSON strings: writing emits Base58
 * text, while reading hands each string to UInt256.Parse.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class UInt256Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(UInt256);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            // An array token reads as a UInt256[], element by element, so one converter serves
            // both single hashes and hash lists. A JSON null reads as null.
            if (token.Type == JTokenType.Array)
            {
                return token.ToObject<string[]>().Select(a => UInt256.Parse(a)).ToArray();
            }

            var content = token.ToObject<string>();
            return content == null ? null : UInt256.Parse(content);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var content = value as UInt256;
            var contentArr = value as UInt256[];

            if (content != null)
            {
                writer.WriteValue(content.ToBase58());
            }
            else
            {
                if (contentArr == null)
                {
                    return;
                }

                writer.WriteStartArray();
                foreach (var sub in contentArr)
                {
                    // Array elements are written through the serializer as plain Base58 strings,
                    // the same form a single value gets.
                    serializer.Serialize(writer, sub.ToBase58());
                }
                writer.WriteEndArray();
            }
        }
    }
}
