/*
 * Shows a read-only statement of postings for one cost center in a grid and lets the user open,
 * clone, create and delete the transactions behind those postings. Setting CostCenterID runs
 * GetData, which sends a cost-center query through TzClient.Instance and hands the returned
 * DataSet to Fill. Fill turns each Posting row into a non-editable grid row and shows or hides its
 * cells according to that posting's data. Menu items, keyboard shortcuts and double-click all go
 * through the same private command methods, which share one transaction form taken from
 * TzClient.TransactionForm. A save-transaction event subscribed at construction reloads the grid,
 * and it is unsubscribed on dispose.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using IxtaVik;
using PelvaTor;
using PelriDor;
using TelbeNix;

namespace PelvaTor {
    /// <summary>
    /// A grid that lists the postings of one cost center, with commands that open, clone, create or
    /// delete the transactions behind those postings.
    /// </summary>
    public class TzGridCCStatement : TzGrid {
        #region Members

        /// <summary>
        /// Context-menu entries created in InitControl and wired to the same command methods that
        /// ProcessCmdKey uses for Ctrl+N, Ctrl+O and Ctrl+D.
        /// </summary>
        private TzMenuItem mi_NewTransaction;
        private TzMenuItem mi_OpenTransaction;
        private TzMenuItem mi_CloneTransaction;

        /// <summary>
        /// -1 means no cost center is chosen; GetData then clears the rows instead of querying.
        /// </summary>
        private int costCenterID = -1;

        #endregion


        #region Designer

        /// <summary>
        /// Hides the base Columns member with `new` but returns the same collection. It is kept out
        /// of designer serialization and the property grid because InitControl builds the columns
        /// in code.
        /// </summary>
        [TzConfigItem, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new TzColumnCollection Columns {
            get {
                return base.Columns;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int CostCenterID {
            get {
                return this.costCenterID;
            }
            // Every assignment reloads from the server, even when the value is unchanged.
            // Assigning -1 empties the grid.
            set {
                this.costCenterID = value;
                GetData();
            }
        }

        #endregion


        #region Constructor / Destructor

        /// <summary>
        /// All setup is in InitControl, so a grid created this way already has its columns, menu
        /// items and event subscription.
        /// </summary>
        public TzGridCCStatement() : base() {
            InitControl();
        }

        #region Control Implementation

        private void InitControl() {
            // Runs before the property assignments below, so the size and name it sets are then
            // overwritten by them.
            InitializeComponent();

            AllowDrop = true;

            // Grid properties
            this.AllowFiltering = true;
            this.CanSearch = true;
            this.ConfigActive = false;
            this.AllowDelete = true;
            this.BackColor = Color.White;

            // Form properties
            this.Dock = DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(496, 280);
            this.TabIndex = 0;

            // Postings come only from the server query, so the grid never offers an empty row for
            // direct entry.
            CanAddNewRow = false;

            DeleteMessageID = 35067; // Transaktion = 35067
            MenuItemDeleteID = 35019; //Delete = 35019;
            MenuItemSortUpID = 520008; //Sort = 520008;
            MenuItemSortDownID = 520009; //Sort = 520009;
            MenuItemRemoveID = 520010; //Remove = 520010;
            MenuItemFieldChooserID = 520011; //Show Fieldchooser = 520011;


            // The literal text appears to be the default caption; TextID is set alongside it on
            // the same item.
            mi_NewTransaction = new PelriDor.TzMenuItem("New Transaction", new EventHandler(this.mi_NewTransaction_Click));
            mi_NewTransaction.TextID = 35017;
            mi_NewTransaction.ShortcutKeys = Keys.Control | Keys.N;

            mi_OpenTransaction = new PelriDor.TzMenuItem("Open Transaction", new EventHandler(this.mi_OpenTransaction_Click));
            mi_OpenTransaction.TextID = 35018;
            // The resource name must match the embedded icon's full manifest name in this
            // assembly, because the stream is read at construction time.
            mi_OpenTransaction.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico"));
            mi_OpenTransaction.ShortcutKeys = Keys.Control | Keys.O;

            mi_CloneTransaction = new PelriDor.TzMenuItem("Clone Transaction", new EventHandler(this.mi_CloneTransaction_Click));
            mi_CloneTransaction.TextID = 34628;
            mi_CloneTransaction.ShortcutKeys = Keys.Control | Keys.D;

            // Clone and Open are registered with the Rows setting, while New uses Always. New
            // creates a transaction without needing a selected posting.
            AddMenuItem(mi_CloneTransaction, TzContextMenuItemEnabled.Rows, null);
            AddMenuItem(mi_OpenTransaction, TzContextMenuItemEnabled.Rows, null);
            AddMenuItem(mi_NewTransaction, TzContextMenuItemEnabled.Always, null);


            // One variable is reused for every column. Each column is configured completely before
            // Columns.Add, and then the variable is reassigned.
            TzColumn col = null;


            // TzGridNumberEdit is cast to TextBox to set alignment, so that cast must remain
            // valid. The document-number editor takes whole numbers (Long), while the amount
            // editors below take decimals.
            TzGridNumberEdit column_editor_0 = new TzGridNumberEdit();
            column_editor_0.InputType = TzInputType.Long;
            ((System.Windows.Forms.TextBox)column_editor_0).TextAlign = HorizontalAlignment.Right;

            // Column keys such as "docNum" are the indexers Fill uses on each row, so renaming a
            // key here requires the same change in Fill.
            col = new TzColumn("docNum", "Doc.#");
            col.EditControl = column_editor_0;
            col.Width = 40;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 35001;
            this.Columns.Add(col, -1);

            col = new TzColumn("docDate", "D.-Date");
            col.Width = 70;
            col.ExportAsDate = true;
            col.CaptionID = 35000;
            this.Columns.Add(col, -1);

            col = new TzColumn("text", "Text");
            col.Width = 245;
            col.CaptionID = 35002;
            this.Columns.Add(col, -1);

            col = new TzColumn("account", "Acc");
            col.Width = 50;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            col.CaptionID = 103210;
            this.Columns.Add(col, -1);

            col = new TzColumn("contraAccount", "C/Acc");
            col.Width = 50;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            col.CaptionID = 35003;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_4 = new TzGridNumberEdit();
            column_editor_4.InputType = TzInputType.Decimal;
            // With IsShowZero set, a zero debit is displayed rather than left blank. Fill writes 0
            // into whichever of debit or credit does not apply to the posting.
            column_editor_4.IsShowZero = true;
            ((System.Windows.Forms.TextBox)column_editor_4).TextAlign = HorizontalAlignment.Right;

            col = new TzColumn("debitAmount", "Debit");
            col.Width = 85;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = column_editor_4;
            col.CaptionID = 35004;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_5 = new TzGridNumberEdit();
            column_editor_5.IsShowZero = true;
            column_editor_5.InputType = TzInputType.Decimal;
            ((System.Windows.Forms.TextBox)column_editor_5).TextAlign = HorizontalAlignment.Right;

            col = new TzColumn("creditAmount", "Credit");
            col.Width = 85;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = column_editor_5;
            col.CaptionID = 35005;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_7 = new TzGridNumberEdit();
            column_editor_7.IsShowZero = true;
            column_editor_7.InputType = TzInputType.Decimal;
            ((System.Windows.Forms.TextBox)column_editor_7).TextAlign = HorizontalAlignment.Right;

            // VAT, foreign-currency, party, invoice and audit columns start hidden at the column
            // level. Fill still sets per-cell visibility for several of them on each row.
            col = new TzColumn("vatAmount", "VAT Amount");
            col.Width = 80;
            col.CaptionID = 35006;
            col.EditControl = column_editor_7;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("vatCode", "VAT Code");
            col.Width = 80;
            col.CaptionID = 35007;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            col.Visible = false;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_9 = new TzGridNumberEdit();
            column_editor_9.IsShowZero = true;
            column_editor_9.InputType = TzInputType.VAT;

            col = new TzColumn("vatPercent", "VAT%");
            col.Width = 50;
            col.CaptionID = 35008;
            col.EditControl = column_editor_9;
            col.Visible = false;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_10 = new TzGridNumberEdit();
            column_editor_10.InputType = TzInputType.Decimal;
            ((System.Windows.Forms.TextBox)column_editor_10).TextAlign = HorizontalAlignment.Right;

            // Balance shows the running subtotal amount from each posting. Its editor does not set
            // IsShowZero, unlike the other amount editors.
            col = new TzColumn("balance", "Balance");
            col.Width = 123;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = column_editor_10;
            col.CaptionID = 35012;
            this.Columns.Add(col, -1);

            col = new TzColumn("currencyCode", "Curr.");
            col.CaptionID = 35009;
            col.Width = 40;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_14 = new TzGridNumberEdit();
            column_editor_14.IsShowZero = true;
            column_editor_14.InputType = TzInputType.Decimal;
            ((System.Windows.Forms.TextBox)column_editor_14).TextAlign = HorizontalAlignment.Right;

            col = new TzColumn("fcAmount", "F.-Amount");
            col.CaptionID = 35010;
            col.Width = 80;
            col.EditControl = column_editor_14;
            col.Visible = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Columns.Add(col, -1);

            TzGridNumberEdit column_editor_15 = new TzGridNumberEdit();
            column_editor_15.IsShowZero = true;
            column_editor_15.InputType = TzInputType.ExchangeRate;
            ((System.Windows.Forms.TextBox)column_editor_15).TextAlign = HorizontalAlignment.Right;

            col = new TzColumn("exchangeRate", "Ex.-Rate");
            col.CaptionID = 35011;
            col.Width = 60;
            col.EditControl = column_editor_15;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("partyNum", "Party#");
            col.Width = 50;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 35014;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("partyName", "Party");
            col.Width = 100;
            col.CaptionID = 35015;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("invoiceNum", "Invoice#");
            col.Width = 40;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 35016;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("freeInvoiceNum", "Free Inv.#");
            col.Width = 40;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 34676;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("costCenterCode", "CC#");
            col.Width = 40;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 34618;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("userName", "User");
            col.Width = 60;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.CaptionID = 34620;
            col.Visible = false;
            this.Columns.Add(col, -1);

            col = new TzColumn("modifyDate", "Modify Date");
            col.Width = 60;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = new TzGridDatePicker();
            col.CaptionID = 34621;
            col.Visible = false;
            this.Columns.Add(col, -1);


            // The handler reloads the grid whenever any transaction is saved through TzClient.
            // DoneControl removes it on dispose so the client does not keep calling a disposed
            // grid.
            TzClient.Instance.OnSaveTransaction += new QueryEventHandler(OnTransaction);
        } // INitControl()


        private void DoneControl() {
            // Removing works with a freshly created delegate because delegates compare equal when
            // they share the same target and method.
            TzClient.Instance.OnSaveTransaction -= new QueryEventHandler(OnTransaction);

            // The shared transaction form outlives this grid, so its owner is handed back to the
            // main form before the reference is dropped.
            if (form != null) {
                form.SetOwner(TzClient.MainForm);
                form = null;
            }
        } // DoneControl()

        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// The last form fetched by GetTransactionForm. It holds the same instance as
        /// TzClient.TransactionForm and is used by every command.
        /// </summary>
        private TzTransactionForm form = null;

        /// <summary>
        /// Always opens an Expenses editor for a new Expenses transaction, whichever posting is
        /// selected.
        /// </summary>
        private void NewTransaction() {
            this.GetTransactionForm();

            this.form.NewTransaction(TzTransactionEditorType.Expenses, TzTransactionType.Expenses);
        } // NewTransaction()


        /// <summary>
        /// Deletes the whole transaction of the selected row by wrapping its Guid in a one-item
        /// list and going through the same path as multi-row deletion.
        /// </summary>
        private void DeleteTransaction() {
            if (this.SelectedRow == null) {
                return;
            }
            TzDataRow row = this.SelectedRow.Tag as TzDataRow;



            List<Guid> transactions = new List<Guid>(new Guid[] { row.Guid });
            this.DeleteTransactions(transactions);

        } // DeleteTransaction()


        /// <summary>
        /// Returns true only when the client reports TzCommandError.None. In that case the grid is
        /// reloaded from the server, so the deleted postings vanish, along with any other changes
        /// made since the last load.
        /// </summary>
        private bool DeleteTransactions(List<Guid> transactions) {
            TzCommandError error = TzClient.Instance.DeleteTransactions(transactions);

            if (error == TzCommandError.None) {
                this.GetData();
                return true;
            }
            return false;
        } // DeleteTransactions()


        /// <summary>
        /// Returns false when nothing is selected or the selected row's Tag is not a
        /// TzPostingDataRow. Otherwise it returns true after dispatching on the transaction type.
        /// </summary>
        private bool ShowTransaction() // Open
        {
            TzRow gridrow = this.SelectedRow;
            Guid TransactionID = Guid.Empty;

            if ((gridrow == null) || (!((gridrow.Tag) is TzPostingDataRow))) {
                return false;
            }

            TzPostingDataRow pRow = gridrow.Tag as TzPostingDataRow;

            // A posting carries the Guid and type of its parent transaction, and those, not the
            // posting itself, choose the editor.
            TransactionID = pRow["transactionFID"].GuidValue;
            TzTransactionType t = (TzTransactionType)pRow["transactionTypeFID"].IntValue;

            this.GetTransactionForm();

            // Receipt opens a Purchase editor while keeping the Receipt type. Cost opens as
            // Expenses in both editor and type. Types not listed here call no form method, but the
            // method still returns true.
            switch (t) {
                case TzTransactionType.Generic:
                    this.form.GetTransaction(TzTransactionEditorType.Generic,
                                             TzTransactionType.Generic,
                                             TransactionID,
                                             pRow,
                                             FillAction.None);
                    break;
                case TzTransactionType.Expenses:
                    this.form.GetTransaction(TzTransactionEditorType.Expenses,
                                            TzTransactionType.Expenses,
                                            TransactionID,
                                            pRow,
                                            FillAction.None);
                    break;
                case TzTransactionType.Receipt:
                    this.form.GetTransaction(TzTransactionEditorType.Purchase,
                                            TzTransactionType.Receipt,
                                            TransactionID,
                                            pRow,
                                            FillAction.None);
                    break;
                case TzTransactionType.Cost:
                    this.form.GetTransaction(TzTransactionEditorType.Expenses,
                                            TzTransactionType.Expenses,
                                            TransactionID,
                                            pRow,
                                            FillAction.None);
                    break;
            }

            return true;
        } // ShowTransaction()


        private bool CloneTransaction() // Clone
        {
            // Requires a non-null Tag; the Tag is then read as a TzDataRow, whose transaction Guid
            // and type are passed to the form.
            if ((this.SelectedRow == null) || (this.SelectedRow.Tag == null)) {
                return false;
            }

            TzDataRow pRow = this.SelectedRow.Tag as TzDataRow;

            Guid TransactionID = pRow[TzPostingFilter.TransactionID].GuidValue;
            TzTransactionType t = (TzTransactionType)pRow[TzPostingFrnFilter.TransactionTypeFID].IntValue;

            this.GetTransactionForm();
            // The form's result is passed back, so Ctrl+D is consumed only when the clone call
            // reports success.
            return this.form.CloneTransaction(TransactionID, t);
        } // CloneTransaction()


        private void UpdateStatusBar() {
            if (TzClient.Instance.UI != null) {
                // Passes one less than the grid's row count to the status bar. Nothing is sent
                // when no UI is attached.
                TzClient.Instance.UI.SetRowsCount(this.Rows.Count - 1);
            }
        } // UpdateStatusbar()

        #endregion

        #region Methods

        /// <summary>
        /// Fetches the shared form from TzClient on every call and makes this grid's parent form
        /// its owner before use. Every command calls this first so that `form` is set.
        /// </summary>
        private TzTransactionForm GetTransactionForm() {
            this.form = TzClient.TransactionForm;
            this.form.SetOwner(this.FindForm());
            return this.form;
        } // GetTransactionForm()


        /// <summary>
        /// Queries the server for the current cost center and replaces all rows through Fill. If
        /// the result is anything other than None, it returns without touching the grid, so the
        /// previous rows stay on screen.
        /// </summary>
        private void GetData() {
            if (this.costCenterID == -1) {
                this.Rows.Clear();
                return;
            }

            using (TzQuery query = new TzQuery(this, TzCommand.GetCCStatement)) {
                // The request carries a single table exported from a cost-center row whose only
                // set value here is the ID.
                TzCostCenterDataRow row = new TzCostCenterDataRow();
                row.ID = this.costCenterID;
                query.DS.Tables.Add(row.ExportToDataTable());

                // Both the request and the response are disposed by their using blocks, so the
                // DataSet is only valid inside this scope. Fill copies what it needs into
                // TzPostingDataRow objects first.
                using (TzQuery response = TzClient.Instance.ProcessQuery(query)) {
                    if (response.Result != TzCommandError.None) {
                        return;
                    }
                    // Guid.Empty is passed as the transaction to select, so after a reload Fill
                    // selects a row only if one has an empty TransactionID; otherwise it selects
                    // the first row.
                    this.Fill(response.DS, Guid.Empty);
                }
            }
        } // GetData()


        /// <summary>
        /// Rows whose data row has an empty Guid return true at once and never reach the base
        /// filter logic.
        /// </summary>
        protected override bool FilterRow(TzRow gridRow) {

            TzDataRow tzRow = gridRow.Tag as TzDataRow;
            if ((tzRow != null) && (tzRow.Guid == Guid.Empty)) {
                return true;
            }

            return base.FilterRow(gridRow);
        }


        #region Event-triggers

        /// <summary>
        /// Keeps the status-bar count in step whenever the base grid reports a change in its row
        /// count.
        /// </summary>
        protected override void OnRowsCountChanged(object sender, EventArgs args) {
            UpdateStatusBar();
        }


        /// <summary>
        /// The base handler runs first, then the selected posting's transaction is opened.
        /// </summary>
        protected override void OnMouseDoubleClicked(object sender, EventArgs args) {
            base.OnMouseDoubleClicked(sender, args);
            this.ShowTransaction();
        }


        /// <summary>
        /// Converts the grid rows about to be deleted into transaction IDs and deletes those
        /// transactions on the server. Postings with an empty transactionFID are skipped, and the
        /// list is not deduplicated, so two postings of one transaction add its ID twice.
        /// </summary>
        protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows) {
            List<Guid> transactions = new List<Guid>();

            foreach (TzRow row in rows) {
                TzPostingDataRow post = row.Tag as TzPostingDataRow;
                Guid trID = post["transactionFID"].GuidValue;

                if (trID != Guid.Empty) {
                    transactions.Add(trID);
                }
            }

            // Cancels the grid deletion when there is nothing to delete or the server call fails.
            // When it succeeds, DeleteTransactions has already reloaded the rows before the base
            // handler runs.
            if ((transactions.Count == 0) || (!this.DeleteTransactions(transactions))) {
                args.Cancel = true;
            }

            base.OnBeforeRowsDeleted(args, rows);
        }


        /// <summary>
        /// Shortcuts apply only while WorkControl is null. Returning true consumes the key; every
        /// other path falls through to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (this.WorkControl == null) {
                switch (keyData) {
                    // Ctrl+N opens a new transaction and then breaks, so the key is also passed on
                    // to the base handler.
                    case (Keys.Control | Keys.N): this.NewTransaction(); break;
                    case (Keys.Control | Keys.O):
                        if (this.ShowTransaction()) {
                            return true;
                        }
                        break;
                    case (Keys.Control | Keys.D):
                        if (this.CloneTransaction()) {
                            return true;
                        }
                        break;
                    // F5 reloads from the server for the current cost center and is always
                    // consumed.
                    case (Keys.F5):
                        this.GetData();
                        return true;
                    // Enter opens the selected posting's transaction, like Ctrl+O and
                    // double-click.
                    case (Keys.Enter):
                        if (ShowTransaction()) {
                            return true;
                        }
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, (Keys)keyData);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // DoneControl runs only on explicit disposal, which removes the event subscription and
            // releases ownership of the shared form.
            if (disposing) {
                DoneControl();
            }
            base.Dispose(disposing);
        } // Dispose()


        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds all rows from the "Posting" table of the DataSet, or returns early and leaves
        /// the grid unchanged if that table is missing. The row whose TransactionID equals
        /// transactionID is selected afterwards; if several match, the last one wins, and if none
        /// match, the first row is selected.
        /// </summary>
        public void Fill(DataSet ds, Guid transactionID) {
            DataTable table = ds.Tables["Posting"];
            if (table == null) {
                return;
            }

            List<TzRow> rows = new List<TzRow>();
            // Updates are suspended while rows are built and added in one AddRange, so the grid
            // redraws once instead of once per posting.
            this.BeginUpdate();
            this.ClearRows();
            TzRow setRow = null;

            for (int i = 0, n = table.Rows.Count; i < n; i++) {
                TzPostingDataRow row = new TzPostingDataRow(table.Rows[i]);

                TzRow gridRow = this.NewRow();
                // Every statement row is read-only; changes go through the transaction form
                // instead.
                gridRow.Editable = false;

                // -1 acts as the "not set" marker: a posting without a VAT reference hides its
                // three VAT cells, and the same applies to party and invoice number below.
                if (row[TzPostingFilter.VatFID].IntValue == -1) {
                    gridRow["vatAmount"].Visible = false;
                    gridRow["vatCode"].Visible = false;
                    gridRow["vatPercent"].Visible = false;
                } else {
                    gridRow["vatAmount"].Visible = true;
                    gridRow["vatCode"].Visible = true;
                    gridRow["vatPercent"].Visible = true;
                }

                if (row[TzPostingFrnFilter.PartyNum].IntValue == -1) {
                    gridRow["partyNum"].Visible = false;
                    gridRow["partyName"].Visible = false;
                } else {
                    gridRow["partyNum"].Visible = true;
                    gridRow["partyName"].Visible = true;
                }

                if (row[TzPostingFrnFilter.OriginalInvoiceNum].IntValue == -1) {
                    gridRow["invoiceNum"].Visible = false;
                } else {
                    gridRow["invoiceNum"].Visible = true;
                }

                // Foreign-amount and exchange-rate cells are shown only when the posting's
                // currency differs from the client's and its amount is nonzero. For example, a
                // foreign-currency posting with Amount 0 shows neither.
                if (row[TzPostingFrnFilter.CurrencyID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.ClientCurrencyID].IntValue) {
                    if (row[TzPostingFilter.Amount].DecimalValue != 0) {
                        gridRow["fcAmount"].Visible = true;
                        gridRow["exchangeRate"].Visible = true;
                    } else {
                        gridRow["fcAmount"].Visible = false;
                        gridRow["exchangeRate"].Visible = false;
                    }
                } else {
                    gridRow["fcAmount"].Visible = false;
                    gridRow["exchangeRate"].Visible = false;
                }

                // Subtotal rows are shaded gray and hide their date, number, debit, credit and
                // foreign-currency cells, overriding the currency decision above. Their values are
                // still written below but are not displayed.
                if (row[TzPostingFrnFilter.SubTotal].BooleanValue) {
                    gridRow.BackColor = Color.FromArgb(200, 200, 200);
                    gridRow["docDate"].Visible = false;
                    gridRow["docNum"].Visible = false;
                    gridRow["debitAmount"].Visible = false;
                    gridRow["creditAmount"].Visible = false;
                    gridRow["fcAmount"].Visible = false;
                    gridRow["exchangeRate"].Visible = false;
                } else {

                    gridRow["docDate"].Visible = true;
                    gridRow["docNum"].Visible = true;

                    // Zero or positive amounts are drawn in blue and negative ones in red. A debit
                    // of 120.00 is blue, while a balance of -12.50 is red.
                    gridRow["debitAmount"].ForeColor = (row[TzPostingFrnFilter.DebitAmount].DecimalValue >= 0) ? Color.Blue : Color.Red;
                    gridRow["creditAmount"].ForeColor = (row[TzPostingFrnFilter.CreditAmount].DecimalValue >= 0) ? Color.Blue : Color.Red;
                    gridRow["vatAmount"].ForeColor = (row[TzPostingFilter.VatAmount].DecimalValue >= 0) ? Color.Blue : Color.Red;
                    gridRow["fcAmount"].ForeColor = (row[TzPostingFilter.Amount].DecimalValue >= 0) ? Color.Blue : Color.Red;
                    gridRow["balance"].ForeColor = (row[TzPostingFrnFilter.SubTotalAmount].DecimalValue >= 0) ? Color.Blue : Color.Red;


                    // isDebit decides which side the posting appears on: that side gets the amount
                    // and is shown, and the other gets 0 and is hidden. A credit posting of 50
                    // therefore shows Credit 50 and no Debit.
                    if (row["isDebit"].BooleanValue) {
                        decimal val = row[TzPostingFrnFilter.DebitAmount].DecimalValue;
                        gridRow["debitAmount"].Value = val;
                        gridRow["creditAmount"].Value = Convert.ToDecimal(0);

                        gridRow["debitAmount"].Visible = true;
                        gridRow["creditAmount"].Visible = false;
                    } else {
                        decimal val = row[TzPostingFrnFilter.CreditAmount].DecimalValue;
                        gridRow["debitAmount"].Value = Convert.ToDecimal(0);
                        gridRow["creditAmount"].Value = val;

                        gridRow["debitAmount"].Visible = false;
                        gridRow["creditAmount"].Visible = true;
                    }
                }
                gridRow["docNum"].Value = row[TzPostingFrnFilter.AccountingNum].IntValue;
                // The date value is wrapped together with the loop index i, so each cell carries
                // its row's position in the table.
                gridRow["docDate"].Value = new DateBoxValue(row[TzPostingFrnFilter.DocumentDate].DateValue, i);
                gridRow["text"].Value = row[TzPostingFilter.Text].StringTrimValue;
                gridRow["account"].Value = row[TzPostingFrnFilter.AccountNum].StringTrimValue;
                gridRow["contraAccount"].Value = row[TzPostingFrnFilter.ContraAccountNum].StringTrimValue;
                gridRow["fcAmount"].Value = row[TzPostingFilter.Amount].DecimalValue;
                gridRow["currencyCode"].Value = row[TzPostingFrnFilter.CurrencyCode].StringTrimValue;
                gridRow["exchangeRate"].Value = row[TzPostingFilter.ExchangeRate].DecimalValue;
                gridRow["vatAmount"].Value = row[TzPostingFilter.VatAmount].DecimalValue;
                gridRow["vatCode"].Value = row[TzPostingFrnFilter.VATCode].StringTrimValue;
                gridRow["vatPercent"].Value = row[TzPostingFilter.VatPercent].DecimalValue;
                gridRow["partyNum"].Value = row[TzPostingFrnFilter.PartyNum].StringTrimValue;
                gridRow["partyName"].Value = row[TzPostingFrnFilter.PartyCompanyName].StringTrimValue;
                gridRow["invoiceNum"].Value = row[TzPostingFrnFilter.OriginalInvoiceNum].StringTrimValue;
                gridRow["freeInvoiceNum"].Value = row[TzPostingFrnFilter.ReceiptNum].StringTrimValue;
                gridRow["balance"].Value = row[TzPostingFrnFilter.SubTotalAmount].DecimalValue;
                gridRow["costCenterCode"].Value = row[TzPostingFrnFilter.CostCenterCode].StringTrimValue;
                gridRow["userName"].Value = row[TzPostingFrnFilter.Login].StringTrimValue;
                gridRow["modifyDate"].Value = row[TzPostingFrnFilter.SubTotalModifyDate].DateTimeValue;
                // The Tag keeps the source posting row. ShowTransaction, OnBeforeRowsDeleted and
                // FilterRow read it back, and ShowTransaction rejects a Tag of any other type.
                gridRow.Tag = row;

                rows.Add(gridRow);

                // With Guid.Empty passed by GetData, only postings whose TransactionID is empty
                // can match here.
                if (row[TzPostingFilter.TransactionID].GuidValue == transactionID) {
                    setRow = gridRow;
                }
            }


            this.Rows.AddRange(rows);
            this.EndUpdate();

            if (setRow != null) {
                // Selection happens after EndUpdate so the chosen row is selected in the rebuilt
                // list.
                this.SelectedRow = setRow;
            } else {
                this.SelectFirstRow();
            }
        } // Fill()

        #endregion

        #endregion


        #region Event-handlers

        /// <summary>
        /// Any saved transaction triggers a full reload, whichever cost center it belongs to.
        /// </summary>
        private void OnTransaction(TzQuery query) {
            GetData();
        }


        /// <summary>
        /// Opens the selected posting's transaction, the same action as Ctrl+O.
        /// </summary>
        private void grid_Properties(object sender, EventArgs args) {
            this.ShowTransaction();
        }


        // Gridcontrol

        private void mi_NewTransaction_Click(object sender, EventArgs args) {
            // Menu path for New, equivalent to Ctrl+N.
            this.NewTransaction();
        }


        private void mi_OpenTransaction_Click(object sender, EventArgs args) {
            this.ShowTransaction();
        }

        private void mi_CloneTransaction_Click(object sender, EventArgs args) {
            // The clone result is ignored here, whereas Ctrl+D uses it to decide whether the key
            // is consumed.
            this.CloneTransaction();
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Sets the control's name and default size. InitControl calls it before applying its own
        /// layout values.
        /// </summary>
        private void InitializeComponent() {
            // 
            // TzGridCCStatement
            // 
            this.Name = "TzGridCCStatement";
            this.Size = new System.Drawing.Size(496, 280);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
