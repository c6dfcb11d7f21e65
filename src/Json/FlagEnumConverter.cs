/*
 * Maps a flags enum to a JSON array of member names and back, combining the names with bitwise OR
 * when reading.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class FlagEnumConverter<T> : JsonConverter where T : struct, IConvertible
    {
        public FlagEnumConverter() : base()
        {
            // The generic constraint cannot require an enum, so the constructor rejects any other
            // T at run time.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var items = JArray.Load(reader);
            long res = 0;

            foreach (var item in items)
            {
                // For example, ["A", "B"] with A = 1 and B = 4 gives res = 5.
                res |= Convert.ToInt64((T)Enum.Parse(typeof(T), item.Value<string>()));
            }

            return (T)Enum.ToObject(typeof(T), res);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // This relies on Enum.ToString listing set flags separated by ", ", as it does for
            // [Flags] enums, so "A, B" becomes ["A", "B"].
            var res = value
                .ToString()
                .Split(new string[]{  ", "}, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => "\"" + f + "\"");

            writer.WriteRawValue("[" + string.Join(", ", res) + "]");
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
