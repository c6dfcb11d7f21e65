/*
 * Reads a JSON array of schema actions into a SchemaAction array, building each element as the
 * concrete class its Type field names. Because CanWrite is false, writing falls back to
 * Newtonsoft's default serialization and WriteJson is not reached.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class SchemaActionConverter : JsonConverter
    {
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(SchemaAction).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null token reads as a null array; any other token that is not an array throws.
            if (reader.TokenType == JsonToken.Null) return null;
            var discriminator = "Type";
            return JArray.Load(reader).Select<JToken, SchemaAction>(item =>
            {
                // Each element needs a Type property holding a SchemaActionEnum name, matched
                // case-sensitively. A missing property or an unknown name throws, while a numeric
                // string naming no member falls to the default case and yields a null element.
                var type = (SchemaActionEnum)Enum.Parse(typeof(SchemaActionEnum), item[discriminator].Value<string>());
                switch (type)
                {
                    case SchemaActionEnum.CreateSchemaAction: return item.ToObject<CreateSchemaAction>();
                    case SchemaActionEnum.ModifySchemaAction: return item.ToObject<ModifySchemaAction>();
                    case SchemaActionEnum.DropSchemaAction: return item.ToObject<DropSchemaAction>();
                    default: return null;
                }
            }).ToArray();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
