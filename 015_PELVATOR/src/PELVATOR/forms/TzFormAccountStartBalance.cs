/*
 * Shows the accounts of a given DataSet in an editable grid, keeps two group totals of their
 * starting balances and the difference between them, and sends the edited balances back in a save
 * query. After the constructor builds the columns, the caller must call FillData with a DataSet
 * holding an "Account" table. Each grid row carries a TzAccountInfo in its Tag, and that object is
 * the shared state: edits are copied into it, CheckSums adds it up, and SaveStartBalances reads it
 * to build the request. The OK button sets the dialog result to OK only when the server reports no
 * error.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using System.Data;
using IxtaVik;
using System.Collections.Generic;



namespace PelvaTor
{
    public class TzFormAccountStartBalance : TzForm
    {

        #region Components
        private TzButton btn_Cancel;
        private TzGrid gridAccountStartBalance;
        private TzLabel lbl_SumType1;
        private TzLabel lbl_SumType2;
        private TzLabel lbl_Difference;
        private TzTextBox de_AccountType1;
        private TzTextBox de_AccountType2;
        private TzTextBox de_Difference;
        private Panel pnl_Bottom;
        private TzGroupBox gb_Difference;
        private TzGroupBox gb_Grid;
        private TzButton btn_OK;
        #endregion Components

        #region locals
        /// <summary>
        /// Localized "Sum of" prefix; InitForm writes it into both sum labels and FillData then
        /// appends an account-type name.
        /// </summary>
        TzLocalizationString loc_Sum;
        #endregion locals

        #region constructor
        /// <summary>
        /// InitForm builds the controls and grid columns here, but the grid stays empty until
        /// FillData is called.
        /// </summary>
        public TzFormAccountStartBalance()
            : base(false, true)
        {
            InitForm();
        }
        #endregion constructor

        #region localisation
        /// <summary>
        /// The designer leaves TextID at 0 on these controls, so the localized captions come only
        /// from these assignments.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            gb_Grid.TextID = 23151;                 // "Accounts"
            gb_Difference.TextID = 23152;           // "Difference"
            lbl_Difference.TextID = 23153;          //"Difference"
            btn_OK.TextID = 520000;
            btn_Cancel.TextID =520001;
        }
        #endregion localisation

        protected override void InitForm()
        {
            base.InitForm();

            #region InitializeComponent
            InitializeComponent();
            #endregion InitializeComponent


            // Both sum labels hold just the prefix and a trailing space until FillData appends the
            // type name with +=.
            loc_Sum = new TzLocalizationString("Sum of");
            loc_Sum.LocalizationID = 23154;       // "Sum of"
            lbl_SumType1.Text = loc_Sum.ToString() + " ";
            lbl_SumType2.Text = loc_Sum.ToString() + " ";

            // Column keys match TzAccountInfo field names, and FillData and grid_AfterRowEdited
            // index cells by these same strings. The first four columns are read-only display
            // columns.
            TzColumn clm = new TzColumn("code",
                "Code");
            clm.Width = 50;
            clm.AllowEdit = false;
            clm.CaptionID = 23155;
            gridAccountStartBalance.Columns.Add(clm);

            clm = new TzColumn("name", "Name");
            clm.Width = 150;
            clm.AllowEdit = false;
            clm.CaptionID = 23156;
            gridAccountStartBalance.Columns.Add(clm);

            clm = new TzColumn("accTypeName",
                "Account Type");
            clm.Width = 100;
            clm.AllowEdit = false;
            clm.CaptionID = 23157;
            gridAccountStartBalance.Columns.Add(clm);

            clm = new TzColumn("currencyCode", "Curr.");
            clm.Width = 50;
            clm.AllowEdit = false;
            clm.CaptionID = 23158;
            gridAccountStartBalance.Columns.Add(clm);

            // The starting balance is the main editable column; its editor accepts decimal input
            // only.
            TzGridNumberEdit numberBalanceEdit = new TzGridNumberEdit();
            numberBalanceEdit.InputType = TzInputType.DecimalNumber;
            numberBalanceEdit.TextAlign = HorizontalAlignment.Right;
            clm = new TzColumn("startingBalance", "Balance");
            clm.Width = 80;
            clm.AllowEdit = true;
            clm.TextAlign = HorizontalAlignment.Right;
            clm.EditControl = numberBalanceEdit;
            clm.CaptionID = 23159;
            gridAccountStartBalance.Columns.Add(clm);

            // The foreign-currency balance column; FillData makes this cell read-only and hides it
            // on rows whose currency is the personal currency.
            TzGridNumberEdit numberBalanceFCEdit = new TzGridNumberEdit();
            numberBalanceFCEdit.InputType = TzInputType.DecimalNumber;
            numberBalanceFCEdit.TextAlign = HorizontalAlignment.Right;
            clm = new TzColumn("startingBalanceFC",
                "Balance FC");
            clm.Width = 80;
            clm.AllowEdit = true;
            clm.TextAlign = HorizontalAlignment.Right;
            clm.EditControl = numberBalanceFCEdit;
            clm.CaptionID = 23160;
            gridAccountStartBalance.Columns.Add(clm);
        }

        /// <summary>
        /// Stores the grid layout before base teardown; FillData restores it with LoadConfig.
        /// </summary>
        protected override void DoneForm()
        {
            gridAccountStartBalance.SaveConfig(false);
            base.DoneForm();
        }

        #region methods
        /// <summary>
        /// Sets the caption from the flag, then builds one grid row per Account row. The rows are
        /// added in bulk, the totals are computed, and the saved layout and the sort by code are
        /// applied last.
        /// </summary>
        public void FillData(DataSet ds, bool isBalanceOrNominal)
        {
            TextID = isBalanceOrNominal ? 23150 : 23175; // "Edit starting balance (sum of banking accounts)" : "Edit starting balance (sum of nominal accounts)";

            bool fillAccType1 = false;
            bool fillAccType2 = false;

            DataTable accountTable = ds.Tables["Account"];

            // BeginUpdate and EndUpdate bracket the bulk load, and all rows go in with a single
            // AddRange call.
            gridAccountStartBalance.BeginUpdate();

            List<TzRow> rowList = new List<TzRow>();
            foreach (DataRow rAccount in accountTable.Rows)
            {
                TzRow gridRow = gridAccountStartBalance.NewRow();

                TzAccountInfo accountInfo = new TzAccountInfo();
                // Import copies the DataRow into the info object; fields missing from the row keep
                // the defaults from InitFields.
                accountInfo.Import(accountTable, rAccount);

                gridRow["code"].Value = accountInfo["code"].StringTrimValue;
                gridRow["name"].Value = accountInfo["name"].StringTrimValue;
                gridRow["accTypeName"].Value = accountInfo["accTypeName"].StringTrimValue;
                gridRow["currencyCode"].Value = accountInfo["currencyCode"].StringTrimValue;
                gridRow["startingBalance"].Value = accountInfo["startingBalance"].DecimalValue;
                gridRow["startingBalanceFC"].Value = accountInfo["startingBalanceFC"].DecimalValue;
                // The Tag object, not the cell values, is what CheckSums and SaveStartBalances
                // read, so edits must be copied back into it.
                gridRow.Tag = accountInfo;

                //If the currency is equivalent with the personal currency in the "Stammdaten"
                //then the startingBalanceFC should be disabled
                if (accountInfo["currencyFID"].IntValue == TzClient.Instance.Client[TzClientFrnFilter.PersonalCurrency].IntValue)
                {
                    // The foreign-currency value of such an account cannot differ from its
                    // balance, and grid_AfterRowEdited mirrors the balance into it.
                    gridRow["startingBalanceFC"].Editable = false;
                    gridRow["startingBalanceFC"].Visible = false;
                }

                rowList.Add(gridRow);

                // Types 1 and 3 form the first group and types 2 and 4 the second. Each label gets
                // the name of the first account seen of its group; for types 3, 1, 2 in that
                // order, label 1 gets the type-3 name and label 2 the type-2 name.
                int accTypeFID = accountInfo["accTypeFID"].IntValue;
                if (!fillAccType1)      //7.2.2007 - in the case that the fillAccType1 field was already filled in
                    if (accTypeFID == 1 || accTypeFID == 3)
                    {
                        lbl_SumType1.Text += accountInfo["accTypeName"].StringTrimValue;
                        fillAccType1 = true;
                        continue;
                    }

                if (!fillAccType2)      //7.2.2007 - in the case that the fillAccType2 field was already filled in
                    if (accTypeFID == 2 || accTypeFID == 4)
                    {
                        lbl_SumType2.Text += accountInfo["accTypeName"].StringTrimValue;
                        fillAccType2 = true;
                    }
            }
            gridAccountStartBalance.Rows.AddRange(rowList);

            gridAccountStartBalance.EndUpdate();

            #region Check Sums
            // The first totals are computed here, which also enables the OK button through
            // CheckOK.
            CheckSums();
            #endregion Check Sums

            // The layout is loaded after the rows exist, and the rows are then sorted by code in
            // ascending order.
            gridAccountStartBalance.LoadConfig(false);

            gridAccountStartBalance.Sort("code", System.Windows.Forms.SortOrder.Ascending);
        }

        /// <summary>
        /// Adds up the Tag values by group. Any type other than 1 or 3, including the default -1,
        /// counts toward the second total. Example: type 1 = 100, type 3 = 50, type 2 = 120 gives
        /// 150, 120 and a difference of 30.
        /// </summary>
        private void CheckSums()
        {
            decimal amountType1 = 0;
            decimal amountType2 = 0;
            foreach (TzRow row in gridAccountStartBalance.Rows)
            {
                TzAccountInfo info = row.Tag as TzAccountInfo;
                int accTypeFID = info["accTypeFID"].IntValue;

                if (accTypeFID == 1 || accTypeFID == 3)
                {
                    amountType1 += info["startingBalance"].DecimalValue;
                }
                else
                {
                    amountType2 += info["startingBalance"].DecimalValue;
                }
            }

            de_AccountType1.DecimalValue = amountType1;
            de_AccountType2.DecimalValue = amountType2;
            de_Difference.DecimalValue = de_AccountType1.DecimalValue - de_AccountType2.DecimalValue;

            CheckOK();
        }

        /// <summary>
        /// A difference with an absolute value of 0.01 or more asks for confirmation, so -0.005
        /// saves silently while -0.02 prompts. Answering No returns without saving and leaves the
        /// dialog open.
        /// </summary>
        private void SaveStartBalances()
        {
            // check for non-zero difference - allow saving still after confirm
            if (Math.Abs(de_Difference.DecimalValue) >= (decimal)0.01)
            {
                if (MessageBox.Show(TzLocalization.CreateText(520060, "Staring balance difference is not zero. Continue?"),
                    TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The request has one row per grid row, unchanged rows included, carrying the account
            // ID and both balances from the Tag object.
            TzQuery query = new TzQuery(this, TzCommand.SaveAccountStartingBalance);
            DataTable accountTable = query.DS.Tables.Add("Account");
            accountTable.Columns.Add("accountID", typeof(int));
            accountTable.Columns.Add("startingBalance", typeof(decimal));
            accountTable.Columns.Add("startingBalanceFC", typeof(decimal));

            foreach (TzRow gridRow in gridAccountStartBalance.Rows)
            {
                TzAccountInfo info = gridRow.Tag as TzAccountInfo;

                DataRow rAccount = accountTable.NewRow();
                // The ID field is accountID, as set by SetID in TzAccountInfo.
                rAccount["accountID"] = info.ID.IntValue;
                rAccount["startingBalance"] = info["startingBalance"].DecimalValue;
                rAccount["startingBalanceFC"] = info["startingBalanceFC"].DecimalValue;
                accountTable.Rows.Add(rAccount);
            }

            // Success is read before both queries are disposed. On failure this method shows
            // nothing and the dialog stays open.
            TzQuery result = TzClient.Manager.ProcessQuery(query);
            bool success = (result.Result == TzCommandError.None);
            query.Dispose();
            result.Dispose();

            if (success)
            {
                // Setting DialogResult closes the modal form with OK.
                DialogResult = DialogResult.OK;
            }
        }

        #region Called when rows are edited
        /// <summary>
        /// Runs after any cell edit and reads both balance cells. For personal-currency rows the
        /// foreign value is forced to equal the balance, both in the cell and in the Tag. Example:
        /// editing the balance to 200 gives a foreign value of 200. The totals are then recomputed.
        /// </summary>
        private void grid_AfterRowEdited(TzRow row, string columnName)
        {
            TzAccountInfo info = row.Tag as TzAccountInfo;

            decimal amount = row["startingBalance"].DecimalValue;
            decimal amountFC = row["startingBalanceFC"].DecimalValue;
            //If the currency is equivalent with the personal currency in the "Stammdaten"
            //then the startingBalanceFC should be updated automatic
            if (info["currencyFID"].IntValue == TzClient.Instance.Client[TzClientFrnFilter.PersonalCurrency].IntValue)
            {
                amountFC = amount;
                row["startingBalanceFC"].Value = amountFC;
            }
            info["startingBalance"].Value = amount;
            info["startingBalanceFC"].Value = amountFC;
            CheckSums();
        }
        #endregion Called when rows are edited

        #region text box events
        /// <summary>
        /// Each change to the difference text re-runs CheckOK.
        /// </summary>
        private void de_Difference_TextChanged(object sender, EventArgs e)
        {
            CheckOK();
        }
        #endregion text box events

        #region button events
        private void btn_OK_Click(object sender, EventArgs e)
        {
            SaveStartBalances();
        }
        #endregion button events

        #region checks
        /// <summary>
        /// Sets the OK button to enabled on every call. The designer starts it disabled, so it
        /// stays disabled until the first CheckSums or difference text change.
        /// </summary>
        private void CheckOK()
        {
            btn_OK.Enabled = true;
        }
        #endregion checks

        #endregion methods

        #region TzAccountInfo
        /// <summary>
        /// Field list with defaults for one account row. accountID is set as the ID that is sent
        /// back on save.
        /// </summary>
        private class TzAccountInfo : TzInfo
        {
            #region Init fields
            protected override void InitFields()
            {
                base.InitFields();

                AddField("accountID", typeof(int), -1);
                AddField("accTypeFID", typeof(int), -1);
                AddField("currencyFID", typeof(int), -1);
                AddField("startingBalance", typeof(decimal), 0);
                AddField("startingBalanceFC", typeof(decimal), 0);

                AddField("code", typeof(string), string.Empty);
                AddField("name", typeof(string), string.Empty);
                AddField("currencyCode", typeof(string), string.Empty);
                AddField("accTypeName", typeof(string), string.Empty);
                AddField("currencyUnit", typeof(decimal), 1);
                AddField("currencyRate", typeof(decimal), 1);

                SetID("accountID");
            }
            #endregion Init fields
        }
        #endregion TzAccountInfo

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: the accounts group fills the top, while the totals group and the button
        /// panel dock at the bottom. OK starts disabled and is the accept button, and Cancel
        /// returns DialogResult.Cancel without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_OK = new TzButton();
            this.btn_Cancel = new TzButton();
            this.gridAccountStartBalance = new TzGrid();
            this.lbl_SumType1 = new TzLabel();
            this.lbl_SumType2 = new TzLabel();
            this.lbl_Difference = new TzLabel();
            this.de_AccountType1 = new TzTextBox();
            this.de_AccountType2 = new TzTextBox();
            this.de_Difference = new TzTextBox();
            this.pnl_Bottom = new Panel();
            this.gb_Difference = new TzGroupBox();
            this.gb_Grid = new TzGroupBox();
            this.pnl_Bottom.SuspendLayout();
            this.gb_Difference.SuspendLayout();
            this.gb_Grid.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(388, 14);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(88, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(484, 14);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // gridAccountStartBalance
            // 
            this.gridAccountStartBalance.ActivateFirstCellOnEnter = true;
            this.gridAccountStartBalance.AllowDelete = false;
            this.gridAccountStartBalance.AllowDrop = true;
            this.gridAccountStartBalance.AllowFiltering = true;
            this.gridAccountStartBalance.AllowMultiSelect = false;
            this.gridAccountStartBalance.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.gridAccountStartBalance.BackColor = System.Drawing.Color.White;
            this.gridAccountStartBalance.CanAddNewRow = false;
            this.gridAccountStartBalance.CanSearch = false;
            this.gridAccountStartBalance.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridAccountStartBalance.ConfigActive = true;
            this.gridAccountStartBalance.ConfirmDelete = true;
            this.gridAccountStartBalance.CopyCellVisibleWhenCreateNewRow = false;
            this.gridAccountStartBalance.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridAccountStartBalance.DoNotShowCaptionCreateNewRow = false;
            this.gridAccountStartBalance.FirstVisibleRowNumber = 0;
            this.gridAccountStartBalance.LineColor = System.Drawing.Color.LightGray;
            this.gridAccountStartBalance.Location = new System.Drawing.Point(12, 19);
            this.gridAccountStartBalance.Name = "gridAccountStartBalance";
            this.gridAccountStartBalance.ReadOnly = false;
            this.gridAccountStartBalance.RowsCount = 0;
            this.gridAccountStartBalance.RowsCountToSendRequest = 5;
            this.gridAccountStartBalance.ShowExportExcel = true;
            this.gridAccountStartBalance.Size = new System.Drawing.Size(560, 189);
            this.gridAccountStartBalance.Sortable = true;
            this.gridAccountStartBalance.TabIndex = 2;
            this.gridAccountStartBalance.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridAccountStartBalance.VirtualSorting = false;
            this.gridAccountStartBalance.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.grid_AfterRowEdited);
            // 
            // lbl_SumType1
            // 
            this.lbl_SumType1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_SumType1.AutoEllipsis = false;
            this.lbl_SumType1.Location = new System.Drawing.Point(335, 11);
            this.lbl_SumType1.Name = "lbl_SumType1";
            this.lbl_SumType1.Size = new System.Drawing.Size(131, 20);
            this.lbl_SumType1.TabIndex = 3;
            this.lbl_SumType1.Text = "Sum of Type1";
            this.lbl_SumType1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SumType1.TextID = 0;
            this.lbl_SumType1.TooltipText = "";
            // 
            // lbl_SumType2
            // 
            this.lbl_SumType2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_SumType2.AutoEllipsis = false;
            this.lbl_SumType2.Location = new System.Drawing.Point(335, 37);
            this.lbl_SumType2.Name = "lbl_SumType2";
            this.lbl_SumType2.Size = new System.Drawing.Size(131, 20);
            this.lbl_SumType2.TabIndex = 4;
            this.lbl_SumType2.Text = "Sum of Type2";
            this.lbl_SumType2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SumType2.TextID = 0;
            this.lbl_SumType2.TooltipText = "";
            // 
            // lbl_Difference
            // 
            this.lbl_Difference.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Difference.AutoEllipsis = false;
            this.lbl_Difference.Location = new System.Drawing.Point(335, 63);
            this.lbl_Difference.Name = "lbl_Difference";
            this.lbl_Difference.Size = new System.Drawing.Size(131, 20);
            this.lbl_Difference.TabIndex = 5;
            this.lbl_Difference.Text = "Difference";
            this.lbl_Difference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Difference.TextID = 0;
            this.lbl_Difference.TooltipText = "";
            // 
            // de_AccountType1
            // 
            this.de_AccountType1.AllowPaste = true;
            this.de_AccountType1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.de_AccountType1.InputType = PelriDor.TzInputType.DecimalNumber;
            this.de_AccountType1.Location = new System.Drawing.Point(472, 11);
            this.de_AccountType1.Name = "de_AccountType1";
            this.de_AccountType1.ReadOnly = true;
            this.de_AccountType1.Size = new System.Drawing.Size(100, 20);
            this.de_AccountType1.TabIndex = 6;
            this.de_AccountType1.TabStop = false;
            this.de_AccountType1.Text = "0,00";
            this.de_AccountType1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // de_AccountType2
            //
            this.de_AccountType2.AllowPaste = true;
            this.de_AccountType2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.de_AccountType2.InputType = PelriDor.TzInputType.DecimalNumber;
            this.de_AccountType2.Location = new System.Drawing.Point(472, 37);
            this.de_AccountType2.Name = "de_AccountType2";
            this.de_AccountType2.ReadOnly = true;
            this.de_AccountType2.Size = new System.Drawing.Size(100, 20);
            this.de_AccountType2.TabIndex = 7;
            this.de_AccountType2.TabStop = false;
            this.de_AccountType2.Text = "0,00";
            this.de_AccountType2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_Difference
            // 
            this.de_Difference.AllowPaste = true;
            this.de_Difference.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.de_Difference.InputType = PelriDor.TzInputType.DecimalNumber;
            this.de_Difference.Location = new System.Drawing.Point(472, 63);
            this.de_Difference.Name = "de_Difference";
            this.de_Difference.ReadOnly = true;
            this.de_Difference.Size = new System.Drawing.Size(100, 20);
            this.de_Difference.TabIndex = 8;
            this.de_Difference.TabStop = false;
            this.de_Difference.Text = "0,00";
            this.de_Difference.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_Difference.TextChanged += new System.EventHandler(this.de_Difference_TextChanged);
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 309);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(584, 53);
            this.pnl_Bottom.TabIndex = 9;
            // 
            // gb_Difference
            // 
            this.gb_Difference.Controls.Add(this.lbl_Difference);
            this.gb_Difference.Controls.Add(this.lbl_SumType1);
            this.gb_Difference.Controls.Add(this.lbl_SumType2);
            this.gb_Difference.Controls.Add(this.de_Difference);
            this.gb_Difference.Controls.Add(this.de_AccountType1);
            this.gb_Difference.Controls.Add(this.de_AccountType2);
            this.gb_Difference.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_Difference.Location = new System.Drawing.Point(0, 214);
            this.gb_Difference.Name = "gb_Difference";
            this.gb_Difference.Size = new System.Drawing.Size(584, 95);
            this.gb_Difference.TabIndex = 10;
            this.gb_Difference.TabStop = false;
            this.gb_Difference.Text = "Difference";
            // 
            // gb_Grid
            // 
            this.gb_Grid.Controls.Add(this.gridAccountStartBalance);
            this.gb_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Grid.Location = new System.Drawing.Point(0, 0);
            this.gb_Grid.Name = "gb_Grid";
            this.gb_Grid.Size = new System.Drawing.Size(584, 214);
            this.gb_Grid.TabIndex = 11;
            this.gb_Grid.TabStop = false;
            this.gb_Grid.Text = "Accounts";
            // 
            // TzFormAccountStartBalance
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.gb_Grid);
            this.Controls.Add(this.gb_Difference);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "TzFormAccountStartBalance";
            this.Text = "Edit previous year balance";
            this.pnl_Bottom.ResumeLayout(false);
            this.gb_Difference.ResumeLayout(false);
            this.gb_Difference.PerformLayout();
            this.gb_Grid.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code
    }
}
