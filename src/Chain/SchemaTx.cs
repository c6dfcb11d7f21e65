/*
 * Transaction that carries an ordered array of schema actions on top of the common fields handled
 * by Tx. Its binary form is the shared Tx header followed by one byte-array entry per action, and
 * Deserialize reads them back in that order. GetLockHash hashes the form without signature and
 * unlock scripts, while Serialize gives the full form.
 */
using Newtonsoft.Json;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;
using ObteDor.LanveVel.Contracts.SmartContracts;
using System;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public class SchemaTx : Tx
    {
        public override TxEnum Type { get; } = TxEnum.SchemaTx;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SchemaAction[] actions;
        [JsonConverter(typeof(SchemaActionConverter))]
        public SchemaAction[] Actions
        {
            get => actions;
            set => this.SetPropertyField(ref actions, value);
        }

        /// <summary>
        /// Null actions show as an empty list instead of throwing.
        /// </summary>
        protected override string DebuggerDisplay => $"[{Hash.ToShort()}]({string.Join(",", actions?.Select(a => a.ToString()) ?? new string[0])})";

        public SchemaTx(Address initiator, Signature signature, UInt256 witnessBlock, params SchemaAction[] actions)
            : base(initiator, signature, witnessBlock)
        {
            // Sets the field directly and raises one change notification with a null name, rather
            // than going through the Actions setter.
            this.actions = actions;
            OnPropertyChanged(null);
        }


        public SchemaTx() : base() { }

        /// <summary>
        /// Writes the Tx header first, then the actions; passing true leaves the signature and
        /// unlock scripts out of the header.
        /// </summary>
        public static byte[] Serialize(SchemaTx tran, bool withoutUnlockScripts = false)
        {
            SerializationStream stream = new SerializationStream();
            Tx.SerializeCore(stream, tran, withoutUnlockScripts);
            stream.SerializeBytesArray(tran.actions.Serialize());
            return stream.ToArray();
        }

        public override UInt256 GetLockHash()
        {
            return new Hash(Serialize(this, true));
        }

        public override byte[] Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Expects the type byte to have been read already by Tx.Deserialize; UnlockScripts is
        /// assigned after construction because the constructor does not take it.
        /// </summary>
        internal static SchemaTx Deserialize(DeserializationStream stream)
        {
            var core = Tx.DeserializeCore(stream);
            var actions = stream.DeserializeBytesArray().Select(a => SchemaAction.Deserialize(a)).ToArray();
            return new SchemaTx(core.initiator, core.signature, core.witnessBlock, actions)
            {
                UnlockScripts = core.unlockScripts
            };
        }

    }
}
