/*
 * Checks that a block keeps its hash, height, time and transactions through bytes and through
 * Clone. It also checks that altered header bytes and a mismatched transaction root are refused,
 * and that changing a header's signature changes its hash.
 */
using System;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Serialization;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class BlockTests
    {
        [Fact]
        public void BlockComesBackFromItsBytes()
        {
            var block = Samples.Block;

            foreach (var back in new[] { Block.Deserialize(block.Serialize()), block.Clone() })
            {
                Assert.Equal(block.Hash, back.Hash);
                Assert.Equal(7ul, back.Height);
                Assert.Equal(block.Head.Time, back.Head.Time);
                Assert.Equal(block.Txs.Select(a => a.Hash), back.Txs.Select(a => a.Hash));
            }
        }

        [Fact]
        public void AlteredHeaderBytesAreRejected()
        {
            var bytes = Samples.Block.Head.Serialize();
            // Flipping one bit of the second byte must make BlockHead.Deserialize throw.
            bytes[1] ^= 1;

            Assert.Throws<DeserializationException>(() => BlockHead.Deserialize(bytes));
        }

        [Fact]
        public void TxRootMustMatchTheTxs()
        {
            var head = Samples.Head(new Tx[] { Samples.SchemaTx });

            // The head's root covers only the schema transaction while the block is given three,
            // so Block's constructor must throw.
            Assert.Throws<ArgumentException>(() => new Block(head, Samples.Txs));
        }

        [Fact]
        public void HeaderHashCoversItsSignature()
        {
            var head = Samples.Block.Head;
            var hash = head.Hash;

            head.Signature = new Signature(Samples.Bytes(SignatureDef.DefLength, 9));

            Assert.NotEqual(hash, head.Hash);
            // Equality with RestorationHash shows that the kept hash was recomputed rather than
            // left stale.
            Assert.Equal(head.RestorationHash, head.Hash);
        }
    }
}
