using System;
using System.Drawing;
using System.Windows.Forms;

using PelvaTor.Controls;

using PelriDor;

namespace PelvaTor
{
   partial class TzFormReconcilationPaymentRun
   {
      private System.ComponentModel.IContainer components;
      protected TzPanel panelHeader;
      protected TzTextBox tb_DocType;
      protected TzLabel lbl_DocType;
      protected TzLinkLabel lbl_DocNumber;
      protected TzNumRangeButtonEdit be_NumberRange;
      protected TzLabel lbl_Date;
      protected TzDateTimeJoker dtp_DocumentDate;
      protected TzPopupAlwaysButton btn_SaveTransaction;
      private TzGrid gridInvoice;
      protected TzLabel lbl_ValueDate;
      protected TzDateTimeJoker dtp_ValueDate;
      private TzLabel lbl_Text;
      private TzTextBox tb_Text;
      protected TzLabel lbl_Difference;
      protected TzTextBox tb_Difference;
      protected TzCheckBox chb_ExchangeRate;
      private TzTextBox de_Rate;
      private ToPayControl toPayControl;
      private TzLabel lbl_Fee;
      private TzTextBox de_Fee;
      private TzRadioButton rb_Creditor;
      private TzRadioButton rb_Debtor;
      protected TzPopupAlwaysButton btn_Cancel;
      private Panel panelGrid;
      private Panel panelHidden;
      private TzLabel lbl_Total;
      private TzTextBox de_Total;
      private Panel3D panel3D1;
      private ErrorProvider errorProvider;
      private Panel panelBottom;
      private Panel panelAccountAssignment;
      private TzLabel lbl_AccountAssignment;
      private AccountButtonEdit be_WriteOffAccount;
      private AccountButtonEdit be_DiscountAccount;

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.gridInvoice = new TzGrid();
         this.panelHeader = new TzPanel();
         this.lbl_Total = new TzLabel();
         this.de_Total = new TzTextBox();
         this.rb_Debtor = new TzRadioButton();
         this.rb_Creditor = new TzRadioButton();
         this.panelHidden = new Panel();
         this.dtp_DocumentDate = new TzDateTimeJoker();
         this.lbl_Date = new TzLabel();
         this.dtp_ValueDate = new TzDateTimeJoker();
         this.lbl_ValueDate = new TzLabel();
         this.tb_Text = new TzTextBox();
         this.lbl_Text = new TzLabel();
         this.lbl_Fee = new TzLabel();
         this.de_Fee = new TzTextBox();
         this.chb_ExchangeRate = new TzCheckBox();
         this.de_Rate = new TzTextBox();
         this.lbl_Difference = new TzLabel();
         this.tb_Difference = new TzTextBox();
         this.tb_DocType = new TzTextBox();
         this.lbl_DocType = new TzLabel();
         this.lbl_DocNumber = new TzLinkLabel();
         this.be_NumberRange = new TzNumRangeButtonEdit();
         this.btn_Cancel = new TzPopupAlwaysButton();
         this.btn_SaveTransaction = new TzPopupAlwaysButton();
         this.toPayControl = new ToPayControl();
         this.panelGrid = new Panel();
         this.panel3D1 = new Panel3D();
         this.errorProvider = new ErrorProvider(this.components);
         this.panelBottom = new Panel();
         this.panelAccountAssignment = new Panel();
         this.lbl_AccountAssignment = new TzLabel();
         this.be_WriteOffAccount = new AccountButtonEdit();
         this.be_DiscountAccount = new AccountButtonEdit();
         ((System.ComponentModel.ISupportInitialize)(this.gridInvoice)).BeginInit();
         this.panelHeader.SuspendLayout();
         this.panelHidden.SuspendLayout();
         this.panelGrid.SuspendLayout();
         this.panel3D1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         this.panelBottom.SuspendLayout();
         this.panelAccountAssignment.SuspendLayout();
         this.SuspendLayout();
         // 
         // gridInvoice
         // 
         this.gridInvoice.ActivateFirstCellOnEnter = true;
         this.gridInvoice.AllowDelete = true;
         this.gridInvoice.AllowDrop = true;
         this.gridInvoice.AllowFiltering = true;
         this.gridInvoice.AllowMultiSelect = true;
         this.gridInvoice.BackColor = Color.White;
         this.gridInvoice.BorderColor = Color.Black;
         this.gridInvoice.BorderStyle = BorderStyle.FixedSingle;
         this.gridInvoice.CanAddNewRow = false;
         this.gridInvoice.CanSearch = true;
         this.gridInvoice.ColumnBackColor = Color.LightGray;
         this.gridInvoice.ConfigActive = true;
         this.gridInvoice.ConfirmDelete = true;
         this.gridInvoice.CopyCellVisibleWhenCreateNewRow = false;
         this.gridInvoice.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
         this.gridInvoice.Dock = DockStyle.Fill;
         this.gridInvoice.DoNotShowCaptionCreateNewRow = false;
         this.gridInvoice.FirstVisibleRowNumber = 0;
         this.gridInvoice.LineColor = Color.LightGray;
         this.gridInvoice.Location = new Point(8, 8);
         this.gridInvoice.Name = "gridInvoice";
         this.gridInvoice.ReadOnly = false;
         this.gridInvoice.RowsCount = 0;
         this.gridInvoice.RowsCountToSendRequest = 5;
         this.gridInvoice.ShowExportExcel = true;
         this.gridInvoice.Size = new Size(968, 121);
         this.gridInvoice.Sortable = true;
         this.gridInvoice.TabIndex = 1;
         this.gridInvoice.UnFocusedSelectedColor = Color.Gray;
         this.gridInvoice.VirtualSorting = false;
         this.gridInvoice.SelectedIndexChanged += new RowEventHandler(this.gridInvoice_SelectedIndexChanged);
         // 
         // panelHeader
         // 
         this.panelHeader.Controls.Add(this.lbl_Total);
         this.panelHeader.Controls.Add(this.de_Total);
         this.panelHeader.Controls.Add(this.rb_Debtor);
         this.panelHeader.Controls.Add(this.rb_Creditor);
         this.panelHeader.Controls.Add(this.panelHidden);
         this.panelHeader.Controls.Add(this.lbl_Fee);
         this.panelHeader.Controls.Add(this.de_Fee);
         this.panelHeader.Controls.Add(this.chb_ExchangeRate);
         this.panelHeader.Controls.Add(this.de_Rate);
         this.panelHeader.Controls.Add(this.lbl_Difference);
         this.panelHeader.Controls.Add(this.tb_Difference);
         this.panelHeader.Controls.Add(this.tb_DocType);
         this.panelHeader.Controls.Add(this.lbl_DocType);
         this.panelHeader.Controls.Add(this.lbl_DocNumber);
         this.panelHeader.Controls.Add(this.be_NumberRange);
         this.panelHeader.Dock = DockStyle.Top;
         this.panelHeader.Location = new Point(0, 0);
         this.panelHeader.Name = "panelHeader";
         this.panelHeader.Size = new Size(984, 78);
         this.panelHeader.TabIndex = 0;
         // 
         // lbl_Total
         // 
         this.lbl_Total.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.lbl_Total.AutoEllipsis = true;
         this.lbl_Total.Location = new Point(752, 7);
         this.lbl_Total.Name = "lbl_Total";
         this.lbl_Total.Size = new Size(120, 20);
         this.lbl_Total.TabIndex = 42;
         this.lbl_Total.Text = "Total";
         this.lbl_Total.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_Total.TextID = 0;
         this.lbl_Total.TooltipText = "";
         // 
         // de_Total
         // 
         this.de_Total.AllowPaste = true;
         this.de_Total.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.de_Total.InputType = TzInputType.decimal_nosign;
         this.de_Total.Location = new Point(875, 8);
         this.de_Total.MaxLength = 4000;
         this.de_Total.Name = "de_Total";
         this.de_Total.ReadOnly = true;
         this.de_Total.Size = new Size(100, 20);
         this.de_Total.TabIndex = 43;
         this.de_Total.TabStop = false;
         this.de_Total.Text = "0,00";
         this.de_Total.TextAlign = HorizontalAlignment.Right;
         this.de_Total.WithTooltip = true;
         // 
         // rb_Debtor
         // 
         this.rb_Debtor.AutoSize = true;
         this.rb_Debtor.Location = new Point(228, 8);
         this.rb_Debtor.Name = "rb_Debtor";
         this.rb_Debtor.Size = new Size(57, 17);
         this.rb_Debtor.TabIndex = 39;
         this.rb_Debtor.Text = "Debtor";
         this.rb_Debtor.TextID = 0;
         this.rb_Debtor.UseVisualStyleBackColor = true;
         this.rb_Debtor.CheckedChanged += new EventHandler(this.rb_DebtorCreditor_CheckedChanged);
         // 
         // rb_Creditor
         // 
         this.rb_Creditor.AutoSize = true;
         this.rb_Creditor.Location = new Point(228, 31);
         this.rb_Creditor.Name = "rb_Creditor";
         this.rb_Creditor.Size = new Size(61, 17);
         this.rb_Creditor.TabIndex = 40;
         this.rb_Creditor.Text = "Creditor";
         this.rb_Creditor.TextID = 0;
         this.rb_Creditor.UseVisualStyleBackColor = true;
         this.rb_Creditor.CheckedChanged += new EventHandler(this.rb_DebtorCreditor_CheckedChanged);
         // 
         // panelHidden
         // 
         this.panelHidden.Controls.Add(this.dtp_DocumentDate);
         this.panelHidden.Controls.Add(this.lbl_Date);
         this.panelHidden.Controls.Add(this.dtp_ValueDate);
         this.panelHidden.Controls.Add(this.lbl_ValueDate);
         this.panelHidden.Controls.Add(this.tb_Text);
         this.panelHidden.Controls.Add(this.lbl_Text);
         this.panelHidden.Location = new Point(200, 8);
         this.panelHidden.Name = "panelHidden";
         this.panelHidden.Size = new Size(14, 51);
         this.panelHidden.TabIndex = 41;
         // 
         // dtp_DocumentDate
         // 
         this.dtp_DocumentDate.AllowSetValueBeyondMinimumMaximumValues = false;
         this.dtp_DocumentDate.ButtonVisible = false;
         this.dtp_DocumentDate.Location = new Point(94, 3);
         this.dtp_DocumentDate.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
         this.dtp_DocumentDate.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
         this.dtp_DocumentDate.Name = "dtp_DocumentDate";
         this.dtp_DocumentDate.ReadOnly = false;
         this.dtp_DocumentDate.Size = new Size(96, 20);
         this.dtp_DocumentDate.TabIndex = 7;
         this.dtp_DocumentDate.Value = new DateTime(2008, 11, 17, 0, 0, 0, 0);
         this.dtp_DocumentDate.Visible = false;
         // 
         // lbl_Date
         // 
         this.lbl_Date.AutoEllipsis = true;
         this.lbl_Date.Location = new Point(50, 3);
         this.lbl_Date.Name = "lbl_Date";
         this.lbl_Date.Size = new Size(38, 20);
         this.lbl_Date.TabIndex = 6;
         this.lbl_Date.Text = "Date";
         this.lbl_Date.TextAlign = ContentAlignment.MiddleRight;
         this.lbl_Date.TextID = 0;
         this.lbl_Date.TooltipText = "";
         this.lbl_Date.Visible = false;
         // 
         // dtp_ValueDate
         // 
         this.dtp_ValueDate.AllowSetValueBeyondMinimumMaximumValues = false;
         this.dtp_ValueDate.ButtonVisible = false;
         this.dtp_ValueDate.Location = new Point(94, 3);
         this.dtp_ValueDate.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
         this.dtp_ValueDate.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
         this.dtp_ValueDate.Name = "dtp_ValueDate";
         this.dtp_ValueDate.ReadOnly = false;
         this.dtp_ValueDate.Size = new Size(96, 20);
         this.dtp_ValueDate.TabIndex = 9;
         this.dtp_ValueDate.Value = new DateTime(2008, 11, 17, 0, 0, 0, 0);
         this.dtp_ValueDate.Visible = false;
         // 
         // lbl_ValueDate
         // 
         this.lbl_ValueDate.AutoEllipsis = true;
         this.lbl_ValueDate.Location = new Point(8, 3);
         this.lbl_ValueDate.Name = "lbl_ValueDate";
         this.lbl_ValueDate.Size = new Size(80, 20);
         this.lbl_ValueDate.TabIndex = 8;
         this.lbl_ValueDate.Text = "Value date";
         this.lbl_ValueDate.TextAlign = ContentAlignment.MiddleRight;
         this.lbl_ValueDate.TextID = 0;
         this.lbl_ValueDate.TooltipText = "";
         this.lbl_ValueDate.Visible = false;
         // 
         // tb_Text
         // 
         this.tb_Text.AllowPaste = true;
         this.tb_Text.Location = new Point(94, 27);
         this.tb_Text.MaxLength = 4000;
         this.tb_Text.Name = "tb_Text";
         this.tb_Text.Size = new Size(96, 20);
         this.tb_Text.TabIndex = 5;
         this.tb_Text.Visible = false;
         this.tb_Text.WithTooltip = true;
         // 
         // lbl_Text
         // 
         this.lbl_Text.AutoEllipsis = true;
         this.lbl_Text.Location = new Point(35, 23);
         this.lbl_Text.Name = "lbl_Text";
         this.lbl_Text.Size = new Size(53, 21);
         this.lbl_Text.TabIndex = 4;
         this.lbl_Text.Text = "Text";
         this.lbl_Text.TextAlign = ContentAlignment.MiddleRight;
         this.lbl_Text.TextID = 0;
         this.lbl_Text.TooltipText = "";
         this.lbl_Text.Visible = false;
         // 
         // lbl_Fee
         // 
         this.lbl_Fee.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.lbl_Fee.AutoEllipsis = true;
         this.lbl_Fee.Location = new Point(752, 53);
         this.lbl_Fee.Name = "lbl_Fee";
         this.lbl_Fee.Size = new Size(120, 20);
         this.lbl_Fee.TabIndex = 37;
         this.lbl_Fee.Text = "Fee";
         this.lbl_Fee.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_Fee.TextID = 0;
         this.lbl_Fee.TooltipText = "";
         // 
         // de_Fee
         // 
         this.de_Fee.AllowPaste = true;
         this.de_Fee.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.de_Fee.InputType = TzInputType.decimal_nosign;
         this.de_Fee.Location = new Point(875, 52);
         this.de_Fee.MaxLength = 4000;
         this.de_Fee.Name = "de_Fee";
         this.de_Fee.ReadOnly = true;
         this.de_Fee.Size = new Size(100, 20);
         this.de_Fee.TabIndex = 38;
         this.de_Fee.TabStop = false;
         this.de_Fee.Text = "0,00";
         this.de_Fee.TextAlign = HorizontalAlignment.Right;
         this.de_Fee.WithTooltip = true;
         // 
         // chb_ExchangeRate
         // 
         this.chb_ExchangeRate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.chb_ExchangeRate.CheckAlign = ContentAlignment.MiddleRight;
         this.chb_ExchangeRate.Checked = true;
         this.chb_ExchangeRate.CheckState = CheckState.Checked;
         this.chb_ExchangeRate.Location = new Point(752, 31);
         this.chb_ExchangeRate.Name = "chb_ExchangeRate";
         this.chb_ExchangeRate.Size = new Size(116, 20);
         this.chb_ExchangeRate.TabIndex = 17;
         this.chb_ExchangeRate.TabStop = false;
         this.chb_ExchangeRate.Text = "Ex.Rate";
         this.chb_ExchangeRate.TextID = 0;
         this.chb_ExchangeRate.CheckedChanged += new EventHandler(this.chb_ExchangeRate_CheckedChanged);
         // 
         // de_Rate
         // 
         this.de_Rate.AllowPaste = true;
         this.de_Rate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.de_Rate.Enabled = false;
         this.de_Rate.InputType = TzInputType.rate;
         this.de_Rate.Location = new Point(875, 30);
         this.de_Rate.MaxLength = 4000;
         this.de_Rate.Name = "de_Rate";
         this.de_Rate.Size = new Size(100, 20);
         this.de_Rate.TabIndex = 18;
         this.de_Rate.TextAlign = HorizontalAlignment.Right;
         this.de_Rate.WithTooltip = true;
         // 
         // lbl_Difference
         // 
         this.lbl_Difference.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.lbl_Difference.AutoEllipsis = true;
         this.lbl_Difference.ForeColor = Color.Red;
         this.lbl_Difference.Location = new Point(503, 9);
         this.lbl_Difference.Name = "lbl_Difference";
         this.lbl_Difference.Size = new Size(120, 20);
         this.lbl_Difference.TabIndex = 19;
         this.lbl_Difference.Text = "Difference";
         this.lbl_Difference.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_Difference.TextID = 0;
         this.lbl_Difference.TooltipText = "";
         // 
         // tb_Difference
         // 
         this.tb_Difference.AllowPaste = true;
         this.tb_Difference.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.tb_Difference.InputType = TzInputType.decimal_nosign;
         this.tb_Difference.Location = new Point(626, 9);
         this.tb_Difference.MaxLength = 4000;
         this.tb_Difference.Name = "tb_Difference";
         this.tb_Difference.ReadOnly = true;
         this.tb_Difference.Size = new Size(100, 20);
         this.tb_Difference.TabIndex = 20;
         this.tb_Difference.TabStop = false;
         this.tb_Difference.Text = "0,00";
         this.tb_Difference.TextAlign = HorizontalAlignment.Right;
         this.tb_Difference.WithTooltip = true;
         // 
         // tb_DocType
         // 
         this.tb_DocType.AllowPaste = true;
         this.tb_DocType.Location = new Point(68, 8);
         this.tb_DocType.MaxLength = 2;
         this.tb_DocType.Name = "tb_DocType";
         this.tb_DocType.Size = new Size(100, 20);
         this.tb_DocType.TabIndex = 1;
         this.tb_DocType.WithTooltip = true;
         // 
         // lbl_DocType
         // 
         this.lbl_DocType.AutoEllipsis = true;
         this.lbl_DocType.Location = new Point(8, 8);
         this.lbl_DocType.Name = "lbl_DocType";
         this.lbl_DocType.Size = new Size(56, 20);
         this.lbl_DocType.TabIndex = 0;
         this.lbl_DocType.Text = "Doc.-Grp";
         this.lbl_DocType.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_DocType.TextID = 0;
         this.lbl_DocType.TooltipText = "";
         // 
         // lbl_DocNumber
         // 
         this.lbl_DocNumber.FlatStyle = FlatStyle.System;
         this.lbl_DocNumber.LinkBehavior = LinkBehavior.HoverUnderline;
         this.lbl_DocNumber.LinkColor = Color.Black;
         this.lbl_DocNumber.Location = new Point(8, 30);
         this.lbl_DocNumber.Name = "lbl_DocNumber";
         this.lbl_DocNumber.Size = new Size(56, 20);
         this.lbl_DocNumber.TabIndex = 2;
         this.lbl_DocNumber.TabStop = true;
         this.lbl_DocNumber.Text = "No.";
         this.lbl_DocNumber.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_DocNumber.TextID = 0;
         // 
         // be_NumberRange
         // 
         this.be_NumberRange.ButtonText = "...";
         this.be_NumberRange.ButtonWidth = 25;
         this.be_NumberRange.ButtonWidthPercent = 20;
         this.be_NumberRange.Caption = "Number Ranges";
         this.be_NumberRange.DefaultColumnIndex = 0;
         this.be_NumberRange.DefaultValue = null;
         this.be_NumberRange.EditStyle = TzButtonEditStyle.DropDown;
         this.be_NumberRange.EditText = "";
         this.be_NumberRange.FixedButton = false;
         this.be_NumberRange.FlatStyle = FlatStyle.System;
         this.be_NumberRange.IsBindingGrid = false;
         this.be_NumberRange.Location = new Point(68, 30);
         this.be_NumberRange.Name = "be_NumberRange";
         this.be_NumberRange.ReadOnly = false;
         this.be_NumberRange.Selectable = true;
         this.be_NumberRange.SelectedItem = null;
         this.be_NumberRange.Size = new Size(126, 22);
         this.be_NumberRange.TabIndex = 3;
         this.be_NumberRange.UpdateDataHandler = null;
         this.be_NumberRange.Value = null;
         // 
         // btn_Cancel
         // 
         this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btn_Cancel.BackColor = SystemColors.Control;
         this.btn_Cancel.DialogResult = DialogResult.Cancel;
         this.btn_Cancel.Location = new Point(874, 8);
         this.btn_Cancel.Name = "btn_Cancel";
         this.btn_Cancel.Size = new Size(100, 22);
         this.btn_Cancel.TabIndex = 41;
         this.btn_Cancel.TabStop = false;
         this.btn_Cancel.Text = "Cancel";
         this.btn_Cancel.TextID = 0;
         this.btn_Cancel.TooltipText = "";
         this.btn_Cancel.UseVisualStyleBackColor = false;
         // 
         // btn_SaveTransaction
         // 
         this.btn_SaveTransaction.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btn_SaveTransaction.BackColor = SystemColors.Control;
         this.btn_SaveTransaction.Location = new Point(768, 8);
         this.btn_SaveTransaction.Name = "btn_SaveTransaction";
         this.btn_SaveTransaction.Size = new Size(100, 22);
         this.btn_SaveTransaction.TabIndex = 21;
         this.btn_SaveTransaction.TabStop = false;
         this.btn_SaveTransaction.Text = "Save";
         this.btn_SaveTransaction.TextID = 0;
         this.btn_SaveTransaction.TooltipText = "";
         this.btn_SaveTransaction.UseVisualStyleBackColor = false;
         this.btn_SaveTransaction.Click += new EventHandler(this.btn_SaveTransaction_Click);
         // 
         // toPayControl
         // 
         this.toPayControl.Dock = DockStyle.Left;
         this.toPayControl.Enabled = false;
         this.toPayControl.Location = new Point(0, 0);
         this.toPayControl.Name = "toPayControl";
         this.toPayControl.Size = new Size(612, 108);
         this.toPayControl.TabIndex = 2;
         // 
         // panelGrid
         // 
         this.panelGrid.Controls.Add(this.gridInvoice);
         this.panelGrid.Dock = DockStyle.Fill;
         this.panelGrid.Location = new Point(0, 78);
         this.panelGrid.Name = "panelGrid";
         this.panelGrid.Padding = new Padding(8);
         this.panelGrid.Size = new Size(984, 137);
         this.panelGrid.TabIndex = 4;
         // 
         // panel3D1
         // 
         this.panel3D1.Controls.Add(this.btn_Cancel);
         this.panel3D1.Controls.Add(this.btn_SaveTransaction);
         this.panel3D1.Dock = DockStyle.Bottom;
         this.panel3D1.Location = new Point(0, 323);
         this.panel3D1.Name = "panel3D1";
         this.panel3D1.Size = new Size(984, 38);
         this.panel3D1.TabIndex = 44;
         // 
         // errorProvider
         // 
         this.errorProvider.ContainerControl = this;
         // 
         // panelBottom
         // 
         this.panelBottom.Controls.Add(this.panelAccountAssignment);
         this.panelBottom.Controls.Add(this.toPayControl);
         this.panelBottom.Dock = DockStyle.Bottom;
         this.panelBottom.Location = new Point(0, 215);
         this.panelBottom.Name = "panelBottom";
         this.panelBottom.Size = new Size(984, 108);
         this.panelBottom.TabIndex = 45;
         // 
         // panelAccountAssignment
         // 
         this.panelAccountAssignment.Controls.Add(this.lbl_AccountAssignment);
         this.panelAccountAssignment.Controls.Add(this.be_WriteOffAccount);
         this.panelAccountAssignment.Controls.Add(this.be_DiscountAccount);
         this.panelAccountAssignment.Dock = DockStyle.Fill;
         this.panelAccountAssignment.Location = new Point(612, 0);
         this.panelAccountAssignment.Name = "panelAccountAssignment";
         this.panelAccountAssignment.Size = new Size(372, 108);
         this.panelAccountAssignment.TabIndex = 3;
         // 
         // lbl_AccountAssignment
         // 
         this.lbl_AccountAssignment.AutoEllipsis = true;
         this.lbl_AccountAssignment.Location = new Point(6, 8);
         this.lbl_AccountAssignment.Name = "lbl_AccountAssignment";
         this.lbl_AccountAssignment.Size = new Size(200, 20);
         this.lbl_AccountAssignment.TabIndex = 25;
         this.lbl_AccountAssignment.Text = "Account assignment";
         this.lbl_AccountAssignment.TextAlign = ContentAlignment.MiddleLeft;
         this.lbl_AccountAssignment.TextID = 0;
         this.lbl_AccountAssignment.TooltipText = "";
         // 
         // be_WriteOffAccount
         // 
         this.be_WriteOffAccount.ButtonText = "";
         this.be_WriteOffAccount.ButtonWidth = 20;
         this.be_WriteOffAccount.Caption = "WriteOff Accounts";
         this.be_WriteOffAccount.DefaultDrawingText = null;
         this.be_WriteOffAccount.EditStyle = TableButtonEditStyle.DropDownList;
         this.be_WriteOffAccount.EditText = "";
         this.be_WriteOffAccount.FixedButton = false;
         this.be_WriteOffAccount.FlatStyle = FlatStyle.System;
         this.be_WriteOffAccount.HintMessage = "";
         this.be_WriteOffAccount.IsEnableOwnerWindow = false;
         this.be_WriteOffAccount.Location = new Point(6, 55);
         this.be_WriteOffAccount.MinimumSize = new Size(22, 22);
         this.be_WriteOffAccount.Name = "be_WriteOffAccount";
         this.be_WriteOffAccount.ReadOnly = false;
         this.be_WriteOffAccount.ShowUpDown = true;
         this.be_WriteOffAccount.Size = new Size(200, 22);
         this.be_WriteOffAccount.SortedColumn = "code";
         this.be_WriteOffAccount.TabIndex = 24;
         this.be_WriteOffAccount.Value = null;
         // 
         // be_DiscountAccount
         // 
         this.be_DiscountAccount.ButtonText = "";
         this.be_DiscountAccount.ButtonWidth = 20;
         this.be_DiscountAccount.Caption = "Discount Accouns";
         this.be_DiscountAccount.DefaultDrawingText = null;
         this.be_DiscountAccount.EditStyle = TableButtonEditStyle.DropDownList;
         this.be_DiscountAccount.EditText = "";
         this.be_DiscountAccount.FixedButton = false;
         this.be_DiscountAccount.FlatStyle = FlatStyle.System;
         this.be_DiscountAccount.HintMessage = "";
         this.be_DiscountAccount.IsEnableOwnerWindow = false;
         this.be_DiscountAccount.Location = new Point(6, 31);
         this.be_DiscountAccount.MinimumSize = new Size(22, 22);
         this.be_DiscountAccount.Name = "be_DiscountAccount";
         this.be_DiscountAccount.ReadOnly = false;
         this.be_DiscountAccount.ShowUpDown = true;
         this.be_DiscountAccount.Size = new Size(200, 22);
         this.be_DiscountAccount.SortedColumn = "code";
         this.be_DiscountAccount.TabIndex = 23;
         this.be_DiscountAccount.Value = null;
         // 
         // TzFormReconcilationPaymentRun
         // 
         this.AcceptButton = this.btn_SaveTransaction;
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.btn_Cancel;
         this.ClientSize = new Size(984, 361);
         this.Controls.Add(this.panelGrid);
         this.Controls.Add(this.panelBottom);
         this.Controls.Add(this.panelHeader);
         this.Controls.Add(this.panel3D1);
         this.MinimumSize = new Size(1000, 400);
         this.Name = "TzFormReconcilationPaymentRun";
         this.Text = "Create payment run for reconciliation";
         ((System.ComponentModel.ISupportInitialize)(this.gridInvoice)).EndInit();
         this.panelHeader.ResumeLayout(false);
         this.panelHeader.PerformLayout();
         this.panelHidden.ResumeLayout(false);
         this.panelHidden.PerformLayout();
         this.panelGrid.ResumeLayout(false);
         this.panel3D1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         this.panelBottom.ResumeLayout(false);
         this.panelAccountAssignment.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
