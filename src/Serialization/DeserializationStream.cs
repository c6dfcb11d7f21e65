/*
 * Reads values back from a byte array in the order and layout SerializationStream writes them,
 * using one cursor that each read advances by the bytes it consumed. Variable-length values carry
 * a 4-byte Int32 prefix from BitConverter, so both sides must share byte order, and a negative
 * prefix yields null. Composite readers such as arrays and dictionaries call the scalar readers in
 * sequence, so reading a wrong type shifts every later read. For byte arrays and arrays, declared
 * lengths that cannot fit the remaining bytes are rejected before allocating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Serialization
{
    public class DeserializationStream
    {
        /// <summary>
        /// The array is stored as given, not copied.
        /// </summary>
        private byte[] bytes;
        /// <summary>
        /// Offset of the next unread byte; it starts at 0 and only moves forward.
        /// </summary>
        private int pos;
        private Encoding encoding;

        public DeserializationStream(byte[] bytes) : this(bytes, Encoding.UTF8)
        {
        }

        public DeserializationStream(byte[] bytes, Encoding encoding)
        {
            this.bytes = bytes;
            pos = 0;
            this.encoding = encoding;
        }

        // BytesArray deserialization
        public string DeserializeString()
        {
            // Strings share the byte-array layout: a prefix counting encoded bytes, not
            // characters, then the bytes. A prefix of -1, as written for null, returns null after
            // consuming only the 4 prefix bytes.
            var bytesCount = BitConverter.ToInt32(bytes, pos);
            pos += 4;

            if (bytesCount < 0)
            {
                return null;
            }

            var str = encoding.GetString(bytes, pos, bytesCount);
            pos += bytesCount;

            return str;
        }

        /// <summary>
        /// The layout is a one-byte flag and, only when the flag is nonzero, 32 value bytes; a
        /// false flag consumes just 1 byte.
        /// </summary>
        public UInt256 DeserializeNullableUInt256()
        {
            if (!DeserializeBoolean())
            {
                return null;
            }

            return DeserializeUInt256();
        }

        public UInt256 DeserializeUInt256()
        {
            // Fixed width with no prefix; Array.Copy throws if fewer than 32 bytes remain.
            var size = 32;
            var dest = new byte[size];
            Array.Copy(bytes, pos, dest, 0, dest.Length);
            pos += size;
            return new UInt256(dest);
        }

        public byte[] DeserializeBytes()
        {
            var bytesCount = BitConverter.ToInt32(bytes, pos);
            pos += 4;

            if (bytesCount < 0)
            {
                return null;
            }

            // Checked before allocation so a corrupt prefix cannot request a buffer larger than
            // the data left.
            EnsureAvailable(bytesCount, 1);

            var dest = new byte[bytesCount];
            Array.Copy(bytes, pos, dest, 0, bytesCount);
            pos += bytesCount;

            return dest;
        }

        private void EnsureAvailable(int count, int minSizeEach)
        {
            // The product is computed as long so huge counts cannot wrap: 1,000,000,000 elements
            // of at least 4 bytes need 4,000,000,000, beyond int. Example: 3 entries at 4 bytes
            // each need 12 bytes after pos.
            if ((long) count * minSizeEach > bytes.Length - pos)
            {
                throw new DeserializationException("Declared length exceeds the remaining data.");
            }
        }

        public T[] DeserializeObjectArray<T>(Func<byte[], T> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException(nameof(creator), "cannot be null");
            }

            // A null outer array stays null; each element, which may itself be null, goes to
            // creator in order.
            return DeserializeBytesArray()?.Select(a => creator(a)).ToArray();
        }

        public IDictionary<string, T> DeserializeStringSerializableDictionary<T>(Func<byte[], T> convert)
        {
            return DeserializeStringByteArrayDictionary().ToDictionary(a => a.Key, a => convert(a.Value));
        }

        public IDictionary<char, T> DeserializeCharSerializableDictionary<T>(Func<byte[], T> convert)
        {
            // Keys are written as one-character strings, so the first character restores the char
            // key.
            return DeserializeStringByteArrayDictionary().ToDictionary(a => a.Key[0], a => convert(a.Value));
        }

        public IDictionary<string, byte[]> DeserializeStringByteArrayDictionary()
        {
            // A zero or negative count gives an empty dictionary, not null. Add throws on a
            // repeated key and on a null key read from a -1 prefix.
            var count = DeserializeInt32();
            var outputs = new Dictionary<string, byte[]>();
            for (var i = 0; i < count; i++)
            {
                var key = DeserializeString();
                var value = DeserializeBytes();
                outputs.Add(key, value);
            }

            return outputs;
        }

        public byte[][] DeserializeBytesArray()
        {
            var arrayLength = BitConverter.ToInt32(bytes, pos);
            pos += 4;
            if (arrayLength < 0)
            {
                return null;
            }

            // Each element needs at least its own 4-byte prefix, hence 4 bytes per declared
            // element.
            EnsureAvailable(arrayLength, 4);

            var array = new byte[arrayLength][];
            for (var i = 0; i < arrayLength; i++)
            {
                array[i] = DeserializeBytes();
            }

            return array;
        }

        public string[] DeserializeStringArray()
        {
            var arrayLength = BitConverter.ToInt32(bytes, pos);
            pos += 4;
            if (arrayLength < 0)
            {
                return null;
            }

            if (arrayLength > 0)
            {
                EnsureAvailable(arrayLength, 4);
            }

            var array = new string[arrayLength];
            for (var i = 0; i < arrayLength; i++)
            {
                array[i] = DeserializeString();
            }

            return array;
        }

        public UInt256[] DeserializeUInt256Array()
        {
            // A null outer array returns null; otherwise each element's bytes build one UInt256.
            return DeserializeBytesArray()?.Select(a => new UInt256(a)).ToArray();
        }

        public byte DeserializeByte()
        {
            var value = bytes[pos];
            pos++;
            return value;
        }

        public bool DeserializeBoolean()
        {
            // Any nonzero byte reads as true.
            var value = BitConverter.ToBoolean(bytes, pos);
            pos++;
            return value;
        }

        public char DeserializeChar()
        {
            var value = BitConverter.ToChar(bytes, pos);
            pos += 2;
            return value;
        }

        public short DeserializeInt16()
        {
            var value = BitConverter.ToInt16(bytes, pos);
            pos += 2;
            return value;
        }

        public int DeserializeInt32()
        {
            var value = BitConverter.ToInt32(bytes, pos);
            pos += 4;
            return value;
        }

        public long DeserializeInt64()
        {
            var value = BitConverter.ToInt64(bytes, pos);
            pos += 8;
            return value;
        }

        public ushort DeserializeUInt16()
        {
            var value = BitConverter.ToUInt16(bytes, pos);
            pos += 2;
            return value;
        }

        public uint DeserializeUInt32()
        {
            var value = BitConverter.ToUInt32(bytes, pos);
            pos += 4;
            return value;
        }

        public ulong DeserializeUInt64()
        {
            var value = BitConverter.ToUInt64(bytes, pos);
            pos += 8;
            return value;
        }

        public float DeserializeSingle()
        {
            var value = BitConverter.ToSingle(bytes, pos);
            pos += 4;
            return value;
        }

        public double DeserializeDouble()
        {
            var value = BitConverter.ToDouble(bytes, pos);
            pos += 8;
            return value;
        }
    }
}
