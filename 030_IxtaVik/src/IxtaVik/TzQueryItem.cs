/*
 * Tracks one request between a caller and a worker, using three wait handles: start, result and a
 * block handle supplied by the caller. A worker waits in WaitStart until Start is called. The
 * caller polls WaitResult, pumping a handler and Windows Forms events, until OnResult sets the
 * result event. OnResult copies any received query into ReadQuery and runs the callback, on the
 * context's thread when needed, and it always signals the result. Cancel and OnCancelledOrError
 * both end in OnResult, so waiters are released on those paths too. The cancellation token source
 * lets the caller stop the task.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace IxtaVik
{
    /// <summary>
    /// Класс, описывающий параметры запроса
    /// </summary>
    public class TzQueryItem : IDisposable
    {
        Action _onCancelHandler;

        /// <summary>
        /// The block handle comes from the caller and may be shared with other items; Dispose sets
        /// it and then closes it.
        /// </summary>
        EventWaitHandle m_syncWait;
        readonly ManualResetEvent m_syncStart;
        readonly ManualResetEvent m_syncResult;

        /// <summary>
        /// Возвращает идентификатор запроса
        /// </summary>
        public readonly Guid ID;

        /// <summary>
        /// Обработчик результата запроса
        /// </summary>
        public Action<TzQuery> callback;

        /// <summary>
        /// Контекст обработчика
        /// </summary>
        public ISynchronizeInvoke context;
        public bool IsCancellationRequested => Token.IsCancellationRequested;
        /// <summary>
        /// A zero timeout makes this a non-blocking test, true while the block handle is
        /// unsignalled.
        /// </summary>
        public bool IsBlocked => !m_syncWait.WaitOne(0, false);
        public TzQuery SendQuery { get; private set; }

        public TzQuery ReadQuery { get; private set; }
        public bool IsAborting { get; set; }

        public CallbackData CallbackData { get; set; }

        /// <summary>
        /// Polling interval in milliseconds, used by Wait and by the event-pumping WaitResult.
        /// </summary>
        int m_waitDelay = 1;



        public CancellationToken Token { get; }
        public CancellationTokenSource Cts { get; }


        public TzQueryItem(EventWaitHandle syncWait, TzQuery sendQuery, TzQuery readQuery, Action onCancelHandler)
        {
            Cts = new CancellationTokenSource();
            Token = Cts.Token;
            m_syncWait = syncWait;
            m_syncStart = new ManualResetEvent(false);
            m_syncResult = new ManualResetEvent(false);

            ID = sendQuery.CmdGUID;
            SendQuery = sendQuery;
            // Without a given read query, a clone of the sent query becomes the result target.
            ReadQuery = readQuery == null ? (TzQuery)sendQuery.Clone() : readQuery;
            _onCancelHandler = onCancelHandler;
        }

        /// <summary>
        /// Запуск выполнения команды
        /// </summary>
        public void Start()
        {
            m_syncStart.Set();
        }

        /// <summary>
        /// Разблокировать
        /// </summary>
        public void UnBlock()
        {
            m_syncWait.Set();
        }

        /// <summary>
        /// Ожидать блокировки
        /// </summary>
        public bool Wait()
        {
            return m_syncWait.WaitOne(m_waitDelay, false);
        }

        /// <summary>
        /// Ожидать запуска
        /// </summary>
        public bool WaitStart()
        {
            return m_syncStart.WaitOne();
        }

        /// <summary>
        /// Ожидать результата
        /// </summary>
        public bool WaitResult()
        {
            return m_syncResult.WaitOne();
        }

        /// <summary>
        /// Ожидать результата
        /// </summary>
        /// <param name="timeout">Время ожидания в миллисекундах</param>
        public bool WaitResult(int timeout)
        {
            return m_syncResult.WaitOne(timeout, false);
        }

        /// <summary>
        /// Ожидать результата с обработкой событий
        /// </summary>
        /// <param name="withEvents">С обработкой событий</param>
        /// <param name="handler">Обработчик</param>
        public TzQuery WaitResult(bool withEvents, NullEventHandler handler)
        {
            do
            {
                if (handler != null) handler();
                // Windows Forms events are pumped only in an interactive process, so a UI thread
                // stays responsive while polling for the result every m_waitDelay milliseconds.
                if (Environment.UserInteractive) System.Windows.Forms.Application.DoEvents();
            }
            while (!WaitResult(m_waitDelay));

            // A failed result shows its message only when withEvents is set; the block is released
            // in either case.
            if (withEvents && ReadQuery != null && ReadQuery.Result != TzCommandError.OK)
                ReadQuery.ShowMessage();

            UnBlock();

            return ReadQuery;
        }

        /// <summary>
        /// Результат выполнения запроса
        /// </summary>
        /// <param name="readQuery">Запрос, в который необходимо передать результат выполнения</param>
        public void OnResult(TzQuery readQuery = null)
        {
            try
            {
                // The received query is copied into the existing ReadQuery rather than replacing
                // it, so code holding that reference sees the result.
                if (readQuery != null) ReadQuery.Copy(readQuery, true, true);
                if (((callback != null) && (ReadQuery != null)))
                {
                    if ((context != null) && context.InvokeRequired)
                    {
                        // Invoke blocks until the callback has run on the context's thread, so the
                        // result event is set only after the callback finishes.
                        context.Invoke(new QueryEventHandler(callback), new object[] { ReadQuery });
                    }
                    else
                    {
                        callback(ReadQuery);
                    }
                    // Автоудаление может произойти только тогда, когда один пакет отправлено, а другой принят
                    if (SendQuery != null) SendQuery.AutoDisposingDS = true;
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogMessage(null, "OnCancelledOrError Exception: " + ex.Message);
            }
            finally
            {
                // Setting the result event in finally releases WaitResult and CancelTask(true)
                // even when the callback throws.
                m_syncResult.Set();
            }
        }

        public void OnCancelledOrError()
        {
            try
            {
                _onCancelHandler?.Invoke();
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogMessage(null, "OnCancelledOrError Exception: " + ex.Message);
            }
            finally
            {
                // OnResult runs even if the cancel handler throws, so waiters are still released.
                OnResult();
            }
        }

        /// <summary>
        /// Ожидать блокировки
        /// </summary>
        /// <param name="handler">Обработчик</param>
        public void Wait(NullEventHandler handler)
        {
            if (handler != null) handler();
            // The handler runs once before the first check and again after each short wait, until
            // the block handle is signalled.
            while (IsBlocked)
            {
                Wait();
                if (handler != null) handler();
            }
        }

        /// <summary>
        /// Уничтожает созданные объекты
        /// </summary>
        public void Dispose()
        {
            if (m_syncWait != null)
            {
                // The handle is set before it is closed so threads blocked on it wake; the query
                // references are dropped without being disposed.
                m_syncWait.Set();
                m_syncWait.Close();
            }
            SendQuery = null;
            ReadQuery = null;
        }

        /// <summary>
        /// Прерывает выполнение запроса
        /// </summary>
        public void Cancel()
        {
            if (ReadQuery != null) ReadQuery.Cancel();
            OnResult();
        }

        public void CancelTask(bool wait)
        {
            Cts.Cancel();
            // The source is disposed right after cancelling, so Cts must not be cancelled again.
            // With wait set, the call blocks until OnResult signals the result.
            Cts.Dispose();
            if (wait) m_syncResult.WaitOne();
        }
    }
}
