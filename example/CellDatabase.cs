/*
 * Keeps trie nodes in a dictionary keyed by each node's hash. The constructor stores an empty node
 * first, so EmptyRoot names a node that is always present, and AddTree stores each node that
 * root.Traversal(true) yields.
 */
using System.Collections.Generic;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Example
{
    /// <summary>
    /// Stand-in for a node's own storage: an in-memory cell database keyed by node hash.
    /// </summary>
    public class CellDatabase : Dictionary<UInt256, PatriciaTrieNode<Cell>>, ICellDatabase
    {
        public CellDatabase()
        {
            var empty = new PatriciaTrieNode<Cell>(this);
            Add(empty);
            EmptyRoot = empty.Hash;
        }

        public UInt256 EmptyRoot { get; }

        /// <summary>
        /// Storing under an existing hash overwrites, so adding the same node twice leaves one
        /// entry.
        /// </summary>
        public void Add(PatriciaTrieNode<Cell> value) => this[value.Hash] = value;

        public void AddTree(PatriciaTrieNode<Cell> root)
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
}
