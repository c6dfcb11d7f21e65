/*
 * Holds a block header whose setters report changes through SetPropertyField and whose hash is
 * checked on the way out and back in. HashContent is the header serialized without its hash.
 * Serialize(true) appends that hash after a flag, and Deserialize rebuilds the header and rejects
 * the bytes when the rebuilt Hash differs from the stored one. Hashing, storage and Clone all
 * share one field order, so any change to it must be made in Serialize and Deserialize together.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class BlockHead : HashBase, ISerializable
    {
        /// <summary>
        /// These are backing fields for the properties below, hidden from the debugger view so only
        /// the properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte version;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UInt256 previousBlockHash;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime time;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ulong height;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UInt256 txRoot;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UInt256 stateRoot;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Address bookKeeper;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Signature signature;

        public BlockHead()
        {
        }

        public BlockHead(byte version, ulong height, Address bookKeeper, UInt256 previousBlockHash, DateTime time, UInt256 txRoot, UInt256 stateRoot, Signature signature = null)
        {
            this.version = version;
            this.height = height;
            this.bookKeeper = bookKeeper;
            this.signature = signature;

            this.previousBlockHash = previousBlockHash;
            this.time = time;
            this.txRoot = txRoot;
            this.stateRoot = stateRoot;

            // The fields above are assigned directly, bypassing SetPropertyField, so a single
            // notification with a null property name is raised afterwards to cover all of them.
            OnPropertyChanged(null);
        }

        public byte Version
        {
            get
            {
                return version;
            }
            // Each setter passes its backing field by ref to SetPropertyField rather than
            // assigning it here.
            set
            {
                SetPropertyField(ref version, value);
            }
        }
        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 PreviousBlockHash
        {
            get
            {
                return previousBlockHash;
            }
            set
            {
                SetPropertyField(ref previousBlockHash, value);
            }
        }
        /// <summary>
        /// In JSON the time travels as a number: it is written with ToUnixTimestamp and read back
        /// as milliseconds since the Unix epoch in local time.
        /// </summary>
        [JsonConverter(typeof(UnixTimeConverter))]
        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                SetPropertyField(ref time, value);
            }
        }
        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 TxRoot
        {
            get
            {
                return txRoot;
            }
            set
            {
                SetPropertyField(ref txRoot, value);
            }
        }
        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 StateRoot
        {
            get
            {
                return stateRoot;
            }
            set
            {
                SetPropertyField(ref stateRoot, value);
            }
        }
        public ulong Height
        {
            get
            {
                return height;
            }
            set
            {
                SetPropertyField(ref height, value);
            }
        }
        /// <summary>
        /// The book keeper and the signature appear in JSON as Base58 strings via
        /// ByteArrayConverter.
        /// </summary>
        [JsonConverter(typeof(ByteArrayConverter<AddressDef>))]
        public Address BookKeeper
        {
            get
            {
                return bookKeeper;
            }
            set
            {
                SetPropertyField(ref bookKeeper, value);
            }
        }
        [JsonConverter(typeof(ByteArrayConverter<SignatureDef>))]
        public Signature Signature
        {
            get
            {
                return signature;
            }
            set
            {
                SetPropertyField(ref signature, value);
            }
        }

        /// <summary>
        /// This is excluded from JSON. Because the flag passed is false, these bytes omit the
        /// trailing hash, so the hash never feeds into its own content.
        /// </summary>
        [JsonIgnore]
        protected internal override byte[][] HashContent
        {
            get
            {
                return new byte[][] { Serialize(this, false) };
            }
        }

        #region debugger

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string DebuggerDisplay
        {
            get
            {
                // A trailing exclamation mark marks a header whose Hash differs from
                // RestorationHash.
                return $"{Height}: {Hash.ToShort()}" + (Hash != RestorationHash ? " !" : "");
            }
        }

        #endregion


        #region serialize and deserialize

        /// <summary>
        /// The field order here is the wire format that Deserialize reads in the same sequence, and
        /// Time is stored as a 64-bit Unix timestamp.
        /// </summary>
        public static byte[] Serialize(BlockHead block, bool includeHashVerification)
        {
            SerializationStream stream = new SerializationStream();
            stream
                .SerializeByte(block.Version)
                .SerializeUInt64(block.Height)
                .SerializeBytes(block.BookKeeper)
                .SerializeBytes(block.Signature)
                .SerializeNullableUInt256(block.PreviousBlockHash)
                .SerializeUInt256(block.TxRoot)
                .SerializeUInt256(block.StateRoot)
                .SerializeInt64(block.time.ToUnixTimestamp())

                .SerializeBoolean(includeHashVerification);

            // The boolean written just before this tells Deserialize whether the hash follows.
            if (includeHashVerification)
            {
                stream.SerializeUInt256(block.Hash);
            }

            return stream.ToArray();
        }

        public static BlockHead Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            var version = stream.DeserializeByte();
            var height = stream.DeserializeUInt64();
            var bookKeeper = stream.DeserializeBytes();
            var signature = stream.DeserializeBytes();

            // Only the previous hash is read as nullable, matching SerializeNullableUInt256 on the
            // write side.
            var previousBlockHash = stream.DeserializeNullableUInt256();
            var txRoot = stream.DeserializeUInt256();
            var stateRoot = stream.DeserializeUInt256();

            var time = stream.DeserializeInt64();

            // Hash-free bytes, such as the HashContent form, load without verification, while
            // bytes from Serialize() carry the hash and are checked.
            var hashIncluded = stream.DeserializeBoolean();
            UInt256 hash = null;
            if (hashIncluded)
            {
                hash = stream.DeserializeUInt256();
            }

            // Null byte arrays for the book keeper or signature become null properties rather than
            // wrapped empty values.
            var block = new BlockHead(version, height, bookKeeper == null ? null : new Address(bookKeeper), previousBlockHash, time.ToDateTime(), txRoot, stateRoot, signature == null ? null : new Signature(signature));
            // The rebuilt header's Hash is compared with the one read from the stream, so a header
            // returned from here always matches the hash it was saved with.
            if (hashIncluded && block.Hash != hash)
            {
                throw new DeserializationException($"deserialize failed due to hash verification unsuccessful");
            }

            return block;
        }

        /// <summary>
        /// Cloning round-trips through Serialize(true), so the copy passes the same hash check as
        /// any loaded header.
        /// </summary>
        public BlockHead Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this, true);
        }

        #endregion
    }
}
