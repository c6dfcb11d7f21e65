/*
 * Changes an existing schema in two ways: it drops the named columns and adds or redefines others.
 * The byte form is the type byte, the schema name, the drop list as a string array, then one byte
 * array per column definition. Deserialize reads the parts in that same order, after
 * SchemaAction.Deserialize has read the type byte.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class ModifySchemaAction : SchemaAction
    {
        public SchemaColumnDefinition[] AddOrModifyColumns { get; set; }
        public string[] DropColumns { get; set; }
        public override SchemaActionEnum Type => SchemaActionEnum.ModifySchemaAction;

        public static byte[] Serialize(ModifySchemaAction action)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)action.Type);
            builder.SerializeString(action.Name);
            // The drop list is written before the column definitions, and Deserialize depends on
            // that order.
            builder.SerializeStringArray(action.DropColumns);
            builder.SerializeBytesArray(action.AddOrModifyColumns.Serialize());
            return builder.ToArray();
        }

        public override string ToString()
        {
            // A null DropColumns prints as an empty list, for example
            // [t]DropColumns:;AddOrModifyColumns: followed by the column texts.
            return $"[{Name}]DropColumns:{string.Join(",", DropColumns ?? new string[0])};AddOrModifyColumns:{string.Join(",", AddOrModifyColumns.Select(a => a.ToString()))}";
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        internal static ModifySchemaAction Deserialize(DeserializationStream stream)
        {
            var name = stream.DeserializeString();
            var dropcols = stream.DeserializeStringArray();
            // Each column definition is rebuilt from its own byte array, in the order it was
            // written.
            var addOrModifyCols = stream.DeserializeBytesArray().Select(a => SchemaColumnDefinition.Deserialize(a)).ToArray();
            return new ModifySchemaAction() { Name = name, AddOrModifyColumns = addOrModifyCols, DropColumns = dropcols };
        }
    }
}
