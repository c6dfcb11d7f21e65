/*
 * Ways a match can hold: exact, contains, is contained, or partial.
 */
namespace ObteDor.LanveVel.Contracts.Trie
{
    public enum MatchKind : int
    {
        ExactMatch = 0,
        Contains = 1,
        IsContained = 2,
        Partial = 3
    }
}
