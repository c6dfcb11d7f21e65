/*
 * TableColumnDefinition describes one column by name, type and position, and carries transaction
 * history and lock data from HistoryTrackableBase. The fields are written as name, type byte and
 * index, followed by the lock fields and then the ids. Its hash input leaves the ids out, so
 * adding history does not change the hash, while Serialize and Clone keep the full form.
 * Deserialize only accepts the full form, because the base reader always expects the id array.
 */
using System.Diagnostics;
using ObteDor.LanveVel.Contracts.Serialization;
using System.Collections.Generic;
using ObteDor.LanveVel.Contracts.SmartContracts;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class TableColumnDefinition : HistoryTrackableBase, ISerializable
    {
        public string Name { get; }

        public SchemaColumnType Type { get; }

        public int Index { get; }

        public TableColumnDefinition(string name, SchemaColumnType type, int index, IList<UInt256> txs = null, LockScripts lockScripts = null, LockPermissionEnum lockPermission = LockPermissionEnum.None) : base(txs, lockScripts, lockPermission)
        {
            Name = name;
            Type = type;
            Index = index;
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Passing true leaves Txs out of the hash input, so history growth keeps the hash stable.
        /// </summary>
        protected internal override byte[][] HashContent => new[] { Serialize(this, true) };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string DebuggerDisplay => $"{Name}:{Type}";

        public static byte[] Serialize(TableColumnDefinition column, bool withoutAccessory = false)
        {
            var stream = new SerializationStream();
            stream.SerializeString(column.Name);
            // The type is stored as one byte, so only the low byte of the enum value is kept. It
            // is read back with a byte cast.
            stream.SerializeByte((byte)column.Type);
            stream.SerializeInt32(column.Index);

            SerializeHistoryTrackableBase(stream, column, withoutAccessory);
            return stream.ToArray();
        }

        public static TableColumnDefinition Deserialize(byte[] bytes)
        {
            var stream = new DeserializationStream(bytes);
            var name = stream.DeserializeString();
            var type = (SchemaColumnType)stream.DeserializeByte();
            var index = stream.DeserializeInt32();

            var (lockPermission, lockScripts, txs) = DeserializeHistoryTrackableBase(stream);
            return new TableColumnDefinition(name, type, index, txs, lockScripts, lockPermission);
        }

        /// <summary>
        /// The round trip uses the full form, so the clone keeps Txs and the lock data.
        /// </summary>
        public TableColumnDefinition Clone() => Deserialize(this.Serialize());
        public byte[] Serialize() => Serialize(this);
    }
}
