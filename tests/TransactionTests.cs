/*
 * These tests check every sample transaction kind. A serialized tx must read back as the same
 * runtime type with the same hash. Hash must change with the signature and unlock scripts while
 * GetLockHash stays fixed. Unknown type bytes must give null, and a tx filled through setters must
 * hash like the built sample.
 */
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.SmartContracts;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class TransactionTests
    {
        [Fact]
        public void EachKindComesBackFromItsBytesWithTheSameHash()
        {
            foreach (var tx in Samples.Txs)
            {
                // Tx.Deserialize picks the subclass from the type byte, which IsType then checks.
                var back = Tx.Deserialize(tx.Serialize());

                Assert.IsType(tx.GetType(), back);
                Assert.Equal(tx.Hash, back.Hash);
                Assert.Equal(tx.GetLockHash(), back.GetLockHash());
                // Clone must carry every hashed field, or the hashes would differ.
                Assert.Equal(tx.Hash, tx.Clone().Hash);
            }
        }

        [Fact]
        public void HashCoversSignatureAndUnlockScriptsButLockHashDoesNot()
        {
            foreach (var tx in Samples.Txs)
            {
                var hash = tx.Hash;
                var lockHash = tx.GetLockHash();

                // Each sample is changed in place, and the hash is read after each change so the
                // signature and the unlock scripts are checked one at a time.
                tx.Signature = new Signature(Samples.Bytes(SignatureDef.DefLength, 9));
                var signedHash = tx.Hash;
                tx.UnlockScripts = new UnlockScripts(new[] { new ScriptToken("other") });

                Assert.NotEqual(hash, signedHash);
                Assert.NotEqual(signedHash, tx.Hash);
                Assert.Equal(lockHash, tx.GetLockHash());
            }
        }

        [Fact]
        public void UnknownTypeByteGivesNull()
        {
            // TxEnum.None counts as unknown just like 9; schema and data actions follow the same
            // rule.
            Assert.Null(Tx.Deserialize(new byte[] { (byte)TxEnum.None }));
            Assert.Null(Tx.Deserialize(new byte[] { 9 }));
            Assert.Null(SchemaAction.Deserialize(new byte[] { 9 }));
            Assert.Null(DataAction.Deserialize(new byte[] { 9 }));
        }

        [Fact]
        public void MissingUnlockScriptsReadBackAsNull()
        {
            var tx = Samples.DataTx;
            // With no unlock scripts, the bytes must read back as null rather than as an empty
            // set, and the hash must match.
            tx.UnlockScripts = null;

            var back = Tx.Deserialize(tx.Serialize());

            Assert.Null(back.UnlockScripts);
            Assert.Equal(tx.Hash, back.Hash);
        }

        [Fact]
        public void TxFilledThroughSettersHashesAsOneBuiltWhole()
        {
            var built = Samples.DataTx;
            var filled = new DataTx { Initiator = built.Initiator, Signature = built.Signature, WitnessBlock = built.WitnessBlock, UnlockScripts = built.UnlockScripts };
            // Actions is set after the initializer, so the hash mustn't depend on the order the
            // setters ran; RestorationHash must also equal Hash here.
            filled.Actions = built.Actions;

            Assert.Equal(built.Hash, filled.Hash);
            Assert.Equal(built.Hash, filled.RestorationHash);
        }
    }
}
