/*
 * Stores string values in JSON in compressed form: WriteJson compresses through StringCompressor
 * and ReadJson decompresses, passing a JSON null through as null.
 */
using Newtonsoft.Json;
using System;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class CodeConverter : JsonConverter
    {
        /// <summary>
        /// CanConvert accepts any string, so a globally registered instance would compress every
        /// string property.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(String);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value != null)
            {
                var compressed = reader.Value.ToString();
                return StringCompressor.DecompressString(compressed);
            }
            else
                return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var original = value as string;
            writer.WriteValue(StringCompressor.CompressString(original));
        }
    }
}
