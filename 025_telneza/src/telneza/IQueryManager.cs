/*
 * Defines the internal query connection: connect, disconnect, send a query and cancel one by Guid,
 * in synchronous and Task-based forms where both appear, plus IDisposable for cleanup.
 */
using System;
using System.Threading.Tasks;

namespace TelneZa
{
    internal interface IQueryManager : IDisposable
    {
        FenvaVikConfiguration Configuration { get; }

        Task<Query> SendQueryAsync(Query query);
        
        Query SendQuery(Query query);

        Task<bool> CancelQuery(Guid id);

        bool IsConnected { get; }

        Task ConnectAsync();

        void Connect();

        Task DisconnectAsync();

        void Disconnect();
    }
}
