/*
 * Shows an import run in three tabs: a process grid with one row per table, an errors grid, and a
 * rich-text log for migration messages. The manager's QueryProcessed handlers only enqueue an
 * ImportQueueItem that holds the query's DataSet, under a lock on importQueue, and never touch
 * controls. ImportProcess later drains that queue and applies INIT, START, PROCESS and END items
 * to the grids in that order, then recomputes ProgressValue. CreateLog writes a text report from
 * the statistics tables of a DataSet and from the errors grid. InitControl subscribes to the
 * manager and DoneControl, called from Dispose, unsubscribes, saves grid settings and drops any
 * queued items.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using TelbeNix;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
    /// <summary>
    /// Queued manager events only become visible in the grids when ImportProcess runs, so a caller
    /// has to invoke it for progress to appear.
    /// </summary>
    public class TzImportProtocol : TzTabControl
    {
        #region Variables and Properties

        /// <summary>
        /// Kinds of manager messages. Within one drain, ImportProcess applies every INIT first,
        /// then every START, PROCESS and END item, whatever order they arrived in.
        /// </summary>
        public enum ImportQueueType
        {
            INIT = 1,
            START = 2,
            PROCESS = 3,
            END = 4,
        }

        /// <summary>
        /// Carries a query's DataSet from the event handler to ImportProcess. ImportProcess copies
        /// the needed values from the first row of the "Manager" table into the fields below. After
        /// that, START, PROCESS and END items lose their DataSet (it is disposed and set to null),
        /// while an INIT item keeps it until its rows are added.
        /// </summary>
        public class ImportQueueItem
        {
            public ImportQueueType Type;
            public DataSet DS;

            /// <summary>
            /// Which of these fields is filled depends on Type: START sets countRows, PROCESS sets
            /// counter and countErrors, END sets err, and all three set currTable.
            /// </summary>
            public TzTable currTable;
            public int countRows;
            public int counter;
            public int countErrors;
            public TzCommandError err;
            /// <summary>
            /// The "ErrorProtocol" table, taken out of DS so that it survives the disposal of DS.
            /// It is handed to PutErrors only for PROCESS items.
            /// </summary>
            public DataTable dt_Errors;

            public ImportQueueItem(ImportQueueType Type, DataSet DS)
            {
                this.Type = Type;
                this.DS = DS;
            }
        }

        /// <summary>
        /// Created in InitControl rather than in InitializeComponent, and exposed through Log.
        /// </summary>
        private RichTextBox rtb_Log;
        private TzTabPage tab_Log;
        private TzTabPage tab_ImportProcess;
        private TzGrid grid_ImportProcess;
        private TzTabPage tab_ImportErrors;
        private TzGrid grid_ImportErrors;

        /// <summary>
        /// Shared between the QueryProcessed handlers, which enqueue items, and ImportProcess,
        /// which dequeues them; both sides lock on this object. It is created only outside design
        /// mode and is set to null by DoneControl.
        /// </summary>
        Queue<ImportQueueItem> importQueue;

        /// <summary>
        /// Source of the QueryProcessed events and of handle registration. It can be null, and
        /// every use is guarded.
        /// </summary>
        TzBaseClientManager manager;
        /// <summary>
        /// Set by MigrateBegin and read again by MigrateBeginEnd, so MigrateBegin must run first.
        /// </summary>
        string name;
        string db;

        /// <summary>
        /// Percentage from 0 to 100 of process-grid rows whose result text is non-empty and
        /// contains no '%'. It is recomputed at the end of every ImportProcess call, for example 1
        /// finished row out of 4 gives 25.
        /// </summary>
        public int ProgressValue { get; set; }

        public RichTextBox Log
        {
            get { return rtb_Log; }
        }
        #endregion


       	/// <summary>
       	/// Serializes whole ImportProcess calls. It is kept separate from the queue lock, so the
       	/// event handlers are blocked only while the queue is being drained and not while the grid
       	/// is updated.
       	/// </summary>
       	object syncObj = new Object();
        
		/// <summary>
		/// The manager is stored before InitControl runs, because InitControl subscribes to its
		/// QueryProcessed event.
		/// </summary>
		public TzImportProtocol(TzBaseClientManager manager)
		{
             this.manager = manager;
            InitControl();
        }

        /// <summary>
        /// Protokoll im PelvaTor (015 TzFormImport, TzFormImportConfirmation): Meldungen der Verbindung des Clients
        /// </summary>
        public TzImportProtocol()
            : this(TzClient.Manager)
        {
        }


        #region Private Methods

        /// <summary>
        /// Builds the designer controls, adds the log box, and defines the columns of both grids.
        /// The column names ("num", "table", "start", "end", "rows", "curr", "errors", "result" and
        /// the error columns) are the keys that ImportProcess, PutErrors, ImportFrom and CreateLog
        /// use for cell lookups, so renaming a column breaks those methods.
        /// </summary>
        private void InitControl()
		{
			InitializeComponent();

            // This must come after InitializeComponent, which creates tab_Log.
            rtb_Log = new RichTextBox();
            rtb_Log.Dock = DockStyle.Fill;
            tab_Log.Controls.Add(rtb_Log);

            #region Grid ImportProcess

            // Init Grid
            grid_ImportProcess.BeginUpdate();

			// Init Grid Columns
			TzGridNumberEdit numEdit1 = new TzGridNumberEdit();
			numEdit1.InputType = TzInputType.Integer;
			// "num" holds the 1-based running number that ImportProcess writes as Rows.Count + 1.
			TzColumn column1 = new TzColumn("num", "#");
			column1.CaptionID = 150213;
			column1.EditControl = numEdit1;
			column1.Width = 40;
			// caption of column
			column1.CaptionID = 150192;
			grid_ImportProcess.Columns.Add(column1, -1);

			TzColumn column2 = new TzColumn("table", "Table");
			column2.CaptionID = 150215;
			column2.Width = 120;
			// caption of column
			column2.CaptionID = 150193;
			grid_ImportProcess.Columns.Add(column2, -1);

			var column3 = new TzColumn("start", "Start");
			column3.CaptionID = 150220;
			column3.Width = 80;
			// caption of column
			column3.CaptionID = 150196;
			grid_ImportProcess.Columns.Add(column3, -1);

			TzColumn column4 = new TzColumn("end", "End");
			column4.CaptionID = 150221;
			column4.Width = 80;
			// caption of column
			column4.CaptionID = 150197;
			grid_ImportProcess.Columns.Add(column4, -1);

			TzGridNumberEdit numEdit2 = new TzGridNumberEdit();
			numEdit2.InputType = TzInputType.Integer;
			TzColumn column5 = new TzColumn("rows", "Rows");
			column5.CaptionID = 150219;
			column5.EditControl = numEdit2;
			column5.Width = 60;
			// caption of column
			column5.CaptionID = 150194;
			grid_ImportProcess.Columns.Add(column5, -1);

			TzGridNumberEdit numEdit3 = new TzGridNumberEdit();
			numEdit3.InputType = TzInputType.Integer;
			TzColumn column6 = new TzColumn("curr", "Curr");
			column6.CaptionID = 150222;
			column6.EditControl = numEdit3;
			column6.Width = 60;
			// caption of column
			column6.CaptionID = 150198;
			grid_ImportProcess.Columns.Add(column6, -1);

			TzGridNumberEdit numEdit4 = new TzGridNumberEdit();
			numEdit4.InputType = TzInputType.Integer;
			TzColumn column7 = new TzColumn("errors", "Errors");
			column7.CaptionID = 150218;
			column7.EditControl = numEdit4;
			column7.Width = 60;
			// caption of column
			column7.CaptionID = 150195;
			grid_ImportProcess.Columns.Add(column7, -1);

			TzColumn column8 = new TzColumn("result", "Result");
			column8.CaptionID = 150223;
			column8.Width = 50;
			// caption of column
			column8.CaptionID = 150199;
			grid_ImportProcess.Columns.Add(column8, -1);

			// Init grid
			grid_ImportProcess.LoadConfig(false);
			// Every column is added and LoadConfig(false) is called before the update bracket
			// closes. DoneControl pairs this with SaveConfig(false).
			grid_ImportProcess.EndUpdate();

            #endregion
            #region Grid ImportErrors


            // Init Grid
            grid_ImportErrors.BeginUpdate();

			// Init Grid Columns
			TzGridNumberEdit numEdit11 = new TzGridNumberEdit();
			numEdit11.InputType = TzInputType.Integer;
			// The errors grid also starts with a "num" column. CreateLog walks all columns of this
			// grid in order when it writes the error section.
			TzColumn errColumn1 = new TzColumn("num", "#");
			errColumn1.CaptionID = 150213;
			errColumn1.EditControl = numEdit11;
			errColumn1.Width = 40;
			// caption of column
			errColumn1.CaptionID = 150192;
			grid_ImportErrors.Columns.Add(errColumn1, -1);

			TzColumn errColumn3 = new TzColumn("errorType", "ErrorType");
			errColumn3.CaptionID = 150224;
			errColumn3.Width = 80;
			// caption of column
			errColumn3.CaptionID = 150200;
			grid_ImportErrors.Columns.Add(errColumn3, -1);

			TzColumn errColumn4 = new TzColumn("description", "Description");
			errColumn4.CaptionID = 150216;
			errColumn4.Width = 200;
			// caption of column
			errColumn4.CaptionID = 150201;
			grid_ImportErrors.Columns.Add(errColumn4, -1);

			TzColumn errColumn5 = new TzColumn("details", "Details");
			errColumn5.CaptionID = 150214;
			errColumn5.Width = 400;
			// caption of column
			errColumn5.CaptionID = 150202;
			grid_ImportErrors.Columns.Add(errColumn5, -1);

			// Init grid
			grid_ImportErrors.LoadConfig(false);
			grid_ImportErrors.EndUpdate();

            #endregion
            // Only these two tabs get a TextID here, and tab_Log keeps the text set in
            // InitializeComponent.
            tab_ImportProcess.TextID = 150167;
            tab_ImportErrors.TextID = 150168;

            // In design mode the queue is not created and no event is subscribed, so nothing can
            // be enqueued.
            if (!DesignMode)
            {
                importQueue = new Queue<ImportQueueItem>();
                if (manager != null)
                {
                    // Matched by the unsubscribe in DoneControl.
                    manager.QueryProcessed += Manager_QueryProcessed;
                }
            }
        }

        /// <summary>
        /// Undoes the runtime part of InitControl and is called only from Dispose(true). It
        /// unsubscribes first, so no handler can enqueue into the queue while it is being cleared
        /// and set to null.
        /// </summary>
        private void DoneControl()
        {
            if (!DesignMode)
            {
                if (manager != null)
                {
                    manager.QueryProcessed -= Manager_QueryProcessed;
                }
                if (importQueue != null)
                {
                    // Items that are still queued are dropped without being shown.
                    importQueue.Clear();
                    importQueue = null;
                }
                if (grid_ImportProcess != null)
                {
                    grid_ImportProcess.SaveConfig(false);
                }
                if (grid_ImportErrors != null)
                {
                    grid_ImportErrors.SaveConfig(false);
                }
            }
        }

        /// <summary>
        /// Turns an "ErrorProtocol" table into a TzErrorProtocol for the given table, then adds one
        /// errors-grid row and one log entry for each item. A null or empty table does nothing.
        /// </summary>
        private void PutErrors(TzTable tableEnum, DataTable dt)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                grid_ImportErrors.BeginUpdate();

                TzErrorProtocol errProt = new TzErrorProtocol(tableEnum);
                errProt.RefreshFromTable(dt);
                foreach (TzErrorItem errItem in errProt)
                {
                    TzRow row = grid_ImportErrors.NewRow();
                    // The number continues across calls, because only Clear empties the grid. With
                    // 3 rows already present, the next row gets 4.
                    row["num"].Value = grid_ImportErrors.Rows.Count + 1;

                    string errStr;
                    // IsError picks the red "Error" label and otherwise the yellow-green "Warning"
                    // label. errStr keeps the text so it can be reused as the log prefix.
                    if (errItem.IsError)
                    {
                        row["errorType"].ForeColor = Color.Red;                        
                        row["errorType"].Value = errStr = TzLocalization.CreateText(500010, "Error");
                    }
                    else
                    {
                        row["errorType"].ForeColor = Color.YellowGreen;                        
                        row["errorType"].Value = errStr = TzLocalization.CreateText(500004, "Warning");
                    }
                    row["description"].Value = errItem.ErrorMessage;
                    row["details"].Value = errItem.ItemInfo;
                    grid_ImportErrors.Rows.Add(row);

                    // Two appends make one log entry: a time-stamped prefix in the type's colour,
                    // then the message with ItemInfo in brackets, in black.
                    rtb_Log.AppendTimeText(String.Format("{0}: ", errStr), errItem.IsError ? Color.Red : Color.YellowGreen, false, false);
                    rtb_Log.AppendText(String.Format("{0} [{1}]", errItem.ErrorMessage, errItem.ItemInfo), Color.Black, false, true);
                }
                grid_ImportErrors.EndUpdate();
            }
        }

        private void CopyToClipboard(ListView listView)
		{
			StringBuilder builder = new StringBuilder();

			foreach (ListViewItem item in listView.Items)
			{
				builder.Append(item.Text + "\t");
				foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
				{
					builder.Append(lvi.Text + "\t");
				}
				builder.Append(Environment.NewLine);
			}

            TzUtils.SetClipboardText(builder.ToString());
		}

		#endregion
		
		#region Export Methods
		
		/// <summary>
		/// Also switches the visible tab, to the errors tab when any error row exists and otherwise
		/// to the process tab. CreateLog relies on the returned flag.
		/// </summary>
		public Boolean IsExistErrors()
        {
            Boolean isError = this.grid_ImportErrors.Rows.Count > 0;
            this.SelectedTab = isError ? tab_ImportErrors : tab_ImportProcess;
            return isError;
        }

        /// <summary>
        /// Writes a report file into TempLogsDirectory and returns its path. The path is returned
        /// in every case, also when an exception stopped the writing and was shown in a message
        /// box. Statistics and balance sections appear only when their tables exist and have rows.
        /// </summary>
        public string CreateLog(TzImportSettings settings, DataSet ds)
        {
            Boolean isError = IsExistErrors();

            // Aggregate starts from the client name and removes each invalid file-name character
            // in turn. For example, "A/B C" becomes "AB C", and the next line turns the space into
            // an underscore.
            string importClient = Path.GetInvalidFileNameChars().Aggregate(settings.ImportClient, (current, c) => current.Replace(c.ToString(), String.Empty));
            // Name pattern: a fixed prefix, then "_" plus the cleaned client name when one is
            // left, then "_" plus a yyMMddhhmmss timestamp and ".log". For the client "AB C", the
            // part after the prefix starts with "_AB_C_".
            string file = Path.Combine(TzTypesSettings.TempLogsDirectory, String.Format("ObbenixImport{0}{1}.log", String.IsNullOrEmpty(importClient) ? String.Empty : String.Format("_{0}", importClient.Replace(' ', '_')), DateTime.Now.ToString("_yyMMddhhmmss")));

            string strImportFile = settings.DataPath;

            // Declared outside the try so that finally can close a writer that was opened even
            // when a later write throws.
            TextWriter tw = null;
            try
            {
                tw = File.CreateText(file);
                tw.WriteLine(TzLocalization.CreateText(158000, "Obbenix Import-Protocol"));
                tw.WriteLine();
                // {0,-32} left-pads each label to 32 characters, so all values start in column 33.
                tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158001, "Date and Time:"), DateTime.Now));
                tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158002, "Import File Name:"), strImportFile));
                tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158003, "Client Name:"), settings.ImportClient));
                tw.WriteLine();
                tw.WriteLine(TzLocalization.CreateText(158004, "Import Statistics"));
                tw.WriteLine();
                
                // Only the first row is read. A counter column that is missing gives 0, while a
                // present value that is not a boxed int throws, and the catch below ends the
                // report.
                DataTable dt = ds.Tables["Statistics"];
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    var addressNew = dt.Columns.Contains("partyNew") ? (int)row["partyNew"] : 0;
                    var addressChanged = dt.Columns.Contains("partyChanged") ? (int)row["partyChanged"] : 0;
                    var debitorNew = dt.Columns.Contains("debtorNew") ? (int)row["debtorNew"] : 0;
                    var debitotChanged = dt.Columns.Contains("debtorChanged") ? (int)row["debtorChanged"] : 0;
                    var creditorNew = dt.Columns.Contains("creditorNew") ? (int)row["creditorNew"] : 0;
                    var creditorChanged = dt.Columns.Contains("creditorChanged") ? (int)row["creditorChanged"] : 0;
                    var transNew = dt.Columns.Contains("transactionNew") ? (int)row["transactionNew"] : 0;
                    var transChanged = dt.Columns.Contains("transactionChanged") ? (int)row["transactionChanged"] : 0;
                    var invoicesNew = dt.Columns.Contains("invoiceNew") ? (int)row["invoiceNew"] : 0;
                    var invoicesChanged = dt.Columns.Contains("invoiceChanged") ? (int)row["invoiceChanged"] : 0;

                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158005, "Addresses new:"), addressNew));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158006, "Addresses changed:"), addressChanged));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158007, "Debtors new:"), debitorNew));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158008, "Debtors changed:"), debitotChanged));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158009, "Creditors new:"), creditorNew));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158010, "Creditors changed:"), creditorChanged));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158011, "Transactions new:"), transNew));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158012, "Transactions changed:"), transChanged));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158013, "Invoices new:"), invoicesNew));
                    tw.WriteLine(String.Format("{0,-32}{1}", TzLocalization.CreateText(158014, "Invoices changed:"), invoicesChanged));
                    tw.WriteLine();
                }
                tw.WriteLine();
                
                // One line per account. The columns accountCode, accountName, debit, credit,
                // numDebit and numCredit are read unconditionally, and the debit and credit totals
                // are summed along the way.
                DataTable dt2 = ds.Tables["StatisticsBalance"];
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    // The credit header is 22 wide so that it spans the 6-wide debit count, a
                    // space and the 15-wide credit amount (6 + 1 + 15 = 22).
                    tw.WriteLine(String.Format("{0,-22} {1,-60} {2,15} {3,22}", TzLocalization.CreateText(158015, "Account"), TzLocalization.CreateText(158016, "Name"), TzLocalization.CreateText(158017, "Debit"), TzLocalization.CreateText(158018, "Credit")));
                    tw.WriteLine(F('-', 130));

                    decimal summoryDebit = 0;
                    decimal summoryCredit = 0;

                    foreach (DataRow row in dt2.Rows)
                    {
                        var accountNumber = (string)row["accountCode"];
                        var accountName = (string)row["accountName"];
                        var debitAmount = (decimal)row["debit"];
                        var creditAmount = (decimal)row["credit"];
                        var debitCount = (int)row["numDebit"];
                        var creditCount = (int)row["numCredit"];

                        summoryDebit += debitAmount;
                        summoryCredit += creditAmount;

                        // Row layout: 22 + 1 + 60 + 1 + 15 means the debit amount ends at column
                        // 99, and the credit amount ends at 99 + 1 + 6 + 1 + 15 = 122. The header
                        // and totals are aligned to these widths.
                        tw.WriteLine(String.Format("{0,-22} {1,-60} {2,15:N} {3,6} {4,15:N} {5,6}", accountNumber, accountName, debitAmount, debitCount, creditAmount, creditCount));
                    }

                    tw.WriteLine(F('-', 130));
                    // The 81-wide blank plus the 18-wide debit total ends at 99, and 99 + 5 + 18 =
                    // 122, so both totals sit under the amount columns of the rows.
                    tw.WriteLine(String.Format("{0,81}{1,18:N}{2,5}{3,18:N}", " ", summoryDebit, " ", summoryCredit));
                    tw.WriteLine(F('-', 130));

                    tw.WriteLine();
                    tw.WriteLine();
                }

                // This section appears only when the errors grid has rows.
                if (isError)
                {
                    tw.WriteLine(TzLocalization.CreateText(158019, "Errors and Warnings:"));
                    tw.WriteLine();

                    // Each column width is the longest of its caption and every trimmed cell
                    // value, plus 4. For example, a 7-character caption with a longest value of 30
                    // gives 34.
                    Dictionary<String, Int32> dict = new Dictionary<String, Int32>();
                    foreach (TzColumn tzColumn in this.grid_ImportErrors.Columns)
                    {
                        Int32 maxLength = tzColumn.Caption.Length;
                        foreach (TzRow tzRow in this.grid_ImportErrors.Rows)
                        {
                            String drStr = tzRow[tzColumn].StringTrimValue;
                            if (drStr.Length > maxLength)
                                maxLength = drStr.Length;
                        }
                        maxLength += 4;
                        dict.Add(tzColumn.Name, maxLength);
                    }


                    foreach (TzRow tzRow in this.grid_ImportErrors.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (TzColumn tzColumn in this.grid_ImportErrors.Columns)
                        {
                            // Builds a format such as "{0,-34}" for each column, so every value is
                            // left-aligned and padded to its column's width.
                            sb.Append(String.Format("{0,-" + dict[tzColumn.Name].ToString() + "}", tzRow[tzColumn].StringTrimValue));
                        }
                        tw.WriteLine(sb.ToString());
                    }

                }
            }
            catch (Exception ex)

            {
                // The file may be left with only part of the report, and the returned path still
                // points to it.
                MessageBox.Show("DEBUG: " + ex.Message);
            }
            finally
            {
                // Runs after success and after a caught exception alike.
                if (tw != null)
                    tw.Close();
            }

            return file;
        }

        /// <summary>
        /// Returns count copies of ch. A count of zero or less gives an empty string, because the
        /// loop never runs. CreateLog uses it for the 130-dash separator lines.
        /// </summary>
        private string F(char ch, int count)
        {
            StringBuilder sb = new StringBuilder(count);

            while (count-- > 0)
                sb.Append(ch);

            return sb.ToString();
        }

        private string F1(object obj, int size)
        {
            string str = null;
            if (obj.GetType() == typeof(decimal))
            {
                str = ((decimal)obj).ToString("N");
            }
            else
            {
                str = obj.ToString();
            }
            return F(' ', size - str.Length) + str;
        }

        private string F2(object obj, int size)
        {
            string str = null;
            if (obj.GetType() == typeof(decimal))
            {
                str = ((decimal)obj).ToString("N");
            }
            else
            {
                str = obj.ToString();
            }
            return str + F(' ', size - str.Length);
        }

        #endregion

        #region Log API

        /// <summary>
        /// Empties both grids only. The log text, the queue and ProgressValue are left as they are.
        /// </summary>
        public void Clear()
		{
			grid_ImportProcess.Rows.Clear();
			grid_ImportErrors.Rows.Clear();

		}

		/// <summary>
		/// Moves queued manager events into the process grid. Items are first sorted by kind under
		/// the queue lock, then the grid is updated outside that lock but still inside syncObj.
		/// </summary>
		public void ImportProcess()
		{
			lock (syncObj)
			{
				// When the grid is gone this returns before draining, so queued items stay queued.
				if (this.grid_ImportProcess == null || this.grid_ImportProcess.Rows == null)
					return;

                // Set by any visible change, and it chooses the redraw mode passed to EndUpdate.
                var isNeedListsRefresh = false;

				grid_ImportProcess.BeginUpdate();
                // If more than one INIT arrives in one drain, only the last one is applied.
                ImportQueueItem initItem = null;
                List<ImportQueueItem> startItems = new List<ImportQueueItem>();
                List<ImportQueueItem> processItems = new List<ImportQueueItem>();
                List<ImportQueueItem> endItems = new List<ImportQueueItem>();

                // The event handlers lock the same object, so enqueuing waits only during this
                // loop.
                lock (importQueue)
                {
                    while (importQueue.Count > 0)
                    {
                        List<ImportQueueItem> lists = null;
                        ImportQueueItem item = importQueue.Dequeue();
                        // All values below are read from the first row of the item's "Manager"
                        // table.
                        var ManagerTable = item.DS.Tables["Manager"];
                        switch (item.Type)
                        {
                            case ImportQueueType.INIT:
                                initItem = item;
                                break;
                            case ImportQueueType.START:
                                lists = startItems;
                                item.currTable = (TzTable)ManagerTable.Rows[0]["table"];
                                item.countRows = (Int32)ManagerTable.Rows[0]["rows"];
                            break;
                            case ImportQueueType.PROCESS:
                                lists = processItems;
                                item.currTable = (TzTable)ManagerTable.Rows[0]["table"];
                                item.counter = (Int32)ManagerTable.Rows[0]["counter"];
                                item.countErrors = (Int32)ManagerTable.Rows[0]["errors"];
                                break;
                            case ImportQueueType.END:
                                lists = endItems;
                                item.currTable = (TzTable)ManagerTable.Rows[0]["table"];
                                // The boxed value must be unboxed as the Int32 it is stored as
                                // before it is narrowed to UInt16 and cast to the enum, because
                                // unboxing straight to UInt16 would throw.
                                item.err = (TzCommandError)(UInt16)(Int32)ManagerTable.Rows[0]["err"];
                                break;
                        }
                        // Removing the table from its DataSet lets it stay usable after the
                        // DataSet is disposed a few lines below.
                        item.dt_Errors = item.DS.Tables["ErrorProtocol"];
                        if (item.dt_Errors != null)
                        {
                            item.DS.Tables.Remove(item.dt_Errors);
                        }
                        // INIT items get no list, so their DataSet is kept for the row creation
                        // below, which disposes it afterwards.
                        if (lists != null)
                        {
                            lists.Add(item);
                            item.DS.Dispose();
                            item.DS = null;
                        }
                    }
                }


                // Adds one process-grid row per "Manager" row. The row's Tag holds the table enum,
                // which START, PROCESS and END use to find the row again.
                if (initItem != null)
                {
                    var ManagerTable = initItem.DS.Tables["Manager"];
                    if (ManagerTable != null)
                    {
                        foreach (DataRow row in ManagerTable.Rows)
                        {
                            var table = (TzTable)(Int32)row["table"];
                            var tableName = TzAttributProvider.GetName(table);

                            var gridRow = grid_ImportProcess.NewRow();
                            gridRow["num"].Value = grid_ImportProcess.Rows.Count + 1;
                            gridRow["table"].Value = tableName;
                            gridRow.Tag = table;
                            grid_ImportProcess.Rows.Add(gridRow);
                            grid_ImportProcess.SelectedRow = gridRow;
                            isNeedListsRefresh = true;
                        }
                    }
                    initItem.DS.Dispose();
                    initItem.DS = null;
                }

                // Finds the table's row by Tag, creating one if INIT did not list the table, then
                // resets its start time, counters and result to "0%". Rows and the current count
                // are shown in blue only when rows is non-zero.
                foreach (var item in startItems)
                {
                    var tableName = TzAttributProvider.GetName(item.currTable);

                    TzRow foundRow = null;
                    foreach (TzRow row in grid_ImportProcess.Rows)
                    {
                        if ((TzTable)row.Tag == item.currTable)
                        {
                            foundRow = row;
                            break;
                        }
                    }

                    // A row created here gets its Tag set further below, so later PROCESS and END
                    // items for the table find it.
                    if (foundRow == null)
                    {
                        foundRow = grid_ImportProcess.NewRow();
                        foundRow["num"].Value = grid_ImportProcess.Rows.Count + 1;
                        foundRow["table"].Value = tableName;
                        grid_ImportProcess.Rows.Add(foundRow);
                    }
                    foundRow["start"].Value = DateTime.Now.ToLongTimeString();
                    foundRow["end"].Value = "";
                    foundRow["rows"].Value = item.countRows;
                    foundRow["curr"].Value = 0;
                    foundRow["errors"].Value = 0;
                    foundRow["result"].Value = "0%";
                    foundRow["rows"].ForeColor = item.countRows == 0 ? Color.Black : Color.Blue;
                    foundRow["curr"].ForeColor = item.countRows == 0 ? Color.Black : Color.Blue;
                    foundRow["errors"].ForeColor = Color.Black;
                    // The Tag is set again on found rows as well, which keeps the lookup key in
                    // line with currTable.
                    foundRow.Tag = item.currTable;
                    grid_ImportProcess.SelectedRow = foundRow;
                    isNeedListsRefresh = true;
                }

                // For the matching row, updates the current count, the running error total and the
                // percentage, then passes the item's error table to PutErrors even if no row
                // matched.
                foreach (var item in processItems)
                {
                    Int32 tmp = 0;
                    var tableName = TzAttributProvider.GetName(item.currTable);

                    foreach (TzRow row in grid_ImportProcess.Rows)
                    {
                        if ((TzTable)row.Tag == item.currTable)
                        {
                            var rowsCount = row["rows"].IntValue;
                            // The error count of the message is added to the total already in the
                            // grid. With 3 shown and 2 reported, the row shows 5.
                            item.countErrors += row["errors"].IntValue;

                            // Integer percentage: 37 of 120 rows gives 3700 / 120 = 30, shown as
                            // "30%". A table with 0 rows counts as 100%.
                            if (rowsCount != 0)
                                tmp = (item.counter * 100) / rowsCount;
                            else
                                tmp = 100;

                            if (row["curr"].IntValue != item.counter)
                            {
                                row["curr"].Value = item.counter;
                                row["curr"].ForeColor = Color.Blue;
                                isNeedListsRefresh = true;
                            }

                            if (row["errors"].IntValue != item.countErrors)
                            {
                                row["errors"].Value = item.countErrors;
                                row["errors"].ForeColor = Color.Red;
                                isNeedListsRefresh = true;
                            }

                            // When the percentage text is unchanged the result cell is left alone,
                            // though the current count or the error total may already have asked
                            // for a redraw.
                            if (row["result"].StringValue == tmp + "%")
                            {
                                break;
                            }

                            row["result"].Value = tmp + "%";
                            isNeedListsRefresh = true;
                            break;
                        }
                    }
                    PutErrors(item.currTable, item.dt_Errors);
                }

                // Stamps the end time and replaces the percentage with the error enum's name. That
                // name has no '%', so the row now counts as finished in ProgressValue.
                foreach (var item in endItems)
                {
                    foreach (TzRow row in grid_ImportProcess.Rows)
                    {
                        if ((TzTable)row.Tag == item.currTable)
                        {
                            row["end"].Value = DateTime.Now.ToLongTimeString();
                            row["result"].Value = item.err.ToString();
                            isNeedListsRefresh = true;
                            break;
                        }
                    }
                }

                startItems.Clear();
                processItems.Clear();
                endItems.Clear();

                // Rows with an empty result, such as rows that INIT listed but that were never
                // started, count as unfinished. For example, 4 rows with 1 finished gives 25.
                var rowsCountFull = grid_ImportProcess.Rows.Count;
                var rowsResultCounter = 0;
                foreach (TzRow row in grid_ImportProcess.Rows)
                {
                    var temp = row["result"].StringValue;
                    if (!String.IsNullOrEmpty(temp) && !temp.Contains('%')) 
                        rowsResultCounter++;
                }
                if (rowsCountFull == 0)
                {
                    this.ProgressValue = 0;
                }
                else
                {
                    this.ProgressValue = (rowsResultCounter * 100) / rowsCountFull;
                }

                // The list is redrawn only when something changed, and otherwise EndUpdate is told
                // to redraw nothing.
                grid_ImportProcess.EndUpdate(isNeedListsRefresh ? TzGridRedrawObjectType.ListOnly : TzGridRedrawObjectType.None);
            }
		}

		/// <summary>
		/// Appends copies of the other control's process rows and error rows, cell by cell,
		/// matching columns by name, which works because both controls get the same columns in
		/// InitControl. The errors tab is selected afterwards when any error row exists.
		/// </summary>
		public void ImportFrom(TzImportProtocol importControl)
		{
            var rows = new List<TzRow>();
            foreach (TzRow row in importControl.grid_ImportProcess.Rows)
			{
				TzRow gridRow = this.grid_ImportProcess.NewRow();
				foreach (TzColumn column in importControl.grid_ImportProcess.Columns)
				{
					gridRow[column.Name].Value = row[column.Name].Value;
					gridRow[column.Name].ForeColor = row[column.Name].ForeColor;
				}
				rows.Add(gridRow);
			}
            // The copied rows are added in one batch.
            this.grid_ImportProcess.Rows.AddRange(rows);

			rows = new List<TzRow>();
			foreach (TzRow row in importControl.grid_ImportErrors.Rows)
			{
				TzRow gridRow = this.grid_ImportErrors.NewRow();
				foreach (TzColumn column in importControl.grid_ImportErrors.Columns)
				{
					gridRow[column.Name].Value = row[column.Name].Value;
					gridRow[column.Name].ForeColor = row[column.Name].ForeColor;
				}
				rows.Add(gridRow);
			}
            this.grid_ImportErrors.Rows.AddRange(rows);

            // show errors
            if (this.grid_ImportErrors.Rows.Count > 0)
                this.SelectedTab = tab_ImportErrors;

		}

        #endregion

        /// <summary>
        /// Stores the client name and database for MigrateBeginEnd, and writes a time-stamped log
        /// line with both names in blue.
        /// </summary>
        public void MigrateBegin(string name, string db)
        {

            this.name = name;
            this.db = db;
            rtb_Log.AppendTimeText("Migrate client '", false);
            rtb_Log.AppendText(this.name, Color.Blue, false, false);
            rtb_Log.AppendText("' to database '");
            rtb_Log.AppendText(this.db, Color.Blue, false, false);
            rtb_Log.AppendText("'", Color.Black, false, true);
        }

        /// <summary>
        /// Writes the completion line using the name and database stored by MigrateBegin. The
        /// result message is green when err is NoError and red otherwise.
        /// </summary>
        public void MigrateBeginEnd(string name, string db, TzCommandError err, string errMsg)
        {

            rtb_Log.AppendTimeText("Migrate client '", false);
            rtb_Log.AppendText(this.name, Color.Blue, false, false);
            rtb_Log.AppendText("' to database '");
            rtb_Log.AppendText(this.db, Color.Blue, false, false);
            rtb_Log.AppendText("' completed. Result: ", Color.Black, false, false);
            rtb_Log.AppendText(errMsg, err == TzCommandError.NoError ? Color.Green : Color.Red, false, true);
        }

        #region Overrides
        /// <summary>
        /// Registers with the manager only after the base class has created the handle.
        /// </summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!DesignMode)
            {
                if (manager != null)
                    manager.AllowHandle(this);
            }
        }

        /// <summary>
        /// Deregisters before the base class tears the handle down, the reverse of OnHandleCreated.
        /// </summary>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            if (!DesignMode)
            {
                if (manager != null)
                    manager.DeniedHandle(this);
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// DoneControl runs before base.Dispose, so the grids still exist when their configuration
        /// is saved.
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

        #region Translator Requests
        /// <summary>
        /// Routes only the four import commands to their handlers, and any other command is
        /// ignored.
        /// </summary>
        private void Manager_QueryProcessed(TzQuery query)
        {
            switch (query.Cmd)
            {
                case TzCommand.IMP_INIT:
                    Manager_OnImporterInited(query);
                break;
                case TzCommand.IMP_START:
                    Manager_OnImporterStarted(query);
                break;
                case TzCommand.IMP_PROCESSING:
                    Manager_OnImporterProcessing(query);
                break;
                case TzCommand.IMP_END:
                    Manager_OnImporterStoped(query);
                break;
            }
        }

        /// <summary>
        /// Each handler locks the queue exactly as ImportProcess does while draining, so an item is
        /// never added halfway through a drain.
        /// </summary>
        private void Manager_OnImporterInited(TzQuery query)
        {
            lock (importQueue)
            {
                // query.DS remains in queue! don't dispose, use - where need
                query.AutoDisposingDS = false;
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.INIT, query.DS));
            }
        }

        /// <summary>
        /// Same pattern as the INIT handler, tagging the DataSet as START.
        /// </summary>
        private void Manager_OnImporterStarted(TzQuery query)
        {
            lock (importQueue)
            {
                // query.DS remains in queue! don't dispose, use - where need
                query.AutoDisposingDS = false;
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.START, query.DS));
            }
        }

        /// <summary>
        /// Same pattern as the INIT handler, tagging the DataSet as PROCESS. One item is queued per
        /// progress message, and ImportProcess applies them all in one drain.
        /// </summary>
        private void Manager_OnImporterProcessing(TzQuery query)
        {
            lock (importQueue)
            {
                // query.DS remains in queue! don't dispose, use - where need
                query.AutoDisposingDS = false;
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.PROCESS, query.DS));
            }
        }

        /// <summary>
        /// Same pattern as the INIT handler, tagging the DataSet as END.
        /// </summary>
        private void Manager_OnImporterStoped(TzQuery query)
        {
            lock (importQueue)
            {
                // query.DS remains in queue! don't dispose, use - where need
                query.AutoDisposingDS = false;
                importQueue.Enqueue(new ImportQueueItem(ImportQueueType.END, query.DS));
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the two grid tabs and the log tab with fixed sizes. Both grids are read-only,
        /// cannot add rows and cannot sort. The tabs are added in the order log, process, errors,
        /// and SelectedIndex is set to 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab_ImportProcess = new TzTabPage();
            this.grid_ImportProcess = new TzGrid();
            this.tab_ImportErrors = new TzTabPage();
            this.grid_ImportErrors = new TzGrid();
            this.tab_Log = new TzTabPage();
            this.tab_ImportProcess.SuspendLayout();
            this.tab_ImportErrors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_ImportProcess
            // 
            this.tab_ImportProcess.AccessArea = TzAccessArea.None;
            this.tab_ImportProcess.BackColor = Color.Transparent;
            this.tab_ImportProcess.Controls.Add(this.grid_ImportProcess);
            this.tab_ImportProcess.Location = new Point(4, 24);
            this.tab_ImportProcess.Name = "tab_ImportProcess";
            this.tab_ImportProcess.Padding = new Padding(3);
            this.tab_ImportProcess.Size = new Size(635, 562);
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
            this.grid_ImportProcess.BackColor = Color.White;
            this.grid_ImportProcess.BorderStyle = BorderStyle.FixedSingle;
            this.grid_ImportProcess.CanAddNewRow = false;
            this.grid_ImportProcess.CanSearch = false;
            this.grid_ImportProcess.ColumnBackColor = Color.LightGray;
            this.grid_ImportProcess.ConfigActive = true;
            this.grid_ImportProcess.ConfirmDelete = false;
            this.grid_ImportProcess.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_ImportProcess.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ImportProcess.Dock = DockStyle.Fill;
            this.grid_ImportProcess.DoNotShowCaptionCreateNewRow = false;
            this.grid_ImportProcess.FirstVisibleRowNumber = 0;
            this.grid_ImportProcess.LineColor = Color.LightGray;
            this.grid_ImportProcess.Location = new Point(3, 3);
            this.grid_ImportProcess.Name = "grid_ImportProcess";
            this.grid_ImportProcess.ReadOnly = true;
            this.grid_ImportProcess.RowsCount = 0;
            this.grid_ImportProcess.RowsCountToSendRequest = 5;
            this.grid_ImportProcess.ShowExportExcel = true;
            this.grid_ImportProcess.Size = new Size(629, 556);
            this.grid_ImportProcess.Sortable = false;
            this.grid_ImportProcess.TabIndex = 2;
            this.grid_ImportProcess.UnFocusedSelectedColor = Color.Gray;
            this.grid_ImportProcess.VirtualSorting = false;
            // 
            // tab_ImportErrors
            // 
            this.tab_ImportErrors.AccessArea = TzAccessArea.None;
            this.tab_ImportErrors.BackColor = Color.Transparent;
            this.tab_ImportErrors.Controls.Add(this.grid_ImportErrors);
            this.tab_ImportErrors.Location = new Point(4, 24);
            this.tab_ImportErrors.Name = "tab_ImportErrors";
            this.tab_ImportErrors.Padding = new Padding(3);
            this.tab_ImportErrors.Size = new Size(635, 562);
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
            this.grid_ImportErrors.BackColor = Color.White;
            this.grid_ImportErrors.BorderStyle = BorderStyle.FixedSingle;
            this.grid_ImportErrors.CanAddNewRow = false;
            this.grid_ImportErrors.CanSearch = false;
            this.grid_ImportErrors.ColumnBackColor = Color.LightGray;
            this.grid_ImportErrors.ConfigActive = true;
            this.grid_ImportErrors.ConfirmDelete = false;
            this.grid_ImportErrors.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_ImportErrors.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ImportErrors.Dock = DockStyle.Fill;
            this.grid_ImportErrors.DoNotShowCaptionCreateNewRow = false;
            this.grid_ImportErrors.FirstVisibleRowNumber = 0;
            this.grid_ImportErrors.LineColor = Color.LightGray;
            this.grid_ImportErrors.Location = new Point(3, 3);
            this.grid_ImportErrors.Name = "grid_ImportErrors";
            this.grid_ImportErrors.ReadOnly = true;
            this.grid_ImportErrors.RowsCount = 0;
            this.grid_ImportErrors.RowsCountToSendRequest = 5;
            this.grid_ImportErrors.ShowExportExcel = true;
            this.grid_ImportErrors.Size = new Size(629, 556);
            this.grid_ImportErrors.Sortable = false;
            this.grid_ImportErrors.TabIndex = 2;
            this.grid_ImportErrors.UnFocusedSelectedColor = Color.Gray;
            this.grid_ImportErrors.VirtualSorting = false;
            // 
            // tab_Log
            // 
            this.tab_Log.Location = new Point(4, 24);
            this.tab_Log.Name = "tab_Log";
            this.tab_Log.Size = new Size(635, 562);
            this.tab_Log.TabIndex = 2;
            this.tab_Log.Text = "Migration log";
            this.tab_Log.UseVisualStyleBackColor = true;
            // 
            // TzImportProtocol
            // 
            this.Controls.Add(this.tab_Log);
            this.Controls.Add(this.tab_ImportProcess);
            this.Controls.Add(this.tab_ImportErrors);
            this.SelectedIndex = 0;
            this.Size = new Size(643, 590);
            this.tab_ImportProcess.ResumeLayout(false);
            this.tab_ImportErrors.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
