/*
 * Lays out the invoice header fields and repositions controls inherited from the base transaction
 * editor.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using DradeRia;
using IxtaVik;

using PelriDor;



namespace PelvaTor
{
  public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
  {
    /// <summary>
    /// Layout stays suspended until all controls are placed, avoiding relayout after each change.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbl_By = new PelriDor.TzLabel();
      this.ce_By = new System.Windows.Forms.ComboBox();
      this.chb_Autorized = new PelriDor.TzCheckBox();
      this.lbl_FreeInvoiceNum = new PelriDor.TzLabel();
      this.tb_FreeInvoiceNum = new PelriDor.TzTextBox();
      this.lbl_PayslipCode = new PelriDor.TzLabel();
      this.tb_PayslipCode = new PelriDor.TzTextBox();
      this.be_GLAccounts = new PelvaTor.GLAccountButtonEdit();
      this.chb_ExchRate = new PelriDor.TzCheckBox();
      this.lbl_InvoiceTotalFC = new PelriDor.TzLabel();
      this.de_ExchangeRate = new PelriDor.TzTextBox();
      this.de_Total = new PelriDor.TzTextBox();
      this.lbl_AccCurrency = new PelriDor.TzLabel();
      this.ll_PartyInfo = new System.Windows.Forms.ClickLabel();
      this.lbl_InvoiceKeyCurrency = new PelriDor.TzLabel();
      this.de_KeyTotal = new PelriDor.TzTextBox();
      this.lbl_Level = new PelriDor.TzLabel();
      this.lbl_InvoiceTerms = new PelriDor.TzLabel();
      this.ce_Terms = new System.Windows.Forms.ComboBox();
      this.lbl_InvoiceTotal = new PelriDor.TzLabel();
      this.lbl_InvoiceText = new PelriDor.TzLabel();
      this.btn_FirstPosting = new PelriDor.TzButton();
      this.tb_InvoiceText = new PelriDor.AutoExpandTextBox();
      this.dtp_InvoiceDate = new PelriDor.TzDateTimePicker();
      this.de_InvoiceNum = new PelriDor.TzTextBox();
      this.lbl_InvoiceDate = new PelriDor.TzLabel();
      this.lbl_InvoiceNum = new System.Windows.Forms.ClickLabel();
      this.cb_Level = new PelriDor.TzComboBox();
      this.chb_NoReminders = new PelriDor.TzCheckBox();
      this.lbl_DueDate = new PelriDor.TzLabel();
      this.dtp_DueDate = new PelriDor.TzDateTimePicker();
      this.partySearchControl = new PelvaTor.Controls.SearchBox.SubControls.PartySearchControl();
      this.panel_Invoice = new System.Windows.Forms.Panel();
      this.rb_Note = new PelriDor.TzRadioButton();
      this.rb_Invoice = new PelriDor.TzRadioButton();
      this.ll_BankAccountInfo = new System.Windows.Forms.ClickLabel();
      this.invUnitControl = new PelriDor.CurrencyUnitControl();
      this.be_InvoiceVAT = new PelvaTor.VATButtonEditSpec();
      this.lbl_InvoiceVATPercent = new System.Windows.Forms.ClickLabel();
      this.lbl_InvoiceBarCode = new PelriDor.TzLabel();
      this.tb_InvoiceBarCode = new PelriDor.TzTextBox();
      this.lbl_Remarks = new PelriDor.TzLabel();
      this.tb_Remarks = new PelriDor.TzTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.dg_Postings)).BeginInit();
      this.panel_InclExcl.SuspendLayout();
      this.panel_DebitCredit.SuspendLayout();
      this.panelHeader.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel_Invoice.SuspendLayout();
      this.SuspendLayout();
      // 
      // be_Account
      // 
      this.be_Account.Location = new System.Drawing.Point(295, 27);
      // 
      // dg_Postings
      // 
      this.dg_Postings.Location = new System.Drawing.Point(6, 176);
      this.dg_Postings.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
      this.dg_Postings.Size = new System.Drawing.Size(888, 76);
      // 
      // lbl_KeyCurrency
      // 
      this.lbl_KeyCurrency.Location = new System.Drawing.Point(539, 29);
      // 
      // lbl_Text
      // 
      this.lbl_Text.Location = new System.Drawing.Point(3, 28);
      this.lbl_Text.Text = "";
      this.lbl_Text.TextID = 103201;
      // 
      // lbl_Free
      // 
      this.lbl_Free.Location = new System.Drawing.Point(301, 100);
      this.lbl_Free.Text = "Free Code";
      this.lbl_Free.TextID = 103200;
      // 
      // lbl_AccountCurrency
      // 
      this.lbl_AccountCurrency.Location = new System.Drawing.Point(540, 100);
      // 
      // rb_Credit
      // 
      this.rb_Credit.Size = new System.Drawing.Size(68, 22);
      this.rb_Credit.Text = "";
      // 
      // rb_Debit
      // 
      this.rb_Debit.Text = "";
      // 
      // rb_Inclusive
      // 
      this.rb_Inclusive.Text = "";
      this.rb_Inclusive.TextID = 103206;
      // 
      // rb_Exclusive
      // 
      this.rb_Exclusive.Size = new System.Drawing.Size(68, 22);
      this.rb_Exclusive.Text = "";
      this.rb_Exclusive.TextID = 103205;
      // 
      // chb_ExchangeRate
      // 
      this.chb_ExchangeRate.Location = new System.Drawing.Point(512, 74);
      this.chb_ExchangeRate.Text = "Exch. Rate";
      this.chb_ExchangeRate.TextID = 103207;
      // 
      // btn_AddUpdatePosting
      // 
      this.btn_AddUpdatePosting.Location = new System.Drawing.Point(728, 76);
      this.btn_AddUpdatePosting.Size = new System.Drawing.Size(147, 22);
      // 
      // tb_Free
      // 
      this.tb_Free.Location = new System.Drawing.Point(368, 100);
      // 
      // be_VATCode
      // 
      this.be_VATCode.Location = new System.Drawing.Point(295, 52);
      // 
      // edit_Amount
      // 
      this.edit_Amount.Location = new System.Drawing.Point(593, 28);
      // 
      // edit_VATAmount
      // 
      this.edit_VATAmount.Location = new System.Drawing.Point(593, 52);
      // 
      // edit_ExchangeRate
      // 
      this.edit_ExchangeRate.Location = new System.Drawing.Point(593, 76);
      // 
      // edit_FCAmount
      // 
      this.edit_FCAmount.Location = new System.Drawing.Point(593, 100);
      // 
      // panel_InclExcl
      // 
      this.panel_InclExcl.Location = new System.Drawing.Point(729, 50);
      this.panel_InclExcl.Size = new System.Drawing.Size(144, 28);
      // 
      // panel_DebitCredit
      // 
      this.panel_DebitCredit.Location = new System.Drawing.Point(729, 26);
      this.panel_DebitCredit.Size = new System.Drawing.Size(144, 28);
      // 
      // panelHeader
      // 
      this.panelHeader.Controls.Add(this.lbl_Remarks);
      this.panelHeader.Controls.Add(this.tb_Remarks);
      this.panelHeader.Controls.Add(this.be_InvoiceVAT);
      this.panelHeader.Controls.Add(this.lbl_InvoiceVATPercent);
      this.panelHeader.Controls.Add(this.lbl_InvoiceBarCode);
      this.panelHeader.Controls.Add(this.tb_InvoiceBarCode);
      this.panelHeader.Controls.Add(this.tb_InvoiceText);
      this.panelHeader.Controls.Add(this.invUnitControl);
      this.panelHeader.Controls.Add(this.lbl_AccCurrency);
      this.panelHeader.Controls.Add(this.chb_ExchRate);
      this.panelHeader.Controls.Add(this.lbl_InvoiceTotalFC);
      this.panelHeader.Controls.Add(this.de_ExchangeRate);
      this.panelHeader.Controls.Add(this.de_Total);
      this.panelHeader.Controls.Add(this.lbl_FreeInvoiceNum);
      this.panelHeader.Controls.Add(this.tb_FreeInvoiceNum);
      this.panelHeader.Controls.Add(this.lbl_PayslipCode);
      this.panelHeader.Controls.Add(this.tb_PayslipCode);
      this.panelHeader.Controls.Add(this.be_GLAccounts);
      this.panelHeader.Controls.Add(this.ll_PartyInfo);
      this.panelHeader.Controls.Add(this.lbl_InvoiceKeyCurrency);
      this.panelHeader.Controls.Add(this.de_KeyTotal);
      this.panelHeader.Controls.Add(this.lbl_InvoiceTerms);
      this.panelHeader.Controls.Add(this.ce_Terms);
      this.panelHeader.Controls.Add(this.lbl_InvoiceTotal);
      this.panelHeader.Controls.Add(this.lbl_InvoiceText);
      this.panelHeader.Controls.Add(this.btn_FirstPosting);
      this.panelHeader.Controls.Add(this.dtp_InvoiceDate);
      this.panelHeader.Controls.Add(this.de_InvoiceNum);
      this.panelHeader.Controls.Add(this.lbl_InvoiceDate);
      this.panelHeader.Controls.Add(this.lbl_InvoiceNum);
      this.panelHeader.Controls.Add(this.lbl_DueDate);
      this.panelHeader.Controls.Add(this.dtp_DueDate);
      this.panelHeader.Controls.Add(this.partySearchControl);
      this.panelHeader.Controls.Add(this.panel_Invoice);
      this.panelHeader.Controls.Add(this.ll_BankAccountInfo);
      this.panelHeader.Controls.Add(this.cb_Level);
      this.panelHeader.Controls.Add(this.lbl_Level);
      this.panelHeader.Controls.Add(this.chb_NoReminders);
      this.panelHeader.Controls.Add(this.lbl_By);
      this.panelHeader.Controls.Add(this.ce_By);
      this.panelHeader.Controls.Add(this.chb_Autorized);
      this.panelHeader.Location = new System.Drawing.Point(6, 4);
      this.panelHeader.Size = new System.Drawing.Size(888, 172);
      this.panelHeader.TabIndex = 0;
      // 
      // unitControl
      // 
      this.unitControl.Location = new System.Drawing.Point(657, 76);
      // 
      // lbl_BarCode
      // 
      this.lbl_BarCode.Location = new System.Drawing.Point(290, 77);
      // 
      // tb_BarCode
      // 
      this.tb_BarCode.Location = new System.Drawing.Point(368, 77);
      // 
      // btn_PostDifference
      // 
      this.btn_PostDifference.Location = new System.Drawing.Point(680, 4);
      // 
      // lbl_Date
      // 
      this.lbl_Date.Location = new System.Drawing.Point(308, 4);
      this.lbl_Date.Size = new System.Drawing.Size(98, 20);
      this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lbl_Difference
      // 
      this.lbl_Difference.Location = new System.Drawing.Point(539, 4);
      // 
      // btn_SaveTransaction
      // 
      this.btn_SaveTransaction.Location = new System.Drawing.Point(728, 3);
      this.btn_SaveTransaction.Size = new System.Drawing.Size(147, 22);
      // 
      // panel1
      // 
      this.panel1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.panel1.Size = new System.Drawing.Size(900, 256);
      // 
      // panel2
      // 
      this.panel2.Location = new System.Drawing.Point(0, 256);
      this.panel2.Size = new System.Drawing.Size(900, 124);
      // 
      // panel3
      // 
      this.panel3.Location = new System.Drawing.Point(0, 256);
      this.panel3.Size = new System.Drawing.Size(900, 0);
      // 
      // dtp_DocumentDate
      // 
      this.dtp_DocumentDate.Location = new System.Drawing.Point(408, 4);
      // 
      // edit_Difference
      // 
      this.edit_Difference.Location = new System.Drawing.Point(593, 4);
      // 
      // lbl_By
      // 
      this.lbl_By.AutoEllipsis = true;
      this.lbl_By.Location = new System.Drawing.Point(439, 100);
      this.lbl_By.Name = "lbl_By";
      this.lbl_By.Size = new System.Drawing.Size(46, 20);
      this.lbl_By.TabIndex = 24;
      this.lbl_By.Text = "By";
      this.lbl_By.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_By.TextID = 0;
      this.lbl_By.TooltipText = "";
      // 
      // ce_By
      // 
      this.ce_By.Location = new System.Drawing.Point(491, 100);
      this.ce_By.Name = "ce_By";
      this.ce_By.Size = new System.Drawing.Size(168, 21);
      this.ce_By.TabIndex = 25;
      this.ce_By.TabStop = false;
      // 
      // chb_Autorized
      // 
      this.chb_Autorized.Location = new System.Drawing.Point(247, 100);
      this.chb_Autorized.Name = "chb_Autorized";
      this.chb_Autorized.Size = new System.Drawing.Size(176, 20);
      this.chb_Autorized.TabIndex = 23;
      this.chb_Autorized.TabStop = false;
      this.chb_Autorized.Text = "Autorized for payment";
      this.chb_Autorized.TextID = 0;
      // 
      // lbl_FreeInvoiceNum
      // 
      this.lbl_FreeInvoiceNum.AutoEllipsis = true;
      this.lbl_FreeInvoiceNum.Location = new System.Drawing.Point(244, 4);
      this.lbl_FreeInvoiceNum.Name = "lbl_FreeInvoiceNum";
      this.lbl_FreeInvoiceNum.Size = new System.Drawing.Size(80, 20);
      this.lbl_FreeInvoiceNum.TabIndex = 32;
      this.lbl_FreeInvoiceNum.Text = "Free Inv. #";
      this.lbl_FreeInvoiceNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_FreeInvoiceNum.TextID = 0;
      this.lbl_FreeInvoiceNum.TooltipText = "";
      // 
      // tb_FreeInvoiceNum
      // 
      this.tb_FreeInvoiceNum.AllowPaste = true;
      this.tb_FreeInvoiceNum.Location = new System.Drawing.Point(333, 4);
      this.tb_FreeInvoiceNum.MaxLength = 64;
      this.tb_FreeInvoiceNum.Name = "tb_FreeInvoiceNum";
      this.tb_FreeInvoiceNum.Size = new System.Drawing.Size(98, 20);
      this.tb_FreeInvoiceNum.TabIndex = 33;
      this.tb_FreeInvoiceNum.TabStop = false;
      this.tb_FreeInvoiceNum.WithTooltip = true;
      // 
      // lbl_PayslipCode
      // 
      this.lbl_PayslipCode.AutoEllipsis = true;
      this.lbl_PayslipCode.Location = new System.Drawing.Point(244, 28);
      this.lbl_PayslipCode.Name = "lbl_PayslipCode";
      this.lbl_PayslipCode.Size = new System.Drawing.Size(81, 20);
      this.lbl_PayslipCode.TabIndex = 6;
      this.lbl_PayslipCode.Text = "Payslip code";
      this.lbl_PayslipCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_PayslipCode.TextID = 0;
      this.lbl_PayslipCode.TooltipText = "";
      // 
      // tb_PayslipCode
      // 
      this.tb_PayslipCode.AllowPaste = true;
      this.tb_PayslipCode.Location = new System.Drawing.Point(333, 28);
      this.tb_PayslipCode.MaxLength = 64;
      this.tb_PayslipCode.Name = "tb_PayslipCode";
      this.tb_PayslipCode.Size = new System.Drawing.Size(326, 20);
      this.tb_PayslipCode.TabIndex = 7;
      this.tb_PayslipCode.TabStop = false;
      this.tb_PayslipCode.WithTooltip = true;
      // 
      // be_GLAccounts
      // 
      this.be_GLAccounts.ButtonText = "GL Account";
      this.be_GLAccounts.ButtonWidth = 89;
      this.be_GLAccounts.Caption = "";
      this.be_GLAccounts.DefaultDrawingText = null;
      this.be_GLAccounts.EditStyle = PelriDor.TableButtonEditStyle.EditEllipsis;
      this.be_GLAccounts.EditText = "";
      this.be_GLAccounts.FixedButton = false;
      this.be_GLAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_GLAccounts.HintMessage = "";
      this.be_GLAccounts.IsEnableOwnerWindow = false;
      this.be_GLAccounts.Location = new System.Drawing.Point(0, 75);
      this.be_GLAccounts.MinimumSize = new System.Drawing.Size(22, 22);
      this.be_GLAccounts.Name = "be_GLAccounts";
      this.be_GLAccounts.PersonRole = IxtaVik.TzPersonRole.RoleUnknown;
      this.be_GLAccounts.ReadOnly = false;
      this.be_GLAccounts.ShowUpDown = true;
      this.be_GLAccounts.Size = new System.Drawing.Size(238, 22);
      this.be_GLAccounts.SortedColumn = "accountCode";
      this.be_GLAccounts.TabIndex = 30;
      this.be_GLAccounts.TabStop = false;
      this.be_GLAccounts.Value = null;
      // 
      // chb_ExchRate
      // 
      this.chb_ExchRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.chb_ExchRate.Location = new System.Drawing.Point(666, 76);
      this.chb_ExchRate.Name = "chb_ExchRate";
      this.chb_ExchRate.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.chb_ExchRate.Size = new System.Drawing.Size(88, 20);
      this.chb_ExchRate.TabIndex = 14;
      this.chb_ExchRate.TabStop = false;
      this.chb_ExchRate.Text = "Exch. Rate";
      this.chb_ExchRate.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.chb_ExchRate.TextID = 0;
      // 
      // lbl_InvoiceTotalFC
      // 
      this.lbl_InvoiceTotalFC.AutoEllipsis = true;
      this.lbl_InvoiceTotalFC.Location = new System.Drawing.Point(666, 100);
      this.lbl_InvoiceTotalFC.Name = "lbl_InvoiceTotalFC";
      this.lbl_InvoiceTotalFC.Size = new System.Drawing.Size(50, 20);
      this.lbl_InvoiceTotalFC.TabIndex = 11;
      this.lbl_InvoiceTotalFC.Text = "Total";
      this.lbl_InvoiceTotalFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceTotalFC.TextID = 0;
      this.lbl_InvoiceTotalFC.TooltipText = "";
      // 
      // de_ExchangeRate
      // 
      this.de_ExchangeRate.AllowPaste = true;
      this.de_ExchangeRate.InputType = PelriDor.TzInputType.RealNum;
      this.de_ExchangeRate.Location = new System.Drawing.Point(759, 76);
      this.de_ExchangeRate.MaxLength = 4000;
      this.de_ExchangeRate.Name = "de_ExchangeRate";
      this.de_ExchangeRate.Size = new System.Drawing.Size(58, 20);
      this.de_ExchangeRate.TabIndex = 15;
      this.de_ExchangeRate.TabStop = false;
      this.de_ExchangeRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.de_ExchangeRate.WithTooltip = true;
      // 
      // de_Total
      // 
      this.de_Total.AllowPaste = true;
      this.de_Total.InputType = PelriDor.TzInputType.Currency;
      this.de_Total.Location = new System.Drawing.Point(759, 100);
      this.de_Total.MaxLength = 4000;
      this.de_Total.Name = "de_Total";
      this.de_Total.Size = new System.Drawing.Size(108, 20);
      this.de_Total.TabIndex = 13;
      this.de_Total.Text = "0.00";
      this.de_Total.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.de_Total.WithTooltip = true;
      // 
      // lbl_AccCurrency
      // 
      this.lbl_AccCurrency.AutoEllipsis = true;
      this.lbl_AccCurrency.Location = new System.Drawing.Point(721, 100);
      this.lbl_AccCurrency.Name = "lbl_AccCurrency";
      this.lbl_AccCurrency.Size = new System.Drawing.Size(36, 20);
      this.lbl_AccCurrency.TabIndex = 12;
      this.lbl_AccCurrency.Text = "CHF";
      this.lbl_AccCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_AccCurrency.TextID = 0;
      this.lbl_AccCurrency.TooltipText = "";
      // 
      // ll_PartyInfo
      // 
      this.ll_PartyInfo.AutoEllipsis = true;
      this.ll_PartyInfo.Location = new System.Drawing.Point(87, 52);
      this.ll_PartyInfo.Name = "ll_PartyInfo";
      this.ll_PartyInfo.Size = new System.Drawing.Size(151, 20);
      this.ll_PartyInfo.TabIndex = 5;
      // 
      // lbl_InvoiceKeyCurrency
      // 
      this.lbl_InvoiceKeyCurrency.AutoEllipsis = true;
      this.lbl_InvoiceKeyCurrency.Location = new System.Drawing.Point(722, 52);
      this.lbl_InvoiceKeyCurrency.Name = "lbl_InvoiceKeyCurrency";
      this.lbl_InvoiceKeyCurrency.Size = new System.Drawing.Size(36, 20);
      this.lbl_InvoiceKeyCurrency.TabIndex = 17;
      this.lbl_InvoiceKeyCurrency.Text = "CHF";
      this.lbl_InvoiceKeyCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_InvoiceKeyCurrency.TextID = 0;
      this.lbl_InvoiceKeyCurrency.TooltipText = "";
      // 
      // de_KeyTotal
      // 
      this.de_KeyTotal.AllowPaste = true;
      this.de_KeyTotal.InputType = PelriDor.TzInputType.Currency;
      this.de_KeyTotal.Location = new System.Drawing.Point(759, 52);
      this.de_KeyTotal.MaxLength = 4000;
      this.de_KeyTotal.Name = "de_KeyTotal";
      this.de_KeyTotal.Size = new System.Drawing.Size(108, 20);
      this.de_KeyTotal.TabIndex = 18;
      this.de_KeyTotal.Text = "0.00";
      this.de_KeyTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.de_KeyTotal.WithTooltip = true;
      // 
      // lbl_Level
      // 
      this.lbl_Level.AutoEllipsis = true;
      this.lbl_Level.Location = new System.Drawing.Point(493, 100);
      this.lbl_Level.Name = "lbl_Level";
      this.lbl_Level.Size = new System.Drawing.Size(67, 20);
      this.lbl_Level.TabIndex = 27;
      this.lbl_Level.Text = "Level";
      this.lbl_Level.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_Level.TextID = 0;
      this.lbl_Level.TooltipText = "";
      // 
      // lbl_InvoiceTerms
      // 
      this.lbl_InvoiceTerms.AutoEllipsis = true;
      this.lbl_InvoiceTerms.Location = new System.Drawing.Point(244, 76);
      this.lbl_InvoiceTerms.Name = "lbl_InvoiceTerms";
      this.lbl_InvoiceTerms.Size = new System.Drawing.Size(80, 20);
      this.lbl_InvoiceTerms.TabIndex = 19;
      this.lbl_InvoiceTerms.Text = "Terms";
      this.lbl_InvoiceTerms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceTerms.TextID = 0;
      this.lbl_InvoiceTerms.TooltipText = "";
      // 
      // ce_Terms
      // 
      this.ce_Terms.Location = new System.Drawing.Point(333, 76);
      this.ce_Terms.Name = "ce_Terms";
      this.ce_Terms.Size = new System.Drawing.Size(146, 21);
      this.ce_Terms.TabIndex = 20;
      // 
      // lbl_InvoiceTotal
      // 
      this.lbl_InvoiceTotal.AutoEllipsis = true;
      this.lbl_InvoiceTotal.Location = new System.Drawing.Point(666, 52);
      this.lbl_InvoiceTotal.Name = "lbl_InvoiceTotal";
      this.lbl_InvoiceTotal.Size = new System.Drawing.Size(50, 20);
      this.lbl_InvoiceTotal.TabIndex = 16;
      this.lbl_InvoiceTotal.Text = "Total";
      this.lbl_InvoiceTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceTotal.TextID = 0;
      this.lbl_InvoiceTotal.TooltipText = "";
      // 
      // lbl_InvoiceText
      // 
      this.lbl_InvoiceText.AutoEllipsis = true;
      this.lbl_InvoiceText.Location = new System.Drawing.Point(244, 52);
      this.lbl_InvoiceText.Name = "lbl_InvoiceText";
      this.lbl_InvoiceText.Size = new System.Drawing.Size(80, 20);
      this.lbl_InvoiceText.TabIndex = 8;
      this.lbl_InvoiceText.Text = "Text";
      this.lbl_InvoiceText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceText.TextID = 0;
      this.lbl_InvoiceText.TooltipText = "";
      // 
      // btn_FirstPosting
      // 
      this.btn_FirstPosting.BackColor = System.Drawing.SystemColors.Control;
      this.btn_FirstPosting.Enabled = false;
      this.btn_FirstPosting.Location = new System.Drawing.Point(723, 144);
      this.btn_FirstPosting.Name = "btn_FirstPosting";
      this.btn_FirstPosting.Size = new System.Drawing.Size(147, 22);
      this.btn_FirstPosting.TabIndex = 34;
      this.btn_FirstPosting.TabStop = false;
      this.btn_FirstPosting.Text = "First Posting";
      this.btn_FirstPosting.TextID = 0;
      this.btn_FirstPosting.TooltipText = "";
      this.btn_FirstPosting.UseVisualStyleBackColor = false;
      // 
      // tb_InvoiceText
      // 
      this.tb_InvoiceText.HideSelection = false;
      this.tb_InvoiceText.Location = new System.Drawing.Point(333, 52);
      this.tb_InvoiceText.MaxExpandHeight = 50;
      this.tb_InvoiceText.MaxLength = 255;
      this.tb_InvoiceText.Multiline = true;
      this.tb_InvoiceText.Name = "tb_InvoiceText";
      this.tb_InvoiceText.Size = new System.Drawing.Size(326, 20);
      this.tb_InvoiceText.TabIndex = 9;
      // 
      // dtp_InvoiceDate
      // 
      this.dtp_InvoiceDate.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_InvoiceDate.Location = new System.Drawing.Point(563, 4);
      this.dtp_InvoiceDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_InvoiceDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dtp_InvoiceDate.Name = "dtp_InvoiceDate";
      this.dtp_InvoiceDate.ReadOnly = false;
      this.dtp_InvoiceDate.Size = new System.Drawing.Size(96, 20);
      this.dtp_InvoiceDate.TabIndex = 3;
      this.dtp_InvoiceDate.Value = new System.DateTime(2021, 9, 15, 0, 0, 0, 0);
      // 
      // de_InvoiceNum
      // 
      this.de_InvoiceNum.AllowPaste = true;
      this.de_InvoiceNum.InputType = PelriDor.TzInputType.Numeric;
      this.de_InvoiceNum.Location = new System.Drawing.Point(90, 4);
      this.de_InvoiceNum.MaxLength = 10;
      this.de_InvoiceNum.Name = "de_InvoiceNum";
      this.de_InvoiceNum.Size = new System.Drawing.Size(148, 20);
      this.de_InvoiceNum.TabIndex = 1;
      this.de_InvoiceNum.Text = "0";
      this.de_InvoiceNum.WithTooltip = true;
      // 
      // lbl_InvoiceDate
      // 
      this.lbl_InvoiceDate.AutoEllipsis = true;
      this.lbl_InvoiceDate.Location = new System.Drawing.Point(485, 4);
      this.lbl_InvoiceDate.Name = "lbl_InvoiceDate";
      this.lbl_InvoiceDate.Size = new System.Drawing.Size(75, 20);
      this.lbl_InvoiceDate.TabIndex = 2;
      this.lbl_InvoiceDate.Text = "Invoice Date";
      this.lbl_InvoiceDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_InvoiceDate.TextID = 0;
      this.lbl_InvoiceDate.TooltipText = "";
      // 
      // lbl_InvoiceNum
      // 
      this.lbl_InvoiceNum.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_InvoiceNum.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.lbl_InvoiceNum.LinkColor = System.Drawing.SystemColors.ControlText;
      this.lbl_InvoiceNum.Location = new System.Drawing.Point(0, 4);
      this.lbl_InvoiceNum.Name = "lbl_InvoiceNum";
      this.lbl_InvoiceNum.Size = new System.Drawing.Size(88, 20);
      this.lbl_InvoiceNum.TabIndex = 0;
      this.lbl_InvoiceNum.TabStop = true;
      this.lbl_InvoiceNum.Text = "Invoice-No.";
      this.lbl_InvoiceNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceNum.TextID = 0;
      // 
      // cb_Level
      // 
      this.cb_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_Level.IsLocalizableItems = true;
      this.cb_Level.Location = new System.Drawing.Point(563, 100);
      this.cb_Level.Name = "cb_Level";
      this.cb_Level.Size = new System.Drawing.Size(96, 21);
      this.cb_Level.TabIndex = 28;
      this.cb_Level.TabStop = false;
      // 
      // chb_NoReminders
      // 
      this.chb_NoReminders.Location = new System.Drawing.Point(333, 100);
      this.chb_NoReminders.Name = "chb_NoReminders";
      this.chb_NoReminders.Size = new System.Drawing.Size(146, 20);
      this.chb_NoReminders.TabIndex = 26;
      this.chb_NoReminders.TabStop = false;
      this.chb_NoReminders.Text = "No Reminders";
      this.chb_NoReminders.TextID = 0;
      // 
      // lbl_DueDate
      // 
      this.lbl_DueDate.AutoEllipsis = true;
      this.lbl_DueDate.Location = new System.Drawing.Point(488, 75);
      this.lbl_DueDate.Name = "lbl_DueDate";
      this.lbl_DueDate.Size = new System.Drawing.Size(72, 24);
      this.lbl_DueDate.TabIndex = 21;
      this.lbl_DueDate.Text = "Due Date";
      this.lbl_DueDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_DueDate.TextID = 0;
      this.lbl_DueDate.TooltipText = "";
      // 
      // dtp_DueDate
      // 
      this.dtp_DueDate.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_DueDate.Location = new System.Drawing.Point(563, 76);
      this.dtp_DueDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_DueDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dtp_DueDate.Name = "dtp_DueDate";
      this.dtp_DueDate.ReadOnly = false;
      this.dtp_DueDate.Size = new System.Drawing.Size(96, 20);
      this.dtp_DueDate.TabIndex = 22;
      this.dtp_DueDate.Value = new System.DateTime(2008, 11, 6, 0, 0, 0, 0);
      // 
      // partySearchControl
      // 
      this.partySearchControl.LabelText = "Link Text";
      this.partySearchControl.LabelWidth = 90;
      this.partySearchControl.Location = new System.Drawing.Point(0, 27);
      this.partySearchControl.Margin = new System.Windows.Forms.Padding(0);
      this.partySearchControl.MinimumSize = new System.Drawing.Size(22, 22);
      this.partySearchControl.Name = "partySearchControl";
      this.partySearchControl.Size = new System.Drawing.Size(238, 22);
      this.partySearchControl.TabIndex = 4;
      // 
      // panel_Invoice
      // 
      this.panel_Invoice.Controls.Add(this.rb_Note);
      this.panel_Invoice.Controls.Add(this.rb_Invoice);
      this.panel_Invoice.Location = new System.Drawing.Point(748, 3);
      this.panel_Invoice.Name = "panel_Invoice";
      this.panel_Invoice.Size = new System.Drawing.Size(123, 44);
      this.panel_Invoice.TabIndex = 10;
      // 
      // rb_Note
      // 
      this.rb_Note.Dock = System.Windows.Forms.DockStyle.Top;
      this.rb_Note.Location = new System.Drawing.Point(0, 22);
      this.rb_Note.Name = "rb_Note";
      this.rb_Note.Size = new System.Drawing.Size(123, 22);
      this.rb_Note.TabIndex = 1;
      this.rb_Note.Text = "Credit Note";
      this.rb_Note.TextID = 0;
      // 
      // rb_Invoice
      // 
      this.rb_Invoice.Checked = true;
      this.rb_Invoice.Dock = System.Windows.Forms.DockStyle.Top;
      this.rb_Invoice.Location = new System.Drawing.Point(0, 0);
      this.rb_Invoice.Name = "rb_Invoice";
      this.rb_Invoice.Size = new System.Drawing.Size(123, 22);
      this.rb_Invoice.TabIndex = 0;
      this.rb_Invoice.TabStop = true;
      this.rb_Invoice.Text = "Invoice";
      this.rb_Invoice.TextID = 0;
      // 
      // ll_BankAccountInfo
      // 
      this.ll_BankAccountInfo.AutoEllipsis = true;
      this.ll_BankAccountInfo.Location = new System.Drawing.Point(87, 100);
      this.ll_BankAccountInfo.Name = "ll_BankAccountInfo";
      this.ll_BankAccountInfo.Size = new System.Drawing.Size(151, 20);
      this.ll_BankAccountInfo.TabIndex = 31;
      // 
      // invUnitControl
      // 
      this.invUnitControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.invUnitControl.Location = new System.Drawing.Point(821, 76);
      this.invUnitControl.Name = "invUnitControl";
      this.invUnitControl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.invUnitControl.Size = new System.Drawing.Size(46, 20);
      this.invUnitControl.TabIndex = 65;
      this.invUnitControl.Text = "1";
      this.invUnitControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.invUnitControl.Unit = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // be_InvoiceVAT
      // 
      this.be_InvoiceVAT.ButtonText = "VAT";
      this.be_InvoiceVAT.ButtonWidth = 89;
      this.be_InvoiceVAT.Caption = "VAT Codes";
      this.be_InvoiceVAT.DefaultDrawingText = null;
      this.be_InvoiceVAT.EditStyle = PelriDor.TableButtonEditStyle.EditEllipsis;
      this.be_InvoiceVAT.EditText = "";
      this.be_InvoiceVAT.FixedButton = false;
      this.be_InvoiceVAT.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_InvoiceVAT.HintMessage = "";
      this.be_InvoiceVAT.IsEnableOwnerWindow = false;
      this.be_InvoiceVAT.Location = new System.Drawing.Point(0, 124);
      this.be_InvoiceVAT.MinimumSize = new System.Drawing.Size(22, 22);
      this.be_InvoiceVAT.Name = "be_InvoiceVAT";
      this.be_InvoiceVAT.ReadOnly = false;
      this.be_InvoiceVAT.ShowUpDown = true;
      this.be_InvoiceVAT.Size = new System.Drawing.Size(238, 22);
      this.be_InvoiceVAT.SortedColumn = "name";
      this.be_InvoiceVAT.TabIndex = 67;
      this.be_InvoiceVAT.TabStop = false;
      this.be_InvoiceVAT.Value = null;
      // 
      // lbl_InvoiceVATPercent
      // 
      this.lbl_InvoiceVATPercent.AutoEllipsis = true;
      this.lbl_InvoiceVATPercent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lbl_InvoiceVATPercent.Location = new System.Drawing.Point(90, 150);
      this.lbl_InvoiceVATPercent.Name = "lbl_InvoiceVATPercent";
      this.lbl_InvoiceVATPercent.Size = new System.Drawing.Size(148, 20);
      this.lbl_InvoiceVATPercent.TabIndex = 68;
      this.lbl_InvoiceVATPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lbl_InvoiceBarCode
      // 
      this.lbl_InvoiceBarCode.AutoEllipsis = true;
      this.lbl_InvoiceBarCode.Location = new System.Drawing.Point(244, 123);
      this.lbl_InvoiceBarCode.Name = "lbl_InvoiceBarCode";
      this.lbl_InvoiceBarCode.Size = new System.Drawing.Size(81, 20);
      this.lbl_InvoiceBarCode.TabIndex = 69;
      this.lbl_InvoiceBarCode.Text = "Bar Code";
      this.lbl_InvoiceBarCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceBarCode.TextID = 0;
      this.lbl_InvoiceBarCode.TooltipText = "";
      // 
      // tb_InvoiceBarCode
      // 
      this.tb_InvoiceBarCode.AllowPaste = true;
      this.tb_InvoiceBarCode.Location = new System.Drawing.Point(334, 124);
      this.tb_InvoiceBarCode.MaxLength = 64;
      this.tb_InvoiceBarCode.Name = "tb_InvoiceBarCode";
      this.tb_InvoiceBarCode.Size = new System.Drawing.Size(325, 20);
      this.tb_InvoiceBarCode.TabIndex = 70;
      this.tb_InvoiceBarCode.TabStop = false;
      this.tb_InvoiceBarCode.WithTooltip = true;
      // 
      // lbl_Remarks
      // 
      this.lbl_Remarks.AutoEllipsis = true;
      this.lbl_Remarks.Location = new System.Drawing.Point(244, 147);
      this.lbl_Remarks.Name = "lbl_Remarks";
      this.lbl_Remarks.Size = new System.Drawing.Size(81, 20);
      this.lbl_Remarks.TabIndex = 71;
      this.lbl_Remarks.Text = "Remarks";
      this.lbl_Remarks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Remarks.TextID = 0;
      this.lbl_Remarks.TooltipText = "";
      // 
      // tb_Remarks
      // 
      this.tb_Remarks.AllowPaste = true;
      this.tb_Remarks.Location = new System.Drawing.Point(334, 148);
      this.tb_Remarks.MaxLength = 255;
      this.tb_Remarks.Name = "tb_Remarks";
      this.tb_Remarks.Size = new System.Drawing.Size(325, 20);
      this.tb_Remarks.TabIndex = 72;
      this.tb_Remarks.TabStop = false;
      this.tb_Remarks.WithTooltip = true;
      // 
      // TzInvoiceTransactionEditor
      // 
      this.Name = "TzInvoiceTransactionEditor";
      this.Size = new System.Drawing.Size(900, 380);
      ((System.ComponentModel.ISupportInitialize)(this.dg_Postings)).EndInit();
      this.panel_InclExcl.ResumeLayout(false);
      this.panel_DebitCredit.ResumeLayout(false);
      this.panelHeader.ResumeLayout(false);
      this.panelHeader.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel_Invoice.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
