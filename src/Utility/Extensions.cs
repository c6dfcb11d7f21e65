using System;
using System.Collections.Generic;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Utility
{
    public static class Extensions
    {
        /// <summary>
        /// The first length characters of the value's Base58 text.
        /// </summary>
        public static string ToShort(this UInt256 value, int length = 8)
        {
            var text = value.ToBase58();
            return text.Substring(0, Math.Min(length, text.Length));
        }

        /// <summary>
        /// Milliseconds since the Unix epoch, the unit UnixTimeConverter reads.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime dateTime) => new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();

        /// <summary>
        /// Milliseconds since the Unix epoch as local time, as UnixTimeConverter reads them.
        /// </summary>
        public static DateTime ToDateTime(this long unixTimestamp) => DateTimeOffset.FromUnixTimeMilliseconds(unixTimestamp).LocalDateTime;

        /// <summary>
        /// Each item's bytes; a null sequence throws.
        /// </summary>
        public static byte[][] Serialize<T>(this IEnumerable<T> items) where T : ISerializable => items.Select(a => a.Serialize()).ToArray();
    }
}
