/*
 * These tests exercise a string-keyed Patricia trie: building it with or without a node database,
 * reloading the root from database bytes, exact Retrieve, prefix and '?' Query, Traversal, and
 * Remove, which gives a new root. Root hashes are compared with OneTimeGetRoot over the same pairs
 * to show the hash depends only on the keys and values.
 */
using System.Collections.Generic;
using System.Linq;
using ObteDor.LanveVel.Contracts.Trie;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class TrieTests
    {
        /// <summary>
        /// "app" is both a key and a prefix of "apple" and "apply", so one value sits where the
        /// trie branches; each read builds a fresh dictionary.
        /// </summary>
        private static Dictionary<string, string> Fruits => new Dictionary<string, string> { ["apple"] = "1", ["apply"] = "2", ["banana"] = "3", ["app"] = "4" };

        /// <summary>
        /// Values are sorted because the tests don't rely on query order.
        /// </summary>
        private static string[] Values(IEnumerable<PatriciaTrieNode<string>> nodes) => nodes.Select(a => a.Value).OrderBy(a => a).ToArray();

        [Fact]
        public void TrieAnswersInMemoryAndLoadedFromNodeDatabase()
        {
            var db = new MemoryNodeDatabase<string>();
            var root = PatriciaTrieNode<string>.CreateTrie(Fruits, db);
            // The loaded root reaches its children through db by hash, yet must answer every query
            // exactly like the root built in memory.
            var loaded = PatriciaTrieNode<string>.Deserialize(db[root.Hash].Serialize(), db);

            Assert.Equal(root.Hash, PatriciaTrieNode<string>.OneTimeGetRoot(Fruits));
            foreach (var trie in new[] { root, loaded })
            {
                Assert.Equal("2", trie.Retrieve("apply").Value);
                // A prefix query includes the key equal to the prefix, so "app" yields 1, 2 and 4
                // but not "banana".
                Assert.Equal(new[] { "1", "2", "4" }, Values(trie.Query("app")));
                Assert.Equal(new[] { "1", "2", "3", "4" }, Values(trie.Traversal()));

                var removed = trie.Remove("apple");

                Assert.Null(removed.Retrieve("apple"));
                // An empty prefix matches every key that remains.
                Assert.Equal(new[] { "2", "3", "4" }, Values(removed.Query("")));
            }
        }

        [Fact]
        public void QuestionMarkMatchesOneCharacterOnly()
        {
            var root = PatriciaTrieNode<string>.CreateTrie(new Dictionary<string, string> { ["abc"] = "1", ["axd"] = "2" });

            // '?' stands for exactly one character: "a?c" matches "abc" but not "axd", and "?bd"
            // matches neither because no key ends in "bd".
            Assert.Equal(new[] { "1" }, Values(root.Query("a?c")));
            Assert.Equal(new[] { "1", "2" }, Values(root.Query("a??")));
            Assert.Empty(root.Query("?bd"));
        }

        [Fact]
        public void RemovingAKeyKeepsTheKeysBelowIt()
        {
            var db = new MemoryNodeDatabase<string>();
            var root = PatriciaTrieNode<string>.CreateTrie(new Dictionary<string, string> { ["ab"] = "1", ["abcd"] = "2", ["x"] = "3", ["xy"] = "4", ["xz"] = "5" }, db);
            var loaded = PatriciaTrieNode<string>.Deserialize(db[root.Hash].Serialize(), db);

            // Remove takes several keys; "ab" and "x" both have keys below them, and the in-memory
            // and loaded tries must give the same hash.
            var removed = root.Remove("ab", "x");
            var removedLoaded = loaded.Remove("ab", "x");

            Assert.Equal(removed.Hash, removedLoaded.Hash);
            foreach (var trie in new[] { removed, removedLoaded })
            {
                Assert.Null(trie.Retrieve("ab"));
                Assert.Null(trie.Retrieve("x"));
                Assert.Equal("2", trie.Retrieve("abcd").Value);
                Assert.Equal(new[] { "4", "5" }, Values(trie.Query("x")));
            }
        }

        [Fact]
        public void RemovingGivesTheTrieBuiltWithoutTheKey()
        {
            var root = PatriciaTrieNode<string>.CreateTrie(new Dictionary<string, string> { [""] = "0", ["abc"] = "1", ["abx"] = "2" });

            // The empty key holds a value at the root; removing a key must give the same hash as a
            // trie built without it, so "abx" alone must end in the same shape as if "abc" had
            // never been there.
            Assert.Equal(PatriciaTrieNode<string>.OneTimeGetRoot(new Dictionary<string, string> { ["abc"] = "1", ["abx"] = "2" }), root.Remove("").Hash);
            Assert.Equal(PatriciaTrieNode<string>.OneTimeGetRoot(new Dictionary<string, string> { [""] = "0", ["abx"] = "2" }), root.Remove("abc").Hash);
        }

        [Fact]
        public void KeysWithoutValueAreNotFound()
        {
            var root = PatriciaTrieNode<string>.CreateTrie(Fruits);

            // "appl" and "ap" are only paths inside longer keys, so they hold no value and
            // Retrieve gives null.
            Assert.Null(root.Retrieve("appl"));
            Assert.Null(root.Retrieve("ap"));
            Assert.Null(root.Retrieve("cherry"));
            // Removing "appl" alone gives null, while removing "cherry" and "ap" returns the very
            // same root object.
            Assert.Null(root.Remove("appl"));
            Assert.Same(root, root.Remove("cherry", "ap"));
        }
    }
}
