/*
 * Binary serialization contracts: objects serialize themselves, and factories turn them into bytes
 * and back.
 */
namespace ObteDor.LanveVel.Contracts.Serialization
{
    public interface ISerializable
    {
        byte[] Serialize();
    }

    public interface ISerializeFactory<T> where T : ISerializable
    {
        byte[] Serialize(T serializable);

        T Deserialize(byte[] binary, object sender);
    }
}
