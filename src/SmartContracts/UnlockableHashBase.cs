/*
 * Base for hashed objects guarded by lock scripts and a public permission. Both are fixed in the
 * constructor, where null scripts become an empty token list. Subtypes write the permission as one
 * byte and then the scripts with SerializeUnlockableHashBase, and read them back in that order
 * with DeserializeUnlockableHashBase.
 */
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.SmartContracts
{
    public abstract class UnlockableHashBase : HashBase
    {
        public LockScripts LockScripts { get; }

        public LockPermissionEnum PublicPermission { get; }

        public UnlockableHashBase(LockScripts lockScripts = null, LockPermissionEnum lockPermission = LockPermissionEnum.None)
        {
            this.LockScripts = lockScripts ?? new LockScripts(new ScriptToken[0]);
            this.PublicPermission = lockPermission;
        }

        protected static void SerializeUnlockableHashBase(SerializationStream stream, UnlockableHashBase unlockable)
        {
            stream.SerializeByte((byte)unlockable.PublicPermission);
            stream.SerializeBytesArray((unlockable.LockScripts ?? LockScripts.Empty).Serialize());
        }

        protected static (LockPermissionEnum permission, LockScripts lockScripts) DeserializeUnlockableHashBase(DeserializationStream stream)
        {
            LockPermissionEnum lockPermission = (LockPermissionEnum)stream.DeserializeByte();
            // An empty token list still yields a LockScripts object, unlike Tx.DeserializeCore,
            // which turns empty unlock scripts into null.
            LockScripts lockScripts = new LockScripts(
                stream.DeserializeBytesArray().Select(a => ScriptToken.Deserialize(a)).ToArray()
                );
            return (lockPermission, lockScripts);
        }
    }
}
