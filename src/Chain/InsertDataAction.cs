/*
 * Inserts a row into the named schema, given as a list of column name and value pairs. The bytes
 * are the type byte, the schema name, then one nested byte array for each ColumnData. Deserialize
 * runs after DataAction.Deserialize has read the type byte.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class InsertDataAction : DataAction
    {
        public ColumnData[] Columns { get; set; }
        public override DataActionEnum Type => DataActionEnum.InsertDataAction;

        public static byte[] Serialize(InsertDataAction action)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)action.Type);
            builder.SerializeString(action.SchemaName);
            builder.SerializeBytesArray(action.Columns.Serialize());
            return builder.ToArray();
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        public override string ToString()
        {
            // Each column prints as Name:Data. For example, schema users with columns id=1 and
            // name=a gives [users]Insert:id:1,name:a.
            return $"[{SchemaName}]Insert:{string.Join(",", Columns.Select(a => a.ToString()))}";
        }

        internal static InsertDataAction Deserialize(DeserializationStream stream)
        {
            var name = stream.DeserializeString();
            var cols = stream.DeserializeBytesArray().Select(a => ColumnData.Deserialize(a)).ToArray();
            return new InsertDataAction() { SchemaName = name, Columns = cols };
        }
    }
}
