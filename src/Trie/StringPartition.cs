/*
 * Represents a slice of a string by its whole origin, a start index and a clamped length, so trie
 * code can compare and split keys without cutting substrings. ZipWith walks two slices to their
 * first differing character and returns the shared head, both remainders and how they relate.
 * StartsWith and WildcardStartsWith test prefixes. Serialize writes the whole origin followed by
 * both numbers, so a slice comes back with its offset intact.
 */
using System;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Trie
{
    /// <summary>
    /// The part of origin that starts at startIndex and runs for Length characters: the key of a
    /// trie node, kept on the whole key so that startIndex tells the node's depth.
    /// </summary>
    public struct StringPartition
    {
        public readonly string origin;
        public readonly int startIndex;
        public readonly int Length;

        public StringPartition(string origin) : this(origin, 0, origin.Length)
        {
        }

        /// <summary>
        /// A length that runs past the end of origin is cut down to what remains.
        /// </summary>
        public StringPartition(string origin, int startIndex, int length)
        {
            this.origin = origin;
            this.startIndex = startIndex;
            // For example, origin "abcdef", start 4 and length 10 give Length 2; a start past the
            // end of origin makes this negative.
            Length = Math.Min(length, origin.Length - startIndex);
        }

        public char this[int i] => origin[startIndex + i];

        public bool StartsWith(StringPartition other)
        {
            // Compares other's characters ordinally against the same count from this slice's
            // start; the length check first stops a longer other from matching.
            return other.Length <= Length && string.CompareOrdinal(origin, startIndex, other.origin, other.startIndex, other.Length) == 0;
        }

        /// <summary>
        /// As StartsWith, but a '?' in other matches any character.
        /// </summary>
        public bool WildcardStartsWith(StringPartition other)
        {
            if (other.Length > Length) return false;
            for (var i = 0; i < other.Length; i++)
            {
                // Only a '?' in other is a wildcard; a '?' in this slice must be matched exactly.
                if (other[i] != '?' && other[i] != this[i]) return false;
            }
            return true;
        }

        public ZipResult ZipWith(StringPartition other)
        {
            var n = 0;
            while (n < Length && n < other.Length && this[n] == other[n]) n++;
            var thisRest = new StringPartition(origin, startIndex + n, Length - n);
            var otherRest = new StringPartition(other.origin, other.startIndex + n, other.Length - n);
            // For example, "abc" zipped with "abd" shares "ab" and leaves "c" and "d", so Partial.
            // "ab" with "abc" leaves nothing on this side and "c" on the other, so IsContained,
            // and the reverse is Contains.
            var matchKind = thisRest.Length == 0
                ? (otherRest.Length == 0 ? MatchKind.ExactMatch : MatchKind.IsContained)
                : (otherRest.Length == 0 ? MatchKind.Contains : MatchKind.Partial);
            // CommonHead keeps this slice's origin and start, so its position in the whole key is
            // this side's.
            return new ZipResult(new StringPartition(origin, startIndex, n), thisRest, otherRest, matchKind);
        }

        public byte[] Serialize()
        {
            return new SerializationStream().SerializeString(origin).SerializeInt32(startIndex).SerializeInt32(Length).ToArray();
        }

        public static StringPartition Deserialize(byte[] bytes)
        {
            var stream = new DeserializationStream(bytes);
            return new StringPartition(stream.DeserializeString(), stream.DeserializeInt32(), stream.DeserializeInt32());
        }

        public override string ToString()
        {
            return origin.Substring(startIndex, Length);
        }

        public static bool operator ==(StringPartition left, StringPartition right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(StringPartition left, StringPartition right)
        {
            return !(left == right);
        }

        public bool Equals(StringPartition other)
        {
            // Needs the same origin text, start and length, so equal text taken at different
            // offsets compares unequal.
            return origin == other.origin && startIndex == other.startIndex && Length == other.Length;
        }

        public override bool Equals(object obj)
        {
            return obj is StringPartition && Equals((StringPartition) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (origin.GetHashCode() * 397 ^ startIndex) * 397 ^ Length;
            }
        }
    }
}
