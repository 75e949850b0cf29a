/*
 * Tracks which DMS storage types have pending documents for each client and pushes every change to
 * subscribed observers. SetPendingState adds or removes one storage type for a client while
 * holding a lock on the cache. A client entry exists only while it has at least one pending
 * storage. Only real changes notify observers; repeated or no-op calls stay silent. The observer
 * list has its own lock, and Notify copies it before calling observers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.DTO.Documents;

namespace Obbenix.Core.Application.Services.PendingDocuments
{
    public class PendingDocumentService : IPendingDocumentService, IObservable<ClientPendingInfo>
    {
        /// <summary>
        /// Keyed by client id. Each stored entry has a non-empty PendingStorages array.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ClientPendingInfo> _cache = new ConcurrentDictionary<Guid, ClientPendingInfo>();
        /// <summary>
        /// Guarded by locking the list itself. Unsubscriber locks this same list instance.
        /// </summary>
        private readonly List<IObserver<ClientPendingInfo>> observers = new List<IObserver<ClientPendingInfo>>();

        #region Nested Classes

        private class Unsubscriber : IDisposable
        {
            private readonly List<IObserver<ClientPendingInfo>> _observers;
            private readonly IObserver<ClientPendingInfo> _observer;

            public Unsubscriber(List<IObserver<ClientPendingInfo>> observers, IObserver<ClientPendingInfo> observer)
            {
                this._observers = observers;
                this._observer = observer;
            }

            public void Dispose()
            {
                lock (_observers)
                {
                    // The Contains check makes a second Dispose a no-op.
                    if (_observer != null && _observers.Contains(_observer))
                        _observers.Remove(_observer);
                }
            }
        }

        #endregion

        /// <summary>
        /// Ids with no entry are simply missing from the result. The cache is scanned linearly.
        /// </summary>
        public ClientPendingInfo[] GetInfos(params Guid[] clientIds)
        {
            lock (_cache)
            {
                return _cache.Values
                    .Where(c => clientIds.Contains(c.ClientId))
                    .ToArray();
            }
        }

        public IDisposable Subscribe(IObserver<ClientPendingInfo> observer)
        {
            lock (observers)
            {
                // A repeated subscription is not added twice, but each call returns its own
                // Unsubscriber. Disposing any of them removes the observer.
                if (!observers.Contains(observer))
                    observers.Add(observer);
            }

            return new Unsubscriber(observers, observer);
        }

        public void SetPendingState(Guid clientId, DmsStorageType dmsStorageType, bool hasPending)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue(clientId, out var clientPendingInfo))
                {
                    if (hasPending)
                    {
                        // The array is rebuilt rather than edited, and observers are notified only
                        // when the type was not already pending.
                        if (clientPendingInfo.PendingStorages.Contains(dmsStorageType) == false)
                        {
                            var list = clientPendingInfo.PendingStorages.ToList();
                            list.Add(dmsStorageType);
                            clientPendingInfo.PendingStorages = list.ToArray();
                            Notify(clientPendingInfo);
                        }
                    }
                    else if (clientPendingInfo.PendingStorages.Contains(dmsStorageType))
                    {
                        var list = clientPendingInfo.PendingStorages.ToList();
                        list.Remove(dmsStorageType);
                        clientPendingInfo.PendingStorages = list.ToArray();

                        // Removing the last type drops the client. For example, [A] with A cleared
                        // becomes [], the entry is removed, and observers still get the info with
                        // an empty array.
                        if (clientPendingInfo.PendingStorages.Length == 0)
                            _cache.TryRemove(clientId, out var _);

                        Notify(clientPendingInfo);
                    }
                }
                else if (hasPending)
                {
                    clientPendingInfo = new ClientPendingInfo
                    {
                        ClientId = clientId,
                        PendingStorages = new[] { dmsStorageType }
                    };
                    _cache.TryAdd(clientId, clientPendingInfo);
                    Notify(clientPendingInfo);
                }
            }
        }

        /// <summary>
        /// This runs while SetPendingState still holds the cache lock, so other threads block until
        /// all observers return.
        /// </summary>
        private void Notify(ClientPendingInfo info)
        {
            IObserver<ClientPendingInfo>[] snapshot;
            // Copying under the lock lets observers unsubscribe during OnNext without changing the
            // list being iterated.
            lock (observers)
                snapshot = observers.ToArray();

            foreach (var observer in snapshot)
                observer.OnNext(info);
        }
    }
}
