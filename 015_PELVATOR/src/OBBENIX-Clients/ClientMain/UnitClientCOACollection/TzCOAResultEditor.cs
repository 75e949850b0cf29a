/*
 * Edits one result element of a chart of accounts: it loads the element's stored attributes into
 * form controls, checks the required text fields, and writes the control values back before the
 * base class saves. InitEditor must run first, because it builds the controls that every other
 * method reads or writes. GetData fills the controls from COATreeItemInfo and the DataSet while
 * lockEvents is held. SaveData copies them back into COATreeItemInfo. CheckData marks empty
 * required fields by colouring their labels red.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzCOAResultEditor : TzCOAElementEditorWithAssignment
    {
        #region Private Fields

        /// <summary>
        /// Vertical divider at x 355 that splits the page into a left column (code, names, balance)
        /// and a right column (settings, sign, compare).
        /// </summary>
        private Line tzLine5;
        private TzTextBox edit_CurrentBalance;
        private TzLabel lbl_CurrentBalance;
        private TzCompareButtonEdit be_Compare;
        private TzTextBox tb_NameNegative;
        private TzTextBox tb_NamePositive;
        private TzTextBox edit_LinesBefore;
        private TzLabel lbl_NameNegative;
        private TzLabel lbl_NamePositive;
        private TzCheckBox chb_noAccBalance;
        private TzLabel lbl_linesBefore;
        private TzCheckBox chb_pageBefore;
        private TzCheckBox chb_isInvisible;
        private Line line_Settings;
        private Line line_Balance;
        private TzGroupBox gb_SignReporting;
        private TzRadioButton rb_Debit;
        private TzRadioButton rb_Credit;
        private TzTextBox tb_Code;
        private TzLabel lbl_Code;
        private Line line_GeneralAttributes;

        #endregion Private Fields

        #region Public Properties

        public override TzHelpTopic HelpTopic
        {
            get
            {
                return TzHelpTopic.COAResultEditor;
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public TzCOAResultEditor() : base()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// The base initialisation must come first, because InitializeComponent resizes and fills
        /// tab_Control, page_Element and panel_Main, which belong to the base editor.
        /// </summary>
        public override void InitEditor()
        {
            base.InitEditor();

            this.InitializeComponent();
        }

        public override void Localization()
        {
            base.Localization();

            // lbl_Code and tzLine5 get no text ID here, so they keep the TextID of 0 set in
            // InitializeComponent.
            this.page_Element.TextID = 20002;

            this.be_Compare.ButtonTextID = 13700;
            this.be_Compare.CaptionID = 13701;
            this.line_GeneralAttributes.TextID = 13904;
            this.line_Balance.TextID = 13905;
            this.line_Settings.TextID = 13906;
            this.lbl_NameNegative.TextID = 20001;
            this.lbl_NamePositive.TextID = 20000;
            this.lbl_CurrentBalance.TextID = 13921;
            this.lbl_linesBefore.TextID = 13929;
            this.chb_isInvisible.TextID = 13927;
            this.chb_noAccBalance.TextID = 13930;
            this.chb_pageBefore.TextID = 13928;
            this.gb_SignReporting.TextID = 13936;
            this.rb_Credit.TextID = 13937;
            this.rb_Debit.TextID = 13938;
        }

        public override void GetData(DataSet ds)
        {
            try
            {
                // Unlock sits in finally, so the lock is released even if a table or field lookup
                // throws.
                lockEvents.Lock();

                base.GetData(ds);

                DataTable result = ds.Tables["Result"];
                DataTable balance = ds.Tables["Balance"];
                DataTable compares = ds.Tables["Compare"];

                // A new element has no stored balance, so it shows 0. An existing element reads
                // the "balance" column of the first row of the Balance table, so that table must
                // then hold at least one row.
                if (isNewElement)
                    edit_CurrentBalance.DecimalValue = 0;
                else
                    edit_CurrentBalance.DecimalValue = Convert.ToDecimal(balance.Rows[0]["balance"]);

                edit_LinesBefore.DecimalValue = COATreeItemInfo["linesBefore"].IntValue;

                chb_isInvisible.Checked = COATreeItemInfo["isInvisible"].BooleanValue;
                chb_pageBefore.Checked = COATreeItemInfo["pageBefore"].BooleanValue;
                // Both radio buttons are set from the same flag, so exactly one of them ends up
                // checked.
                rb_Credit.Checked = COATreeItemInfo["isCredit"].BooleanValue;
                rb_Debit.Checked = !COATreeItemInfo["isCredit"].BooleanValue;
                tb_Code.Text = COATreeItemInfo["code"].StringTrimValue;
                tb_NamePositive.Text = COATreeItemInfo["name"].StringTrimValue;
                tb_NameNegative.Text = COATreeItemInfo["name2"].StringTrimValue;
                chb_noAccBalance.Checked = COATreeItemInfo["noAccBalance"].BooleanValue;

                // After the import, the row whose compare ID equals compareFID is selected. If no
                // row matches, the selection is left as it is.
                be_Compare.ImportFromTable(compares);

                foreach (TzRow row in be_Compare.Items)
                {
                    TzCOACompareInfo compareInfo = row.Tag as TzCOACompareInfo;
                    if (compareInfo.ID.IntValue == COATreeItemInfo["compareFID"].IntValue)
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

        public override bool SaveData()
        {
            // -1 is the value stored when no compare item with a tag is selected. When GetData
            // later reloads that element, it selects a row only if some compare item has ID -1.
            COATreeItemInfo["compareFID"].Value = -1;
            if (be_Compare.SelectedItem != null && be_Compare.SelectedItem.Tag != null)
            {
                TzCOACompareInfo info = be_Compare.SelectedItem.Tag as TzCOACompareInfo;
                COATreeItemInfo["compareFID"].Value = info.ID.IntValue;
            }

            COATreeItemInfo["code"].Value = tb_Code.Text.Trim();
            COATreeItemInfo["name"].Value = tb_NamePositive.Text.Trim();
            COATreeItemInfo["linesBefore"].Value = edit_LinesBefore.IntValue;

            COATreeItemInfo["pageBefore"].Value = chb_pageBefore.Checked;
            COATreeItemInfo["isInvisible"].Value = chb_isInvisible.Checked;
            // Only isCredit is stored; debit is implied whenever it is false.
            COATreeItemInfo["isCredit"].Value = rb_Credit.Checked;
            COATreeItemInfo["name"].Value = tb_NamePositive.Text.Trim();
            COATreeItemInfo["name2"].Value = tb_NameNegative.Text.Trim();
            COATreeItemInfo["noAccBalance"].Value = chb_noAccBalance.Checked;

            // The base save runs only after every field has been written, and its result is
            // returned to the caller.
            return base.SaveData();
        }

        public override bool CheckData()
        {
            // All three fields are tested even after one fails, so every label shows its current
            // state. For example, a blank code with both names filled turns only lbl_Code red and
            // returns false.
            bool result = base.CheckData();

            if (tb_Code.Text.Trim() == string.Empty)
            {
                lbl_Code.ForeColor = Color.Red;
                result = false;
            }
            else
                lbl_Code.ForeColor = Color.Black;

            if (tb_NamePositive.Text.Trim() == string.Empty)
            {
                lbl_NamePositive.ForeColor = Color.Red;
                result = false;
            }
            else
                lbl_NamePositive.ForeColor = Color.Black;

            if (tb_NameNegative.Text.Trim() == string.Empty)
            {
                lbl_NameNegative.ForeColor = Color.Red;
                result = false;
            }
            else
                lbl_NameNegative.ForeColor = Color.Black;

            return result;
        }

        public override void SetupFocus()
        {
            base.SetupFocus();

            // The code box gets focus only when beGenerated is false.
            if (!beGenerated)
                tb_Code.Focus();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Wired to TextChanged of the code box and both name boxes, the same fields that CheckData
        /// requires.
        /// </summary>
        private void CheckControl_ValueChanged(object sender, EventArgs e)
        {
            this.CheckSaveEnabled();
        }

        /// <summary>
        /// The balance box is read-only and skipped by Tab. Code input is limited to 22 characters,
        /// the names to 255 and the line count to 5 integer digits. Debit starts checked until
        /// GetData sets the sign.
        /// </summary>
        private void InitializeComponent()
        {
            this.tzLine5 = new PelriDor.Line();
            this.line_Settings = new PelriDor.Line();
            this.line_Balance = new PelriDor.Line();
            this.edit_CurrentBalance = new PelriDor.TzTextBox();
            this.lbl_CurrentBalance = new PelriDor.TzLabel();
            this.be_Compare = new PelvaTor.TzCompareButtonEdit();
            this.line_GeneralAttributes = new PelriDor.Line();
            this.tb_NameNegative = new PelriDor.TzTextBox();
            this.tb_NamePositive = new PelriDor.TzTextBox();
            this.edit_LinesBefore = new PelriDor.TzTextBox();
            this.lbl_NameNegative = new PelriDor.TzLabel();
            this.lbl_NamePositive = new PelriDor.TzLabel();
            this.chb_noAccBalance = new PelriDor.TzCheckBox();
            this.lbl_linesBefore = new PelriDor.TzLabel();
            this.chb_pageBefore = new PelriDor.TzCheckBox();
            this.chb_isInvisible = new PelriDor.TzCheckBox();
            this.gb_SignReporting = new PelriDor.TzGroupBox();
            this.rb_Debit = new PelriDor.TzRadioButton();
            this.rb_Credit = new PelriDor.TzRadioButton();
            this.tb_Code = new PelriDor.TzTextBox();
            this.lbl_Code = new PelriDor.TzLabel();
            this.tab_Control.SuspendLayout();
            this.page_Element.SuspendLayout();
            this.page_Assignment.SuspendLayout();
            this.panel_Main.SuspendLayout();
            this.gb_SignReporting.SuspendLayout();
            this.SuspendLayout();
            //
            // tab_Control
            //
            this.tab_Control.Size = new System.Drawing.Size(720, 280);
            //
            // page_Element
            //
            this.page_Element.Controls.Add(this.tb_Code);
            this.page_Element.Controls.Add(this.lbl_Code);
            this.page_Element.Controls.Add(this.gb_SignReporting);
            this.page_Element.Controls.Add(this.tzLine5);
            this.page_Element.Controls.Add(this.line_Settings);
            this.page_Element.Controls.Add(this.line_Balance);
            this.page_Element.Controls.Add(this.edit_CurrentBalance);
            this.page_Element.Controls.Add(this.lbl_CurrentBalance);
            this.page_Element.Controls.Add(this.be_Compare);
            this.page_Element.Controls.Add(this.line_GeneralAttributes);
            this.page_Element.Controls.Add(this.tb_NameNegative);
            this.page_Element.Controls.Add(this.tb_NamePositive);
            this.page_Element.Controls.Add(this.edit_LinesBefore);
            this.page_Element.Controls.Add(this.lbl_NameNegative);
            this.page_Element.Controls.Add(this.lbl_NamePositive);
            this.page_Element.Controls.Add(this.chb_noAccBalance);
            this.page_Element.Controls.Add(this.lbl_linesBefore);
            this.page_Element.Controls.Add(this.chb_pageBefore);
            this.page_Element.Controls.Add(this.chb_isInvisible);
            this.page_Element.Size = new System.Drawing.Size(712, 252);
            this.page_Element.UseVisualStyleBackColor = false;
            //
            // panel_Main
            //
            this.panel_Main.Size = new System.Drawing.Size(720, 280);
            //
            // tzLine5
            //
            this.tzLine5.Caption = "Balance";
            this.tzLine5.ForeColor = System.Drawing.Color.Blue;
            this.tzLine5.LineColor = System.Drawing.Color.DarkGray;
            this.tzLine5.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.tzLine5.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.tzLine5.LineWidth = 1;
            this.tzLine5.Location = new System.Drawing.Point(355, 8);
            this.tzLine5.Name = "tzLine5";
            this.tzLine5.Size = new System.Drawing.Size(8, 226);
            this.tzLine5.TabIndex = 10;
            this.tzLine5.Text = "Balance";
            this.tzLine5.TextID = 0;
            //
            // line_Settings
            //
            this.line_Settings.Caption = "Settings";
            this.line_Settings.ForeColor = System.Drawing.Color.Blue;
            this.line_Settings.LineColor = System.Drawing.Color.DarkGray;
            this.line_Settings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Settings.LineWidth = 1;
            this.line_Settings.Location = new System.Drawing.Point(369, 0);
            this.line_Settings.Name = "line_Settings";
            this.line_Settings.Size = new System.Drawing.Size(328, 18);
            this.line_Settings.TabIndex = 11;
            this.line_Settings.Text = "Settings";
            this.line_Settings.TextID = 0;
            //
            // line_Balance
            //
            this.line_Balance.Caption = "Balance";
            this.line_Balance.ForeColor = System.Drawing.Color.Blue;
            this.line_Balance.LineColor = System.Drawing.Color.DarkGray;
            this.line_Balance.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Balance.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Balance.LineWidth = 1;
            this.line_Balance.Location = new System.Drawing.Point(8, 190);
            this.line_Balance.Name = "line_Balance";
            this.line_Balance.Size = new System.Drawing.Size(341, 21);
            this.line_Balance.TabIndex = 7;
            this.line_Balance.Text = "Balance";
            this.line_Balance.TextID = 0;
            //
            // edit_CurrentBalance
            //
            this.edit_CurrentBalance.AllowPaste = true;
            this.edit_CurrentBalance.InputType = PelriDor.TzInputType.Decimals;
            this.edit_CurrentBalance.Location = new System.Drawing.Point(125, 214);
            this.edit_CurrentBalance.MaxLength = 4000;
            this.edit_CurrentBalance.Name = "edit_CurrentBalance";
            this.edit_CurrentBalance.ReadOnly = true;
            this.edit_CurrentBalance.Size = new System.Drawing.Size(224, 20);
            this.edit_CurrentBalance.TabIndex = 9;
            this.edit_CurrentBalance.TabStop = false;
            this.edit_CurrentBalance.Text = "0,00";
            this.edit_CurrentBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edit_CurrentBalance.WithTooltip = true;
            //
            // lbl_CurrentBalance
            //
            this.lbl_CurrentBalance.AutoEllipsis = true;
            this.lbl_CurrentBalance.ForeColor = System.Drawing.Color.Black;
            this.lbl_CurrentBalance.Location = new System.Drawing.Point(8, 214);
            this.lbl_CurrentBalance.Name = "lbl_CurrentBalance";
            this.lbl_CurrentBalance.Size = new System.Drawing.Size(112, 18);
            this.lbl_CurrentBalance.TabIndex = 8;
            this.lbl_CurrentBalance.Text = "Current Balance";
            this.lbl_CurrentBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CurrentBalance.TextID = 0;
            this.lbl_CurrentBalance.TooltipText = "";
            //
            // be_Compare
            //
            this.be_Compare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.be_Compare.ButtonText = "Compare to...";
            this.be_Compare.ButtonWidth = 160;
            this.be_Compare.ButtonWidthPercent = 50;
            this.be_Compare.Caption = "";
            this.be_Compare.DefaultColumnIndex = 0;
            this.be_Compare.DefaultValue = null;
            this.be_Compare.EditStyle = PelriDor.TzButtonEditStyle.DropDown;
            this.be_Compare.EditText = "";
            this.be_Compare.FixedButton = false;
            this.be_Compare.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Compare.IsBindingGrid = false;
            this.be_Compare.Location = new System.Drawing.Point(377, 214);
            this.be_Compare.Name = "be_Compare";
            this.be_Compare.ReadOnly = false;
            this.be_Compare.Selectable = true;
            this.be_Compare.SelectedItem = null;
            this.be_Compare.Size = new System.Drawing.Size(320, 20);
            this.be_Compare.TabIndex = 18;
            this.be_Compare.UpdateDataHandler = null;
            this.be_Compare.Value = null;
            //
            // line_GeneralAttributes
            //
            this.line_GeneralAttributes.Caption = "General Attributes";
            this.line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
            this.line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
            this.line_GeneralAttributes.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_GeneralAttributes.LineWidth = 1;
            this.line_GeneralAttributes.Location = new System.Drawing.Point(8, 0);
            this.line_GeneralAttributes.Name = "line_GeneralAttributes";
            this.line_GeneralAttributes.Size = new System.Drawing.Size(341, 18);
            this.line_GeneralAttributes.TabIndex = 0;
            this.line_GeneralAttributes.Text = "General Attributes";
            this.line_GeneralAttributes.TextID = 0;
            //
            // tb_NameNegative
            //
            this.tb_NameNegative.AllowPaste = true;
            this.tb_NameNegative.Location = new System.Drawing.Point(153, 72);
            this.tb_NameNegative.MaxLength = 255;
            this.tb_NameNegative.Name = "tb_NameNegative";
            this.tb_NameNegative.Size = new System.Drawing.Size(196, 20);
            this.tb_NameNegative.TabIndex = 6;
            this.tb_NameNegative.WithTooltip = true;
            this.tb_NameNegative.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
            //
            // tb_NamePositive
            //
            this.tb_NamePositive.AllowPaste = true;
            this.tb_NamePositive.Location = new System.Drawing.Point(153, 48);
            this.tb_NamePositive.MaxLength = 255;
            this.tb_NamePositive.Name = "tb_NamePositive";
            this.tb_NamePositive.Size = new System.Drawing.Size(196, 20);
            this.tb_NamePositive.TabIndex = 4;
            this.tb_NamePositive.WithTooltip = true;
            this.tb_NamePositive.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
            //
            // edit_LinesBefore
            //
            this.edit_LinesBefore.AllowPaste = true;
            this.edit_LinesBefore.InputType = PelriDor.TzInputType.Integers;
            this.edit_LinesBefore.Location = new System.Drawing.Point(377, 71);
            this.edit_LinesBefore.MaxLength = 5;
            this.edit_LinesBefore.Name = "edit_LinesBefore";
            this.edit_LinesBefore.Size = new System.Drawing.Size(44, 20);
            this.edit_LinesBefore.TabIndex = 14;
            this.edit_LinesBefore.Text = "0";
            this.edit_LinesBefore.WithTooltip = true;
            //
            // lbl_NameNegative
            //
            this.lbl_NameNegative.AutoEllipsis = true;
            this.lbl_NameNegative.ForeColor = System.Drawing.Color.Black;
            this.lbl_NameNegative.Location = new System.Drawing.Point(8, 72);
            this.lbl_NameNegative.Name = "lbl_NameNegative";
            this.lbl_NameNegative.Size = new System.Drawing.Size(139, 18);
            this.lbl_NameNegative.TabIndex = 5;
            this.lbl_NameNegative.Text = "Name when Negative";
            this.lbl_NameNegative.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_NameNegative.TextID = 0;
            this.lbl_NameNegative.TooltipText = "";
            //
            // lbl_NamePositive
            //
            this.lbl_NamePositive.AutoEllipsis = true;
            this.lbl_NamePositive.ForeColor = System.Drawing.Color.Black;
            this.lbl_NamePositive.Location = new System.Drawing.Point(8, 48);
            this.lbl_NamePositive.Name = "lbl_NamePositive";
            this.lbl_NamePositive.Size = new System.Drawing.Size(139, 18);
            this.lbl_NamePositive.TabIndex = 3;
            this.lbl_NamePositive.Text = "Name when Positive";
            this.lbl_NamePositive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_NamePositive.TextID = 0;
            this.lbl_NamePositive.TooltipText = "";
            //
            // chb_noAccBalance
            //
            this.chb_noAccBalance.ForeColor = System.Drawing.Color.Black;
            this.chb_noAccBalance.Location = new System.Drawing.Point(377, 96);
            this.chb_noAccBalance.Name = "chb_noAccBalance";
            this.chb_noAccBalance.Size = new System.Drawing.Size(320, 24);
            this.chb_noAccBalance.TabIndex = 16;
            this.chb_noAccBalance.TabStop = false;
            this.chb_noAccBalance.Text = "Visible Balance for Authorized Users Only";
            this.chb_noAccBalance.TextID = 0;
            //
            // lbl_linesBefore
            //
            this.lbl_linesBefore.AutoEllipsis = true;
            this.lbl_linesBefore.ForeColor = System.Drawing.Color.Black;
            this.lbl_linesBefore.Location = new System.Drawing.Point(433, 72);
            this.lbl_linesBefore.Name = "lbl_linesBefore";
            this.lbl_linesBefore.Size = new System.Drawing.Size(264, 18);
            this.lbl_linesBefore.TabIndex = 15;
            this.lbl_linesBefore.Text = "Number of Lines Before Item";
            this.lbl_linesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_linesBefore.TextID = 0;
            this.lbl_linesBefore.TooltipText = "";
            //
            // chb_pageBefore
            //
            this.chb_pageBefore.ForeColor = System.Drawing.Color.Black;
            this.chb_pageBefore.Location = new System.Drawing.Point(377, 48);
            this.chb_pageBefore.Name = "chb_pageBefore";
            this.chb_pageBefore.Size = new System.Drawing.Size(320, 24);
            this.chb_pageBefore.TabIndex = 13;
            this.chb_pageBefore.TabStop = false;
            this.chb_pageBefore.Text = "Page Break Before Item";
            this.chb_pageBefore.TextID = 0;
            //
            // chb_isInvisible
            //
            this.chb_isInvisible.ForeColor = System.Drawing.Color.Black;
            this.chb_isInvisible.Location = new System.Drawing.Point(377, 24);
            this.chb_isInvisible.Name = "chb_isInvisible";
            this.chb_isInvisible.Size = new System.Drawing.Size(320, 24);
            this.chb_isInvisible.TabIndex = 12;
            this.chb_isInvisible.TabStop = false;
            this.chb_isInvisible.Text = "Invisible in Reporting";
            this.chb_isInvisible.TextID = 0;
            //
            // gb_SignReporting
            //
            this.gb_SignReporting.Controls.Add(this.rb_Debit);
            this.gb_SignReporting.Controls.Add(this.rb_Credit);
            this.gb_SignReporting.Location = new System.Drawing.Point(377, 138);
            this.gb_SignReporting.Name = "gb_SignReporting";
            this.gb_SignReporting.Size = new System.Drawing.Size(320, 43);
            this.gb_SignReporting.TabIndex = 17;
            this.gb_SignReporting.TabStop = false;
            this.gb_SignReporting.Text = "Balance in Reporting";
            this.gb_SignReporting.TextID = 0;
            //
            // rb_Debit
            //
            this.rb_Debit.Checked = true;
            this.rb_Debit.Location = new System.Drawing.Point(14, 13);
            this.rb_Debit.Name = "rb_Debit";
            this.rb_Debit.Size = new System.Drawing.Size(133, 24);
            this.rb_Debit.TabIndex = 0;
            this.rb_Debit.Text = "Is Debit";
            this.rb_Debit.TextID = 0;
            this.rb_Debit.UseCompatibleTextRendering = true;
            this.rb_Debit.UseVisualStyleBackColor = true;
            //
            // rb_Credit
            //
            this.rb_Credit.Location = new System.Drawing.Point(183, 13);
            this.rb_Credit.Name = "rb_Credit";
            this.rb_Credit.Size = new System.Drawing.Size(117, 24);
            this.rb_Credit.TabIndex = 1;
            this.rb_Credit.Text = "Is Credit";
            this.rb_Credit.TextID = 0;
            this.rb_Credit.UseCompatibleTextRendering = true;
            this.rb_Credit.UseVisualStyleBackColor = true;
            //
            // tb_Code
            //
            this.tb_Code.AllowPaste = true;
            this.tb_Code.Location = new System.Drawing.Point(153, 24);
            this.tb_Code.MaxLength = 22;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(196, 20);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.WithTooltip = true;
            this.tb_Code.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
            //
            // lbl_Code
            //
            this.lbl_Code.AutoEllipsis = true;
            this.lbl_Code.ForeColor = System.Drawing.Color.Black;
            this.lbl_Code.Location = new System.Drawing.Point(8, 21);
            this.lbl_Code.Name = "lbl_Code";
            this.lbl_Code.Size = new System.Drawing.Size(139, 18);
            this.lbl_Code.TabIndex = 1;
            this.lbl_Code.Text = "Code";
            this.lbl_Code.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Code.TextID = 0;
            this.lbl_Code.TooltipText = "";
            //
            // TzCOAResultEditor
            //
            this.MinimumSize = new System.Drawing.Size(720, 320);
            this.Name = "TzCOAResultEditor";
            this.Size = new System.Drawing.Size(720, 320);
            this.tab_Control.ResumeLayout(false);
            this.page_Element.ResumeLayout(false);
            this.page_Element.PerformLayout();
            this.page_Assignment.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.gb_SignReporting.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Private Methods
    }
}
