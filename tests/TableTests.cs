/*
 * These tests cover a table whose cells live in a Patricia trie. A helper builds a two-row users
 * table over an in-memory cell database. The tests then query cells by row and by column,
 * round-trip tables and cells through their bytes, check the rules a table definition keeps when
 * columns are added or dropped, and check what a column hash covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Trie;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Builds rows "1" and "2", each with an id cell and a name cell; only the name cell
        /// carries Samples.Lock. All four cells go into one trie stored in db, and the table keeps
        /// the root hash with a row count of 2 to match the two rows.
        /// </summary>
        private static Table Users(ICellDatabase db)
        {
            var definition = TableDefinition.Create(Samples.UserColumns);
            var cells = new Dictionary<string, Cell>();
            foreach (var (id, name) in new[] { ("1", "ann"), ("2", "bob") })
            {
                // A cell name joins the table name, row id and column index, so each cell sits
                // under its own key in the trie.
                cells[Table.GetCellName("users", id, definition.GetIndex("id"))] = new Cell(id, new UInt256[] { new Hash(id) });
                cells[Table.GetCellName("users", id, definition.GetIndex("name"))] = new Cell(name, new UInt256[] { new Hash(id) }, Samples.Lock);
            }
            var root = PatriciaTrieNode<Cell>.CreateTrie(cells, db);
            return new Table("users", definition, 2, root.Hash, db, null, LockPermissionEnum.ReadOnly);
        }

        [Fact]
        public void CellsComeBackByRowAndByColumn()
        {
            var db = new MemoryCellDatabase();
            var table = Users(db);

            Assert.Equal("ann", table.QueryCell("1", "name").Value);
            // Index 1 is the name column, so this reads the same cell QueryCell would reach by
            // column name.
            Assert.Equal("bob", table.QueryCellNode("2", 1).Value.Value);
            // A row id with no cells gives null instead of throwing.
            Assert.Null(table.QueryCell("3", "name"));
            // With a null row id the name becomes a prefix for a whole column, so the trie query
            // returns the name cell of every row; the order isn't fixed, hence the sort.
            var column = table.GetDataRoot().Query(Table.GetCellName("users", null, table.TableDefinition.GetIndex("name")));
            Assert.Equal(new[] { "ann", "bob" }, column.Select(a => a.Value.Value).OrderBy(a => a));
        }

        [Fact]
        public void TableAndCellComeBackFromTheirBytes()
        {
            var db = new MemoryCellDatabase();
            var table = Users(db);
            var cell = table.QueryCell("1", "name");

            // Deserialize is handed the same database because back reads row 2 from the trie
            // stored there.
            var back = Table.Deserialize(table.Serialize(), db);
            var cellBack = Cell.Deserialize(cell.Serialize());

            Assert.Equal(table.Hash, back.Hash);
            Assert.Equal("bob", back.QueryCell("2", "name").Value);
            Assert.Equal(cell.Hash, cellBack.Hash);
            // The lock scripts survive the round trip; Samples.Lock holds the single token
            // "check".
            Assert.Equal("check", cellBack.LockScripts.Single().Value);
        }

        [Fact]
        public void DefinitionKeepsOnePrimaryKeyAndItsIndexes()
        {
            var definition = TableDefinition.Create(Samples.UserColumns);
            // Modify retypes the existing name column while keeping its index 1, and appends mail
            // at the next index 2, which raises MaxIndex to 2.
            var modified = definition.Modify(new[]
            {
                new SchemaColumnDefinition { Name = "name", Type = SchemaColumnType.Blob },
                new SchemaColumnDefinition { Name = "mail", Type = SchemaColumnType.String }
            });
            // Dropping name doesn't renumber the rest: mail stays at index 2 and name then looks
            // up as -1, even after serialization.
            var back = TableDefinition.Deserialize(modified.DropColumns(new[] { "name" }).Serialize());

            // A definition needs exactly one primary key: none throws, and marking every column
            // also throws.
            Assert.Throws<InvalidOperationException>(() => TableDefinition.Create(new[] { new SchemaColumnDefinition { Name = "id" } }));
            Assert.Throws<InvalidOperationException>(() => TableDefinition.Create(Samples.UserColumns.Select(a => { a.PrimaryKey = true; return a; }).ToArray()));
            Assert.Equal(1, modified.GetIndex("name"));
            Assert.Equal(SchemaColumnType.Blob, modified.Single(a => a.Name == "name").Type);
            Assert.Equal(2, modified.GetIndex("mail"));
            Assert.Equal(2, modified.MaxIndex);
            Assert.Equal(new[] { "id", "mail" }, back.Select(a => a.Name));
            Assert.Equal("mail", back.GetColumnName(2));
            Assert.Equal(-1, back.GetIndex("name"));
            Assert.Equal("id", back.PrimaryKeyName);
            // The primary key column can't be dropped.
            Assert.Throws<InvalidOperationException>(() => definition.DropColumns(new[] { "id" }));
        }

        [Fact]
        public void ColumnHashLeavesOutItsTxHistory()
        {
            // The two columns differ only in their Txs list, so equal hashes show the list is left
            // out of the hash, while a different index (2) changes it.
            var column = new TableColumnDefinition("name", SchemaColumnType.String, 1, new List<UInt256> { new Hash("a") });
            var later = new TableColumnDefinition("name", SchemaColumnType.String, 1, new List<UInt256> { new Hash("a"), new Hash("b") });

            // Txs is still written to the bytes even though the hash ignores it.
            var back = TableColumnDefinition.Deserialize(later.Serialize());

            Assert.Equal(column.Hash, later.Hash);
            Assert.Equal(later.Txs, back.Txs);
            Assert.NotEqual(column.Hash, new TableColumnDefinition("name", SchemaColumnType.String, 2).Hash);
        }
    }
}
