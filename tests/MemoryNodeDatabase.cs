using System.Collections.Generic;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Tests
{
    /// <summary>
    /// An in-memory node database keyed by node hash. Like a stored one, it hands back every node
    /// as read from its bytes.
    /// </summary>
    public class MemoryNodeDatabase<T> : Dictionary<UInt256, PatriciaTrieNode<T>>, ITrieNodeDatabase<T>
    {
        public MemoryNodeDatabase()
        {
            var empty = new PatriciaTrieNode<T>(this);
            Add(empty);
            EmptyRoot = empty.Hash;
        }

        public UInt256 EmptyRoot { get; }

        public void Add(PatriciaTrieNode<T> value) => this[value.Hash] = PatriciaTrieNode<T>.Deserialize(value.Serialize(), this);

        public void AddTree(PatriciaTrieNode<T> root)
        {
            foreach (var node in root.Traversal(true))
            {
                Add(node);
            }
        }

        public void Dispose()
        {
        }
    }

    public class MemoryCellDatabase : MemoryNodeDatabase<Cell>, ICellDatabase
    {
    }
}
