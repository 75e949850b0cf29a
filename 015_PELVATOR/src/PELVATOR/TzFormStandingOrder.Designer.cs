namespace PelvaTor
{
  partial class TzFormStandingOrder
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbl_Name = new PelriDor.TzLabel();
      this.lbl_Periodicity = new PelriDor.TzLabel();
      this.tb_Name = new PelriDor.TzTextBox();
      this.cmb_Periodicity = new PelriDor.TzComboBox();
      this.gb_StandingOrderType = new PelriDor.TzGroupBox();
      this.panelType = new System.Windows.Forms.Panel();
      this.rb_StandingOrder = new PelriDor.TzRadioButton();
      this.rb_PayOff = new PelriDor.TzRadioButton();
      this.panelDebitCredit = new System.Windows.Forms.Panel();
      this.rb_Debit = new PelriDor.TzRadioButton();
      this.rb_Credit = new PelriDor.TzRadioButton();
      this.tb_Recurrences = new PelriDor.TzTextBox();
      this.lbl_Recurrences = new PelriDor.TzLabel();
      this.btn_TemplateInvoice = new PelriDor.TzButton();
      this.tb_Invoice = new PelriDor.TzTextBox();
      this.wizard = new PelriDor.TzWizard();
      this.pageFirst = new PelriDor.TzWizardPage();
      this.panelInvoices = new System.Windows.Forms.Panel();
      this.gridInvoices = new PelvaTor.StandingOrderInvoicesGrid();
      this.panelLine = new System.Windows.Forms.Panel();
      this.lineStandingOrderInvoices = new PelriDor.Line();
      this.panelMain = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.lbl_InvoiceText = new PelriDor.TzLabel();
      this.panelAmountFC = new System.Windows.Forms.Panel();
      this.cb_CurrencyFC = new PelriDor.TzComboBox();
      this.chb_Rate = new PelriDor.TzCheckBox();
      this.lbl_CurrencyFC = new PelriDor.TzLabel();
      this.lbl_AmountFC = new PelriDor.TzLabel();
      this.de_Rate = new PelriDor.TzTextBox();
      this.de_AmountFC = new PelriDor.TzTextBox();
      this.panelAmountKC = new System.Windows.Forms.Panel();
      this.cb_CurrencyKC = new PelriDor.TzComboBox();
      this.lbl_AmountKC = new PelriDor.TzLabel();
      this.lbl_CurrencyKC = new PelriDor.TzLabel();
      this.de_AmountKC = new PelriDor.TzTextBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.dtp_StartDate = new PelriDor.TzDateTimePicker();
      this.lbl_StartDate = new PelriDor.TzLabel();
      this.pageSecond = new PelriDor.TzWizardPage();
      this.gb_StandingOrderType.SuspendLayout();
      this.panelType.SuspendLayout();
      this.panelDebitCredit.SuspendLayout();
      this.wizard.SuspendLayout();
      this.pageFirst.SuspendLayout();
      this.panelInvoices.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridInvoices)).BeginInit();
      this.panelLine.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panelAmountFC.SuspendLayout();
      this.panelAmountKC.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lbl_Name
      // 
      this.lbl_Name.AutoEllipsis = true;
      this.lbl_Name.AutoSize = true;
      this.lbl_Name.Location = new System.Drawing.Point(10, 10);
      this.lbl_Name.Name = "lbl_Name";
      this.lbl_Name.Size = new System.Drawing.Size(34, 13);
      this.lbl_Name.TabIndex = 0;
      this.lbl_Name.Text = "Name";
      this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Name.TextID = 0;
      this.lbl_Name.TooltipText = "";
      // 
      // lbl_Periodicity
      // 
      this.lbl_Periodicity.AutoEllipsis = true;
      this.lbl_Periodicity.AutoSize = true;
      this.lbl_Periodicity.Location = new System.Drawing.Point(10, 6);
      this.lbl_Periodicity.Name = "lbl_Periodicity";
      this.lbl_Periodicity.Size = new System.Drawing.Size(56, 13);
      this.lbl_Periodicity.TabIndex = 0;
      this.lbl_Periodicity.Text = "Periodicity";
      this.lbl_Periodicity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Periodicity.TextID = 0;
      this.lbl_Periodicity.TooltipText = "";
      // 
      // tb_Name
      // 
      this.tb_Name.AllowPaste = true;
      this.tb_Name.Location = new System.Drawing.Point(178, 9);
      this.tb_Name.MaxLength = 4000;
      this.tb_Name.Name = "tb_Name";
      this.tb_Name.Size = new System.Drawing.Size(267, 21);
      this.tb_Name.TabIndex = 1;
      this.tb_Name.WithTooltip = true;
      // 
      // cmb_Periodicity
      // 
      this.cmb_Periodicity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_Periodicity.FormattingEnabled = true;
      this.cmb_Periodicity.IsLocalizableItems = true;
      this.cmb_Periodicity.Location = new System.Drawing.Point(178, 2);
      this.cmb_Periodicity.Name = "cmb_Periodicity";
      this.cmb_Periodicity.Size = new System.Drawing.Size(267, 21);
      this.cmb_Periodicity.TabIndex = 1;
      this.cmb_Periodicity.SelectedIndexChanged += new System.EventHandler(this.cmb_Periodicity_SelectedIndexChanged);
      // 
      // gb_StandingOrderType
      // 
      this.gb_StandingOrderType.Controls.Add(this.panelType);
      this.gb_StandingOrderType.Controls.Add(this.panelDebitCredit);
      this.gb_StandingOrderType.Location = new System.Drawing.Point(3, 36);
      this.gb_StandingOrderType.Name = "gb_StandingOrderType";
      this.gb_StandingOrderType.Size = new System.Drawing.Size(442, 72);
      this.gb_StandingOrderType.TabIndex = 2;
      this.gb_StandingOrderType.TabStop = false;
      this.gb_StandingOrderType.Text = "Standing Order Type";
      this.gb_StandingOrderType.TextID = 0;
      // 
      // panelType
      // 
      this.panelType.Controls.Add(this.rb_StandingOrder);
      this.panelType.Controls.Add(this.rb_PayOff);
      this.panelType.Location = new System.Drawing.Point(175, 15);
      this.panelType.Name = "panelType";
      this.panelType.Size = new System.Drawing.Size(267, 51);
      this.panelType.TabIndex = 1;
      // 
      // rb_StandingOrder
      // 
      this.rb_StandingOrder.AutoSize = true;
      this.rb_StandingOrder.Checked = true;
      this.rb_StandingOrder.Location = new System.Drawing.Point(3, 5);
      this.rb_StandingOrder.Name = "rb_StandingOrder";
      this.rb_StandingOrder.Size = new System.Drawing.Size(98, 17);
      this.rb_StandingOrder.TabIndex = 0;
      this.rb_StandingOrder.Text = "Standing Order";
      this.rb_StandingOrder.TextID = 0;
      this.rb_StandingOrder.UseVisualStyleBackColor = true;
      this.rb_StandingOrder.CheckedChanged += new System.EventHandler(this.rb_StandingOrder_CheckedChanged);
      // 
      // rb_PayOff
      // 
      this.rb_PayOff.AutoSize = true;
      this.rb_PayOff.Location = new System.Drawing.Point(3, 28);
      this.rb_PayOff.Name = "rb_PayOff";
      this.rb_PayOff.Size = new System.Drawing.Size(59, 17);
      this.rb_PayOff.TabIndex = 1;
      this.rb_PayOff.Text = "PayOff";
      this.rb_PayOff.TextID = 0;
      this.rb_PayOff.UseVisualStyleBackColor = true;
      this.rb_PayOff.CheckedChanged += new System.EventHandler(this.rb_PayOff_CheckedChanged);
      // 
      // panelDebitCredit
      // 
      this.panelDebitCredit.Controls.Add(this.rb_Debit);
      this.panelDebitCredit.Controls.Add(this.rb_Credit);
      this.panelDebitCredit.Location = new System.Drawing.Point(9, 15);
      this.panelDebitCredit.Name = "panelDebitCredit";
      this.panelDebitCredit.Size = new System.Drawing.Size(160, 51);
      this.panelDebitCredit.TabIndex = 0;
      // 
      // rb_Debit
      // 
      this.rb_Debit.AutoSize = true;
      this.rb_Debit.Location = new System.Drawing.Point(3, 28);
      this.rb_Debit.Name = "rb_Debit";
      this.rb_Debit.Size = new System.Drawing.Size(50, 17);
      this.rb_Debit.TabIndex = 1;
      this.rb_Debit.Text = "Debit";
      this.rb_Debit.TextID = 0;
      this.rb_Debit.UseVisualStyleBackColor = true;
      this.rb_Debit.CheckedChanged += new System.EventHandler(this.rb_DebitCredit_CheckedChanged);
      // 
      // rb_Credit
      // 
      this.rb_Credit.AutoSize = true;
      this.rb_Credit.Checked = true;
      this.rb_Credit.Location = new System.Drawing.Point(3, 5);
      this.rb_Credit.Name = "rb_Credit";
      this.rb_Credit.Size = new System.Drawing.Size(54, 17);
      this.rb_Credit.TabIndex = 0;
      this.rb_Credit.Text = "Credit";
      this.rb_Credit.TextID = 0;
      this.rb_Credit.UseVisualStyleBackColor = true;
      this.rb_Credit.CheckedChanged += new System.EventHandler(this.rb_DebitCredit_CheckedChanged);
      // 
      // tb_Recurrences
      // 
      this.tb_Recurrences.AllowPaste = true;
      this.tb_Recurrences.InputType = PelriDor.TzInputType.Numeric;
      this.tb_Recurrences.Location = new System.Drawing.Point(178, 26);
      this.tb_Recurrences.MaxLength = 4000;
      this.tb_Recurrences.Name = "tb_Recurrences";
      this.tb_Recurrences.Size = new System.Drawing.Size(267, 21);
      this.tb_Recurrences.TabIndex = 3;
      this.tb_Recurrences.Text = "0";
      this.tb_Recurrences.WithTooltip = true;
      this.tb_Recurrences.Leave += new System.EventHandler(this.tb_Recurrences_Leave);
      // 
      // lbl_Recurrences
      // 
      this.lbl_Recurrences.AutoEllipsis = true;
      this.lbl_Recurrences.AutoSize = true;
      this.lbl_Recurrences.Location = new System.Drawing.Point(10, 30);
      this.lbl_Recurrences.Name = "lbl_Recurrences";
      this.lbl_Recurrences.Size = new System.Drawing.Size(67, 13);
      this.lbl_Recurrences.TabIndex = 2;
      this.lbl_Recurrences.Text = "Recurrences";
      this.lbl_Recurrences.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Recurrences.TextID = 0;
      this.lbl_Recurrences.TooltipText = "";
      // 
      // btn_TemplateInvoice
      // 
      this.btn_TemplateInvoice.BackColor = System.Drawing.SystemColors.Control;
      this.btn_TemplateInvoice.Location = new System.Drawing.Point(177, 113);
      this.btn_TemplateInvoice.Name = "btn_TemplateInvoice";
      this.btn_TemplateInvoice.Size = new System.Drawing.Size(268, 23);
      this.btn_TemplateInvoice.TabIndex = 3;
      this.btn_TemplateInvoice.Text = "Select template invoice";
      this.btn_TemplateInvoice.TextID = 0;
      this.btn_TemplateInvoice.TooltipText = "";
      this.btn_TemplateInvoice.UseVisualStyleBackColor = false;
      this.btn_TemplateInvoice.Click += new System.EventHandler(this.btn_ChooseInvoice_Click);
      // 
      // tb_Invoice
      // 
      this.tb_Invoice.AllowPaste = true;
      this.tb_Invoice.Location = new System.Drawing.Point(178, 50);
      this.tb_Invoice.MaxLength = 4000;
      this.tb_Invoice.Name = "tb_Invoice";
      this.tb_Invoice.ReadOnly = true;
      this.tb_Invoice.Size = new System.Drawing.Size(267, 21);
      this.tb_Invoice.TabIndex = 5;
      this.tb_Invoice.TabStop = false;
      this.tb_Invoice.WithTooltip = true;
      // 
      // wizard
      // 
      this.wizard.Controls.Add(this.pageFirst);
      this.wizard.Controls.Add(this.pageSecond);
      this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.wizard.Location = new System.Drawing.Point(0, 0);
      this.wizard.Name = "wizard";
      this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageFirst,
            this.pageSecond});
      this.wizard.Size = new System.Drawing.Size(454, 598);
      this.wizard.TabIndex = 16;
      this.wizard.UseProcessKeys = true;
      // 
      // pageFirst
      // 
      this.pageFirst.Controls.Add(this.panelInvoices);
      this.pageFirst.Controls.Add(this.panelMain);
      this.pageFirst.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageFirst.IsFinishPage = false;
      this.pageFirst.Location = new System.Drawing.Point(0, 0);
      this.pageFirst.Name = "pageFirst";
      this.pageFirst.Size = new System.Drawing.Size(454, 550);
      this.pageFirst.TabIndex = 1;
      this.pageFirst.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageFirst_BeforeCloseFromNext);
      // 
      // panelInvoices
      // 
      this.panelInvoices.Controls.Add(this.gridInvoices);
      this.panelInvoices.Controls.Add(this.panelLine);
      this.panelInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelInvoices.Location = new System.Drawing.Point(0, 308);
      this.panelInvoices.Name = "panelInvoices";
      this.panelInvoices.Padding = new System.Windows.Forms.Padding(3);
      this.panelInvoices.Size = new System.Drawing.Size(454, 242);
      this.panelInvoices.TabIndex = 0;
      // 
      // gridInvoices
      // 
      this.gridInvoices.ActivateFirstCellOnEnter = true;
      this.gridInvoices.AllowDelete = false;
      this.gridInvoices.AllowDrop = true;
      this.gridInvoices.AllowFiltering = false;
      this.gridInvoices.AllowMultiSelect = true;
      this.gridInvoices.BackColor = System.Drawing.Color.White;
      this.gridInvoices.BorderColor = System.Drawing.Color.Black;
      this.gridInvoices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.gridInvoices.CanAddNewRow = false;
      this.gridInvoices.CanSearch = false;
      this.gridInvoices.ColumnBackColor = System.Drawing.Color.LightGray;
      this.gridInvoices.ConfigActive = false;
      this.gridInvoices.ConfirmDelete = true;
      this.gridInvoices.CopyCellVisibleWhenCreateNewRow = false;
      this.gridInvoices.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.gridInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridInvoices.DoNotShowCaptionCreateNewRow = false;
      this.gridInvoices.FirstVisibleRowNumber = 0;
      this.gridInvoices.IsRateReadonly = false;
      this.gridInvoices.LineColor = System.Drawing.Color.LightGray;
      this.gridInvoices.Location = new System.Drawing.Point(3, 21);
      this.gridInvoices.MinimumSize = new System.Drawing.Size(400, 272);
      this.gridInvoices.Name = "gridInvoices";
      this.gridInvoices.ReadOnly = false;
      this.gridInvoices.RowsCount = 0;
      this.gridInvoices.RowsCountToSendRequest = 5;
      this.gridInvoices.ShowExportExcel = true;
      this.gridInvoices.Size = new System.Drawing.Size(448, 272);
      this.gridInvoices.Sortable = true;
      this.gridInvoices.TabIndex = 0;
      this.gridInvoices.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.gridInvoices.VirtualSorting = false;
      // 
      // panelLine
      // 
      this.panelLine.Controls.Add(this.lineStandingOrderInvoices);
      this.panelLine.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelLine.Location = new System.Drawing.Point(3, 3);
      this.panelLine.Name = "panelLine";
      this.panelLine.Size = new System.Drawing.Size(448, 18);
      this.panelLine.TabIndex = 2;
      // 
      // lineStandingOrderInvoices
      // 
      this.lineStandingOrderInvoices.Caption = "Standing Order Invoices";
      this.lineStandingOrderInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lineStandingOrderInvoices.LineColor = System.Drawing.SystemColors.ControlDark;
      this.lineStandingOrderInvoices.LineOrientation = PelriDor.LineOrientation.Horizontal;
      this.lineStandingOrderInvoices.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.lineStandingOrderInvoices.LineWidth = 1;
      this.lineStandingOrderInvoices.Location = new System.Drawing.Point(0, 0);
      this.lineStandingOrderInvoices.Name = "lineStandingOrderInvoices";
      this.lineStandingOrderInvoices.Size = new System.Drawing.Size(448, 18);
      this.lineStandingOrderInvoices.TabIndex = 0;
      this.lineStandingOrderInvoices.Text = "Standing Order Invoices";
      this.lineStandingOrderInvoices.TextID = 0;
      // 
      // panelMain
      // 
      this.panelMain.Controls.Add(this.panel2);
      this.panelMain.Controls.Add(this.panelAmountFC);
      this.panelMain.Controls.Add(this.panelAmountKC);
      this.panelMain.Controls.Add(this.panel1);
      this.panelMain.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelMain.Location = new System.Drawing.Point(0, 0);
      this.panelMain.MinimumSize = new System.Drawing.Size(454, 250);
      this.panelMain.Name = "panelMain";
      this.panelMain.Size = new System.Drawing.Size(454, 308);
      this.panelMain.TabIndex = 0;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.lbl_Periodicity);
      this.panel2.Controls.Add(this.cmb_Periodicity);
      this.panel2.Controls.Add(this.lbl_Recurrences);
      this.panel2.Controls.Add(this.lbl_InvoiceText);
      this.panel2.Controls.Add(this.tb_Invoice);
      this.panel2.Controls.Add(this.tb_Recurrences);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 234);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(454, 74);
      this.panel2.TabIndex = 3;
      // 
      // lbl_InvoiceText
      // 
      this.lbl_InvoiceText.AutoEllipsis = true;
      this.lbl_InvoiceText.AutoSize = true;
      this.lbl_InvoiceText.Location = new System.Drawing.Point(10, 53);
      this.lbl_InvoiceText.Name = "lbl_InvoiceText";
      this.lbl_InvoiceText.Size = new System.Drawing.Size(67, 13);
      this.lbl_InvoiceText.TabIndex = 4;
      this.lbl_InvoiceText.Text = "Invoice Text";
      this.lbl_InvoiceText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_InvoiceText.TextID = 0;
      this.lbl_InvoiceText.TooltipText = "";
      // 
      // panelAmountFC
      // 
      this.panelAmountFC.Controls.Add(this.cb_CurrencyFC);
      this.panelAmountFC.Controls.Add(this.chb_Rate);
      this.panelAmountFC.Controls.Add(this.lbl_CurrencyFC);
      this.panelAmountFC.Controls.Add(this.lbl_AmountFC);
      this.panelAmountFC.Controls.Add(this.de_Rate);
      this.panelAmountFC.Controls.Add(this.de_AmountFC);
      this.panelAmountFC.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelAmountFC.Location = new System.Drawing.Point(0, 185);
      this.panelAmountFC.Name = "panelAmountFC";
      this.panelAmountFC.Size = new System.Drawing.Size(454, 49);
      this.panelAmountFC.TabIndex = 2;
      // 
      // cb_CurrencyFC
      // 
      this.cb_CurrencyFC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_CurrencyFC.FormattingEnabled = true;
      this.cb_CurrencyFC.IsLocalizableItems = true;
      this.cb_CurrencyFC.Location = new System.Drawing.Point(388, 26);
      this.cb_CurrencyFC.Name = "cb_CurrencyFC";
      this.cb_CurrencyFC.Size = new System.Drawing.Size(57, 21);
      this.cb_CurrencyFC.TabIndex = 5;
      this.cb_CurrencyFC.SelectedIndexChanged += new System.EventHandler(this.cb_Currency_SelectedIndexChanged);
      this.cb_CurrencyFC.Leave += new System.EventHandler(this.cb_CurrencyFC_Leave);
      // 
      // chb_Rate
      // 
      this.chb_Rate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.chb_Rate.Location = new System.Drawing.Point(10, 4);
      this.chb_Rate.Name = "chb_Rate";
      this.chb_Rate.Size = new System.Drawing.Size(162, 17);
      this.chb_Rate.TabIndex = 0;
      this.chb_Rate.TabStop = false;
      this.chb_Rate.Text = "Exchange Rate";
      this.chb_Rate.TextID = 0;
      this.chb_Rate.CheckedChanged += new System.EventHandler(this.chb_Rate_CheckedChanged);
      // 
      // lbl_CurrencyFC
      // 
      this.lbl_CurrencyFC.AutoEllipsis = true;
      this.lbl_CurrencyFC.Location = new System.Drawing.Point(141, 27);
      this.lbl_CurrencyFC.Name = "lbl_CurrencyFC";
      this.lbl_CurrencyFC.Size = new System.Drawing.Size(37, 21);
      this.lbl_CurrencyFC.TabIndex = 3;
      this.lbl_CurrencyFC.Text = "EUR";
      this.lbl_CurrencyFC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_CurrencyFC.TextID = 0;
      this.lbl_CurrencyFC.TooltipText = "";
      // 
      // lbl_AmountFC
      // 
      this.lbl_AmountFC.AutoEllipsis = true;
      this.lbl_AmountFC.AutoSize = true;
      this.lbl_AmountFC.Location = new System.Drawing.Point(10, 30);
      this.lbl_AmountFC.Name = "lbl_AmountFC";
      this.lbl_AmountFC.Size = new System.Drawing.Size(60, 13);
      this.lbl_AmountFC.TabIndex = 2;
      this.lbl_AmountFC.Text = "Amount FC";
      this.lbl_AmountFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_AmountFC.TextID = 0;
      this.lbl_AmountFC.TooltipText = "";
      // 
      // de_Rate
      // 
      this.de_Rate.AllowPaste = true;
      this.de_Rate.InputType = PelriDor.TzInputType.Rate;
      this.de_Rate.Location = new System.Drawing.Point(178, 2);
      this.de_Rate.MaxLength = 4000;
      this.de_Rate.Name = "de_Rate";
      this.de_Rate.Size = new System.Drawing.Size(267, 21);
      this.de_Rate.TabIndex = 1;
      this.de_Rate.Text = "1";
      this.de_Rate.WithTooltip = true;
      // 
      // de_AmountFC
      // 
      this.de_AmountFC.AllowPaste = true;
      this.de_AmountFC.InputType = PelriDor.TzInputType.Amount;
      this.de_AmountFC.Location = new System.Drawing.Point(178, 26);
      this.de_AmountFC.MaxLength = 4000;
      this.de_AmountFC.Name = "de_AmountFC";
      this.de_AmountFC.Size = new System.Drawing.Size(207, 21);
      this.de_AmountFC.TabIndex = 4;
      this.de_AmountFC.Text = "0,00";
      this.de_AmountFC.WithTooltip = true;
      // 
      // panelAmountKC
      // 
      this.panelAmountKC.Controls.Add(this.cb_CurrencyKC);
      this.panelAmountKC.Controls.Add(this.lbl_AmountKC);
      this.panelAmountKC.Controls.Add(this.lbl_CurrencyKC);
      this.panelAmountKC.Controls.Add(this.de_AmountKC);
      this.panelAmountKC.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelAmountKC.Location = new System.Drawing.Point(0, 161);
      this.panelAmountKC.Name = "panelAmountKC";
      this.panelAmountKC.Size = new System.Drawing.Size(454, 24);
      this.panelAmountKC.TabIndex = 1;
      // 
      // cb_CurrencyKC
      // 
      this.cb_CurrencyKC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_CurrencyKC.FormattingEnabled = true;
      this.cb_CurrencyKC.IsLocalizableItems = true;
      this.cb_CurrencyKC.Location = new System.Drawing.Point(388, 2);
      this.cb_CurrencyKC.Name = "cb_CurrencyKC";
      this.cb_CurrencyKC.Size = new System.Drawing.Size(57, 21);
      this.cb_CurrencyKC.TabIndex = 3;
      this.cb_CurrencyKC.SelectedIndexChanged += new System.EventHandler(this.cb_Currency_SelectedIndexChanged);
      // 
      // lbl_AmountKC
      // 
      this.lbl_AmountKC.AutoEllipsis = true;
      this.lbl_AmountKC.AutoSize = true;
      this.lbl_AmountKC.Location = new System.Drawing.Point(10, 5);
      this.lbl_AmountKC.Name = "lbl_AmountKC";
      this.lbl_AmountKC.Size = new System.Drawing.Size(44, 13);
      this.lbl_AmountKC.TabIndex = 0;
      this.lbl_AmountKC.Text = "Amount";
      this.lbl_AmountKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_AmountKC.TextID = 0;
      this.lbl_AmountKC.TooltipText = "";
      // 
      // lbl_CurrencyKC
      // 
      this.lbl_CurrencyKC.AutoEllipsis = true;
      this.lbl_CurrencyKC.Location = new System.Drawing.Point(141, 2);
      this.lbl_CurrencyKC.Name = "lbl_CurrencyKC";
      this.lbl_CurrencyKC.Size = new System.Drawing.Size(37, 21);
      this.lbl_CurrencyKC.TabIndex = 1;
      this.lbl_CurrencyKC.Text = "CHF";
      this.lbl_CurrencyKC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_CurrencyKC.TextID = 0;
      this.lbl_CurrencyKC.TooltipText = "";
      // 
      // de_AmountKC
      // 
      this.de_AmountKC.AllowPaste = true;
      this.de_AmountKC.InputType = PelriDor.TzInputType.Amount;
      this.de_AmountKC.Location = new System.Drawing.Point(178, 2);
      this.de_AmountKC.MaxLength = 4000;
      this.de_AmountKC.Name = "de_AmountKC";
      this.de_AmountKC.Size = new System.Drawing.Size(207, 21);
      this.de_AmountKC.TabIndex = 2;
      this.de_AmountKC.Text = "0,00";
      this.de_AmountKC.WithTooltip = true;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lbl_Name);
      this.panel1.Controls.Add(this.btn_TemplateInvoice);
      this.panel1.Controls.Add(this.tb_Name);
      this.panel1.Controls.Add(this.gb_StandingOrderType);
      this.panel1.Controls.Add(this.dtp_StartDate);
      this.panel1.Controls.Add(this.lbl_StartDate);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(454, 161);
      this.panel1.TabIndex = 0;
      // 
      // dtp_StartDate
      // 
      this.dtp_StartDate.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_StartDate.Location = new System.Drawing.Point(178, 138);
      this.dtp_StartDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_StartDate.MinValue = new System.DateTime(((long)(0)));
      this.dtp_StartDate.Name = "dtp_StartDate";
      this.dtp_StartDate.ReadOnly = false;
      this.dtp_StartDate.Size = new System.Drawing.Size(128, 22);
      this.dtp_StartDate.TabIndex = 5;
      this.dtp_StartDate.Value = new System.DateTime(2021, 1, 18, 0, 0, 0, 0);
      this.dtp_StartDate.Leave += new System.EventHandler(this.dtp_StartDate_Leave);
      // 
      // lbl_StartDate
      // 
      this.lbl_StartDate.AutoEllipsis = true;
      this.lbl_StartDate.AutoSize = true;
      this.lbl_StartDate.Location = new System.Drawing.Point(10, 143);
      this.lbl_StartDate.Name = "lbl_StartDate";
      this.lbl_StartDate.Size = new System.Drawing.Size(57, 13);
      this.lbl_StartDate.TabIndex = 4;
      this.lbl_StartDate.Text = "Start Date";
      this.lbl_StartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_StartDate.TextID = 0;
      this.lbl_StartDate.TooltipText = "";
      // 
      // pageSecond
      // 
      this.pageSecond.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageSecond.IsFinishPage = false;
      this.pageSecond.Location = new System.Drawing.Point(0, 0);
      this.pageSecond.Name = "pageSecond";
      this.pageSecond.Size = new System.Drawing.Size(454, 545);
      this.pageSecond.TabIndex = 2;
      // 
      // TzFormStandingOrder
      // 
      this.ClientSize = new System.Drawing.Size(454, 598);
      this.Controls.Add(this.wizard);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(470, 365);
      this.Name = "TzForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Standing Order";
      this.gb_StandingOrderType.ResumeLayout(false);
      this.panelType.ResumeLayout(false);
      this.panelType.PerformLayout();
      this.panelDebitCredit.ResumeLayout(false);
      this.panelDebitCredit.PerformLayout();
      this.wizard.ResumeLayout(false);
      this.pageFirst.ResumeLayout(false);
      this.panelInvoices.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridInvoices)).EndInit();
      this.panelLine.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panelAmountFC.ResumeLayout(false);
      this.panelAmountFC.PerformLayout();
      this.panelAmountKC.ResumeLayout(false);
      this.panelAmountKC.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private PelriDor.TzLabel lbl_Name;
    private PelriDor.TzLabel lbl_Periodicity;
    private PelriDor.TzTextBox tb_Name;
    private PelriDor.TzComboBox cmb_Periodicity;
    private PelriDor.TzGroupBox gb_StandingOrderType;
    private PelriDor.TzRadioButton rb_Credit;
    private PelriDor.TzTextBox tb_Recurrences;
    private PelriDor.TzLabel lbl_Recurrences;
    private PelriDor.TzRadioButton rb_Debit;
    private PelriDor.TzButton btn_TemplateInvoice;
    private PelriDor.TzTextBox tb_Invoice;
    private PelriDor.TzWizard wizard;
    private PelriDor.TzWizardPage pageFirst;
    private PelriDor.TzWizardPage pageSecond;
    private System.Windows.Forms.Panel panelInvoices;
    private StandingOrderInvoicesGrid gridInvoices;
    private PelriDor.Line lineStandingOrderInvoices;
    private System.Windows.Forms.Panel panelMain;
    private PelriDor.TzLabel lbl_StartDate;
    private PelriDor.TzTextBox de_AmountKC;
    private PelriDor.TzDateTimePicker dtp_StartDate;
    private System.Windows.Forms.Panel panelLine;
    private System.Windows.Forms.Panel panelType;
    private PelriDor.TzRadioButton rb_StandingOrder;
    private PelriDor.TzRadioButton rb_PayOff;
    private System.Windows.Forms.Panel panelDebitCredit;
    private PelriDor.TzLabel lbl_InvoiceText;
    private PelriDor.TzComboBox cb_CurrencyFC;
    private PelriDor.TzTextBox de_AmountFC;
    private PelriDor.TzLabel lbl_AmountFC;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panelAmountFC;
    private System.Windows.Forms.Panel panelAmountKC;
    private PelriDor.TzLabel lbl_CurrencyKC;
    private System.Windows.Forms.Panel panel1;
    private PelriDor.TzCheckBox chb_Rate;
    private PelriDor.TzLabel lbl_AmountKC;
    private PelriDor.TzTextBox de_Rate;
    private PelriDor.TzLabel lbl_CurrencyFC;
    private PelriDor.TzComboBox cb_CurrencyKC;
  }
}
