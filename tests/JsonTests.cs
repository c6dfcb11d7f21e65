/*
 * Checks the JSON converters on a whole block holding all three transaction kinds. It also covers
 * flag enums as name arrays, times as Unix milliseconds, code as compressed text, schema types in
 * lower case, hashes as write-only Base58, action type names and trie nodes. Each test writes a
 * value, reads it back, and compares hashes or values.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Schema;
using ObteDor.LanveVel.Contracts.Trie;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class JsonTests
    {
        [Fact]
        public void BlockWithEveryTxKindComesBackFromJson()
        {
            var block = Samples.Block;

            var back = JsonConvert.DeserializeObject<Block>(JsonConvert.SerializeObject(block));

            Assert.Equal(block.Hash, back.Hash);
            Assert.Equal(block.Txs.Select(a => a.GetType()), back.Txs.Select(a => a.GetType()));
            Assert.Equal(block.Txs.Select(a => a.Hash), back.Txs.Select(a => a.Hash));
        }

        [Fact]
        public void FlagsGoAsAnArrayOfNames()
        {
            var converter = new FlagEnumConverter<LockPermissionEnum>();

            var json = JsonConvert.SerializeObject(LockPermissionEnum.Insert | LockPermissionEnum.Update, converter);

            // Insert | Update must become an array of the two names and read back into the same
            // combined value.
            Assert.Equal("[\"Insert\", \"Update\"]", json);
            Assert.Equal(LockPermissionEnum.Insert | LockPermissionEnum.Update, JsonConvert.DeserializeObject<LockPermissionEnum>(json, converter));
        }

        [Fact]
        public void TimeGoesAsUnixMilliseconds()
        {
            var time = DateTimeOffset.FromUnixTimeMilliseconds(1234567);

            Assert.Equal("1234567", JsonConvert.SerializeObject(time.UtcDateTime, new UnixTimeConverter()));
            // Writing takes the UTC value but reading gives local time, so the expectation uses
            // LocalDateTime; both mean 1234567 ms after the epoch.
            Assert.Equal(time.LocalDateTime, JsonConvert.DeserializeObject<DateTime>("1234567", new UnixTimeConverter()));
        }

        [Fact]
        public void CodeGoesCompressed()
        {
            var code = string.Concat(Enumerable.Repeat("push 1; ", 50));

            var json = JsonConvert.SerializeObject(code, new CodeConverter());

            // Fifty repeats of the same eight characters must come out shorter than the
            // 400-character input.
            Assert.True(json.Length < code.Length);
            Assert.Equal(code, JsonConvert.DeserializeObject<string>(json, new CodeConverter()));
        }

        [Fact]
        public void SchemaTypeGoesInLowerCaseAndNullReadsAsNone()
        {
            var converter = new JsonSchemaEnumStringConverter();

            Assert.Equal("\"integer\"", JsonConvert.SerializeObject(JsonSchemaType.Integer, converter));
            Assert.Equal(JsonSchemaType.Integer, JsonConvert.DeserializeObject<JsonSchemaType>("\"integer\"", converter));
            // A JSON null must read as None rather than fail.
            Assert.Equal(JsonSchemaType.None, JsonConvert.DeserializeObject<JsonSchemaType>("null", converter));
        }

        [Fact]
        public void HashIsWrittenOnly()
        {
            var hash = new Hash("text");

            Assert.Equal($"\"{hash.ToBase58()}\"", JsonConvert.SerializeObject(hash));
            // A hash writes as quoted Base58, but reading one back throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => JsonConvert.DeserializeObject<Hash>("\"abc\""));
        }

        [Fact]
        public void ActionsReadNullAndRejectUnknownTypeNames()
        {
            // Swapping in an unknown action type name must make deserialization throw
            // ArgumentException, while a null Actions array reads as null.
            var json = JsonConvert.SerializeObject(Samples.SchemaTx).Replace("\"CreateSchemaAction\"", "\"RenameSchemaAction\"");

            Assert.Null(JsonConvert.DeserializeObject<SchemaTx>("{\"Actions\":null}").Actions);
            Assert.Throws<ArgumentException>(() => JsonConvert.DeserializeObject<SchemaTx>(json));
        }

        [Fact]
        public void TrieNodeKeepsItsHash()
        {
            var root = PatriciaTrieNode<string>.CreateTrie(new[] { ("abc", "1"), ("abd", "2") }.ToDictionary(a => a.Item1, a => a.Item2));
            var converter = new PatriciaTrieNodeConverter<string>();

            // The converter's output must rebuild a node with the same hash as the trie built from
            // the keys "abc" and "abd".
            var back = JsonConvert.DeserializeObject<PatriciaTrieNode<string>>(JsonConvert.SerializeObject(root, converter), converter);

            Assert.Equal(root.Hash, back.Hash);
        }
    }
}
