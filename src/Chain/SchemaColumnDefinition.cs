/*
 * Declares one schema column: its name, its type, and whether it is the primary key. The byte form
 * is the primary-key flag, then the name, then the type as one byte. Deserialize reads them in
 * that same order, and Clone copies by writing these bytes and reading them back.
 */
using ObteDor.LanveVel.Contracts.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace ObteDor.LanveVel.Contracts.Chain
{
    public class SchemaColumnDefinition : ISerializable
    {
        public string Name { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public SchemaColumnType Type { get; set; }
        public bool PrimaryKey { get; set; }

        public static byte[] Serialize(SchemaColumnDefinition def)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeBoolean(def.PrimaryKey);
            builder.SerializeString(def.Name);
            // The column type is stored as one byte, so only type values from 0 to 255 come back
            // unchanged.
            builder.SerializeByte((byte)def.Type);
            return builder.ToArray();
        }

        public static SchemaColumnDefinition Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            var primary = stream.DeserializeBoolean();
            var name = stream.DeserializeString();
            var type = (SchemaColumnType)stream.DeserializeByte();
            return new SchemaColumnDefinition() { PrimaryKey = primary, Name = name, Type = type };
        }

        public override string ToString()
        {
            // Marks primary key columns with [P]. For example, a key column named id prints as
            // [P]id: followed by its type name.
            return $"{(PrimaryKey ? "[P]" : "")}{Name}:{Type}";
        }

        public SchemaColumnDefinition Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this);
        }
    }
}
