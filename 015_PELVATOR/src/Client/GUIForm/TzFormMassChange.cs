/*
 * Shows the postings of a set of transactions in an editable grid and lets the user change date,
 * document type, account, text and VAT code on many of them at once, then sends the changed
 * transactions back through the client manager. InitForm builds the grid columns and must run
 * before FillData, which turns the DataSet tables into Transaction and Posting objects and adds
 * one grid row per posting, each tagged with its Posting. Cell edits in grid_AfterRowEdited and
 * the Apply buttons write into those shared objects and set the transaction's existChanges flag.
 * btn_Save collects the flagged transactions and submits them in one POSTINGS_UPDATE query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using PelriDor;
using IxtaVik;
using DradaVel;

namespace PelvaTor
{
    /// <summary>
    /// Summary description for TzFormMassChange.
    /// </summary>
    public class TzFormMassChange : TzForm
    {
        /// <summary>
        /// Client manager handed in by FillData; it is read again by the VAT recalculation and by
        /// the save query, so both need FillData to have run first.
        /// </summary>
        TzClientManager netClient;
        /// <summary>
        /// Edit control of the account column, and also the list FillData and btn_ApplyAccounts
        /// search to turn an account ID into the TzDataRow shown in a cell.
        /// </summary>
        private TzAccountButtonEdit be_Account;
        /// <summary>
        /// Drop-down editor of the vatCode column; FillData fills its items with the same VAT rows
        /// as the two tab combo boxes.
        /// </summary>
        private TzGridComboBox gcb_VAT;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TzGrid grid;
        private Panel panel1;
        private TzButton btn_Cancel;
        private TzButton btn_Save;
        private Panel panel2;
        private TzTabControl tabControl;
        private TzTabPage tabDate;
        private TzTabPage tabAccount;
        private TzDateTimePicker dtpDate;
        private TzLabel lbl_NewDate;
        /// <summary>
        /// Pickers on the account tab; btn_ApplyAccounts reads their SelectedItem IDs as the
        /// account to replace and its replacement.
        /// </summary>
        private AccountButtonEdit be_NewAccount;
        private AccountButtonEdit be_OldAccount;
        private TzButton btn_ApplyDate;
        private TzButton btn_ApplyAccounts;
        private TzTabPage tabText;
        private TzButton btn_ApplyText;
        private TzTextBox tb_Text;
        private TzLabel lbl_NewText;
        private TzTabPage tabType;
        private TzTextBox tb_DocType;
        private TzButton btn_ApplyType;
        private TzLabel lbl_NewType;
        private TzTabPage tabVAT;
        private TzButton btn_ApplyVAT;
        private TzLabel lbl_NewVAT;
        /// <summary>
        /// Old and new VAT code pickers for the VAT tab; they are filled in FillData and must both
        /// have a selection before btn_ApplyVAT changes anything.
        /// </summary>
        protected TzComboBox ce_VATCodeNew;
        private TzLabel lbl_OldVAT;
        protected TzComboBox ce_VATCodeOld;

        /// <summary> 
        /// Creates form instance
        /// </summary>
		public TzFormMassChange()
        {
        }

        /// <summary>
        /// Builds the grid columns once. The designer controls must exist before the combo boxes
        /// and grid are set up, so InitializeComponent runs first.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            // Required initial designer code
            InitializeComponent();

            // setup user controls
            ce_VATCodeOld.DropDownStyle = ComboBoxStyle.DropDown;
            // CustomSource auto-completion only suggests the strings that FillData later adds to
            // AutoCompleteCustomSource.
            ce_VATCodeOld.AutoCompleteSource = AutoCompleteSource.CustomSource;
            ce_VATCodeOld.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ce_VATCodeNew.DropDownStyle = ComboBoxStyle.DropDown;
            ce_VATCodeNew.AutoCompleteSource = AutoCompleteSource.CustomSource;
            ce_VATCodeNew.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            // setup columns
            grid.BeginUpdate();
            // BeginUpdate and EndUpdate bracket all column setup so the grid lays out once at the
            // end.
            grid.CanSearch = true;
            grid.CanAddNewRow = false;
            grid.AllowFiltering = true;

            // checked
            TzColumn col_Checked = new TzColumn("checked", "");
            col_Checked.Width = 20;
            col_Checked.TextAlign = HorizontalAlignment.Center;
            col_Checked.EditControl = new TzGridCheckBox();
            col_Checked.AllowEdit = true;
            col_Checked.CaptionID = 121014;
            grid.Columns.Add(col_Checked);

            // docNum
            TzColumn col_DocNum = new TzColumn("docNum", "Doc#"); 
            col_DocNum.Width = 50;
            col_DocNum.TextAlign = HorizontalAlignment.Right;
            col_DocNum.AllowEdit = true;
            col_DocNum.CaptionID = 34601;
            grid.Columns.Add(col_DocNum);

            // docDate
            TzColumn col_DocDate = new TzColumn("docDate", "D.Date"); 
            col_DocDate.Width = 80;
            col_DocDate.EditControl = new TzGridDatePicker();
            col_DocDate.TextAlign = HorizontalAlignment.Center;
            col_DocDate.AllowEdit = true;
            col_DocDate.CaptionID = 34602;
            grid.Columns.Add(col_DocDate);

            // docType
            TzColumn col_DocType = new TzColumn("docType", "D.Type"); 
            col_DocType.Width = 20;
            col_DocType.AllowEdit = true;
            col_DocType.CaptionID = 34600;
            grid.Columns.Add(col_DocType);

            // account
            be_Account = new TzAccountButtonEdit();
            be_Account.Caption = "Accounts";
            be_Account.EditStyle = TzButtonEditStyle.BUTTON_EDITABLE;
            be_Account.ButtonText = "...";
            be_Account.ButtonWidth = 20;
            be_Account.FixedButton = true;

            // Cells of this column hold a TzDataRow taken from be_Account.Items, not a plain ID;
            // grid_AfterRowEdited casts the value back to read its ID.
            TzColumn col_Account = new TzColumn("account", "Acc"); 
            col_Account.Width = 80;
            col_Account.TextAlign = HorizontalAlignment.Center;
            col_Account.AllowEdit = true;
            col_Account.EditControl = be_Account;
            col_Account.CaptionID = 34603;
            grid.Columns.Add(col_Account);

            // text
            TzColumn col_Text = new TzColumn("text", "Text"); 
            col_Text.Width = 240;
            col_Text.AllowEdit = true;
            col_Text.CaptionID = 34605;
            grid.Columns.Add(col_Text);

            // A single number editor shared by the debit, credit, VAT amount and FC amount
            // columns.
            TzGridNumberEdit ce_Num = new TzGridNumberEdit();
            ce_Num.IsShowZero = true;
            ce_Num.InputType = TzInputType.MONEY;


            // debitGrossAmount
            TzColumn col_Debit = new TzColumn("debitGrossAmount", "Debit");
            col_Debit.Width = 80;
            col_Debit.TextAlign = HorizontalAlignment.Right;
            col_Debit.EditControl = ce_Num;
            col_Debit.AllowEdit = true;
            col_Debit.CaptionID = 34606;
            grid.Columns.Add(col_Debit);

            // creditGrossAmount
            TzColumn col_Credit = new TzColumn("creditGrossAmount", "Credit");
            col_Credit.Width = 80;
            col_Credit.TextAlign = HorizontalAlignment.Right;
            col_Credit.EditControl = ce_Num;
            col_Credit.AllowEdit = true;
            col_Credit.CaptionID = 34607;
            grid.Columns.Add(col_Credit);

            // vatAmount
            TzColumn col_VAT = new TzColumn("vatAmount", "VAT Amount");
            col_VAT.Width = 80;
            col_VAT.TextAlign = HorizontalAlignment.Right;
            col_VAT.EditControl = ce_Num;
            col_VAT.AllowEdit = true;
            col_VAT.CaptionID = 34608;
            grid.Columns.Add(col_VAT);

            // vatCode
            gcb_VAT = new TzGridComboBox();

            TzColumn col_VATCode = new TzColumn("vatCode", "VAT Code");
            col_VATCode.Width = 75;
            col_VATCode.TextAlign = HorizontalAlignment.Left;
            col_VATCode.EditControl = gcb_VAT;
            col_VATCode.AllowEdit = true;
            col_VATCode.CaptionID = 34609;
            grid.Columns.Add(col_VATCode);

            // grossFcAmount
            TzColumn col_FcAmount = new TzColumn("grossFcAmount", "FC Amount");
            col_FcAmount.Width = 80;
            col_FcAmount.TextAlign = HorizontalAlignment.Right;
            col_FcAmount.EditControl = ce_Num;
            col_FcAmount.AllowEdit = true;
            col_FcAmount.CaptionID = 34612;
            grid.Columns.Add(col_FcAmount);

            grid.EndUpdate();

            // Hooked only after the columns exist, so edits made while building the grid do not
            // fire it.
            grid.AfterRowEdited += new RowAfterEditedEventHandler(grid_AfterRowEdited);
        }

        /// <summary>
        /// Assigns localization IDs that replace the designer captions; all five Apply buttons
        /// share one text ID.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            TextID = 121009;

            be_OldAccount.ButtonText = "Old Acc.";
            be_OldAccount.ButtonTextID = 121010;
            be_OldAccount.Caption = "Accounts";
            be_OldAccount.CaptionID = 121011;
            be_NewAccount.ButtonText = "New Acc.";
            be_NewAccount.ButtonTextID = 121012;
            be_NewAccount.Caption = "Accounts";
            be_NewAccount.CaptionID = 121011;

            tabDate.TextID = 121015;
            tabType.TextID = 121016;
            tabAccount.TextID = 121017;
            tabText.TextID = 121018;
            tabVAT.TextID = 121025;
            
            lbl_NewDate.TextID = 121019;
            lbl_NewType.TextID = 121020;
            lbl_NewText.TextID = 121021;
            lbl_OldVAT.TextID = 121022;
            lbl_NewVAT.TextID = 121023;
            
            btn_ApplyText.TextID = 520006;
            btn_ApplyDate.TextID = 520006;
            btn_ApplyType.TextID = 520006;
            btn_ApplyAccounts.TextID = 520006;
            btn_ApplyVAT.TextID = 520006;
            btn_Save.TextID = 520005;
            btn_Cancel.TextID = 520001;
        }

        /// <summary>
        /// Loads transactions, postings, accounts and VAT codes from the named tables of ds. The
        /// Transaction table is read without a null check, while the Posting and VAT tables may be
        /// missing. Grid rows follow the order of the Transaction table, and within each
        /// transaction the order in which its postings were added, so every posting of a
        /// transaction sits in one contiguous block; the row-propagation loops elsewhere rely on
        /// that.
        /// </summary>
        public void FillData(TzClientManager netClient, DataSet ds)
        {
            this.netClient = netClient;

            DataTable dtAccount = ds.Tables["Account"];
            DataTable dtTransaction = ds.Tables["Transaction"];
            DataTable dtPosting = ds.Tables["Posting"];
            DataTable dtVAT = ds.Tables["VAT"];

            // dictionary to search faster transaction
            Dictionary<Guid, Transaction> dictTransaction = new Dictionary<Guid, Transaction>();

            // Moved account
            be_OldAccount.DataTable = dtAccount;
            be_NewAccount.DataTable = dtAccount;
            be_Account.ImportFromTable(dtAccount);

            // VAT
            TzDataRow row = new TzVATDataRow();
            ce_VATCodeOld.Items.Clear();
            ce_VATCodeOld.Items.Add(row);
            ce_VATCodeOld.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            ce_VATCodeNew.Items.Clear();
            ce_VATCodeNew.Items.Add(row);
            ce_VATCodeNew.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            gcb_VAT.Items.Clear();
            gcb_VAT.Items.Add(row);

            if (dtVAT != null)
            {
                // Each VAT row is added as the same object to all three lists, and its ToString
                // text is added to both auto-complete sources.
                foreach (DataRow srcRow in dtVAT.Rows)
                {
                    row = new TzVATDataRow();
                    row.Import(srcRow, false);
                    ce_VATCodeOld.AutoCompleteCustomSource.Add(row.ToString());
                    ce_VATCodeOld.Items.Add(row);
                    ce_VATCodeNew.AutoCompleteCustomSource.Add(row.ToString());
                    ce_VATCodeNew.Items.Add(row);
                    gcb_VAT.Items.Add(row);
                }
            }
            // Selects the first entry, the row added before the loop, so both pickers start with a
            // selection.
            if (ce_VATCodeOld.Items.Count > 0) ce_VATCodeOld.SelectedIndex = 0;
            if (ce_VATCodeNew.Items.Count > 0) ce_VATCodeNew.SelectedIndex = 0;


            // load transactions
            List<Transaction> list = new List<Transaction>();
            foreach (DataRow srcRow in dtTransaction.Rows)
            {
                Transaction transaction = new DradaVel.Transaction();
                transaction.Import(srcRow, false);
                list.Add(transaction);

                dictTransaction.Add(transaction.Guid, transaction);
            }

            // load postings
            if (dtPosting != null)
            {
                foreach (DataRow srcRow in dtPosting.Rows)
                {
                    Posting posting = new Posting();
                    posting.Import(srcRow, false);

                    // Links each posting both ways: it points to its transaction, and the
                    // transaction's Postings list gains it.
                    Transaction transaction = dictTransaction[posting.TransactionFID];
                    posting.Transaction = transaction;
                    dictTransaction[posting.TransactionFID].Postings.Add(posting);
                }
            }



            // setup grid
            Color cWarning = Color.FromArgb(235, 235, 235);
            Color cOK = Color.FromArgb(255, 255, 255);

            List<TzRow> rows = new List<TzRow>();
            foreach (Transaction transaction in list)
            {
                foreach (Posting posting in transaction.Postings)
                {
                    TzRow zrow = grid.NewRow();
                    zrow.Tag = posting;
                    // Every row starts checked, so an Apply on a fresh form changes all loaded
                    // postings.
                    zrow["checked"].Value = true;

                    zrow["docNum"].Value = transaction.DocNum;
                    zrow["docNum"].Editable = false;
                    zrow["docType"].Value = transaction.DocType;
                    zrow["docDate"].Value = transaction.DocDate;

                    // Linear search for the posting's account; if no item matches, the account
                    // cell is left without a value.
                    foreach (TzRow accountRow in be_Account.Items) 
                    {
                        TzDataRow dataRow = accountRow.Tag as TzDataRow;
                        if (dataRow.ID == posting.AccountFID)
                        {
                            zrow["account"].Value = dataRow;
                            break;
                        }
                    }
                    zrow["text"].Value = posting.Text;
                    // Amount goes into either the debit or the credit cell depending on IsDebit;
                    // the other cell gets 0 and is hidden. Example: a credit posting of 50 shows
                    // Debit 0 hidden and Credit 50 visible.
                    zrow["debitGrossAmount"].Value = (posting.IsDebit) ? posting.Amount : 0;
                    zrow["debitGrossAmount"].Visible = posting.IsDebit;
                    zrow["debitGrossAmount"].Editable = false;
                    zrow["creditGrossAmount"].Value = (posting.IsDebit) ? 0 : posting.Amount;
                    zrow["creditGrossAmount"].Visible = !posting.IsDebit;
                    zrow["creditGrossAmount"].Editable = false;
                    zrow["vatAmount"].Value = posting.VatAmount;
                    // A VatFID of -1 hides the VAT amount.
                    zrow["vatAmount"].Visible = (posting.VatFID != -1);
                    zrow["vatAmount"].Editable = false;
                    // Shows the posting's trimmed VATCODE field; btn_ApplyVAT later writes the new
                    // VAT row's ToString text into this cell instead.
                    zrow["vatCode"].Value = ((TzDataRow)posting)[TzPostingFrnFilter.VATCODE].StringTrimValue;
                    zrow["vatCode"].Editable = false;
                    zrow["grossFcAmount"].Value = posting.FcAmount;
                    // FC amount is shown only when the posting's currency differs from the
                    // client's own currency.
                    zrow["grossFcAmount"].Visible = (((TzDataRow)posting)[TzPostingFrnFilter.CURRENCY_FID].IntValue != ((TzDataRow)netClient.Client)[TzClientFrnFilter.CURRENCY_FID].IntValue);
                    zrow["grossFcAmount"].Editable = false;

                    zrow.BackColor = (posting.PostingIndex == 1) ? cWarning : cOK;
                    // Document number, type and date belong to the transaction, so they are shown
                    // and editable only on the row with PostingIndex 1 and hidden on the others.
                    if (posting.PostingIndex != 1)
                    {
                        zrow["docNum"].Visible = false;
                        zrow["docNum"].Editable = false;
                        zrow["docType"].Visible = false;
                        zrow["docType"].Editable = false;
                        zrow["docDate"].Visible = false;
                        zrow["docDate"].Editable = false;
                    }
                    // Amounts of START_VALUE postings are drawn grey.
                    if (posting.PostingType == TzPostingType.START_VALUE)
                    {
                        zrow["debitGrossAmount"].ForeColor = Color.Gray;
                        zrow["creditGrossAmount"].ForeColor = Color.Gray;
                        zrow["vatAmount"].ForeColor = Color.Gray;
                        zrow["grossFcAmount"].ForeColor = Color.Gray;
                    }

                    rows.Add(zrow);
                }
            }
            grid.BeginUpdate();
            grid.Rows.AddRange(rows);
            grid.EndUpdate();
        }

        /// <summary>
        /// Runs after a cell edit and copies the new value into the tagged Posting or its
        /// Transaction. A column counts as changed only if the value differs from the stored one;
        /// then the cell turns red and the transaction is flagged for saving. Columns not listed
        /// here are ignored.
        /// </summary>
        private void grid_AfterRowEdited(TzRow row, string columnName)
        {
            // The search row has no Posting in its Tag, so it is skipped.
            if (row == grid.RowSearch) return;
            Posting posting = row.Tag as Posting;

            if (columnName == "checked")
            {
                // Only a check change on a transaction's first row spreads to the rows below it;
                // the loop stops at the first row of another transaction or at the end of the
                // grid.
                if (posting.PostingIndex == 1)
                {
                    grid.BeginUpdate();

                    // find all rows for this transaction
                    Guid transactionGuid = posting.TransactionFID;
                    int index = grid.Rows.IndexOf(row);
                    while (++index < grid.Rows.Count)
                    {
                        TzRow checkRow = grid.Rows[index];
                        Posting checkPosting = checkRow.Tag as Posting;
                        if (checkPosting.TransactionFID != transactionGuid) break;

                        checkRow["checked"].Value = row["checked"].Value;
                    }

                    grid.EndUpdate();
                }
                return;
            }

            // column docNum
            if (columnName == "docNum")
            {
                // Document fields live on the Transaction, so one edit changes the value shared by
                // all its postings.
                int docNum = row["docNum"].IntValue;
                if (docNum != posting.Transaction.DocNum)
                {
                    row["docNum"].ForeColor = Color.Red;
                    posting.Transaction.DocNum = docNum;
                    // save all transaction changes at once
                    posting.Transaction.existChanges = true;
                }
                return;
            }
            // column docType
            if (columnName == "docType")
            {
                string docType = row["docType"].StringTrimValue;
                if (docType != posting.Transaction.DocType)
                {
                    row["docType"].ForeColor = Color.Red;
                    posting.Transaction.DocType = docType;
                    // save all transaction changes at once
                    posting.Transaction.existChanges = true;
                }
                return;
            }
            // column docDate
            if (columnName == "docDate")
            {
                DateTime docDate = row["docDate"].DateValue;
                if (docDate != posting.Transaction.DocDate)
                {
                    row["docDate"].ForeColor = Color.Red;
                    posting.Transaction.DocDate = docDate;
                    // save all transaction changes at once
                    posting.Transaction.existChanges = true;
                }
                return;
            }
            // column text
            if (columnName == "text")
            {
                string text = row["text"].StringTrimValue;
                if (text != posting.Text)
                {
                    row["text"].ForeColor = Color.Red;
                    posting.Text = text;
                    posting.Transaction.existChanges = true;
                }
                return;
            }
            // column account
            if (columnName == "account")
            {
                // The value is cast straight to TzDataRow, so the cell is expected to hold a
                // selected account.
                TzDataRow account = (TzDataRow)row["account"].Value;
                if (posting.AccountFID != account.ID)
                {
                    row["account"].ForeColor = Color.Red;
                    posting.AccountFID = account.ID;
                    posting.Transaction.existChanges = true;
                }
                return;
            }
        }

        /// <summary>
        /// Closes without saving; edits already written into the Posting and Transaction objects
        /// are simply dropped with the form.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gives every checked row's transaction the picked date, with the time part removed by
        /// Date, and copies it into the following rows of the same transaction. Example: checked
        /// rows 1 and 4 of transactions A and B both get the date, and so do A's rows 2 and 3.
        /// </summary>
        private void btn_ApplyDate_Click(object sender, EventArgs e)
        {
            grid.BeginUpdate();

            foreach (TzRow row in grid.Rows)
            {
                if (row["checked"].BoolValue == true)
                {
                    Posting posting = row.Tag as Posting;
                    Transaction transaction = posting.Transaction;

                    DateTime newDate = dtpDate.Value.Date;
                    row["docDate"].Value = newDate;
                    row["docDate"].ForeColor = Color.Red;
                    transaction.DocDate = newDate;
                    transaction.existChanges = true;

                    Guid transactionGuid = posting.TransactionFID;
                    int index = grid.Rows.IndexOf(row);
                    while (++index < grid.Rows.Count)
                    {
                        TzRow checkRow = grid.Rows[index];
                        Posting checkPosting = checkRow.Tag as Posting;
                        if (checkPosting.TransactionFID != transactionGuid) break;

                        checkRow["docDate"].Value = row["docDate"].Value;
                    }
                }
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Moves checked postings from the old account to the new one. Only postings whose
        /// AccountFID equals the old account change; other checked rows keep any existChanges flag
        /// they already had instead of having it cleared.
        /// </summary>
        private void btn_ApplyAccounts_Click(object sender, EventArgs e)
        {
            if (be_OldAccount.SelectedItem == null || be_NewAccount.SelectedItem == null)
            {
                MessageBox.Show(TzLocalization.CreateText(121013, "Select accounts first"));
                return;
            }
            int oldAccountFID = be_OldAccount.SelectedItem.ID;
            int newAccountFID = be_NewAccount.SelectedItem.ID;

            grid.BeginUpdate();
            foreach (TzRow row in grid.Rows)
            {
                if (row["checked"].BoolValue == true)
                {
                    Posting posting = row.Tag as Posting;
                    Transaction transaction = posting.Transaction;
                    bool existChanges = transaction.existChanges;

                    if (posting.AccountFID == oldAccountFID)
                    {
                        posting.AccountFID = newAccountFID;
                        // The cell is emptied first, so it stays empty if the new account is not
                        // among be_Account's items.
                        row["account"].Value = null;
                        foreach (TzRow accountRow in be_Account.Items)
                        {
                            TzDataRow accountData = accountRow.Tag as TzDataRow;
                            if (accountData.ID == newAccountFID)
                            {
                                row["account"].Value = accountData;
                                break;
                            }
                        }
                        row["account"].ForeColor = Color.Red;
                        existChanges = true;
                    }
                    transaction.existChanges = existChanges;
                }
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Sets the trimmed text on every checked posting individually, even if that leaves it
        /// empty, and flags each transaction.
        /// </summary>
        private void btn_ApplyText_Click(object sender, EventArgs e)
        {
            string newText = tb_Text.Text.Trim();

            grid.BeginUpdate();
            foreach (TzRow row in grid.Rows)
            {
                if (row["checked"].BoolValue == true)
                {
                    Posting posting = row.Tag as Posting;
                    Transaction transaction = posting.Transaction;
                    posting.Text = newText;
                    row["text"].Value = newText;
                    row["text"].ForeColor = Color.Red;
                    transaction.existChanges = true;
                }
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Sets the transaction's document type from the trimmed text box, whose MaxLength is 2,
        /// and copies it into the transaction's following rows as btn_ApplyDate does for the date.
        /// </summary>
        private void btn_ApplyType_Click(object sender, EventArgs e)
        {
            string newDocType = tb_DocType.Text.Trim();

            grid.BeginUpdate();
            foreach (TzRow row in grid.Rows)
            {
                if (row["checked"].BoolValue == true)
                {
                    Posting posting = row.Tag as Posting;
                    Transaction transaction = posting.Transaction;
                    transaction.DocType = newDocType;
                    row["docType"].Value = newDocType;
                    row["docType"].ForeColor = Color.Red;
                    transaction.existChanges = true;

                    Guid transactionGuid = posting.TransactionFID;
                    int index = grid.Rows.IndexOf(row);
                    while (++index < grid.Rows.Count)
                    {
                        TzRow checkRow = grid.Rows[index];
                        Posting checkPosting = checkRow.Tag as Posting;
                        if (checkPosting.TransactionFID != transactionGuid) break;

                        checkRow["docType"].Value = row["docType"].Value;
                    }
                }
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Replaces the old VAT code with the new one on checked postings that carry the old code,
        /// and recomputes their net and VAT amounts from the gross amount, which is net plus VAT.
        /// </summary>
        private void btn_ApplyVAT_Click(object sender, EventArgs e)
        {
            // check selection
            if (ce_VATCodeOld.SelectedItem == null || ce_VATCodeNew.SelectedItem == null)
            {
                MessageBox.Show(TzLocalization.CreateText(121024, "Select VAT codes first"));
                return;
            }
            TzDataRow oldRow = (TzDataRow)ce_VATCodeOld.SelectedItem;
            TzDataRow newRow = (TzDataRow)ce_VATCodeNew.SelectedItem;

            // change VAT codes
            grid.BeginUpdate();
            foreach (TzRow row in grid.Rows)
            {
                if (row["checked"].BoolValue == true)
                {
                    Posting posting = row.Tag as Posting;
                    Transaction transaction = posting.Transaction;
 
                    bool existChanges = transaction.existChanges;

                    if (posting.VatFID == oldRow.ID)
                    {
                        // change posting
                        posting.VatFID = newRow.ID;
                        row["vatCode"].Value = newRow.ToString();
                        decimal newNetAmount = 0;
                        decimal newNetFcAmount = 0;
                        decimal newVatAmount = 0;
                        decimal newVatFcAmount = 0;

                        // free
                        if (newRow.ID == -1)
                        {
                            newNetAmount = posting.Amount + posting.VatAmount;
                            newNetFcAmount = posting.FcAmount + posting.VatFcAmount;

                            newVatAmount = 0;
                            newVatFcAmount = 0;
                        }
                        else if (((TzDataRow)netClient.Client)[TzClientFilter.GET_BIT_TAX].BooleanValue == true &&
                            ((TzDataRow)netClient.Client)[TzClientFilter.IS_NET_TAX].BooleanValue == false)
                        {
                            // new percent
                            decimal gross = posting.Amount + posting.VatAmount;

                            TzFormat.CalcVATAmount(gross, newRow[TzVATFrnFilter.PC_TAX].DecimalValue, newRow[TzVATFrnFilter.PC_DEDUCT].DecimalValue,
                                true, ((TzDataRow)netClient.Client)[TzClientFilter.GET_BIT_DEDUCT].BooleanValue, ref newNetAmount, ref newVatAmount);

                            decimal grossFc = posting.FcAmount + posting.VatFcAmount;

                            TzFormat.CalcVATAmount(grossFc, newRow[TzVATFrnFilter.PC_TAX].DecimalValue, newRow[TzVATFrnFilter.PC_DEDUCT].DecimalValue,
                                true, ((TzDataRow)netClient.Client)[TzClientFilter.GET_BIT_DEDUCT].BooleanValue, ref newNetFcAmount, ref newVatFcAmount);
                        }
                        else
                        {
                            // new VAT is added
                            newNetAmount = posting.Amount + posting.VatAmount;
                            newNetFcAmount = posting.FcAmount + posting.VatFcAmount;

                            newVatAmount = 0;
                            newVatFcAmount = 0;
                        }

                        // The VAT cell and its visibility change only if the amount really
                        // differs; a zero VAT amount is then hidden.
                        if (row["vatAmount"].DecimalValue != newVatAmount)
                        {
                            row["vatAmount"].Value = newVatAmount;
                            row["vatAmount"].ForeColor = Color.Red;
                            row["vatAmount"].Visible = (newVatAmount != 0);
                        }
                        posting.Amount = newNetAmount;
                        posting.VatAmount = newVatAmount;
                        posting.FcAmount = newNetFcAmount;
                        posting.VatFcAmount = newVatFcAmount;
                        row["vatCode"].ForeColor = Color.Red;
                        existChanges = true;
                    }
                    transaction.existChanges = existChanges;
                }
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Collects each flagged transaction once, in grid order, using a Guid set to skip its
        /// other postings; with nothing flagged it just closes. Otherwise it builds Transaction and
        /// Posting tables into the query's DataSet and sends them, closing only when the result
        /// code is 0, so on any other code the edits stay in the form.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            DataRowList<Transaction> unsortedlist = new DataRowList<Transaction>();
            HashSet<Guid> dict = new HashSet<Guid>();
            foreach (TzRow row in grid.Rows)
            {
                Posting posting = row.Tag as Posting;
                if (posting.Transaction.existChanges == true && !dict.Contains(posting.Transaction.Guid))
                {
                    dict.Add(posting.Transaction.Guid);
                    unsortedlist.Add(posting.Transaction);
                }
            }

            // nothing to save
            if (unsortedlist.Count == 0)
            {
                Close();
                return;
            }

            using (TzQuery query = new TzQuery(this, TzCommand.POSTINGS_UPDATE))
            {
                TzDataTable tr = new TzDataTable(TzTable.Transaction);
                TzDataTable pos = new TzDataTable(TzTable.Posting);

                foreach (Transaction transaction in unsortedlist)
                {
                    tr.Rows.Add(transaction);

                    bool setIndex = false;

                    // Postings are renumbered only if the first one has PostingIndex 0; numbering
                    // then starts at 1 in list order, so three postings get 1, 2 and 3.
                    if (transaction.Postings.Count > 0)
                    {
                        if (transaction.Postings[0].PostingIndex == 0) setIndex = true;
                    }

                    int index = 0;
                    foreach (Posting posting in transaction.Postings)
                    {
                        if(setIndex) posting.PostingIndex = ++index;
                        // Every posting is pointed at its transaction's ID before export, whether
                        // or not the indexes were renumbered.
                        posting.TransactionFID = transaction.ID;
                        pos.Rows.Add(posting);
                    }
                }

                // Both tables are exported into the query's DataSet before ProcessQuery; the
                // returned query is disposed by the using block.
                tr.ExportToDataSet(query.DS);
                pos.ExportToDataSet(query.DS);

                using (TzQuery result = netClient.ProcessQuery(query))
                {
                    if (result.Result == 0) Close();
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Save = new PelriDor.TzButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grid = new PelriDor.TzGrid();
            this.tabControl = new PelriDor.TzTabControl();
            this.tabDate = new PelriDor.TzTabPage();
            this.btn_ApplyDate = new PelriDor.TzButton();
            this.dtpDate = new PelriDor.TzDateTimePicker();
            this.lbl_NewDate = new PelriDor.TzLabel();
            this.tabType = new PelriDor.TzTabPage();
            this.tb_DocType = new PelriDor.TzTextBox();
            this.btn_ApplyType = new PelriDor.TzButton();
            this.lbl_NewType = new PelriDor.TzLabel();
            this.tabAccount = new PelriDor.TzTabPage();
            this.btn_ApplyAccounts = new PelriDor.TzButton();
            this.be_NewAccount = new AccountButtonEdit();
            this.be_OldAccount = new AccountButtonEdit();
            this.tabVAT = new PelriDor.TzTabPage();
            this.lbl_OldVAT = new PelriDor.TzLabel();
            this.ce_VATCodeOld = new PelriDor.TzComboBox();
            this.lbl_NewVAT = new PelriDor.TzLabel();
            this.ce_VATCodeNew = new PelriDor.TzComboBox();
            this.btn_ApplyVAT = new PelriDor.TzButton();
            this.tabText = new PelriDor.TzTabPage();
            this.tb_Text = new PelriDor.TzTextBox();
            this.lbl_NewText = new PelriDor.TzLabel();
            this.btn_ApplyText = new PelriDor.TzButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabDate.SuspendLayout();
            this.tabType.SuspendLayout();
            this.tabAccount.SuspendLayout();
            this.tabVAT.SuspendLayout();
            this.tabText.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_Save);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 569);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(774, 45);
            this.panel1.TabIndex = 2;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(650, 10);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(112, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Save.Location = new System.Drawing.Point(532, 10);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(112, 23);
            this.btn_Save.TabIndex = 0;
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = 0;
            this.btn_Save.TooltipText = "";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 73);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(4);
            this.panel2.Size = new System.Drawing.Size(774, 496);
            this.panel2.TabIndex = 1;
            // 
            // grid
            // 
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = true;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = true;
            this.grid.AllowMultiSelect = true;
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.CanAddNewRow = false;
            this.grid.CanSearch = true;
            this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = true;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = System.Drawing.Color.LightGray;
            this.grid.Location = new System.Drawing.Point(4, 4);
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new System.Drawing.Size(766, 488);
            this.grid.Sortable = true;
            this.grid.TabIndex = 0;
            this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid.VirtualSorting = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabDate);
            this.tabControl.Controls.Add(this.tabType);
            this.tabControl.Controls.Add(this.tabAccount);
            this.tabControl.Controls.Add(this.tabVAT);
            this.tabControl.Controls.Add(this.tabText);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.ItemSize = new System.Drawing.Size(20, 20);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(774, 73);
            this.tabControl.TabIndex = 0;
            // 
            // tabDate
            // 
            this.tabDate.AccessArea = ((IxtaVik.TzAccessArea)(0));
            this.tabDate.BackColor = System.Drawing.Color.Transparent;
            this.tabDate.Controls.Add(this.btn_ApplyDate);
            this.tabDate.Controls.Add(this.dtpDate);
            this.tabDate.Controls.Add(this.lbl_NewDate);
            this.tabDate.Location = new System.Drawing.Point(4, 24);
            this.tabDate.Name = "tabDate";
            this.tabDate.Padding = new System.Windows.Forms.Padding(3);
            this.tabDate.Size = new System.Drawing.Size(766, 45);
            this.tabDate.TabIndex = 0;
            this.tabDate.Text = "Change DocDate";
            this.tabDate.TooltipText = "";
            this.tabDate.UseVisualStyleBackColor = true;
            // 
            // btn_ApplyDate
            // 
            this.btn_ApplyDate.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyDate.Location = new System.Drawing.Point(286, 11);
            this.btn_ApplyDate.Name = "btn_ApplyDate";
            this.btn_ApplyDate.Size = new System.Drawing.Size(112, 23);
            this.btn_ApplyDate.TabIndex = 2;
            this.btn_ApplyDate.Text = "Apply";
            this.btn_ApplyDate.TextID = 0;
            this.btn_ApplyDate.TooltipText = "";
            this.btn_ApplyDate.UseVisualStyleBackColor = false;
            this.btn_ApplyDate.Click += new System.EventHandler(this.btn_ApplyDate_Click);
            // 
            // dtpDate
            // 
            this.dtpDate.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtpDate.Location = new System.Drawing.Point(163, 11);
            this.dtpDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtpDate.MinValue = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.ReadOnly = false;
            this.dtpDate.Size = new System.Drawing.Size(105, 22);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.Value = new System.DateTime(2013, 6, 6, 0, 0, 0, 0);
            // 
            // lbl_NewDate
            // 
            this.lbl_NewDate.AutoEllipsis = true;
            this.lbl_NewDate.AutoSize = true;
            this.lbl_NewDate.Location = new System.Drawing.Point(6, 14);
            this.lbl_NewDate.Name = "lbl_NewDate";
            this.lbl_NewDate.Size = new System.Drawing.Size(112, 13);
            this.lbl_NewDate.TabIndex = 0;
            this.lbl_NewDate.Text = "New Documents Date";
            this.lbl_NewDate.TextID = 0;
            this.lbl_NewDate.TooltipText = "";
            // 
            // tabType
            // 
            this.tabType.AccessArea = ((IxtaVik.TzAccessArea)(0));
            this.tabType.BackColor = System.Drawing.Color.Transparent;
            this.tabType.Controls.Add(this.tb_DocType);
            this.tabType.Controls.Add(this.btn_ApplyType);
            this.tabType.Controls.Add(this.lbl_NewType);
            this.tabType.Location = new System.Drawing.Point(4, 24);
            this.tabType.Name = "tabType";
            this.tabType.Padding = new System.Windows.Forms.Padding(3);
            this.tabType.Size = new System.Drawing.Size(766, 45);
            this.tabType.TabIndex = 3;
            this.tabType.Text = "Change DocType";
            this.tabType.TooltipText = "";
            this.tabType.UseVisualStyleBackColor = true;
            // 
            // tb_DocType
            // 
            this.tb_DocType.AllowPaste = true;
            this.tb_DocType.Location = new System.Drawing.Point(165, 12);
            this.tb_DocType.MaxLength = 2;
            this.tb_DocType.Name = "tb_DocType";
            this.tb_DocType.Size = new System.Drawing.Size(39, 20);
            this.tb_DocType.TabIndex = 1;
            // 
            // btn_ApplyType
            // 
            this.btn_ApplyType.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyType.Location = new System.Drawing.Point(222, 10);
            this.btn_ApplyType.Name = "btn_ApplyType";
            this.btn_ApplyType.Size = new System.Drawing.Size(112, 23);
            this.btn_ApplyType.TabIndex = 2;
            this.btn_ApplyType.Text = "Apply";
            this.btn_ApplyType.TextID = 0;
            this.btn_ApplyType.TooltipText = "";
            this.btn_ApplyType.UseVisualStyleBackColor = false;
            this.btn_ApplyType.Click += new System.EventHandler(this.btn_ApplyType_Click);
            // 
            // lbl_NewType
            // 
            this.lbl_NewType.AutoEllipsis = true;
            this.lbl_NewType.AutoSize = true;
            this.lbl_NewType.Location = new System.Drawing.Point(8, 14);
            this.lbl_NewType.Name = "lbl_NewType";
            this.lbl_NewType.Size = new System.Drawing.Size(108, 13);
            this.lbl_NewType.TabIndex = 0;
            this.lbl_NewType.Text = "New Document Type";
            this.lbl_NewType.TextID = 0;
            this.lbl_NewType.TooltipText = "";
            // 
            // tabAccount
            // 
            this.tabAccount.AccessArea = ((IxtaVik.TzAccessArea)(0));
            this.tabAccount.BackColor = System.Drawing.Color.Transparent;
            this.tabAccount.Controls.Add(this.btn_ApplyAccounts);
            this.tabAccount.Controls.Add(this.be_NewAccount);
            this.tabAccount.Controls.Add(this.be_OldAccount);
            this.tabAccount.Location = new System.Drawing.Point(4, 24);
            this.tabAccount.Name = "tabAccount";
            this.tabAccount.Padding = new System.Windows.Forms.Padding(3);
            this.tabAccount.Size = new System.Drawing.Size(766, 45);
            this.tabAccount.TabIndex = 1;
            this.tabAccount.Text = "Change Account";
            this.tabAccount.TooltipText = "";
            this.tabAccount.UseVisualStyleBackColor = true;
            // 
            // btn_ApplyAccounts
            // 
            this.btn_ApplyAccounts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyAccounts.Location = new System.Drawing.Point(493, 14);
            this.btn_ApplyAccounts.Name = "btn_ApplyAccounts";
            this.btn_ApplyAccounts.Size = new System.Drawing.Size(112, 23);
            this.btn_ApplyAccounts.TabIndex = 2;
            this.btn_ApplyAccounts.Text = "Apply";
            this.btn_ApplyAccounts.TextID = 0;
            this.btn_ApplyAccounts.TooltipText = "";
            this.btn_ApplyAccounts.UseVisualStyleBackColor = false;
            this.btn_ApplyAccounts.Click += new System.EventHandler(this.btn_ApplyAccounts_Click);
            // 
            // be_NewAccount
            // 
            this.be_NewAccount.ButtonText = "New Acc";
            this.be_NewAccount.ButtonWidth = 112;
            this.be_NewAccount.ButtonWidthPercent = 50;
            this.be_NewAccount.Caption = "Accounts";
            this.be_NewAccount.EditStyle = PelriDor.TableButtonEditStyle.BUTTON_SEMI_EDITABLE;
            this.be_NewAccount.EditText = "";
            this.be_NewAccount.FixedButton = false;
            this.be_NewAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_NewAccount.Location = new System.Drawing.Point(251, 15);
            this.be_NewAccount.Name = "be_NewAccount";
            this.be_NewAccount.ReadOnly = false;
            this.be_NewAccount.Size = new System.Drawing.Size(224, 22);
            this.be_NewAccount.SortedColumn = "code";
            this.be_NewAccount.TabIndex = 1;
            // 
            // be_OldAccount
            // 
            this.be_OldAccount.ButtonText = "Old Acc.";
            this.be_OldAccount.ButtonWidth = 112;
            this.be_OldAccount.ButtonWidthPercent = 50;
            this.be_OldAccount.Caption = "Accounts";
            this.be_OldAccount.EditStyle = PelriDor.TableButtonEditStyle.BUTTON_SEMI_EDITABLE;
            this.be_OldAccount.EditText = "";
            this.be_OldAccount.FixedButton = false;
            this.be_OldAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_OldAccount.Location = new System.Drawing.Point(21, 15);
            this.be_OldAccount.Name = "be_OldAccount";
            this.be_OldAccount.ReadOnly = false;
            this.be_OldAccount.Size = new System.Drawing.Size(224, 22);
            this.be_OldAccount.SortedColumn = "code";
            this.be_OldAccount.TabIndex = 0;
            // 
            // tabVAT
            // 
            this.tabVAT.AccessArea = ((IxtaVik.TzAccessArea)(0));
            this.tabVAT.BackColor = System.Drawing.Color.Transparent;
            this.tabVAT.Controls.Add(this.lbl_OldVAT);
            this.tabVAT.Controls.Add(this.ce_VATCodeOld);
            this.tabVAT.Controls.Add(this.lbl_NewVAT);
            this.tabVAT.Controls.Add(this.ce_VATCodeNew);
            this.tabVAT.Controls.Add(this.btn_ApplyVAT);
            this.tabVAT.Location = new System.Drawing.Point(4, 24);
            this.tabVAT.Name = "tabVAT";
            this.tabVAT.Padding = new System.Windows.Forms.Padding(3);
            this.tabVAT.Size = new System.Drawing.Size(766, 45);
            this.tabVAT.TabIndex = 4;
            this.tabVAT.Text = "Change VAT";
            this.tabVAT.TooltipText = "";
            this.tabVAT.UseVisualStyleBackColor = true;
            // 
            // lbl_OldVAT
            // 
            this.lbl_OldVAT.AutoEllipsis = true;
            this.lbl_OldVAT.AutoSize = true;
            this.lbl_OldVAT.Location = new System.Drawing.Point(8, 17);
            this.lbl_OldVAT.Name = "lbl_OldVAT";
            this.lbl_OldVAT.Size = new System.Drawing.Size(75, 13);
            this.lbl_OldVAT.TabIndex = 0;
            this.lbl_OldVAT.Text = "Old VAT Code";
            this.lbl_OldVAT.TextID = 0;
            this.lbl_OldVAT.TooltipText = "";
            // 
            // ce_VATCodeOld
            // 
            this.ce_VATCodeOld.IsLocalizableItems = true;
            this.ce_VATCodeOld.Location = new System.Drawing.Point(148, 14);
            this.ce_VATCodeOld.Name = "ce_VATCodeOld";
            this.ce_VATCodeOld.Size = new System.Drawing.Size(78, 21);
            this.ce_VATCodeOld.TabIndex = 1;
            this.ce_VATCodeOld.TabStop = true;
            // 
            // lbl_NewVAT
            // 
            this.lbl_NewVAT.AutoEllipsis = true;
            this.lbl_NewVAT.AutoSize = true;
            this.lbl_NewVAT.Location = new System.Drawing.Point(243, 17);
            this.lbl_NewVAT.Name = "lbl_NewVAT";
            this.lbl_NewVAT.Size = new System.Drawing.Size(81, 13);
            this.lbl_NewVAT.TabIndex = 2;
            this.lbl_NewVAT.Text = "New VAT Code";
            this.lbl_NewVAT.TextID = 0;
            this.lbl_NewVAT.TooltipText = "";
            // 
            // ce_VATCodeNew
            // 
            this.ce_VATCodeNew.IsLocalizableItems = true;
            this.ce_VATCodeNew.Location = new System.Drawing.Point(383, 14);
            this.ce_VATCodeNew.Name = "ce_VATCodeNew";
            this.ce_VATCodeNew.Size = new System.Drawing.Size(78, 21);
            this.ce_VATCodeNew.TabIndex = 3;
            this.ce_VATCodeNew.TabStop = true;
            // 
            // btn_ApplyVAT
            // 
            this.btn_ApplyVAT.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyVAT.Location = new System.Drawing.Point(481, 12);
            this.btn_ApplyVAT.Name = "btn_ApplyVAT";
            this.btn_ApplyVAT.Size = new System.Drawing.Size(112, 23);
            this.btn_ApplyVAT.TabIndex = 4;
            this.btn_ApplyVAT.Text = "Apply";
            this.btn_ApplyVAT.TextID = 0;
            this.btn_ApplyVAT.TooltipText = "";
            this.btn_ApplyVAT.UseVisualStyleBackColor = false;
            this.btn_ApplyVAT.Click += new System.EventHandler(this.btn_ApplyVAT_Click);
            // 
            // tabText
            // 
            this.tabText.AccessArea = ((IxtaVik.TzAccessArea)(0));
            this.tabText.BackColor = System.Drawing.Color.Transparent;
            this.tabText.Controls.Add(this.tb_Text);
            this.tabText.Controls.Add(this.lbl_NewText);
            this.tabText.Controls.Add(this.btn_ApplyText);
            this.tabText.Location = new System.Drawing.Point(4, 24);
            this.tabText.Name = "tabText";
            this.tabText.Padding = new System.Windows.Forms.Padding(3);
            this.tabText.Size = new System.Drawing.Size(766, 45);
            this.tabText.TabIndex = 2;
            this.tabText.Text = "Change Text";
            this.tabText.TooltipText = "";
            this.tabText.UseVisualStyleBackColor = true;
            // 
            // tb_Text
            // 
            this.tb_Text.AllowPaste = true;
            this.tb_Text.Location = new System.Drawing.Point(114, 13);
            this.tb_Text.MaxLength = 64;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(326, 20);
            this.tb_Text.TabIndex = 1;
            // 
            // lbl_NewText
            // 
            this.lbl_NewText.AutoEllipsis = true;
            this.lbl_NewText.AutoSize = true;
            this.lbl_NewText.Location = new System.Drawing.Point(8, 15);
            this.lbl_NewText.Name = "lbl_NewText";
            this.lbl_NewText.Size = new System.Drawing.Size(53, 13);
            this.lbl_NewText.TabIndex = 0;
            this.lbl_NewText.Text = "New Text";
            this.lbl_NewText.TextID = 0;
            this.lbl_NewText.TooltipText = "";
            // 
            // btn_ApplyText
            // 
            this.btn_ApplyText.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyText.Location = new System.Drawing.Point(459, 10);
            this.btn_ApplyText.Name = "btn_ApplyText";
            this.btn_ApplyText.Size = new System.Drawing.Size(112, 23);
            this.btn_ApplyText.TabIndex = 2;
            this.btn_ApplyText.Text = "Apply";
            this.btn_ApplyText.TextID = 0;
            this.btn_ApplyText.TooltipText = "";
            this.btn_ApplyText.UseVisualStyleBackColor = false;
            this.btn_ApplyText.Click += new System.EventHandler(this.btn_ApplyText_Click);
            // 
            // TzFormMassChange
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(774, 614);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabControl);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "TzFormMassChange";
            this.Text = "Mass Change";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabDate.ResumeLayout(false);
            this.tabDate.PerformLayout();
            this.tabType.ResumeLayout(false);
            this.tabType.PerformLayout();
            this.tabAccount.ResumeLayout(false);
            this.tabVAT.ResumeLayout(false);
            this.tabVAT.PerformLayout();
            this.tabText.ResumeLayout(false);
            this.tabText.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from a
            // finalizer; the base form then releases the rest.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }
    }
}
