/*
 * Checks SerializationStream and DeserializationStream against each other. Values written in one
 * order must read back in the same order, with nulls and empty arrays kept apart, and lengths that
 * run past the data must be refused. Each read must consume exactly what the matching write
 * produced, so a change to one encoding shifts every later read in the stream.
 */
using System.Collections.Generic;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.SmartContracts;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class StreamTests
    {
        [Fact]
        public void EveryTypeReadsBackInOrder()
        {
            var hash = (UInt256)new Hash("x");
            var tokens = new[] { new ScriptToken("a"), new ScriptToken("b") };
            // Nulls sit between non-null values, so a null marker of the wrong size would misalign
            // every later read.
            var bytes = new SerializationStream()
                .SerializeString("text").SerializeString(null).SerializeBytes(new byte[] { 1, 2 }).SerializeBytes(null)
                .SerializeObjectArray(tokens)
                .SerializeStringSerializableDictionary(new Dictionary<string, ScriptToken> { ["k"] = tokens[0] })
                .SerializeCharSerializableDictionary(new Dictionary<char, ScriptToken> { ['c'] = tokens[1] })
                .SerializeStringByteArrayDictionary(new Dictionary<string, byte[]> { ["b"] = new byte[] { 3 } })
                .SerializeBytesArray(new[] { new byte[] { 4 }, new byte[0] }).SerializeStringArray(new[] { "s", "t" })
                .SerializeUInt256Array(new[] { hash, UInt256.Zero }).SerializeNullableUInt256(null).SerializeNullableUInt256(hash).SerializeUInt256(hash)
                .SerializeBoolean(true).SerializeByte(5).SerializeChar('z').SerializeInt16(-6).SerializeInt32(-7).SerializeInt64(-8)
                .SerializeUInt16(9).SerializeUInt32(10).SerializeUInt64(11).SerializeSingle(1.5f).SerializeDouble(2.25)
                .ToArray();

            // Reads mirror the writes above call for call, in the same order.
            var stream = new DeserializationStream(bytes);

            Assert.Equal("text", stream.DeserializeString());
            Assert.Null(stream.DeserializeString());
            Assert.Equal(new byte[] { 1, 2 }, stream.DeserializeBytes());
            Assert.Null(stream.DeserializeBytes());
            Assert.Equal(new[] { "a", "b" }, stream.DeserializeObjectArray(ScriptToken.Deserialize).Select(a => a.Value));
            Assert.Equal("a", stream.DeserializeStringSerializableDictionary(ScriptToken.Deserialize)["k"].Value);
            Assert.Equal("b", stream.DeserializeCharSerializableDictionary(ScriptToken.Deserialize)['c'].Value);
            Assert.Equal(new byte[] { 3 }, stream.DeserializeStringByteArrayDictionary()["b"]);
            // An empty inner array must read back as empty, not null.
            Assert.Equal(new[] { new byte[] { 4 }, new byte[0] }, stream.DeserializeBytesArray());
            Assert.Equal(new[] { "s", "t" }, stream.DeserializeStringArray());
            Assert.Equal(new[] { hash, UInt256.Zero }, stream.DeserializeUInt256Array());
            // A null and a present nullable UInt256 must both read back, and the plain UInt256
            // after them must still line up.
            Assert.Null(stream.DeserializeNullableUInt256());
            Assert.Equal(hash, stream.DeserializeNullableUInt256());
            Assert.Equal(hash, stream.DeserializeUInt256());
            Assert.True(stream.DeserializeBoolean());
            Assert.Equal(5, stream.DeserializeByte());
            Assert.Equal('z', stream.DeserializeChar());
            Assert.Equal(-6, stream.DeserializeInt16());
            Assert.Equal(-7, stream.DeserializeInt32());
            Assert.Equal(-8, stream.DeserializeInt64());
            Assert.Equal(9, stream.DeserializeUInt16());
            Assert.Equal(10u, stream.DeserializeUInt32());
            Assert.Equal(11ul, stream.DeserializeUInt64());
            Assert.Equal(1.5f, stream.DeserializeSingle());
            Assert.Equal(2.25, stream.DeserializeDouble());
        }

        [Fact]
        public void LengthPastTheDataIsRejected()
        {
            // Each encoding is cut to its first eight bytes, short of what was written, and
            // reading it must throw DeserializationException instead of returning partial data.
            var bytes = new SerializationStream().SerializeBytes(new byte[10]).ToArray();
            var array = new SerializationStream().SerializeBytesArray(new[] { new byte[0], new byte[0] }).ToArray();

            Assert.Throws<DeserializationException>(() => new DeserializationStream(bytes.Take(8).ToArray()).DeserializeBytes());
            Assert.Throws<DeserializationException>(() => new DeserializationStream(array.Take(8).ToArray()).DeserializeBytesArray());
            // The same cut-down two-element array must also fail when read as a string array.
            Assert.Throws<DeserializationException>(() => new DeserializationStream(array.Take(8).ToArray()).DeserializeStringArray());
        }

        [Fact]
        public void NegativeArrayLengthReadsAsNull()
        {
            // Three Int32 values of -1 sit where array lengths are read, and each array reader
            // must return null for them.
            var stream = new DeserializationStream(new SerializationStream().SerializeInt32(-1).SerializeInt32(-1).SerializeInt32(-1).ToArray());

            Assert.Null(stream.DeserializeStringArray());
            Assert.Null(stream.DeserializeObjectArray(ScriptToken.Deserialize));
            Assert.Null(stream.DeserializeUInt256Array());
        }
    }
}
