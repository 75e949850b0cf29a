/*
 * Holds the state of one pending network command: the sent query, the query read back, the
 * callback and the context to run it on, keyed by the sent query's command GUID. A stopwatch
 * starts at construction and runs until Cancel stops it. The cancel flag is read and written under
 * a lock. Dispose drops both query references and disposes each only when its AutoDisposingDS flag
 * is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace IxtaVik
{
    /// <summary>
    /// Класс, описывающий обработчик сетевой команды
    /// </summary>
    public class CallbackData
    {
        public ISynchronizeInvoke context;
        public Action<TzQuery> callback;
        public TzQuery sendQuery;
        public TzQuery readQuery;
        public readonly Guid ID;
        public bool isSended, isReaded;

        public bool isDisposed { get; private set; }

        readonly object syncObj = new object();

        bool isCancel;
        public bool IsCancel
        {
            get
            {
                lock (syncObj)
                {
                    return isCancel;
                }
            }
            set
            {
                lock (syncObj)
                {
                    isCancel = value;
                }
            }
        }

        readonly Stopwatch sw = new Stopwatch();

        public TzQueryExecuteOptions options { get; }

        public int Time
        {
            get
            {
                // While running, the stopwatch is briefly stopped to read whole milliseconds and
                // then restarted. After Cancel it stays stopped, so Time keeps the value reached
                // at that moment.
                if (sw.IsRunning)
                {
                    sw.Stop();
                    int x = (int)(sw.ElapsedMilliseconds);
                    sw.Start();
                    return x;
                }
                return (int)(sw.ElapsedMilliseconds);
            }
        }

        public CallbackData(ISynchronizeInvoke context, Action<TzQuery> callback, TzQuery sendQuery, TzQueryExecuteOptions options)
        {
            // The ID is copied from the sent query's command GUID, so sendQuery must not be null
            // here.
            ID = sendQuery.CmdGUID;
            this.context = context;
            this.callback = callback;
            this.sendQuery = sendQuery;
            // Auto-disposal is turned off, so Dispose leaves the sent query undisposed unless
            // other code sets the flag back to true.
            this.sendQuery.AutoDisposingDS = false;
            this.options = options;
            sw.Start();
        }

        /// <summary>
        /// Уничтожает созданные объекты
        /// </summary>
        public void Dispose()
        {
            isDisposed = true;
            if (sendQuery != null)
            {
                if (sendQuery.AutoDisposingDS) sendQuery.Dispose();
                sendQuery = null;
            }

            if (readQuery != null)
            {
                if (readQuery.AutoDisposingDS) readQuery.Dispose();
                readQuery = null;
            }
        }

        public void Cancel()
        {
            sw.Stop();
            IsCancel = true;
        }
    }
}
