/*
 * Provides an editor for an account group in a chart of accounts, built on a base editor that also
 * has an assignment page. GetData fills the controls from the dataset's Balance and Compare tables
 * and from COATreeItemInfo while lockEvents is held. SaveData writes the controls back into
 * COATreeItemInfo and then hands off to the base class. CheckData requires a non-blank code and
 * name. Typing in either of those two boxes calls CheckSaveEnabled.
 */
using IxtaVik;
using PelriDor;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaTor
{
	public class TzCOAAccountGroupEditor : TzCOAElementEditorWithAssignment
	{
		private TzCheckBox chb_name2usage;
		private TzTextBox tb_Name;
		private TzLabel lbl_Name2;
		private TzCompareButtonEdit be_Compare;
		private TzLabel lbl_linesBefore;
		private TzTextBox tb_Name2;
		private TzTextBox edit_LinesBefore;
		private TzTextBox edit_CurrentBalance;
		private TzTextBox edit_BalancePY;
		private TzTextBox tb_Code;
		private TzCheckBox chb_pageBefore;
		private TzCheckBox chb_isInvisible;
		private Line tzLine5;
		private TzLabel lbl_CurrentBalance;
		private TzLabel lbl_PrevYear;
		private TzLabel lbl_Name;
		private TzLabel lbl_Code;
		private Line line_Balance;
		private Line line_Settings;
		private TzGroupBox gb_SignReporting;
		private TzRadioButton rb_Debit;
		private TzRadioButton rb_Credit;
		private Line line_GeneralAttributes;

		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.EL_ACLGroup; }
		}

		public TzCOAAccountGroupEditor()
		{
		}

		/// <summary>
		/// InitializeComponent adds controls to the inherited tab_Control, page_Element,
		/// page_Assignment and panel_Main, so it runs only after base.InitEditor.
		/// </summary>
		public override void InitEditor()
		{
			base.InitEditor();

			InitializeComponent();

		}

		public override void Localization()
		{
			base.Localization();

			page_Element.TextID = 16000;

			be_Compare.ButtonTextID = 13700;
			be_Compare.CaptionID = 13701;
			line_GeneralAttributes.TextID = 13904;
			line_Balance.TextID = 13905;
			line_Settings.TextID = 13906;
			lbl_Code.TextID = 13907;
			lbl_CurrentBalance.TextID = 13921;
			lbl_linesBefore.TextID = 13929;
			lbl_Name.TextID = 13908;
			lbl_Name2.TextID = 13909;
			lbl_PrevYear.TextID = 13918;
			chb_isInvisible.TextID = 13927;
			chb_name2usage.TextID = 13910;
			chb_pageBefore.TextID = 13928;
			gb_SignReporting.TextID = 13936;
			rb_Credit.TextID = 13937;
			rb_Debit.TextID = 13938;
		}

		public override void GetData(DataSet ds)
		{
			// Lock and Unlock are paired in try/finally, so a failing table lookup still releases
			// the lock.
			lockEvents.Lock();
			try
			{
				base.GetData(ds);

				DataTable dtCompare = ds.Tables["Compare"];
				DataTable dtAccountGroup = ds.Tables["AccountGroup"];
				DataTable dtBalance = ds.Tables["Balance"];

				// A new element shows zero balances. An existing one reads row 0 of Balance, so
				// that table must hold at least one row.
				if (isNewElement)
				{
					edit_CurrentBalance.DecimalValue = 0;
					edit_BalancePY.DecimalValue = 0;
				}
				else
				{
					edit_CurrentBalance.DecimalValue = Convert.ToDecimal(dtBalance.Rows[0]["balance"]);
					edit_BalancePY.DecimalValue = Convert.ToDecimal(dtBalance.Rows[0]["balancePY"]);
				}

				tb_Code.Text = COATreeItemInfo["code"].StringTrimValue;
				tb_Name.Text = COATreeItemInfo["name"].StringTrimValue;
				edit_LinesBefore.IntValue = COATreeItemInfo["linesBefore"].IntValue;
				chb_isInvisible.Checked = COATreeItemInfo["isInvisible"].BooleanValue;

				chb_pageBefore.Checked = COATreeItemInfo["pageBefore"].BooleanValue;
				// Both radio buttons are set from the one isCredit flag, so exactly one of them
				// ends up checked.
				rb_Credit.Checked = COATreeItemInfo["isCredit"].BooleanValue;
				rb_Debit.Checked = !COATreeItemInfo["isCredit"].BooleanValue;
				tb_Name2.Text = COATreeItemInfo["name2"].StringTrimValue;
				chb_name2usage.Checked = COATreeItemInfo["name2usage"].BooleanValue;

				be_Compare.ImportFromTable(dtCompare);
				// Selects the first compare row whose ID equals compareFID. If no ID matches, this
				// loop selects nothing.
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
			// Starts at -1 and is overwritten only when a selected item carries a tag.
			COATreeItemInfo["compareFID"].Value = -1;
			if (be_Compare.SelectedItem != null && be_Compare.SelectedItem.Tag != null)
			{
				TzCOACompareInfo compareInfo = be_Compare.SelectedItem.Tag as TzCOACompareInfo;
				COATreeItemInfo["compareFID"].Value = compareInfo.ID.IntValue;
			}
			// Text is trimmed here, just as CheckData trims before its emptiness test, so a code
			// of "  " is refused rather than saved.
			COATreeItemInfo["code"].Value = tb_Code.Text.Trim();
			COATreeItemInfo["name"].Value = tb_Name.Text.Trim();
			COATreeItemInfo["linesBefore"].Value = edit_LinesBefore.IntValue;
			COATreeItemInfo["pageBefore"].Value = chb_pageBefore.Checked;
			COATreeItemInfo["isInvisible"].Value = chb_isInvisible.Checked;
			// Only isCredit is stored; debit is its negation, matching the way GetData restores
			// the radio buttons.
			COATreeItemInfo["isCredit"].Value = rb_Credit.Checked;
			COATreeItemInfo["name2"].Value = tb_Name2.Text.Trim();
			COATreeItemInfo["name2usage"].Value = chb_name2usage.Checked;

			return base.SaveData();
		}

		public override bool CheckData()
		{
			// Each check runs even after one fails, so every blank required field turns its label
			// red at once. A filled field resets its label to black.
			bool result = base.CheckData();

			if (tb_Code.Text.Trim() == string.Empty)
			{
				lbl_Code.ForeColor = Color.Red;
				result = false;
			}
			else
			{
				lbl_Code.ForeColor = Color.Black;
			}

			if (tb_Name.Text.Trim() == string.Empty)
			{
				lbl_Name.ForeColor = Color.Red;
				result = false;
			}
			else
			{
				lbl_Name.ForeColor = Color.Black;
			}

			return result;
		}

		public override void SetupFocus()
		{
			base.SetupFocus();

			if (!beGenerated)
			{
				tb_Code.Focus();
			}
		}

		/// <summary>
		/// Wired only to TextChanged on tb_Code and tb_Name, the two fields CheckData requires.
		/// </summary>
		private void CheckControl_ValueChanged(object sender, EventArgs e)
		{
			CheckSaveEnabled();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.chb_name2usage = new TzCheckBox();
            this.tb_Name = new TzTextBox();
            this.lbl_Name2 = new TzLabel();
            this.be_Compare = new TzCompareButtonEdit();
            this.lbl_linesBefore = new TzLabel();
            this.tb_Name2 = new TzTextBox();
            this.edit_LinesBefore = new TzTextBox();
            this.edit_CurrentBalance = new TzTextBox();
            this.edit_BalancePY = new TzTextBox();
            this.tb_Code = new TzTextBox();
            this.chb_pageBefore = new TzCheckBox();
            this.chb_isInvisible = new TzCheckBox();
            this.tzLine5 = new Line();
            this.lbl_CurrentBalance = new TzLabel();
            this.lbl_PrevYear = new TzLabel();
            this.lbl_Name = new TzLabel();
            this.lbl_Code = new TzLabel();
            this.line_Balance = new Line();
            this.line_Settings = new Line();
            this.line_GeneralAttributes = new Line();
            this.gb_SignReporting = new TzGroupBox();
            this.rb_Debit = new TzRadioButton();
            this.rb_Credit = new TzRadioButton();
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
            this.page_Element.Controls.Add(this.gb_SignReporting);
            this.page_Element.Controls.Add(this.line_Settings);
            this.page_Element.Controls.Add(this.line_GeneralAttributes);
            this.page_Element.Controls.Add(this.chb_name2usage);
            this.page_Element.Controls.Add(this.tb_Name);
            this.page_Element.Controls.Add(this.lbl_Name2);
            this.page_Element.Controls.Add(this.be_Compare);
            this.page_Element.Controls.Add(this.lbl_linesBefore);
            this.page_Element.Controls.Add(this.tb_Name2);
            this.page_Element.Controls.Add(this.edit_LinesBefore);
            this.page_Element.Controls.Add(this.edit_CurrentBalance);
            this.page_Element.Controls.Add(this.edit_BalancePY);
            this.page_Element.Controls.Add(this.tb_Code);
            this.page_Element.Controls.Add(this.chb_pageBefore);
            this.page_Element.Controls.Add(this.chb_isInvisible);
            this.page_Element.Controls.Add(this.tzLine5);
            this.page_Element.Controls.Add(this.lbl_CurrentBalance);
            this.page_Element.Controls.Add(this.lbl_PrevYear);
            this.page_Element.Controls.Add(this.lbl_Name);
            this.page_Element.Controls.Add(this.lbl_Code);
            this.page_Element.Controls.Add(this.line_Balance);
            this.page_Element.Size = new System.Drawing.Size(712, 252);
            this.page_Element.UseVisualStyleBackColor = false;
            // 
            // panel_Main
            // 
            this.panel_Main.Size = new System.Drawing.Size(720, 280);
            // 
            // chb_name2usage
            // 
            this.chb_name2usage.ForeColor = System.Drawing.Color.Black;
            this.chb_name2usage.Location = new System.Drawing.Point(16, 92);
            this.chb_name2usage.Name = "chb_name2usage";
            this.chb_name2usage.Size = new System.Drawing.Size(337, 24);
            this.chb_name2usage.TabIndex = 6;
            this.chb_name2usage.TabStop = false;
            this.chb_name2usage.Text = "Name if Negative Balance";
            this.chb_name2usage.TextID = 0;
            // 
            // tb_Name
            // 
            this.tb_Name.AllowPaste = true;
            this.tb_Name.Location = new System.Drawing.Point(136, 44);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(217, 20);
            this.tb_Name.TabIndex = 3;
            this.tb_Name.WithTooltip = true;
            this.tb_Name.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
            // 
            // lbl_Name2
            // 
            this.lbl_Name2.ForeColor = System.Drawing.Color.Black;
            this.lbl_Name2.Location = new System.Drawing.Point(16, 68);
            this.lbl_Name2.Name = "lbl_Name2";
            this.lbl_Name2.Size = new System.Drawing.Size(112, 18);
            this.lbl_Name2.TabIndex = 4;
            this.lbl_Name2.Text = "Name2";
            this.lbl_Name2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Name2.TextID = 0;
            this.lbl_Name2.TooltipText = "";
            // 
            // be_Compare
            // 
            this.be_Compare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.be_Compare.ButtonText = "Compare to...";
            this.be_Compare.ButtonWidth = 157;
            this.be_Compare.ButtonWidthPercent = 50;
            this.be_Compare.Caption = "";
            this.be_Compare.DefaultColumnIndex = 0;
            this.be_Compare.DefaultValue = null;
            this.be_Compare.EditStyle = TzButtonEditStyle.List;
            this.be_Compare.EditText = "";
            this.be_Compare.FixedButton = false;
            this.be_Compare.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Compare.IsBindingGrid = false;
            this.be_Compare.Location = new System.Drawing.Point(380, 212);
            this.be_Compare.Name = "be_Compare";
            this.be_Compare.ReadOnly = false;
            this.be_Compare.Selectable = true;
            this.be_Compare.SelectedItem = null;
            this.be_Compare.Size = new System.Drawing.Size(315, 20);
            this.be_Compare.TabIndex = 7;
            this.be_Compare.UpdateDataHandler = null;
            this.be_Compare.Value = null;
            // 
            // lbl_linesBefore
            // 
            this.lbl_linesBefore.ForeColor = System.Drawing.Color.Black;
            this.lbl_linesBefore.Location = new System.Drawing.Point(440, 67);
            this.lbl_linesBefore.Name = "lbl_linesBefore";
            this.lbl_linesBefore.Size = new System.Drawing.Size(255, 18);
            this.lbl_linesBefore.TabIndex = 19;
            this.lbl_linesBefore.Text = "Number of Lines Before Item";
            this.lbl_linesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_linesBefore.TextID = 0;
            this.lbl_linesBefore.TooltipText = "";
            // 
            // tb_Name2
            // 
            this.tb_Name2.AllowPaste = true;
            this.tb_Name2.Location = new System.Drawing.Point(136, 68);
            this.tb_Name2.MaxLength = 255;
            this.tb_Name2.Name = "tb_Name2";
            this.tb_Name2.Size = new System.Drawing.Size(217, 20);
            this.tb_Name2.TabIndex = 5;
            this.tb_Name2.WithTooltip = true;
            // 
            // edit_LinesBefore
            // 
            this.edit_LinesBefore.AllowPaste = true;
            this.edit_LinesBefore.InputType = TzInputType.Integer;
            this.edit_LinesBefore.Location = new System.Drawing.Point(384, 66);
            this.edit_LinesBefore.MaxLength = 5;
            this.edit_LinesBefore.Name = "edit_LinesBefore";
            this.edit_LinesBefore.Size = new System.Drawing.Size(44, 20);
            this.edit_LinesBefore.TabIndex = 18;
            this.edit_LinesBefore.Text = "0";
            this.edit_LinesBefore.WithTooltip = true;
            // 
            // edit_CurrentBalance
            // 
            this.edit_CurrentBalance.AllowPaste = true;
            this.edit_CurrentBalance.InputType = TzInputType.Currency;
            this.edit_CurrentBalance.Location = new System.Drawing.Point(136, 186);
            this.edit_CurrentBalance.MaxLength = 4000;
            this.edit_CurrentBalance.Name = "edit_CurrentBalance";
            this.edit_CurrentBalance.ReadOnly = true;
            this.edit_CurrentBalance.Size = new System.Drawing.Size(217, 20);
            this.edit_CurrentBalance.TabIndex = 10;
            this.edit_CurrentBalance.TabStop = false;
            this.edit_CurrentBalance.Text = "0,00";
            this.edit_CurrentBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edit_CurrentBalance.WithTooltip = true;
            // 
            // edit_BalancePY
            // 
            this.edit_BalancePY.AllowPaste = true;
            this.edit_BalancePY.InputType = TzInputType.Currency;
            this.edit_BalancePY.Location = new System.Drawing.Point(136, 212);
            this.edit_BalancePY.MaxLength = 4000;
            this.edit_BalancePY.Name = "edit_BalancePY";
            this.edit_BalancePY.ReadOnly = true;
            this.edit_BalancePY.Size = new System.Drawing.Size(217, 20);
            this.edit_BalancePY.TabIndex = 12;
            this.edit_BalancePY.TabStop = false;
            this.edit_BalancePY.Text = "0,00";
            this.edit_BalancePY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edit_BalancePY.WithTooltip = true;
            // 
            // tb_Code
            // 
            this.tb_Code.AllowPaste = true;
            this.tb_Code.Location = new System.Drawing.Point(136, 20);
            this.tb_Code.MaxLength = 22;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(217, 20);
            this.tb_Code.TabIndex = 1;
            this.tb_Code.WithTooltip = true;
            this.tb_Code.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
            // 
            // chb_pageBefore
            // 
            this.chb_pageBefore.ForeColor = System.Drawing.Color.Black;
            this.chb_pageBefore.Location = new System.Drawing.Point(384, 44);
            this.chb_pageBefore.Name = "chb_pageBefore";
            this.chb_pageBefore.Size = new System.Drawing.Size(266, 24);
            this.chb_pageBefore.TabIndex = 17;
            this.chb_pageBefore.TabStop = false;
            this.chb_pageBefore.Text = "Page Break Before Item";
            this.chb_pageBefore.TextID = 0;
            // 
            // chb_isInvisible
            // 
            this.chb_isInvisible.ForeColor = System.Drawing.Color.Black;
            this.chb_isInvisible.Location = new System.Drawing.Point(384, 20);
            this.chb_isInvisible.Name = "chb_isInvisible";
            this.chb_isInvisible.Size = new System.Drawing.Size(311, 24);
            this.chb_isInvisible.TabIndex = 16;
            this.chb_isInvisible.TabStop = false;
            this.chb_isInvisible.Text = "Invisible in Reporting";
            this.chb_isInvisible.TextID = 0;
            // 
            // tzLine5
            // 
            this.tzLine5.Caption = "Balance";
            this.tzLine5.ForeColor = System.Drawing.Color.Blue;
            this.tzLine5.LineColor = System.Drawing.Color.DarkGray;
            this.tzLine5.LineOrientation = LineOrientation.Vertical;
            this.tzLine5.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.tzLine5.LineWidth = 1;
            this.tzLine5.Location = new System.Drawing.Point(366, 6);
            this.tzLine5.Name = "tzLine5";
            this.tzLine5.Size = new System.Drawing.Size(8, 240);
            this.tzLine5.TabIndex = 13;
            this.tzLine5.Text = "Balance";
            this.tzLine5.TextID = 0;
            // 
            // lbl_CurrentBalance
            // 
            this.lbl_CurrentBalance.ForeColor = System.Drawing.Color.Black;
            this.lbl_CurrentBalance.Location = new System.Drawing.Point(16, 186);
            this.lbl_CurrentBalance.Name = "lbl_CurrentBalance";
            this.lbl_CurrentBalance.Size = new System.Drawing.Size(112, 18);
            this.lbl_CurrentBalance.TabIndex = 9;
            this.lbl_CurrentBalance.Text = "Current Balance";
            this.lbl_CurrentBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CurrentBalance.TextID = 0;
            this.lbl_CurrentBalance.TooltipText = "";
            // 
            // lbl_PrevYear
            // 
            this.lbl_PrevYear.ForeColor = System.Drawing.Color.Black;
            this.lbl_PrevYear.Location = new System.Drawing.Point(16, 212);
            this.lbl_PrevYear.Name = "lbl_PrevYear";
            this.lbl_PrevYear.Size = new System.Drawing.Size(104, 18);
            this.lbl_PrevYear.TabIndex = 11;
            this.lbl_PrevYear.Text = "Prev. Year";
            this.lbl_PrevYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrevYear.TextID = 0;
            this.lbl_PrevYear.TooltipText = "";
            // 
            // lbl_Name
            // 
            this.lbl_Name.ForeColor = System.Drawing.Color.Black;
            this.lbl_Name.Location = new System.Drawing.Point(16, 44);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(112, 18);
            this.lbl_Name.TabIndex = 2;
            this.lbl_Name.Text = "Name";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Name.TextID = 0;
            this.lbl_Name.TooltipText = "";
            // 
            // lbl_Code
            // 
            this.lbl_Code.ForeColor = System.Drawing.Color.Black;
            this.lbl_Code.Location = new System.Drawing.Point(16, 20);
            this.lbl_Code.Name = "lbl_Code";
            this.lbl_Code.Size = new System.Drawing.Size(112, 18);
            this.lbl_Code.TabIndex = 0;
            this.lbl_Code.Text = "Code";
            this.lbl_Code.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Code.TextID = 0;
            this.lbl_Code.TooltipText = "";
            // 
            // line_Balance
            // 
            this.line_Balance.Caption = "Balance";
            this.line_Balance.ForeColor = System.Drawing.Color.Blue;
            this.line_Balance.LineColor = System.Drawing.Color.DarkGray;
            this.line_Balance.LineOrientation = LineOrientation.Horizontal;
            this.line_Balance.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Balance.LineWidth = 1;
            this.line_Balance.Location = new System.Drawing.Point(8, 163);
            this.line_Balance.Name = "line_Balance";
            this.line_Balance.Size = new System.Drawing.Size(345, 18);
            this.line_Balance.TabIndex = 8;
            this.line_Balance.Text = "Balance";
            this.line_Balance.TextID = 0;
            // 
            // line_Settings
            // 
            this.line_Settings.Caption = "Settings";
            this.line_Settings.ForeColor = System.Drawing.Color.Blue;
            this.line_Settings.LineColor = System.Drawing.Color.DarkGray;
            this.line_Settings.LineOrientation = LineOrientation.Horizontal;
            this.line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Settings.LineWidth = 1;
            this.line_Settings.Location = new System.Drawing.Point(373, 0);
            this.line_Settings.Name = "line_Settings";
            this.line_Settings.Size = new System.Drawing.Size(322, 20);
            this.line_Settings.TabIndex = 21;
            this.line_Settings.Text = "Settings";
            this.line_Settings.TextID = 0;
            // 
            // line_GeneralAttributes
            // 
            this.line_GeneralAttributes.Caption = "General Attributes";
            this.line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
            this.line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
            this.line_GeneralAttributes.LineOrientation = LineOrientation.Horizontal;
            this.line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_GeneralAttributes.LineWidth = 1;
            this.line_GeneralAttributes.Location = new System.Drawing.Point(4, 0);
            this.line_GeneralAttributes.Name = "line_GeneralAttributes";
            this.line_GeneralAttributes.Size = new System.Drawing.Size(349, 18);
            this.line_GeneralAttributes.TabIndex = 20;
            this.line_GeneralAttributes.Text = "General Attributes";
            this.line_GeneralAttributes.TextID = 0;
            // 
            // gb_SignReporting
            // 
            this.gb_SignReporting.Controls.Add(this.rb_Debit);
            this.gb_SignReporting.Controls.Add(this.rb_Credit);
            this.gb_SignReporting.Location = new System.Drawing.Point(384, 92);
            this.gb_SignReporting.Name = "gb_SignReporting";
            this.gb_SignReporting.Size = new System.Drawing.Size(311, 43);
            this.gb_SignReporting.TabIndex = 66;
            this.gb_SignReporting.TabStop = false;
            this.gb_SignReporting.Text = "Balance in Reporting";
            this.gb_SignReporting.TextID = 0;
            // 
            // rb_Debit
            // 
            this.rb_Debit.Checked = true;
            this.rb_Debit.Location = new System.Drawing.Point(17, 13);
            this.rb_Debit.Name = "rb_Debit";
            this.rb_Debit.Size = new System.Drawing.Size(131, 24);
            this.rb_Debit.TabIndex = 54;
            this.rb_Debit.Text = "Is Debit";
            this.rb_Debit.TextID = 0;
            this.rb_Debit.UseCompatibleTextRendering = true;
            this.rb_Debit.UseVisualStyleBackColor = true;
            // 
            // rb_Credit
            // 
            this.rb_Credit.Location = new System.Drawing.Point(169, 13);
            this.rb_Credit.Name = "rb_Credit";
            this.rb_Credit.Size = new System.Drawing.Size(132, 24);
            this.rb_Credit.TabIndex = 55;
            this.rb_Credit.Text = "Is Credit";
            this.rb_Credit.TextID = 0;
            this.rb_Credit.UseCompatibleTextRendering = true;
            this.rb_Credit.UseVisualStyleBackColor = true;
            // 
            // TzCOAAccountGroupEditor
            // 
            this.MinimumSize = new System.Drawing.Size(720, 320);
            this.Name = "TzCOAAccountGroupEditor";
            this.Size = new System.Drawing.Size(720, 320);
            this.tab_Control.ResumeLayout(false);
            this.page_Element.ResumeLayout(false);
            this.page_Element.PerformLayout();
            this.page_Assignment.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.gb_SignReporting.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
