/*
 * Signature is a fixed-length byte wrapper, 64 bytes long, that can be parsed from Base58 text and
 * has an all-zero Empty value.
 */
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class Signature : ByteArray<SignatureDef>
    {
        public Signature(byte[] byteArray) : base(byteArray)
        {
        }

        public static Signature ParseBase58(string base58String)
        {
            return new Signature(Base58.Decode(base58String));
        }

        /// <summary>
        /// A new blank signature on each access.
        /// </summary>
        public static Signature Empty => new Signature(new byte[SignatureDef.DefLength]);
    }

    public class SignatureDef : ByteArrayDef
    {
        /// <summary>
        /// A constant, so Empty can size its array without creating a definition instance.
        /// </summary>
        public const int DefLength = 64;
        public override int Length => DefLength;
    }
}
