/*
 * HistoryTrackableBase adds a list of transaction ids to the lock data of UnlockableHashBase. A
 * null list becomes an empty one, so Txs is never null. Its serialization helpers write the lock
 * fields first and then the ids. Setting the accessory flag leaves the ids out on the write side,
 * but the read side always expects them, so only the full form can be read back.
 */
using System.Collections.Generic;
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.SmartContracts;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public abstract class HistoryTrackableBase : UnlockableHashBase
    {
        public IList<UInt256> Txs { get; }

        public HistoryTrackableBase(IList<UInt256> txs, LockScripts lockScripts = null, LockPermissionEnum lockPermission = LockPermissionEnum.None) : base(lockScripts, lockPermission)
        {
            Txs = txs ?? new List<UInt256>();
        }

        protected static void SerializeHistoryTrackableBase(SerializationStream stream, HistoryTrackableBase ht, bool withoutAccessory = false)
        {
            SerializeUnlockableHashBase(stream, ht);

            // With withoutAccessory set, the ids are left out. Subclasses use this for their hash
            // input, so history changes do not alter the hash.
            if (!withoutAccessory)
                stream.SerializeBytesArray(ht.Txs.Select(a => (byte[])a).ToArray());
        }

        protected static (LockPermissionEnum, LockScripts, List<UInt256>) DeserializeHistoryTrackableBase(DeserializationStream stream)
        {
            var (lockPermission, lockScripts) = DeserializeUnlockableHashBase(stream);
            // Always reads an id array; bytes written with withoutAccessory set do not contain
            // one.
            var txs = stream.DeserializeBytesArray().Select(a => new UInt256(a)).ToList();
            return (lockPermission, lockScripts, txs);
        }
    }
}
