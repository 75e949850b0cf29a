using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using IxtaVik;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace JalveTo
{
    /// <summary>
    /// API callback data
    /// </summary>
    [ComVisible(false)]
    public class CallbackData
    {
        /// <summary>
        /// Synchronization object
        /// </summary>
        public ISynchronizeInvoke context = null;

        /// <summary>
        /// Context thread callback
        /// </summary>
        public Action<TzQuery> callback = null;

        /// <summary>
        /// Send query (to controll GUI)
        /// </summary>
        public TzQuery sendQuery = null;

        /// <summary>
        /// Last query (from server)
        /// </summary>
        public TzQuery readQuery = null;

        /// <summary>
        /// Unique ID of callback
        /// </summary>
        public readonly Guid ID;

        /// <summary>
        /// Is sended to server?
        /// </summary>
        public bool isSended = false;

        /// <summary>
        /// Is callback delivered to client?
        /// </summary>
        public bool isReaded = false;

        private bool isCancel = false;

        /// <summary>
        /// Is callback cancelled?
        /// </summary>
        public bool IsCancel
        {
            get
            {
                // Only the cancel flag is guarded by syncObj. The other public fields are read and
                // written without locking.
                lock (syncObj)
                    return isCancel;
            }
            set
            {
                lock (syncObj)
                    isCancel = value;
            }
        }

        /// <summary>
        /// Is callback disposed?
        /// </summary>
        public bool isDisposed { get; private set; }

        /// <summary>
        /// Exec. time of total callback
        /// </summary>
        public int Time
        {
            get
            {
                // Stop and Start keep the accumulated elapsed time, so reading Time never resets
                // it. After Cancel the stopwatch is stopped and Time stays fixed at the cancel
                // moment.
                if (sw.IsRunning)
                {
                    sw.Stop();
                    int ret = (int)sw.ElapsedMilliseconds;
                    sw.Start();
                    return ret;
                }
                else
                    return (int)sw.ElapsedMilliseconds;
            }
        }

        /// <summary>
        /// With delay
        /// </summary>
        public bool withDelay = true;

        /// <summary>
        /// With invoking with called synchronize object (<see cref="ISynchronizeInvoke"/>)
        /// </summary>
        public bool withInvoke = true;

        //-----------
        private readonly object syncObj = new object(); // for sync
        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// CallbackData app constructor
        /// </summary>
        /// <param name="context">Sync. object (<see cref="ISynchronizeInvoke"/>)</param>
        /// <param name="callback">Callback func.</param>
        /// <param name="sendQuery">Sending query</param>
        /// <param name="withDelay">Use delay</param>
        /// <param name="withInvoke">Execute in context with invoke</param>
        public CallbackData(ISynchronizeInvoke context, Action<TzQuery> callback, TzQuery sendQuery,
            bool withDelay = true, bool withInvoke = true)
        {
            // The ID is the query's CmdGUID, so sendQuery must not be null.
            ID = sendQuery.CmdGUID;
            this.context = context;
            this.callback = callback;
            this.sendQuery = sendQuery;
            // Turned off so the query outlives this object's use. Dispose turns it back on just
            // before disposing the query.
            this.sendQuery.AutoDisposingDS = false;
            this.withDelay = withDelay;
            this.withInvoke = withInvoke;
            sw.Start();
        }

        /// <summary>
        /// Disposing current callback
        /// </summary>
        /// <param name="sendDispose">Send qery disposing</param>
        /// <param name="readDispose">Read query disposing</param>
        public void Dispose(bool sendDispose = true, bool readDispose = true)
        {
            // Set before anything else, even when both flags are false and nothing is disposed.
            isDisposed = true;

            if (sendQuery != null)
            {
                if (sendDispose)
                {
                    sendQuery.AutoDisposingDS = true;
                    sendQuery.Dispose();
                }
                // Cleared whether or not it was disposed. With sendDispose false the caller keeps
                // sole ownership of the query. A second Dispose call finds both fields null and
                // does nothing.
                sendQuery = null;
            }

            if (readQuery != null)
            {
                if (readDispose)
                {
                    readQuery.AutoDisposingDS = true;
                    readQuery.Dispose();
                }
                readQuery = null;
            }
        }

        /// <summary>
        /// Cancel current query. <see cref="IsCancel"/>
        /// </summary>
        public void Cancel()
        {
            // Stopping first freezes Time at the moment of cancellation.
            sw.Stop();
            IsCancel = true;
        }
    }
}
