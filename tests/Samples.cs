/*
 * Builds fresh sample keys, scripts, transactions and blocks on every property read, so a test can
 * alter one without touching another. The sample block at height 7 holds one schema, one data and
 * one lock transaction. Its head's transaction root is computed from those same transactions.
 */
using System;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.SmartContracts;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Tests
{
    /// <summary>
    /// Transactions and blocks as a node builds them.
    /// </summary>
    public static class Samples
    {
        /// <summary>
        /// Every byte takes the same value, giving distinct and predictable keys for each caller.
        /// </summary>
        public static byte[] Bytes(int length, byte value) => Enumerable.Repeat(value, length).ToArray();

        public static Address Initiator => new Address(Bytes(AddressDef.DefLength, 1));

        public static Signature Signature => new Signature(Bytes(SignatureDef.DefLength, 2));

        public static UnlockScripts Unlock => new UnlockScripts(new[] { new ScriptToken("sig"), new ScriptToken("key") });

        public static LockScripts Lock => new LockScripts(new[] { new ScriptToken("check") });

        public static SchemaColumnDefinition[] UserColumns => new[]
        {
            new SchemaColumnDefinition { Name = "id", Type = SchemaColumnType.Number, PrimaryKey = true },
            new SchemaColumnDefinition { Name = "name", Type = SchemaColumnType.String }
        };

        public static SchemaTx SchemaTx => new SchemaTx(Initiator, Signature, null, new CreateSchemaAction { Name = "users", Columns = UserColumns }) { UnlockScripts = Unlock };

        /// <summary>
        /// The data transaction carries a witness hash, an insert and a delete, so both data action
        /// kinds appear in block round trips.
        /// </summary>
        public static DataTx DataTx => new DataTx(Initiator, Signature, new Hash("witness"),
            new InsertDataAction { SchemaName = "users", Columns = new[] { new ColumnData { Name = "id", Data = "1" }, new ColumnData { Name = "name", Data = "ann" } } },
            new DeleteDataAction { SchemaName = "users", PrimaryKeyValue = "2" }) { UnlockScripts = Unlock };

        public static LockTx LockTx => new LockTx(Initiator, Signature, null,
            new[] { new LockTarget { TargetType = LockTargetEnum.TableRowData, PublicPermission = LockPermissionEnum.Insert | LockPermissionEnum.Update, TableName = "users", PrimaryKey = "1" } },
            Lock) { UnlockScripts = Unlock };

        public static Tx[] Txs => new Tx[] { SchemaTx, DataTx, LockTx };

        /// <summary>
        /// Head takes the transactions so a test can build a head whose root does not match a
        /// block's transactions; its fixed time includes milliseconds that round trips must keep.
        /// </summary>
        public static BlockHead Head(Tx[] txs) => new BlockHead(1, 7, Initiator, new Hash("previous"), new DateTime(2026, 12, 13, 10, 20, 30, 456), PatriciaTrieNode<Tx>.OneTimeGetRoot(txs), new Hash("state"), Signature);

        public static Block Block => new Block(Head(Txs), Txs);
    }
}
