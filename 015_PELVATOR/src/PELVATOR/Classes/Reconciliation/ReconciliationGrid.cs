/*
 * Shows reconciliation results in a tree grid: each statement result adds its transaction rows,
 * and in CAMT mode with balance errors shown, also an opening and a closing balance row. A
 * transaction with several postings gets grey child rows, and one with a single posting is shown
 * as one flat row. FillResults must run before any other action because it stores the manager that
 * the handlers, double-click, F5 and delete use. Rows keep their compare result in Tag, and most
 * handlers read SelectedRow.Tag to decide what to pass to the manager. ErrorProcessing turns
 * compare errors into remarks, colours and an icon code, and the selected position is remembered
 * so a reload selects the same place again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

using PelvaTor.Reconciliation;

using PelriDor;

using IxtaVik;

namespace PelvaTor.Classes.Reconciliation
{
    /// <summary>
    /// Grid control that shows reconciliation compare results and sends every user action on a row
    /// to the IReconciliationManager.
    /// </summary>
    public class ReconciliationGrid : TzGrid, ICamtCompareResultControl
    {
        /// <summary>
        /// Raised only by the account synchronization menu item, which is added to the context menu
        /// only in debug mode.
        /// </summary>
        public event System.Action OnAccSync;

        /// <summary>
        /// Replaced on every FillResults call and null before the first one; only the F5 path
        /// checks for null, because the other paths need rows and rows only come from FillResults.
        /// </summary>
        private IReconciliationManager manager;
        /// <summary>
        /// Row index of the last selection, or -1 when nothing has been selected; FillResults uses
        /// it to select the same position after a reload.
        /// </summary>
        private int lastSelectedIndex = -1;

        private readonly object syncRoot = new object();

        /// <summary>
        /// These three items carry a TzTransactionEditorType in Tag, which
        /// mi_CreateTransaction_Click casts back; ShowResolveMenu copies their text, TextID and
        /// Tag.
        /// </summary>
        private readonly TzMenuItem mi_CreateSimpleTransaction;
        private readonly TzMenuItem mi_CreateCompoundTransaction;
        private readonly TzMenuItem mi_CreatePaymentRun;

        private readonly TzMenuItem mi_ShowStatement;
        private readonly TzMenuItem mi_OpenTransaction;
        private readonly TzMenuItem mi_DeleteStatement;

        private readonly TzMenuItem mi_AccSync;

        /// <summary>
        /// Tree helper bound to the "status" column; InitColumns creates it, and FillResults adds
        /// every row through it.
        /// </summary>
        private TzGridTreeNodeControl gridTreeStatus;

        public ReconciliationGrid()
        {
            Name = "CamtReconciliationGrid";
            AllowFiltering = true;
            CanSearch = true;
            ConfirmDelete = false;
            AllowDelete = true;
            CanAddNewRow = false;
            Sortable = true;


            mi_AccSync = new TzMenuItem("Account syncronization");
            mi_AccSync.Click += (s, e) => OnAccSync?.Invoke();
            mi_AccSync.Localize("ID_ACC_SYNC");

            mi_ShowStatement = new TzMenuItem("Show statement");
            mi_ShowStatement.Click += mi_ShowStatement_Click;
            mi_ShowStatement.TextID = 318335;

            mi_CreateSimpleTransaction = new TzMenuItem("Create Simple Transaction");
            mi_CreateSimpleTransaction.Tag = TzTransactionEditorType.Simple;
            mi_CreateSimpleTransaction.Click += mi_CreateTransaction_Click;
            mi_CreateSimpleTransaction.TextID = 318377;


            mi_CreateCompoundTransaction = new TzMenuItem("Create Compound Transaction");
            mi_CreateCompoundTransaction.Tag = TzTransactionEditorType.Compound;
            mi_CreateCompoundTransaction.Click += mi_CreateTransaction_Click;
            mi_CreateCompoundTransaction.TextID = 318378;


            mi_CreatePaymentRun = new TzMenuItem("Create Payment Run");
            mi_CreatePaymentRun.Tag = TzTransactionEditorType.Payment;
            mi_CreatePaymentRun.Click += mi_CreateTransaction_Click;
            mi_CreatePaymentRun.TextID = 318363;

            mi_OpenTransaction = new TzMenuItem("Open transaction");
            mi_OpenTransaction.Tag = this;
            mi_OpenTransaction.Click += mi_OpenTransaction_Click;
            mi_OpenTransaction.TextID = 318337;

            mi_DeleteStatement = new TzMenuItem("Delete statement");
            mi_DeleteStatement.Tag = this;
            mi_DeleteStatement.Click += mi_DeleteStatement_Click;
            mi_DeleteStatement.Localize();

            // The sync item and its separator come first in the menu and appear only in debug
            // mode.
            if (TzTypesSettings.isDebugMode)
            {
                AddMenuItem(mi_AccSync, TzContextMenuItemEnabled.Always, null);
                AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Always, null);
            }

            AddMenuItem(mi_ShowStatement, TzContextMenuItemEnabled.Always, null);
            AddMenuItem(mi_DeleteStatement, TzContextMenuItemEnabled.Always, null);
            AddMenuItem(mi_OpenTransaction, TzContextMenuItemEnabled.Always, null);
            AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Always, null);
            AddMenuItem(mi_CreatePaymentRun, TzContextMenuItemEnabled.Always, null);
            AddMenuItem(mi_CreateCompoundTransaction, TzContextMenuItemEnabled.Always, null);
            AddMenuItem(mi_CreateSimpleTransaction, TzContextMenuItemEnabled.Always, null);

            // Enables or disables the menu items from the selected row just before the context
            // menu opens.
            BeforeMouseRightButtonDown += gridSource_BeforeMouseRightButtonDown;

            // columns
            InitColumns();

            LoadConfig(false);
        }

        /// <summary>
        /// Opens the matched booking on double-click; balance rows, whose Tag is a
        /// StatementCompareResult, and transactions with no Target do nothing.
        /// </summary>
        protected override void OnMouseDoubleClicked(object sender, EventArgs args)
        {
            base.OnMouseDoubleClicked(sender, args);

            if (SelectedRow?.Tag == null) return;

            if (SelectedRow.Tag is TransactionCompareResult)
            {
                TransactionCompareResult tResult = SelectedRow.Tag as TransactionCompareResult;
                if (tResult?.Target != null)
                {
                    manager.OpenTransaction(tResult.Target);
                }
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Stores the index of the selected row for FillResults to restore.
        /// </summary>
        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            base.OnSelectedIndexChanged(sender, e);

            TzRow row = SelectedRow;
            List<TransactionCompareResult> transactionCompareResults = new List<TransactionCompareResult>();
            if (row != null)
            {
                if (row.Tag is StatementCompareResult) transactionCompareResults.AddRange((row.Tag as StatementCompareResult).TransactionCompareResults);
                else if (row.Tag is TransactionCompareResult) transactionCompareResults.Add(row.Tag as TransactionCompareResult);

                // When the status cell holds tree info with a parent row, the parent's index is
                // stored, so a reload selects the transaction row and not one of its children.
                if (row["status"].Value is TzGridTreeNodeInfo)
                {
                    TzGridTreeNodeInfo info = row["status"].Value as TzGridTreeNodeInfo;
                    if (info.ParentRow != null)
                    {
                        row = info.ParentRow;
                    }
                }

                lastSelectedIndex = Rows.IndexOf(row);
            }
        }

        /// <summary>
        /// The grid's own row removal is always cancelled; instead the whole CAMT report behind the
        /// selected transaction is deleted through the manager, and the rows argument is not read.
        /// </summary>
        protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            base.OnBeforeRowsDeleted(args, rows);

            args.Cancel = true;

            TransactionCompareResult tResult = SelectedRow?.Tag as TransactionCompareResult;
            if (tResult?.Source == null) return;
            manager.DeleteCamtReport(tResult.Source.CamtReportId);
        }

        /// <summary>
        /// F5 reloads the data through the manager once FillResults has set it; the key still goes
        /// on to the base handling, whose result is returned.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5 && manager != null)
            {
                manager.LoadData();
            }
            return (base.ProcessCmdKey(ref msg, keyData));
        }

        #region Public Methods

        public void Clear()
        {
            Rows.Clear();
        }

        /// <summary>
        /// Rebuilds all rows from the results. Example with three statements, balance errors shown
        /// and none present: Balance from (statement 0), the transactions of statements 0, 1 and 2,
        /// then Balance until (statement 2). A middle statement gets its own balance rows only when
        /// it carries that balance error.
        /// </summary>
        public void FillResults(IReconciliationManager manager, StatementCompareResult[] result)
        {
            this.manager = manager;
            // Running order counter, starting at 0 and passed by ref to every AddRow and
            // AddSubRows call in this fill.
            int lastOrder = 0;

            try
            {
                // EndUpdate sits in finally, so it is paired with BeginUpdate even when filling
                // throws.
                BeginUpdate();
                Rows.Clear();

                // A null result leaves the grid empty and restores no selection.
                if (result != null)
                {
                    List<TzRow> tzRowList = new List<TzRow>();

                    bool isTheFirstStatement;
                    bool isTheLastStatement;
                    for (Int32 i = 0; i < result.Length; i++)
                    {
                        StatementCompareResult scr = result[i];

                        isTheFirstStatement = i == 0;
                        isTheLastStatement = i + 1 == result.Length;

                        string accountNumber = scr.Source.AccountNumber;

                        // Balance rows are shown only when balance errors are switched on and the
                        // reconciliation type is Camt; the same test guards the closing balance
                        // row below.
                        if (manager.ReconciliationViewModel.ShowBalanceErrors && manager.ReconciliationViewModel.ReconciliationType == ReconciliationTypeEnum.Camt)
                        {
                            #region Balance from

                            // The first statement always gets an opening balance row; later ones
                            // get one only when their opening balance is wrong.
                            if (isTheFirstStatement || scr.Errors.ContainsError<WrongBalanceFrom>())
                            {
                                TzRow rowBalFrom = NewBalanceRow(scr);
                                gridTreeStatus.AddRow(ref lastOrder, rowBalFrom);
                                tzRowList.Add(rowBalFrom);

                                if (scr.Errors.ContainsError<WrongBalanceFrom>())
                                {
                                    // Colours the balance cell and fills the remarks and fix cells
                                    // for the wrong opening balance.
                                    ErrorProcessing(rowBalFrom, new CompareError[] { new WrongBalanceFrom() });
                                }
                            }

                            #endregion
                        }

                        #region Postings

                        // Collects this statement's transaction rows so they are added after its
                        // opening balance row and before its closing one.
                        List<TzRow> tempTzRowList = new List<TzRow>();
                        // Transactions without a Source are skipped; postings without a Source are
                        // skipped in the same way below.
                        foreach (TransactionCompareResult tcr in scr.TransactionCompareResults.Where(t => t.Source != null))
                        {
                            String posId = tcr.Source.Id;

                            #region transactions

                            // Placeholder row for the transaction; it is replaced when there is
                            // exactly one posting.
                            TzRow transactionRow = NewRow();
                            transactionRow.Tag = tcr;

                            List<TzRow> postingSubRowList = new List<TzRow>();
                            foreach (PostingCompareResult pcr in tcr.PostingCompareResults.Where(p => p.Source != null))
                            {
                                TzRow postingSubRow = NewRow();
                                // Child rows carry the parent transaction result in Tag, so
                                // handlers run on a child act on its transaction.
                                postingSubRow.Tag = tcr;
                                postingSubRowList.Add(postingSubRow);

                                FillRow(postingSubRow, tcr, pcr, false);
                                postingSubRow["text"].Value = pcr.Target?.Text ?? pcr.Source.Text;
                                postingSubRow["remittanceInfo"].Value = pcr.Source.RemittanceInfo;
                                postingSubRow["partyName"].Value = pcr.Source.PartyName;
                                postingSubRow["payslip"].Value = pcr.Source.ReferenceNumber;

                                PostingErrorProcessing(postingSubRow, pcr.Errors);
                                foreach (TzColumn col in Columns)
                                {
                                    // Child rows are grey so they stand apart from the black
                                    // transaction row.
                                    postingSubRow[col].ForeColor = Color.Gray;
                                }
                            }

                            // With one posting, that posting row becomes the transaction row and
                            // no child rows remain; with zero postings the blank placeholder is
                            // kept and FillRow below gets a null posting.
                            if (postingSubRowList.Count == 1)
                            {
                                transactionRow = postingSubRowList[0];
                                transactionRow.Tag = tcr;
                                postingSubRowList = new List<TzRow>();
                                foreach (TzColumn col in Columns)
                                {
                                    transactionRow[col].ForeColor = Color.Black;
                                }

                                transactionRow.BackColor = Color.White;
                            }
                            else
                            {
                                foreach (TzRow subRow in postingSubRowList)
                                {
                                    // Resolve buttons are hidden on child rows, so resolving is
                                    // done from the transaction row.
                                    subRow["fix"].Visible = false;
                                    subRow["err"].Visible = subRow["err"].StringValue != transactionRow["err"].StringValue;
                                }

                                // Only the multi-posting parent takes the transaction text; a
                                // promoted single posting keeps the posting's text.
                                transactionRow["text"].Value = tcr.Source.Text;
                            }

                            // Overwrites date, amounts and currency with the transaction's own
                            // values, also on a promoted posting row; the first posting is passed
                            // only for the foreign-currency test in FillRow.
                            FillRow(transactionRow, tcr, tcr.PostingCompareResults.Where(p => p.Source != null).FirstOrDefault(), true);
                            transactionRow["status"].Visible = false; transactionRow["status"].Editable = false;

                            // The document number shows only when a matching booking exists.
                            if (tcr.Target != null)
                            {
                                transactionRow["docNum"].Value = tcr.Target.DocNum;
                            }
                            else
                            {
                                transactionRow["docNum"].Visible = false;
                            }

                            // 1 means no errors, 0 only auto-resolvable errors, -1 any other
                            // error; the icon below is picked from this value.
                            Int32 errorResult = ErrorProcessing(transactionRow, tcr.Errors);

                            tempTzRowList.Add(transactionRow);
                            #endregion

                            // The status text depends only on whether the source is a debtor
                            // payment.
                            String statusStr = tcr.Source.IsDebtorPayment ? TzLocalization.Localize("Debit Note") : TzLocalization.Localize("Credit Note");
                            // Picks the ok, warning or error icon from the error code.
                            Image rowIcon = errorResult == 1 ? PelvaTor.Properties.Resources.ok.ToBitmap() : errorResult == 0 ? PelvaTor.Properties.Resources.invoiceWarning : PelvaTor.Properties.Resources.error.ToBitmap();

                            // Adds the transaction row with its icon and status text;
                            // postingSubRowList is empty for transactions with zero or one
                            // posting, so these get no children.
                            gridTreeStatus.AddSubRows(ref lastOrder, transactionRow, rowIcon, statusStr, postingSubRowList, false, false);
                        }

                        tzRowList.AddRange(tempTzRowList);

                        if (manager.ReconciliationViewModel.ShowBalanceErrors && manager.ReconciliationViewModel.ReconciliationType == ReconciliationTypeEnum.Camt)
                        {
                            #region Balance until
                            // The last statement always gets a closing balance row; earlier ones
                            // get one only when their closing balance is wrong.
                            if (isTheLastStatement || scr.Errors.ContainsError<WrongBalanceUntil>())
                            {
                                TzRow rowBalUntil = NewBalanceRow(scr, false);
                                gridTreeStatus.AddRow(ref lastOrder, rowBalUntil);
                                tzRowList.Add(rowBalUntil);

                                if (scr.Errors.ContainsError<WrongBalanceUntil>())
                                {
                                    ErrorProcessing(rowBalUntil, new CompareError[] { new WrongBalanceUntil() });
                                }
                            }
                            #endregion
                        }
                        #endregion

                    }

                    // All rows go into the grid at once after the loop.
                    Rows.AddRange(tzRowList);

                    // Restores the previous selection, clamped to the last row: index 12 with 8
                    // new rows selects row 7.
                    if (lastSelectedIndex >= 0 && Rows.Count > 0)
                    {
                        if (lastSelectedIndex >= Rows.Count)
                            lastSelectedIndex = Rows.Count - 1;

                        SelectedRow = Rows[lastSelectedIndex];
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Passed as a callback to FixCamtResult; builds a new menu from copies of the three create
        /// items that keep their Tag, so the shared click handler still finds the editor type, and
        /// shows it at the cursor.
        /// </summary>
        public void ShowResolveMenu(TransactionCompareResult result)
        {
            ContextMenuStrip resolveMenu = new ContextMenuStrip();
            TzMenuItem[] menuItms = { mi_CreateSimpleTransaction, mi_CreateCompoundTransaction, mi_CreatePaymentRun };

            foreach (TzMenuItem menuItm in menuItms)
            {
                TzMenuItem item = new TzMenuItem();
                item.Text = menuItm.Text;
                item.TextID = menuItm.TextID;
                item.Tag = menuItm.Tag;
                item.Click += mi_CreateTransaction_Click;
                resolveMenu.Items.Add(item);
            }
            Point point = PointToClient(System.Windows.Forms.Cursor.Position);
            resolveMenu.Show(this, point);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the column keys used by every string index in this class and the display order;
        /// renaming a key needs the same change wherever rows index it.
        /// </summary>
        private void InitColumns()
        {
            Columns.Clear();

            //camtStatus
            gridTreeStatus = new TzGridTreeNodeControl(this, "status");
            // The "status" column is created by the tree control constructor above, so it is
            // fetched here and not added.
            TzColumn col = Columns["status"];
            col.SortType = System.Windows.Forms.SortOrder.Ascending;
            col.Width = 100;

            col = new TzColumn("docDate", "Date");
            col.Width = 64; col.CaptionID = 318323; col.AllowEdit = false; col.AllowSort = false;
            TzGridDatePicker editDate = new TzGridDatePicker();
            col.EditControl = editDate;
            Columns.Add(col);

            TzGridTextButton gtbDocNum = new TzGridTextButton() { Text = "..." }; gtbDocNum.ButtonClicked += new EventHandler(gtb_DocNum_ButtonClicked);
            col = new TzColumn("docNum", "Doc#");
            col.Width = 40; col.CaptionID = 318322; col.AllowEdit = false; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("text", "Text");
            col.Width = 150; col.CaptionID = 318324; col.AllowEdit = false; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("payslip", "Payslip");
            col.Width = 80; col.CaptionID = 7619; col.AllowEdit = false; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("partyName", "Party");
            col.Width = 150; col.CaptionID = 7620; col.AllowEdit = false; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            // One number editor is shared by the debit, credit, balance and amount FC columns.
            TzGridNumberEdit editReconNumber = new TzGridNumberEdit();
            editReconNumber.InputType = TzInputType.DecimalRel;

            col = new TzColumn("debit", "Debit");
            col.Width = 80; col.CaptionID = 318325; col.EditControl = editReconNumber; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Right; col.AllowSort = false;
            Columns.Add(col);
            col = new TzColumn("credit", "Credit");
            col.Width = 80; col.CaptionID = 318326; col.EditControl = editReconNumber; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Right; col.AllowSort = false;
            Columns.Add(col);
            col = new TzColumn("balance", "Balance");
            col.Width = 80; col.CaptionID = 318327; col.EditControl = editReconNumber; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Right; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.Width = 50; col.CaptionID = 318329; col.AllowEdit = false; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("amountFC", "Amount FC");
            col.Width = 80; col.CaptionID = 318330; col.EditControl = editReconNumber; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Right; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            TzGridNumberEdit editExchRate = new TzGridNumberEdit();
            editExchRate.InputType = TzInputType.Decimal6;
            col = new TzColumn("exchangeRate", "Ex. rate");
            col.Width = 80; col.CaptionID = 318331; col.EditControl = editExchRate; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Right; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("isConfirmed", "Is confirmed");
            col.Width = 60; col.CaptionID = 318332; col.EditControl = new TzGridCheckBox(); col.AllowEdit = false; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);

            // Show message for the row
            col = new TzColumn("err", "Remarks");
            col.Width = 120; col.CaptionID = 318333; col.AllowEdit = false; col.AllowSort = false;
            Columns.Add(col);

            TzGridButton editBtn = new TzGridButton();
            editBtn.Text = TzLocalization.CreateText(318334, "Resolve");
            editBtn.Alignment = StringAlignment.Center;
            // Clicking Resolve in any row runs btn_SourceFix_Click.
            editBtn.Click += btn_SourceFix_Click;

            col = new TzColumn("fix", "Resolve");
            // The only editable column, so the button can be clicked; ErrorProcessing shows and
            // enables it per row.
            col.Width = 64; col.CaptionID = 318334; col.AllowEdit = true; col.TextAlign = HorizontalAlignment.Center; col.EditControl = editBtn; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("info", "Additional Info");
            col.Width = 240; col.CaptionID = 318376; col.AllowEdit = false; col.Visible = true; col.AllowSort = false;
            Columns.Add(col);

            col = new TzColumn("remittanceInfo", (String)TzLocalization.Localize("ID_REMITTANCE_INFO"));
            col.Width = 240; col.AllowEdit = false; col.Visible = false; col.AllowSort = false;
            Columns.Add(col);
        }

        /// <summary>
        /// Lists only errors whose type derives from InvoicePaymentError, not the base type itself,
        /// as localized type names joined by ";": two such errors A and B give "A;B". The remarks
        /// cell is hidden when there are none.
        /// </summary>
        private void PostingErrorProcessing(TzRow row, CompareError[] errors)
        {
            String msg = String.Empty;
            String divider = String.Empty;

            foreach (var error in errors)
            {
                if (error.GetType().IsSubclassOf(typeof(InvoicePaymentError)))
                {
                    msg = $"{msg}{divider}{TzLocalization.Localize(error.GetType().Name)}";
                    if (String.IsNullOrEmpty(divider)) divider = ";";
                }
            }

            bool hasMessage = msg != String.Empty;
            Color misMatchColor = true ? Color.Gold : Color.Red;

            row["err"].Visible = hasMessage;
            row["err"].ForeColor = misMatchColor;
            row["err"].Value = msg;
        }

        /// <summary>
        /// Example: WrongAmount and WrongDate give remarks "WrongAmount;WrongDate" (localized), fix
        /// text "Resolve", and coloured amount and date cells; the return is 0 when all errors are
        /// auto-resolvable and -1 otherwise. On balance rows this shows again the fix and remarks
        /// cells that NewBalanceRow hid.
        /// </summary>
        private Int32 ErrorProcessing(TzRow row, CompareError[] errors)
        {
            String msg = String.Empty;
            String divider = String.Empty;
            String fixstr = GetFixString(errors);

            foreach (CompareError error in errors)
            {
                msg = $"{msg}{divider}{TzLocalization.Localize(error.GetType().Name)}";
                if (String.IsNullOrEmpty(divider)) divider = ";";
            }

            bool hasMessage = msg != String.Empty;
            // Gold marks only auto-resolvable errors and red marks the rest; with no errors this
            // value does not matter, because the method returns 1.
            bool onlyAutoresolvable = errors.OnlyAutoresolvable();
            Color misMatchColor = onlyAutoresolvable ? Color.Gold : Color.Red;

            row["fix"].Visible = hasMessage;
            row["fix"].Editable = hasMessage;
            row["err"].Visible = hasMessage;
            row["err"].ForeColor = misMatchColor;
            row["err"].Value = msg;

            // Colours only the cells that belong to each error type; other error types change only
            // the remarks.
            foreach (CompareError error in errors)
            {
                if (error is WrongAmount)
                {
                    row["debit"].ForeColor = misMatchColor;
                    row["credit"].ForeColor = misMatchColor;
                    row["amountFC"].ForeColor = misMatchColor;
                    row["exchangeRate"].ForeColor = misMatchColor;
                }
                else if (error is WrongDate)
                {
                    row["docDate"].ForeColor = misMatchColor;
                }
                else if (error is WrongBalanceFrom || error is WrongBalanceUntil)
                {
                    row["balance"].ForeColor = misMatchColor;
                }
            }

            row["fix"].Value = fixstr;

            if (!hasMessage)
            {
                return 1;
            }
            else
            {
                return onlyAutoresolvable ? 0 : -1;
            }
        }

        /// <summary>
        /// No errors give an empty label and several errors give "Resolve"; a single error gets a
        /// label that matches its type, with "Resolve" for types not listed.
        /// </summary>
        private string GetFixString(CompareError[] errors)
        {
            if (errors.Length == 0)
            {
                return String.Empty;
            }
            if (errors.Length > 1)
            {
                return TzLocalization.CreateText(318334, "Resolve");
            }

            CompareError error = errors[0];
            if (error is WrongAmount)
            {
                return TzLocalization.CreateText(318315, "Change amounts");
            }
            else if (error is WrongDate)
            {
                return TzLocalization.CreateText(318314, "Change date");
            }
            else if (error is WrongBalanceFrom || error is WrongBalanceUntil)
            {
                return TzLocalization.CreateText(318316, "Create transaction");
            }
            else if (error is WrongConfirmed)
            {
                return TzLocalization.CreateText(318313, "Confirm");
            }
            else if (error is PaymentNotCreated)
            {
                return TzLocalization.Localize("ID_RECONCILIATION_CREATE_PAYMENT");
            }
            else
            {
                return TzLocalization.CreateText(318334, "Resolve");
            }
        }

        /// <summary>
        /// Builds a grey summary row tagged with the statement result, with every cell hidden
        /// except date, balance and text; isFrom picks the From values and false picks the Until
        /// values.
        /// </summary>
        private TzRow NewBalanceRow(StatementCompareResult scr, Boolean isFrom = true)
        {
            TzRow row = NewRow();
            row.Tag = scr;

            foreach (TzColumn col in Columns)
            {
                row[col].Visible = false;
            }

            row["docDate"].Value = isFrom ? scr.Source.DateFrom : scr.Source.DateUntil;
            row["docDate"].Visible = true;
            row["balance"].Value = isFrom ? scr.Source.BalanceFrom : scr.Source.BalanceUntil;
            row["balance"].Visible = true;
            row["text"].Value = isFrom ? TzLocalization.Localize("Balance from") : TzLocalization.Localize("Balance until");
            row["text"].Visible = true;
            row.BackColor = Color.FromArgb(235, 235, 235);

            return row;
        }

        /// <summary>
        /// Fills one row from either the transaction or the posting source, chosen by
        /// isTransactionSource; date and confirmed status always come from the transaction, and
        /// info is set only on transaction fills.
        /// </summary>
        private void FillRow(TzRow row, TransactionCompareResult tcr, PostingCompareResult pcr, Boolean isTransactionSource)
        {
            bool isDebit = isTransactionSource ? tcr.Source.IsDebit : pcr.Source.IsDebit;
            decimal amount = isTransactionSource ? tcr.Source.Amount : pcr.Source.Amount;
            string amountCurrency = isTransactionSource ? tcr.Source.CurrencyCode : pcr.Source.CurrencyCode;
            decimal amountFC = isTransactionSource ? tcr.Source.AmountFc : pcr.Source.AmountFc;
            decimal exchangeRate = isTransactionSource ? tcr.Source.ExchangeRate : pcr.Source.ExchangeRate;
            if (isTransactionSource)
            {
                row["info"].Value = tcr.Source.Info;
            }

            row["balance"].Visible = false;

            row["docDate"].Value = tcr.Source.Date;
            row["isConfirmed"].Value = tcr.Source.Confirmed;
            row["currencyCode"].Value = amountCurrency;

            // Only the debit or the credit cell is shown; the other is set to 0 and hidden.
            if (isDebit)
            {
                row["debit"].Value = amount;
                row["debit"].Visible = true;

                // credit
                row["credit"].Value = 0;
                row["credit"].Visible = false;
            }
            else
            {
                row["credit"].Value = amount;
                row["credit"].Visible = true;

                //debit
                row["debit"].Value = 0;
                row["debit"].Visible = false;
            }

            // && binds tighter than ||, so the FC cells hide for the bank account currency, or for
            // an invoice payment in the key currency. Example: EUR account, USD amount: hidden for
            // a USD invoice payment with USD key currency, otherwise amount FC and rate are
            // filled.
            if (amountCurrency == manager.BankAccountCurrencyCode
                || pcr?.Source?.PostingType == CamtPostingType.InvoicePayment && amountCurrency == manager.KeyCurrencyCode)
            {
                row["amountFC"].Visible = row["exchangeRate"].Visible = false;
            }
            else
            {
                row["amountFC"].Value = amountFC;
                row["exchangeRate"].Value = exchangeRate;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Statement, delete and create items need a transaction row, and child rows count because
        /// their Tag is the parent; opening a booking also needs a Target.
        /// </summary>
        void gridSource_BeforeMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            bool resultFound = false;
            bool createTransactionPossible = false;
            if (SelectedRow != null)
            {
                resultFound = SelectedRow.Tag is TransactionCompareResult;

                TransactionCompareResult result = SelectedRow.Tag as TransactionCompareResult;
                createTransactionPossible = result?.Target != null;
            }
            mi_ShowStatement.Enabled = resultFound;
            mi_DeleteStatement.Enabled = resultFound;

            mi_OpenTransaction.Enabled = createTransactionPossible;

            mi_CreateSimpleTransaction.Enabled = resultFound;
            mi_CreateCompoundTransaction.Enabled = resultFound;
            mi_CreatePaymentRun.Enabled = resultFound;
        }

        /// <summary>
        /// The editor type comes from the clicked item's Tag, which holds a TzTransactionEditorType
        /// for both the context items and the ShowResolveMenu copies.
        /// </summary>
        void mi_CreateTransaction_Click(object sender, EventArgs e)
        {
            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result == null) return;

            TzTransactionEditorType typeEditor = (TzTransactionEditorType)(sender as System.Windows.Forms.ToolStripItem).Tag;

            manager.CreateTransaction(typeEditor, result);
        }

        /// <summary>
        /// Works on any row whose Tag implements ICompareResult; the manager may call
        /// ShowResolveMenu to let the user pick a transaction type.
        /// </summary>
        async void btn_SourceFix_Click(object sender, EventArgs e)
        {
            ICompareResult result = SelectedRow?.Tag as ICompareResult;
            if (result == null) return;

            await manager.FixCamtResult(result, ShowResolveMenu);
        }

        void mi_OpenTransaction_Click(object sender, EventArgs e)
        {
            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result?.Target == null) return;

            manager.OpenTransaction(result.Target);
        }

        /// <summary>
        /// Does nothing unless the selected row has a matched booking, which is then deleted
        /// through the manager.
        /// </summary>
        void mi_DeleteTransaction_Click(object sender, EventArgs e)
        {
            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result?.Target == null) return;

            manager.DeleteTransaction(result.Target);
        }

        void mi_ShowStatement_Click(object sender, EventArgs e)
        {
            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result != null)
            {
                manager.ShowCamtReport(result);
            }
        }

        /// <summary>
        /// Deletes the whole CAMT report of the selected transaction by its id, the same call that
        /// a grid row delete makes.
        /// </summary>
        void mi_DeleteStatement_Click(object sender, EventArgs e)
        {
            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result?.Source == null) return;
            manager.DeleteCamtReport(result.Source.CamtReportId);
        }

        /// <summary>
        /// Leaves the grid control's focus before opening the matched booking; rows without a
        /// Target do nothing.
        /// </summary>
        void gtb_DocNum_ButtonClicked(object sender, EventArgs e)
        {
            ControlLostFocus(true, true);

            TransactionCompareResult result = SelectedRow?.Tag as TransactionCompareResult;
            if (result?.Target == null) return;
            manager.OpenTransaction(result.Target);
        }
        #endregion
    }
}
