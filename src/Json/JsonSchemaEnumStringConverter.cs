/*
 * Writes a JsonSchemaType as its lower-case name and reads it back ignoring case, so None is
 * written as "none" and "NONE" reads as None. A JSON null also reads as None.
 */
using Newtonsoft.Json;
using System;
using ObteDor.LanveVel.Contracts.Schema;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class JsonSchemaEnumStringConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(JsonSchemaType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return (reader.Value != null) ? Enum.Parse(typeof(JsonSchemaType), reader.Value.ToString(), true) : JsonSchemaType.None;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString().ToLower());
        }
    }
}
