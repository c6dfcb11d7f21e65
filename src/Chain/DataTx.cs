/*
 * A transaction that carries an ordered list of data actions on top of the shared Tx fields.
 * Serialize writes the common core through SerializeCore and then one byte array for each action.
 * GetLockHash hashes the same layout, built with unlock scripts left out. Deserialize reads the
 * core and rebuilds each action through DataAction.Deserialize. It then sets the unlock scripts on
 * the new instance, because the constructor does not take them.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.SmartContracts;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class DataTx : Tx
    {
        public override TxEnum Type { get; } = TxEnum.DataTx;

        [JsonConverter(typeof(Json.DataActionConverter))]
        public DataAction[] Actions
        {
            get => actions;
            set => this.SetPropertyField(ref actions, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataAction[] actions;

        public DataTx(Address initiator, Signature signature, UInt256 witnessBlock, params DataAction[] actions) : base(initiator, signature, witnessBlock)
        {
            this.actions = actions;
            OnPropertyChanged();
        }

        public DataTx()
        {
        }

        /// <summary>
        /// Shows an empty list when actions is null instead of throwing.
        /// </summary>
        protected override string DebuggerDisplay => $"[{Hash.ToShort()}]:({string.Join(",", actions?.Select(a => a.ToString()) ?? new string[0])})";

        public static byte[] Serialize(DataTx tran, bool withoutUnlockScripts = false)
        {
            SerializationStream stream = new SerializationStream();
            SerializeCore(stream, tran, withoutUnlockScripts);
            stream.SerializeBytesArray(tran.actions.Serialize());
            return stream.ToArray();
        }

        public override UInt256 GetLockHash()
        {
            // Hashes the serialized form built with withoutUnlockScripts set to true.
            return new Hash(Serialize(this, true));
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        internal static DataTx Deserialize(DeserializationStream stream)
        {
            var core = DeserializeCore(stream, false);
            // If an action's type byte is unknown, DataAction.Deserialize returns null, and that
            // null stays in the array at that position.
            var actions = stream.DeserializeBytesArray().Select(a => DataAction.Deserialize(a)).ToArray();
            return new DataTx(core.initiator, core.signature, core.witnessBlock, actions) { UnlockScripts = core.unlockScripts };
        }
    }
}
