using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    /// <summary>
    /// A 20-byte address that round-trips through Base58 via ParseBase58 and ToBase58.
    /// </summary>
    public class Address : ByteArray<AddressDef>
    {
        public Address(byte[] byteArray)
            : base(byteArray)
        {
        }

        /// <summary>
        /// this method works the opposite way with ToBase58. It will parse Base58 string into byte array.
        /// </summary>
        /// <param name="base58String">address in base58 string format</param>
        /// <returns></returns>
        public static Address ParseBase58(string base58String)
        {
            return new Address(Base58.Decode(base58String));
        }

        public static Address Empty
        {
            get
            {
                // Zero bytes, built as a new instance on every access.
                return new Address(new byte[AddressDef.DefLength]);
            }
        }
    }
}
