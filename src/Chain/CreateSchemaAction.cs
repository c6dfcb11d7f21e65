/*
 * Describes creating a schema from a name and a list of column definitions. The byte form is a
 * type byte, then the name, then one byte array for each column. Deserialize starts just after
 * that type byte, because SchemaAction.Deserialize reads the byte to pick this class.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class CreateSchemaAction : SchemaAction
    {
        public SchemaColumnDefinition[] Columns { get; set; }
        public override SchemaActionEnum Type => SchemaActionEnum.CreateSchemaAction;

        public static byte[] Serialize(CreateSchemaAction action)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)action.Type);
            builder.SerializeString(action.Name);
            builder.SerializeBytesArray(action.Columns.Serialize());
            return builder.ToArray();
        }

        public override string ToString()
        {
            return $"[{Name}]CreateColumns:{string.Join(",", Columns.Select(a => a.ToString()))}";
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        internal static CreateSchemaAction Deserialize(DeserializationStream stream)
        {
            var name = stream.DeserializeString();
            // Rebuilds each column from its own byte array through
            // SchemaColumnDefinition.Deserialize. The columns keep the order in which they were
            // written.
            var cols = stream.DeserializeBytesArray().Select(a => SchemaColumnDefinition.Deserialize(a)).ToArray();
            return new CreateSchemaAction() { Name = name, Columns = cols };
        }
    }
}
