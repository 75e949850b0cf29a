using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace IxtaVik
{
  /// <summary>
  /// Реализует формирование и обработки запросов в отдельном потоке
  /// </summary>
  public class TzCommandManager : IDisposable
  {
    #region Protected Fiels

    /// <summary>
    /// Задержка проверки обработки обработки команд
    /// </summary>
    public const int CHECK_PROCESSING_DELAY = 100;
    /// <summary>
    /// номер команды обнуления активного соединения
    /// </summary>
    public const int CMD_NONE = 0;
    /// <summary>
    /// Первая команда, вызывает выполнения метода, присланного в аргументах запроса
    /// </summary>
    public const int CMD_METHOD = 100;

    /// <summary>
    /// Результат обработки запроса ошибка.
    /// </summary>
    public const int RESULT_FAILED = -1;
    /// <summary>
    /// Результат обработки запроса - все ОК.
    /// </summary>
    public const int RESULT_OK = 0;
    /// <summary>
    /// Результат обработки запроса - Ошибка запроса.
    /// </summary>
    public const int RESULT_ERROR = 1;
    /// <summary>
    /// Команда отменена
    /// </summary>
    public const int RESULT_ABORT = 2;
    /// <summary>
    /// Неизвесная команда
    /// </summary>
    public const int RESULT_UNKNOWN_COMMAND = 3;

    #endregion

    #region Private Fiels

    private readonly object syncObj = new object();

    #endregion

    #region Public Query Class

    /// <summary>
    /// Представляет запрос
    /// </summary>
    public class Query : IDisposable
    {
      /// <summary>
      /// Результат выполнения запроса
      /// </summary>
      public Query resultQuery;
      /// <summary>
      /// Обратный объект
      /// </summary>
      public object obj;
      /// <summary>
      /// Код ошибки выполнения запроса
      /// <para>Коды ошибок:</para>
      /// <para>0 - Все ОК</para>
      /// <para>1 - Ошибка выполнения запроса</para>
      /// <para>2 - Отменен</para>
      /// <para>3 - Неизвестная команда (Cmd)</para>
      /// </summary>
      public int err;
      /// <summary>
      /// Сообщение ошибки
      /// </summary>
      public string msg;
      /// <summary>
      /// Время (в мсек) для ожидания завершения обработки запроса, если - 0 то обрабатывается асинхронно (не ждет).
      /// </summary>
      public int timeout = -1;
      /// <summary>
      /// Делегат обратного вызова для WaitOne
      /// </summary>
      public NullEventHandler waitHandler;
      /// <summary>
      /// Делегат обратного вызова при ожидании результата
      /// </summary>
      public NullEventHandler processHandler;
      /// <summary>
      /// Задержка для дополнительного ожидания (в мсек), необходимо для синхронной работе запросов (timeout равен -1 или больше 0)
      /// </summary>
      public int waitDelay;
      /// <summary>
      /// Задержка для дополнительного ожидания (в мсек), необходимо для синхронной работы запросов если задана (timeout равен -1 или больше 0)
      /// </summary>
      public int processDelay;
      /// <summary>
      /// Комманда из перечисления типов запросов
      /// </summary>
      protected int cmd;
      /// <summary>
      /// ID запроса
      /// </summary>
      protected Guid id = Guid.Empty;
      /// <summary>
      /// Ссылка для синхронизации начала обработки
      /// </summary>
      protected ManualResetEvent syncWait = new ManualResetEvent(false);
      /// <summary>
      /// Ссылка для синхронизации окончания обработки
      /// </summary>
      protected ManualResetEvent syncResult = new ManualResetEvent(false);

      /// <summary>
      /// Without a command the query keeps Cmd 0 and an empty ID.
      /// </summary>
      public Query()
      {
      }

      public Query(int cmd)
      {
        this.Cmd = cmd;
      }

      #region Public Methods

      /// <summary>
      /// Уникальный ID
      /// </summary>
      public Guid ID { get { return id; } }
      /// <summary>
      /// Запрашиваемая команда
      /// </summary>
      public int Cmd
      {
        get { return cmd; }
        // Every assignment gives the query a new ID, even when the command is unchanged.
        set { cmd = value; NewGuid(); }
      }
      /// <summary>
      /// Ошибка выполнения запроса
      /// </summary>
      public int Err
      {
        get { return err; }
        set { err = value; }
      }

      #endregion

      #region Protected Methods

      /// <summary>
      /// Создает новый guid
      /// </summary>
      protected void NewGuid()
      {
        id = Guid.NewGuid();
      }

      #endregion

      #region Internal Methods

      /// <summary>
      /// Запрос был прерван?
      /// </summary>
      public bool IsAborted { get { return err == RESULT_ABORT; } }
      /// <summary>
      /// Запрос, заблокирован?
      /// </summary>
      public bool IsBlocked { get { return !syncWait.WaitOne(0, false); } }

      /// <summary>
      /// Выполняется обработчик ожидания
      /// </summary>
      /// <param name="withEvents">Обрабатывать очередь событий в ожидании завершения выполнения</param>
      internal void OnWaitHandler(bool withEvents)
      {

        if (waitHandler != null)
        {
          waitHandler();
        }
        if (withEvents)
        {
          Application.DoEvents();
        }
      }

      /// <summary>
      /// Выполняется обработчик процесса
      /// </summary>
      /// <param name="withEvents">Обрабатывать очередь событий в ожидании завершения выполнения</param>
      internal void OnProcessHandler(bool withEvents)
      {
        if (processHandler != null)
        {
          processHandler();
        }
        if (withEvents)
        {
          Application.DoEvents();
        }
      }
      /// <summary>
      /// Запрос обработан принудительно
      /// </summary>
      internal void OnAborted()
      {
        // resultQuery must already be set, which ProcessQuery does through CreateResultQuery;
        // otherwise this throws NullReferenceException.
        err = resultQuery.err = RESULT_ABORT;
        msg = resultQuery.msg = "Command aborted";
        Console.WriteLine(cmd + " is aborted");
      }
      /// <summary>
      /// Запрос обработан с ошибкой
      /// </summary>
      /// <param name="ex">Исключительная ситуация</param>
      internal void OnException(Exception ex)
      {
        err = resultQuery.err = RESULT_ERROR;
        msg = resultQuery.msg = ex.Message;
        Console.WriteLine(cmd + " Exception: " + ex.Message);
      }

      /// <summary>
      /// Ожидание блокировки
      /// </summary>
      /// <returns></returns>
      internal bool Wait()
      {
        return syncWait.WaitOne();
      }
      /// <summary>
      /// Ожидание блокировки
      /// </summary>
      /// <param name="timeout">Время ожидания в милисекундах</param>
      /// <returns></returns>
      internal bool WaitOne(int timeout)
      {
        return syncWait.WaitOne(timeout, false);
      }
      /// <summary>
      /// Ожидание блокировки
      /// </summary>
      /// <returns></returns>
      internal bool WaitOne()
      {
        // With waitDelay 0 this only checks the event and returns at once.
        return syncWait.WaitOne(waitDelay, false);
      }
      /// <summary>
      /// Ожидание результата
      /// </summary>
      /// <returns></returns>
      internal bool WaitResult()
      {
        return syncResult.WaitOne();
      }
      /// <summary>
      /// Ожидание результата
      /// </summary>
      /// <param name="timeout">Время ожидания в милисекундах</param>
      /// <returns></returns>
      internal bool WaitOneResult(int timeout)
      {
        return syncResult.WaitOne(timeout, false);
      }
      /// <summary>
      /// Ожидание результата
      /// </summary>
      /// <returns></returns>
      internal bool WaitOneResult()
      {
        return syncResult.WaitOne(waitDelay, false);
      }

      /// <summary>
      /// Отмена ожидания
      /// </summary>
      internal void UnlockWait()
      {
        syncWait.Set();
      }
      /// <summary>
      /// Получен результат запроса
      /// </summary>
      internal void OnResult()
      {
        if (syncResult != null)
        {
          syncResult.Set();
        }
      }
      #endregion


      #region IDisposable Members

      /// <summary>
      /// Both events are set before closing so any thread still blocked on them is released; after
      /// this the wait members cannot be used.
      /// </summary>
      public void Dispose()
      {
        if (syncWait != null)
        {
          syncWait.Set();
          syncWait.Close();
          syncWait = null;
        }
        if (syncResult != null)
        {
          syncResult.Set();
          syncResult.Close();
          syncResult = null;
        }
      }
      #endregion
    }

    #endregion

    #region Protected Fiels

    protected bool isRunning = true;
    /// <summary>
    /// Потоковая обработка запросов
    /// </summary>
    protected List<Query> queries = new List<Query>();
    // внутренняя ссылка на запрос
    protected object syncObjQuery = new object();
    /// <summary>
    /// threadWaitEvent tells the processing thread that work was queued; threadWorkEvent starts set
    /// and is reset only while a query runs, which IsQueryProcessing reads.
    /// </summary>
    protected ManualResetEvent threadWaitEvent = new ManualResetEvent(false);
    protected ManualResetEvent threadWorkEvent = new ManualResetEvent(true);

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
    /// Поток, выполняющий долгий метод
    /// </summary>
    protected Thread executeThread;
    /// <summary>
    /// Поток, выполняющий обработку запросов 
    /// </summary>
    protected Thread mainThread;
    /// <summary>
    /// Текущий выполняющий запрос
    /// </summary>
    protected Query currQuery;

    #endregion

    #region Public Properties

    /// <summary>
    /// Команда выполняется?
    /// </summary>
    public bool IsQueryProcessing { get { return !threadWorkEvent.WaitOne(0, false); } }

    #endregion    

    #region Public Methods

    /// <summary>
    /// Инициализация TzCommandManager
    /// </summary>
    public TzCommandManager()
    {
      Init();
    }

    /// <summary>
    /// Инициализация TzCommandManager
    /// </summary>
    public TzCommandManager(bool isInit)
    {
      // Passing false skips starting the processing thread, so a derived class can start it later
      // by calling Init.
      if (isInit)
      {
        Init();
      }
    }

    /// <summary>
    /// Инициализация TzCommandManager (полное)
    /// </summary>
    protected virtual void Init()
    {
      // STA lets ProcessingQuery use objects that need a single-threaded apartment; it must be set
      // before Start.
      mainThread = new Thread(QueryProcessingCore);
      mainThread.SetApartmentState(ApartmentState.STA);
      mainThread.Name = GetThreadName();
      // A background thread does not keep the process alive if Dispose is never called.
      mainThread.IsBackground = true;
      mainThread.Start();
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

      if (threadWaitEvent != null)
      {
        // Wakes the processing thread so it sees isRunning as false without waiting for a poll.
        threadWaitEvent.Set();
      }
      if (mainThread != null)
      {
        if (mainThread.IsAlive)
        {
          // The thread gets 100 ms to leave its loop after being woken; only then is it aborted
          // and joined, and the events are closed after that.
          if (!mainThread.Join(CHECK_PROCESSING_DELAY))
          {
            mainThread.Abort();
            mainThread.Join();
          }
          mainThread = null;
        }
      }
      if (threadWaitEvent != null)
      {
        threadWaitEvent.Close();
        threadWaitEvent = null;
      }
      if (threadWorkEvent != null)
      {
        threadWorkEvent.Close();
        threadWorkEvent = null;
      }
      Thread execute = executeThread;
      if (execute != null)
      {
        if (execute.IsAlive && Thread.CurrentThread != execute)
        {
          execute.Abort();
        }
      }
      disposed = true;
    }

    /// <summary>
    /// Возвращает имя основного потока
    /// </summary>
    protected virtual string GetThreadName()
    {
      return "Command Manager Thread";
    }
    /// <summary>
    /// Обработка запроса, основная логика обработки запросов
    /// </summary>
    /// <param name="query">Информационный объект запроса</param>
    protected virtual int ProcessingQuery(Query query)
    {
      // The base handles CMD_NONE and CMD_METHOD as no-ops; every other code yields
      // RESULT_UNKNOWN_COMMAND unless a derived class overrides this.
      switch (query.Cmd)
      {
        case CMD_NONE:
          return RESULT_OK;
        case CMD_METHOD:
          return RESULT_OK;
        default:
          return RESULT_UNKNOWN_COMMAND;
      }
    }
    /// <summary>
    /// Создание результирующего запроса
    /// </summary>
    /// <param name="query">Запрос</param>
    /// <returns>Результат запроса</returns>
    protected virtual Query CreateResultQuery(Query query)
    {
      Query resultQuery = new Query();
      query.resultQuery = resultQuery;
      return resultQuery;
    }
    /// <summary>
    /// Обработка запросов.
    /// </summary>
    /// <param name="query">Запрос</param>
    /// <param name="throwEx">Обработать запрос с возбуждением исключения</param>
    /// <returns>Результат обработки запроса</returns>
    protected Query ProcessQuery(Query query, bool throwEx = false)
    {
      Query result = CreateResultQuery(query);
      // Delays must be 0 or more and the timeout -1 or more.
      if (query.waitDelay < 0 || query.processDelay < 0)
        throw new ArgumentOutOfRangeException("Delay must be more or equal 0");

      if (query.timeout < -1)
        throw new ArgumentOutOfRangeException("Timeout must be more or equal -1");


      lock (queries)
        queries.Add(query);

      threadWaitEvent.Set();

      // A zero timeout only queues the query and returns null; results are then read from the
      // query object itself.
      if (query.timeout == 0)
        return null;

      // Loops until the processing thread dequeues the query, running waitHandler and optional
      // DoEvents after each wake.
      while (query.IsBlocked)
      {
        query.Wait();
        query.OnWaitHandler(withDoEvents);
      }

      threadWaitEvent.Set();

      // With timeout -1 the wait is unbounded: processDelay 0 waits once and calls processHandler
      // once, otherwise processHandler runs every processDelay ms until done.
      if (query.timeout == -1)
      {
        if (query.processDelay == 0)
        {
          query.WaitResult();
          query.OnProcessHandler(withDoEvents);
        }
        else
          while (!query.WaitOneResult(query.processDelay))
          {
            query.OnProcessHandler(withDoEvents);
          }
      }
      else
        if (!query.WaitOneResult(query.timeout))
      {
        AbortQuery();
        query.WaitResult();
      }


      // Throws only when the error code is non-zero and a message exists; otherwise the error
      // stays in the returned query.
      if (throwEx && query.err != 0 && !String.IsNullOrEmpty(query.msg))
        throw new Exception(query.msg);

      return result;
    }

    /// <summary>
    /// Получить обрабатываемый запрос
    /// </summary>
    /// <returns></returns>
    private Query GetCurrQuery()
    {
      lock (syncObjQuery)
      {
        return currQuery;
      }
    }

    /// <summary>
    /// Задание обрабатываемый запрос
    /// </summary>
    /// <returns></returns>
    private void SetCurrQuery(Query query)
    {
      lock (syncObjQuery)
      {
        currQuery = query;
      }
    }
    /// <summary>
    /// Основная логика обработки запросов
    /// </summary>
    private void QueryProcessingCore()
    {
      while (isRunning)
      {
        Query query = null;
        try
        {
          lock (queries)
          {
            if (queries.Count > 0)
            {
              query = queries[0];
              queries.Remove(query);
              // The caller is released from its dequeue wait before the abort check, so a query
              // aborted while queued does not leave ProcessQuery blocked.
              query.UnlockWait();
              // The continue still passes through the finally below, which signals the result of
              // the skipped query.
              if (query.IsAborted)
                continue;
            }
          }
          if (query == null)
          {
            // Polls every CHECK_PROCESSING_DELAY ms, so a cleared isRunning is seen even when no
            // one signals the event.
            while (!threadWaitEvent.WaitOne(CHECK_PROCESSING_DELAY, false))
              if (!isRunning)
                return;

            if (!isRunning)
              break;

            threadWaitEvent.Reset();
          }
          else
          {
            try
            {
              threadWorkEvent.Reset();
              SetCurrQuery(query);
              query.msg = query.resultQuery.msg = null;
              // The result code from ProcessingQuery is copied to both the query and its result
              // query, so callers can read either.
              query.err = query.resultQuery.err = ProcessingQuery(query);
            }
            catch (ThreadAbortException)
            {
              throw;
            }
            catch (Exception ex)
            {
              // The innermost exception is logged and its message stored.
              ex = ex.GetBaseException();
              query.msg = query.resultQuery.msg = ex.Message;
              query.err = query.resultQuery.err = RESULT_ERROR;
              TzTypesSettings.OnLogException("TzCommandManager.QueryProcessing", ex, false);
            }
            finally
            {
              SetCurrQuery(null);
              threadWorkEvent.Set();
            }
          }
        }
        catch (Exception ex)
        {
          bool isAborted = false;
          // An abort from AbortQuery or a timeout is cancelled here so the loop survives and goes
          // on to the next query; the query is marked aborted, not failed.
          if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
          {
            Thread.ResetAbort();
            isAborted = true;
          }
          while (ex.InnerException != null)
            ex = ex.InnerException;

          if (query != null)
          {
            if (isAborted)
              query.OnAborted();
            else
              query.OnException(ex);
          }
        }
        finally
        {
          if (query != null)
          {
            // OnResult runs for every dequeued query, including skipped and failed ones, so a
            // caller waiting in ProcessQuery is always released.
            query.OnResult();
            query = null;
          }
        }
      }
    }

    /// <summary>
    /// Аварийно завершить обработку запроса
    /// </summary>
    public virtual void AbortQuery()
    {
      // Aborts the processing thread only while a query is running; that thread then recovers
      // through ResetAbort.
      if (isRunning)
      {
        if (IsQueryProcessing)
        {
          mainThread.Abort();
        }
      }
    }
    /// <summary>
    /// Аварийно завершить обработку всех запросов запросов
    /// </summary>
    public virtual void AbortAllQueries()
    {
      // Queued queries are only marked aborted; the processing thread skips them when dequeued.
      lock (queries)
      {
        AbortQuery();
        if (queries.Count > 0)
        {
          foreach (Query query in queries)
          {
            query.OnAborted();
          }
        }
      }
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
    public string Execute(Action<object> method, NullEventHandler handler = null, int executeDelay = 0, object state = null)
    {
      if (executeThread != null)
      {
        throw new Exception("Execute Thread allready running");
      }
      lock (syncObj)
      {
        string executeMessage = null;
        ManualResetEvent syncExecuteThread = new ManualResetEvent(false);
        bool throwExecuteExceptions = executeDelay < 0;
        // для пуска метода, выполняющего синхронизацию работы ядра приложения нам необходимо содержать отдельный поток.
        ThreadPool.QueueUserWorkItem(obj =>
        {
          try
          {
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
            // Here the event is set before the field is cleared, unlike in ExecuteManager.
            if (syncExecuteThread != null)
            {
              syncExecuteThread.Set();
            }
            if (throwExecuteExceptions)
            {
              executeThread = null;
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

    public void Dispose()
    {
      // Dispose calls Done directly, which returns at once on repeated calls.
      Done();
    }
    #endregion
  }
}
