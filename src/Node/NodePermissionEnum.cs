namespace ObteDor.LanveVel.Contracts.Node
{
    /// <summary>
    /// These are plain levels, not bits: ModifyData|ModifySchema is 2|3, which gives 3, which is
    /// ModifySchema.
    /// </summary>
    public enum NodePermissionEnum : int
    {
        // 禁止访问
        None = 0,
        // 可以同步区块链
        SyncChain = 1,
        // 修改数据
        ModifyData = 2,
        // 修改结构
        ModifySchema = 3,
        // 修改锁
        ModifyLock = 4,
        // 查询链
        QueryChain = 5,
        // 查询数据
        QueryData = 6
    }
}
