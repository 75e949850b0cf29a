using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IxtaVik
{
    /// <summary>
    /// Предоставляет возможность управлять сетевыми командами.
    /// Позволяет прервать выполнение заданной или выполняющейся задачи...
    /// </summary>
    public class TzQueryManager
    {
        /// <summary>
        /// Registry of queued and running commands keyed by CmdGUID. An entry is removed when
        /// QueryHandler ends, or when a task is found cancelled before it starts. An entry can hold
        /// null after an Abort query reuses a registered GUID, so readers skip or null-check
        /// values.
        /// </summary>
        ConcurrentDictionary<Guid, TzQueryItem> _dictTasks = new ConcurrentDictionary<Guid, TzQueryItem>();
        /// <summary>
        /// Shared by every command started with waitPreviousTask, so all of them get the same
        /// event. Other commands each get their own event, created signalled.
        /// </summary>
        AutoResetEvent _waitEvent = new AutoResetEvent(true);
        readonly object _syncLastTask = new object();
        readonly object _syncObj = new object();
        /// <summary>
        /// Tail of the chain of waitPreviousTask commands. It is read and replaced only under
        /// _syncLastTask, so two callers cannot chain onto the same predecessor.
        /// </summary>
        Task _lastTask;

        /// <summary>
        /// Определяет, есть ли в обработке (или выполняется) хотя бы одна команда
        /// </summary>
        /// <returns>true - если есть хотя бы одна команда, false - команд нет</returns>
        public bool IsProcessing(Guid cmdGuid)
        {
            // Guid.Empty means any command: the result is true while at least one entry, including
            // a null one, is registered.
            if (cmdGuid == Guid.Empty) return (_dictTasks.Count > 0);
            return _dictTasks.ContainsKey(cmdGuid);
        }

        /// <summary>
        /// Создает объект <see cref="TzQueryItem"/> для указанной параметрами команды и запускает выполнение с помощью указанного метода
        /// </summary>
        /// <param name="query">Команда</param>
        /// <param name="method">Метод, выполняющий команду по объекту <see cref="TzQueryItem"/></param>
        /// <param name="waitPreviousTask">Ожидать выполнения предыдущей команды, прежде чем приступить к выполнению текущей</param>
        /// <param name="onCancelHandler">Обработчик, прерывания выполнения команды (вызывается автоматически в случае прерывания и ошибки выполнения)</param>
        /// <returns>Экземпляр <see cref="TzQueryItem"/> для команды</returns>
        public TzQueryItem Execute(TzQuery query, Func<TzQueryItem, Task> method, bool waitPreviousTask, Action onCancelHandler)
        {
            AutoResetEvent waitEvent = waitPreviousTask ? _waitEvent : new AutoResetEvent(true);
            TzQueryItem tzQueryItem = new TzQueryItem(waitEvent, query, null, onCancelHandler);

            // With no method the item is only built. It is not registered or started, so
            // IsProcessing and Abort never see it.
            if (method == null)
            {
                return tzQueryItem;
            }

            // A GUID may be registered once. A second non-Abort query with the same GUID throws
            // here. An Abort query with a registered GUID stores null in place of the existing
            // entry and takes the branch below.
            TzQueryItem qi = _dictTasks.AddOrUpdate(
                query.CmdGUID,
                _guid => tzQueryItem,
                (_guid, _cts) =>
                {
                    if (query.QueryType == TzQueryType.Abort) return null;
                    throw new Exception($"Query task allready added: {query.CmdGUID:N}");
                }
            );

            // Abort branch: the method runs at once on the calling thread, outside the chain and
            // without QueryHandler. No cancel handling runs for it and nothing is removed from
            // _dictTasks.
            if (qi == null)
            {
                method?.Invoke(tzQueryItem);
                return tzQueryItem;
            }
            // Created unstarted with the item's token so its start can be deferred behind the
            // previous command. If the token is already cancelled, the task is created in the
            // Canceled state.
            Task queryTask =
               new Task(QueryHandler, Tuple.Create(method, tzQueryItem), qi.Token);

            lock (_syncLastTask)
            {
                // Start on a cancelled task throws InvalidOperationException. A command cancelled
                // before this point is therefore unregistered and reported through
                // OnCancelledOrError, and the caller gets null.
                if (queryTask.IsCanceled)
                {
                    TzTypesSettings.LogMessage(null, $"1. Task cancelled: CMD: {query.Cmd}");
                    _dictTasks.TryRemove(query.CmdGUID, out _);
                    tzQueryItem.OnCancelledOrError();
                    return null;
                }
                // The continuation runs when the previous task ends in any state, including fault
                // or cancel, so one failed command does not stall those queued behind it.
                if (waitPreviousTask)
                {
                    if (_lastTask == null) queryTask.Start();
                    else
                        _lastTask.ContinueWith(t =>
                        {
                            // Checked again at start time because Abort may have cancelled this
                            // command while it waited behind the previous one.
                            if (queryTask.IsCanceled)
                            {
                                TzTypesSettings.LogMessage(null, $"2. Task cancelled: CMD: {query.Cmd}");
                                _dictTasks.TryRemove(query.CmdGUID, out _);
                                tzQueryItem.OnCancelledOrError();
                                return;
                            }
                            queryTask.Start();
                        });

                    // The task itself, not its continuation, becomes the tail, so the next command
                    // waits for this command's own completion.
                    _lastTask = queryTask;
                }
                else queryTask.Start();
            }



            return tzQueryItem;
        }

        /// <summary>
        /// Прерывает выполнение заданной команды или всех выполняющихся в данный момент
        /// </summary>
        /// <returns>Успешность выполнения</returns>
        public bool Abort(Guid cmdGuid)
        {
            // Guid.Empty cancels every registered command and always returns true, even when none
            // is registered. Null entries are skipped.
            if (cmdGuid == Guid.Empty)
            {
                foreach (TzQueryItem item in _dictTasks.Values.Where(i => i != null))
                {
                    item.CancelTask(false);
                }
            }
            else
            {
                TzQueryItem item;
                // Returns false only when the GUID is not registered. A null entry counts as found
                // and returns true.
                if (!_dictTasks.TryGetValue(cmdGuid, out item))
                    return false;
                item?.CancelTask(false);
            }
            return true;
        }

        /// <summary>
        /// Получает параметры команды
        /// </summary>
        /// <param name="cmdId">ID команды для получения</param>
        /// <returns>Экземпляр <see cref="TzQueryItem"/></returns>
        public TzQueryItem GetQueryItem(Guid cmdId)
        {
            // Null when the GUID is not registered or when its entry is the null stored for an
            // Abort query.
            _dictTasks.TryGetValue(cmdId, out TzQueryItem item);
            return item;
        }

        /// <summary>
        /// Runs on the pool thread started by Execute; state is the (method, item) tuple built
        /// there. Every exit path ends with the entry removed from _dictTasks.
        /// </summary>
        private void QueryHandler(object state)
        {
            TzCommand cmd = TzCommand.CMD_ERROR;
            // Declared outside the try so finally can unregister the command even when method
            // throws. It stays Guid.Empty if reading the state fails.
            Guid cmdGuid = Guid.Empty;
            TzQueryItem item = null;

            try
            {
                var pair = (Tuple<Func<TzQueryItem, Task>, TzQueryItem>)state;
                var method = pair.Item1;
                item = pair.Item2;
                CancellationToken token = item.Token;

                cmdGuid = item.ReadQuery.CmdGUID;
                cmd = item.ReadQuery.Cmd;

                // Checked before WaitStart so a command cancelled while queued does not block
                // waiting to start.
                token.ThrowIfCancellationRequested();

                // Ожидаем подтверждения запуска
                item.WaitStart();

                // Blocks this thread until the returned task completes. GetResult rethrows the
                // task's own exception rather than an AggregateException, so
                // OperationCanceledException reaches its own catch below.
                method(item).GetAwaiter().GetResult();

                return;
            }
            catch (OperationCanceledException)
            {
                TzTypesSettings.LogMessage(null, $"Task cancelled: CMD: {cmd}");
                if (item != null)
                {
                    // Set before OnCancelledOrError so the handler already sees ABORT.
                    item.SendQuery.Result = TzCommandError.ABORT;
                    item.OnCancelledOrError();
                }
                return;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogMessage(null, $"Task faulted: CMD: {cmd} Exception: {ex.Message}");
                // The message logged above comes from the outer exception; only the innermost one
                // goes to LogException.
                ex = ex.GetBaseException();
                TzTypesSettings.LogException(null, ex);
                if (item != null)
                {
                    item.SendQuery.Result = TzCommandError.SERVER_EXCEPTION;
                    item.OnCancelledOrError();
                }
                return;
            }
            finally
            {
                TzQueryItem qi;

                // Runs after the catch blocks, so the entry is still registered while
                // OnCancelledOrError executes and IsProcessing stays true until then.
                _dictTasks.TryRemove(cmdGuid, out qi);
            }
        }
    }

    /// <summary>
    /// Класс, описывающий группу запросов по идентификатору услуги
    /// </summary>
    public class TzQueryItems
    {
        /// <summary>
        /// Every member locks on this dictionary. All items registered in one group share the
        /// single waitEvent below.
        /// </summary>
        Dictionary<Guid, TzQueryItem> items = new Dictionary<Guid, TzQueryItem>();
        AutoResetEvent waitEvent = new AutoResetEvent(true);

        /// <summary>
        /// Определяет, есть ли в группе запросы в обработке
        /// </summary>
        public bool IsProcessing
        {
            // Items takes the same lock again; Monitor is re-entrant, so the nested lock does not
            // block.
            get { lock (items)return Items.Length > 0; }
        }

        public bool IsAborting
        {
            get { lock (items)return Items.Any(i => i.IsAborting); }
        }

        public bool IsUnprocessedExists
        {
            get { lock (items)return Items.Any(i => !i.IsAborting); }
        }

        public TzQueryItem[] Items
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // register or remove items.
            get { lock (items)return items.Values.ToArray(); }
        }

        /// <summary>
        /// Получает запрос по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор запроса</param>
        /// <returns>Запрос</returns>
        public TzQueryItem this[Guid id]
        {
            get
            {
                lock (items)
                {
                    if (items.ContainsKey(id))
                    {
                        return items[id];
                    }
                    else return null;
                }
            }
        }

        /// <summary>
        /// Регистрирует новый запрос в группе запросов
        /// </summary>
        /// <param name="query">Запрос для регистрации</param>
        /// <returns>Экземпляр <see cref="TzQueryItem"/> - запрос</returns>
        public TzQueryItem Register(TzQuery query)
        {
            lock (items)
            {
                TzQueryItem queryItem = new TzQueryItem(waitEvent, query, null, null);
                // Dictionary.Add throws ArgumentException if this CmdGUID is already registered in
                // the group.
                items.Add(query.CmdGUID, queryItem);
                return queryItem;
            }
        }

        /// <summary>
        /// Передает результат в зарегистрированный запрос (и его обработчик) и удаляет запрос из группы
        /// </summary>
        /// <param name="query">Результат запроса</param>
        public void OnResult(TzQuery query)
        {
            // Removed before the result is copied, so a second result with the same GUID finds
            // nothing and is dropped.
            TzQueryItem queryItem = Remove(query.CmdGUID);
            if (queryItem != null)
            {
                queryItem.ReadQuery.Copy(query, false, true);
                // die Anlagen gehören jetzt der wartenden Anfrage: der Leser gibt die gelesene Antwort gleich danach frei
                // und entfernte sonst ihre Dateien, bevor der Wartende sie liest (024 DownloadDocument); unter der Sperre der
                // Anfrage, mit der der Leser sie für die nächste Antwort kopiert (024 TzBaseClientManager.ResetData)
                lock (query.SyncRoot)
                    query.Attachments.Clear();
                // Called after the copy so the handler reads the filled ReadQuery.
                queryItem.OnResult();
            }
        }

        /// <summary>
        /// Удаляет запрос
        /// </summary>
        /// <param name="cmdGuid">Идентификатор запроса</param>
        /// <returns>Запрос, если запрос с заданным идентификатором найден в группе, в противном случае null</returns>
        public TzQueryItem Remove(Guid cmdGuid)
        {
            lock (items)
            {
                if (items.ContainsKey(cmdGuid))
                {
                    TzQueryItem tmp = items[cmdGuid];

                    items.Remove(cmdGuid);

                    return tmp;
                }
            }

            return null;
        }

        /// <summary>
        /// Удаляет все запросы из группы
        /// </summary>
        public List<TzQueryItem> RemoveAll()
        {
            // Items are only unregistered here, not cancelled or signalled; the caller receives
            // them to finish them off.
            List<TzQueryItem> removed = new List<TzQueryItem>();

            lock (items)
            {
                foreach (TzQueryItem qi in items.Values)
                {
                    removed.Add(qi);
                }

                items.Clear();
            }

            return removed;
        }

    }

    /// <summary>
    /// Класс, описывающий параметры запроса (асинхронная отправка запроса, использование задержки между командами, исключение события)
    /// </summary>
    public class TzQueryExecuteOptions
    {
        /// <summary>
        /// Признак обработки события 
        /// </summary>
        public bool withEvents = true;

        /// <summary>
        /// Не регистрировать в списке, по зауствершению удалить регистрацию, если withEvents == false
        /// </summary>
        public bool unregister;

        /// <summary>
        /// Признак использования задержки между отправками команд
        /// </summary>
        public bool withDelay = true;

        /// <summary>
        /// Признак использования вызова события в контексте вызывающего потока 
        /// </summary>
        public bool withInvoke = true;

        /// <summary>
        /// Признак использования асинхронной отправки запроса как не шифруемой команды
        /// Необходим для шифрования запросов
        /// </summary>
        public bool isAsync = true;

        /// <summary>
        /// Задержка между отправками команд
        /// </summary>
        public int delay = 100;

        /// <summary>
        /// Дефолтные настройки исполнения для Utils.cs 
        /// </summary>
        public static TzQueryExecuteOptions Default
        {
            get
            {
                // A new instance is built on each read from the current static flags. delay and
                // unregister keep their field defaults (100 and false), since they have no static
                // counterpart.
                return new TzQueryExecuteOptions()
                {
                    isAsync = useAsync,
                    withDelay = useDelay,
                    withInvoke = useInvoke,
                    withEvents = useEvents,
                };
            }
        }

        /// <summary>
        /// Признак использования асинхронной отправки запроса для кода Utils.cs
        /// </summary>
        public static bool useAsync = true;

        /// <summary>
        /// Признак использования задержки между отправками команд для кода Utils.cs
        /// </summary>
        public static bool useDelay = true;

        /// <summary>
        /// Признак использования вызова события в контексте вызывающего потока для кода Utils.cs
        /// </summary>
        public static bool useInvoke = true;

        /// <summary>
        /// Признак использования событий для кода Utils.cs
        /// </summary>
        public static bool useEvents = true;

        /// <summary>
        /// Отключает обработку событий и возвращает текущий экземпляр
        /// </summary>
        public TzQueryExecuteOptions NoEvents
        {
            // Changes this instance and returns it. On a shared instance this turns events off for
            // every holder; Default.NoEvents affects only the fresh instance.
            get { withEvents = false; return this; }
        }
    }

    /// <summary>
    /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
    /// </summary>
    public class GuidOverrideXmlReader : System.Xml.XmlTextReader
    {
        /// <summary>
        /// Переопределение базового метода
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
        }

        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(System.IO.Stream input) : base(input) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(System.IO.TextReader input) : base(input) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url) : base(url) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url, System.IO.Stream input) : base(url, input) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(System.IO.Stream input, System.Xml.XmlNameTable nt) : base(input, nt) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url, System.IO.TextReader input) : base(url, input) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(System.IO.TextReader input, System.Xml.XmlNameTable nt) : base(input, nt) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url, System.Xml.XmlNameTable nt) : base(url, nt) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url, System.IO.Stream input, System.Xml.XmlNameTable nt) : base(url, input, nt) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string url, System.IO.TextReader input, System.Xml.XmlNameTable nt) : base(url, input, nt) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(System.IO.Stream xmlFragment, System.Xml.XmlNodeType fragType, System.Xml.XmlParserContext context) : base(xmlFragment, fragType, context) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlReader(string xmlFragment, System.Xml.XmlNodeType fragType, System.Xml.XmlParserContext context) : base(xmlFragment, fragType, context) { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        protected GuidOverrideXmlReader() { }
        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        protected GuidOverrideXmlReader(System.Xml.XmlNameTable nt) : base(nt) { }
    }


    /// <summary>
    /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
    /// </summary>
    public class GuidOverrideXmlWriter : System.Xml.XmlTextWriter
    {
        private const string SYSTEM_PRIVATE_CORELIB_GUID = "System.Guid, System.Private.CoreLib";
        private const string SYSTEM_GUID = "System.Guid";
        private bool _override;

        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public GuidOverrideXmlWriter(System.IO.Stream stream) : base(stream, System.Text.Encoding.Unicode) { }

        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            // Only text written while an xs:element start tag is open, such as its attribute
            // values, is rewritten. The flag holds until the next start or end element.
            _override = prefix == "xs" && localName == "element";
            base.WriteStartElement(prefix, localName, ns);
        }

        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public override void WriteEndElement()
        {
            base.WriteEndElement();
            _override = false;
        }

        /// <summary>
        /// Вспомогательный класс для корректной обработки XML-схемы в QueryDS
        /// </summary>
        public override void WriteString(string text)
        {
            // Any text containing this assembly-qualified name is replaced as a whole. For
            // example, "System.Guid, System.Private.CoreLib" followed by more parts becomes
            // "System.Guid", so the schema does not name the runtime assembly.
            if (_override && text.Contains(SYSTEM_PRIVATE_CORELIB_GUID))
            {
                base.WriteString(SYSTEM_GUID);
            }
            else
            {
                base.WriteString(text);
            }
        }
    }
}
