/*
 * Shows the postings of one bank transaction in a read-only grid above a transactions view, where
 * the user picks or creates a transaction to link it to. InitForm builds the grid and the view,
 * and FillData depends on both. FillData stores the manager, transaction and payment-run handler,
 * which the button handlers use later. Link passes the first posting's TransactionID and the
 * view's selected TransactionFID to manager.LinkBankTransaction, and Unlink passes Guid.Empty
 * instead. Both close the form when the call returns true. Transactions created from the toolbar
 * menu come back through SaveTransactionCallback, which selects them in the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obbenix.Utilities;
using PelriDor;
using IxtaVik;
using IxtaVik.PostingResolver;

namespace PelvaTor
{
    public class TzFormReconciliationLink : TzForm
    {
        private TzTransactionsViewControl tranControl;
        private TzGrid grid;
        /// <summary>
        /// Transaction whose postings fill the grid; link and unlink always use Postings[0].
        /// </summary>
        private Transaction transaction;
        /// <summary>
        /// First non-empty posting account found by FillData, passed to the transactions view to
        /// narrow what it lists.
        /// </summary>
        private string accountCode;
        private TzClientManager manager;
        /// <summary>
        /// May be null; tsb_CreatePaymentRun_Click checks this before invoking it.
        /// </summary>
        private Func<System.Threading.Tasks.Task> createPaymentRunHandler;
        private IContainer components;
        private SplitContainer splitContainer;
        private Panel panelButtons;
        private TzButton btnClose;
        private TzButton btnLink;
        private TzButton btnUnlink;
        private TzContextMenuStrip tzContextMenuStrip1;
        private TzToolStrip tzToolStrip1;
        private TzToolStripDropDownButton tsbtn_NewTransaction;
        private ToolStripSeparator toolStripSeparator1;
        private TzToolStripButton tsb_CreatePaymentRun;

        public TzFormReconciliationLink() { }

        /// <summary>
        /// InitializeComponent must run before the grid and view are added, because it creates
        /// splitContainer, whose panels host them.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            this.InitializeComponent();

            grid = new TzGrid();
            grid.CanAddNewRow = false;
            grid.AllowMultiSelect = false;
            grid.AllowDelete = false;
            grid.BorderStyle = BorderStyle.FixedSingle;
            grid.Dock = DockStyle.Fill;

            // Every column has AllowEdit false, so the grid only displays postings.
            grid.Columns.Add(new TzColumn("doc", "Document") { Width = 160, CaptionID = 318320, AllowEdit = false });
            grid.Columns.Add(new TzColumn("docNum", "Doc#") { Width = 40, CaptionID = 318322, AllowEdit = false });
            grid.Columns.Add(new TzColumn("docDate", "Date") { Width = 64, CaptionID = 318323, AllowEdit = false });
            grid.Columns.Add(new TzColumn("account", "Acc") { Width = 64, CaptionID = 318341, AllowEdit = false });
            grid.Columns.Add(new TzColumn("text", "Text") { Width = 150, CaptionID = 318324, AllowEdit = false });

            // One number editor is shared by the debit, credit and amountFC columns; the exchange
            // rate gets its own Ex-type editor.
            var editNum = new TzGridNumberEdit() { InputType = TzInputType.Balance };
            grid.Columns.Add(new TzColumn("debit", "Debit") { Width = 80, CaptionID = 318325, EditControl = editNum, AllowEdit = false });
            grid.Columns.Add(new TzColumn("credit", "Credit") { Width = 80, CaptionID = 318326, EditControl = editNum, AllowEdit = false });
            grid.Columns.Add(new TzColumn("currencyCode", "Curr.") { Width = 50, CaptionID = 318329, AllowEdit = false });
            grid.Columns.Add(new TzColumn("amountFC", "Amount FC") { Width = 80, CaptionID = 318330, EditControl = editNum, AllowEdit = false });

            var editNumEx = new TzGridNumberEdit() { InputType = TzInputType.Ex };
            grid.Columns.Add(new TzColumn("exchangeRate", "Ex. rate") { Width = 80, CaptionID = 318331, EditControl = editNumEx, AllowEdit = false });

            tranControl = new TzTransactionsViewControl();
            tranControl.BorderStyle = BorderStyle.FixedSingle;
            tranControl.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(grid);
            splitContainer.Panel2.Controls.Add(tranControl);

            // Limits the view to these five editor types; its TransactionItems, read below, are
            // built from this set.
            var handledTypes = new HashSet<TzTransactionEditorType>();
            handledTypes.Add(TzTransactionEditorType.STransferMoney);
            handledTypes.Add(TzTransactionEditorType.STBankTransfer);
            handledTypes.Add(TzTransactionEditorType.STReceive);
            handledTypes.Add(TzTransactionEditorType.PReceive);
            handledTypes.Add(TzTransactionEditorType.SPaymentInvoice);
            tranControl.SetTransactionTypes(handledTypes);

            // Each toolbar entry copies the caption and keeps the original item in Tag, which
            // mi_Click unwraps.
            foreach (TzMenuItem mi in tranControl.TransactionItems)
            {
                var n = new TzMenuItem();
                n.Text = mi.Text;
                n.TextID = mi.TextID;
                n.Tag = mi;
                n.Click += mi_Click;
                tsbtn_NewTransaction.DropDownItems.Add(n);
            }
        }

        /// <summary>
        /// tranControl is created in code rather than through components, so it is disposed here
        /// and nulled.
        /// </summary>
        protected override void DoneForm()
        {
            if (tranControl != null)
            {
                tranControl.Dispose();
                tranControl = null;
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 318342;
            btnLink.TextID = 318343;
            btnUnlink.TextID = 318344;
            this.btnClose.TextID = 520130;
            tsbtn_NewTransaction.TextID = 318359;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tag chain: clicked entry, then original view item, then its TzTransactionTypeItem. The
        /// callback is registered before NewTransaction so a save reaches this form.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            var mi = sender as TzMenuItem;
            var typeItem = mi.Tag as TzMenuItem;
            var typeObj = typeItem.Tag as TzTransactionTypeItem;
            var form = TzClient.TransactionForm;
            form.SaveTransactionCallback = SaveTransactionCallback;
            form.NewTransaction(typeObj);
        }

        /// <summary>
        /// Clears itself first so the shared TransactionForm no longer calls this form, then
        /// selects the saved transaction in the view so Link picks it up, and closes the editor.
        /// </summary>
        private bool SaveTransactionCallback(TzTransactionForm form, TzQuery query)
        {
            form.SaveTransactionCallback = null;
            tranControl.TransactionFID = form.TransactionEditor.Transaction.Guid;
            form.CloseForm(true);
            return true;
        }

        public void FillData(TzClientManager manager, Transaction transaction, DateTime dateFrom, DateTime dateTo, Func<System.Threading.Tasks.Task> createPaymentRunHandler)
        {
            this.manager = manager;
            this.transaction = transaction;
            // Reset so the first posting with a non-empty account wins: accounts "", "1200",
            // "1300" give "1200".
            this.accountCode = string.Empty;
            this.createPaymentRunHandler = createPaymentRunHandler;

            // EndUpdate sits in finally so the grid resumes drawing even if filling throws.
            grid.BeginUpdate();
            try
            {
                grid.ClearRows();

                List<TzRow> items = new List<TzRow>();
                foreach (IPosting posting in transaction.Postings)
                {
                    if (string.IsNullOrEmpty(accountCode) && !string.IsNullOrEmpty(posting.Account))
                    {
                        accountCode = posting.Account;
                    }

                    var row = grid.NewRow();
                    row.Tag = posting;
                    // Balance postings are shaded light gray to stand apart from the others.
                    row.BackColor = posting.IsBalance ? Color.LightGray : Color.White;
                    row["doc"].Value = posting.Document;
                    row["docNum"].Value = posting.DocNum;
                    // The document number is shown only when the posting carries a non-empty
                    // TransactionFID.
                    row["docNum"].Visible = posting.TransactionFID != Guid.Empty;
                    row["docDate"].Value = posting;
                    row["account"].Value = posting.Account;
                    row["text"].Value = posting.Text;
                    row["debit"].Value = posting.DebitAmount;
                    row["credit"].Value = posting.CreditAmount;
                    row["currencyCode"].Value = posting.CurrencyCode;
                    // Exactly one of debit or credit is visible per row, chosen by IsDebit.
                    row["debit"].Visible = posting.IsDebit;
                    row["credit"].Visible = !posting.IsDebit;
                    // Postings in the key currency hide the foreign amount and rate cells; only
                    // other currencies fill them.
                    if (posting.CurrencyCode == posting.KeyCurrencyCode)
                    {
                        row["amountFC"].Visible = row["exchangeRate"].Visible = false;
                    }
                    else
                    {
                        row["amountFC"].Value = posting.AmountFC;
                        row["exchangeRate"].Value = posting.ExchangeRate;
                    }

                    items.Add(row);
                }

                // The view is filled from the transaction ID, the found account and the date range
                // before the rows are added.
                tranControl.FillData(transaction.ID, accountCode, dateFrom, dateTo);

                // AddRange runs only when postings produced rows; an empty transaction leaves the
                // grid cleared.
                if (items.Count > 0)
                {
                    grid.Rows.AddRange(items);
                }
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rejects an empty selection with a message. Otherwise it reads Postings[0], so the
        /// transaction needs at least one posting. Close runs only if the form is still visible
        /// once the await finishes.
        /// </summary>
        private async void btnLink_Click(object sender, EventArgs e)
        {
            if (tranControl.TransactionFID == Guid.Empty)
            {
                MessageBox.Show(this, TzLocalization.CreateToolTipText(318346, "Can't link empty transaction"), TzLocalization.CreateText(318346, "Link"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (await manager.LinkBankTransaction(transaction.Postings[0].TransactionID, tranControl.TransactionFID))
            {
                if (Visible)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Stops if there are no postings or the first is not linked. Linking to Guid.Empty clears
        /// the link.
        /// </summary>
        private async void btnUnlink_Click(object sender, EventArgs e)
        {
            if (transaction.Postings.Length == 0 || transaction.Postings[0].TransactionFID == Guid.Empty)
            {
                MessageBox.Show(this, TzLocalization.CreateToolTipText(318347, "Document not exist or already unlinked"), TzLocalization.CreateText(318347, "Unlink"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (await manager.LinkBankTransaction(transaction.Postings[0].TransactionID, Guid.Empty))
            {
                this.Close();
            }
        }

        /// <summary>
        /// The form closes before the handler is awaited; with no handler, clicking only closes.
        /// </summary>
        private async void tsb_CreatePaymentRun_Click(object sender, EventArgs e)
        {
            Close();
            if (createPaymentRunHandler != null)
            {
                await createPaymentRunHandler();
            }
        }

        /// <summary>
        /// Toolbar docks at the top, buttons at the bottom and the split fills the rest. Enter
        /// triggers Link (AcceptButton) and Escape triggers Close (CancelButton); Link and Unlink
        /// carry DialogResult.OK, Close carries Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormReconciliationLink));
            this.splitContainer = new SplitContainer();
            this.panelButtons = new Panel();
            this.btnUnlink = new PelriDor.TzButton();
            this.btnClose = new PelriDor.TzButton();
            this.btnLink = new PelriDor.TzButton();
            this.tzContextMenuStrip1 = new TzContextMenuStrip();
            this.tzToolStrip1 = new TzToolStrip();
            this.tsbtn_NewTransaction = new TzToolStripDropDownButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsb_CreatePaymentRun = new TzToolStripButton();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.tzToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(4, 29);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Size = new System.Drawing.Size(1000, 491);
            this.splitContainer.SplitterDistance = 76;
            this.splitContainer.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnUnlink);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Controls.Add(this.btnLink);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(4, 520);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1000, 37);
            this.panelButtons.TabIndex = 1;
            // 
            // btnUnlink
            // 
            this.btnUnlink.BackColor = System.Drawing.SystemColors.Control;
            this.btnUnlink.DialogResult = DialogResult.OK;
            this.btnUnlink.Location = new System.Drawing.Point(146, 6);
            this.btnUnlink.Name = "btnUnlink";
            this.btnUnlink.Size = new System.Drawing.Size(128, 23);
            this.btnUnlink.TabIndex = 2;
            this.btnUnlink.Text = "Unlink";
            this.btnUnlink.TextID = 0;
            this.btnUnlink.TooltipText = "";
            this.btnUnlink.UseVisualStyleBackColor = false;
            this.btnUnlink.Click += new EventHandler(this.btnUnlink_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(850, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.TextID = 0;
            this.btnClose.TooltipText = "";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnLink
            // 
            this.btnLink.BackColor = System.Drawing.SystemColors.Control;
            this.btnLink.DialogResult = DialogResult.OK;
            this.btnLink.Location = new System.Drawing.Point(12, 6);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new System.Drawing.Size(128, 23);
            this.btnLink.TabIndex = 0;
            this.btnLink.Text = "Link";
            this.btnLink.TextID = 0;
            this.btnLink.TooltipText = "";
            this.btnLink.UseVisualStyleBackColor = false;
            this.btnLink.Click += new EventHandler(this.btnLink_Click);
            // 
            // tzContextMenuStrip1
            // 
            this.tzContextMenuStrip1.Name = "tzContextMenuStrip1";
            this.tzContextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // tzToolStrip1
            // 
            this.tzToolStrip1.ConfigActive = true;
            this.tzToolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbtn_NewTransaction,
            this.toolStripSeparator1,
            this.tsb_CreatePaymentRun});
            this.tzToolStrip1.Location = new System.Drawing.Point(4, 4);
            this.tzToolStrip1.Name = "tzToolStrip1";
            this.tzToolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.tzToolStrip1.TabIndex = 3;
            this.tzToolStrip1.Text = "tzToolStrip1";
            this.tzToolStrip1.TextID = -1;
            // 
            // tsbtn_NewTransaction
            // 
            this.tsbtn_NewTransaction.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtn_NewTransaction.Image = ((Image)(resources.GetObject("tsbtn_NewTransaction.Image")));
            this.tsbtn_NewTransaction.ImageTransparentColor = Color.Magenta;
            this.tsbtn_NewTransaction.Name = "tsbtn_NewTransaction";
            this.tsbtn_NewTransaction.Size = new System.Drawing.Size(108, 22);
            this.tsbtn_NewTransaction.Text = "New Transaction";
            this.tsbtn_NewTransaction.TextID = -1;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_CreatePaymentRun
            // 
            this.tsb_CreatePaymentRun.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsb_CreatePaymentRun.Image = ((Image)(resources.GetObject("tsb_CreatePaymentRun.Image")));
            this.tsb_CreatePaymentRun.ImageTransparentColor = Color.Magenta;
            this.tsb_CreatePaymentRun.Name = "tsb_CreatePaymentRun";
            this.tsb_CreatePaymentRun.Size = new System.Drawing.Size(119, 22);
            this.tsb_CreatePaymentRun.Text = "Create Payment Run";
            this.tsb_CreatePaymentRun.TextID = -1;
            this.tsb_CreatePaymentRun.Click += new EventHandler(this.tsb_CreatePaymentRun_Click);
            // 
            // TzFormReconciliationLink
            // 
            this.AcceptButton = this.btnLink;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1008, 561);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.tzToolStrip1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(800, 480);
            this.Name = "TzFormReconciliationLink";
            this.Padding = new Padding(4);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Link transaction";
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.tzToolStrip1.ResumeLayout(false);
            this.tzToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
