/*
 * Tracks one asynchronous query round trip. It stores the sent query, the reply query once read,
 * the callback and the ISynchronizeInvoke context to run it on, plus sent and read flags and a
 * stopwatch started at construction. Cancel stops the timer and sets the locked cancel flag;
 * Dispose drops both query references.
 */
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using IxtaVik;

    [ComVisible(false)]
    public class CallbackData
    {
        public ISynchronizeInvoke context;

        public Action<TzQuery> callback;

        public TzQuery sendQuery;

        public TzQuery readQuery;

        public readonly Guid ID;

        public bool isSended;

        public bool isReaded;

        public bool withDelay = true;

        public bool withInvoke = true;

        private readonly object syncObj = new object();

        private bool isCancel;

        private Stopwatch sw = new Stopwatch();

        public bool IsCancel
        {
            get
            {
                // Only the cancel flag is guarded by syncObj; the other public fields and the
                // stopwatch are accessed without a lock.
                lock (this.syncObj)
                {
                    return this.isCancel;
                }
            }

            set
            {
                lock (this.syncObj)
                {
                    this.isCancel = value;
                }
            }
        }

        public bool isDisposed { get; private set; }

        public int Time
        {
            get
            {
                // Stops the running stopwatch to read it, then starts it again, so reading Time
                // does not end the measurement. After Cancel the value stays fixed.
                if (this.sw.IsRunning)
                {
                    this.sw.Stop();
                    int res = (int)this.sw.ElapsedMilliseconds;
                    this.sw.Start();
                    return res;
                }

                return (int)this.sw.ElapsedMilliseconds;
            }
        }

        public CallbackData(ISynchronizeInvoke context, Action<TzQuery> callback, TzQuery sendQuery, bool withDelay = true, bool withInvoke = true)
        {
            // The ID is taken from the send query's CmdGUID, so sendQuery must not be null.
            this.ID = sendQuery.CmdGUID;
            this.context = context;
            this.callback = callback;
            this.sendQuery = sendQuery;
            this.sendQuery.AutoDisposingDS = false;
            this.withDelay = withDelay;
            this.withInvoke = withInvoke;
            this.sw.Start();
        }

        public void Dispose()
        {
            this.isDisposed = true;
            if (this.sendQuery != null)
            {
                // A query is disposed only if its AutoDisposingDS is true. The constructor set it
                // to false on sendQuery, so unless it is changed later, Dispose just clears that
                // reference.
                if (this.sendQuery.AutoDisposingDS)
                {
                    this.sendQuery.Dispose();
                }

                this.sendQuery = null;
            }

            if (this.readQuery != null)
            {
                if (this.readQuery.AutoDisposingDS)
                {
                    this.readQuery.Dispose();
                }

                this.readQuery = null;
            }
        }

        public void Cancel()
        {
            this.sw.Stop();
            this.IsCancel = true;
        }
    }
}
