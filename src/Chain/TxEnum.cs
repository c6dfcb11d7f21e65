/*
 * Transaction types, stored as the leading byte of every serialized Tx.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public enum TxEnum : int
    {
        None = 0,
        SchemaTx = 1,
        DataTx = 2,
        LockTx = 3
    }
}
