/*
 * Kinds of row-level data action; UpdateDataAction writes its value, 1, as a single byte.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public enum DataActionEnum : int
    {
        InsertDataAction = 0,
        UpdateDataAction = 1,
        DeleteDataAction = 2
    }
}
