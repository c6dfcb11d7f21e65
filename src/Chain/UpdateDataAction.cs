/*
 * Data action that updates one row, picked by its primary key value, with a set of column values.
 * Serialize writes a type byte, the schema name, the key value and the columns. Deserialize reads
 * only what follows that type byte, so its caller must consume the byte first.
 */
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class UpdateDataAction : DataAction
    {
        public string PrimaryKeyValue { get; set; }
        public ColumnData[] Columns { get; set; }

        public override DataActionEnum Type => DataActionEnum.UpdateDataAction;

        public static byte[] Serialize(UpdateDataAction action)
        {
            SerializationStream stream = new SerializationStream();
            stream.SerializeByte((byte)action.Type);
            stream.SerializeString(action.SchemaName);
            stream.SerializeString(action.PrimaryKeyValue);
            stream.SerializeBytesArray(action.Columns.Serialize());
            return stream.ToArray();
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// For example schema users, key 42 and two columns give "[users]Update[42]:" followed by
        /// the two columns joined with a comma.
        /// </summary>
        public override string ToString()
        {
            return $"[{SchemaName}]Update[{PrimaryKeyValue}]:{string.Join(",", Columns.Select(a => a.ToString()))}";
        }

        internal static UpdateDataAction Deserialize(DeserializationStream stream)
        {
            var schemaName = stream.DeserializeString();
            var primaryKeyValue = stream.DeserializeString();
            // Each array entry holds the bytes of one ColumnData, matching what
            // Columns.Serialize() wrote in Serialize.
            var columns = stream.DeserializeBytesArray().Select(a => ColumnData.Deserialize(a)).ToArray();
            return new UpdateDataAction()
            {
                SchemaName = schemaName,
                PrimaryKeyValue = primaryKeyValue,
                Columns = columns
            };
        }
    }
}
