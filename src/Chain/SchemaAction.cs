/*
 * Base for schema-level actions, each identified by Name and by a Type that JSON writes as its
 * enum name. Deserialize reads the leading type byte and passes the rest of the stream to the
 * matching subclass. It returns null for a type byte it does not know.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public abstract class SchemaAction : TxAction
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public abstract SchemaActionEnum Type { get; }
        public string Name { get; set; }

        public static SchemaAction Deserialize(byte[] bytes)
        {
            // Each subclass's Serialize writes this type byte first, and that is what lets this
            // method dispatch.
            DeserializationStream stream = new DeserializationStream(bytes);
            var type = (SchemaActionEnum)stream.DeserializeByte();
            switch (type)
            {
                case SchemaActionEnum.CreateSchemaAction:
                    return CreateSchemaAction.Deserialize(stream);
                case SchemaActionEnum.ModifySchemaAction:
                    return ModifySchemaAction.Deserialize(stream);
                case SchemaActionEnum.DropSchemaAction:
                    return DropSchemaAction.Deserialize(stream);
                default:
                    return null;
            }
        }
    }
}
