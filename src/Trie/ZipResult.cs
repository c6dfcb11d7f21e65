/*
 * Carries what StringPartition.ZipWith found: the shared beginning, the remainder of each side
 * after it, and a MatchKind telling which remainders are empty.
 */
namespace ObteDor.LanveVel.Contracts.Trie
{
    /// <summary>
    /// Two keys split at the end of their common beginning.
    /// </summary>
    public struct ZipResult
    {
        public ZipResult(StringPartition commonHead, StringPartition thisRest, StringPartition otherRest, MatchKind matchKind)
        {
            CommonHead = commonHead;
            ThisRest = thisRest;
            OtherRest = otherRest;
            MatchKind = matchKind;
        }

        public StringPartition CommonHead { get; }

        public StringPartition ThisRest { get; }

        public StringPartition OtherRest { get; }

        public MatchKind MatchKind { get; }
    }
}
