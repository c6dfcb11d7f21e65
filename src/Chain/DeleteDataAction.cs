/*
 * Deletes one row from the named schema, found by its primary key value held as a string. The byte
 * form is the type byte, then the schema name, then the key value. Deserialize starts after the
 * type byte, which DataAction.Deserialize has already used for dispatch.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class DeleteDataAction : DataAction
    {
        public string PrimaryKeyValue { get; set; }

        public override DataActionEnum Type => DataActionEnum.DeleteDataAction;

        public static byte[] Serialize(DeleteDataAction action)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)action.Type);
            builder.SerializeString(action.SchemaName);
            builder.SerializeString(action.PrimaryKeyValue);
            return builder.ToArray();
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        public override string ToString()
        {
            return $"[{SchemaName}]Delete[{PrimaryKeyValue}]";
        }

        /// <summary>
        /// Reads the schema name and then the key, which mirrors the order Serialize writes after
        /// the type byte.
        /// </summary>
        internal static DeleteDataAction Deserialize(DeserializationStream stream)
        {
            var schemaName = stream.DeserializeString();
            var keyValue = stream.DeserializeString();
            return new DeleteDataAction() { SchemaName = schemaName, PrimaryKeyValue = keyValue };
        }
    }
}
