using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ObteDor.LanveVel.Contracts.Json;

namespace ObteDor.LanveVel.Contracts.Chain
{
    /// <summary>
    /// Hash is the SHA-256 of HashContent, worked out on first read and kept until a property
    /// changes.
    /// </summary>
    public abstract class HashBase : IHashObject, INotifyPropertyChanged
    {
        private UInt256 hash;

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonConverter(typeof(UInt256Converter))]
        public UInt256 Hash => hash ?? (hash = RestorationHash);

        /// <summary>
        /// Worked out afresh on every read, so it differs from Hash when the kept hash is stale.
        /// </summary>
        [JsonIgnore]
        public UInt256 RestorationHash => new Hash(HashContent);

        protected internal abstract byte[][] HashContent { get; }

        protected abstract string DebuggerDisplay { get; }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            hash = null;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetPropertyField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
