/*
 * Edits one chart-of-accounts tree item that is linked to an existing account, and is driven by
 * the inherited editor lifecycle. GetData fills the controls from the supplied DataSet tables and
 * COATreeItemInfo. CheckData validates the form, and SaveData writes the controls back into
 * COATreeItemInfo before deferring to the base class. When the user picks a different account, the
 * editor queries TzClient.Manager for it. The OnCOAGetAccountInfo handler, subscribed in
 * InitEditor and removed in DoneEditor, then overwrites the name and report settings with that
 * account's values. m_lockAccount keeps GetData's own selection of the stored account from
 * triggering that query.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzCOAAccountCopyEditor : TzCOAElementEditor
    {
        #region Fields
        /// <summary>
        /// True only while GetData selects the stored account, so be_Account_SelectedItemChanged
        /// returns before querying and overwriting the values just loaded.
        /// </summary>
        bool m_lockAccount;
        #endregion

        #region Properties
        override public TzHelpTopic HelpTopic
        {
            get => TzHelpTopic.httCOAAccountCopy;
        }
        #endregion

        #region Constructor/destructor
        public TzCOAAccountCopyEditor()
            : base()
        {
        }
        #endregion

        #region Method: InitEditor
        public override void InitEditor()
        {
            base.InitEditor();
            InitializeComponent();

            // The handler is attached only when a client instance exists, and DoneEditor detaches
            // it under the same test. A handler left attached keeps this editor referenced by the
            // manager's event.
            if (TzClient.Instance != null)
            {
                TzClient.Manager.OnCOAGetAccountInfo += Manager_OnCOAGetAccountInfo;
            }
        }
        #endregion

        #region Method: DoneEditor        
        public override void DoneEditor()
        {
            if (TzClient.Instance != null)
            {
                // Detached before base.DoneEditor so no account reply reaches the editor while the
                // base class tears it down.
                TzClient.Manager.OnCOAGetAccountInfo -= Manager_OnCOAGetAccountInfo;
            }
            
            base.DoneEditor();
        }
        #endregion

        #region Method: Localization
        public override void Localization()
        {
            base.Localization();

            be_Account.ButtonTextID = 13500;    // Link account
            be_Account.CaptionID = 13501;

            // Compare
            be_Compare.ButtonTextID = 13700;
            be_Compare.CaptionID = 13701;

            line_GeneralAttributes.TextID = 13904; 
            line_Balance.TextID = 13905;
            line_Settings.TextID = 13906;

            lbl_CurrentBalance.TextID = 13921;
            lbl_Name.TextID = 13908;
            lbl_Name2.TextID = 13909;
            lbl_linesBefore.TextID = 13929;

            chb_isInvisible.TextID = 13927;              // Invisible in reporting
            chb_name2usage.TextID = 13910;
            chb_noAccBalance.TextID = 13930;             // Visible balance only for access
            chb_pageBefore.TextID = 13928;               // Page break before item

            gb_SignReporting.TextID = 13936;
            rb_Credit.TextID = 13937;
            rb_Debit.TextID = 13938;
        }
        #endregion

        #region Method: GetData
        public override void GetData(DataSet ds)
        {
            try
            {
                // The finally block always releases this lock, even when a missing table or row
                // throws partway through filling.
                lockEvents.Lock();
                base.GetData(ds);

                DataTable dt = ds.Tables["AccountCopy"];
                DataTable balanceTable = ds.Tables["Balance"];
                DataTable dtAccount = ds.Tables["MasterAccount"];
                DataTable compareTable = ds.Tables["Compare"];

                // A new element always shows 0. An existing one reads the "balance" column of the
                // first Balance row, so that table must hold at least one row.
                if (isNewElement)
                    edit_CurrentBalance.DecimalValue = 0M;
                else
                    edit_CurrentBalance.DecimalValue = Convert.ToDecimal(balanceTable.Rows[0]["balance"]);

                tb_Name.Text = COATreeItemInfo["name"].StringTrimValue;
                edit_LinesBefore.IntValue = COATreeItemInfo["linesBefore"].IntValue;
                chb_isInvisible.Checked = COATreeItemInfo["isInvisible"].BooleanValue;
                chb_pageBefore.Checked = COATreeItemInfo["pageBefore"].BooleanValue;
                rb_Credit.Checked = COATreeItemInfo["isCredit"].BooleanValue;
                // Debit is set to the complement of isCredit, so exactly one of the two radio
                // buttons is checked.
                rb_Debit.Checked = (!COATreeItemInfo["isCredit"].BooleanValue);
                tb_Name2.Text = COATreeItemInfo["name2"].StringTrimValue;
                chb_noAccBalance.Checked = COATreeItemInfo["noAccBalance"].BooleanValue;
                chb_name2usage.Checked = COATreeItemInfo["name2usage"].BooleanValue;

                be_Account.ImportFromTable(dtAccount);

                // Finds the imported row whose ID equals the stored accountFID. If none matches,
                // the selection stays as ImportFromTable left it.
                foreach (TzRow row in be_Account.Items)
                {
                    TzLinkAccountInfo info = row.Tag as TzLinkAccountInfo;
                    if (info.ID.IntValue == COATreeItemInfo["accountFID"].IntValue)
                    {
                        // Raising the flag around the assignment lets SelectedItemChanged update
                        // the save state without issuing an account query.
                        m_lockAccount = true;
                        be_Account.SelectedItem = row;
                        m_lockAccount = false;
                        break;
                    }
                }

                // Compare
                be_Compare.ImportFromTable(compareTable);
                // The compare row is matched the same way by compareFID. No flag is needed here
                // because no handler is wired to this control's selection.
                foreach (TzRow row in be_Compare.Items)
                {
                    TzCOACompareInfo info = row.Tag as TzCOACompareInfo;
                    if (info.ID.IntValue == COATreeItemInfo["compareFID"].IntValue)
                    {
                        be_Compare.SelectedItem = row;
                        break;
                    }
                }
            }
            finally
            {
                lockEvents.Unlock();
            }
        }
        #endregion

        #region Method: SaveData
        public override bool SaveData()
        {
            // Relies on an account being selected, which CheckData requires before the item is
            // valid.
            TzLinkAccountInfo AccInfo = (be_Account.SelectedItem.Tag as TzLinkAccountInfo);

            // -1 is stored when no compare row is selected or the row carries no tag. Otherwise
            // the selected row's ID is stored.
            COATreeItemInfo["compareFID"].Value = -1;
            if ((be_Compare.SelectedItem != null) && (be_Compare.SelectedItem.Tag != null))
            {
                TzCOACompareInfo CompareInfo = (be_Compare.SelectedItem.Tag as TzCOACompareInfo);
                COATreeItemInfo["compareFID"].Value = CompareInfo.ID.IntValue;
            }

            // The code comes from the account control's edit text. accountFID is taken from the
            // selected item's own "accountFID" field, not from its ID.
            COATreeItemInfo["code"].Value = be_Account.EditText;
            COATreeItemInfo["name"].Value = tb_Name.Text.Trim();
            COATreeItemInfo["linesBefore"].Value = edit_LinesBefore.IntValue;
            COATreeItemInfo["pageBefore"].Value = chb_pageBefore.Checked;
            COATreeItemInfo["isInvisible"].Value = chb_isInvisible.Checked;
            COATreeItemInfo["isCredit"].Value = rb_Credit.Checked;
            COATreeItemInfo["accountFID"].Value = AccInfo["accountFID"].IntValue;
            COATreeItemInfo["name2"].Value = tb_Name2.Text.Trim();
            COATreeItemInfo["name2usage"].Value = chb_name2usage.Checked;
            COATreeItemInfo["noAccBalance"].Value = chb_noAccBalance.Checked;

            return base.SaveData();
        }
        #endregion

        #region Method: CheckData
        public override bool CheckData()
        {
            // Every check runs instead of stopping at the first failure, so all invalid fields are
            // marked. For example, no account and a blank name turn both red and return false.
            bool result = base.CheckData();

            if (be_Account.SelectedItem == null)
            {
                be_Account.ForeColor = System.Drawing.Color.Red;
                result = false;
            }
            else
                be_Account.ForeColor = System.Drawing.Color.Black;

            // A name made only of spaces counts as empty, because it is trimmed before the
            // comparison.
            if (tb_Name.Text.Trim() == string.Empty)
            {
                lbl_Name.ForeColor = System.Drawing.Color.Red;
                result = false;
            }
            else
                lbl_Name.ForeColor = System.Drawing.Color.Black;

            return result;
        }
        #endregion

        #region Method: SetupFocus
        public override void SetupFocus()
        {
            base.SetupFocus();

            // Focus moves to the account selector only when beGenerated is false.
            if (beGenerated == false)
                be_Account.Focus();
        }
        #endregion

        #region Method: CheckControl_ValueChanged
        /// <summary>
        /// Wired to tb_Name.TextChanged, so every edit of the name re-evaluates whether saving is
        /// allowed.
        /// </summary>
        private void CheckControl_ValueChanged(object sender, EventArgs e)
        {
            CheckSaveEnabled();
        }
        #endregion

        #region Method: be_Account_SelectedItemChanged
        // Nastalo po vybere uctu z prc "grafikonu uctu"
        private void be_Account_SelectedItemChanged(object sender, EventArgs e)
        {
            // Runs before the lock test, so the save state updates even during GetData's
            // programmatic selection.
            CheckSaveEnabled();
            if (m_lockAccount)
                return;

            if (be_Account.SelectedItem != null)
            {
                TzLinkAccountInfo AccInfo = be_Account.SelectedItem.Tag as TzLinkAccountInfo;
                // The reply is handled by Manager_OnCOAGetAccountInfo, which InitEditor
                // subscribed.
                TzClient.Manager.Query_COAAccountInfoGet(AccInfo.ID.IntValue);
            }
        }
        #endregion

        #region Method: Manager_OnCOAGetAccountInfo
        private void Manager_OnCOAGetAccountInfo(DataSet ds)
        {
            TzCOAAccountInfo accountInfo = new TzCOAAccountInfo();
            TzCOATreeViewDataRow treeviewRow = new TzCOATreeViewDataRow();

            DataTable dtTreeview = ds.Tables["COATreeView"];
            DataTable dtAccount = ds.Tables["Account"];

            // Only the first row of the Account and COATreeView tables is used.
            accountInfo.Import(dtAccount, dtAccount.Rows[0]);
            treeviewRow.Import(dtTreeview.Rows[0], false);

            // Replaces whatever the user typed with the linked account's values. The balance and
            // compare selection are left unchanged.
            tb_Name.Text = treeviewRow["name"].StringTrimValue;            
            // Set through Text rather than IntValue, so the trimmed string goes straight into the
            // numeric box.
            edit_LinesBefore.Text = treeviewRow["linesBefore"].StringTrimValue;  
            rb_Credit.Checked = treeviewRow["isCredit"].BooleanValue;
            rb_Debit.Checked = !rb_Credit.Checked;
            chb_isInvisible.Checked = treeviewRow["isInvisible"].BooleanValue;
            chb_pageBefore.Checked = treeviewRow["pageBefore"].BooleanValue;
            tb_Name2.Text = treeviewRow["name2"].StringTrimValue;
            chb_name2usage.Checked = treeviewRow["name2usage"].BooleanValue;
            chb_noAccBalance.Checked = treeviewRow["noAccBalance"].BooleanValue; 
        }
        #endregion

        #region Komponenty - GENERATED CODE
        private TzTextBox tb_Name2;
        private TzTextBox edit_LinesBefore;
        private TzCheckBox chb_name2usage;
        private TzLabel lbl_Name2;
        private TzTextBox edit_CurrentBalance;
        private TzTextBox tb_Name;
        private TzCompareButtonEdit be_Compare;
        private TzLinkAccountButtonEdit be_Account;
        private TzLabel lbl_CurrentBalance;
        private TzLabel lbl_Name;
        private Line tzLine5;
        private TzLabel lbl_linesBefore;
        private TzCheckBox chb_noAccBalance;
        private TzCheckBox chb_pageBefore;
        private TzCheckBox chb_isInvisible;
        private Line line_Settings;
        private Line line_GeneralAttributes;
        private Line line_Balance;
        private TzGroupBox gb_SignReporting;
        private TzRadioButton rb_Debit;
        private TzRadioButton rb_Credit;

        /// <summary>
        /// Lays out a left column (account, names, balance) and a right column (report settings,
        /// compare). Only tb_Name.TextChanged and be_Account.SelectedItemChanged are wired to
        /// handlers, so changing the other controls does not call CheckSaveEnabled.
        /// </summary>
        private void InitializeComponent()
        {
            tb_Name2 = new TzTextBox();
            edit_LinesBefore = new TzTextBox();
            chb_name2usage = new TzCheckBox();
            lbl_Name2 = new TzLabel();
            edit_CurrentBalance = new TzTextBox();
            tb_Name = new TzTextBox();
            be_Compare = new TzCompareButtonEdit();
            be_Account = new TzLinkAccountButtonEdit();
            lbl_CurrentBalance = new TzLabel();
            lbl_Name = new TzLabel();
            tzLine5 = new Line();
            line_Settings = new Line();
            line_GeneralAttributes = new Line();
            line_Balance = new Line();
            lbl_linesBefore = new TzLabel();
            chb_noAccBalance = new TzCheckBox();
            chb_pageBefore = new TzCheckBox();
            chb_isInvisible = new TzCheckBox();
            gb_SignReporting = new TzGroupBox();
            rb_Debit = new TzRadioButton();
            rb_Credit = new TzRadioButton();
            panel_Main.SuspendLayout();
            gb_SignReporting.SuspendLayout();
            SuspendLayout();
            // 
            // panel_Main
            // 
            panel_Main.Controls.Add(gb_SignReporting);
            panel_Main.Controls.Add(tb_Name2);
            panel_Main.Controls.Add(edit_LinesBefore);
            panel_Main.Controls.Add(chb_name2usage);
            panel_Main.Controls.Add(lbl_Name2);
            panel_Main.Controls.Add(edit_CurrentBalance);
            panel_Main.Controls.Add(tb_Name);
            panel_Main.Controls.Add(be_Compare);
            panel_Main.Controls.Add(be_Account);
            panel_Main.Controls.Add(lbl_CurrentBalance);
            panel_Main.Controls.Add(lbl_Name);
            panel_Main.Controls.Add(tzLine5);
            panel_Main.Controls.Add(line_Settings);
            panel_Main.Controls.Add(line_GeneralAttributes);
            panel_Main.Controls.Add(line_Balance);
            panel_Main.Controls.Add(lbl_linesBefore);
            panel_Main.Controls.Add(chb_noAccBalance);
            panel_Main.Controls.Add(chb_pageBefore);
            panel_Main.Controls.Add(chb_isInvisible);
            panel_Main.Size = new System.Drawing.Size(720, 280);
            // 
            // tb_Name2
            // 
            tb_Name2.AllowPaste = true;
            tb_Name2.Location = new System.Drawing.Point(151, 80);
            tb_Name2.MaxLength = 255;
            tb_Name2.Name = "tb_Name2";
            tb_Name2.Size = new System.Drawing.Size(181, 20);
            tb_Name2.TabIndex = 5;
            tb_Name2.WithTooltip = true;
            // 
            // edit_LinesBefore
            // 
            edit_LinesBefore.AllowPaste = true;
            edit_LinesBefore.InputType = TzInputType.numberNonNegative;
            edit_LinesBefore.Location = new System.Drawing.Point(372, 75);
            edit_LinesBefore.MaxLength = 5;
            edit_LinesBefore.Name = "edit_LinesBefore";
            edit_LinesBefore.Size = new System.Drawing.Size(65, 20);
            edit_LinesBefore.TabIndex = 17;
            edit_LinesBefore.Text = "0";
            edit_LinesBefore.WithTooltip = true;
            // 
            // chb_name2usage
            // 
            chb_name2usage.ForeColor = System.Drawing.Color.Black;
            chb_name2usage.Location = new System.Drawing.Point(16, 104);
            chb_name2usage.Name = "chb_name2usage";
            chb_name2usage.Size = new System.Drawing.Size(316, 24);
            chb_name2usage.TabIndex = 6;
            chb_name2usage.TabStop = false;
            chb_name2usage.Text = "Name if Negative Balance";
            chb_name2usage.TextID = 0;
            // 
            // lbl_Name2
            // 
            lbl_Name2.ForeColor = System.Drawing.Color.Black;
            lbl_Name2.Location = new System.Drawing.Point(16, 80);
            lbl_Name2.Name = "lbl_Name2";
            lbl_Name2.Size = new System.Drawing.Size(129, 18);
            lbl_Name2.TabIndex = 4;
            lbl_Name2.Text = "Name2";
            lbl_Name2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Name2.TextID = 0;
            lbl_Name2.TooltipText = "";
            // 
            // edit_CurrentBalance
            // 
            edit_CurrentBalance.AllowPaste = true;
            edit_CurrentBalance.InputType = TzInputType.money;
            edit_CurrentBalance.Location = new System.Drawing.Point(151, 240);
            edit_CurrentBalance.MaxLength = 4000;
            edit_CurrentBalance.Name = "edit_CurrentBalance";
            edit_CurrentBalance.ReadOnly = true;
            edit_CurrentBalance.Size = new System.Drawing.Size(181, 20);
            edit_CurrentBalance.TabIndex = 10;
            edit_CurrentBalance.TabStop = false;
            edit_CurrentBalance.Text = "0,00";
            edit_CurrentBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            edit_CurrentBalance.WithTooltip = true;
            // 
            // tb_Name
            // 
            tb_Name.AllowPaste = true;
            tb_Name.Location = new System.Drawing.Point(151, 54);
            tb_Name.MaxLength = 255;
            tb_Name.Name = "tb_Name";
            tb_Name.Size = new System.Drawing.Size(181, 20);
            tb_Name.TabIndex = 3;
            tb_Name.WithTooltip = true;
            tb_Name.TextChanged += CheckControl_ValueChanged;
            // 
            // be_Compare
            // 
            be_Compare.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            be_Compare.ButtonText = "Compare to...";
            be_Compare.ButtonWidth = 168;
            be_Compare.ButtonWidthPercent = 50;
            be_Compare.Caption = "";
            be_Compare.DefaultColumnIndex = 0;
            be_Compare.DefaultValue = null;
            be_Compare.EditStyle = TzButtonEditStyle.dropDownList;
            be_Compare.EditText = "";
            be_Compare.FixedButton = false;
            be_Compare.FlatStyle = System.Windows.Forms.FlatStyle.System;
            be_Compare.IsBindingGrid = false;
            be_Compare.Location = new System.Drawing.Point(372, 244);
            be_Compare.Name = "be_Compare";
            be_Compare.ReadOnly = false;
            be_Compare.Selectable = true;
            be_Compare.SelectedItem = null;
            be_Compare.Size = new System.Drawing.Size(336, 20);
            be_Compare.TabIndex = 7;
            be_Compare.UpdateDataHandler = null;
            be_Compare.Value = null;
            // 
            // be_Account
            // 
            be_Account.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            be_Account.ButtonText = "Link Acc.";
            be_Account.ButtonWidth = 135;
            be_Account.ButtonWidthPercent = 43;
            be_Account.Caption = "";
            be_Account.DefaultColumnIndex = 0;
            be_Account.DefaultValue = null;
            be_Account.EditStyle = TzButtonEditStyle.dropDownList;
            be_Account.EditText = "";
            be_Account.FixedButton = false;
            be_Account.FlatStyle = System.Windows.Forms.FlatStyle.System;
            be_Account.IsBindingGrid = false;
            be_Account.Location = new System.Drawing.Point(16, 24);
            be_Account.Name = "be_Account";
            be_Account.ReadOnly = false;
            be_Account.Selectable = true;
            be_Account.SelectedItem = null;
            be_Account.Size = new System.Drawing.Size(316, 20);
            be_Account.TabIndex = 1;
            be_Account.UpdateDataHandler = null;
            be_Account.Value = null;
            be_Account.SelectedItemChanged += be_Account_SelectedItemChanged;
            // 
            // lbl_CurrentBalance
            // 
            lbl_CurrentBalance.ForeColor = System.Drawing.Color.Black;
            lbl_CurrentBalance.Location = new System.Drawing.Point(12, 241);
            lbl_CurrentBalance.Name = "lbl_CurrentBalance";
            lbl_CurrentBalance.Size = new System.Drawing.Size(133, 18);
            lbl_CurrentBalance.TabIndex = 9;
            lbl_CurrentBalance.Text = "Current Balance";
            lbl_CurrentBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_CurrentBalance.TextID = 0;
            lbl_CurrentBalance.TooltipText = "";
            // 
            // lbl_Name
            // 
            lbl_Name.ForeColor = System.Drawing.Color.Black;
            lbl_Name.Location = new System.Drawing.Point(16, 55);
            lbl_Name.Name = "lbl_Name";
            lbl_Name.Size = new System.Drawing.Size(129, 18);
            lbl_Name.TabIndex = 2;
            lbl_Name.Text = "Name";
            lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Name.TextID = 0;
            lbl_Name.TooltipText = "";
            // 
            // tzLine5
            // 
            tzLine5.Caption = "Balance";
            tzLine5.ForeColor = System.Drawing.Color.Blue;
            tzLine5.LineColor = System.Drawing.Color.DarkGray;
            tzLine5.LineOrientation = LineOrientation.loVertical;
            tzLine5.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            tzLine5.LineWidth = 1;
            tzLine5.Location = new System.Drawing.Point(349, 6);
            tzLine5.Name = "tzLine5";
            tzLine5.Size = new System.Drawing.Size(8, 258);
            tzLine5.TabIndex = 11;
            tzLine5.Text = "Balance";
            tzLine5.TextID = 0;
            // 
            // line_Settings
            // 
            line_Settings.Caption = "Settings";
            line_Settings.ForeColor = System.Drawing.Color.Blue;
            line_Settings.LineColor = System.Drawing.Color.DarkGray;
            line_Settings.LineOrientation = LineOrientation.loHorizontal;
            line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Settings.LineWidth = 1;
            line_Settings.Location = new System.Drawing.Point(372, 3);
            line_Settings.Name = "line_Settings";
            line_Settings.Size = new System.Drawing.Size(336, 18);
            line_Settings.TabIndex = 12;
            line_Settings.Text = "Settings";
            line_Settings.TextID = 0;
            // 
            // line_GeneralAttributes
            // 
            line_GeneralAttributes.Caption = "General Attributes";
            line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
            line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
            line_GeneralAttributes.LineOrientation = LineOrientation.loHorizontal;
            line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_GeneralAttributes.LineWidth = 1;
            line_GeneralAttributes.Location = new System.Drawing.Point(8, 0);
            line_GeneralAttributes.Name = "line_GeneralAttributes";
            line_GeneralAttributes.Size = new System.Drawing.Size(324, 18);
            line_GeneralAttributes.TabIndex = 0;
            line_GeneralAttributes.Text = "General Attributes";
            line_GeneralAttributes.TextID = 0;
            // 
            // line_Balance
            // 
            line_Balance.Caption = "Balance";
            line_Balance.ForeColor = System.Drawing.Color.Blue;
            line_Balance.LineColor = System.Drawing.Color.DarkGray;
            line_Balance.LineOrientation = LineOrientation.loHorizontal;
            line_Balance.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Balance.LineWidth = 1;
            line_Balance.Location = new System.Drawing.Point(8, 224);
            line_Balance.Name = "line_Balance";
            line_Balance.Size = new System.Drawing.Size(324, 18);
            line_Balance.TabIndex = 8;
            line_Balance.Text = "Balance";
            line_Balance.TextID = 0;
            // 
            // lbl_linesBefore
            // 
            lbl_linesBefore.Location = new System.Drawing.Point(451, 75);
            lbl_linesBefore.Name = "lbl_linesBefore";
            lbl_linesBefore.Size = new System.Drawing.Size(257, 23);
            lbl_linesBefore.TabIndex = 18;
            lbl_linesBefore.Text = "Number of Lines Before Item";
            lbl_linesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_linesBefore.TextID = 0;
            lbl_linesBefore.TooltipText = "";
            // 
            // chb_noAccBalance
            // 
            chb_noAccBalance.ForeColor = System.Drawing.Color.Black;
            chb_noAccBalance.Location = new System.Drawing.Point(372, 101);
            chb_noAccBalance.Name = "chb_noAccBalance";
            chb_noAccBalance.Size = new System.Drawing.Size(336, 24);
            chb_noAccBalance.TabIndex = 19;
            chb_noAccBalance.TabStop = false;
            chb_noAccBalance.Text = "Visible Balance for Authorized Users Only";
            chb_noAccBalance.TextID = 0;
            // 
            // chb_pageBefore
            // 
            chb_pageBefore.ForeColor = System.Drawing.Color.Black;
            chb_pageBefore.Location = new System.Drawing.Point(372, 52);
            chb_pageBefore.Name = "chb_pageBefore";
            chb_pageBefore.Size = new System.Drawing.Size(336, 24);
            chb_pageBefore.TabIndex = 16;
            chb_pageBefore.TabStop = false;
            chb_pageBefore.Text = "Page Break Before Item";
            chb_pageBefore.TextID = 0;
            // 
            // chb_isInvisible
            // 
            chb_isInvisible.ForeColor = System.Drawing.Color.Black;
            chb_isInvisible.Location = new System.Drawing.Point(372, 27);
            chb_isInvisible.Name = "chb_isInvisible";
            chb_isInvisible.Size = new System.Drawing.Size(336, 24);
            chb_isInvisible.TabIndex = 15;
            chb_isInvisible.TabStop = false;
            chb_isInvisible.Text = "Invisible in Reporting";
            chb_isInvisible.TextID = 0;
            // 
            // gb_SignReporting
            // 
            gb_SignReporting.Controls.Add(rb_Debit);
            gb_SignReporting.Controls.Add(rb_Credit);
            gb_SignReporting.Location = new System.Drawing.Point(372, 146);
            gb_SignReporting.Name = "gb_SignReporting";
            gb_SignReporting.Size = new System.Drawing.Size(336, 43);
            gb_SignReporting.TabIndex = 66;
            gb_SignReporting.TabStop = false;
            gb_SignReporting.Text = "Balance in Reporting";
            gb_SignReporting.TextID = 0;
            // 
            // rb_Debit
            // 
            rb_Debit.Checked = true;
            rb_Debit.Location = new System.Drawing.Point(22, 14);
            rb_Debit.Name = "rb_Debit";
            rb_Debit.Size = new System.Drawing.Size(145, 24);
            rb_Debit.TabIndex = 54;
            rb_Debit.Text = "Is Debit";
            rb_Debit.TextID = 0;
            rb_Debit.UseCompatibleTextRendering = true;
            rb_Debit.UseVisualStyleBackColor = true;
            // 
            // rb_Credit
            // 
            rb_Credit.Location = new System.Drawing.Point(173, 14);
            rb_Credit.Name = "rb_Credit";
            rb_Credit.Size = new System.Drawing.Size(136, 24);
            rb_Credit.TabIndex = 55;
            rb_Credit.Text = "Is Credit";
            rb_Credit.TextID = 0;
            rb_Credit.UseCompatibleTextRendering = true;
            rb_Credit.UseVisualStyleBackColor = true;
            // 
            // TzCOAAccountCopyEditor
            // 
            MinimumSize = new System.Drawing.Size(720, 320);
            Name = "TzCOAAccountCopyEditor";
            Size = new System.Drawing.Size(720, 320);
            panel_Main.ResumeLayout(false);
            panel_Main.PerformLayout();
            gb_SignReporting.ResumeLayout(false);
            ResumeLayout(false);

        } 
        #endregion
    }
}
