/*
 * Builds a byte array by appending values to an in-memory list in call order, in the layout
 * DeserializationStream reads back. Each method returns the same instance so calls can be chained,
 * and ToArray copies out everything written so far. Variable-length values get a 4-byte Int32
 * length prefix from BitConverter, with -1 marking a null string or byte array. Null arrays and
 * dictionaries are instead written as a count of 0, so they read back as empty, not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Serialization
{
    public class SerializationStream
    {
        private Encoding encoding;

        public SerializationStream() : this(Encoding.UTF8)
        {
        }

        /// <summary>
        /// Accumulates output; ToArray copies it, so later writes do not change arrays already
        /// returned.
        /// </summary>
        private readonly List<byte> bytes = new List<byte>();

        public SerializationStream(Encoding encoding)
        {
            this.encoding = encoding;
        }

        // BytesArray serialization
        public SerializationStream SerializeString(string str)
        {
            if (str == null)
            {
                return SerializeBytes(null);
            }

            // The prefix counts encoded bytes: with UTF-8, "ab" writes length 2 then 2 bytes, 6
            // bytes in all.
            return SerializeBytes(encoding.GetBytes(str));
        }

        public SerializationStream SerializeBytes(byte[] variableBytes)
        {
            if (variableBytes == null)
            {
                // -1 is how the reader tells null from an empty array, which writes a prefix of 0.
                bytes.AddRange(BitConverter.GetBytes(-1));
                return this;
            }

            bytes.AddRange(BitConverter.GetBytes(variableBytes.Length));
            bytes.AddRange(variableBytes);
            return this;
        }

        public SerializationStream SerializeObjectArray<T>(T[] array) where T : ISerializable
        {
            // Each item serializes itself into one byte-array entry; a null array reaches Select,
            // which throws ArgumentNullException.
            SerializeBytesArray(array.Select(a => a.Serialize()).ToArray());
            return this;
        }

        public SerializationStream SerializeStringSerializableDictionary<T>(IDictionary<string, T> dictionary)
            where T : ISerializable
        {
            SerializeStringByteArrayDictionary((dictionary ?? new Dictionary<string, T>()).ToDictionary(a => a.Key, a => a.Value.Serialize()));
            return this;
        }

        public SerializationStream SerializeCharSerializableDictionary<T>(IEnumerable<KeyValuePair<char, T>> dictionary)
            where T : ISerializable
        {
            // Char keys become one-character strings; ToDictionary throws if the sequence repeats
            // a key.
            SerializeStringByteArrayDictionary((dictionary ?? new Dictionary<char, T>()).ToDictionary(a => a.Key.ToString(), a => a.Value.Serialize()));
            return this;
        }

        public SerializationStream SerializeStringByteArrayDictionary(IDictionary<string, byte[]> dictionary)
        {
            dictionary = dictionary ?? new Dictionary<string, byte[]>();
            // Taking one snapshot makes the count written match the entries written next, in the
            // dictionary's enumeration order.
            var outputs = dictionary.ToArray();
            SerializeInt32(outputs.Length);
            foreach (var item in outputs)
            {
                SerializeString(item.Key);
                SerializeBytes(item.Value);
            }
            return this;
        }

        public SerializationStream SerializeBytesArray(byte[][] array)
        {
            array = array ?? new byte[0][];
            bytes.AddRange(BitConverter.GetBytes(array.Length));
            for (var i = 0; i < array.Length; i++)
            {
                SerializeBytes(array[i]);
            }
            return this;
        }

        public SerializationStream SerializeStringArray(string[] strs)
        {
            strs = strs ?? new string[0];
            bytes.AddRange(BitConverter.GetBytes(strs.Length));
            for (var i = 0; i < strs.Length; i++)
            {
                SerializeString(strs[i]);
            }
            return this;
        }

        public SerializationStream SerializeUInt256Array(UInt256[] array)
        {
            array = array ?? new UInt256[0];
            // Each value is written with its own length prefix, unlike SerializeUInt256.
            SerializeBytesArray(array.Select(a => (byte[]) a).ToArray());
            return this;
        }

        public SerializationStream SerializeNullableUInt256(UInt256 uint256)
        {
            // The flag byte goes first so the reader knows whether 32 value bytes follow.
            SerializeBoolean(uint256 != null);
            if (uint256 != null)
            {
                SerializeUInt256(uint256);
            }
            return this;
        }

        public SerializationStream SerializeUInt256(UInt256 uint256)
        {
            // Raw bytes with no prefix; the reader takes exactly 32, so the cast must produce that
            // many.
            bytes.AddRange((byte[]) uint256);
            return this;
        }

        public SerializationStream SerializeBoolean(bool value)
        {
            // One byte: 1 for true, 0 for false.
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeByte(byte value)
        {
            this.bytes.AddRange(new[] {value});
            return this;
        }

        public SerializationStream SerializeChar(char value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeInt16(short value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeInt32(int value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeInt64(long value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeUInt16(ushort value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeUInt32(uint value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeUInt64(ulong value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeSingle(float value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public SerializationStream SerializeDouble(double value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
            return this;
        }

        public byte[] ToArray()
        {
            // Returns a new array on each call.
            return bytes.ToArray();
        }
    }
}
