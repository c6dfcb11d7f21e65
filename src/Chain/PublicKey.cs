/*
 * PublicKey is a fixed-length byte wrapper, 33 bytes long, that can be parsed from Base58 text and
 * has an all-zero Empty value.
 */
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class PublicKey : ByteArray<PublicKeyDef>
    {
        public PublicKey(byte[] byteArray) : base(byteArray)
        {
        }

        public static PublicKey ParseBase58(string base58String)
        {
            return new PublicKey(Base58.Decode(base58String));
        }

        /// <summary>
        /// A new blank key on each access.
        /// </summary>
        public static PublicKey Empty => new PublicKey(new byte[PublicKeyDef.DefLength]);
    }

    public class PublicKeyDef : ByteArrayDef
    {
        /// <summary>
        /// A constant, so Empty can size its array without creating a definition instance.
        /// </summary>
        public const int DefLength = 33;
        public override int Length => DefLength;
    }
}
