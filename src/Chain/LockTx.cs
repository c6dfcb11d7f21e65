/*
 * A transaction that attaches lock scripts to a set of lock targets, built on the shared Tx core.
 * Its byte form is the core, then one byte array per target, then the serialized lock scripts. A
 * null lockScripts is written as LockScripts.Empty. GetLockHash hashes that form with unlock
 * scripts left out. Deserialize reads the parts back in the same order, wraps the script tokens in
 * a new LockScripts, and sets the unlock scripts after construction.
 */
using System;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.SmartContracts;
using System.Linq;
using ObteDor.LanveVel.Contracts.Utility;
using Newtonsoft.Json;
using System.Diagnostics;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class LockTx : Tx
    {
        public override TxEnum Type { get; } = TxEnum.LockTx;

        public LockScripts LockScripts
        {
            get => lockScripts;
            set => this.SetPropertyField(ref lockScripts, value);
        }

        public LockTarget[] LockTargets
        {
            get => lockTargets;
            set => this.SetPropertyField(ref lockTargets, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LockScripts lockScripts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LockTarget[] lockTargets;


        public LockTx(Address initiator, Signature signature, UInt256 witnessBlock, LockTarget[] lockTargets, LockScripts lockScripts) : base(initiator, signature, witnessBlock)
        {
            this.lockScripts = lockScripts;
            this.lockTargets = lockTargets;
            OnPropertyChanged();
        }

        public LockTx()
        {
        }

        /// <summary>
        /// Shows an empty list instead of throwing when LockTargets is null.
        /// </summary>
        protected override string DebuggerDisplay => $"[{Hash.ToShort()}]:({string.Join(",", LockTargets?.Select(a => a.ToString()) ?? new string[0])})";

        public static byte[] Serialize(LockTx tran, bool withoutUnlockScripts = false)
        {
            SerializationStream stream = new SerializationStream();
            SerializeCore(stream, tran, withoutUnlockScripts);

            stream.SerializeBytesArray(tran.LockTargets.Serialize());
            // Replacing a null lockScripts with LockScripts.Empty means a scripts array is still
            // written, so Deserialize finds one after the targets.
            stream.SerializeBytesArray((tran.lockScripts ?? LockScripts.Empty).Serialize());
            return stream.ToArray();
        }

        public override UInt256 GetLockHash()
        {
            // Hashes the form built with withoutUnlockScripts set to true.
            return new Hash(Serialize(this, true));
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        internal static LockTx Deserialize(DeserializationStream stream)
        {
            var core = DeserializeCore(stream, false);
            var targets = stream.DeserializeBytesArray().Select(a => LockTarget.Deserialize(a)).ToArray();
            // Reads each script byte array back as a ScriptToken and wraps the tokens in a fresh
            // LockScripts. A transaction written with a null lockScripts therefore comes back with
            // a non-null one.
            var scripts = stream.DeserializeBytesArray().Select(a => ScriptToken.Deserialize(a)).ToArray();
            // Unlock scripts are set after construction because the constructor takes only the
            // initiator, signature and witness block from the core.
            return new LockTx(core.initiator, core.signature, core.witnessBlock, targets, new LockScripts(scripts)) { UnlockScripts = core.unlockScripts };
        }
    }
}
