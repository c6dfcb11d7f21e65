/*
 * Write-only converter that emits a Hash as its Base58 string. Reading throws
 * NotSupportedException, and CanConvert matches only the exact Hash type.
 */
using Newtonsoft.Json;
using System;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class HashConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var hash = value as Hash;
            writer.WriteValue(hash.ToBase58());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Hash);
        }
    }
}
