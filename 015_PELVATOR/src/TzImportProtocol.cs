/*
 * Shows the progress and the errors of a data import in two tabbed grids and writes them to a text
 * log. Importer events from TzClient.Manager only enqueue their DataSets. ImportProcess must be
 * called by the owner for any of them to show up: it drains the queue under a lock, turns each
 * DataSet into an ImportQueueItem and applies the items to the process grid in the fixed order
 * INIT, START, PROCESS, END. INIT creates one row per table, and later stages find that row
 * through its Tag to update times, counters and result, while error tables go to the errors grid
 * through PutErrors. CreateLog combines both grids with a result DataSet into a formatted protocol
 * file.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using TelbeNix;
using PelvaTor.Properties;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Displays the import data of the last import
    /// </summary>
    public class TzImportProtocol : TzTabControl
    {
        /// <summary>
        /// import queue action type
        /// </summary>
        public enum ImportQueueType
        {
            /// <summary>
            /// Stages of one import run as reported by the manager events; ImportProcess groups
            /// queued items by stage and applies the groups in INIT, START, PROCESS, END order,
            /// whatever order they arrived in.
            /// </summary>
            INIT = 1,
            START = 2,
            PROCESS = 3,
            END = 4
        }

        /// <summary>
        /// import queue action item
        /// </summary>
        public class ImportQueueItem
        {
            /// <summary>
            /// Stage of this item, set by the event handler that enqueued it.
            /// </summary>
            public ImportQueueType           Type;                                  
            /// <summary>
            /// DataSet taken over from the query; ImportProcess disposes it and sets it to null
            /// once the values it needs are copied out.
            /// </summary>
            public DataSet                   DS;

            /// <summary>
            /// This field and the ones after it are filled by ImportProcess from row 0 of the
            /// DataSet's Manager table; which of them are set depends on Type.
            /// </summary>
            public TzTable                   currTable;
            public int                       countRows;
            public int                       counter;
            public int                       countErrors;
            /// <summary>
            /// Only set for END items; its text becomes the row's result.
            /// </summary>
            public TzCommandError            err;
            /// <summary>
            /// ErrorProtocol table detached from DS before DS is disposed, kept for PutErrors; null
            /// when the DataSet had none.
            /// </summary>
            public DataTable                 dt_Errors;

            /// <summary>
            /// Only stage and DataSet are known when an event arrives; the remaining fields are
            /// parsed later.
            /// </summary>
            public ImportQueueItem(ImportQueueType Type, DataSet DS)
            {
                this.Type = Type;
                this.DS = DS;
            }
        }

		#region variables

		private TzTabPage	         tab_ImportProcess;
		private TzGrid	             grid_ImportProcess;
		private TzTabPage	         tab_ImportErrors;
		private TzGrid	             grid_ImportErrors;
        /// <summary>
        /// Filled by the manager event handlers and drained by ImportProcess; both sides lock on
        /// this queue object itself, and DoneControl sets it to null.
        /// </summary>
        private Queue<ImportQueueItem> importQueue;                   // queue of import messages
        /// <summary>
        /// Serializes whole ImportProcess calls, separately from the queue lock, so two drains
        /// never update the grids at the same time.
        /// </summary>
        private object               syncObj = new object();


		/// <summary>
		/// Percentage 0 to 100 of process-grid rows that show a final result, recalculated at the
		/// end of each ImportProcess call.
		/// </summary>
		public int					 ProgressValue { get; set; }
		#endregion
		/// <summary>
		/// Instantiates the TzImportProtocol-Control
		/// </summary>
		public TzImportProtocol() 
			: base()
		{
			// Builds the tabs, grids and columns and, outside design mode, subscribes to the
			// importer events.
			InitControl();
		}

		/// <summary>
		/// Initializes the Control
		/// </summary>
		private void InitControl()
		{
            // Creates the tab pages and grids; the columns below are added to these instances, so
            // this must run first.
            InitializeComponent();

            #region grid_ImportProcess
            // Table
            grid_ImportProcess.BeginUpdate();

            // The column names given here are the keys used by ImportProcess, PutErrors,
            // ImportFrom and CreateLog through string indexers, so renaming one means changing all
            // of them.
            TzGridNumberEdit numTabEdit = new TzGridNumberEdit();
            numTabEdit.InputType = TzInputType.Integer;
            TzColumn colTab = new TzColumn("num", "#");
			colTab.CaptionID = 150213;
            colTab.EditControl = numTabEdit;
            colTab.Width = 40;
			colTab.CaptionID = 150192;
            grid_ImportProcess.Columns.Add(colTab);

            colTab = new TzColumn("table", "Table");
			colTab.CaptionID = 150215;
            colTab.Width = 120;
			colTab.CaptionID = 150193;
            grid_ImportProcess.Columns.Add(colTab);

            colTab = new TzColumn("start", "Start");
			colTab.CaptionID = 150220;
            colTab.Width = 80;
			colTab.CaptionID = 150196;
            grid_ImportProcess.Columns.Add(colTab);

            colTab = new TzColumn("end", "End");
			colTab.CaptionID = 150221;
            colTab.Width = 80;
			colTab.CaptionID = 150197;
            grid_ImportProcess.Columns.Add(colTab);

            TzGridNumberEdit numEdit = new TzGridNumberEdit();
            numEdit.InputType = TzInputType.Integer;
            colTab = new TzColumn("rows", "Rows");
			colTab.CaptionID = 150219;
            colTab.EditControl = numEdit;
            colTab.Width = 60;
			colTab.CaptionID = 150194;
            grid_ImportProcess.Columns.Add(colTab);

            TzGridNumberEdit numEdit1 = new TzGridNumberEdit();
            numEdit1.InputType = TzInputType.Integer;
            colTab = new TzColumn("curr", "Curr");
			colTab.CaptionID = 150222;
            colTab.EditControl = numEdit1;
            colTab.Width = 60;
			colTab.CaptionID = 150198;
            grid_ImportProcess.Columns.Add(colTab);

            TzGridNumberEdit numEdit2 = new TzGridNumberEdit();
            numEdit2.InputType = TzInputType.Integer;
            colTab = new TzColumn("errors", "Errors");
			colTab.CaptionID = 150218;
            colTab.EditControl = numEdit2;
            colTab.Width = 60;
			colTab.CaptionID = 150195;
            grid_ImportProcess.Columns.Add(colTab);

            colTab = new TzColumn("result", "Result");
			colTab.CaptionID = 150223;
            colTab.Width = 50;
			colTab.CaptionID = 150199;
            grid_ImportProcess.Columns.Add(colTab);

            // Loads the saved grid configuration only after all columns exist; DoneControl saves
            // it again.
            grid_ImportProcess.LoadConfig(false);
            grid_ImportProcess.EndUpdate();
            #endregion

            #region grid_ImportErrors
            grid_ImportErrors.BeginUpdate();

            TzGridNumberEdit numErrorEdit = new TzGridNumberEdit();
            numErrorEdit.InputType = TzInputType.Integer;
            colTab = new TzColumn("num", "#");
			colTab.CaptionID = 150213;
            colTab.EditControl = numErrorEdit;
            colTab.Width = 40;
			colTab.CaptionID = 150192;
            grid_ImportErrors.Columns.Add(colTab);

            colTab = new TzColumn("errorType", "ErrorType");
			colTab.CaptionID = 150224;
            colTab.Width = 80;
			colTab.CaptionID = 150200;
            grid_ImportErrors.Columns.Add(colTab);

            colTab = new TzColumn("description", "Description");
			colTab.CaptionID = 150216;
            colTab.Width = 200;
			colTab.CaptionID = 150201;
            grid_ImportErrors.Columns.Add(colTab);

            colTab = new TzColumn("details", "Details");
			colTab.CaptionID = 150214;
            colTab.Width = 400;
			colTab.CaptionID = 150202;
            grid_ImportErrors.Columns.Add(colTab);

            grid_ImportErrors.LoadConfig(false);
            grid_ImportErrors.EndUpdate();
            #endregion

            // Main tabValues here instead of Designer
            tab_ImportProcess.TextID = 150167;
            tab_ImportErrors.TextID = 150168;

			// The queue and the event subscriptions are created only at runtime; in design mode no
			// handler is attached.
			if(!this.DesignMode)
			{
                importQueue = new Queue<ImportQueueItem>();
                if (TzClient.Manager != null)
                {
                    // Each handler only enqueues; no grid is touched until ImportProcess runs.
                    TzClient.Manager.OnImporterInited += new QueryEventHandler(Manager_OnImporterInited);
                    TzClient.Manager.OnImporterStarted += new QueryEventHandler(Manager_OnImporterStarted);
                    TzClient.Manager.OnImporterProcessing += new QueryEventHandler(Manager_OnImporterProcessing);
                    TzClient.Manager.OnImporterStoped += new QueryEventHandler(Manager_OnImporterStoped);
                }
			}
		}

		/// <summary>
		/// Cleans the resources of the control
		/// </summary>
		private void DoneControl()
		{
			// Mirrors InitControl outside design mode; called from Dispose(true).
			if(!this.DesignMode)
			{
				// Removing a newly created delegate works because delegates compare equal when
				// they target the same method on the same instance; without this the manager keeps
				// a reference to this control.
				if(TzClient.Manager != null)
				{
					// Deregister Events
                    TzClient.Manager.OnImporterInited -= new QueryEventHandler(Manager_OnImporterInited);
                    TzClient.Manager.OnImporterStarted -= new QueryEventHandler(Manager_OnImporterStarted);
                    TzClient.Manager.OnImporterProcessing -= new QueryEventHandler(Manager_OnImporterProcessing);
                    TzClient.Manager.OnImporterStoped -= new QueryEventHandler(Manager_OnImporterStoped);
				}

				if(importQueue != null)
				{
					// Pending items are dropped unprocessed.
					importQueue.Clear();
					importQueue = null;
				}

				if(grid_ImportProcess != null)
				{
					// Persists the grid layout that InitControl loaded.
					grid_ImportProcess.SaveConfig(false);
				}

				if(grid_ImportErrors != null)
				{
					grid_ImportErrors.SaveConfig(false);
				}
			}
		}

		/// <summary>
		/// Once the window handle exists the control registers itself with the manager;
		/// OnHandleDestroyed undoes this.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if(this.DesignMode == false)
			{
				if(TzClient.Manager != null)
				{
					TzClient.Manager.AllowHandle(this);
				}
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if(this.DesignMode == false)
			{
				if(TzClient.Manager != null)
				{
					// Deregistered before the base handler runs, the reverse of the order in
					// OnHandleCreated.
					TzClient.Manager.DeniedHandle(this);
				}
			}

			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Appends one errors-grid row per entry read from dt for the given table; a null or empty
		/// table adds nothing.
		/// </summary>
		private void PutErrors(TzTable tableEnum, DataTable dt)
		{
			if(dt == null || dt.Rows.Count == 0)
				return;

			grid_ImportErrors.BeginUpdate();

			// The rows of dt are read through TzErrorProtocol and enumerated as TzErrorItem
			// entries carrying IsError, message and item info.
			TzErrorProtocol ep = new TzErrorProtocol(tableEnum);
			ep.RefreshFromTable(dt);
			
			foreach(TzErrorItem item in ep)
			{
				TzRow dr = grid_ImportErrors.NewRow();
			
				// Numbering continues from the current row count, so rows from several PROCESS
				// batches form one sequence: with 5 rows present the next is numbered 6.
				dr["num"].Value = grid_ImportErrors.Rows.Count + 1;
				// Entries that are not errors are listed as warnings in a different colour.
				if(item.IsError == true)
				{
					dr["errorType"].ForeColor = Color.Red;
					dr["errorType"].Value = TzLocalization.CreateText(500010, "Error");
				}
				else
				{
					dr["errorType"].ForeColor = Color.YellowGreen;
					dr["errorType"].Value = TzLocalization.CreateText(500004, "Warning");
				}
				dr["description"].Value = item.ErrorMessage;
				dr["details"].Value = item.ItemInfo;

				grid_ImportErrors.Rows.Add(dr);
			}

			grid_ImportErrors.EndUpdate();
		}

		/// <summary>
		/// Builds one line per list item from its text and then every subitem text, each followed
		/// by a tab, ends the line with a newline and puts the whole text on the clipboard.
		/// </summary>
		private void CopyToClipboard(ListView listView)
		{
			StringBuilder sb = new StringBuilder();

			foreach (ListViewItem item in listView.Items)
			{
				sb.Append(item.Text + "\t");
				foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
				{
					sb.Append(subItem.Text + "\t");
				}
				sb.Append(Environment.NewLine);
			}

			TzUtils.SetClipboardText(sb.ToString());
        }

        /// <summary>
        /// Besides answering whether the errors grid has rows, selects the errors tab or the
        /// process tab accordingly; CreateLog calls this too, so writing a log also changes the
        /// visible tab.
        /// </summary>
        public bool IsExistErrors()
        {
            bool isExist = grid_ImportErrors.Rows.Count > 0;
            this.SelectedTab = isExist ? tab_ImportErrors : tab_ImportProcess;
            return isExist;
        }

		/// <summary>
		/// Writes the protocol to a new file in the temp logs directory and returns its path:
		/// header, Statistics totals, the StatisticsBalance account table and, if present, every
		/// row of the errors grid.
		/// </summary>
		public string CreateLog(TzImportSettings settings, DataSet ds)
		{
            bool isExistErrors = IsExistErrors();

            // Removes every character not allowed in file names by folding over the invalid set
            // with one Replace each; a client named "A/B C" becomes "AB C", then "_AB_C" below,
            // and an empty result drops the part and its underscore.
            string clientName = Path.GetInvalidFileNameChars().Aggregate(settings.ImportClient, (current, c) => current.Replace(c.ToString(), string.Empty));
            // The name is the fixed prefix, the optional client part, then an underscore and
            // twelve timestamp digits from the yyMMddhhmmss pattern, and ".log".
            string logFileName = Path.Combine(TzTypesSettings.TempLogsDirectory,
                                  String.Format("ObbenixImport{0}{1}.log",
                                    (String.IsNullOrEmpty(clientName) ? String.Empty : String.Format("_{0}", clientName.Replace(' ', '_'))),
                     	            DateTime.Now.ToString("_yyMMddhhmmss")));

			string dataFile = settings.DataPath;

			TextWriter log = null;

			try
			{
                // File.CreateText overwrites an existing file of the same name.
                log = File.CreateText(logFileName);

                log.WriteLine(TzLocalization.CreateText(158000, "Obbenix Import-Protocol"));
                log.WriteLine();
                // Labels are left-aligned in a 32-character field so all values start in the same
                // column.
                log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158001, "Date and Time:"), DateTime.Now));
                log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158002, "Import File Name:"), dataFile));
                log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158003, "Client Name:"), settings.ImportClient));
                log.WriteLine();

                #region Statistics
                log.WriteLine(TzLocalization.CreateText(158004, "Import Statistics"));
                log.WriteLine();
                // Only the first Statistics row is read; a missing table or an empty one skips the
                // whole block.
                DataTable dtStatistics = ds.Tables["Statistics"];
                if (dtStatistics != null && dtStatistics.Rows.Count > 0)
                {
                    DataRow row = dtStatistics.Rows[0];
                    // A missing column counts as 0; a present column must hold a boxed int,
                    // otherwise the cast throws and the catch below ends the log.
                    int addressNew          = dtStatistics.Columns.Contains("partyNew")          ? (int)row["partyNew"] : 0;
                    int addressChanged      = dtStatistics.Columns.Contains("partyChanged")      ? (int)row["partyChanged"] : 0;
                    int debtorNew           = dtStatistics.Columns.Contains("debtorNew")         ? (int)row["debtorNew"] : 0;
                    int debtorChanged       = dtStatistics.Columns.Contains("debtorChanged")     ? (int)row["debtorChanged"] : 0;
                    int creditorNew         = dtStatistics.Columns.Contains("creditorNew")       ? (int)row["creditorNew"] : 0;
                    int creditorChanged     = dtStatistics.Columns.Contains("creditorChanged")   ? (int)row["creditorChanged"] : 0;
                    int transactionNew      = dtStatistics.Columns.Contains("transactionNew")    ? (int)row["transactionNew"] : 0;
                    int transactionChanged  = dtStatistics.Columns.Contains("transactionChanged")? (int)row["transactionChanged"] : 0;
                    int invoiceNew          = dtStatistics.Columns.Contains("invoiceNew")        ? (int)row["invoiceNew"] : 0;
                    int invoiceChanged      = dtStatistics.Columns.Contains("invoiceChanged")    ? (int)row["invoiceChanged"] : 0;

                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158005, "Addresses new:"), addressNew));
                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158006, "Addresses changed:"), addressChanged));

                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158007, "Debtors new:"), debtorNew));
                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158008, "Debtors changed:"), debtorChanged));

                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158009, "Creditors new:"), creditorNew));
                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158010, "Creditors changed:"), creditorChanged));

                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158011, "Transactions new:"), transactionNew));
                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158012, "Transactions changed:"), transactionChanged));

                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158013, "Invoices new:"), invoiceNew));
                    log.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158014, "Invoices changed:"), invoiceChanged));
                    log.WriteLine();
                }
                #endregion Statistics

                log.WriteLine();
                #region StatisticsBalance
                DataTable dtStatisticBalance = ds.Tables["StatisticsBalance"];
                if (dtStatisticBalance != null && dtStatisticBalance.Rows.Count > 0)
                {
                    // Header widths 22, 60, 15 and 22 match the data rows: the last 22, plus its
                    // leading space, spans the count (6), a space and the credit amount (15).
                    log.WriteLine(String.Format("{0,-22} {1,-60} {2,15} {3,22}",
                                                TzLocalization.CreateText(158015, "Account"),
                                                TzLocalization.CreateText(158016, "Name"),
                                                TzLocalization.CreateText(158017, "Debit"),
                                                TzLocalization.CreateText(158018, "Credit")));
                    log.WriteLine(F('-', 130));

                    decimal totalDebit = 0;
                    decimal totalCredit = 0;
                    foreach (DataRow row in dtStatisticBalance.Rows)
                    {
                        // Every balance row must carry these six columns with exactly these types;
                        // a missing column or a DBNull value throws and is caught below.
                        string accountCode  = (string)row["accountCode"];
                        string accountName  = (string)row["accountName"];
                        decimal debit       = (decimal)row["debit"];
                        decimal credit      = (decimal)row["credit"];
                        int debitCount      = (int)row["numDebit"];
                        int creditCount     = (int)row["numCredit"];

                        totalDebit += debit;
                        totalCredit += credit;

                        log.WriteLine(String.Format("{0,-22} {1,-60} {2,15:N} {3,6} {4,15:N} {5,6}", accountCode, accountName, debit, debitCount, credit, creditCount));
                    }

                    log.WriteLine(F('-', 130));
                    // Totals line up under the amounts: 81 + 18 ends at column 99, like the debit
                    // field (22 + 1 + 60 + 1 + 15), and 5 + 18 adds 23, like count, space and
                    // credit (1 + 6 + 1 + 15).
                    log.WriteLine(String.Format("{0,81}{1,18:N}{2,5}{3,18:N}", " ", totalDebit, " ", totalCredit));
                    log.WriteLine(F('-', 130));
                    log.WriteLine();
                    log.WriteLine();
                }
                #endregion StatisticsBalance
                // detailed errors and warnings
                if (isExistErrors)
				{
                    log.WriteLine(TzLocalization.CreateText(158019, "Errors and Warnings:"));
					log.WriteLine();

                    // Each column's width is the longest of its caption and all trimmed cell
                    // texts, plus 4 characters of gap; caption "Details" (7) with a longest value
                    // of 30 gives 34.
                    Dictionary<string, int> columnsSize = new Dictionary<string, int>();
                    foreach (TzColumn col in grid_ImportErrors.Columns)
                    {
                        int size = col.Caption.Length;
                        foreach (TzRow row in grid_ImportErrors.Rows)
                        {
                            int valueSize = row[col].StringTrimValue.Length;
                            if (valueSize > size)
                                size = valueSize;
                        }
                        size = size + 4;
                        columnsSize.Add(col.Name, size);
                    }

                    foreach (TzRow row in grid_ImportErrors.Rows)
					{
						StringBuilder sb = new StringBuilder();
                        foreach (TzColumn col in grid_ImportErrors.Columns)
						{
                            // The alignment is built into the format string at runtime, for
                            // example {0,-34}, which left-aligns each value and pads it to its
                            // column width.
                            sb.Append(String.Format("{0,-" + columnsSize[col.Name].ToString() + "}", row[col].StringTrimValue));
						}
						log.WriteLine(sb.ToString());
					}
				}
			}
			catch(Exception e)
			{
				// Any failure while writing is only reported in a message box; the file name is
				// still returned and the file may hold only part of the protocol.
				MessageBox.Show("DEBUG: " + e.Message);
			}
			finally
			{
				// Closing in finally flushes what was written even after an exception.
				if(log != null)
					log.Close();
			}
			return logFileName;
		}

		/// <summary>
		/// Returns ch repeated count times; a zero or negative count gives an empty string, so F1
		/// and F2 add no padding when a value is longer than size.
		/// </summary>
		private string F(char ch, int count)
		{
			StringBuilder str = new StringBuilder(count);
			while(count-- > 0)
			{
				str.Append(ch);
			}
			return str.ToString();
		}

		/// <summary>
		/// Right-aligns obj in a field of size characters, formatting decimals with the N number
		/// format; obj must not be null, since GetType is called on it.
		/// </summary>
		private string F1(object obj, int size)
		{
			string objValue = null;
			if(obj.GetType() == typeof(decimal))
				objValue = ((decimal)obj).ToString("N");
			else
				objValue = obj.ToString();
			return F(' ', size - objValue.Length) + objValue;
		}

		/// <summary>
		/// Left-aligned counterpart of F1: same formatting, with the padding after the value.
		/// </summary>
		private string F2(object obj, int size)
		{
			string objValue = null;
			if(obj.GetType() == typeof(decimal))
				objValue = ((decimal)obj).ToString("N");
			else
				objValue = obj.ToString();
			return objValue + F(' ', size - objValue.Length);
		}

		/// <summary>
		/// Empties both grids; the queue and ProgressValue are left as they are.
		/// </summary>
		public void Clear()
		{
			grid_ImportProcess.Rows.Clear();
			grid_ImportErrors.Rows.Clear();
		}

        /// <summary>
        /// Applies all queued importer events to the grids and recomputes ProgressValue; the event
        /// handlers touch no UI, so queued events show up only when this runs.
        /// </summary>
        public void ImportProcess()
        {
            lock (syncObj)
            {
                // Without a process grid there is nothing to update, and the queue is left
                // untouched.
                if (grid_ImportProcess == null || grid_ImportProcess.Rows == null)
                {
                    return;
                }

                bool refresh = false;
                grid_ImportProcess.BeginUpdate();

                // Items are sorted into stages first so each stage is applied in one pass; if a
                // batch holds several INIT items, only the last one is kept.
                ImportQueueItem initItem = null;
                List<ImportQueueItem> listStart = new List<ImportQueueItem>();
                List<ImportQueueItem> listProcess = new List<ImportQueueItem>();
                List<ImportQueueItem> listEnd = new List<ImportQueueItem>();

                // DataSet -> ImportQueueItem
                if (importQueue != null)
                {
                    lock (importQueue)
                    {
                        // Draining under the queue lock keeps the event handlers from enqueueing
                        // while items are removed.
                        while (importQueue.Count > 0)
                        {
                            List<ImportQueueItem> storeList = null;
                            ImportQueueItem item = importQueue.Dequeue();
                            // Items whose DataSet has no Manager table are dequeued and not used.
                            DataTable dtManager = item.DS.Tables["Manager"];
                            if (dtManager != null)
                            {
                                switch (item.Type)
                                {
                                    case ImportQueueType.INIT:
                                        initItem = item;
                                        break;
                                    case ImportQueueType.START:
                                        storeList = listStart;
                                        // Each stage reads only row 0 of the Manager table, and
                                        // only the fields that stage reports.
                                        item.currTable = (TzTable)dtManager.Rows[0]["table"];
                                        item.countRows = (int)dtManager.Rows[0]["rows"];
                                        break;
                                    case ImportQueueType.PROCESS:
                                        storeList = listProcess;
                                        item.currTable = (TzTable)dtManager.Rows[0]["table"];
                                        item.counter = (int)dtManager.Rows[0]["counter"];
                                        item.countErrors = (int)dtManager.Rows[0]["errors"];
                                        break;
                                    case ImportQueueType.END:
                                        storeList = listEnd;
                                        item.currTable = (TzTable)dtManager.Rows[0]["table"];
                                        // The err value arrives as an int and is narrowed to
                                        // UInt16 before becoming a TzCommandError.
                                        item.err = (TzCommandError)(UInt16)(int)dtManager.Rows[0]["err"];
                                        break;
                                }

                                // Detached from the DataSet before the DataSet is disposed below;
                                // PutErrors uses it in the PROCESS step.
                                item.dt_Errors = item.DS.Tables["ErrorProtocol"];
                                if (item.dt_Errors != null)
                                {
                                    item.DS.Tables.Remove(item.dt_Errors);
                                }

                                // INIT items have no store list and keep their DataSet, because
                                // the INIT step below still reads all of its Manager rows.
                                if (storeList != null)
                                {
                                    storeList.Add(item);
                                    item.DS.Dispose();
                                    item.DS = null;
                                }
                            }
                        }
                    }
                }

                // INIT
                if (initItem != null)
                {
                    DataTable dtManager = initItem.DS.Tables["Manager"];
                    if (dtManager != null)
                    {
                        // INIT lists every table of the run: one row per Manager row, numbered in
                        // order, with the table enum kept in Tag as the key that START, PROCESS
                        // and END use to find the row.
                        foreach (DataRow xdr in dtManager.Rows)
                        {
                            TzTable tableEnum = (TzTable)(int)xdr["table"];
                            string tableName = TzAttributProvider.GetName(tableEnum);

                            TzRow dr = grid_ImportProcess.NewRow();
                            dr["num"].Value = grid_ImportProcess.Rows.Count + 1;
                            dr["table"].Value = tableName;
                            dr.Tag = tableEnum;

                            grid_ImportProcess.Rows.Add(dr);
                            grid_ImportProcess.SelectedRow = dr;

                            refresh = true;
                        }
                    }
                    initItem.DS.Dispose();
                    initItem.DS = null;
                }

                // START -> create new row
                foreach (ImportQueueItem item in listStart)
                {
                    string tableName = TzAttributProvider.GetName(item.currTable);

                    TzRow dr = null;
                    // Looks up the row created by INIT for this table; a table that INIT did not
                    // list gets a new row appended.
                    foreach (TzRow xdr in grid_ImportProcess.Rows)
                    {
                        if ((TzTable)xdr.Tag == item.currTable)
                        {
                            dr = xdr;
                            break;
                        }
                    }

                    if (dr == null)
                    {
                        dr = grid_ImportProcess.NewRow();
                        dr["num"].Value = grid_ImportProcess.Rows.Count + 1;
                        dr["table"].Value = tableName;
                        grid_ImportProcess.Rows.Add(dr);
                    }

                    // Starting a table resets its row: new start time, empty end, zeroed counters
                    // and a 0% result, so a repeated START restarts the display for that table.
                    dr["start"].Value = DateTime.Now.ToLongTimeString();
                    dr["end"].Value = "";

                    dr["rows"].Value = item.countRows;
                    dr["curr"].Value = 0;
                    dr["errors"].Value = 0;
                    dr["result"].Value = "0%";

                    // Blue marks tables that have rows to process; tables with none stay black.
                    dr["rows"].ForeColor = item.countRows == 0 ? Color.Black : Color.Blue;
                    dr["curr"].ForeColor = item.countRows == 0 ? Color.Black : Color.Blue;
                    dr["errors"].ForeColor = Color.Black;

                    // Also tags rows created here, so the later stages can find them.
                    dr.Tag = item.currTable;

                    grid_ImportProcess.SelectedRow = dr;
                    refresh = true;
                }

                // PROCESSING -> modify row
                foreach (ImportQueueItem item in listProcess)
                {
                    int procent = 0;
                    string tableName = TzAttributProvider.GetName(item.currTable);
                    foreach (TzRow dr in grid_ImportProcess.Rows)
                    {
                        TzTable itemTable = (TzTable)dr.Tag;
                        if (itemTable == item.currTable)
                        {
                            // The percentage is counter relative to the row count set by START:
                            // counter 250 of 1000 rows gives 25, shown as "25%"; a row count of 0
                            // gives 100%.
                            int countRows = dr["rows"].IntValue;
                            // The reported error count is added to the number already shown, so
                            // the errors cell accumulates: 5 shown plus 3 reported shows 8.
                            item.countErrors += dr["errors"].IntValue;

                            if (countRows != 0)
                            {
                                procent = item.counter * 100 / countRows;
                            }
                            else
                            {
                                procent = 100;
                            }

                            // Each cell is written, and refresh requested, only when its value
                            // differs from what is shown.
                            if (dr["curr"].IntValue != item.counter)
                            {
                                dr["curr"].Value = item.counter;
                                dr["curr"].ForeColor = Color.Blue;
                                refresh = true;
                            }

                            if (dr["errors"].IntValue != item.countErrors)
                            {
                                dr["errors"].Value = item.countErrors;
                                dr["errors"].ForeColor = Color.Red;
                                refresh = true;
                            }

                            if (dr["result"].StringValue != procent.ToString() + "%")
                            {
                                dr["result"].Value = procent.ToString() + "%";
                                refresh = true;
                            }
                            break;
                        }
                    }

                    // The batch's error entries go to the errors grid whether or not a matching
                    // row was found.
                    PutErrors(item.currTable, item.dt_Errors);
                }

                // END -> modify row
                foreach (ImportQueueItem item in listEnd)
                {
                    // END stamps the end time and replaces the percentage with the error code
                    // text, which has no '%' and so counts as finished below.
                    foreach (TzRow dr in grid_ImportProcess.Rows)
                    {
                        if ((TzTable)dr.Tag == item.currTable)
                        {
                            dr["end"].Value = DateTime.Now.ToLongTimeString();
                            dr["result"].Value = item.err.ToString();
                            refresh = true;
                            break;
                        }
                    }
                }

                listStart.Clear();
                listProcess.Clear();
                listEnd.Clear();

                // A row counts as finished when its result is non-empty and has no '%': with 4
                // rows of which 1 ended, ProgressValue is 1 * 100 / 4 = 25, and integer division
                // rounds down, so 1 of 3 gives 33.
                int totalCount = grid_ImportProcess.Rows.Count;
                int totalProcessed = 0;
                foreach (TzRow row in grid_ImportProcess.Rows)
                {
                    string rowStr = row["result"].StringValue;
                    if (!String.IsNullOrEmpty(rowStr) && !rowStr.Contains('%'))
                    {
                        totalProcessed += 1;
                    }
                }

                if (totalCount == 0)
                {
                    ProgressValue = 0;
                }
                else
                {
                    ProgressValue = (totalProcessed * 100) / totalCount;
                }

                // Rows are redrawn only if some cell changed during this call.
                grid_ImportProcess.EndUpdate(refresh ? TzGridRedrawObjectType.Rows : TzGridRedrawObjectType.None);
            }
        }

		/// <summary>
		/// Appends copies of another control's process and error rows to this control's grids,
		/// copying values and fore colours, and shows the errors tab when the errors grid then has
		/// rows.
		/// </summary>
		public void ImportFrom(TzImportProtocol importControl)
		{
			List<TzRow> listRow = new List<TzRow>();
			foreach(TzRow xdr in importControl.grid_ImportProcess.Rows)
			{
				TzRow dr = grid_ImportProcess.NewRow();
				foreach(TzColumn col in importControl.grid_ImportProcess.Columns)
				{
					// Columns are matched by name, so both controls need the same column set; num
					// values are copied as they are, not renumbered.
					dr[col.Name].Value = xdr[col.Name].Value;
					dr[col.Name].ForeColor = xdr[col.Name].ForeColor;
				}
				listRow.Add(dr);
			}
			grid_ImportProcess.Rows.AddRange(listRow);

			listRow = new List<TzRow>();
			foreach(TzRow xdr in importControl.grid_ImportErrors.Rows)
			{
				TzRow dr = grid_ImportErrors.NewRow();
				foreach(TzColumn col in importControl.grid_ImportErrors.Columns)
				{
					dr[col.Name].Value = xdr[col.Name].Value;
					dr[col.Name].ForeColor = xdr[col.Name].ForeColor;
				}
				listRow.Add(dr);
			}
			grid_ImportErrors.Rows.AddRange(listRow);

			if(grid_ImportErrors.Rows.Count > 0)
				this.SelectedTab = tab_ImportErrors;
		}

		#region Dispose
		/// <summary>
		/// DoneControl runs only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}
		#endregion

        #region Manager_Events
        /// <summary>
        /// All four handlers work alike: they take over the query's DataSet by turning
        /// AutoDisposingDS off and enqueue it with their stage, under the queue lock shared with
        /// ImportProcess.
        /// </summary>
        private void Manager_OnImporterInited(TzQuery query)
        {
            lock (importQueue)
            {
                query.AutoDisposingDS = false; // the dataSet will be disposed when it has been processed
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.INIT, query.DS));
            }
        }

        private void Manager_OnImporterStarted(TzQuery query)
        {
            lock (importQueue)
            {
                query.AutoDisposingDS = false; // the dataSet will be disposed when it has been processed
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.START, query.DS));
            }
        }

        private void Manager_OnImporterProcessing(TzQuery query)
        {
            lock (importQueue)
            {
                query.AutoDisposingDS = false; // the dataSet will be disposed when it has been processed
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.PROCESS, query.DS));
            }
        }

        private void Manager_OnImporterStoped(TzQuery query)
        {
            lock (importQueue)
            {
                query.AutoDisposingDS = false; // the dataSet will be disposed when it has been processed
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.END, query.DS));
            }
        }
        #endregion Manager_Events

        /// <summary>
        /// Designer layout: two tab pages, each holding one docked, read-only grid with no adding,
        /// deleting, filtering or sorting; InitControl later assigns a TextID to both tabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab_ImportProcess = new PelriDor.TzTabPage();
            this.grid_ImportProcess = new PelriDor.TzGrid();
            this.tab_ImportErrors = new PelriDor.TzTabPage();
            this.grid_ImportErrors = new PelriDor.TzGrid();
            this.tab_ImportProcess.SuspendLayout();
            this.tab_ImportErrors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_ImportProcess
            // 
            this.tab_ImportProcess.BackColor = System.Drawing.Color.Transparent;
            this.tab_ImportProcess.Controls.Add(this.grid_ImportProcess);
            this.tab_ImportProcess.Location = new System.Drawing.Point(4, 24);
            this.tab_ImportProcess.Name = "tab_ImportProcess";
            this.tab_ImportProcess.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ImportProcess.Size = new System.Drawing.Size(635, 562);
            this.tab_ImportProcess.TabIndex = 0;
            this.tab_ImportProcess.Text = "Process";
            this.tab_ImportProcess.TooltipText = "";
            this.tab_ImportProcess.UseVisualStyleBackColor = true;
            // 
            // grid_ImportProcess
            // 
            this.grid_ImportProcess.ActivateFirstCellOnEnter = true;
            this.grid_ImportProcess.AllowDelete = false;
            this.grid_ImportProcess.AllowDrop = true;
            this.grid_ImportProcess.AllowFiltering = false;
            this.grid_ImportProcess.AllowMultiSelect = true;
            this.grid_ImportProcess.BackColor = System.Drawing.Color.White;
            this.grid_ImportProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_ImportProcess.CanAddNewRow = false;
            this.grid_ImportProcess.CanSearch = false;
            this.grid_ImportProcess.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_ImportProcess.ConfigActive = true;
            this.grid_ImportProcess.ConfirmDelete = false;
            this.grid_ImportProcess.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ImportProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_ImportProcess.FirstVisibleRowNumber = 0;
            this.grid_ImportProcess.LineColor = System.Drawing.Color.LightGray;
            this.grid_ImportProcess.Location = new System.Drawing.Point(3, 3);
            this.grid_ImportProcess.Name = "grid_ImportProcess";
            this.grid_ImportProcess.ReadOnly = true;
            this.grid_ImportProcess.RowsCount = 0;
            this.grid_ImportProcess.RowsCountToSendRequest = 5;
            this.grid_ImportProcess.ShowExportExcel = true;
            this.grid_ImportProcess.Size = new System.Drawing.Size(629, 556);
            this.grid_ImportProcess.Sortable = false;
            this.grid_ImportProcess.TabIndex = 2;
            this.grid_ImportProcess.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_ImportProcess.VirtualSorting = false;
            // 
            // tab_ImportErrors
            // 
            this.tab_ImportErrors.BackColor = System.Drawing.Color.Transparent;
            this.tab_ImportErrors.Controls.Add(this.grid_ImportErrors);
            this.tab_ImportErrors.Location = new System.Drawing.Point(4, 24);
            this.tab_ImportErrors.Name = "tab_ImportErrors";
            this.tab_ImportErrors.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ImportErrors.Size = new System.Drawing.Size(635, 562);
            this.tab_ImportErrors.TabIndex = 1;
            this.tab_ImportErrors.Text = "Errors";
            this.tab_ImportErrors.TooltipText = "";
            this.tab_ImportErrors.UseVisualStyleBackColor = true;
            // 
            // grid_ImportErrors
            // 
            this.grid_ImportErrors.ActivateFirstCellOnEnter = true;
            this.grid_ImportErrors.AllowDelete = false;
            this.grid_ImportErrors.AllowDrop = true;
            this.grid_ImportErrors.AllowFiltering = false;
            this.grid_ImportErrors.AllowMultiSelect = true;
            this.grid_ImportErrors.BackColor = System.Drawing.Color.White;
            this.grid_ImportErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_ImportErrors.CanAddNewRow = false;
            this.grid_ImportErrors.CanSearch = false;
            this.grid_ImportErrors.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_ImportErrors.ConfigActive = true;
            this.grid_ImportErrors.ConfirmDelete = false;
            this.grid_ImportErrors.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ImportErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_ImportErrors.FirstVisibleRowNumber = 0;
            this.grid_ImportErrors.LineColor = System.Drawing.Color.LightGray;
            this.grid_ImportErrors.Location = new System.Drawing.Point(3, 3);
            this.grid_ImportErrors.Name = "grid_ImportErrors";
            this.grid_ImportErrors.ReadOnly = true;
            this.grid_ImportErrors.RowsCount = 0;
            this.grid_ImportErrors.RowsCountToSendRequest = 5;
            this.grid_ImportErrors.ShowExportExcel = true;
            this.grid_ImportErrors.Size = new System.Drawing.Size(629, 556);
            this.grid_ImportErrors.Sortable = false;
            this.grid_ImportErrors.TabIndex = 2;
            this.grid_ImportErrors.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_ImportErrors.VirtualSorting = false;
            // 
            // TzImportProtocol
            // 
            this.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
            this.tab_ImportProcess,
            this.tab_ImportErrors});
            this.Name = "TzImportProtocol";
            this.Size = new System.Drawing.Size(643, 590);
            this.tab_ImportProcess.ResumeLayout(false);
            this.tab_ImportErrors.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
