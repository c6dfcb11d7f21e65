/*
 * Client contract for byte messages: connect with a connection string, send and receive byte
 * arrays, and close with an optional message, each call taking a cancellation token. A factory
 * produces client instances and is disposable itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ObteDor.LanveVel.Engine.Network
{
    public interface IApiClient : IDisposable
    {
        bool IsConnected { get; }

        string State { get; }

        Task SendAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken = default(CancellationToken));

        Task<byte[]> ReceiveAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task ConnectAsync(string connectionString, CancellationToken cancellationToken = default(CancellationToken));

        Task CloseAsync(object closingMessage = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IApiClientFactory : IDisposable
    {
        IApiClient Produce();
    }
}
