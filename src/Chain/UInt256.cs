/*
 * Wraps a byte array as a 256-bit value with byte-wise equality, lexicographic ordering and Base58
 * and Base64 text forms. The array is held by reference and handed out unchanged by Serialize and
 * the byte[] conversion, so callers share one buffer.
 */
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;
using System;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class UInt256 : IComparable<UInt256>, ISerializable
    {
        /// <summary>
        /// A single 32-byte array of zeros shared by every use of Zero.
        /// </summary>
        public static readonly UInt256 Zero = new UInt256(Enumerable.Repeat((byte)0, 32).ToArray());

        byte[] data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected string DebuggerDisplay => this.ToShort();

        /// <summary>
        /// No copy and no length check: any length is accepted, though GetHashCode needs at least
        /// 28 bytes.
        /// </summary>
        public UInt256(byte[] d)
        {
            this.data = d;
        }

        public static bool operator ==(UInt256 left, UInt256 right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // One null side means unequal; two nulls were already caught as the same reference.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }
            return left.Equals(right);
        }

        public static bool operator !=(UInt256 left, UInt256 right)
        {
            return !(left == right);
        }

        public static implicit operator byte[](UInt256 value)
        {
            return value == null ? null : value.data;
        }

        public static UInt256 Parse(string v)
        {
            return new UInt256(Base58.Decode(v));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is UInt256))
                return false;
            UInt256 a = (UInt256)obj;
            // Byte-by-byte comparison; arrays of different lengths are never equal.
            return this.data.SequenceEqual(a.data);
        }

        public override int GetHashCode()
        {
            // XORs the 32-bit words at offsets 0, 8 and 24; BitConverter throws if the array is
            // shorter than 28 bytes.
            int a = BitConverter.ToInt32(this.data, 0);
            int b = BitConverter.ToInt32(this.data, 8);
            int c = BitConverter.ToInt32(this.data, 24);
            return a ^ b ^ c;
        }

        public override string ToString()
        {
            return this.ToShort();
        }

        public string ToBase64()
        {
            return Convert.ToBase64String(this.data);
        }

        public string ToBase58()
        {
            return Base58.Encode(this.data);
        }

        public int CompareTo(UInt256 other)
        {
            // Lexicographic by byte: {1,0,...} sorts before {2,0,...}, and a shorter array that is
            // a prefix of the other sorts first.
            return this.data.AsSpan().SequenceCompareTo(other.data);
        }

        public byte[] Serialize()
        {
            return data;
        }
    }
}
