/*
 * PrivateKey is a fixed-length byte wrapper, 32 bytes long, that can be parsed from Base58 text.
 */
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class PrivateKey : ByteArray<PrivateKeyDef>
    {
        public PrivateKey(byte[] byteArray) : base(byteArray)
        {
        }

        public static PrivateKey ParseBase58(string base58String)
        {
            return new PrivateKey(Base58.Decode(base58String));
        }
    }

    public class PrivateKeyDef : ByteArrayDef
    {
        /// <summary>
        /// Fixed size reported to the ByteArray base for this key type.
        /// </summary>
        public override int Length => 32;
    }
}
