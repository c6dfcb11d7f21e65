/*
 * What a lock applies to: a table's schema, its rows or single cells.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public enum LockTargetEnum
    {
        None = 0,
        TableSchema = 1,
        TableRowData = 2,
        TableCellData = 3
    }
}
