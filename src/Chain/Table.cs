/*
 * Table stores a name, a row count, a column definition and the root id of a Patricia trie of
 * cells held in an ICellDatabase. Cells are addressed by a composite name: the table name, the hex
 * SHA-256 of the primary key, and the column index as hex. QueryCell turns the column name into an
 * index, builds that name and looks it up in the trie reached through the database. The database
 * reference is not serialized, so it must be supplied to Deserialize or through SetNodeDatabase
 * before any lookup.
 */
using System;
using System.Diagnostics;
using System.Linq;
using ObteDor.LanveVel.Contracts.SmartContracts;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class Table : UnlockableHashBase, ISerializable
    {
        /// <summary>
        /// Not part of the serialized bytes. GetDataRoot and every query go through it and fail
        /// when it is null.
        /// </summary>
        private ICellDatabase cellDb;

        public UInt256 DataRoot { get; }

        public string Name { get; }
        public int RowNumber { get; }
        public TableDefinition TableDefinition { get; }

        public Table(string name, TableDefinition tableDef, int rowNumber, UInt256 dataRoot, ICellDatabase cellDb, LockScripts lockScripts, LockPermissionEnum lockPermission) : base(lockScripts, lockPermission)
        {
            Name = name;
            RowNumber = rowNumber;
            TableDefinition = tableDef;
            this.cellDb = cellDb;

            // A null root falls back to the database's empty root. If cellDb is also null, this
            // throws NullReferenceException.
            DataRoot = dataRoot ?? cellDb.EmptyRoot;

            OnPropertyChanged(null);
        }

        protected internal override byte[][] HashContent => new[] { Serialize(this, true) };

        /// <summary>
        /// Debugger-only view of the root node; it is null when no database is set.
        /// </summary>
        private PatriciaTrieNode<Cell> DebugDataRoot => cellDb?[DataRoot];

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string DebuggerDisplay =>
            $"{Name}[{string.Join(",", TableDefinition.Select(a => a.Name))}]" +
            $": {DataRoot}";

        public void SetNodeDatabase(ICellDatabase cellDb)
        {
            this.cellDb = cellDb;
        }

        public static byte[] Serialize(Table table, bool withoutAccessory = false)
        {
            var stream = new SerializationStream();
            stream.SerializeString(table.Name);
            stream.SerializeInt32(table.RowNumber);
            stream.SerializeBytes(table.TableDefinition.Serialize());
            stream.SerializeNullableUInt256(table.DataRoot);

            SerializeUnlockableHashBase(stream, table);
            return stream.ToArray();
        }

        public static Table Deserialize(byte[] bytes, ICellDatabase cellDb = null)
        {
            var stream = new DeserializationStream(bytes);
            var name = stream.DeserializeString();
            var rowNumber = stream.DeserializeInt32();
            var def = TableDefinition.Deserialize(stream.DeserializeBytes());
            var dataRoot = stream.DeserializeNullableUInt256();
            var (lockPermission, lockScripts) = DeserializeUnlockableHashBase(stream);
            return new Table(name, def, rowNumber, dataRoot, cellDb, lockScripts, lockPermission);
        }

        /// <summary>
        /// The clone shares the same cell database as this table.
        /// </summary>
        public Table Clone() => Deserialize(this.Serialize(), cellDb);
        public byte[] Serialize() => Serialize(this);

        public PatriciaTrieNode<Cell> GetDataRoot()
        {
            return cellDb[DataRoot];
        }

        /// <summary>
        /// SHA-256 gives 32 bytes, or 64 hex characters, so the mask is 64 '?' characters, the same
        /// width as a real hashed key.
        /// </summary>
        private static string PkQueryMask { get; } = new string('?', UnifyPk("?").Length);

        public static string GetCellName(string tableName, string pk, int? columnIdx)
        {
            // A null key gives the mask instead of a hash. A null column gives an empty suffix, so
            // the name ends in '|'.
            string raw_pk = (pk == null) ? PkQueryMask : UnifyPk(pk);
            // Reversing the bytes from BitConverter gives big-endian order on little-endian
            // platforms. For example, column 1 becomes "00000001", so GetCellName("t", "a", 1)
            // yields "t|" + 64 hex characters + "|00000001".
            string raw_column = (columnIdx == null) ? string.Empty : ToHex(BitConverter.GetBytes(columnIdx.Value).Reverse().ToArray());
            return $"{tableName}|{raw_pk}|{raw_column}";
        }

        private static string UnifyPk(string pk)
        {
            // The key is UTF-8 encoded and hashed; the implicit conversion then supplies the
            // digest bytes.
            return ToHex(new Hash(pk));
        }

        private static string ToHex(byte[] bytes)
        {
            // BitConverter.ToString gives "AB-CD" style text; removing the dashes leaves uppercase
            // hex.
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        public string GetCellName(string pk, int? column)
        {
            return GetCellName(Name, pk, column);
        }

        public PatriciaTrieNode<Cell> QueryCellNode(string pk, int? columnIdx)
        {
            string cellName = GetCellName(pk, columnIdx);
            return GetDataRoot().Retrieve(cellName);
        }

        public PatriciaTrieNode<Cell> QueryCellNode(string pk, string column)
        {
            // A null column name keeps the index null, so the lookup uses the empty column suffix.
            int? columnIdx = column == null ? null as int? : TableDefinition.GetIndex(column);
            return QueryCellNode(pk, columnIdx);
        }

        public Cell QueryCell(string pk, string column)
        {
            var cell = QueryCellNode(pk, column);
            // Returns null both when no node exists and when the node holds no value.
            return (cell == null || !cell.ValueExist) ? null : cell.Value;
        }
    }
}
