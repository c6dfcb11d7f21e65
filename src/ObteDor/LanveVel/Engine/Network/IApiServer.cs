/*
 * A server is started with an operator that turns raw RPC request bytes into response bytes.
 */
using System;

namespace ObteDor.LanveVel.Engine.Network
{
    /// <summary>
    /// 节点接口
    /// </summary>
    public interface INodeOperator
    {
        byte[] ExecuteRpcRaw(byte[] request);
    }

    /// <summary>
    /// API服务器接口
    /// </summary>
    public interface IApiServer : IDisposable
    {
        void Start(INodeOperator nodeOperator);
    }
}
