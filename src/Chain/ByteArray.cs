/*
 * Holds a byte array whose length must equal the Length of a fresh T, and the constructor rejects
 * any other length. ToBase58 and the implicit byte[] conversion both work on that same stored
 * array.
 */
using System;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Chain
{
    /// <summary>
    /// A byte value whose length is fixed by T, written as Base58 text.
    /// </summary>
    public abstract class ByteArray<T> where T : ByteArrayDef, new()
    {
        private readonly byte[] data;

        protected ByteArray(byte[] byteArray)
        {
            if (byteArray.Length != new T().Length)
            {
                throw new ArgumentException($"length must be {new T().Length} bytes", nameof(byteArray));
            }
            data = byteArray;
        }

        public string ToBase58()
        {
            return Base58.Encode(data);
        }

        public static implicit operator byte[](ByteArray<T> value)
        {
            // A null value converts to a null array rather than throwing.
            return value == null ? null : value.data;
        }
    }
}
