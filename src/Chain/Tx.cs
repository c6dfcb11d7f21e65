/*
 * Abstract base for transactions that holds initiator, signature, unlock scripts and witness
 * block, and defines the binary layout each subtype begins with. SerializeCore writes a type byte,
 * the initiator, optionally the signature and unlock scripts, then the witness block, and subtypes
 * append their own payload. Tx.Deserialize reads the type byte and passes the rest of the stream
 * to the matching subtype, whose Deserialize calls DeserializeCore for the remaining header
 * fields. Clone depends on this round trip.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;
using ObteDor.LanveVel.Contracts.SmartContracts;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class Tx : HashBase, ISerializable
    {
        private Address initiator;
        private Signature signature;
        private UnlockScripts unlockScripts;
        private UInt256 witnessBlock;

        [JsonConverter(typeof(StringEnumConverter))]
        public abstract TxEnum Type { get; }

        [JsonConverter(typeof(ByteArrayConverter<AddressDef>))]
        public Address Initiator { get => initiator; set => this.SetPropertyField(ref initiator, value); }
        [JsonConverter(typeof(ByteArrayConverter<SignatureDef>))]
        public Signature Signature { get => signature; set => this.SetPropertyField(ref signature, value); }
        public UnlockScripts UnlockScripts { get => unlockScripts; set => this.SetPropertyField(ref unlockScripts, value); }
        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 WitnessBlock { get => witnessBlock; set => this.SetPropertyField(ref witnessBlock, value); }

        /// <summary>
        /// Not part of the serialized form, so Serialize, Deserialize and Clone do not carry it
        /// over; unlike the other properties it is set without SetPropertyField.
        /// </summary>
        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 Block { get; set; }

        /// <summary>
        /// The full serialization, signature and unlock scripts included, unlike the bytes that
        /// SchemaTx.GetLockHash hashes.
        /// </summary>
        [JsonIgnore]
        protected internal override byte[][] HashContent => new[] { this.Serialize() };

        protected Tx(Address initiator, Signature signature, UInt256 witnessBlock)
        {
            this.initiator = initiator;
            this.signature = signature;
            this.witnessBlock = witnessBlock;
        }
        protected Tx() : base() { }

        public abstract UInt256 GetLockHash();

        public abstract byte[] Serialize();
        public static Tx Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            // The first byte selects the subtype; SerializeCore wrote it as (byte)Type.
            var type = (TxEnum)stream.DeserializeByte();
            switch (type)
            {
                case TxEnum.SchemaTx:
                    return SchemaTx.Deserialize(stream);
                case TxEnum.DataTx:
                    return DataTx.Deserialize(stream);
                case TxEnum.LockTx:
                    return LockTx.Deserialize(stream);
                // None or any unknown type byte gives null rather than an exception.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Deep copy by a full serialize and deserialize round trip, so only serialized fields
        /// survive.
        /// </summary>
        public Tx Clone()
        {
            return Tx.Deserialize(this.Serialize());
        }

        protected static void SerializeCore(SerializationStream stream, Tx tran, bool withoutUnlockScripts = false)
        {
            stream.SerializeByte((byte)tran.Type);
            stream.SerializeBytes(tran.Initiator);
            // Skipped when withoutUnlockScripts is true; a null UnlockScripts is written as
            // UnlockScripts.Empty.
            if (!withoutUnlockScripts)
            {
                stream.SerializeBytes(tran.Signature);
                stream.SerializeBytesArray((tran.UnlockScripts ?? UnlockScripts.Empty).Serialize());
            }
            // Written after the optional fields, so a reader must use the same
            // withoutUnlockScripts flag to stay aligned.
            stream.SerializeNullableUInt256(tran.WitnessBlock);
        }

        /// <summary>
        /// Reads fields in SerializeCore's order but without the type byte, which the caller must
        /// already have consumed.
        /// </summary>
        protected static (Address initiator, Signature signature, UnlockScripts unlockScripts, UInt256 witnessBlock) DeserializeCore(DeserializationStream stream, bool withoutUnlockScripts = false)
        {
            var initiator = stream.DeserializeBytes();
            byte[] signature = null;
            ScriptToken[] unlockScripts = new ScriptToken[0];
            if (!withoutUnlockScripts)
            {
                signature = stream.DeserializeBytes();
                unlockScripts = stream.DeserializeBytesArray().Select(a => ScriptToken.Deserialize(a)).ToArray();
            }
            // An empty token list comes back as null, not as an empty UnlockScripts; with
            // withoutUnlockScripts true the signature is null as well.
            UnlockScripts unlock = unlockScripts.Length > 0 ? new UnlockScripts(unlockScripts) : null;
            var witnessBlock = stream.DeserializeNullableUInt256();
            return (
                initiator: initiator == null ? null : new Address(initiator),
                signature: signature == null ? null : new Signature(signature),
                unlockScripts: unlock,
                witnessBlock: witnessBlock);
        }
    }
}
