/*
 * Holds one column value as a pair of strings, Name and Data, and converts it to and from bytes
 * with Name written first. Clone makes its copy by writing these bytes and reading them back, so
 * the copy carries only what the byte form carries.
 */
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class ColumnData : ISerializable
    {
        public string Name { get; set; }
        public string Data { get; set; }

        public static byte[] Serialize(ColumnData column)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeString(column.Name);
            builder.SerializeString(column.Data);
            return builder.ToArray();
        }

        public static ColumnData Deserialize(byte[] bytes)
        {
            // Reads the two strings in the same order Serialize wrote them. Swapping the order on
            // either side would mix up names and values in bytes that already exist.
            DeserializationStream stream = new DeserializationStream(bytes);
            var name = stream.DeserializeString();
            var data = stream.DeserializeString();
            return new ColumnData() { Name = name, Data = data };
        }

        public override string ToString()
        {
            return Name + ":" + Data;
        }

        public ColumnData Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this);
        }
    }
}
