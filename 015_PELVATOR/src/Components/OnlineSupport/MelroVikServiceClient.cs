/*
 * Runs online-support requests on a single background worker thread: creating users, creating and
 * opening sessions, fetching the feedback URL and posting feedback. Each public operation builds a
 * SupportQuery holding a command, an argument array and a completion handler. Execute appends the
 * query to a locked list and wakes the worker. The worker takes queries in order, calls the
 * matching service client, writes the result code and outputs back into the query, and hands
 * Finish either to the parent form's UI thread or to a new background thread. Completion handlers
 * go through CheckResult, which maps result codes to message boxes or a retry through the login
 * dialog, and they chain the next step, for example empty user, then unregistered session, then
 * open session; state changes raise StateChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using IxtaVik;

namespace MelroVik
{
    /// <summary>
    /// Owns the worker thread, the pending query list, the current user and session identifiers and
    /// the connection state; Dispose stops the worker.
    /// </summary>
    public class MelroVikServiceClient : IDisposable
    {
        #region Fields
        /// <summary>
        /// Worker thread created and started in Init; Done sets it to null once the worker has
        /// ended.
        /// </summary>
        private Thread thread = null;
        private AutoResetEvent waitMainEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set by Execute after adding a query and by Done when stopping. The idle worker waits on
        /// it in 100 ms slices, and because it is auto-reset one Set wakes one wait.
        /// </summary>
        private AutoResetEvent waitEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set by the worker as soon as it starts so Init can return; Done also sets it so nothing
        /// stays blocked on it during shutdown.
        /// </summary>
        private ManualResetEvent syncEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set while the worker handles a query and reset in the finally block after each query,
        /// whether it succeeded or failed.
        /// </summary>
        private ManualResetEvent workEvent = new ManualResetEvent(false);
        /// <summary>
        /// Pending queries in arrival order, guarded by syncObj; the worker always removes index 0,
        /// so queries run first in, first out.
        /// </summary>
        private List<SupportQuery> listQueries = new List<SupportQuery>();
        private Object syncObj = new object();
        /// <summary>
        /// Guards the parent field and the dispatch of each query's Finish, so a completion is
        /// never routed to a parent that is changing at that moment.
        /// </summary>
        private Object syncParent = new object();
        private Object syncQueries = new object();
        private Queue<SupportQuery> queueQueries = new Queue<SupportQuery>();
        private SupportState m_State;
        /// <summary>
        /// Loop flag for the worker: true from Init until Done clears it.
        /// </summary>
        private bool isProcessing;
        private Guid userID = Guid.Empty;
        private Guid sessionID = Guid.Empty;

        /// <summary>
        /// Counts session-creation attempts since the last success. CheckResult offers a new login
        /// only while this is below 2, which stops endless retry prompts; a successful creation
        /// resets it to 0.
        /// </summary>
        private int createSessionCount;

        /// <summary>
        /// Owner form set explicitly by Register and Login while their dialogs are open; when it is
        /// null the Parent getter falls back to the visible main form.
        /// </summary>
        private Form parent = null;

        /// <summary>
        /// Install and license codes sent with every create-session and open-session request.
        /// </summary>
        public readonly string installCode;
        public readonly string licenseCode;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Stores the identity values, then starts the worker through Init; the constructor does
        /// not return until the worker has signalled that it started or one minute has passed.
        /// </summary>
        public MelroVikServiceClient(string _userName, Guid _userID, Guid _sessionID, string _installCode, string _licenseCode)
        {
            this.UserName = _userName;
            this.UserID = _userID;
            this.SessionID = _sessionID;
            this.installCode = _installCode;
            this.licenseCode = _licenseCode;

            Init();
        }
        #endregion Constructor

        #region Init/Done
        private void Init()
        {
            // No handler can be attached during construction yet, so this only sets the field,
            // even if it raises the change notification.
            State = SupportState.OFFLINE;
            // Must be true before the thread starts, or the worker loop would exit at once.
            isProcessing = true;
            thread = new Thread(ThreadMethod);
            // The worker is a single-threaded apartment and a background thread, so it does not
            // keep the process alive on exit.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Name = "MelroVikServiceThread";
            thread.Start();

            // Blocks until ThreadMethod sets syncEvent, for at most one minute; the return value
            // is ignored, so construction continues even after a timeout.
            syncEvent.WaitOne(TimeSpan.FromMinutes(1.0), false);
        }

        /// <summary>
        /// Stops the worker, and calling it a second time does nothing because isProcessing is
        /// already false. Clearing the flag and setting waitEvent wakes an idle worker so it sees
        /// the flag and returns. The worker then gets one second to finish before it is aborted.
        /// </summary>
        private void Done()
        {
            if (!isProcessing)
            {
                return;
            }
            isProcessing = false;
            syncEvent.Set();
            waitEvent.Set();

            // Joining the current thread would never return, so the join and abort are skipped
            // when Done runs on the worker itself.
            if ((thread != null) && (thread != Thread.CurrentThread))
            {
                if (thread.IsAlive)
                {
                    thread.Join(1000);
                }
                if (thread.IsAlive)
                {
                    // Abort raises ThreadAbortException in the worker; its outer catch calls
                    // ResetAbort so the thread ends quietly, and Join waits for that to happen.
                    thread.Abort();
                    thread.Join();
                }
                thread = null;
            }
        }
        #endregion Init/Done

        #region Threads
        /// <summary>
        /// Worker loop: waits for queries, runs one service call at a time, and dispatches each
        /// completion away from this thread so the next query can start while the handler runs.
        /// </summary>
        private void ThreadMethod()
        {
            int count;
            SupportQuery q = null;
            Object sendObj = null;

            try
            {
                // Releases the constructor, which is waiting in Init.
                syncEvent.Set();

                while (isProcessing)
                {
                    // Reads the count under the lock; the worker only waits on the event when the
                    // list is empty.
                    lock (syncObj)
                    {
                        count = listQueries.Count;
                    }

                    if (count == 0)
                    {
                        // The 100 ms timeout makes the loop check isProcessing again even when no
                        // signal arrives.
                        if (!waitEvent.WaitOne(100, false))
                        {
                            continue;
                        }

                        // A wake caused by Done, not by a new query, shows up here as isProcessing
                        // being false.
                        if (!isProcessing)
                        {
                            return;
                        }
                    }

                    q = null;
                    // Checks again under the lock. A signal from an Execute whose query was
                    // already taken on an earlier pass leaves waitEvent set, so a wake can find
                    // the list empty; in that case the loop starts over.
                    lock (syncObj)
                    {
                        if (listQueries.Count > 0)
                        {
                            q = listQueries[0];
                            listQueries.RemoveAt(0);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    try
                    {
                        try
                        {
                            if (workEvent != null)
                            {
                                workEvent.Set();
                            }

                            // Each case creates a fresh service client and closes it in finally.
                            // Authentication calls store the service's code in q.result. Where the
                            // service returns an identifier or URL, q.data is replaced by a
                            // one-element array, so handlers read the output as data[0].
                            switch (q.cmd)
                            {
                                case SupportCmd.CreateEmptyUser:
                                    {
                                        PelvaTor.AuthenticationService.AuthenticationServiceClient client;
                                        client = new PelvaTor.AuthenticationService.AuthenticationServiceClient();
                                        try
                                        {
                                            Guid userID;
                                            // Takes no input; the output is replaced with { userID
                                            // }.
                                            q.result = client.CreateEmptyUser(out userID);

                                            q.data = new object[] { userID };
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.CreateUser:
                                    {
                                        PelvaTor.AuthenticationService.AuthenticationServiceClient client;
                                        client = new PelvaTor.AuthenticationService.AuthenticationServiceClient();
                                        try
                                        {
                                            // Input layout { userID, userName, password, email,
                                            // fullName }, as built by CreateUser; data is left
                                            // unchanged.
                                            q.result = client.CreateUser((Guid)q.data[0], (String)q.data[1], (String)q.data[2], (String)q.data[3], (String)q.data[4]);
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.CreateUnregisteredSession:
                                    {
                                        PelvaTor.AuthenticationService.AuthenticationServiceClient client;
                                        client = new PelvaTor.AuthenticationService.AuthenticationServiceClient();
                                        try
                                        {
                                            Guid sessionID;
                                            // Input { userID, installCode, licenseCode }; the
                                            // output is replaced with { sessionID }.
                                            q.result = client.CreateUnregisterdSession(out sessionID, (Guid)q.data[0], (String)q.data[1], (String)q.data[2]);
                                            q.data = new object[] { sessionID };
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.CreateSession:
                                    {
                                        PelvaTor.AuthenticationService.AuthenticationServiceClient client;
                                        client = new PelvaTor.AuthenticationService.AuthenticationServiceClient();
                                        try
                                        {
                                            Guid sessionID;
                                            // Input { userName, password, installCode, licenseCode
                                            // }; the output is replaced with { sessionID }.
                                            q.result = client.CreateSession(out sessionID, (String)q.data[0], (String)q.data[1], (String)q.data[2], (String)q.data[3]);
                                            q.data = new object[] { sessionID };
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.OpenSession:
                                    {
                                        PelvaTor.AuthenticationService.AuthenticationServiceClient client;
                                        client = new PelvaTor.AuthenticationService.AuthenticationServiceClient();
                                        try
                                        {
                                            // Input { sessionID, installCode, licenseCode }; only
                                            // q.result is set, and data stays as the input.
                                            q.result = client.OpenSession((Guid)q.data[0], (String)q.data[1], (String)q.data[2]);
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.GetFeedBackURL:
                                    {
                                        PelvaTor.FeedBackService.FeedBackServiceClient client = new PelvaTor.FeedBackService.FeedBackServiceClient();
                                        try
                                        {
                                            // q.result is not set here, so it keeps its default of
                                            // 0.
                                            String feedBackURL = client.GetFeedBackURL((Guid)q.data[0]);
                                            if (!feedBackURL.StartsWith("http://"))
                                            {
                                                feedBackURL = "http://" + feedBackURL;
                                            }
                                            q.data = new object[] { feedBackURL };
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                                case SupportCmd.PostFeedBack:
                                    {
                                        PelvaTor.FeedBackService.FeedBackServiceClient client = new PelvaTor.FeedBackService.FeedBackServiceClient();
                                        try
                                        {
                                            // Input { sessionID, caption, text, description,
                                            // additionalData }; nothing is written back, and
                                            // PostFeedBack queries carry no handler.
                                            client.PostFeedBack((Guid)q.data[0],
                                                (String)q.data[1],
                                                (String)q.data[2],
                                                (String)q.data[3],
                                                (String)q.data[4]);
                                        }
                                        finally
                                        {
                                            client.Close();
                                        }
                                    }
                                    break;
                            }
                            // If the parent form needs marshalling, BeginInvoke queues Finish on
                            // that form's UI thread without waiting. Otherwise a new background
                            // thread runs it. In both cases the worker never runs handlers itself.
                            lock (sendObj = syncParent)
                            {
                                Form p = Parent;
                                if ((p != null) && (p.InvokeRequired))
                                {
                                    // The cast is needed because BeginInvoke takes a Delegate, and
                                    // a method group must be given a concrete delegate type.
                                    p.BeginInvoke((NullEventHandler)q.Finish);
                                }
                                else
                                {
                                    new Thread(delegate(Object obj)
                                    {
                                        (obj as SupportQuery).Finish();
                                    }) { IsBackground = true, Name = "MelroVikResponseThread" }.Start(q);
                                }
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // Rethrown so an abort reaches the outer handler instead of being
                            // shown as an error message.
                            throw;
                        }
                        catch (Exception exception)
                        {
                            // Any failure in the service call shows a message box from this worker
                            // thread, owned by Parent, records the message and marks the state
                            // UNKNOWN; the StateChanged handlers therefore run on the worker
                            // thread.
                            MessageBox.Show(Parent, exception.Message, "MelroVik Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            LastException = exception.Message;
                            State = SupportState.UNKNOWN;

                            // Code 100 makes CheckResult show its generic error. The placeholder
                            // data keeps handlers that cast data[0] working: an empty string for
                            // the feedback URL, Guid.Empty for the others.
                            q.result = 100;
                            q.data = new object[] { (q.cmd == SupportCmd.GetFeedBackURL) ? (object)String.Empty : Guid.Empty };
                            lock (syncParent)
                            {
                                Form p = Parent;
                                if ((p != null) && (p.InvokeRequired))
                                {
                                    p.BeginInvoke((NullEventHandler)q.Finish);
                                }
                                else
                                {
                                    new Thread(delegate(Object obj)
                                    {
                                        (obj as SupportQuery).Finish();
                                    }) { IsBackground = true, Name = "MelroVikResponseThread" }.Start(q);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Reset after every query, whether it succeeded or failed, because this
                        // finally block wraps both paths.
                        if (workEvent != null)
                        {
                            workEvent.Reset();
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the automatic re-raise, so the worker ends quietly when the
                // method returns.
                Thread.ResetAbort();
            }
        }
        #endregion Threads

        #region Events

        private NullEventHandler sessionCreated;
        /// <summary>
        /// Lock-free accessors: each pass reads the current delegate, combines it with or removes
        /// the new handler, and swaps the result in with CompareExchange only if the field is
        /// unchanged. If another thread changed it in between, the loop retries using the newer
        /// value.
        /// </summary>
        public event NullEventHandler SessionCreated
        {
            add
            {
                NullEventHandler sessionCreated2 = this.sessionCreated;
                NullEventHandler sessionCreated3;
                do
                {
                    sessionCreated3 = sessionCreated2;
                    NullEventHandler value2 = (NullEventHandler)Delegate.Combine(sessionCreated3, value);
                    sessionCreated2 = Interlocked.CompareExchange<NullEventHandler>(ref this.sessionCreated, value2, sessionCreated3);
                }
                while (sessionCreated2 != sessionCreated3);
            }
            remove
            {
                NullEventHandler sessionCreated2 = this.sessionCreated;
                NullEventHandler sessionCreated3;
                do
                {
                    sessionCreated3 = sessionCreated2;
                    NullEventHandler value2 = (NullEventHandler)Delegate.Remove(sessionCreated3, value);
                    sessionCreated2 = Interlocked.CompareExchange<NullEventHandler>(ref this.sessionCreated, value2, sessionCreated3);
                }
                while (sessionCreated2 != sessionCreated3);
            }
        }


        private SupportEventHandler stateChanged;
        /// <summary>
        /// Same compare-and-swap accessor pattern as SessionCreated, for StateChanged.
        /// </summary>
        public event SupportEventHandler StateChanged
        {
            add
            {
                SupportEventHandler stateChanged2 = this.stateChanged;
                SupportEventHandler stateChanged3;
                do
                {
                    stateChanged3 = stateChanged2;
                    SupportEventHandler value2 = (SupportEventHandler)Delegate.Combine(stateChanged3, value);
                    stateChanged2 = Interlocked.CompareExchange<SupportEventHandler>(ref this.stateChanged, value2, stateChanged3);
                }
                while (stateChanged2 != stateChanged3);
            }
            remove
            {
                SupportEventHandler stateChanged2 = this.stateChanged;
                SupportEventHandler stateChanged3;
                do
                {
                    stateChanged3 = stateChanged2;
                    SupportEventHandler value2 = (SupportEventHandler)Delegate.Remove(stateChanged3, value);
                    stateChanged2 = Interlocked.CompareExchange<SupportEventHandler>(ref this.stateChanged, value2, stateChanged3);
                }
                while (stateChanged2 != stateChanged3);
            }
        }


        private FeedBackURLEventHandler feedBackURLReceived;
        /// <summary>
        /// Same compare-and-swap accessor pattern as SessionCreated, for FeedBackURLReceived.
        /// </summary>
        public event FeedBackURLEventHandler FeedBackURLReceived
        {
            add
            {
                FeedBackURLEventHandler feedBackURLReceived2 = this.feedBackURLReceived;
                FeedBackURLEventHandler feedBackURLReceived3;
                do
                {
                    feedBackURLReceived3 = feedBackURLReceived2;
                    FeedBackURLEventHandler value2 = (FeedBackURLEventHandler)Delegate.Combine(feedBackURLReceived3, value);
                    feedBackURLReceived2 = Interlocked.CompareExchange<FeedBackURLEventHandler>(ref this.feedBackURLReceived, value2, feedBackURLReceived3);
                }
                while (feedBackURLReceived2 != feedBackURLReceived3);
            }
            remove
            {
                FeedBackURLEventHandler feedBackURLReceived2 = this.feedBackURLReceived;
                FeedBackURLEventHandler feedBackURLReceived3;
                do
                {
                    feedBackURLReceived3 = feedBackURLReceived2;
                    FeedBackURLEventHandler value2 = (FeedBackURLEventHandler)Delegate.Remove(feedBackURLReceived3, value);
                    feedBackURLReceived2 = Interlocked.CompareExchange<FeedBackURLEventHandler>(ref this.feedBackURLReceived, value2, feedBackURLReceived3);
                }
                while (feedBackURLReceived2 != feedBackURLReceived3);
            }
        }



        /// <summary>
        /// Passes the FeedBackURL value current at call time to every subscriber.
        /// </summary>
        private void OnFeedBackURLReceived()
        {
            if (feedBackURLReceived != null)
            {
                feedBackURLReceived(FeedBackURL);
            }
        }

        /// <summary>
        /// Sets ONLINE first, so StateChanged subscribers run before SessionCreated subscribers.
        /// </summary>
        private void OnSessionCreated()
        {
            State = SupportState.ONLINE;

            if (sessionCreated != null)
            {
                sessionCreated();
            }
        }

        /// <summary>
        /// Passes this client as the sender; it is called only when State actually changes.
        /// </summary>
        private void OnStateChanged()
        {
            if (stateChanged != null)
            {
                stateChanged(this);
            }
        }
        #endregion Events

        #region Properties
        /// <summary>
        /// Owner for message boxes and the target for completion dispatch. It returns the explicit
        /// parent, otherwise the main form when that form exists and is visible, otherwise null;
        /// with null, completions run on a new background thread.
        /// </summary>
        public Form Parent
        {
            get
            {
                Form p, main;
                lock (syncParent)
                {
                    p = parent;
                    main = PelvaTor.TzClient.MainForm;
                    if (((p == null) && (main != null)) && (main.Visible))
                    {
                        p = main;
                    }
                }
                return p;
            }
            set
            {
                lock (syncParent)
                {
                    parent = value;
                }
            }
        }

        /// <summary>
        /// The setter raises StateChanged only on a real change, on whichever thread does the
        /// setting.
        /// </summary>
        public SupportState State
        {
            get { return m_State; }
            set
            {
                if (m_State != value)
                {
                    m_State = value;
                    OnStateChanged();
                }
            }
        }

        /// <summary>
        /// Set only after an unregistered session is created; Register and Login treat a non-empty
        /// UserID with an empty UserName as the current anonymous user.
        /// </summary>
        public Guid UserID
        {
            get { return userID; }
            private set { userID = value; }
        }

        /// <summary>
        /// Completion handlers write the sessionID field directly, so setting the property from
        /// outside and the worker's callbacks both change the same value.
        /// </summary>
        public Guid SessionID
        {
            get { return sessionID; }
            set { sessionID = value; }
        }

        public bool IsOnline { get { return State == SupportState.ONLINE; } }

        /// <summary>
        /// Message of the most recent service failure caught by the worker.
        /// </summary>
        public String LastException { get; private set; }

        /// <summary>
        /// Last URL delivered by GetFeedBackURL; on a failed call it is the empty string.
        /// </summary>
        public String FeedBackURL { get; private set; }

        public String UserName { get; set; }
        public String Password { get; set; }
        public String Email { get; set; }
        public String FullUserName { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Adds the query under the lock, then signals the worker. Only a query prepared with
        /// WithWaiting makes the caller block until Finish; any other query returns at once.
        /// </summary>
        private void Execute(SupportQuery q)
        {
            lock (syncObj)
            {
                listQueries.Add(q);
            }
            waitEvent.Set();
            if (q.isNeedWaiting)
            {
                q.Wait();
            }
        }

        /// <summary>
        /// A Guid.Empty user first goes through CreateEmptyUser, whose success handler calls this
        /// method again with the new id and the same handler.
        /// </summary>
        private void CreateUnregisteredSession(Guid _userID, SupportQueryEventHandler handler)
        {
            if (_userID == Guid.Empty)
            {
                CreateEmptyUser(handler);
                return;
            }

            // Counts this attempt for the retry limit in CheckResult.
            createSessionCount++;

            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.CreateUnregisteredSession;
            q.data = new object[] { _userID, installCode, licenseCode };
            q.handler = delegate(SupportQuery q2)
            {
                // The session id is stored from data[0] before the result is checked. On the
                // worker's failure path that value is Guid.Empty.
                sessionID = (Guid)q2.data[0];
                CheckResult(q2,
                    delegate(SupportQuery q3)
                    {
                        // On success the user is recorded, and the name and password are cleared
                        // to mark it as anonymous. OpenSession then runs with the caller's
                        // handler, which receives the final outcome.
                        if (q3.result == 0)
                        {
                            UserID = _userID;
                            UserName = Password = string.Empty;
                            OpenSession(handler);
                            createSessionCount = 0;
                        }
                        else
                        {
                            if (handler != null)
                            {
                                handler.Invoke(q3);
                            }
                          
                        }
                    }
                );
            };
            Execute(q);
        }

        /// <summary>
        /// Same flow as CreateUnregisteredSession, but with named credentials. On success they are
        /// stored, so the next login dialog is prefilled with them.
        /// </summary>
        private void CreateSession(String _userName, String _password, SupportQueryEventHandler handler)
        {
            createSessionCount++;

            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.CreateSession;
            q.data = new object[] { _userName, _password, installCode, licenseCode };
            q.handler = delegate(SupportQuery q2)
            {
                sessionID = (Guid)q2.data[0];
                CheckResult(q2,
                    delegate(SupportQuery q3)
                    {
                        if (q3.result == 0)
                        {
                            UserName = _userName;
                            Password = _password;
                            OpenSession(handler);
                            createSessionCount = 0;
                        }
                        else
                        {
                            if (handler != null)
                            {
                                handler.Invoke(q3);
                            }
                           
                        }
                    }
                );
            };
            Execute(q);
        }

        /// <summary>
        /// Maps a result code to an action. 0 calls the handler. For 1 (invalid session) and 2
        /// (locked session) the user is offered a new login while fewer than two attempts have been
        /// made. Codes 3 to 6 and 100 show a message and then call the handler. Any other code
        /// shows an empty message and then calls the handler.
        /// </summary>
        private void CheckResult(SupportQuery q, SupportQueryEventHandler handler)
        {
            String s = String.Empty;
            switch (q.result)
            {
                case 0:
                    if (handler != null)
                    {
                        handler.Invoke(q);
                    }
                    return;
                case 1:
                    // Example: CreateSession raises the count to 1 and the server answers 1, so
                    // the prompt appears. The login that follows raises it to 2, and a second
                    // answer of 1 skips the prompt and goes OFFLINE.
                    if (createSessionCount < 2)
                    {
                        if ((MessageBox.Show(Parent,
                             TzLocalization.CreateText(0, "Invalid Session. Whould you like to create new session?"),
                             TzLocalization.CreateText(0, "MelroVik Error"),
                             MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                        {
                            // Runs the modal login dialog; when it succeeds the original handler
                            // is not called here.
                            if (this.Login(handler))
                            {
                                return;
                            }
                        }
                    }
                    // Reached when the user declines, the login is cancelled or the limit is hit;
                    // the handler is not called on this path.
                    State = SupportState.OFFLINE;
                    return;
                case 2:
                    if (createSessionCount < 2)
                    {
                        if ((MessageBox.Show(Parent,
                             TzLocalization.CreateText(0, "Session locked. Whould you like to create new session?"),
                             TzLocalization.CreateText(0, "MelroVik Error"),
                             MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                        {
                            if (Login(handler))
                            {
                                return;
                            }
                        }
                    }
                    State = SupportState.OFFLINE;
                    return;
                case 3:
                    s = TzLocalization.CreateText(0, "Ivalid User");
                    break;
                case 4:
                    s = TzLocalization.CreateText(0, "Duplicate UserName");
                    break;
                case 5:
                    s = TzLocalization.CreateText(0, "Unknown User/Password");
                    break;
                case 6:
                    s = TzLocalization.CreateText(0, "Invalid Password");
                    break;
                case 100:
                    s = TzLocalization.CreateText(0, "Error");
                    break;
            }

            // Shown for codes 3 to 6, for 100 and for any unlisted code; in each of these cases
            // the handler is called afterwards.
            MessageBox.Show(Parent, s, TzLocalization.CreateText(0, "MelroVik Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (handler != null)
            {
                handler.Invoke(q);
            }
        }

        /// <summary>
        /// Opens the stored session, or shows the login dialog when no session id is stored, with
        /// no completion handler.
        /// </summary>
        public void Connect()
        {
            this.OpenSession(null);
        }

        /// <summary>
        /// Only changes the local state; no service call is made and SessionID is kept, so a later
        /// Connect reopens the same session.
        /// </summary>
        public void Disconnect()
        {
            State = SupportState.OFFLINE;
        }

        /// <summary>
        /// Sets CONNECTING first. With no session id it runs the modal login dialog, whose success
        /// path opens the new session itself, and a cancelled dialog sets OFFLINE. With an id it
        /// queues an OpenSession query, and success sets ONLINE through OnSessionCreated before the
        /// handler runs.
        /// </summary>
        public void OpenSession(SupportQueryEventHandler handler)
        {
            State = SupportState.CONNECTING;

            if (SessionID == Guid.Empty)
            {
                if (Login(handler))
                {
                    return;
                }
                State = SupportState.OFFLINE;
            }
            else
            {
                SupportQuery q = new SupportQuery();
                q.cmd = SupportCmd.OpenSession;
                // SessionID is read at call time and sent together with the install and license
                // codes.
                q.data = new object[] { SessionID, installCode, licenseCode };
                q.handler = delegate(SupportQuery q2)
                {
                    CheckResult(q2,
                        delegate(SupportQuery q3)
                        {
                            if (q3.result == 0)
                            {
                                OnSessionCreated();
                                if (handler != null)
                                {
                                    handler.Invoke(q3);
                                }
                            }
                            else if (handler != null)
                            {
                                handler.Invoke(q3);
                            }
                        }
                    );
                };
                Execute(q);
            }
        }

        /// <summary>
        /// Shows the modal registration dialog owned by the main form. While it is open, Parent is
        /// the dialog, so message boxes and completions target it. The delegate given to the form
        /// creates the user, and on success it closes the dialog with OK; the method returns
        /// whether the dialog ended with OK.
        /// </summary>
        public bool Register(SupportQueryEventHandler handler)
        {
            using (PelvaTor.TzFormOnlineRegister form = new PelvaTor.TzFormOnlineRegister())
            {
                Parent = form;
                try
                {
                    form.RegisterMethod = delegate(String _userName, String _password, String _email, String _fullName)
                    {
                        Guid userID = Guid.Empty;
                        // An anonymous current user (id set, no name) passes its id, so that user
                        // gets the new credentials; otherwise Guid.Empty is sent.
                        if ((UserID != Guid.Empty) && (String.IsNullOrEmpty(UserName)))
                        {
                            userID = UserID;
                        }
                        CreateUser(userID, _userName, _password, _email, _fullName,
                            delegate(SupportQuery query)
                            {
                                if (query.result == 0)
                                {
                                    // Parent is cleared before the dialog closes, so later
                                    // completions no longer target the closing form.
                                    Parent = null;
                                    form.DialogResult = DialogResult.OK;
                                }
                            }
                         );
                    };

                    return (form.ShowDialog(PelvaTor.TzClient.MainForm) == DialogResult.OK);
                }
                finally
                {
                    // Always resets Parent, including after cancel or an exception.
                    Parent = null;
                }
            }
        }

        /// <summary>
        /// Shows the modal login dialog prefilled with the stored credentials. Its login delegate
        /// creates an anonymous or a named session, and its register delegate opens the
        /// registration dialog. Register's finally sets Parent to null, so after a nested
        /// registration Parent no longer names this login dialog.
        /// </summary>
        public bool Login(SupportQueryEventHandler handler)
        {
            using (PelvaTor.TzFormOnlineLogin form = new PelvaTor.TzFormOnlineLogin())
            {
                Parent = form;
                try
                {
                    form.UserName = UserName;
                    form.Password = Password;
                    form.LoginMethod = delegate(Boolean IsAnonymous, String _userName, String _password)
                    {
                        // Waiting is set to true while the request runs, and set back to false on
                        // failure so the user can try again.
                        form.Waiting = true;

                        Guid userID = Guid.Empty;
                        // An anonymous login reuses the current anonymous user id when there is
                        // one; otherwise Guid.Empty leads to a new empty user first.
                        if (IsAnonymous)
                        {
                            if ((UserID != Guid.Empty) && (String.IsNullOrEmpty(UserName)))
                            {
                                userID = UserID;
                            }
                            CreateUnregisteredSession(userID,
                                delegate(SupportQuery query)
                                {
                                    if (query.result == 0)
                                    {
                                        Parent = null;
                                        form.DialogResult = DialogResult.OK;
                                    }
                                    else
                                    {
                                        form.Waiting = false;
                                    }
                                }
                            );
                        }
                        else
                        {
                            CreateSession(_userName, _password,
                                delegate(SupportQuery query)
                                {
                                    if (query.result == 0)
                                    {
                                        Parent = null;
                                        form.DialogResult = DialogResult.OK;
                                    }
                                    else
                                    {
                                        form.Waiting = false;
                                    }
                                }
                            );
                        }
                    };
                    form.RegisterMethod = delegate()
                    {
                        // A successful registration already created and opened a session, so the
                        // login dialog closes with OK as well.
                        if (Register(handler))
                        {
                            Parent = null;
                            form.DialogResult = DialogResult.OK;
                        }
                    };
                    return (form.ShowDialog(PelvaTor.TzClient.MainForm) == DialogResult.OK);
                }
                finally
                {
                    Parent = null;
                }
            }
        }

        /// <summary>
        /// Same effect as Disconnect.
        /// </summary>
        public void Logout()
        {
            Disconnect();
        }

        /// <summary>
        /// Takes no input. On success the new user id goes to CreateUnregisteredSession with the
        /// same handler, so the chain runs empty user, then unregistered session, then open
        /// session.
        /// </summary>
        public void CreateEmptyUser(SupportQueryEventHandler handler)
        {
            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.CreateEmptyUser;
            q.data = new object[] { };
            q.handler = delegate(SupportQuery q2)
            {
                CheckResult(q2, delegate(SupportQuery q3)
                {
                    if (q3.result == 0)
                    {
                        Guid userID = (Guid)q3.data[0];
                        CreateUnregisteredSession(userID, handler);
                    }
                    else
                    {
                        if (handler != null)
                        {
                            handler.Invoke(q3);
                        }
                    }
                }
                );
            };
            Execute(q);
        }

        /// <summary>
        /// On success it signs in with the same credentials through CreateSession, so a new account
        /// ends with an open session.
        /// </summary>
        public void CreateUser(Guid _userID, String _userName, String _password, String _email, String _fullName, SupportQueryEventHandler handler)
        {
            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.CreateUser;
            q.data = new object[] { _userID, _userName, _password, _email, _fullName };
            q.handler = delegate(SupportQuery q2)
            {
                CheckResult(q2, delegate(SupportQuery q3)
                {
                    if (q3.result == 0)
                    {
                        CreateSession(_userName, _password, handler);
                    }
                    else
                    {
                        if (handler != null)
                        {
                            handler.Invoke(q3);
                        }

                    }
                }
                );
            };
            Execute(q);
        }

        /// <summary>
        /// The handler skips CheckResult. On a worker failure data[0] is the empty string, so
        /// FeedBackURL becomes "" and both the event and the handler still run.
        /// </summary>
        public void GetFeedBackURL(FeedBackURLEventHandler handler)
        {
            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.GetFeedBackURL;
            q.data = new object[] { SessionID };
            q.handler = delegate(SupportQuery qq)
            {
                FeedBackURL = (String)qq.data[0];
                OnFeedBackURLReceived();
                if (handler != null)
                {
                    handler.Invoke(FeedBackURL);
                }
            };
            Execute(q);
        }

        /// <summary>
        /// Queued without a handler, so nothing is reported back on success. A service failure
        /// still shows the worker's message box and sets UNKNOWN.
        /// </summary>
        public void PostFeedBack(String errorCaption, String errorText, String description, String additionalData)
        {
            SupportQuery q = new SupportQuery();
            q.cmd = SupportCmd.PostFeedBack;
            q.data = new object[] { SessionID, errorCaption, errorText, description, additionalData };
            Execute(q);
        }

        /// <summary>
        /// The message becomes the caption, the stack trace the text, the source the description,
        /// and the system data the additional data; null or empty strings become "".
        /// </summary>
        public void PostFeedBack(Exception ex)
        {
            PostFeedBack(String.IsNullOrEmpty(ex.Message) ? "" : ex.Message,
                String.IsNullOrEmpty(ex.StackTrace) ? "" : ex.StackTrace,
                String.IsNullOrEmpty(ex.Source) ? "" : ex.Source,
                GetSystemData());
        }

        /// <summary>
        /// Builds three lines, each ending with a newline, because {0} is Environment.NewLine: the
        /// version literal, the file version and the setup kind.
        /// </summary>
        public String GetSystemData()
        {
            return String.Format("Version: {1}{0}Full Version: {2}{0}Setup Kind: {3}{0}", Environment.NewLine, "8.1", TzUtils.GetFileVersion(), TzTypesSettings.SetupKind);
        }
        #endregion Methods

        #region IDisposable Members

        /// <summary>
        /// Stops the worker through Done; it has no effect if Done has already run.
        /// </summary>
        public void Dispose()
        {
            Done();
        }

        #endregion
    }

    /// <summary>
    /// Unit of work passed from callers to the worker: the command, the input that is replaced by
    /// the output, the completion handler, the result code and an optional event a caller can block
    /// on.
    /// </summary>
    public class SupportQuery
    {
        public SupportCmd cmd;
        /// <summary>
        /// Input arguments in a per-command layout; the worker may replace them with outputs, which
        /// handlers read as data[0].
        /// </summary>
        public object[] data;
        public SupportQueryEventHandler handler;
        /// <summary>
        /// 0 means success. It is set by the service call, set to 100 by the worker's failure path,
        /// and left at 0 for the feedback commands.
        /// </summary>
        public int result;

        private AutoResetEvent waitEvent;

        /// <summary>
        /// True only after WithWaiting has been called.
        /// </summary>
        public bool isNeedWaiting
        {
            get { return waitEvent != null; }
        }

        public void WithWaiting()
        {
            waitEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Blocks with no timeout until Finish sets the event.
        /// </summary>
        public void Wait()
        {
            if (waitEvent != null)
            {
                waitEvent.WaitOne();
            }
        }

        /// <summary>
        /// Releases a blocked caller before running the handler, so the caller and the handler can
        /// run at the same time.
        /// </summary>
        public void Finish()
        {
            if (waitEvent != null)
            {
                waitEvent.Set();
            }

            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
