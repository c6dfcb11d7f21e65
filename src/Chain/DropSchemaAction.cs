/*
 * Removes a schema that is identified only by its name; the byte form is the type byte followed by
 * that name. Deserialize reads only the name, because SchemaAction.Deserialize has already read
 * the type byte to dispatch here.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class DropSchemaAction : SchemaAction
    {
        public override SchemaActionEnum Type => SchemaActionEnum.DropSchemaAction;

        public static byte[] Serialize(DropSchemaAction action)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)action.Type);
            builder.SerializeString(action.Name);
            return builder.ToArray();
        }

        public override string ToString()
        {
            return $"[{Name}]DropSchema";
        }
        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        internal static DropSchemaAction Deserialize(DeserializationStream stream)
        {
            var name = stream.DeserializeString();
            return new DropSchemaAction() { Name = name };
        }
    }
}
