using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Trie
{
    /// <summary>
    /// The node database that a table's cells are stored in.
    /// </summary>
    public interface ICellDatabase : ITrieNodeDatabase<Cell>
    {
    }
}
