using System;
using System.Threading;
using System.Windows.Forms;

namespace IxtaVik
{
  /// <summary>
  /// Реализует обработку функции в отдельном потоке
  /// </summary>
  public class ExecuteManager : IDisposable
  {
    #region Protected Fiels

    /// <summary>
    /// Обработка запросов с использованием DoEvents
    /// <para>Предназначено для WinForms асинхронной обработки</para>
    /// </summary>
    public bool withDoEvents;
    /// <summary>
    /// объект был уничтожен?
    /// </summary>
    protected bool disposed;
    /// <summary>
    /// Поток, выполняющий обработку запросов 
    /// </summary>
    protected Thread executeThread;

    #endregion

    #region Private Fiels

    private readonly object syncObj = new object();
    protected bool isRunning = true;

    #endregion

    #region Public Methods

    /// <summary>
    /// Инициализация
    /// </summary>
    public ExecuteManager()
    {
      Init();
    }

    /// <summary>
    /// Инициализация
    /// </summary>
    protected virtual void Init()
    {

    }

    /// <summary>
    /// Деструктор
    /// </summary>
    protected virtual void Done()
    {
      if (disposed)
      {
        return;
      }
      isRunning = false;
      Thread execute = executeThread;
      if (execute != null)
      {
        // The current-thread check keeps Done from aborting the thread it runs on, for example
        // when the executed method disposes this manager itself.
        if (execute.IsAlive && Thread.CurrentThread != execute)
        {
          execute.Abort();
        }
      }
      disposed = true;
    }

    /// <summary>
    /// Выполняет долгий метод в потоке.
    /// </summary>
    /// <param name="method">Выполняемый метод</param>
    /// <param name="handler">Обработчик, вызываемый по таймеру</param>
    /// <param name="executeDelay">Время задержки (в милисекундах), Если параметр задан 
    /// то handler будет периодически вызываться (-1) - не обрабатывать ошибки от функции. (0) - Синхронный вызов
    /// до успешного завершения</param>
    /// <param name="state">Обратный объект</param>
    /// <returns>Сообщение ошибки, если возникла</returns>
    public string Execute(Action<object> method, Action handler = null, int executeDelay = 0, object state = null)
    {
      // This check only trips once a running worker has stored its thread; callers that pass it
      // are serialised by the lock below.
      if (executeThread != null)
      {
        throw new Exception("Execute Thread allready running");
      }
      lock (syncObj)
      {
        string executeMessage = null;
        ManualResetEvent syncExecuteThread = new ManualResetEvent(false);
        // A negative delay returns null at once without waiting, and exceptions from the method
        // are rethrown on the pool thread instead of being returned as a message.
        bool throwExecuteExceptions = executeDelay < 0;
        // для пуска метода, выполняющего синхронизацию работы ядра приложения нам необходимо содержать отдельный поток.
        ThreadPool.QueueUserWorkItem(obj =>
        {
          try
          {
            // The worker stores its own thread here, so Done can abort it; until the work item
            // starts, executeThread is still null.
            executeThread = Thread.CurrentThread;
            if (method != null)
            {
              method(obj);
            }
          }
          catch (ThreadAbortException)
          {
            // abort execute
          }
          catch (Exception ex)
          {
            executeMessage = ex.Message;
            if (throwExecuteExceptions)
            {
              throw;
            }
          }
          finally
          {
            // Only the no-wait path clears the field here; the waiting paths clear it after the
            // wait ends.
            if (throwExecuteExceptions)
            {
              executeThread = null;
            }
            if (syncExecuteThread != null)
            {
              syncExecuteThread.Set();
            }
          }
        }, state);
        if (throwExecuteExceptions)
        {
          return null;
        }
        if (executeDelay == 0)
        {
          syncExecuteThread.WaitOne();
          if (handler != null)
          {
            handler.Invoke();
          }
        }
        else
        {
          // ждем и вызываем обработчик
          while (!syncExecuteThread.WaitOne(executeDelay, false))
          {
            // Runs once per elapsed executeDelay until the method ends, so a 250 ms delay and a 1
            // s method give about four handler calls.
            if (handler != null)
            {
              handler.Invoke();
            }
            if (withDoEvents)
            {
              Application.DoEvents();
            }
          }
        }
        executeThread = null;
        return executeMessage;
      }
    }

    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
      if (disposing && !disposed)
      {
        Done();
      }
    }

    public void Dispose()
    {
      Dispose(true);
    }
    #endregion
  }
}
