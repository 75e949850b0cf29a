namespace PelvaTor
{
	partial class TzCompoundTransactionEditor
	{
		#region Controls

		/// <summary>Liste der Buchungszeilen (auf panel1).</summary>
		protected TzCompoundPostingsGrid dg_Postings;
		/// <summary>Bereich über der Liste (auf panel1), den die Masken belegen.</summary>
		protected PelriDor.TzPanel panelHeader;

		protected AccountButtonEdit be_Account;
		protected VATButtonEditSpec be_VATCode;
		protected CostCenterButtonEdit be_CostCenter;
		protected PelriDor.TzLabel lbl_Text;
		protected PelriDor.TzLabel lbl_Free;
		protected PelriDor.TzLabel lbl_BarCode;
		protected PelriDor.TzLabel lbl_KeyCurrency;
		protected PelriDor.TzLabel lbl_AccountCurrency;
		protected PelriDor.AutoExpandTextBox tb_Text;
		protected PelriDor.TzTextBox tb_Free;
		protected PelriDor.TzTextBox tb_BarCode;
		protected PelriDor.TzTextBox tb_CostCenterName;
		protected PelriDor.TzTextBox edit_Amount;
		protected PelriDor.TzTextBox edit_FCAmount;
		protected PelriDor.TzTextBox edit_ExchangeRate;
		protected PelriDor.TzTextBox edit_VATAmount;
		protected PelriDor.TzCheckBox chb_ExchangeRate;
		protected PelriDor.CurrencyUnitControl unitControl;
		protected PelriDor.TzPanel panel_DebitCredit;
		protected PelriDor.TzRadioButton rb_Debit;
		protected PelriDor.TzRadioButton rb_Credit;
		protected PelriDor.TzPanel panel_InclExcl;
		protected PelriDor.TzRadioButton rb_Inclusive;
		protected PelriDor.TzRadioButton rb_Exclusive;
		protected PelriDor.TzButton btn_AddUpdatePosting;
		/// <summary>Differenz buchen (gleicht Soll und Haben mit einer Zeile auf dem Konto der Felder aus).</summary>
		protected PelriDor.TzButton btn_PostDifference;

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.dg_Postings = new PelvaTor.TzCompoundPostingsGrid();
			this.panelHeader = new PelriDor.TzPanel();
			this.be_Account = new PelvaTor.AccountButtonEdit();
			this.be_VATCode = new PelvaTor.VATButtonEditSpec();
			this.be_CostCenter = new PelvaTor.CostCenterButtonEdit();
			this.lbl_Text = new PelriDor.TzLabel();
			this.lbl_Free = new PelriDor.TzLabel();
			this.lbl_BarCode = new PelriDor.TzLabel();
			this.lbl_KeyCurrency = new PelriDor.TzLabel();
			this.lbl_AccountCurrency = new PelriDor.TzLabel();
			this.tb_Text = new PelriDor.AutoExpandTextBox();
			this.tb_Free = new PelriDor.TzTextBox();
			this.tb_BarCode = new PelriDor.TzTextBox();
			this.tb_CostCenterName = new PelriDor.TzTextBox();
			this.edit_Amount = new PelriDor.TzTextBox();
			this.edit_FCAmount = new PelriDor.TzTextBox();
			this.edit_ExchangeRate = new PelriDor.TzTextBox();
			this.edit_VATAmount = new PelriDor.TzTextBox();
			this.chb_ExchangeRate = new PelriDor.TzCheckBox();
			this.unitControl = new PelriDor.CurrencyUnitControl();
			this.panel_DebitCredit = new PelriDor.TzPanel();
			this.rb_Debit = new PelriDor.TzRadioButton();
			this.rb_Credit = new PelriDor.TzRadioButton();
			this.panel_InclExcl = new PelriDor.TzPanel();
			this.rb_Inclusive = new PelriDor.TzRadioButton();
			this.rb_Exclusive = new PelriDor.TzRadioButton();
			this.btn_AddUpdatePosting = new PelriDor.TzButton();
			this.btn_PostDifference = new PelriDor.TzButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel_DebitCredit.SuspendLayout();
			this.panel_InclExcl.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dg_Postings);
			this.panel1.Controls.Add(this.panelHeader);
			this.panel1.Size = new System.Drawing.Size(834, 153);
			// 
			// panelHeader
			// 
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.Location = new System.Drawing.Point(0, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(834, 0);
			this.panelHeader.TabIndex = 0;
			// 
			// dg_Postings
			// 
			this.dg_Postings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dg_Postings.Location = new System.Drawing.Point(0, 0);
			this.dg_Postings.Name = "dg_Postings";
			this.dg_Postings.Size = new System.Drawing.Size(834, 153);
			this.dg_Postings.TabIndex = 1;
			// 
			// be_Account
			// 
			this.be_Account.ButtonText = "Account";
			this.be_Account.ButtonTextID = 101205;
			this.be_Account.ButtonWidthPercent = 40;
			this.be_Account.FixedButton = false;
			this.be_Account.Location = new System.Drawing.Point(12, 32);
			this.be_Account.Name = "be_Account";
			this.be_Account.Size = new System.Drawing.Size(249, 20);
			this.be_Account.TabIndex = 4;
			// 
			// lbl_Text
			// 
			this.lbl_Text.Location = new System.Drawing.Point(270, 34);
			this.lbl_Text.Name = "lbl_Text";
			this.lbl_Text.Size = new System.Drawing.Size(40, 20);
			this.lbl_Text.Text = "Text";
			// 
			// tb_Text
			// 
			this.tb_Text.Location = new System.Drawing.Point(316, 32);
			this.tb_Text.Name = "tb_Text";
			this.tb_Text.Size = new System.Drawing.Size(330, 20);
			this.tb_Text.TabIndex = 5;
			// 
			// panel_DebitCredit
			// 
			this.panel_DebitCredit.Controls.Add(this.rb_Debit);
			this.panel_DebitCredit.Controls.Add(this.rb_Credit);
			this.panel_DebitCredit.Location = new System.Drawing.Point(12, 58);
			this.panel_DebitCredit.Name = "panel_DebitCredit";
			this.panel_DebitCredit.Size = new System.Drawing.Size(130, 22);
			this.panel_DebitCredit.TabIndex = 6;
			// 
			// rb_Debit
			// 
			this.rb_Debit.Checked = true;
			this.rb_Debit.Location = new System.Drawing.Point(0, 2);
			this.rb_Debit.Name = "rb_Debit";
			this.rb_Debit.Size = new System.Drawing.Size(62, 18);
			this.rb_Debit.TabIndex = 0;
			this.rb_Debit.TabStop = true;
			this.rb_Debit.Text = "Debit";
			// 
			// rb_Credit
			// 
			this.rb_Credit.Location = new System.Drawing.Point(64, 2);
			this.rb_Credit.Name = "rb_Credit";
			this.rb_Credit.Size = new System.Drawing.Size(64, 18);
			this.rb_Credit.TabIndex = 1;
			this.rb_Credit.Text = "Credit";
			// 
			// lbl_KeyCurrency
			// 
			this.lbl_KeyCurrency.Location = new System.Drawing.Point(148, 60);
			this.lbl_KeyCurrency.Name = "lbl_KeyCurrency";
			this.lbl_KeyCurrency.Size = new System.Drawing.Size(30, 20);
			this.lbl_KeyCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edit_Amount
			// 
			this.edit_Amount.InputType = PelriDor.TzInputType.Amount;
			this.edit_Amount.Location = new System.Drawing.Point(182, 58);
			this.edit_Amount.Name = "edit_Amount";
			this.edit_Amount.Size = new System.Drawing.Size(90, 20);
			this.edit_Amount.TabIndex = 7;
			this.edit_Amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chb_ExchangeRate
			// 
			this.chb_ExchangeRate.Location = new System.Drawing.Point(282, 59);
			this.chb_ExchangeRate.Name = "chb_ExchangeRate";
			this.chb_ExchangeRate.Size = new System.Drawing.Size(60, 18);
			this.chb_ExchangeRate.TabIndex = 8;
			this.chb_ExchangeRate.Text = "Rate";
			this.chb_ExchangeRate.Visible = false;
			// 
			// edit_ExchangeRate
			// 
			this.edit_ExchangeRate.InputType = PelriDor.TzInputType.Rate;
			this.edit_ExchangeRate.Location = new System.Drawing.Point(346, 58);
			this.edit_ExchangeRate.Name = "edit_ExchangeRate";
			this.edit_ExchangeRate.Size = new System.Drawing.Size(90, 20);
			this.edit_ExchangeRate.TabIndex = 9;
			this.edit_ExchangeRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.edit_ExchangeRate.Visible = false;
			// 
			// unitControl
			// 
			this.unitControl.Location = new System.Drawing.Point(404, 58);
			this.unitControl.Name = "unitControl";
			this.unitControl.Size = new System.Drawing.Size(32, 20);
			this.unitControl.TabStop = false;
			this.unitControl.Visible = false;
			// 
			// lbl_AccountCurrency
			// 
			this.lbl_AccountCurrency.Location = new System.Drawing.Point(442, 60);
			this.lbl_AccountCurrency.Name = "lbl_AccountCurrency";
			this.lbl_AccountCurrency.Size = new System.Drawing.Size(30, 20);
			this.lbl_AccountCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_AccountCurrency.Visible = false;
			// 
			// edit_FCAmount
			// 
			this.edit_FCAmount.InputType = PelriDor.TzInputType.Amount;
			this.edit_FCAmount.Location = new System.Drawing.Point(476, 58);
			this.edit_FCAmount.Name = "edit_FCAmount";
			this.edit_FCAmount.Size = new System.Drawing.Size(90, 20);
			this.edit_FCAmount.TabIndex = 10;
			this.edit_FCAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.edit_FCAmount.Visible = false;
			// 
			// be_VATCode
			// 
			this.be_VATCode.ButtonText = "VAT";
			this.be_VATCode.ButtonTextID = 101816;
			this.be_VATCode.ButtonWidthPercent = 40;
			this.be_VATCode.FixedButton = false;
			this.be_VATCode.Location = new System.Drawing.Point(12, 84);
			this.be_VATCode.Name = "be_VATCode";
			this.be_VATCode.Size = new System.Drawing.Size(170, 20);
			this.be_VATCode.TabIndex = 11;
			// 
			// panel_InclExcl
			// 
			this.panel_InclExcl.Controls.Add(this.rb_Inclusive);
			this.panel_InclExcl.Controls.Add(this.rb_Exclusive);
			this.panel_InclExcl.Location = new System.Drawing.Point(186, 84);
			this.panel_InclExcl.Name = "panel_InclExcl";
			this.panel_InclExcl.Size = new System.Drawing.Size(90, 20);
			this.panel_InclExcl.TabIndex = 12;
			// 
			// rb_Inclusive
			// 
			this.rb_Inclusive.Location = new System.Drawing.Point(0, 1);
			this.rb_Inclusive.Name = "rb_Inclusive";
			this.rb_Inclusive.Size = new System.Drawing.Size(44, 18);
			this.rb_Inclusive.TabIndex = 0;
			this.rb_Inclusive.Text = "Incl.";
			// 
			// rb_Exclusive
			// 
			this.rb_Exclusive.Checked = true;
			this.rb_Exclusive.Location = new System.Drawing.Point(45, 1);
			this.rb_Exclusive.Name = "rb_Exclusive";
			this.rb_Exclusive.Size = new System.Drawing.Size(44, 18);
			this.rb_Exclusive.TabIndex = 1;
			this.rb_Exclusive.TabStop = true;
			this.rb_Exclusive.Text = "Excl.";
			// 
			// edit_VATAmount
			// 
			this.edit_VATAmount.InputType = PelriDor.TzInputType.Amount;
			this.edit_VATAmount.Location = new System.Drawing.Point(282, 84);
			this.edit_VATAmount.Name = "edit_VATAmount";
			this.edit_VATAmount.ReadOnly = true;
			this.edit_VATAmount.Size = new System.Drawing.Size(90, 20);
			this.edit_VATAmount.TabStop = false;
			this.edit_VATAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// be_CostCenter
			// 
			this.be_CostCenter.Location = new System.Drawing.Point(380, 84);
			this.be_CostCenter.Name = "be_CostCenter";
			this.be_CostCenter.Size = new System.Drawing.Size(150, 20);
			this.be_CostCenter.TabIndex = 13;
			// 
			// tb_CostCenterName
			// 
			this.tb_CostCenterName.Location = new System.Drawing.Point(534, 84);
			this.tb_CostCenterName.Name = "tb_CostCenterName";
			this.tb_CostCenterName.ReadOnly = true;
			this.tb_CostCenterName.Size = new System.Drawing.Size(112, 20);
			this.tb_CostCenterName.TabStop = false;
			// 
			// lbl_Free
			// 
			this.lbl_Free.Location = new System.Drawing.Point(12, 112);
			this.lbl_Free.Name = "lbl_Free";
			this.lbl_Free.Size = new System.Drawing.Size(60, 20);
			this.lbl_Free.Text = "Free";
			// 
			// tb_Free
			// 
			this.tb_Free.Location = new System.Drawing.Point(80, 110);
			this.tb_Free.MaxLength = 13;
			this.tb_Free.Name = "tb_Free";
			this.tb_Free.Size = new System.Drawing.Size(102, 20);
			this.tb_Free.TabIndex = 14;
			// 
			// lbl_BarCode
			// 
			this.lbl_BarCode.Location = new System.Drawing.Point(190, 112);
			this.lbl_BarCode.Name = "lbl_BarCode";
			this.lbl_BarCode.Size = new System.Drawing.Size(60, 20);
			this.lbl_BarCode.Text = "Bar code";
			// 
			// tb_BarCode
			// 
			this.tb_BarCode.Location = new System.Drawing.Point(254, 110);
			this.tb_BarCode.Name = "tb_BarCode";
			this.tb_BarCode.Size = new System.Drawing.Size(182, 20);
			this.tb_BarCode.TabIndex = 15;
			// 
			// btn_AddUpdatePosting
			// 
			this.btn_AddUpdatePosting.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_AddUpdatePosting.Location = new System.Drawing.Point(652, 108);
			this.btn_AddUpdatePosting.Name = "btn_AddUpdatePosting";
			this.btn_AddUpdatePosting.Size = new System.Drawing.Size(160, 22);
			this.btn_AddUpdatePosting.TabIndex = 16;
			this.btn_AddUpdatePosting.Text = "Add";
			// 
			// btn_PostDifference
			// 
			this.btn_PostDifference.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_PostDifference.Location = new System.Drawing.Point(470, 108);
			this.btn_PostDifference.Name = "btn_PostDifference";
			this.btn_PostDifference.Size = new System.Drawing.Size(176, 22);
			this.btn_PostDifference.TabIndex = 17;
			this.btn_PostDifference.TabStop = false;
			this.btn_PostDifference.Text = "Post difference";
			this.btn_PostDifference.Click += new System.EventHandler(this.btn_PostDifference_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.be_Account);
			this.panel2.Controls.Add(this.lbl_Text);
			this.panel2.Controls.Add(this.tb_Text);
			this.panel2.Controls.Add(this.panel_DebitCredit);
			this.panel2.Controls.Add(this.lbl_KeyCurrency);
			this.panel2.Controls.Add(this.edit_Amount);
			this.panel2.Controls.Add(this.chb_ExchangeRate);
			this.panel2.Controls.Add(this.unitControl);
			this.panel2.Controls.Add(this.edit_ExchangeRate);
			this.panel2.Controls.Add(this.lbl_AccountCurrency);
			this.panel2.Controls.Add(this.edit_FCAmount);
			this.panel2.Controls.Add(this.be_VATCode);
			this.panel2.Controls.Add(this.panel_InclExcl);
			this.panel2.Controls.Add(this.edit_VATAmount);
			this.panel2.Controls.Add(this.be_CostCenter);
			this.panel2.Controls.Add(this.tb_CostCenterName);
			this.panel2.Controls.Add(this.lbl_Free);
			this.panel2.Controls.Add(this.tb_Free);
			this.panel2.Controls.Add(this.lbl_BarCode);
			this.panel2.Controls.Add(this.tb_BarCode);
			this.panel2.Controls.Add(this.btn_AddUpdatePosting);
			this.panel2.Controls.Add(this.btn_PostDifference);
			this.panel2.Location = new System.Drawing.Point(0, 153);
			// 
			// TzCompoundTransactionEditor
			// 
			this.Name = "TzCompoundTransactionEditor";
			this.Size = new System.Drawing.Size(834, 294);
			this.panel_DebitCredit.ResumeLayout(false);
			this.panel_InclExcl.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
