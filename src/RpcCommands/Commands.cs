/*
 * RPC command names as string constants; since they are const, their values are copied into
 * compiled callers, which must be rebuilt if one changes.
 */
namespace ObteDor.LanveVel.Contracts.RpcCommands
{
    public static class Commands
    {
        public const string Connect = "Connect";

        public const string Status = "Status";

        public const string Blocks = "Blocks";

        /// <summary>
        /// One create command each for SchemaTx, DataTx and LockTx.
        /// </summary>
        public const string CreateSchemaTx = "CreateSchemaTx";
        public const string CreateDataTx = "CreateDataTx";
        public const string CreateLockTx = "CreateLockTx";

        public const string QueryData = "QueryData";

        public const string ListTables = "ListTables";

        public const string QueryChain = "QueryChain";

        public const string QueryCell = "QueryCell";

    }
}
