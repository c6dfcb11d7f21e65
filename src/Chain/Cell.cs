/*
 * Cell holds a string value and an array of UInt256 transaction ids, along with the lock data kept
 * by UnlockableHashBase. It turns into bytes and back through a serialization stream. Serialize
 * writes the value, then the ids, then the lock fields. Deserialize must read them in that same
 * order. The hash input is the full serialized form, so changing the value, the ids or the lock
 * data changes the hash.
 */
using System.Diagnostics;
using ObteDor.LanveVel.Contracts.SmartContracts;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Trie;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class Cell : UnlockableHashBase, ISerializable
    {
        public Cell(string value, UInt256[] txs, LockScripts lockScripts = null, LockPermissionEnum lockPermission = LockPermissionEnum.None) : base(lockScripts, lockPermission)
        {
            Value = value;
            Txs = txs;
            OnPropertyChanged(null);
        }

        public string Value { get; }

        public UInt256[] Txs { get; }

        /// <summary>
        /// The whole serialized cell, including the lock fields, is the single hash input.
        /// </summary>
        protected internal override byte[][] HashContent => new[] { Serialize(this) };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string DebuggerDisplay => (Value ?? "");

        public static byte[] Serialize(Cell cell)
        {
            var stream = new SerializationStream();
            stream.SerializeString(cell.Value);
            stream.SerializeUInt256Array(cell.Txs);
            SerializeUnlockableHashBase(stream, cell);
            return stream.ToArray();
        }

        public static Cell Deserialize(byte[] bytes, ICellDatabase cellDb = null)
        {
            var stream = new DeserializationStream(bytes);
            var value = stream.DeserializeString();
            var txs = stream.DeserializeUInt256Array();
            var (lockPermission, lockScripts) = DeserializeUnlockableHashBase(stream);
            return new Cell(value, txs, lockScripts, lockPermission);
        }

        /// <summary>
        /// Builds a new Cell by reading back its own serialized bytes, instead of copying fields
        /// one by one.
        /// </summary>
        public Cell Clone() => Deserialize(this.Serialize());
        public byte[] Serialize() => Serialize(this);
    }
}
