/*
 * Declares per-client pending flags by DMS storage type, readable on demand and observable as
 * ClientPendingInfo.
 */
using System;
using Obbenix.Core.Common.DTO.Documents;

namespace Obbenix.Core.Application.Services.PendingDocuments
{
    public interface IPendingDocumentService : IObservable<ClientPendingInfo>
    {
        void SetPendingState(Guid clientId, DmsStorageType dmsStorageType, bool hasPending);
        /// <summary>
        /// Because of params, callers may pass any number of client ids or none.
        /// </summary>
        ClientPendingInfo[] GetInfos(params Guid[] clientIds);
    }
}
