/*
 * Builds a users table's schema and insert transactions from id=name arguments and packs both into
 * one block. It then checks that the block survives a byte round trip and a JSON round trip by
 * comparing hashes. Next it writes each row's cells into a Patricia trie backed by CellDatabase
 * and reads each name back through a Table. Control runs straight through Main. The transactions
 * feed the block's transaction root, and the data transaction's hash is recorded on every cell.
 * Table is handed the trie's root hash together with the same database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Example
{
    /// <summary>
    /// Does a node's part: builds a table's transactions, puts them in a block, and keeps the
    /// table's cells in a trie. Rows come from the command line as id=name pairs.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no arguments two sample rows are used; Split('=', 2) keeps any further '='
            // inside the name, so "3=a=b" gives id "3" and name "a=b".
            var pairs = (args.Length == 0 ? new[] { "1=ann", "2=bob" } : args).Select(a => a.Split('=', 2)).ToArray();

            // Constant bytes fill the address and signature at the lengths their Def types give,
            // so the ByteArray length check in their constructors passes.
            var initiator = new Address(Enumerable.Repeat((byte)7, AddressDef.DefLength).ToArray());
            var signature = new Signature(Enumerable.Repeat((byte)9, SignatureDef.DefLength).ToArray());
            Console.WriteLine($"address: {initiator.ToBase58()}");

            var create = new CreateSchemaAction
            {
                Name = "users",
                Columns = new[]
                {
                    new SchemaColumnDefinition { Name = "id", Type = SchemaColumnType.Number, PrimaryKey = true },
                    new SchemaColumnDefinition { Name = "name", Type = SchemaColumnType.String }
                }
            };
            var inserts = pairs.Select(a => new InsertDataAction
            {
                SchemaName = "users",
                Columns = new[] { new ColumnData { Name = "id", Data = a[0] }, new ColumnData { Name = "name", Data = a[1] } }
            }).ToArray();
            var schemaTx = new SchemaTx(initiator, signature, null, create);
            var dataTx = new DataTx(initiator, signature, null, inserts);
            Console.WriteLine($"schema tx: {schemaTx.Hash} {create}");
            Console.WriteLine($"data tx: {dataTx.Hash} {inserts.Length} rows");

            var txs = new Tx[] { schemaTx, dataTx };
            // The head's transaction root is computed from the same txs array that Block receives
            // next.
            var head = new BlockHead(1, 1, initiator, null, DateTime.Now, PatriciaTrieNode<Tx>.OneTimeGetRoot(txs), UInt256.Zero, signature);
            var block = new Block(head, txs);
            // Equal hashes after each round trip show that every hashed field came back.
            var fromBytes = Block.Deserialize(block.Serialize());
            Console.WriteLine($"block height {fromBytes.Height}, hash {block.Hash.ToBase58()}, same after bytes: {fromBytes.Hash == block.Hash}");
            var fromJson = JsonConvert.DeserializeObject<Block>(JsonConvert.SerializeObject(block));
            Console.WriteLine($"block height {fromJson.Height}, hash {fromJson.Hash.ToBase58()}, same after JSON: {fromJson.Hash == block.Hash}");

            var definition = TableDefinition.Create(create.Columns);
            var cells = new Dictionary<string, Cell>();
            foreach (var insert in inserts)
            {
                var pk = insert.Columns.Single(a => a.Name == definition.PrimaryKeyName).Data;
                foreach (var column in insert.Columns)
                {
                    // A cell's name comes from the table name, the primary key and the column's
                    // index, so a later insert with the same key and column replaces the earlier
                    // cell.
                    cells[Table.GetCellName(create.Name, pk, definition.GetIndex(column.Name))] = new Cell(column.Data, new UInt256[] { dataTx.Hash });
                }
            }
            var cellDb = new CellDatabase();
            var root = PatriciaTrieNode<Cell>.CreateTrie(cells, cellDb);
            var table = new Table(create.Name, definition, inserts.Length, root.Hash, cellDb, null, LockPermissionEnum.None);
            foreach (var pair in pairs)
            {
                Console.WriteLine($"{pair[0]}: {table.QueryCell(pair[0], "name").Value}");
            }
        }
    }
}
