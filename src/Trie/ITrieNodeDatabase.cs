/*
 * Storage for Patricia trie nodes: a cache database of nodes that also exposes the root hash of an
 * empty tree and adds a whole tree from its root.
 */
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Persistent;
using ObteDor.LanveVel.Contracts.Serialization;
using System;

namespace ObteDor.LanveVel.Contracts.Trie
{
    public interface ITrieNodeDatabase : IDisposable
    {
        UInt256 EmptyRoot { get; }
    }

    public interface ITrieNodeDatabase<TValue> : ICacheDatabase<PatriciaTrieNode<TValue>>, ITrieNodeDatabase
    {
        void AddTree(PatriciaTrieNode<TValue> root);
    }
}
