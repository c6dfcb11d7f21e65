/*
 * Hash computes a SHA-256 digest when it is constructed and keeps only the digest. A string is
 * first encoded as UTF-8. A sequence of byte arrays is hashed as if the arrays were joined end to
 * end. The Base58 text is built the first time it is asked for and cached after that. Implicit
 * conversions expose the digest as a UInt256 or as a raw byte array.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [JsonConverter(typeof(HashConverter))]
    public class Hash
    {
        private byte[] data;
        private string base58;

        public Hash(byte[] origin)
        {
            data = SHA256Hash(origin);
        }

        public Hash(IEnumerable<byte[]> origins)
        {
            data = SHA256Hash(origins);
        }

        public Hash(string origin) : this(Encoding.UTF8.GetBytes(origin))
        {
        }

        public string ToBase58()
        {
            // data is set once, in the constructor, so the cached text stays in step with the
            // digest.
            if (base58 == null)
            {
                base58 = Base58.Encode(data);
            }

            return base58;
        }

        public static implicit operator UInt256(Hash value) => new UInt256(value.data);
        /// <summary>
        /// Hands out the stored digest array itself.
        /// </summary>
        public static implicit operator byte[] (Hash value) => value.data;

        private static byte[] SHA256Hash(byte[] bytes)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                return sha256.ComputeHash(bytes);
            }
        }

        private static byte[] SHA256Hash(IEnumerable<byte[]> bytesArray)
        {
            if (bytesArray == null) throw new ArgumentNullException(nameof(bytesArray));

            using (SHA256 sha256 = SHA256.Create())
            {
                // Feeding the blocks in order gives the same digest as hashing their
                // concatenation; a null element throws.
                foreach (byte[] bytes in bytesArray)
                    sha256.TransformBlock(bytes, 0, bytes.Length, null, 0);

                // The empty final block completes the computation, and sha256.Hash can only be
                // read after this call.
                sha256.TransformFinalBlock(new byte[0], 0, 0);

                return sha256.Hash;
            }
        }
    }
}
