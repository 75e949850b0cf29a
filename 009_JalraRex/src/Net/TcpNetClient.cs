/*
 * Serves one accepted TCP connection on the server side, reading queries from the peer and writing
 * replies back. Construction captures the remote endpoint. OnStart, on the worker thread, wraps
 * the socket in a NetworkStream and can start TLS at once if the first bytes look like a
 * handshake. It then arms a zero-byte asynchronous receive, and ReceiveDataCallback reads one
 * query, dispatches it, re-arms the receive and queues Close on failure. SendQuery lets one writer
 * at a time use the stream, and only after the first data has arrived. OnQuery handles InitSSL,
 * StopSSL and Redirect in-band, and the check and login hooks apply the SSL-only and local-address
 * rules.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using JalraRex.Action;
using JalraRex.Utils;
using IxtaVik;
using IxtaVik.Shared;
using IxtaVik.Shared.Helpers;

namespace JalraRex.Net
{
    public class TcpNetClient: TzNetClient
    {
        /// <summary>
        /// Set to null by OnDone, so the null checks in IsConnected, SendQuery,
        /// ReceiveDataSubscribe and CheckCommand treat a null value as a closed connection.
        /// </summary>
        private TcpClient tcpClient;
        /// <summary>
        /// Becomes true only after AuthenticateAsServer succeeds, and StopSSL clears it; it selects
        /// the stream in NetStream and the branch taken in CheckCommand.
        /// </summary>
        private bool isSSL = false;
        /// <summary>
        /// Auto-reset event that starts unsignaled, so SendQuery blocks until ReceiveDataCallback
        /// sets it after the first received data. Each sender takes the signal with WaitOne and
        /// gives it back in its finally block, so only one query is written at a time.
        /// </summary>
        private AutoResetEvent sendingEvent = new AutoResetEvent(false);
        // Synchronization object for breakEvent
        private readonly object breakEventSync = new object();
        /// <summary>
        /// Reset before each WaitData in ReceiveDataCallback and set by OnDone, so a wait that is
        /// still pending ends when the connection closes.
        /// </summary>
        private ManualResetEvent breakEvent = new ManualResetEvent(false);
        /// <summary>
        /// Created only on the first subscribe when the init timeout is positive; the first receive
        /// callback disposes of it, and if it fires first the connection is closed.
        /// </summary>
        private TimerEx initSocketTimer;
        private IPEndPoint remoteInfo;
        private NetworkStream _networkStream;
        /// <summary>
        /// Created only when OnStart probes for a TLS handshake; it wraps the network stream so
        /// that peeked bytes are still delivered to whoever reads next.
        /// </summary>
        private PeekableStream _peekableStream;
        private ObbenixSslStream _sslStream;
        /// <summary>
        /// Read by CheckCommand while isSSL is true, to turn certificate chain or name errors into
        /// command errors.
        /// </summary>
        SslPolicyErrors sslPolicyErrors = SslPolicyErrors.None;
        /// <summary>
        /// Create new instance of TzNetClient
        /// </summary>
        /// <param name="server">Base server class</param>
        /// <param name="tcpClient">Tcp-client for maintaining network conversation</param>
        public TcpNetClient(TzServer server, TcpClient tcpClient):base(server, false)
        {
            // Init is called after the field is assigned because OnInit reads
            // tcpClient.Client.RemoteEndPoint.
            this.tcpClient = tcpClient ?? throw new ArgumentNullException("tcpClient");
            Init();
        }

        public override bool IsConnected
        {
            // Socket.Connected reports the state as of the last socket operation, not a live probe
            // of the peer.
            get { return tcpClient != null && tcpClient.Connected; }
        }

        public override string NetInfo
        {
            get { return remoteInfo.ToString(); }
        }

        protected override string LoginInfo
        {
            get { return NetInfo; }
        }

        private Stream NetStream
        {
            // Uses the SSL stream once TLS is active. Otherwise it prefers the peekable wrapper so
            // that bytes already peeked in OnStart are not lost, and falls back to the raw network
            // stream.
            get { return isSSL ? (Stream)_sslStream : ( _peekableStream ?? (Stream)_networkStream); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Captured here so that NetInfo and the log messages still work after OnDone sets
            // tcpClient to null.
            remoteInfo = (IPEndPoint)tcpClient.Client.RemoteEndPoint;
        }

        protected override void OnDone()
        {
            base.OnDone();
            try
            {
                if (tcpClient != null)
                {
                    if (tcpClient.Client != null)
                    {
                        // Shutdown stops sending and receiving in both directions before the
                        // client and its socket are closed.
                        tcpClient.Client.Shutdown(SocketShutdown.Both);
                    }
                    tcpClient.Close();
                }
            }
            catch (Exception e1)
            {
                // The exception is logged and not rethrown, so the finally block still clears
                // tcpClient and releases any waiter.
                TzServer.LogException("", e1);
            }
            finally
            {
                // Setting breakEvent wakes a WaitData that is blocked in ReceiveDataCallback, so
                // the reading thread does not hang on a closed connection.
                tcpClient = null;
                if (breakEvent != null)
                    breakEvent.Set();
            }
        }

        protected override string GetInitLogMessage()
        {
            return $"{IDString} netLogin: {NetInfo}";
        }

        /// <summary>
        /// For Only and Sync queries, InitSSL, StopSSL and Redirect are answered here through
        /// SendQuery and the method returns null. All other commands and query types go to the base
        /// class.
        /// </summary>
        protected override TzQueryItem OnQuery(TzQuery readQuery, out TzQuery sendQuery)
        {
            TzCommandError result;
            switch (readQuery.QueryType)
            {
                case TzQueryType.Only:
                case TzQueryType.Sync:
                    switch (readQuery.Cmd)
                    {
                        // The OK reply goes out over the current, still unencrypted stream first.
                        // Only then does the handshake start on the raw network stream, so the
                        // client receives the answer before switching to TLS.
                        case TzCommand.InitSSL:
                            X509Certificate2 x509Certificate = null;
                            try
                            {
                                // Check Certificate exists
                                DataTable t;
                                if ((t = readQuery.DS.Tables["Certificate"]) != null &&
                                    t.Columns.Contains("thumbprint") && t.Rows.Count > 0)
                                {
                                    string thumb = t.Rows[0]["thumbprint"].ToString();
                                }
                                readQuery.DS.Tables.Clear();
                                // Fill send query
                                sendQuery = CreateQuery(TzCommand.OK);
                                sendQuery.Copy(readQuery, true, false);
                                sendQuery.Empty = true;
                                // A stream that already exists, for example one set up by the
                                // handshake probe in OnStart, yields IsSSLTransport and no second
                                // handshake.
                                if (_sslStream != null)
                                    // SSL channel has been created early
                                    result = TzCommandError.IsSSLTransport;
                                else
                                {
                                    // The client certificate thumbprint is cleared before a new
                                    // handshake; SSLAuthenticateAsServer sets it again from the
                                    // SSL stream.
                                    m_certThumbprint = null;
                                    result = ObbenixSslStream.CheckCertificate(Server.Settings.Current.CertThumbprint,
                                        out x509Certificate);
                                }
                                sendQuery.Result = result;
                                if (result == TzCommandError.NoError)
                                {
                                    // Once the server thumbprint is set, CheckCommand no longer
                                    // limits commands under OnlySSL, because that limit applies
                                    // only while m_serverCertThumbprint is empty.
                                    m_serverCertThumbprint = x509Certificate.Thumbprint;
                                    // The name falls back in this order: simple name, then DNS
                                    // name, then DNS name from the alternative names, then
                                    // "localhost". For example, a certificate with an empty simple
                                    // name and DNS name "srv01" reports "srv01".
                                    string name = "localhost";
                                    string nameInfo = x509Certificate.GetNameInfo(X509NameType.SimpleName, false);
                                    if (String.IsNullOrEmpty(nameInfo))
                                    {
                                        string dnsName = x509Certificate.GetNameInfo(X509NameType.DnsName, false);
                                        if (String.IsNullOrEmpty(dnsName))
                                        {
                                            string alternativeDnsName =
                                                x509Certificate.GetNameInfo(X509NameType.DnsFromAlternativeName, false);
                                            if (!String.IsNullOrEmpty(alternativeDnsName))
                                            {
                                                name = alternativeDnsName;
                                            }
                                        }
                                        else
                                        {
                                            name = dnsName;
                                        }
                                    }
                                    else
                                    {
                                        name = nameInfo;
                                    }

                                    // A one-row Certificate table carries the chosen name, and
                                    // Empty is cleared so that the reply includes this payload.
                                    t = sendQuery.DS.Tables.Add("Certificate");
                                    t.Columns.Add("name", typeof(string));
                                    t.Rows.Add(new object[] {name});
                                    sendQuery.Empty = false;
                                }

                                SendQuery(sendQuery);
                                // create SSL channel after sending
                                if (result == TzCommandError.NoError)
                                {
                                    // If the handshake fails, SSLAuthenticateAsServer has already
                                    // logged the error and closed the connection, so this case
                                    // just returns null.
                                    NetworkStream networkStream = tcpClient.GetStream();
                                    if (!SSLAuthenticateAsServer(networkStream, x509Certificate))
                                        return null;
                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception while checking, replying or handshaking is logged
                                // and closes the whole connection.
                                TzServer.LogMessage("TzNetClient.CreateSSLStream",
                                    $"SSL init failed. {IDString}", TzLoggerSeverity.Notification);
                                TzServer.LogException("TzNetClient.CreateSSLStream", e);
                                if (TzTypesSettings.LogLevel > 0)
                                    TzServer.LogMessage(null, $"{IDString} TZ_CI close - SSL exception");
                                Close();
                            }
                            finally
                            {
                                x509Certificate = null;
                            }

                            // sendQuery is an out parameter and must be assigned on every path,
                            // including the one where the catch ran before it was set.
                            sendQuery = (TzQuery)readQuery.Clone();
                            sendQuery.Result = TzCommandError.NoError;

                            return null;
                        // The reply is sent while isSSL is still true, so it travels over the SSL
                        // stream. Only afterwards is the TLS state dropped, so later traffic uses
                        // the unencrypted stream.
                        case TzCommand.StopSSL:
                            sendQuery = CreateQuery(TzCommand.OK);
                            sendQuery.Copy(readQuery, true, false);
                            sendQuery.Result = result = _sslStream != null
                                ? TzCommandError.NoError
                                : TzCommandError.IsNotSSLTransport;
                            SendQuery(sendQuery);
                            if (result == TzCommandError.NoError)
                            {
                                _sslStream = null;
                                isSSL = false;
                                m_serverCertThumbprint = null;
                            }
                            return null;
                        // The target instance comes from the "instance" column of the DATA table.
                        // A name that differs from this instance gets OnRedirectProcessing's
                        // result and tables in the reply. A missing name, or this instance's own
                        // name, gets an empty NoError reply.
                        case TzCommand.Redirect:
                            DataTable t1;
                            string redInstName = (t1 = readQuery.DS.Tables["DATA"]) != null &&
                                              t1.Columns.Contains("instance") && t1.Rows.Count > 0
                                ? t1.Rows[0]["instance"].ToString()
                                : null;
                            readQuery.DS.Tables.Clear();
                            sendQuery = CreateQuery(TzCommand.OK);
                            sendQuery.Copy(readQuery, true, false);
                            if (redInstName != null && !Server.Settings.Current.NameIs(redInstName))
                            {
                                sendQuery.Empty = false;
                                sendQuery.Result = OnRedirectProcessing(redInstName, sendQuery.DS);
                            }
                            else
                            {
                                sendQuery.Empty = true;
                                sendQuery.Result = TzCommandError.NoError;
                            }

                            SendQuery(sendQuery);
                            return null;
                    }

                    break;
            }
            // Commands and query types not handled above are processed by the base class.
            return base.OnQuery(readQuery, out sendQuery);
        }

        /// <summary>
        /// Over TLS, a recorded chain or name policy error rejects the command. Without TLS, when
        /// OnlySSL is set and no server certificate has been sent yet, a non-internal client may
        /// use only Login, Logoff and GetLoginInfo.
        /// </summary>
        protected override TzCommandError CheckCommand()
        {
            if (isSSL)
            {
                if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
                    return TzCommandError.BadCertificateChain;
                if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
                    return TzCommandError.BadCertificateName;
            }
            else
            {
                if (!IsInternal && tcpClient != null && Server.Settings.Current.OnlySSL &&
                    string.IsNullOrEmpty(m_serverCertThumbprint)
                    && commandInfo.Cmd != TzCommand.Login
                    && commandInfo.Cmd != TzCommand.Logoff
                    && commandInfo.Cmd != TzCommand.GetLoginInfo)
                {
                    // when SSL has not been activated yet server must awaits only commands Login, Logoff or GetLoginInfo
                    return TzCommandError.CommandIsNotSSL;
                }
            }

            return base.CheckCommand();
        }
        protected override TzCommandError OnSysLoginProcessing()
        {
            if (remoteInfo != null)
            {
                IPAddress remoteAddress = remoteInfo.Address;
                if (!InstanceSettings.AllowRemoteConnections
                    && !IPAddress.IsLoopback(remoteAddress) && !Server.IsLoopbackAddress)
                {
                    // test TCP/IP address
                    IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
                    bool ao = false;
                    foreach (IPAddress ip in host.AddressList)
                    {
                        if (Equals(ip, remoteAddress))
                        {
                            ao = true;
                            break;
                        }
                    }
                    if (!ao)
                        return TzCommandError.NetworkAccessDenied;
                }
            }
            return base.OnSysLoginProcessing();
        }

        /// <summary>
        /// Rejects the login with CommandIsNotSSL when the instance requires SSL and this
        /// connection is not encrypted; otherwise returns NoError.
        /// </summary>
        protected override TzCommandError OnbllLoginProcessing()
        {
            return InstanceSettings.OnlySSL && !isSSL ? TzCommandError.CommandIsNotSSL : TzCommandError.NoError;
        }

        /// <summary>
        /// Looks up the instance by name across all instances. A missing instance gives
        /// ObbenixInstanceNotExists and one with no running process gives
        /// ObbenixInstanceNotRunning. Otherwise the method adds a Redirect table with one address
        /// row to ds and returns ObbenixInstanceRedirected rather than NoError.
        /// </summary>
        protected override TzCommandError OnRedirectProcessing(string instanceName, DataSet ds)
        {
            TzServer.LogMessage(null, $"{IDString} Redirect to: {instanceName}");
            ObbenixInstance ti = null;
            foreach (ObbenixInstance item in ObbenixInstanceHelper.GetInstances())
            {
                // find instance by name
                if (item.NameIs(instanceName))
                {
                    ti = item;
                    break;
                }
            }

            if (ti == null)
            {
                TzServer.LogMessage(null, $"{IDString} Redirect: Instance not exist");
                return TzCommandError.ObbenixInstanceNotExists;
            }
            else if (ti.FindProcess() == null)
            {
                TzServer.LogMessage(null, $"{IDString} Redirect: Instance not running");
                return TzCommandError.ObbenixInstanceNotRunning;
            }

            DataTable resultTable = ds.Tables.Add("Redirect");
            resultTable.Columns.Add("address", typeof(string));
            DataRow dr = resultTable.NewRow();
            string serverAddress = TzTypesSettings.GetServerAddress(ti.ServerIP, ti.ServerPort);
            dr["address"] = serverAddress;
            resultTable.Rows.Add(dr);
            TzServer.LogMessage(null, $"{IDString} Redirect address: {serverAddress}");
            return TzCommandError.ObbenixInstanceRedirected;
        }

        #region IManagedThread impl
        // Executed in working thread
        public override void OnStart()
        {
            // When a certificate thumbprint is configured, the start of the stream is probed for a
            // TLS handshake so that a client can begin TLS right away, without sending InitSSL
            // first.
            try
            {
                _networkStream = new NetworkStream(tcpClient.Client);
                if (!String.IsNullOrEmpty(InstanceSettings.CertThumbprint))
                {   // Check Certificate
                    // Security test
                    int timeOut = _networkStream.ReadTimeout;
                    int initTimeOut = (int) TimeSpan.FromSeconds(Server.Settings.ReceiveDataInitTimeout)
                        .TotalMilliseconds;
                    _networkStream.ReadTimeout = initTimeOut; // Timeout for reading SSL initial bytes
                    // Optimistic test - on client is thrown and caught if there is an error
                    const int initDataSize = 3;
                    // Only bytes already buffered are examined. If the client has not sent more
                    // than three bytes yet, no probe is made and the connection stays unencrypted
                    // until InitSSL.
                    if (tcpClient.Available > initDataSize) // Actually minimal expected packet must be 6 bytes length
                    {
                        // The wrapper holds the three peeked bytes, so a handshake or query read
                        // that follows still receives them.
                        _peekableStream = new PeekableStream(_networkStream, initDataSize);
                        byte[] sendedData = new byte[initDataSize];
                        int res = _peekableStream.Peek(sendedData, 0, initDataSize);
                        _networkStream.ReadTimeout = timeOut; // restore timeout
                        if (res >= initDataSize // Expected result is 3
                            && sendedData[0] == 22 // Handshake
                            && sendedData[1] == 0x03 // SSL 3 Major
                            && sendedData[2] == 0x01) // SSL 3 Minor = TLS 1.0
                        {
                            TzCommandError checkResult = ObbenixSslStream.CheckCertificate(InstanceSettings.CertThumbprint,
                                out X509Certificate2 certificateServer);
                            if (checkResult != TzCommandError.NoError)
                            {
                                // A certificate that fails the check closes the connection before
                                // any receive is armed.
                                TzServer.LogMessage(null, $"CheckCertificate failed: {checkResult}");
                                Close();
                                return;
                            }
                            else
                            if (!SSLAuthenticateAsServer(_peekableStream, certificateServer))
                                return;
                        }
                    }
                }

                // The receive loop is armed for both unencrypted and TLS connections; the paths
                // that failed have already returned after closing.
                ReceiveDataSubscribe(true);
            }
            catch (Exception e1)
            {
                TzServer.LogException(null, e1);
                Close();
            }
        }
        /// <summary>
        /// Used in client connections for public communication with server<br />
        /// Ensure a data packet at time in data channel
        /// </summary>
        /// <param name="query">Query Only for Client -> Server</param>
        /// <returns></returns>
        public override bool SendQuery(TzQuery query)
        {
            // m_isAlive is set only by the first receive callback, so nothing can be sent before
            // the peer has sent data.
            if (!m_running || !m_isAlive)
                return false;
            // send records that sendingEvent was actually taken. The 100 ms waits let the loop
            // give up as soon as m_running is cleared.
            bool send = false;
            try
            {
                // Wait receive query
                while (!sendingEvent.WaitOne(100, false))
                {
                    if (!m_running)
                        return false;
                }
                send = true; // must be released
                // The connection check comes after the event is taken, and the finally block still
                // releases it on this early return.
                if (tcpClient == null || tcpClient.Client == null || !tcpClient.Client.Connected)
                    return false;
                // Send the query
                var memHandler = query.Empty
                    ? null
                    : ((Server as TzServer).OutOfMemoryHandlers.AddOrUpdate(ClientGUID,
                        x => new TzQueryOutOfMemoryHandler(),
                        (x, y) => y));
                // A non-empty query gets the server's out-of-memory handler for this ClientGUID,
                // created on first use and reused afterwards because the update lambda returns the
                // existing value.
                bool result = query.Send(NetStream, memHandler);
                if (!result)
                {
                    // A failed send logs the query state and still returns false through result.
                    if (TzTypesSettings.LogLevel > 0)
                        TzServer.LogMessage(null, $"State: {query.state}");
                    if (!m_running)
                        return false;
                }

                if (TzTypesSettings.LogLevel > 0)
                    TzServer.LogMessage(null, "Data sended");
                if (!m_running)
                    return false;
                return result;
            }
            catch (ThreadAbortException exc)
            {
                // ThreadAbortException is logged only while running or with verbose logging, and
                // is always rethrown.
                if (m_running || TzTypesSettings.LogLevel > 0)
                {
                    TzServer.LogMessage(null, $"Exception: {exc.Message}");
                    TzServer.LogException(null, exc);
                }

                throw;
            }
            catch (Exception e)
            {
                // Other exceptions become a false result, and they are logged only while running
                // so that shutdown does not fill the log.
                if (m_running)
                {
                    TzServer.LogMessage(null, $"Exception: {e.Message}");
                    TzServer.LogException(null, e);
                }

                return false;
            }
            finally
            {
                if (send)
                {
                    // Released only if taken; setting it without taking it would leave the event
                    // signaled while another sender holds it, letting two writes overlap.
                    sendingEvent.Set();
                }
            }
        }
        #endregion
        #region private methods
        /// <summary>
        /// Wraps the given stream in an SSL stream with a client-certificate validation callback,
        /// and authenticates as the server. On success it sets isSSL and the client thumbprint. On
        /// any failure it logs, notifies system clients, drops the SSL stream, closes the
        /// connection and returns false, so callers only need to return.
        /// </summary>
        private bool SSLAuthenticateAsServer(Stream stream, X509Certificate2 sslCertificate)
        {
            try
            {
                _sslStream = new ObbenixSslStream(stream, true,
                    (certificate, chain, sslPolicyErrors) =>
                    {
                        // LoginFromCertificate is cleared on each validation. When certificate
                        // login is disabled, the callback returns true without inspecting the
                        // certificate.
                        LoginFromCertificate = null;
                        if (InstanceSettings.AllowCertificateLogin)
                        {
                            // With certificate login enabled, any SSL policy error is logged with
                            // the chain statuses and rejects the handshake.
                            if (sslPolicyErrors != SslPolicyErrors.None)
                            {
                                string chainErrors = string.Join("\t",
                                    chain.ChainStatus.Select(i => i.StatusInformation));
                                string msgProblem =
                                    $"Client certificate validation failed. SSL Policy Errors: {sslPolicyErrors}. \nChain errors: \n\t{chainErrors}";
                                TzServer.LogMessage(null, msgProblem, TzLoggerSeverity.Notification);
                                return false;
                            }

                            var x509Chain = new X509Chain();
                            x509Chain.Build(sslCertificate);
                            string exception;
                            // The login is taken from the configured certificate field and regex.
                            // An extraction error is only logged, and a blank result leaves
                            // LoginFromCertificate null.
                            string login = X509Certificate2Helper.GetLogin(certificate,
                                InstanceSettings.CertificateLoginField,
                                InstanceSettings.CertificateLoginRegex, out exception);
                            if (exception != null)
                            {
                                TzServer.LogMessage(null, $"Extraction exception: {exception}");
                            }

                            if (!String.IsNullOrWhiteSpace(login))
                            {
                                TzServer.LogMessage(null, $"Login from certificate extracted: {login}");
                                LoginFromCertificate = login;
                            }
                        }

                        return true;
                    }
                );
                // Blocks until the handshake completes; whether revocation is checked comes from
                // the current settings.
                _sslStream.AuthenticateAsServer(sslCertificate, true, Server.Settings.Current.CheckCertRevocation);
                isSSL = true;
                m_certThumbprint = _sslStream.CertThumbprint;
                return true;
            }
            catch (Exception e)
            {
                TzServer.LogException(null, e);
                Server.SendToSysClients(e.Message, TzCommandError.ServerInternal);
                // The partly built SSL stream is closed and cleared so that NetStream and OnQuery
                // no longer treat the connection as encrypted.
                if (_sslStream != null)
                {
                    _sslStream.Close();
                    _sslStream = null;
                }

                Close();
                return false;
            }
        }

        /// <summary>
        /// A zero-byte BeginReceive completes when data arrives or the peer closes, without
        /// consuming any bytes. The real read then happens in the callback through NetStream, which
        /// may be the SSL stream.
        /// </summary>
        private void ReceiveDataSubscribe(bool init = false)
        {
            if (tcpClient == null) return;
            Socket socket = tcpClient.Client;
            if (init)
            {
                // With a setting of 30 seconds this gives 30000 ms; a value of zero or less
                // disables the idle-close timer.
                int initTimeOut = (int) TimeSpan.FromSeconds(Server.Settings.ReceiveDataInitTimeout).TotalMilliseconds;
                if (initTimeOut > 0)
                {
                    initSocketTimer = new TimerEx(
                        x =>
                        {
                            if (TzTypesSettings.LogLevel > 0)
                                TzServer.LogMessage(null, $"{IDString} TZ_CI close - ReceiveDataSubscribe timeout");
                            // Closes only while the client is still running, so a timer that fires
                            // during shutdown does nothing.
                            if (IsRunning)
                                Close(); // Close timeout
                        },
                        initTimeOut, -1);
                }
            }

            // The socket is passed as state so that the callback ends the receive on this same
            // socket, even if tcpClient is set to null meanwhile.
            socket.BeginReceive(new byte[0], 0, 0, SocketFlags.None, ReceiveDataCallback, socket);
        }

        private void ReceiveDataCallback(IAsyncResult ar)
        {
            Socket socket = null;
            bool connected = false;
            try
            {
                // m_running is checked before and after EndReceive so that a connection that is
                // closing stops without further work.
                if (!m_running) return;
                socket = (Socket) ar.AsyncState;
                if (socket == null)
                    throw new NullReferenceException("Socket is null");
                // On a socket that is already closed this throws, and the catch returns silently
                // when the client is no longer running.
                socket.EndReceive(ar);
                if (!m_running) return;
                // Cancel init socket timer
                if (initSocketTimer != null)
                {
                    // The first completed receive cancels the idle-close timer armed by the first
                    // subscribe.
                    initSocketTimer.Dispose();
                    initSocketTimer = null;
                }

                connected = socket.Connected;
                if (connected)
                {
                    if (TzTypesSettings.LogLevel > 0)
                        TzServer.LogMessage(null, $"{IDString} socket.Available {socket.Available}");
                    if (!m_isAlive)
                    {
                        // The first data marks the connection alive and releases sendingEvent,
                        // which is what first allows SendQuery to write.
                        m_isAlive = true; // after first receive data (i.e Login) set m_isAlive
                        sendingEvent.Set();
                    }

                    m_query = new TzQuery(m_query);
                    // Guarantee breakEvent
                    lock (breakEventSync)
                    {
                        // Reset before waiting so that an earlier signal does not end this wait at
                        // once; OnDone sets it to interrupt the wait.
                        breakEvent.Reset();
                    }

                    bool readSuccess = false;
                    // NetStream is read once, so the wait and the read use the same stream.
                    Stream stream = NetStream;
                    if (m_query.WaitData(stream, breakEvent)) // Already data in socket
                    {
                        // Same per-client out-of-memory handler lookup as in SendQuery, used only
                        // for non-empty queries.
                        TzQueryOutOfMemoryHandler outOfMemoryHandler = m_query.Empty
                            ? null
                            : ((Server as TzServer).OutOfMemoryHandlers.AddOrUpdate(ClientGUID,
                                x => new TzQueryOutOfMemoryHandler(),
                                (x, y) => y));
                        readSuccess = m_query.Read(stream, outOfMemoryHandler);
                    }

                    if (!m_running) return;
                    if (readSuccess)
                    {
                        TzQuery sendQuery = null;
                        // When Query returns an item, disposal of the clone and the reply is
                        // deferred to that item's callback; otherwise the query and the reply are
                        // disposed at once.
                        Query(m_query, out sendQuery, qi =>
                        {
                            if (qi != null)
                                qi.callback = clone =>
                                {
                                    clone.Dispose();
                                    sendQuery.Dispose();
                                };
                            else
                            {
                                m_query.Dispose();
                                sendQuery.Dispose();
                            }
                        });
                        if (TzTypesSettings.LogLevel > 0)
                            TzServer.LogMessage(null, $"{IDString} ReceiveDataSubscribe");
                        // The receive is re-armed only after a successful read, so each callback
                        // handles exactly one query.
                        ReceiveDataSubscribe(); // Renewal of subscribe for retrieve next query
                        return;
                    }
                    else
                    {
                        if (TzTypesSettings.LogLevel > 0)
                            TzServer.LogMessage(null, $"{IDString} ReadData message: {m_query?.exception?.Message}");
                        // A failed read is treated as a lost connection, which leads to Close
                        // below; read and write failures also log their exception.
                        connected = false;
                        switch (m_query.state)
                        {
                            case TzQueryStateEnum.ReadFailed:
                            case TzQueryStateEnum.WriteFailed:
                                TzServer.LogMessage("TzNetClient.ReceiveDataCallback", m_query.exception.Message);
                                TzServer.LogException("TzNetClient.ReceiveDataCallback", m_query.exception);
                                break;
                            default:
                                break;

                        }
                        m_query.Dispose();
                        if (!m_running) return;
                    }
                }
                else if (TzTypesSettings.LogLevel > 0)
                {
                    TzServer.LogMessage(null, $"{IDString} no data available");
                }
            }
            catch (Exception e1)
            {
                // Any exception counts as a disconnect. A disposed socket during shutdown returns
                // silently, and other errors are logged only while running.
                connected = false;
                if (e1 is ObjectDisposedException && !m_running)
                    return; // Closing socket before
                if (m_running)
                {
                    TzServer.LogMessage(null, $"{IDString} state: {m_query?.state} exception: {e1.Message}");
                    TzServer.LogException("TzNetClient.ReceiveDataCallback", e1);
                }
            }

            if (!m_running) return;
            if (!connected)
            {
                if (TzTypesSettings.LogLevel > 0)
                    TzServer.LogMessage(null, $"{IDString} ReceiveDataCallback fault");
                try
                {
                    // Close runs on a thread-pool thread, so this I/O callback returns without
                    // waiting for the shutdown to finish.
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        if (TzTypesSettings.LogLevel > 0)
                            TzServer.LogMessage(null, $"{IDString} TZ_CI close - ReceiveDataCallback fault");
                        Close();
                    });
                }
                catch (Exception e2)
                {
                    TzServer.LogException("TzNetClient.ReceiveDataCallback !Close!", e2);
                }
            }
        }
        #endregion
    }
}
