/*
 * Base for row-level actions, each tied to a schema by name; JSON writes Type as its enum name.
 * Deserialize reads the leading type byte and passes the rest of the stream to the matching
 * subclass.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public abstract class DataAction : TxAction
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public abstract DataActionEnum Type { get; }
        public string SchemaName { get; set; }

        public static DataAction Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            var type = (DataActionEnum)stream.DeserializeByte();
            switch (type)
            {
                case DataActionEnum.InsertDataAction:
                    return InsertDataAction.Deserialize(stream);
                case DataActionEnum.UpdateDataAction:
                    return UpdateDataAction.Deserialize(stream);
                case DataActionEnum.DeleteDataAction:
                    return DeleteDataAction.Deserialize(stream);
                // A type byte that matches no known action returns null instead of throwing, so
                // callers must check for null.
                default:
                    return null;
            }
        }
    }
}
