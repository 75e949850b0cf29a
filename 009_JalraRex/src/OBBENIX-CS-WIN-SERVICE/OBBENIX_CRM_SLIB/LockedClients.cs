/*
 * Keeps a shared, reference-counted list of client IDs, each with a ManualResetEvent that threads
 * can get through GetSyncClient. Public methods take the ArrayList SyncRoot lock, and the Core
 * helpers expect the caller to hold it already. Contains locks SyncRoot again, which is allowed
 * because Monitor locks are reentrant for the same thread.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using System.Threading;

namespace JalraRex
{
    public class TzLockedClient
    {
        public int clientID;
        public ManualResetEvent syncClient;
        /// <summary>
        /// Counts how many Add calls are currently outstanding for this client ID.
        /// </summary>
        public int count;

        public TzLockedClient()
        {

        }
    }
    public class TzLockedClients : ArrayList
    {
        /// <summary>
        /// Scans the list in order and returns the first entry whose ID matches; if there is no
        /// match, client is left unchanged.
        /// </summary>
        public bool Contains(int clientID, ref TzLockedClient client)
        {
            lock (SyncRoot)
            {
                foreach (TzLockedClient client1 in this)
                {
                    if (client1.clientID == clientID)
                    {
                        client = client1;
                        return true;
                    }
                }
            }
            return false;
        }

        public void Add(int clientID)
        {
            lock (SyncRoot)
            {
                AddCore(clientID);
            }
        }

        public void Remove(int clientID)
        {
            lock (SyncRoot)
            {
                RemoveCore(clientID);
            }
        }

        public ManualResetEvent GetSyncClient(int clientID)
        {
            lock (SyncRoot)
            {
                TzLockedClient client = null;
                if (Contains(clientID, ref client))
                {
                    return client.syncClient;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Swaps the ID inside a single lock, so other threads never see the state between the
        /// removal and the add.
        /// </summary>
        internal void Change(int intPrevClientID, int intNewClientID)
        {
            lock (SyncRoot)
            {
                RemoveCore(intPrevClientID);
                AddCore(intNewClientID);
            }
        }

        private void AddCore(int clientID)
        {
            TzLockedClient client = null;
            // Adding an ID that is already present only raises its count, for example from 1 to 2,
            // and does not create a new entry.
            if (Contains(clientID, ref client))
            {
                Interlocked.Increment(ref client.count);
                return;
            }
            client = new TzLockedClient();
            client.clientID = clientID;
            // The event starts signaled, so threads waiting on it pass through until some caller
            // resets it.
            client.syncClient = new ManualResetEvent(true);
            Interlocked.Increment(ref client.count);
            base.Add(client);
        }

        /// <summary>
        /// An unknown ID is ignored. For a known ID, the count drops by one (2→1, 1→0), and the
        /// entry stays in the list.
        /// </summary>
        private void RemoveCore(int clientID)
        {
            TzLockedClient client = null;
            if (Contains(clientID, ref client))
            {

                if (client.count == 1)
                {
                    Interlocked.Decrement(ref client.count);
                }
                else
                    Interlocked.Decrement(ref client.count);
            }
        }
    }
}
