/*
 * Represents a DateTime in JSON as a number: WriteJson writes ToUnixTimestamp of the value, and
 * ReadJson treats the number as milliseconds since the Unix epoch and returns it in local time.
 */
using Newtonsoft.Json;
using System;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class UnixTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null reads as default(DateTime).
            return (reader.Value != null) ? DateTimeOffset.FromUnixTimeMilliseconds(Convert.ToInt64(reader.Value)).LocalDateTime : default(DateTime);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var dateTime = (DateTime)value;
            writer.WriteValue(dateTime.ToUnixTimestamp());
        }
    }
}
