/*
 * Hands the result of one asynchronous query back to a waiting thread. Callback copies the query's
 * result code and DataSet, disposes the query, then signals the event that Wait blocks on. Cancel
 * signals with a canceled code instead. Reset clears the state so the object can be reused, and
 * after Dispose both Reset and Callback do nothing.
 */
using System;
using System.Data;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
    public class AsyncClientData : IDisposable
    {
        public ManualResetEvent mre { get; private set; } = new ManualResetEvent(false);

        public DataSet ds = new DataSet();

        public TzCommandError err = TzCommandError.SUCCEEDED;

        public object obj = null;

        bool isDisposed = false;

        public void Reset() {
            if (isDisposed)
                return;
            mre.Reset();
            ds.Clear();
            err = TzCommandError.SUCCEEDED;
        }

        public void Callback(TzQuery readQuery) {
            if (isDisposed)
                return;
            err = readQuery.Result;
            ds = readQuery.DS;
            // The DataSet now belongs to this object, so the query's reference is cleared before
            // the query is disposed.
            readQuery.DS = null;
            readQuery.Dispose();
            // Signalled last, so a thread released from Wait already sees err and ds assigned.
            mre.Set();
        }

        public void Dispose() {
            if (isDisposed)
                return;
            isDisposed = true;
            if (ds != null) {
                ds.Dispose();
                ds = null;
            }
            if (mre != null) {
                // Signalled before disposal so a thread still blocked in Wait is released.
                mre.Set();
                mre.Dispose();
                mre = null;
            }
        }

        public void Cancel() {
            err = TzCommandError.CANCELED;
            mre.Set();
        }

        public bool Wait(int millisecondsTimeout) {
            // False means the timeout elapsed before Callback or Cancel signalled.
            return mre.WaitOne(millisecondsTimeout, false);
        }
    }
}
