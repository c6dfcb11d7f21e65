/*
 * Pairs a block header with its transactions and, whenever the header carries a transaction root,
 * checks that the root computed from the list matches it. The binary form is the header's own
 * serialization, including its hash, followed by an array of serialized transactions. Deserialize
 * reads them in that order and rebuilds through the constructor, so the root check runs again on
 * every load and on Clone.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Trie;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class Block : IHashObject, ISerializable
    {
        public BlockHead Head { get; set; }

        /// <summary>
        /// Hash and Height read through to the header and tolerate a missing one, with Height
        /// falling back to 0.
        /// </summary>
        public UInt256 Hash { get { return Head?.Hash; } }

        public ulong Height { get { return Head?.Height ?? 0; } }

        /// <summary>
        /// In JSON the list is a mixed array split by each element's Type field in TxConverter. The
        /// empty default keeps DebuggerDisplay's Txs.Length working for a Block built with no
        /// arguments.
        /// </summary>
        [JsonConverter(typeof(TxConverter))]
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public Tx[] Txs { get; set; } = new Tx[0];

        public Block() { }

        public Block(BlockHead head, Tx[] txs)
        {
            this.Head = head;
            this.Txs = txs;
            if (Head.TxRoot != null)
            {
                var rootHash = PatriciaTrieNode<Tx>.OneTimeGetRoot(Txs);
                if (rootHash != Head.TxRoot)
                {
                    throw new ArgumentException($"hash of tx list [{rootHash}]" +
                        $" not equal to the one" +
                        $" in header [{Head.TxRoot}]");
                }
            }
        }


        #region debugger

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected string DebuggerDisplay
        {
            get
            {
                return $"{Head?.Height}|{Head?.Hash}: {Txs.Length} txs";
            }
        }

        #endregion


        public static byte[] Serialize(Block block)
        {
            SerializationStream stream = new SerializationStream();
            // A null Txs is written as an empty array, so it reads back as no transactions.
            stream
                .SerializeBytes(block.Head.Serialize())
                .SerializeBytesArray(block.Txs?.Serialize() ?? new byte[0][]);

            return stream.ToArray();
        }

        public static Block Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            var head = BlockHead.Deserialize(stream.DeserializeBytes());
            var txs = stream.DeserializeBytesArray().Select(a => Tx.Deserialize(a)).ToArray();

            return new Block(head, txs);
        }

        public Block Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this);
        }
    }
}
