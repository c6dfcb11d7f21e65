using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.SmartContracts
{
    /// <summary>
    /// One token of a lock or unlock script; its bytes are the token text.
    /// </summary>
    public class ScriptToken : ISerializable
    {
        public ScriptToken(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public byte[] Serialize()
        {
            return new SerializationStream().SerializeString(Value).ToArray();
        }

        public static ScriptToken Deserialize(byte[] bytes)
        {
            return new ScriptToken(new DeserializationStream(bytes).DeserializeString());
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
