/*
 * A small progress window drives exchanges with a bank through BankCommunicator and pushes what it
 * gets back to the server through TzQuery commands. SendOrder sends one payment order, records it
 * as sent and fetches today's bank status documents. If a report has content, it waits until the
 * user views it or closes the window, then forwards all fetched documents for synchronisation. The
 * static SyncOrders asks the server which orders need syncing, groups them by bank connection
 * settings, and runs one retrieval per group through a new instance of this form. The userEvent
 * signal links the button and closing handlers to the waiting send.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor;
using TelbeNix.Core.Online;
using PelriDor;
using IxtaVik;
using ZALVILIX;

namespace SelviRel
{
    public class BankCommunicatorForm : TzForm
    {
        /// <summary>
        /// The designer-only constructor builds the controls. Every public path chains through it,
        /// so the controls exist before settings and manager are assigned.
        /// </summary>
        protected BankCommunicatorForm()
            : base()
        {
            this.InitializeComponent();
            this.IsGenerateCloseEvent = false;
            this.IsConfigActive = false;
        }

        /// <summary>
        /// Accumulates, for one bank settings key, the order IDs seen and the earliest and latest
        /// order dates among them. DateTime.MinValue in either date means no order has been added
        /// yet.
        /// </summary>
        private class BCOrderData
        {
            public List<string> orderList = new List<string>();
            public DateTime dateFrom = DateTime.MinValue;
            public DateTime dateUntil = DateTime.MinValue;

            public BCOrderData()
            {
            }
        }

        /// <summary>
        /// Set to true only by the View report handler; nothing in this class resets it.
        /// </summary>
        public bool isReportViewed;

        /// <summary>
        /// Manual-reset signal that ends WaitUser. It is raised by the report button or by closing,
        /// and nothing here resets it, so once raised every later WaitUser on this instance returns
        /// at once.
        /// </summary>
        private readonly ManualResetEvent userEvent = new ManualResetEvent(false);
        private BankConnectionSettings m_setting;
        /// <summary>
        /// Connection used for every server query and handed to each BankCommunicator this form
        /// creates.
        /// </summary>
        private PelvaTor.TzClientManager manager;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar;
        private TzButton btn_Close;
        private TzButton btn_ViewReport;

        public BankCommunicatorForm(BankConnectionSettings setting, PelvaTor.TzClientManager manager)
            : this()
        {
            m_setting = setting;
            // Falls back to the shared TzClient.Manager when no manager is supplied.
            this.manager = manager != null ? manager : TzClient.Manager;
        }

        protected override void Localization()
        {
            base.Localization();

            // Replaces the designer's TextID of 0 on both buttons with localized text IDs.
            btn_ViewReport.TextID = 316399;
            btn_Close.TextID = 520130;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Raising the signal lets a SendOrder blocked in WaitUser resume when the user closes
            // the window instead of viewing the report.
            userEvent.Set();
            base.OnClosing(e);
        }

        private void SetFormText(string state)
        {
            this.Text = TzLocalization.CreateText(316305, "Order state is: {0}", state);
        }

        /// <summary>
        /// Waits on a pool thread, not the UI thread, so button clicks and closing stay responsive.
        /// The event is polled in one-second slices, so a cancellation is noticed within about a
        /// second, and the task then completes normally rather than as cancelled.
        /// </summary>
        private Task WaitUser(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                while (!userEvent.WaitOne(1000))
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// Wraps a single row of order ID, numeric state and bank message in a PaymentOrder table
        /// and sends it with the set-state command.
        /// </summary>
        private async Task SetPaymentOrderState(Guid paymentOrderID, TzPaymentOrderState state, string message)
        {
            DataTable dtCommand = new DataTable("PaymentOrder");
            dtCommand.Columns.Add("paymentOrderID", typeof(Guid));
            dtCommand.Columns.Add("state", typeof(Int32));
            dtCommand.Columns.Add("bankMessage", typeof(String));

            DataRow dr = dtCommand.NewRow();
            dr["paymentOrderID"] = paymentOrderID;
            dr["state"] = (Int32)state;
            dr["bankMessage"] = message;
            dtCommand.Rows.Add(dr);

            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_PAYMENTORDER_SET_STATE))
            {
                sendQuery.DS.Tables.Add(dtCommand);
                await manager.QueryAsync(sendQuery);
            }
        }

        /// <summary>
        /// The window stays visible for the whole exchange. It returns the bank's response from
        /// SendOrderAsync in every path, so a cancellation or a failed command still hands the
        /// caller that response.
        /// </summary>
        public async Task<IBCResponse> SendOrder(Guid paymentOrderID, String order, String orderID, CancellationToken cancellationToken)
        {
            SetFormText(TzLocalization.CreateText(316306, "Sending"));
            progressBar.Value = progressBar.Minimum;
            progressBar.Style = ProgressBarStyle.Marquee;
            this.Show(this.Owner);
            try
            {
                using (BankCommunicator bc = new BankCommunicator(m_setting, manager, ServiceLocator.TelemetryClient, true))
                {
                    var res = await bc.SendOrderAsync(order, orderID);

                    if (cancellationToken.IsCancellationRequested)
                    {
                        return res;
                    }

                    // A failed send returns before anything is recorded on the server or fetched
                    // from the bank.
                    if (!res.CommandOK)
                    {
                        return res;
                    }

                    // The state update runs whatever paymentOrderID is; only the caption change
                    // below is skipped for Guid.Empty.
                    await SetPaymentOrderState(paymentOrderID, TzPaymentOrderState.SENT, String.Empty);

                    if (paymentOrderID != Guid.Empty)
                    {
                        SetFormText(TzPaymentOrderHelper.GetOrderState(-2));
                    }

                    // Fetches status documents from midnight today to midnight tomorrow, so only
                    // today's bank responses are considered.
                    List<DocumentManager> retrieved = await bc.GetDocumentManagersAsync(DateTime.Today, DateTime.Today.AddDays(1), new List<Type>() {
                        typeof(pain_002_001Manager)
                    });
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return res;
                    }

                    // Every retrieved document is serialized here, not only the report chosen
                    // below, and this whole table is what the sync command sends.
                    DataTable dtDocumentManager = new DataTable("DocumentManager");
                    dtDocumentManager.Columns.Add("manager", typeof(String));

                    foreach (DocumentManager d in retrieved)
                    {
                        DataRow dr = dtDocumentManager.NewRow();
                        dr["manager"] = d.Serialize();
                        dtDocumentManager.Rows.Add(dr);
                    }

                    ReportDocumentManager tReportManager = null;
                    pain_002_001Manager tReportBankManager = null;
                    foreach (DocumentManager d in retrieved)
                    {
                        if (d is ReportDocumentManager)
                        {
                            // Keeps the first report found, and lets a later one replace it only
                            // when the kept one is XML and the new one is not. For XML A, then
                            // non-XML B, then non-XML C, A is taken, B replaces it, and C does not
                            // replace B.
                            if (tReportManager == null || (tReportManager.IsXML && !(d as ReportDocumentManager).IsXML))
                            {
                                tReportManager = d as ReportDocumentManager;
                            }
                        }
                        // The two type checks are independent, and when several status documents
                        // arrive the last one wins.
                        if (d is pain_002_001Manager)
                        {
                            tReportBankManager = d as pain_002_001Manager;
                        }
                    }

                    String content = String.Empty;
                    String orderState = null;

                    if (tReportBankManager != null)
                    {
                        // States are adjusted before the group status is converted into the
                        // caption text.
                        TzPaymentOrderHelper.FixStates(tReportBankManager);
                        orderState = TzPaymentOrderHelper.GetOrderState((Int32)tReportBankManager.GroupInformation.GrpSts);
                    }
                    SetFormText(orderState);

                    if (tReportManager != null)
                    {
                        content = tReportManager.Content;
                    }

                    if (!String.IsNullOrWhiteSpace(content))
                    {
                        progressBar.Value = progressBar.Maximum;
                        progressBar.Style = ProgressBarStyle.Blocks;
                        btn_ViewReport.Enabled = true;
                        // The tag pairs the current caption, which already shows the order state,
                        // with the report body; btn_ViewReport_Click reads them back as title and
                        // content.
                        btn_ViewReport.Tag = new String[] { this.Text, content };

                        // Blocks here until the report button or closing raises userEvent, or
                        // until cancellation. Without report content there is no wait.
                        await WaitUser(cancellationToken);
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return res;
                        }
                    }

                    // Documents are synced only when a status document produced a non-empty state
                    // text; otherwise the fetched documents are discarded.
                    if (!String.IsNullOrEmpty(orderState))
                    {
                        using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_PAYMENTORDER_SYNC))
                        {
                            sendQuery.DS.Tables.Add(dtDocumentManager);
                            await manager.QueryAsync(sendQuery);
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return res;
                            }
                        }
                    }
                    return res;
                }
            }
            finally
            {
                // Closing a modeless form disposes it, which can happen while awaiting, so the
                // controls are touched only if the form still exists.
                if (!this.IsDisposed)
                {
                    progressBar.Value = progressBar.Maximum;
                    progressBar.Style = ProgressBarStyle.Blocks;
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Shows the window while fetching documents of the given types for the date range. The
        /// form is hidden again in the finally block whether the fetch succeeds or throws.
        /// </summary>
        public async Task<List<DocumentManager>> GetDocumentManagers(List<String> ordersFilter, DateTime dateFrom, DateTime dateUntil, List<Type> managers, Func<bool> cancelHandler)
        {
            List<DocumentManager> retVal = new List<DocumentManager>();

            SetFormText(TzLocalization.CreateText(316307, "Retreiving"));
            progressBar.Value = progressBar.Minimum;
            progressBar.Style = ProgressBarStyle.Marquee;
            this.Show(this.Owner);
            try
            {
                using (BankCommunicator bc = new BankCommunicator(m_setting, manager, ServiceLocator.TelemetryClient, true))
                {
                    retVal = await bc.GetDocumentManagersAsync(dateFrom, dateUntil, managers);
                    // cancelHandler is consulted once, after the fetch, and either branch returns
                    // the same list.
                    if (cancelHandler())
                    {
                        return retVal;
                    }
                }
            }
            finally
            {
                progressBar.Value = progressBar.Maximum;
                progressBar.Style = ProgressBarStyle.Blocks;
                this.Hide();
            }

            return retVal;
        }

        private void btn_ViewReport_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Hides the progress window so only the report dialog, owned by this form's owner,
                // is visible.
                this.Hide();

                isReportViewed = true;

                String[] info = (sender as TzButton).Tag as String[];

                String title = info[0];
                String content = info[1];

                using (FormOrderReport f = new FormOrderReport(title, content))
                {
                    f.ShowDialog(this.Owner);
                }
            }
            finally
            {
                // Raised in finally so the waiting SendOrder resumes even if opening the report
                // throws.
                userEvent.Set();
            }
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            // Close triggers OnClosing, which also releases a pending wait.
            this.Close();
        }

        /// <summary>
        /// Runs without an instance: it builds one form per bank settings key. An error while
        /// fetching for one key is shown to the user and does not stop the other keys.
        /// </summary>
        public static async Task SyncOrders(List<Guid> list_id, System.Windows.Forms.Control owner)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_PAYMENTORDER_GET_FOR_SYNC))
            {
                // With an empty list the request goes out with no PaymentOrder table at all.
                if (list_id.Count > 0)
                {
                    DataTable ids = sendQuery.DS.Tables.Add("PaymentOrder");
                    ids.Columns.Add("paymentOrderID", typeof(Guid));

                    foreach (Guid gid in list_id)
                    {
                        ids.Rows.Add(gid);
                    }
                }

                var manager = TzClient.Manager;
                using (TzQuery readQuery = await manager.TaskQuery(sendQuery, null))
                {
                    // Any server error ends the whole sync silently, before any bank is contacted.
                    if (readQuery.Result != TzCommandError.None)
                    {
                        return;
                    }

                    TzDataTable dtSendOrders = new TzDataTable(readQuery.DS.Tables["PaymentOrder"]);

                    Dictionary<Int32, BCOrderData> ordersData = new Dictionary<int, BCOrderData>();

                    foreach (TzDataRow d in dtSendOrders.Rows)
                    {
                        Int32 bcSettingsFID = d[TzPaymentOrderFrnFilter.orderBCSettingsFID].IntValue;

                        // Rows whose settings key is -1 have no bank connection and are left out
                        // of every group.
                        if (bcSettingsFID != -1)
                        {
                            BCOrderData bcei;
                            if (ordersData.ContainsKey(bcSettingsFID))
                            {
                                bcei = ordersData[bcSettingsFID];
                            }
                            else
                            {
                                bcei = new BCOrderData();
                                ordersData.Add(bcSettingsFID, bcei);
                            }

                            // Tracks the date range per key. For orders dated day 3, day 1 and day
                            // 5, dateFrom ends as day 1 and dateUntil as day 5.
                            if (bcei.dateFrom == DateTime.MinValue || bcei.dateFrom > d[TzPaymentOrderFilter.orderDate].DateValue)
                            {
                                // Najranije
                                bcei.dateFrom = d[TzPaymentOrderFilter.orderDate].DateValue;
                            }
                            if (bcei.dateUntil == DateTime.MinValue || bcei.dateUntil < d[TzPaymentOrderFilter.orderDate].DateValue)
                            {
                                // Najkasnije
                                bcei.dateUntil = d[TzPaymentOrderFilter.orderDate].DateValue;
                            }

                            bcei.orderList.Add(TzPaymentOrderHelper.GetOrderID(d));
                        }
                    }

                    // One list is reused across keys and cleared at the top of each pass, so each
                    // sync carries only its own key's documents.
                    List<DocumentManager> documents = new List<DocumentManager>();

                    foreach (int bcSettingsFID in ordersData.Keys)
                    {
                        documents.Clear();
                        try
                        {
                            BankConnectionSettings ebb = await BankCommunicator.GetBankConnectionSettingsAsync(bcSettingsFID, owner, manager, true);

                            // A key whose settings cannot be loaded is skipped without a message.
                            if (ebb == null)
                            {
                                continue;
                            }

                            BCOrderData bcei = ordersData[bcSettingsFID];

                            BankCommunicatorForm cb = new BankCommunicatorForm(ebb, manager);

                            // The upper bound is one minute before the day after dateUntil. A
                            // midnight date on day 5 becomes 23:59 on day 5, so the whole last day
                            // is covered. The handler always answers false, so this retrieval is
                            // never cancelled.
                            List<ZALVILIX.DocumentManager> docTemp = await cb.GetDocumentManagers(bcei.orderList, bcei.dateFrom, bcei.dateUntil.AddDays(1).AddMinutes(-1),
                                new List<Type>() { typeof(ZALVILIX.pain_002_001Manager) }, () =>
                                {
                                    return false;
                                });
                            documents.AddRange(docTemp);
                        }
                        catch (Exception ex)
                        {
                            TzClient.ShowException(owner, ex);
                            continue;
                        }

                        // Keys that produce no documents send no sync command.
                        if (documents.Count == 0)
                        {
                            continue;
                        }

                        DataTable dtDocumentManager = new DataTable("DocumentManager");
                        dtDocumentManager.Columns.Add("manager", typeof(String));

                        foreach (DocumentManager d in documents)
                        {
                            DataRow dr = dtDocumentManager.NewRow();
                            dr["manager"] = d.Serialize();
                            dtDocumentManager.Rows.Add(dr);
                        }

                        // Unlike the instance methods, this query is owned by the caller's
                        // control, because no form is shown for the sync step.
                        using (TzQuery sendQuery2 = new TzQuery(owner, TzCommand.CMD_PAYMENTORDER_SYNC))
                        {
                            sendQuery2.DS.Tables.Add(dtDocumentManager);
                            await manager.QueryAsync(sendQuery2);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components before the base form's own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Close carries DialogResult OK and is the accept button, so Enter closes
        /// the window. View report starts disabled until SendOrder finds report content.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btn_Close = new PelriDor.TzButton();
            this.btn_ViewReport = new PelriDor.TzButton();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(2, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(357, 23);
            this.progressBar.TabIndex = 0;
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Close.Location = new System.Drawing.Point(266, 41);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(93, 23);
            this.btn_Close.TabIndex = 2;
            this.btn_Close.Text = "Close";
            this.btn_Close.TextID = 0;
            this.btn_Close.TooltipText = "";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_ViewReport
            // 
            this.btn_ViewReport.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ViewReport.Enabled = false;
            this.btn_ViewReport.Location = new System.Drawing.Point(2, 41);
            this.btn_ViewReport.Name = "btn_ViewReport";
            this.btn_ViewReport.Size = new System.Drawing.Size(93, 23);
            this.btn_ViewReport.TabIndex = 3;
            this.btn_ViewReport.Text = "View report";
            this.btn_ViewReport.TextID = 0;
            this.btn_ViewReport.TooltipText = "";
            this.btn_ViewReport.UseVisualStyleBackColor = false;
            this.btn_ViewReport.Click += new System.EventHandler(this.btn_ViewReport_Click);
            // 
            // BankCommunicatorForm
            // 
            this.AcceptButton = this.btn_Close;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 73);
            this.Controls.Add(this.btn_ViewReport);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BankCommunicatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BankCommunicatorForm";
            this.ResumeLayout(false);
        }
    }
}
