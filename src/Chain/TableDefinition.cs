/*
 * A read-only list of table columns that also records which column index is the primary key and
 * the highest index ever assigned. Create builds one from schema definitions. Modify and
 * DropColumns return new instances and leave this one unchanged. Each column carries its own
 * Index, separate from its list position, so indexes stay fixed after a drop. Because MaxIndex
 * never shrinks, new columns do not reuse freed indexes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class TableDefinition : ReadOnlyCollection<TableColumnDefinition>, ISerializable
    {
        public TableDefinition(System.Collections.Generic.IList<TableColumnDefinition> columns, int primaryKeyIndex, int maxIndex)
            : base(columns)
        {
            PrimaryKeyIndex = primaryKeyIndex;
            // Single throws unless exactly one column has PrimaryKeyIndex. Every construction,
            // including Deserialize, DropColumns and Modify, therefore fails if the key column is
            // missing or duplicated.
            PrimaryKeyName = this.Single(a => a.Index == PrimaryKeyIndex).Name;
            MaxIndex = maxIndex;
        }

        public string PrimaryKeyName { get; }
        public int PrimaryKeyIndex { get; }
        public int MaxIndex { get; }

        public static byte[] Serialize(TableDefinition table)
        {
            SerializationStream builder = new SerializationStream();
            // Columns are written as one byte array each, followed by the two indexes that
            // Deserialize reads back after them.
            builder.SerializeBytesArray(table.Select(a => a.Serialize()).ToArray());
            builder.SerializeInt32(table.PrimaryKeyIndex);
            builder.SerializeInt32(table.MaxIndex);
            return builder.ToArray();
        }

        public static TableDefinition Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            var cols = stream.DeserializeBytesArray().Select(a => TableColumnDefinition.Deserialize(a)).ToArray();
            var primaryKeyIndex = stream.DeserializeInt32();
            var maxIndex = stream.DeserializeInt32();
            return new TableDefinition(cols, primaryKeyIndex, maxIndex);
        }

        public TableDefinition Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this);
        }

        public TableDefinition DropColumns(string[] dropColumns)
        {
            // Keeps PrimaryKeyIndex and MaxIndex as they are; dropping the primary key column
            // makes the constructor throw.
            return new TableDefinition(this.Where(oc => !dropColumns.Contains(oc.Name)).ToArray(),
                this.PrimaryKeyIndex, MaxIndex);
        }

        public TableDefinition Modify(SchemaColumnDefinition[] addOrModifyColumns)
        {
            var columnDefinitions = this.ToList();
            // Columns that already exist are replaced in place and keep their old Index.
            // ToDictionary throws if addOrModifyColumns names an existing column twice.
            foreach (var kvp in addOrModifyColumns.Where(a => columnDefinitions.Any(c => c.Name == a.Name)).ToDictionary(a => a.Name))
            {
                var index = columnDefinitions.FindIndex(a => a.Name == kvp.Key);
                // The incoming PrimaryKey flag is not used here, so the primary key stays at
                // PrimaryKeyIndex.
                columnDefinitions[index] = new TableColumnDefinition(kvp.Value.Name, kvp.Value.Type, columnDefinitions[index].Index,null,null,LockPermissionEnum.None);
            }
            // Compares against the original columns, so only names not yet present become new
            // columns.
            var addColumns = addOrModifyColumns.Where(a => this.All(c => c.Name != a.Name)).ToArray();
            var maxIndex = this.MaxIndex;
            foreach (var column in addColumns)
            {
                // Each new column takes the next index after MaxIndex. For example, MaxIndex 3
                // plus two new columns gives indexes 4 and 5 and a new MaxIndex of 5.
                maxIndex++;
                columnDefinitions.Add(new TableColumnDefinition(column.Name, column.Type, maxIndex, null, null, LockPermissionEnum.None));
            }

            return new TableDefinition(columnDefinitions, this.PrimaryKeyIndex, maxIndex);
        }

        public static TableDefinition Create(SchemaColumnDefinition[] definitions)
        {
            // Indexes follow the order of the definitions, starting at 0. For example, three
            // definitions get indexes 0, 1 and 2, and MaxIndex becomes 2.
            var cols = definitions.Select((a, i) => new TableColumnDefinition(a.Name, a.Type, i, null, null, LockPermissionEnum.None)).ToArray();

            // Single throws unless exactly one definition is marked PrimaryKey; the next line also
            // throws if another column has the key's name.
            var pkname = definitions.Single(a => a.PrimaryKey).Name;
            var pkindex = cols.Single(a => a.Name == pkname).Index;

            return new TableDefinition(cols, pkindex,cols.Length - 1);
        }

        public int GetIndex(string column)
        {
            // Returns -1 when no column has that name.
            return this.FirstOrDefault(a => a.Name == column)?.Index ?? -1;
        }

        public string GetColumnName(int index)
        {
            // Returns null when no column has that index, for example an index freed by
            // DropColumns.
            return this.FirstOrDefault(a => a.Index == index)?.Name;
        }
    }
}
