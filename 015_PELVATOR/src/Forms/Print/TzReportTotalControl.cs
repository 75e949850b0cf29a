/*
 * Lets the user assemble a list of reports, save it as a named collection, and print it on a
 * background thread with a progress bar, optionally turning the collection into an automation
 * task. Print starts a single-threaded-apartment background thread running PrintCore, which reads
 * the list items on the UI thread, fetches one data set per report from the server, passes them
 * all to a report manager, and then opens a preview window. The UI thread and the print thread
 * share waitEvent (reset while a run is active), the volatile isExit and isCancel flags,
 * list_reports and percentStep, and currWindow under syncObj. UI updates from the print thread are
 * routed back through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using RenvaVex;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzReportTotalControl : UserControl
    {
        /// <summary>
        /// Phase shown in the progress label: SetPageNumbering gets its own text, and the other two
        /// share the "Printing report" text.
        /// </summary>
        private enum TzReportProcessType
        {
            GetDataSet,
            GetPageCount,
            SetPageNumbering
        }

        private TzReportTree tree;
        private TzReportListView lv_Reports;
        private ProgressBar progress;
        private TzLabel lbl_progress;
        private TzToolStrip toolsRight;
        private TzToolStrip toolsLeft;
        private TzMenuItem mi_New;
        private TzMenuItem mi_Rename;
        private TzMenuItem mi_Delete;
        private TzMenuItem mi_Clear;
        private TzMenuItem mi_Save;
        private TzMenuItem mi_SaveAsNew;
        private TzMenuItem mi_SaveAsTask;
        private TzMenuItem mi_Print;
        private TzReportCollectionListView lv_Collection;

        /// <summary>
        /// These flags are volatile because the UI thread writes them and the print thread polls
        /// them. isExit is raised on teardown, and isCancel is raised while AbortPrinting is
        /// running.
        /// </summary>
        private volatile bool isExit = false;
        private volatile bool isCancel = false;
        private volatile bool isPrinting = false;
        /// <summary>
        /// Starts signaled, meaning idle. PrintCore resets it for the duration of a run and sets it
        /// again in its finally block, so it is the single source for IsProcessing and for
        /// AbortPrinting's wait.
        /// </summary>
        private ManualResetEvent waitEvent = new ManualResetEvent(true);
        /// <summary>
        /// Guards currWindow, which the print thread assigns and AbortPrinting reads from the UI
        /// thread.
        /// </summary>
        private object syncObj = new object();
        private Thread printThread = null;
        private TzReportGroup reportGroup;
        private TzReportSeparateWindow currWindow = null;
        private AutomationControl automation;
        private SplitContainer horisontalSplitContainer;
        private SplitContainer splitContainer;

        public bool IsProcessing
        {
            // A zero timeout makes this a non-blocking probe: WaitOne returns false only while
            // PrintCore has the event reset. The preview window opens after the event is set
            // again, so a run counts as finished while its preview is still on screen.
            get { return !waitEvent.WaitOne(0, false); }
        }
        private bool wasChanged = false;
        public bool WasChanged
        {
            get { return wasChanged; }
            set
            {
                // Assignment only; no event or side effect follows a change.
                if (value != wasChanged)
                {
                    wasChanged = value;
                }
            }
        }

        public TzReportTotalControl(TzReportTree tree)
        {
            this.tree = tree;
            reportGroup = tree.ReportGroup;
            // tree and reportGroup must be set before InitControl, which hands them to the list
            // views it wires up.
            InitializeComponent();
            InitControl();
        }
        #region TzReportManager Members

        /// <summary>
        /// Filled by PrintCore in list order. The print progress handlers look entries up by
        /// e.Index, so the data sets passed to the report manager must stay in this same order.
        /// </summary>
        List<TzReportDescription> list_reports = new List<TzReportDescription>();
        /// <summary>
        /// Counts completed steps across the whole run and is reset at the start of each print.
        /// UnselectCurrentReport converts it into a percentage.
        /// </summary>
        int percentStep = 0;

        public void GetCollectionList()
        {
            using (TzQuery query = new TzQuery(this, TzCommand.GetReportCollections))
            {
                using (TzQuery q = TzClient.Manager.ProcessQuery(query, false))
                {
                    // On a failed query both lists are left untouched.
                    if (q.Result == TzCommandError.None)
                    {
                        // The report list is emptied as well, because its contents belong to
                        // whichever collection was selected before the reload.
                        lv_Reports.Items.Clear();
                        lv_Collection.BeginUpdate();
                        lv_Collection.Items.Clear();
                        // Each ReportCollection row becomes one item whose Tag holds the imported
                        // row. Rename, delete and task creation later read the collection ID from
                        // that Tag.
                        foreach (DataRow r in q.DS.Tables["ReportCollection"].Rows)
                        {
                            TzReportCollectionDataRow ri = new TzReportCollectionDataRow();
                            ri.Import(r, false);
                            ListViewItem i = new ListViewItem(ri[TzReportCollectionFilter.title].StringTrimValue);
                            i.Tag = ri;
                            i.ImageIndex = 0;
                            i.Group = lv_Collection.Groups[0];
                            lv_Collection.Items.Add(i);
                        }
                        lv_Collection.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                        lv_Collection.EndUpdate();
                    }
                }
            }
        }

        public void TrySave()
        {
            // With no collection selected the reports are saved as a new collection; otherwise the
            // selected one is overwritten.
            bool isNew = lv_Collection.SelectedIndices.Count == 0;
            lv_Collection.SaveReports(isNew);
        }
        #endregion

        #region Methods

        private void InitControl()
        {
            #region Controls

            lv_Reports.ReportTree = this.tree;
            lv_Reports.ItemsCountChanged += new EventHandler(this.lv_Reports_ItemsCountChanged);

            // The collection view receives the report list and the group so it can load a saved
            // collection's reports into lv_Reports and save them back.
            lv_Collection = new TzReportCollectionListView(this, lv_Reports, reportGroup);
            lv_Collection.Dock = DockStyle.Fill;
            lv_Collection.LabelEdit = true;
            lv_Collection.SelectedIndexChanged += new EventHandler(lv_Collection_SelectedIndexChanged);

            mi_New = new TzMenuItem("New");
            mi_New.TextID = 97200;
            mi_New.Click += new EventHandler(mi_New_Click);

            mi_Rename = new TzMenuItem("Rename");
            mi_Rename.TextID = 97201;
            mi_Rename.Enabled = false;
            mi_Rename.Click += new EventHandler(mi_Rename_Click);

            mi_Delete = new TzMenuItem("Delete");
            mi_Delete.TextID = 97202;
            mi_Delete.Enabled = false;
            mi_Delete.Click += new EventHandler(mi_Delete_Click);

            toolsRight.Items.AddRange(new ToolStripItem[] { mi_New, mi_Rename, mi_Delete });

            mi_Clear = new TzMenuItem("Clear");
            mi_Clear.TextID = 97203;
            mi_Clear.Click += new EventHandler(mi_Clear_Click);

            mi_Save = new TzMenuItem("Save");
            mi_Save.TextID = 97204;
            mi_Save.Click += new EventHandler(mi_Save_Click);

            mi_SaveAsNew = new TzMenuItem("Save As New");
            mi_SaveAsNew.TextID = 97205;
            mi_SaveAsNew.Click += new EventHandler(mi_SaveAsNew_Click);

            // Unlike the other menu items, this one is created with an access area and method.
            mi_SaveAsTask = new TzMenuItem("Save As Task", TzAccessArea.Automation, TzAccessMethod.add);
            mi_SaveAsTask.TextID = 307002;
            mi_SaveAsTask.Click += new EventHandler(mi_SaveAsTask_Click);

            mi_Print = new TzMenuItem("Print");
            mi_Print.TextID = 97206;
            mi_Print.Click += new EventHandler(mi_Print_Click);

            toolsLeft.Items.AddRange(new ToolStripItem[] { mi_Clear, mi_Save, mi_SaveAsNew, mi_SaveAsTask, mi_Print });

            progress.Minimum = 0;
            progress.Maximum = 100;
            progress.Style = ProgressBarStyle.Continuous;
            progress.Value = 0;

            lbl_progress.AutoEllipsis = false;
            lbl_progress.AutoSize = true;
            lbl_progress.Text = string.Empty;

            TzClient client = TzClient.Manager;
            // Task panel restricted to print-report tasks for the current client and user.
            automation = new AutomationControl(client, client.ClientName, client.UserAccount.Name, AutomationTaskType.PrintReport, false);
            automation.Dock = DockStyle.Fill;
            automation.BorderStyle = BorderStyle.FixedSingle;

            splitContainer.Panel2.Controls.Add(lv_Collection);
            lv_Collection.BringToFront();

            horisontalSplitContainer.Panel2.Controls.Add(automation);

            // Must run after mi_SaveAsTask and automation exist, because it toggles the item's
            // visibility and collapses the panel holding automation.
            CheckAutomationVisibility();

            Controls.Add(horisontalSplitContainer);

            // These are static events on TzClient, so the subscriptions outlive this control
            // unless DoneControl removes them.
            TzClient.ClientChanged += new EventHandler(TzClient_ClientChanged);
            TzClient.ReportLanguageChanged += new NullEventHandler(TzClient_ReportLanguageChanged);

            if (TzClient.Instance != null) automation.reportLanguageID = TzClient.Instance.ReportLanguageFID;
            #endregion
            // Needs lv_Collection, which was created above, because it fills that view.
            GetCollectionList();

            helpProvider = new TzHelpProvider();
            helpProvider.SetHelpKeyword(this, TzHelpTopic.ClientReportsPrint);
            automation.GetData();

        }

        private TzHelpProvider helpProvider;

        private void DoneControl()
        {
            if (helpProvider != null)
            {
                helpProvider.SetShowHelp(this, false);
                helpProvider.Dispose();
                helpProvider = null;
            }
            // Raised before AbortPrinting so that BeforePrint, AfterPrint and CheckPrintButton
            // return early and the print thread exits its error paths silently instead of touching
            // controls that are being disposed.
            isExit = true;
            AbortPrinting();
            #region Controls

            if (toolsRight != null)
            {
                splitContainer.Panel2.Controls.Remove(toolsRight);
                toolsRight.Dispose();
                toolsRight = null;
            }
            if (lv_Collection != null)
            {
                splitContainer.Panel2.Controls.Remove(lv_Collection);
                lv_Collection.Dispose();
                lv_Collection = null;
            }
            if (automation != null)
            {
                horisontalSplitContainer.Panel2.Controls.Remove(automation);
                automation.Dispose();
                automation = null;
            }

            #endregion
            // Removing a freshly created delegate works because delegate equality compares the
            // target and the method, so the original subscriptions are matched.
            TzClient.ClientChanged -= new EventHandler(TzClient_ClientChanged);
            TzClient.ReportLanguageChanged -= new NullEventHandler(TzClient_ReportLanguageChanged);
        }

        private void CheckPrintButton()
        {
            if (isExit) return;
            // The Print button text alternates between two localized IDs depending on whether a
            // run is active.
            mi_Print.TextID = isPrinting ? 520001 : 97100;
        }

        private void BeforePrint()
        {
            // Called from the print thread. Invoke blocks until the UI thread has reset the list.
            // This is one reason AbortPrinting must keep pumping messages while it waits.
            if (lv_Reports.InvokeRequired)
            {
                lv_Reports.Invoke(new NullEventHandler(BeforePrint));
                return;
            }
            if (isExit) return;
            try
            {
                // Locks the list against edits while its items are being read and printed. Every
                // item's image goes back to index 0 before the run marks items as current (3),
                // done (1) or failed (2).
                lv_Reports.ReadOnly = true;
                progress.Value = 0;
                lbl_progress.Text = "";
                foreach (ListViewItem i in lv_Reports.Items)
                {
                    i.ImageIndex = 0;
                }
            }
            finally
            {
                // Set in finally so the button state follows the run even if resetting the
                // controls throws.
                isPrinting = true;
                CheckPrintButton();
            }

        }

        private void AfterPrint()
        {
            if (lv_Reports.InvokeRequired)
            {
                lv_Reports.Invoke(new NullEventHandler(AfterPrint));
                return;
            }
            if (isExit) return;
            try
            {
                // Mirrors BeforePrint: the progress display is cleared and editing is re-enabled.
                // isPrinting is cleared in finally for the same reason.
                progress.Value = 0;
                lbl_progress.Text = string.Empty;
                lv_Reports.ReadOnly = false;
            }
            finally
            {
                isPrinting = false;
                CheckPrintButton();
            }
        }

        private void Print()
        {
            // A second press during a run does not queue a new print; it offers to cancel the
            // current one.
            if (IsProcessing)
            {
                if (MessageBox.Show(this.FindForm(),
                    TzLocalization.CreateText(97108, "Report is printing. Break ?"),
                    TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    AbortPrinting();
                return;
            }
            // This guard also keeps list_reports non-empty, so the progress division in
            // UnselectCurrentReport never divides by zero.
            if (lv_Reports.Items.Count == 0)
            {
                MessageBox.Show(
                    TzLocalization.CreateText(97101, "Drag reports from reportTree first!"),
                    TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The preview title is the selected collection's name only when exactly one collection
            // is selected; otherwise a localized placeholder is used.
            string printTitle =
                lv_Collection.SelectedItems.Count == 1 ?
                lv_Collection.SelectedItems[0].Text :
                TzLocalization.CreateText(97210, "<Unnamed>");
            printThread = new Thread(new ParameterizedThreadStart(PrintCore));
            // The thread runs in a single-threaded apartment and as a background thread, so it
            // does not keep the process alive.
            printThread.SetApartmentState(ApartmentState.STA);
            printThread.IsBackground = true;
            printThread.Start(printTitle);
        }

        public void AbortPrinting()
        {
            // The print thread polls this flag after each server query and in the progress
            // callbacks, where it sets e.Cancel.
            isCancel = true;
            try
            {
                lock (syncObj)
                {
                    // This also stops a preview window that is currently open, since currWindow is
                    // set for the lifetime of the preview.
                    if (currWindow != null) currWindow.CancelPrinting();
                }
                while (!waitEvent.WaitOne(100, false)) Application.DoEvents();
            }
            finally
            {
                // The flag is reset so the next run starts uncancelled, even when the wait throws.
                isCancel = false;
            }
        }

        private void PrintCore(object obj)
        {
            string printTitle = obj.ToString();
            string currReportName = "";
            TzReportDescription currInfo = null;
            // The original value is saved and restored in finally, because the check is turned off
            // for the whole run.
            bool old_CheckForIllegalCrossThreadCalls = Control.CheckForIllegalCrossThreadCalls;
            string reportData = String.Empty;
            try
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                // From this point IsProcessing reports true. Every exit path below reaches the
                // finally block that sets the event again.
                waitEvent.Reset();
                BeforePrint();
                list_reports.Clear();
                // The items are read on the UI thread. A string Tag marks a report loaded from a
                // file; any other Tag is either a TzReportInfo or a report-filter row.
                lv_Reports.Invoke((MethodInvoker)delegate
                {
                for (int i = 0; i < lv_Reports.Items.Count; i++)
                {
                    ListViewItem item = lv_Reports.Items[i];
                    bool isFile = item.Tag.GetType() == typeof(string);
                    TzReportDescription info = new TzReportDescription();
                    info.Item = item;
                    if (!isFile)
                    {
                        TzReportInfo r = item.Tag as TzReportInfo;
                        if (r != null)
                        {
                            info.ID = r.ID.GuidValue;
                            info.ReportType = (TzReportType)r["reportType"].IntValue;
                            info.ReportName = r["name"].StringTrimValue;
                        }
                        else
                        {
                            TzDataRow rr = item.Tag as TzDataRow;
                            info.ID = rr[TzReportFilterFilter.reportID].GuidValue;
                            info.ReportType = (TzReportType)rr[TzReportFilterFrnFilter.reportType].IntValue;
                            info.ReportName = rr[TzReportFilterFilter.name].StringTrimValue;
                            info.ReportFilterID = rr[TzReportFilterFilter.reportFilterID].IntValue;
                        }
                    }
                    else
                    {
                        // File reports get no ID. The request builder below treats an empty ID as
                        // a file report.
                        info.FileName = (string)item.Tag;
                        info.ReportName = item.Text;
                    }
                    list_reports.Add(info);
                }
                });
                percentStep = 0;
                List<DataSet> dataSets = new List<DataSet>();
                foreach (TzReportDescription info in list_reports)
                {
                    currInfo = info;
                    using (TzQuery request = new TzQuery(this, TzCommand.GetReportDataSet))
                    {
                        Guid reportID = info.ID;
                        SelectCurrentReport(TzReportProcessType.GetDataSet, info);
                        request.UseMemory = false;

                        // One request is built per report: a Report table with the ID and filter
                        // ID. File reports additionally get a fixed reportType, a ReportFilter row
                        // with the file path marked as a link, and a ReportSettings row.
                        DataTable rp = request.DS.Tables.Add("Report");
                        DataRow row = rp.NewRow();
                        rp.Columns.Add("reportID", typeof(Guid));
                        rp.Columns.Add("reportFilterID", typeof(int));

                        row["reportID"] = reportID;
                        row["reportFilterID"] = info.ReportFilterID;

                        if (reportID == Guid.Empty)
                        {
                            rp.Columns.Add("reportType", typeof(int));
                            row["reportType"] = 83;
                        }
                        rp.Rows.Add(row);
                        if (reportID == Guid.Empty)
                        {
                            rp = request.DS.Tables.Add("ReportFilter");
                            rp.Columns.Add("filePath", typeof(string));
                            rp.Columns.Add("isLink", typeof(bool));
                            row = rp.NewRow();
                            row["filePath"] = info.FileName;
                            row["isLink"] = true;
                            rp.Rows.Add(row);
                            rp = request.DS.Tables.Add("ReportSettings");
                            rp.Columns.Add("useReportDataview", typeof(bool));
                            row = rp.NewRow();
                            row["useReportDataview"] = true;
                            rp.Rows.Add(row);
                        }
                        // Docuware reports also carry the client's integrator settings string in
                        // their own table.
                        if (info.ReportType == TzReportType.Docuware && TzClient.UserConfig != null)
                        {
                            rp = request.DS.Tables.Add("IntegratorSettings");
                            rp.Columns.Add("settings", typeof(string));
                            rp.Rows.Add(TzClient.ClientConfig.docuwareSettings);
                        }

                        DataSet ds;

                        using (TzQuery query = ((TzBaseClientManager)TzClient.Manager).ProcessQuery(request, false))
                        {
                            // A cancel or teardown during the query ends the run quietly. The
                            // finally block still resets the UI and sets waitEvent.
                            if (isExit || isCancel) return;
                            // The data set is kept alive after the query is disposed, because it
                            // is handed on to the report manager below.
                            query.AutoDisposingDS = false;
                            if (query.Result == TzCommandError.NeedTemplateDocument)
                            {
                                // When the server reports a missing template, the report manager
                                // is asked to create one and the whole run stops without printing.
                                TzClient.ReportManager.CreateTemplateDocument(this);
                                return;
                            }
                            if (query.Result != TzCommandError.None)
                                throw (new Exception(TzClient.Manager.GetErrorMessage(query.Result)));
                            ds = query.DS;
                        }
                        info.DS = ds;
                        dataSets.Add(ds);
                        // Marks the report as done and advances the progress bar by one step for
                        // the fetch phase.
                        UnselectCurrentReport(info);
                    }
                }

                // All data sets go to one report manager call. Its progress callbacks refer back
                // to list_reports by index. The returned string is the document that gets
                // previewed, and an empty string means there is nothing to show.
                using (TzReportManagerCore currReportManager = new TzReportManagerCore(TzClient.UserConfig.reportDesignerLanguage, null))
                {
                    currReportManager.OnBeforePrintProgress +=
                        new TzReportManagerCore.TzPrintProgressEventHandler(reportManager_OnBeforePrintProgress);
                    currReportManager.OnAfterPrintProgress +=
                        new TzReportManagerCore.TzPrintProgressEventHandler(reportManager_OnAfterPrintProgress);
                    currReportManager.OnNeedSaveImage +=
                        new TzNeedSaveImageEventHandler(TzReportManager.reportManager_OnNeedSaveImage);
                    reportData = currReportManager.Print(dataSets);
                }
            }
            catch (ThreadAbortException)
            {
                // do nothing
                return;
            }
            catch (Exception ex)
            {
                // Errors caused by a cancel or teardown are swallowed. Otherwise the report that
                // was being processed is marked with image 2 and the error is shown.
                if (isExit || isCancel) return;
                if (currInfo != null && currInfo.Item != null)
                    lv_Reports.Invoke((MethodInvoker)delegate { currInfo.Item.ImageIndex = 2; });
                TzFormException.ShowMessage(
                    currReportName == "" ? TzLocalization.CreateText(510006, "Exception")
                    : TzLocalization.CreateText(97104, "Report: {0}", currReportName),
                    ex.Message, TzLocalization.CreateText(520053, "Exception Type: '{0}'", ex.GetType()));
                return;
            }
            finally
            {
                // This always runs, including after the early returns above. It restores the
                // controls before waitEvent is set, so AbortPrinting's wait ends only after the UI
                // is back to idle.
                AfterPrint();
                waitEvent.Set();
                Control.CheckForIllegalCrossThreadCalls = old_CheckForIllegalCrossThreadCalls;
            }
            // The preview runs after the finally block, still on the print thread, so IsProcessing
            // is already false while the window is open.
            if (reportData != String.Empty)
            {
                try
                {
                    using (TzReportSeparateWindow currWindow =
                        new TzReportSeparateWindow(TzClient.UserConfig.reportZoom, TzClient.UserConfig.reportDesignerLanguage))
                    {
                        try
                        {
                            lock (syncObj)
                            {
                                // The window is published under the lock so AbortPrinting can
                                // cancel it, and it is cleared in finally before it is disposed.
                                this.currWindow = currWindow;
                            }
                            currWindow.PreviewFile(printTitle, reportData);
                        }
                        finally
                        {
                            lock (syncObj)
                            {
                                this.currWindow = null;
                            }
                        }

                    }
                }
                catch (Exception ee)
                {
                    // A failure caused by cancelling the preview is not reported.
                    if (isExit || isCancel) return;
                    TzFormException.ShowException(ee);
                }

            }
        }

        #region Print

        private void reportManager_OnBeforePrintProgress(TzPrintProgressEventArgs e)
        {
            TzReportDescription info = list_reports[e.Index];
            SelectCurrentReport(e.IsGetPageCount ? TzReportProcessType.GetPageCount : TzReportProcessType.SetPageNumbering, info);
            // Lets the report manager stop between reports when the user cancels or the control is
            // torn down.
            e.Cancel = isCancel || isExit;
        }

        private void reportManager_OnAfterPrintProgress(TzPrintProgressEventArgs e)
        {
            TzReportDescription info = list_reports[e.Index];
            UnselectCurrentReport(info);
        }

        private void SelectCurrentReport(TzReportProcessType reportProcessType, TzReportDescription reportInfo)
        {
            if (lv_Reports.InvokeRequired)
            {
                lv_Reports.Invoke((MethodInvoker)delegate { SelectCurrentReport(reportProcessType, reportInfo); });
                return;
            }
            // Image 3 and selection mark the report in progress. EnsureVisible scrolls it into
            // view.
            reportInfo.Item.ImageIndex = 3;
            reportInfo.Item.Selected = true;
            string reportName = reportInfo.ReportName;
            int reportIndex = lv_Reports.Items.IndexOf(reportInfo.Item);
            lv_Reports.EnsureVisible(reportIndex);
            lbl_progress.Text = (reportProcessType == TzReportProcessType.SetPageNumbering) ?
                TzLocalization.CreateText(97103,
                "Generate new page numbering for report \"{0}\"", reportName) :
                TzLocalization.CreateText(97102,
                "Printing report \"{0}\"", reportName);
        }

        private void UnselectCurrentReport(TzReportDescription reportInfo)
        {
            if (lv_Reports.InvokeRequired)
            {
                lv_Reports.Invoke((MethodInvoker)delegate { UnselectCurrentReport(reportInfo); });
                return;
            }
            reportInfo.Item.ImageIndex = 1;
            reportInfo.Item.Selected = false;
            percentStep++;
            // The divisor budgets three steps per report: one from the data-set fetch and the rest
            // from OnAfterPrintProgress. For example, with 2 reports the divisor is 6, so after
            // the first fetch the bar shows 100*1/6 = 16.
            progress.Value = (100 * percentStep) / (list_reports.Count * 3);
        }
        #endregion
        #endregion Methods

        #region Event Handlers
        private bool CheckAutomationVisibility()
        {
            // The automation panel and the "Save As Task" item are shown only when report settings
            // exist in the client's document manager. The result is returned so callers can skip
            // work for a hidden panel.
            bool ok = TzClient.Manager.ClientCfg.DMSManager.IsReportSettingsExists();
            horisontalSplitContainer.Panel2Collapsed = !ok;
            mi_SaveAsTask.Visible = ok;
            return ok;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (splitContainer != null)
            {
                // Keeps the collection pane on the right about 250 pixels wide whatever the
                // parent's size.
                splitContainer.SplitterDistance = splitContainer.Width - 250;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // DoneControl stops any running print, disposes the extra controls and unsubscribes
            // from the static TzClient events.
            DoneControl();
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void lv_Reports_ItemsCountChanged(object sender, EventArgs e)
        {
            CheckPrintButton();
            // Adding reports marks the collection as changed; selecting a collection resets the
            // flag.
            if (lv_Reports.Items.Count > 0)
                WasChanged = true;
        }

        private void lv_Collection_SelectedIndexChanged(object sender, EventArgs e)
        {
            mi_Rename.Enabled = lv_Collection.SelectedItems.Count == 1;
            mi_Delete.Enabled = lv_Collection.SelectedItems.Count > 0;
            WasChanged = false;
        }

        private void mi_New_Click(object sender, EventArgs e)
        {
            lv_Collection.New();
            // A new collection starts with an empty report list. If the view selected the new
            // item, its name is opened for editing at once.
            lv_Reports.ClearItems();
            lv_Collection.Focus();
            if (lv_Collection.SelectedItems.Count > 0)
            {
                lv_Collection.SelectedItems[0].BeginEdit();
            }
        }

        private void mi_Rename_Click(object sender, EventArgs e)
        {
            lv_Collection.Rename();
        }

        private void mi_Delete_Click(object sender, EventArgs e)
        {
            lv_Collection.Delete();
        }

        private void mi_Clear_Click(object sender, EventArgs e)
        {
            lv_Reports.ClearItems();
        }

        private void mi_Save_Click(object sender, EventArgs e)
        {
            lv_Collection.SaveReports(false);
        }

        private void mi_SaveAsNew_Click(object sender, EventArgs e)
        {
            lv_Collection.SaveReports(true);
        }

        private void mi_SaveAsTask_Click(object sender, EventArgs e)
        {
            bool isNew = lv_Collection.SelectedItems.Count == 0;
            // One-shot subscription: the handler removes itself, so the task is created only after
            // this save's rename step finishes.
            lv_Collection.OnRenameFinished += new EventHandler(lv_Collection_OnRenameFinished);
            lv_Collection.SaveReports(isNew);
        }
        void lv_Collection_OnRenameFinished(object sender, EventArgs e)
        {
            lv_Collection.OnRenameFinished -= new EventHandler(lv_Collection_OnRenameFinished);
            PrintReportSettings settings = new PrintReportSettings();
            settings.ReportLanguage = automation.reportLanguageID;
            foreach (ListViewItem item in lv_Reports.Items)
            {
                // The task refers to the single selected collection's ID, or to -1 when no single
                // collection is selected.
                settings.ReportCollectionID = lv_Collection.SelectedItems.Count == 1 ? (lv_Collection.SelectedItems[0].Tag as TzDataRow)[TzReportCollectionFilter.reportCollectionID].IntValue : -1;
            }
            automation.CreateTask(settings);
        }

        private void mi_Print_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void TzClient_ClientChanged(object sender, EventArgs e)
        {
            // A client switch reloads the collections. The task list is refreshed only if the
            // automation panel is visible for the new client.
            GetCollectionList();
            if (CheckAutomationVisibility())
            {
                automation.RefreshTasks();
            }
        }

        void TzClient_ReportLanguageChanged()
        {
            // Copies the new report language ID to automation, which is null once DoneControl has
            // run.
            if (automation != null) automation.reportLanguageID = TzClient.Instance.ReportLanguageFID;
        }
        #endregion Event Handlers
    }
}
