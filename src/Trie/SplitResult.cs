/*
 * Value pair holding the Head and Rest partitions of a split string, compared by value.
 */
namespace ObteDor.LanveVel.Contracts.Trie
{
    public struct SplitResult
    {
        public SplitResult(StringPartition head, StringPartition rest)
        {
            Head = head;
            Rest = rest;
        }

        public StringPartition Rest { get; }

        public StringPartition Head { get; }

        public static bool operator ==(SplitResult left, SplitResult right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SplitResult left, SplitResult right)
        {
            return !(left == right);
        }

        public bool Equals(SplitResult other)
        {
            // Both parts must match under StringPartition's == operator.
            return Head == other.Head && Rest == other.Rest;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Null or any object that is not a SplitResult is unequal.
            return obj is SplitResult && Equals((SplitResult) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying Head by 397 before the XOR makes order matter, so swapping Head and
                // Rest usually changes the hash; unchecked lets overflow wrap.
                return (Head.GetHashCode() * 397) ^ Rest.GetHashCode();
            }
        }
    }
}
