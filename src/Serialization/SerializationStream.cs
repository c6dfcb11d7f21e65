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

        private readonly List<byte> bytes = new List<byte>();

        public SerializationStream(Encoding encoding)
        {
            this.encoding = encoding;
        }

        // BytesArray serialization
        public void SerializeString(string str)
        {
            if (str == null)
            {
                SerializeBytes(null);
                return;
            }

            SerializeBytes(encoding.GetBytes(str));
        }

        public void SerializeBytes(byte[] variableBytes)
        {
            if (variableBytes == null)
            {
                bytes.AddRange(BitConverter.GetBytes(-1));
                return;
            }

            bytes.AddRange(BitConverter.GetBytes(variableBytes.Length));
            bytes.AddRange(variableBytes);
        }

        public void SerializeObjectArray<T>(T[] array) where T : ISerializable
        {
            SerializeBytesArray(array.Select(a => a.Serialize()).ToArray());
        }

        public void SerializeStringSerializableDictionary<T>(IDictionary<string, T> array)
            where T : ISerializable
        {
            SerializeStringByteArrayDictionary((array ?? new Dictionary<string, T>()).ToDictionary(a => a.Key, a => a.Value.Serialize()));
        }

        public void SerializeCharSerializableDictionary<T>(IEnumerable<KeyValuePair<char, T>> array)
            where T : ISerializable
        {
            SerializeStringByteArrayDictionary((array ?? new Dictionary<char, T>()).ToDictionary(a => a.Key.ToString(), a => a.Value.Serialize()));
        }

        public void SerializeStringByteArrayDictionary(IDictionary<string, byte[]> array)
        {
            array = array ?? new Dictionary<string, byte[]>();
            var outputs = array.ToArray();
            SerializeInt32(outputs.Length);
            foreach (var item in outputs)
            {
                SerializeString(item.Key);
                SerializeBytes(item.Value);
            }
        }

        public void SerializeBytesArray(byte[][] array)
        {
            array = array ?? new byte[0][];
            bytes.AddRange(BitConverter.GetBytes(array.Length));
            for (var i = 0; i < array.Length; i++)
            {
                SerializeBytes(array[i]);
            }
        }

        public void SerializeStringArray(string[] strs)
        {
            strs = strs ?? new string[0];
            bytes.AddRange(BitConverter.GetBytes(strs.Length));
            for (var i = 0; i < strs.Length; i++)
            {
                SerializeBytes(encoding.GetBytes(strs[i]));
            }
        }

        public void SerializeUInt256Array(UInt256[] array)
        {
            array = array ?? new UInt256[0];
            var bytes = array.Select(a => (byte[]) a).ToArray();
            SerializeBytesArray(bytes);
        }

        public void SerializeNullableUInt256(UInt256 uint256)
        {
            SerializeBoolean(uint256 != null);
            if (uint256 != null)
            {
                SerializeUInt256(uint256);
            }
        }

        public void SerializeUInt256(UInt256 uint256)
        {
            bytes.AddRange((byte[]) uint256);
        }

        public void SerializeBoolean(bool value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeByte(byte value)
        {
            this.bytes.AddRange(new[] {value});
        }

        public void SerializeChar(char value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeInt16(short value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeInt32(int value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeInt64(long value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeUInt16(ushort value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeUInt32(uint value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeUInt64(ulong value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeSingle(float value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public void SerializeDouble(double value)
        {
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        public byte[] ToArray()
        {
            return bytes.ToArray();
        }
    }
}
