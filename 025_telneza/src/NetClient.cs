/*
 * Keeps one TCP connection to a server, optionally upgraded to TLS, and matches each reply to the
 * query that was sent under the same ID. Connect parses the configured address, opens a TcpClient
 * and starts a zero-byte receive loop. When the socket reports data, a thread-pool handler reads
 * one query with the streamer, re-arms the loop and completes the TaskCompletionSource stored
 * under that ID. Sends go through SendQueryCore, which allows one writer at a time through an
 * AutoResetEvent and records pending work in two concurrent dictionaries. A receive with no
 * available bytes, or a failed read, leads to OnDisconnectRequired, which fails pending tasks and
 * then either retries on a timer or disconnects and raises ConnectionLost.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using TelneZa.Mapper;
using TelneZa.Models;

namespace TelneZa.Network
{
    /// <summary>
    /// TQuery needs a parameterless constructor because the client builds its own instances:
    /// receive buffers, abort requests, the SSL init request and synthetic error replies.
    /// </summary>
    internal class NetClient<TQuery, TQueryStreamer> : IDisposable
        where TQuery : class, IQuery, new()
        where TQueryStreamer : class, IQueryStreamer<IQuery>, new()
    {


        #region      Data

        /// <summary>
        /// Only a default; OnConnecting overwrites it from ServerAddress on every connect that is
        /// not a reconnect.
        /// </summary>
        protected string _server = Types.Server;
        protected string _serverCertName = string.Empty;
        protected string _serverCertThumbprint = string.Empty;
        protected int _port = Types.ServerPort;
        /// <summary>
        /// Set only by Done; once true, the receive loop stops re-arming and new sends are refused.
        /// </summary>
        protected bool _isExit = false;
        /// <summary>
        /// True while OnDisconnectRequired drives a reconnect, so OnConnecting keeps the previously
        /// parsed server, port and instance.
        /// </summary>
        protected bool _isReconnecting = false;
        /// <summary>
        /// Set at the start of a deliberate disconnect so the receive callback, the receive handler
        /// and queued sends back off instead of treating the closed socket as a lost connection.
        /// </summary>
        protected bool _isDisconnecting = false;
        /// <summary>
        /// True after the connection was lost rather than closed on purpose; SendQueryCore fails
        /// fast while it is set, and CancelTasks faults tasks instead of cancelling them.
        /// </summary>
        protected bool _isDisconnectRequired = false;
        protected Socket _socket;
        protected NetworkStream _stream;
        protected SslStream _sslStream;
        /// <summary>
        /// Tasks that wait for a server reply, keyed by query ID. SendQueryCore adds an entry for
        /// every non-abort query that passes the send gate; the receive handler removes it when the
        /// reply arrives.
        /// </summary>
        protected ConcurrentDictionary<Guid, TaskCompletionSource<TQuery>> _dictTasks =
            new ConcurrentDictionary<Guid, TaskCompletionSource<TQuery>>();
        /// <summary>
        /// Store queries in case send process will break 
        /// and provide task cancelling scenario
        /// </summary>
        protected ConcurrentDictionary<Guid, TQuery> _dictQueries =
            new ConcurrentDictionary<Guid, TQuery>();
        /// <summary>
        /// Starts signaled so the first send passes straight through; each sender takes it and
        /// releases it in SendQueryCore's finally block, so writes to the stream never interleave.
        /// </summary>
        protected AutoResetEvent _waitSend = new AutoResetEvent(true);
        /// <summary>
        /// Gate for re-arming the receive loop; it is reset around the SSL handshake so no read
        /// competes with AuthenticateAsClient for the stream.
        /// </summary>
        protected ManualResetEvent _canReceive = new ManualResetEvent(true);
        /// <summary>
        /// The last error code reported by the server or the network; it is used for ConnectionLost
        /// arguments and for the exceptions that CancelTasks sets.
        /// </summary>
        protected TzCommandError _netResult = TzCommandError.OK;
        protected string _netMessage = string.Empty;
        /// <summary>
        /// Reset each time a receive is posted and set when the loop ends; OnDisconnect blocks on
        /// it so the socket is not torn down while a callback is still running.
        /// </summary>
        protected ManualResetEvent _receiveExit = new ManualResetEvent(true);
        protected FenvaVikConfiguration _configuration;
        protected TQueryStreamer _queryStreamer;

        #endregion     Data


        #region      Properties

        public bool IsConnected {get;protected set;} = false;
        public bool IsSSL { get; protected set; } = false;
        public FenvaVikConfiguration Configuration { get { return this._configuration; } }
        /// <summary>
        /// Before the handshake, and after OnDisconnected clears IsSSL, reads and writes use the
        /// plain NetworkStream; after AuthenticateAsClient succeeds they go through the SslStream.
        /// </summary>
        protected Stream NetStream { get { return IsSSL ? (Stream)_sslStream : _stream; } }

        #endregion     Properties


        #region      Events

        public event NetConnectEventHandler ConnectionLost;
        public event NetReconnectEventHandler Reconnected;

        #endregion     Events


        #region      Constructor/Destructor

        /// <summary>
        /// A null configuration is replaced with a default one, so _configuration is never null
        /// after construction.
        /// </summary>
        public NetClient(FenvaVikConfiguration configuration = null)
        {
            if (configuration == null)
            {
                configuration = new FenvaVikConfiguration();
            }
            this._configuration = configuration;

            Init();
        }


        #endregion     Constructor/Destructor


        #region      Virtual methods

        protected virtual void Init()
        {
            Utils.TraceOne();

            // Overrides whatever the caller configured: with this base Init, every lost connection
            // is retried.
            this._configuration.AutoReconnect = true;
            _queryStreamer = new TQueryStreamer();
        }
        /// <summary>
        /// Marks the client as exiting before disconnecting, so the receive callback and
        /// OnDisconnectRequired ignore the socket closing instead of starting a reconnect.
        /// </summary>
        protected virtual void Done()
        {
            Utils.TraceOne();

            _isExit = true;
            if (this.IsConnected)
            {
                this.Disconnect();
            }
            if (this._queryStreamer != null)
            {
                this._queryStreamer = null;
            }
        }


#pragma warning disable CA1822

        /// <summary>
        /// Splits ServerAddress into host plus port or host plus instance. The checks run in order:
        /// colon, then double backslash, then single backslash. For example, "srv:5000" gives host
        /// "srv" and port 5000, while "srv\inst" gives host "srv" and instance "inst".
        /// </summary>
        protected virtual void OnConnecting()
        {
            var connectionString = this._configuration.ServerAddress;
            Utils.TraceOne($"Connect to '{ connectionString}'");

            // On a reconnect the previous parse is reused as it stands, including a port parsed
            // from the address.
            if (!_isReconnecting)
            {
                this._port = Types.ServerPort;
                this._configuration.ServerInstance = string.Empty;

                if (connectionString.Contains(":"))
                {
                    int index = connectionString.IndexOf(':');
                    _server = connectionString.Substring(0, index);

                    int port = Types.ServerPort;
                    // For "srv:abc" the parse fails, so _port keeps Types.ServerPort while _server
                    // still becomes "srv".
                    if (int.TryParse(connectionString.Substring(index + 1), out port))
                    {
                        this._port = port;
                    }
                }
                else if (connectionString.Contains(@"\\"))
                {
                    int index = connectionString.IndexOf(@"\\");
                    this._server = connectionString.Substring(0, index);
                    // Adding 2 skips both backslashes of the separator, so the instance starts
                    // right after it.
                    this._configuration.ServerInstance = connectionString.Substring(index + 2);
                }
                else if (connectionString.Contains(@"\"))
                {
                    int index = connectionString.IndexOf(@"\");
                    this._server = connectionString.Substring(0, index);
                    string instance = connectionString.Substring(index + 1);
                    this._configuration.ServerInstance = instance;
                }
                else
                {
                    this._server = connectionString;
                }
            }
        }
        protected virtual void OnConnect()
        {
            Utils.TraceOne();
            _netResult = TzCommandError.OK;
            // The TcpClient constructor resolves the host and connects synchronously; any failure
            // throws out of Connect or Reconnect before IsConnected changes.
            var tcpClient = new TcpClient(_server, _port);
            this._socket = tcpClient.Client;
            this._stream = tcpClient.GetStream();
        }
        protected virtual void OnConnected()
        {
            Utils.TraceOne();

            this.IsConnected = true;
            this._isDisconnectRequired = false;
            this._isReconnecting = false;
            // The receive loop has to be running before InitSSL, because InitSSL's SendQuery
            // blocks until its reply is read by this loop.
            this.ReceiveSubscribe();

            if(this._configuration.UseSSL)
            {
                // An exception from InitSSL propagates out of Connect even though IsConnected has
                // already been set to true.
                this.InitSSL();
            }
        }

        protected virtual void OnDisconnecting()
        {
            Utils.TraceOne();

            this._isDisconnecting = true;
            // Waits up to Types.NetWaitEndTasks ms for outstanding replies. Because
            // _isDisconnectRequired is false here, CancelTasks then cancels the remaining tasks
            // instead of faulting them.
            int cntTasks = this.WaitTasks(Types.NetWaitEndTasks);
            if (cntTasks > 0)
            {
                this.CancelTasks();
            }
        }
        protected virtual void OnDisconnect()
        {
            Utils.TraceOne();

            // After a lost connection IsConnected is already false, so Disconnect skips the socket
            // teardown and only runs the flag resets.
            if (!this.IsConnected)
            {
                return;
            }
            if (_socket == null)
            {
                Utils.TraceOne("socket is null");
                throw new NullReferenceException("socket is null");
            }
            // Closing the socket completes the pending zero-byte BeginReceive; the callback sees
            // _isDisconnecting or an ObjectDisposedException and sets _receiveExit in its finally
            // block.
            _socket.Disconnect(false);
            _socket.Close();
            if (IsSSL && _sslStream != null)
            {
                _sslStream.Dispose();
            }

            // Wait among receive process will be exit
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            // Throws if the receive side has not signalled within Types.NetWaitEndReceive ms; in
            // that case _isDisconnecting stays true.
            if (!_receiveExit.WaitOne(Types.NetWaitEndReceive))
            {
                throw new Exception("Receive thread exit problem");
            }
            stopWatch.Stop();
            Utils.TraceOne($"Wait receive thread: {stopWatch.ElapsedMilliseconds}ms");

            // Disconnect calls OnDisconnected again after this method returns; it only resets
            // flags.
            OnDisconnected();
            this._isDisconnecting = false;
        }
        protected virtual void OnDisconnected()
        {
            Utils.TraceOne();

            this.IsConnected = false;
            this._isDisconnectRequired = false;
            this.IsSSL = false;
        }

        /// <summary>
        /// Runs on the thread pool when a receive fails or finds no data. state is null on the
        /// first call and the retry Stopwatch on timer-driven retries, so the elapsed time covers
        /// the whole reconnect window.
        /// </summary>
        protected virtual void OnDisconnectRequired(object state)
        {
            Utils.TraceOne();

            // A deliberate shutdown also closes the socket, and that must not be mistaken for a
            // lost connection.
            if (this._isExit || this._isDisconnecting) { return; }

            Stopwatch stopWatch = null;
            try
            {
                IsConnected = false;
                this._isDisconnectRequired = true;
                if ((state != null) && state.GetType() == typeof(Stopwatch))
                {
                    stopWatch = (Stopwatch)state;
                }
                // With _isDisconnectRequired set, every pending task is faulted with a
                // QueryException carrying _netResult, or DISCONNECT_REQUIRED when the result is
                // OK.
                this.CancelTasks();

                if (this._configuration.AutoReconnect)
                {
                    if (stopWatch == null)
                    {
                        stopWatch = new Stopwatch();
                        stopWatch.Start();
                    }
                    this._isReconnecting = true;
                    stopWatch.Start();
                    // If Reconnect throws, the exception is logged below and IsConnected stays
                    // false, which sends control to the retry logic that follows.
                    this.Reconnect();
                }
                else
                {
                    this.OnConnectionLost();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(ex);
            }

            if (this._isDisconnectRequired && !this.IsConnected)
            {
                if (stopWatch != null)
                {
                    Utils.TraceOne($"Ellapsed {((int)stopWatch.Elapsed.TotalMilliseconds)} ms from {Types.NetReconnectTime} ms");

                    // As an illustration, a 30000 ms window with a 5000 ms delay would give
                    // roughly six attempts before the client gives up and disconnects. The same
                    // Stopwatch is passed to each timer so the window does not restart.
                    if (stopWatch.Elapsed.TotalMilliseconds < Types.NetReconnectTime)
                    {
                        // create reconnecting timer
                        var timer = new Timer((obj) =>
                        {
                            ThreadPool.QueueUserWorkItem(OnDisconnectRequired, obj);
                        }, stopWatch, Types.NetReconnectTimeout, 0);
                        return;
                    }
                    Utils.TraceOne("Auto reconnect failed. Disconnecting...");
                }

                // Reached when the retry window is spent, or when no Stopwatch exists because
                // AutoReconnect is off; ConnectionLost was already raised in that second case.
                this.Disconnect();
            }
        }

        /// <summary>
        /// Reads exactly one query from NetStream, re-arms the receive loop, and only then
        /// dispatches it, so the next message can be read while this one is handled.
        /// </summary>
        protected virtual void OnReceiveHandler(object state)
        {
            Utils.TraceOne();

            var query = new TQuery();
            var isRead = false;

            try
            {
                // read query from stream
                Utils.TraceOne("Read query");
                _queryStreamer.Read(query, NetStream);
                isRead = true;
                Utils.TraceOne($"Query readed [CMD: {query.Cmd} Type: {query.Type} ID: {query.ID} RESULT: {query.Result}]");

                if (!this._isExit && !this._isDisconnecting)
                {
                    // Resubscribe for receive queries
                    if (query.Cmd == TzCommand.CMD_SYSTEM_SSL_INIT ||
                        query.Cmd == TzCommand.CMD_SYSTEM_SSL_DONE)
                    {
                        // A reply to SSL init or SSL done changes the stream in use. The re-arm is
                        // queued so it blocks on _canReceive until InitSSL has finished the
                        // handshake, for up to 5000 ms.
                        _canReceive.Reset();

                        ThreadPool.QueueUserWorkItem((_) =>
                        {
                            this.ReceiveSubscribe();
                        });
                    }
                    else
                    {
                        this.ReceiveSubscribe();
                    }
                }

                if (query.Type == IxtaVik.QueryType.System)
                {
                    this.OnSysQuery(query);
                }
                else if (query.Type == IxtaVik.QueryType.Database)
                {
                    this.OnQuery(query);
                }

                TaskCompletionSource<TQuery> tcs = null;
                // Removing the entry before completing it means each reply completes its task at
                // most once. A reply with no waiting task, for example after CancelQuery withdrew
                // it, goes to OnCancelQuery.
                if (_dictTasks.TryRemove(query.ID, out tcs))
                {
                    tcs.SetResult(query);
                }
                else
                {
                    this.OnCancelQuery(query);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(ex);
                // Only a failed read means the stream is broken. Errors thrown while dispatching a
                // query that was already read are logged and the loop keeps running.
                if (!isRead)
                {
                    _receiveExit.Set();
                    ThreadPool.QueueUserWorkItem(this.OnDisconnectRequired);
                }
            }
        }

        protected virtual void OnQuery(TQuery query)
        {
            Utils.TraceOne($"query: {query.Cmd.ToString()}");
        }
        protected virtual void OnSysQuery(TQuery query)
        {
            Utils.TraceOne($"query: {query.Cmd.ToString()}");

            if (query.Cmd == TzCommand.CMD_SYSTEM_MESSAGE)
            {
                // Only CMD_SYSTEM_MESSAGE updates the stored error code; later disconnect
                // exceptions and ConnectionLost arguments report it.
                _netResult = query.Result;
            }
        }
        protected virtual void OnCancelQuery(TQuery query)
        {
            Utils.TraceOne($"query: {query.Cmd.ToString()}");
        }


#pragma warning restore CA1822


        /// <summary>
        /// Rejects the certificate on any policy error. Otherwise it exports the certificate to a
        /// randomly named .cer file in the temp directory and adds it to the CurrentUser My store,
        /// where the thumbprint lookup in ValidateServerCertificate will find it on later
        /// connections.
        /// </summary>
        protected virtual bool OnValidateServerCertificate(string name,
            X509Certificate2 serverCertificate,
            X509Chain chain, SslPolicyErrors sslPolicyErrors, bool checkCertRevocation)
        {
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                return false;
            }
            var tmpFolder = Utils.GetTempDirectory();
            var tmpCertFileName = Guid.NewGuid();
            using (FileStream fs = new FileStream(Path.Combine(tmpFolder, tmpCertFileName.ToString() + ".cer"), FileMode.Create, FileAccess.Write))
            {
                byte[] cert2 = serverCertificate.Export(X509ContentType.Cert);
                fs.Write(cert2, 0, cert2.Length);
            }

            // Add certificate to store
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(serverCertificate);
            store.Close();

            return true;
        }

        protected virtual void OnConnectionLost()
        {
            if (this.ConnectionLost != null)
            {
                ConnectionLost(this, new NetConnectEventArgs(_netMessage, _netResult));
            }
        }
        protected virtual void OnReconnected()
        {
            if (this.Reconnected != null)
            {
                Reconnected(this, new NetReconnectEventArgs());
            }
        }

        #endregion     Virtual methods 


        #region      Public methods

        /// <summary>
        /// Synchronized locks on this instance, so Connect, Reconnect and Disconnect never overlap.
        /// An existing connection is closed before a new one is opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Connect()
        {
            Utils.TraceOne();

            if (this.IsConnected)
            {
                this.Disconnect();
            }
            this._isDisconnecting = false;

            this.OnConnecting();
            this.OnConnect();
            this.OnConnected();
        }

        /// <summary>
        /// Unlike Connect, it does not disconnect first; it relies on OnDisconnectRequired having
        /// set _isReconnecting so the address is not parsed again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Reconnect()
        {
            Utils.TraceOne();

            this._isDisconnecting = false;
            this.IsSSL = false;

            this.OnConnecting();
            this.OnConnect();
            this.OnConnected();
            this.OnReconnected();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void Disconnect()
        {
            Utils.TraceOne();

            this.OnDisconnecting();
            this.OnDisconnect();
            this.OnDisconnected();
        }

        public Task ConnectAsync()
        {
            Utils.TraceOne();

            return Task.Run(() =>
            {
                this.Connect();
            });
        }
        public Task DisconnectAsync()
        {
            Utils.TraceOne();

            return Task.Run(() =>
            {
                this.Disconnect();
            });
        }

        public Task<TQuery> SendQueryAsync(TQuery query)
        {
            Utils.TraceOne();

            // The query becomes the task's AsyncState; WaitTasks, CancelTasks and CancelQuery read
            // Cmd and ID back from it.
            var tcs = new TaskCompletionSource<TQuery>(query);
            Task.Run(() =>
            {
                this.SendQueryCore(query, tcs);
            });
            // Completes when the matching reply arrives. If sending fails, it completes at once
            // with a synthetic ERROR_MESSAGE reply rather than faulting, so callers must check
            // Result.
            return tcs.Task;
        }
        public TQuery SendQuery(TQuery query)
        {
            Utils.TraceOne();

            var tcs = new TaskCompletionSource<TQuery>(query);
            this.SendQueryCore(query, tcs);
            // Blocks without a timeout until the reply arrives. A task that was cancelled or
            // faulted by CancelTasks makes Result throw an AggregateException.
            return tcs.Task.Result;
        }

        /// <summary>
        /// Returns 0 when every pending task finishes within waitTimeout ms. Otherwise it returns
        /// how many entries are still in _dictTasks; with a timeout of 0 it only checks and does
        /// not wait.
        /// </summary>
        public int WaitTasks(int waitTimeout = 0)
        {
            Utils.TraceOne();

            if (_dictTasks.Values.Count == 0) { return 0; }

            var tasks = _dictTasks.Values.ToList()
                .Select(t => t.Task).ToArray();
            if (tasks.Length == 0) { return 0; }
            Utils.TraceOne($"Wait tasks: {tasks.Length.ToString()} count");

            _dictTasks.Values.ToList()
                .Select(t => t.Task)
                .ToList()
                .ForEach(t =>
                {
                    var q = (TQuery)t.AsyncState;
                    Utils.TraceOne($"Wait {q.Cmd.ToString()} {q.ID.ToString()}...");
                });

            var waitComplete = Task.WaitAll(tasks, TimeSpan.FromMilliseconds(waitTimeout));
            if (waitComplete) { return 0; }

            return _dictTasks.Values.Count;
        }

        /// <summary>
        /// Entries are not removed from _dictTasks here. TrySet leaves tasks that have already
        /// completed untouched, and the returned count includes them.
        /// </summary>
        public int CancelTasks()
        {
            Utils.TraceOne();

            if (this._dictTasks.Count == 0) { return 0; }

            var notCompleteTask = this._dictTasks.Values.ToList();
            Utils.TraceOne($"Not completed tasks: {notCompleteTask.Count.ToString()} count");

            notCompleteTask.Select(t => t.Task)
                .ToList().ForEach(t =>
                {
                    var q = (TQuery)t.AsyncState;
                    Utils.TraceOne($"Not completed {q.Cmd.ToString()} {q.ID.ToString()}...");
                });

            if (this._isDisconnectRequired)
            {
                notCompleteTask.ForEach((t) =>
                    {
                        t.TrySetException(new QueryException(
                            _netResult != TzCommandError.OK ?
                            _netResult :
                            TzCommandError.DISCONNECT_REQUIRED));
                    });
            }
            else
            {
                notCompleteTask.ForEach((t) =>
                {
                    t.TrySetCanceled();
                });
            }

            return notCompleteTask.Count;
        }

        /// <summary>
        /// Returns true if the query was withdrawn before it was sent, or if the server answered
        /// the original query with ABORT.
        /// </summary>
        public async Task<bool> CancelQuery(Guid cmdID)
        {
            Utils.TraceOne($"Cancel task {cmdID.ToString()}...");

            TaskCompletionSource<TQuery> tcs = null;

            // Remove to prevent query sending
            TQuery notSendedQuery;
            // The query has not passed SendQueryCore's send gate yet. Removing it makes that
            // method's TryRemove fail, so the original task completes with an ERROR_MESSAGE reply
            // and nothing is written.
            if (_dictQueries.TryRemove(cmdID, out notSendedQuery))
            {
                Utils.TraceOne($"Task {cmdID} sending cancelled");
                return true;
            }
            if (!_dictTasks.TryGetValue(cmdID, out tcs))
            {
                Utils.TraceOne($"Task {cmdID} allready cancelled or completed");
                return false;
            }

            var abortQuery = new TQuery();
            abortQuery.ID = cmdID;
            abortQuery.Type = IxtaVik.QueryType.Abort;
            abortQuery.Cmd = ((TQuery)tcs.Task.AsyncState).Cmd;
            Utils.TraceOne($"Send aborting for task {cmdID.ToString()}");
            // The abort reuses the original ID. SendQueryCore does not register a task for it, so
            // abortTask completes only if its send fails, while the server's reply completes the
            // original tcs.
            var abortTask = SendQueryAsync(abortQuery);
            var completedTask = await Task.WhenAny(abortTask, tcs.Task).ConfigureAwait(continueOnCapturedContext: false);
            // A cancelled or faulted original task lands here; an abort send failure instead
            // finishes with an ERROR_MESSAGE result, so the comparison below yields false.
            if (completedTask.Status != TaskStatus.RanToCompletion)
            {
                Utils.TraceOne($"Task {cmdID} allready cancelled or completed");
                return false;
            }
            var queryRslt = completedTask.Result;
            var rslt = queryRslt.Result == TzCommandError.ABORT;
            Utils.TraceOne($"Task {cmdID} cancelled: {rslt}");

            return rslt;
        }


        #endregion     Public methods


        #region      Internal methods

        public void Dispose()
        {
            Utils.TraceOne();

            Done();
        }

        #endregion     Internal methods


        #region      Private methods

        /// <summary>
        /// Negotiates TLS over the plain connection. An SSL_INIT query, carrying the client
        /// thumbprint in a "Certificate" table when one is configured, is answered first; then
        /// _stream is wrapped in an SslStream and authenticated against the server name taken from
        /// the reply.
        /// </summary>
        private void InitSSL()
        {
            Utils.TraceOne();

            if (this.IsSSL || !this._configuration.UseSSL) return;
            Utils.TraceOne("Init SSL");

            var cmdSSLInit = new TQuery();
            cmdSSLInit.Cmd = TzCommand.CMD_SYSTEM_SSL_INIT;
            cmdSSLInit.Empty = string.IsNullOrEmpty(_configuration.CertThumbprint);
            if (!cmdSSLInit.Empty)
            {
                var tableCert = cmdSSLInit.DS.Tables.Add("Certificate");
                tableCert.Columns.Add("thumbprint", typeof(string));
                tableCert.Rows.Add(new object[] { _configuration.CertThumbprint });
            }

            try
            {
                Utils.TraceOne("Send SSL Query...");
                var res = SendQuery(cmdSSLInit);
                Utils.TraceOne("Send SSL Query - " + res.Result.ToString());
                if (res.Result != TzCommandError.OK)
                {
                    throw new QueryException(res.Result);
                }

                var tableCert = res.DS.Tables["Certificate"];
                // The name comes from the first row only when the table exists, has rows and has a
                // "name" column; otherwise it is null and the previous _serverCertName is kept.
                string certName = tableCert == null ? null :
                    tableCert.Rows.Count > 0 ?
                        tableCert.Columns.Contains("name") ? tableCert.Rows[0]["name"].ToString() : null
                        : null;
                if (!string.IsNullOrEmpty(certName))
                {
                    this._serverCertName = certName;
                }

                // leaveInnerStreamOpen is false, so disposing _sslStream in OnDisconnect also
                // closes the underlying NetworkStream.
                this._sslStream =
                    new SslStream(this._stream, false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);

                var clientUserCertificates = Utils.FindCertificate(this._configuration.CertThumbprint,
                    StoreName.My, StoreLocation.CurrentUser);

                this._sslStream.AuthenticateAsClient(this._serverCertName,
                    clientUserCertificates, this._configuration.CheckCertRevocation);
                this.IsSSL = true;
            }
            finally
            {
                // Runs even when the handshake fails, so the queued receive re-arm is not left
                // blocked on the gate.
                this._canReceive.Set();
            }
        }

        /// <summary>
        /// Records the server thumbprint first. With UseCertificateValidation on, a certificate
        /// already in the CurrentUser My store (found by thumbprint, valid certificates only) is
        /// accepted at once, and any other certificate goes to the virtual
        /// OnValidateServerCertificate. With it off, acceptance depends only on the policy errors.
        /// </summary>
        private bool ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            var cert = certificate as X509Certificate2;
            this._serverCertThumbprint = cert == null ? null : cert.Thumbprint;

            if (this._configuration.UseCertificateValidation)
            {
                if (cert == null)
                {
                    return false;
                }

                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                var certThumbprint = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, true);
                store.Close();

                if (certThumbprint.Count > 0)
                {
                    return true;
                }

                return OnValidateServerCertificate(this._serverCertName, cert, chain,
                    sslPolicyErrors, this._configuration.CheckCertRevocation);
            }
            else
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            }
        }

        private X509Certificate LocalCertificateSelection(object sender, string targetHost,
            X509CertificateCollection localCertificates, X509Certificate remoteCertificate,
            string[] acceptableIssuers
            )
        {
            if (localCertificates.Count > 0)
            {
                return localCertificates[0];
            }
            return null;
        }

        /// <summary>
        /// Posts a zero-byte BeginReceive, which completes when data arrives or the peer closes,
        /// without consuming any bytes; the streamer does the actual read. The wait on _canReceive
        /// gives up after 5000 ms, and the receive is posted regardless.
        /// </summary>
        private void ReceiveSubscribe(object state = null)
        {
            Utils.TraceOne();

            try
            {
                if (this._socket == null || !this._socket.Connected || this._isExit) return;

                this._canReceive.WaitOne(5000);
                this._socket.BeginReceive(new byte[0], 0, 0, SocketFlags.None, new AsyncCallback(ReceiveDataCallback), (object)this._socket);
                this._receiveExit.Reset();
            }
            catch (Exception ex)
            {
                Utils.LogException(ex);
            }
        }
        /// <summary>
        /// Decides between reading and disconnecting. More than zero available bytes means a
        /// message is waiting. Zero after EndReceive, for example when the peer closes gracefully,
        /// or any exception, starts OnDisconnectRequired.
        /// </summary>
        private void ReceiveDataCallback(IAsyncResult ar)
        {
            Utils.TraceOne();

            Socket handler = null;
            var isReceived = false;

            try
            {
                // Returning inside the try block still runs the finally block, which sets
                // _receiveExit so OnDisconnect can proceed. Nothing further is queued.
                if (this._isExit || this._isDisconnecting) { return; }

                handler = (Socket)ar.AsyncState;
                if (handler == null)
                {
                    Utils.TraceOne("Socket is null");
                    throw new NullReferenceException("Socket is null");
                }
                handler.EndReceive(ar);
                if (this._isExit || this._isDisconnecting) { return; }

                Utils.TraceOne("Available: " + handler.Available.ToString());
                isReceived = (handler.Available > 0);
            }
            catch (Exception ex)
            {
                this._netMessage = ex.Message;
                // An ObjectDisposedException during a deliberate shutdown comes from the socket
                // having been closed and is expected, so it is not logged.
                if ((ex is ObjectDisposedException) && (this._isExit || this._isDisconnecting))
                {
                    return;
                }

                Utils.LogException(ex);
            }
            finally
            {
                if (!isReceived)
                {
                    _receiveExit.Set();
                }
            }

            if (isReceived)
            {
                Utils.TraceOne("Start OnReceiveHandler");
                ThreadPool.QueueUserWorkItem(this.OnReceiveHandler);
            }
            else
            {
                Utils.TraceOne("Start OnDisconnectRequired");
                ThreadPool.QueueUserWorkItem(this.OnDisconnectRequired);
            }
        }

        /// <summary>
        /// The order of steps matters. The query is parked in _dictQueries before waiting on the
        /// send gate, so CancelQuery can still withdraw it. After the gate, its task is registered,
        /// and a failed TryRemove from _dictQueries shows that it was withdrawn. Every failure ends
        /// in a synthetic reply, never a faulted task.
        /// </summary>
        private void SendQueryCore(TQuery query, TaskCompletionSource<TQuery> tcs)
        {
            Utils.TraceOne();
            var isSendLocked = false;

            try
            {
                if (this._isDisconnectRequired)
                {
                    throw new QueryException(_netMessage);
                }
                if (!this.IsConnected)
                {
                    throw new QueryException("Manager not connected");
                }
                if (this._isExit)
                {
                    throw new QueryException("Manager is closed");
                }
                // A query without an ID gets a fresh one; the reply and any cancellation are
                // matched by this value.
                if (query.ID == Guid.Empty)
                {
                    query.ID = Guid.NewGuid();
                }

                if (!_dictQueries.TryAdd(query.ID, query))
                {
                    throw new QueryException("Add to send queries failed");
                }

                // wait for end previous send process
                if (!this._waitSend.WaitOne(TimeSpan.FromMilliseconds(Types.NetWaitSendTimeout)))
                {
                    throw new QueryException("Send wait timeout");
                }
                isSendLocked = true;
                // call cancel
                if (this._isDisconnecting)
                {
                    throw new TaskCanceledException(tcs.Task);
                }

                if (query.Type == IxtaVik.QueryType.Abort)
                {
                    // Check possible to abort
                    TaskCompletionSource<TQuery> abortedTcs;
                    // An abort is only sent while the original query is still awaiting its reply;
                    // otherwise nothing is written.
                    if (!_dictTasks.TryGetValue(query.ID, out abortedTcs))
                    {
                        throw new TaskCanceledException(tcs.Task);
                    }
                }
                else
                {
                    // track sending process
                    if (!this._dictTasks.TryAdd(query.ID, tcs))
                    {
                        throw new TaskCanceledException(tcs.Task);
                    }
                }

                TQuery notSendedQuery;
                if (!this._dictQueries.TryRemove(query.ID, out notSendedQuery))
                {
                    throw new TaskCanceledException(tcs.Task);
                }

                // send to server
                Utils.TraceOne($"Send query [CMD: {query.Cmd} Type: {query.Type} ID: {query.ID}]");
                _queryStreamer.Write(query, NetStream);
                Utils.TraceOne("Query sended: " + query.ID.ToString());
            }
            catch (Exception ex)
            {
                // Removing the exact key-value pair deletes only this call's own task. When an
                // abort fails, the original query's task under the same ID stays registered.
                Utils.LogException(ex);
                ((ICollection<KeyValuePair<Guid, TaskCompletionSource<TQuery>>>)this._dictTasks)
                    .Remove(new KeyValuePair<Guid, TaskCompletionSource<TQuery>>(query.ID, tcs));

                var resultQuery = new TQuery();
                resultQuery.Cmd = query.Cmd;
                resultQuery.ID = query.ID;
                // The error text is added as a mapped ErrorMessage table, so callers read it from
                // DS just like a server-side error.
                resultQuery.Result = TzCommandError.ERROR_MESSAGE;

                resultQuery.DS.Tables.Add(
                    DataTableMapper.MapEntity(new ErrorMessage() { message = ex.Message })
                );
                tcs.SetResult(resultQuery);
            }
            finally
            {
                if (isSendLocked)
                {
                    this._waitSend.Set();
                }
            }
        }

        #endregion     Private methods
    }
}
