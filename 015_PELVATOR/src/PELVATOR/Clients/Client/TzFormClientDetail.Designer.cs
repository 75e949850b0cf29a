namespace PelvaTor
{
    public partial class TzFormClientDetail
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("General settings");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Reporting");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("TAX settings");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("XML backup settings");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Other settings");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Settings", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Inbox");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Scan");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("EInvoices");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Docuware light");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Document management", new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Remarks");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Security");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Banks Settings");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Client details", new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14});
            lbl_LastTimestamp = new PelriDor.TzLabel();
            tb_LasttimeStamp = new PelriDor.TzTextBox();
            lbl_BackupTS = new PelriDor.TzLabel();
            tb_BackupTS = new PelriDor.TzTextBox();
            lbl_Mandalink = new PelriDor.TzLabel();
            tb_MandalinkDate = new PelriDor.TzTextBox();
            chb_mandalink = new PelriDor.TzCheckBox();
            line_Mandalink = new PelriDor.Line();
            chb_VatRounded = new PelriDor.TzCheckBox();
            chb_DiscountRounded = new PelriDor.TzCheckBox();
            chb_KCRounded = new PelriDor.TzCheckBox();
            line_Rounding = new PelriDor.Line();
            tb_ClientNum = new PelriDor.TzTextBox();
            groupBox1 = new PelriDor.TzGroupBox();
            rb_VATPaymentBased = new PelriDor.TzRadioButton();
            rb_VATAgreed = new PelriDor.TzRadioButton();
            line_Settings = new PelriDor.Line();
            cb_KeyLanguage = new PelriDor.TzComboBox();
            lbl_ClientLanguage = new PelriDor.TzLabel();
            cb_KeyCurrency = new PelriDor.TzComboBox();
            lbl_KeyCurrency = new PelriDor.TzLabel();
            cb_KeyCountry = new PelriDor.TzComboBox();
            lbl_HomeCountry = new PelriDor.TzLabel();
            chb_TemplateClient = new PelriDor.TzCheckBox();
            line_TaxSettings = new PelriDor.Line();
            lbl_VATNumber = new PelriDor.TzLabel();
            tb_VATNumber = new PelriDor.TzTextBox();
            chb_VATSimplified = new PelriDor.TzCheckBox();
            chb_VATRequired = new PelriDor.TzCheckBox();
            tb_Zip = new PelriDor.TzTextBox();
            tb_Telephone = new PelriDor.TzTextBox();
            lbl_Telephone = new PelriDor.TzLabel();
            tb_ContactPerson = new PelriDor.TzTextBox();
            tb_City = new PelriDor.TzTextBox();
            lbl_ContactPerson = new PelriDor.TzLabel();
            lbl_City = new PelriDor.TzLabel();
            tb_Street = new PelriDor.TzTextBox();
            tb_Name = new PelriDor.TzTextBox();
            lbl_Zip = new PelriDor.TzLabel();
            lbl_Address = new PelriDor.TzLabel();
            lbl_Name = new PelriDor.TzLabel();
            lbl_ClientNumber = new PelriDor.TzLabel();
            line_GeneralAttributes = new PelriDor.Line();
            lbl_ClientName = new PelriDor.TzLabel();
            btn_Cancel = new PelriDor.TzButton();
            btn_Save = new PelriDor.TzButton();
            rb_BackupNever = new PelriDor.TzRadioButton();
            rb_BackupWhenChanged = new PelriDor.TzRadioButton();
            rb_BackupAlways = new PelriDor.TzRadioButton();
            ln_BackupSettings = new PelriDor.Line();
            gb_Backup = new PelriDor.TzGroupBox();
            line_Reporting = new PelriDor.Line();
            chb_CUseFreePartyNum = new PelriDor.TzCheckBox();
            chb_CUseFreeInvoiceNum = new PelriDor.TzCheckBox();
            lbl_UseFreeParty = new PelriDor.TzLabel();
            lbl_UseFreeInvoice = new PelriDor.TzLabel();
            chb_DUseFreePartyNum = new PelriDor.TzCheckBox();
            chb_DUseFreeInvoiceNum = new PelriDor.TzCheckBox();
            lbl_Debtor = new PelriDor.TzLabel();
            lbl_Creditor = new PelriDor.TzLabel();
            line1 = new PelriDor.Line();
            tlpGeneral = new System.Windows.Forms.TableLayoutPanel();
            lbl_UID = new PelriDor.TzLabel();
            lbl_LEI = new PelriDor.TzLabel();
            tb_UID = new PelriDor.TzTextBox();
            tb_LEI = new PelriDor.TzTextBox();
            chb_VATPaymentBased = new PelriDor.TzCheckBox();
            lbl_Tag = new PelriDor.TzLabel();
            tb_Tag = new PelriDor.TzTextBox();
            lbl_Creditor2 = new PelriDor.TzLabel();
            lbl_Debtor2 = new PelriDor.TzLabel();
            chb_IncSalesInvFreeNum = new PelriDor.TzCheckBox();
            lbl_UniqueIncremental = new PelriDor.TzLabel();
            chb_IncPurchaseInvFreeNum = new PelriDor.TzCheckBox();
            line_InvoiceFreeNum = new PelriDor.Line();
            line2 = new PelriDor.Line();
            chb_UpdateDailyRates = new PelriDor.TzCheckBox();
            line_DailyRates = new PelriDor.Line();
            chb_AddMissingCCPosting = new PelriDor.TzCheckBox();
            chb_showAllTransactions = new PelriDor.TzCheckBox();
            line_GeneralLager = new PelriDor.Line();
            chb_ControlISOCodes = new PelriDor.TzCheckBox();
            line_Control_ISO = new PelriDor.Line();
            gb_DocuwareAction = new PelriDor.TzGroupBox();
            rb_DocuwareOpenDownload = new PelriDor.TzRadioButton();
            rb_DocuwareDownload = new PelriDor.TzRadioButton();
            rb_DocuwareOpen = new PelriDor.TzRadioButton();
            lineDocuware = new PelriDor.Line();
            gb_EInvoiceInbox = new PelriDor.TzGroupBox();
            tb_EInvoiceInbox = new PelriDor.TzTextBox();
            btn_EInvoiceInbox = new PelriDor.TzButton();
            lineEInvoice = new PelriDor.Line();
            gb_EInvoiceCredentials = new PelriDor.TzGroupBox();
            btn_CheckConnection = new PelriDor.TzButton();
            lbl_UserName = new PelriDor.TzLabel();
            tb_userName = new System.Windows.Forms.TextBox();
            lbl_Password = new PelriDor.TzLabel();
            tb_AccountNum = new System.Windows.Forms.TextBox();
            tb_password = new System.Windows.Forms.TextBox();
            lbl_AccountNum = new PelriDor.TzLabel();
            gb_EInvoiceProvider = new PelriDor.TzGroupBox();
            rb_SIX = new PelriDor.TzRadioButton();
            rb_PostFinance = new PelriDor.TzRadioButton();
            lineTordaVo = new PelriDor.Line();
            chb_ActivateScan = new PelriDor.TzCheckBox();
            chb_UseEInvoice = new PelriDor.TzCheckBox();
            chb_UseDocuware = new PelriDor.TzCheckBox();
            tb_Remarks = new System.Windows.Forms.RichTextBox();
            lineAPI = new PelriDor.Line();
            chb_UsePassInAPI = new PelriDor.TzCheckBox();
            chb_ClientPassKey = new PelriDor.TzCheckBox();
            btn_SetPassKey = new PelriDor.TzButton();
            tb_ClientPass2 = new System.Windows.Forms.TextBox();
            lbl_VerifyPassword = new PelriDor.TzLabel();
            lineClientPassword = new PelriDor.Line();
            tb_ClientPass1 = new System.Windows.Forms.TextBox();
            lbl_ClientPassword = new PelriDor.TzLabel();
            panelClient = new System.Windows.Forms.Panel();
            btn_Defaults = new System.Windows.Forms.PictureBox();
            treeViewPanel = new TelbeNix.TreeViewPanel();
            other_settings = new System.Windows.Forms.Panel();
            chb_invoiceAuthorized = new PelriDor.TzCheckBox();
            line_Other = new PelriDor.Line();
            chb_AllowBookClosedFY = new PelriDor.TzCheckBox();
            chb_autoAddDiscountNotes = new PelriDor.TzCheckBox();
            line_ReceivablesPayables = new PelriDor.Line();
            general_settings = new System.Windows.Forms.Panel();
            reporting = new System.Windows.Forms.Panel();
            tax_settings = new System.Windows.Forms.Panel();
            xml_settings = new System.Windows.Forms.Panel();
            inbox = new System.Windows.Forms.ScrollableControl();
            gb_DebtorInboxPath = new PelriDor.TzGroupBox();
            tb_DebtorInboxPath = new PelriDor.TzTextBox();
            btn_DebtorInboxPath = new PelriDor.TzButton();
            gb_CreditorInboxPath = new PelriDor.TzGroupBox();
            tb_CreditorInboxPath = new PelriDor.TzTextBox();
            btn_CreditorInboxPath = new PelriDor.TzButton();
            chb_ActivateInbox = new PelriDor.TzCheckBox();
            lineInbox = new PelriDor.Line();
            tordavo = new System.Windows.Forms.Panel();
            einvoices = new System.Windows.Forms.Panel();
            docuware_light = new System.Windows.Forms.Panel();
            dwControl = new TzDWSettingsControl();
            remarks = new System.Windows.Forms.Panel();
            security = new System.Windows.Forms.Panel();
            doc_management = new System.Windows.Forms.ScrollableControl();
            dmsStoragesControl = new TelbeNix.DMS.DMSStoragesControl();
            banks_settings = new System.Windows.Forms.ScrollableControl();
            bankConnectionSettingsControl = new PelvaTor.Classes.BC.BankConnectionSettingsControl();
            settings = new System.Windows.Forms.Panel();
            panelButtons = new PelriDor.Panel3D();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gb_Backup.SuspendLayout();
            this.tlpGeneral.SuspendLayout();
            this.gb_DocuwareAction.SuspendLayout();
            this.gb_EInvoiceInbox.SuspendLayout();
            this.gb_EInvoiceCredentials.SuspendLayout();
            this.gb_EInvoiceProvider.SuspendLayout();
            this.panelClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Defaults)).BeginInit();
            this.other_settings.SuspendLayout();
            this.general_settings.SuspendLayout();
            this.reporting.SuspendLayout();
            this.tax_settings.SuspendLayout();
            this.xml_settings.SuspendLayout();
            this.inbox.SuspendLayout();
            this.gb_DebtorInboxPath.SuspendLayout();
            this.gb_CreditorInboxPath.SuspendLayout();
            this.tordavo.SuspendLayout();
            this.einvoices.SuspendLayout();
            this.docuware_light.SuspendLayout();
            this.remarks.SuspendLayout();
            this.security.SuspendLayout();
            this.doc_management.SuspendLayout();
            this.banks_settings.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanelVisible = true;
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.panelButtons);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(648, 578);
            this.toolStripContainer.LeftToolStripPanelVisible = true;
            this.toolStripContainer.RightToolStripPanelVisible = true;
            this.toolStripContainer.Size = new System.Drawing.Size(648, 601);
            this.toolStripContainer.TabIndex = 0;
            // 
            // panel_Editor
            // 
            this.panel_Editor.Controls.Add(this.treeViewPanel);
            this.panel_Editor.Controls.Add(this.panelClient);
            this.panel_Editor.Size = new System.Drawing.Size(648, 542);
            this.panel_Editor.TabIndex = 0;
            // 
            // lbl_LastTimestamp
            // 
            this.lbl_LastTimestamp.AutoEllipsis = true;
            this.lbl_LastTimestamp.ForeColor = System.Drawing.Color.Black;
            this.lbl_LastTimestamp.Location = new System.Drawing.Point(15, 49);
            this.lbl_LastTimestamp.Name = "lbl_LastTimestamp";
            this.lbl_LastTimestamp.Size = new System.Drawing.Size(131, 20);
            this.lbl_LastTimestamp.TabIndex = 44;
            this.lbl_LastTimestamp.Text = "Last Timestamp";
            this.lbl_LastTimestamp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LastTimestamp.TextID = 0;
            this.lbl_LastTimestamp.TooltipText = "";
            // 
            // tb_LasttimeStamp
            // 
            this.tb_LasttimeStamp.AllowPaste = true;
            this.tb_LasttimeStamp.Location = new System.Drawing.Point(163, 49);
            this.tb_LasttimeStamp.MaxLength = 4000;
            this.tb_LasttimeStamp.Name = "tb_LasttimeStamp";
            this.tb_LasttimeStamp.ReadOnly = true;
            this.tb_LasttimeStamp.Size = new System.Drawing.Size(142, 20);
            this.tb_LasttimeStamp.TabIndex = 45;
            this.tb_LasttimeStamp.TabStop = false;
            this.tb_LasttimeStamp.WithTooltip = true;
            // 
            // lbl_BackupTS
            // 
            this.lbl_BackupTS.AutoEllipsis = true;
            this.lbl_BackupTS.ForeColor = System.Drawing.Color.Black;
            this.lbl_BackupTS.Location = new System.Drawing.Point(15, 25);
            this.lbl_BackupTS.Name = "lbl_BackupTS";
            this.lbl_BackupTS.Size = new System.Drawing.Size(131, 20);
            this.lbl_BackupTS.TabIndex = 42;
            this.lbl_BackupTS.Text = "BackupTS";
            this.lbl_BackupTS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_BackupTS.TextID = 0;
            this.lbl_BackupTS.TooltipText = "";
            // 
            // tb_BackupTS
            // 
            this.tb_BackupTS.AllowPaste = true;
            this.tb_BackupTS.Location = new System.Drawing.Point(163, 25);
            this.tb_BackupTS.MaxLength = 4000;
            this.tb_BackupTS.Name = "tb_BackupTS";
            this.tb_BackupTS.ReadOnly = true;
            this.tb_BackupTS.Size = new System.Drawing.Size(142, 20);
            this.tb_BackupTS.TabIndex = 43;
            this.tb_BackupTS.TabStop = false;
            this.tb_BackupTS.WithTooltip = true;
            // 
            // lbl_Mandalink
            // 
            this.lbl_Mandalink.AutoEllipsis = true;
            this.lbl_Mandalink.ForeColor = System.Drawing.Color.Black;
            this.lbl_Mandalink.Location = new System.Drawing.Point(15, 128);
            this.lbl_Mandalink.Name = "lbl_Mandalink";
            this.lbl_Mandalink.Size = new System.Drawing.Size(114, 20);
            this.lbl_Mandalink.TabIndex = 22;
            this.lbl_Mandalink.Text = "Up to Date";
            this.lbl_Mandalink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Mandalink.TextID = 0;
            this.lbl_Mandalink.TooltipText = "";
            // 
            // tb_MandalinkDate
            // 
            this.tb_MandalinkDate.AllowPaste = true;
            this.tb_MandalinkDate.Location = new System.Drawing.Point(166, 128);
            this.tb_MandalinkDate.MaxLength = 4000;
            this.tb_MandalinkDate.Name = "tb_MandalinkDate";
            this.tb_MandalinkDate.ReadOnly = true;
            this.tb_MandalinkDate.Size = new System.Drawing.Size(142, 20);
            this.tb_MandalinkDate.TabIndex = 23;
            this.tb_MandalinkDate.TabStop = false;
            this.tb_MandalinkDate.WithTooltip = true;
            // 
            // chb_mandalink
            // 
            this.chb_mandalink.Checked = true;
            this.chb_mandalink.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_mandalink.ForeColor = System.Drawing.Color.Black;
            this.chb_mandalink.Location = new System.Drawing.Point(18, 108);
            this.chb_mandalink.Name = "chb_mandalink";
            this.chb_mandalink.Size = new System.Drawing.Size(269, 20);
            this.chb_mandalink.TabIndex = 21;
            this.chb_mandalink.TabStop = false;
            this.chb_mandalink.Text = "Exported to Mandalink";
            this.chb_mandalink.TextID = 0;
            this.chb_mandalink.CheckedChanged += new System.EventHandler(this.chb_mandalink_CheckedChanged);
            // 
            // line_Mandalink
            // 
            this.line_Mandalink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_Mandalink.Caption = "Mandalink Export";
            this.line_Mandalink.ForeColor = System.Drawing.Color.Blue;
            this.line_Mandalink.LineColor = System.Drawing.Color.DarkGray;
            this.line_Mandalink.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Mandalink.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Mandalink.LineWidth = 1;
            this.line_Mandalink.Location = new System.Drawing.Point(4, 88);
            this.line_Mandalink.Name = "line_Mandalink";
            this.line_Mandalink.Size = new System.Drawing.Size(387, 20);
            this.line_Mandalink.Text = "Mandalink Export";
            this.line_Mandalink.TextID = 0;
            this.line_Mandalink.UseMargin = false;
            // 
            // chb_VatRounded
            // 
            this.chb_VatRounded.Checked = true;
            this.chb_VatRounded.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_VatRounded.ForeColor = System.Drawing.Color.Black;
            this.chb_VatRounded.Location = new System.Drawing.Point(18, 64);
            this.chb_VatRounded.Name = "chb_VatRounded";
            this.chb_VatRounded.Size = new System.Drawing.Size(269, 20);
            this.chb_VatRounded.TabIndex = 19;
            this.chb_VatRounded.TabStop = false;
            this.chb_VatRounded.Text = "VAT Swiss Rounded";
            this.chb_VatRounded.TextID = 0;
            // 
            // chb_DiscountRounded
            // 
            this.chb_DiscountRounded.Checked = true;
            this.chb_DiscountRounded.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_DiscountRounded.ForeColor = System.Drawing.Color.Black;
            this.chb_DiscountRounded.Location = new System.Drawing.Point(18, 44);
            this.chb_DiscountRounded.Name = "chb_DiscountRounded";
            this.chb_DiscountRounded.Size = new System.Drawing.Size(269, 20);
            this.chb_DiscountRounded.TabIndex = 18;
            this.chb_DiscountRounded.TabStop = false;
            this.chb_DiscountRounded.Text = "Discount Swiss Rounded";
            this.chb_DiscountRounded.TextID = 0;
            // 
            // chb_KCRounded
            // 
            this.chb_KCRounded.Checked = true;
            this.chb_KCRounded.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_KCRounded.ForeColor = System.Drawing.Color.Black;
            this.chb_KCRounded.Location = new System.Drawing.Point(18, 24);
            this.chb_KCRounded.Name = "chb_KCRounded";
            this.chb_KCRounded.Size = new System.Drawing.Size(269, 20);
            this.chb_KCRounded.TabIndex = 17;
            this.chb_KCRounded.TabStop = false;
            this.chb_KCRounded.Text = "Key Currency Swiss Rounded";
            this.chb_KCRounded.TextID = 0;
            // 
            // line_Rounding
            // 
            this.line_Rounding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_Rounding.Caption = "Swiss Rounding";
            this.line_Rounding.ForeColor = System.Drawing.Color.Blue;
            this.line_Rounding.LineColor = System.Drawing.Color.DarkGray;
            this.line_Rounding.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Rounding.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Rounding.LineWidth = 1;
            this.line_Rounding.Location = new System.Drawing.Point(4, 4);
            this.line_Rounding.Name = "line_Rounding";
            this.line_Rounding.Size = new System.Drawing.Size(387, 20);
            this.line_Rounding.Text = "Swiss Rounding";
            this.line_Rounding.TextID = 0;
            this.line_Rounding.UseMargin = false;
            // 
            // tb_ClientNum
            // 
            this.tb_ClientNum.AllowPaste = true;
            this.tb_ClientNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ClientNum.Location = new System.Drawing.Point(183, 3);
            this.tb_ClientNum.MaxLength = 10;
            this.tb_ClientNum.Name = "tb_ClientNum";
            this.tb_ClientNum.Size = new System.Drawing.Size(187, 20);
            this.tb_ClientNum.TabIndex = 1;
            this.tb_ClientNum.WithTooltip = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_VATPaymentBased);
            this.groupBox1.Controls.Add(this.rb_VATAgreed);
            this.groupBox1.Location = new System.Drawing.Point(10, 124);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(149, 54);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.TextID = 0;
            this.groupBox1.Visible = false;
            // 
            // rb_VATPaymentBased
            // 
            this.rb_VATPaymentBased.Location = new System.Drawing.Point(8, 32);
            this.rb_VATPaymentBased.Name = "rb_VATPaymentBased";
            this.rb_VATPaymentBased.Size = new System.Drawing.Size(138, 20);
            this.rb_VATPaymentBased.TabIndex = 1;
            this.rb_VATPaymentBased.Text = "VAT Payment Based";
            this.rb_VATPaymentBased.TextID = 0;
            // 
            // rb_VATAgreed
            // 
            this.rb_VATAgreed.Checked = true;
            this.rb_VATAgreed.Location = new System.Drawing.Point(8, 8);
            this.rb_VATAgreed.Name = "rb_VATAgreed";
            this.rb_VATAgreed.Size = new System.Drawing.Size(135, 20);
            this.rb_VATAgreed.TabIndex = 0;
            this.rb_VATAgreed.Text = "VAT Agreed";
            this.rb_VATAgreed.TextID = 0;
            // 
            // line_Settings
            // 
            this.line_Settings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_Settings.Caption = "Key Data and Settings";
            this.line_Settings.ForeColor = System.Drawing.Color.Blue;
            this.line_Settings.LineColor = System.Drawing.Color.DarkGray;
            this.line_Settings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Settings.LineWidth = 1;
            this.line_Settings.Location = new System.Drawing.Point(4, 255);
            this.line_Settings.Name = "line_Settings";
            this.line_Settings.Size = new System.Drawing.Size(387, 20);
            this.line_Settings.Text = "Key Data and Settings";
            this.line_Settings.TextID = 0;
            this.line_Settings.UseMargin = false;
            // 
            // cb_KeyLanguage
            // 
            this.cb_KeyLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_KeyLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_KeyLanguage.IsLocalizableItems = true;
            this.cb_KeyLanguage.Location = new System.Drawing.Point(195, 349);
            this.cb_KeyLanguage.Name = "cb_KeyLanguage";
            this.cb_KeyLanguage.Size = new System.Drawing.Size(187, 21);
            this.cb_KeyLanguage.TabIndex = 9;
            // 
            // lbl_ClientLanguage
            // 
            this.lbl_ClientLanguage.AutoEllipsis = true;
            this.lbl_ClientLanguage.ForeColor = System.Drawing.Color.Black;
            this.lbl_ClientLanguage.Location = new System.Drawing.Point(15, 349);
            this.lbl_ClientLanguage.Name = "lbl_ClientLanguage";
            this.lbl_ClientLanguage.Size = new System.Drawing.Size(137, 20);
            this.lbl_ClientLanguage.TabIndex = 8;
            this.lbl_ClientLanguage.Text = "Client Language";
            this.lbl_ClientLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ClientLanguage.TextID = 0;
            this.lbl_ClientLanguage.TooltipText = "";
            // 
            // cb_KeyCurrency
            // 
            this.cb_KeyCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_KeyCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_KeyCurrency.IsLocalizableItems = true;
            this.cb_KeyCurrency.Location = new System.Drawing.Point(195, 325);
            this.cb_KeyCurrency.Name = "cb_KeyCurrency";
            this.cb_KeyCurrency.Size = new System.Drawing.Size(187, 21);
            this.cb_KeyCurrency.TabIndex = 7;
            // 
            // lbl_KeyCurrency
            // 
            this.lbl_KeyCurrency.AutoEllipsis = true;
            this.lbl_KeyCurrency.ForeColor = System.Drawing.Color.Black;
            this.lbl_KeyCurrency.Location = new System.Drawing.Point(15, 325);
            this.lbl_KeyCurrency.Name = "lbl_KeyCurrency";
            this.lbl_KeyCurrency.Size = new System.Drawing.Size(137, 20);
            this.lbl_KeyCurrency.TabIndex = 6;
            this.lbl_KeyCurrency.Text = "Key Currency";
            this.lbl_KeyCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_KeyCurrency.TextID = 0;
            this.lbl_KeyCurrency.TooltipText = "";
            // 
            // cb_KeyCountry
            // 
            this.cb_KeyCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_KeyCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_KeyCountry.IsLocalizableItems = true;
            this.cb_KeyCountry.Location = new System.Drawing.Point(195, 301);
            this.cb_KeyCountry.Name = "cb_KeyCountry";
            this.cb_KeyCountry.Size = new System.Drawing.Size(187, 21);
            this.cb_KeyCountry.TabIndex = 5;
            // 
            // lbl_HomeCountry
            // 
            this.lbl_HomeCountry.AutoEllipsis = true;
            this.lbl_HomeCountry.ForeColor = System.Drawing.Color.Black;
            this.lbl_HomeCountry.Location = new System.Drawing.Point(15, 301);
            this.lbl_HomeCountry.Name = "lbl_HomeCountry";
            this.lbl_HomeCountry.Size = new System.Drawing.Size(137, 20);
            this.lbl_HomeCountry.TabIndex = 4;
            this.lbl_HomeCountry.Text = "Home Country";
            this.lbl_HomeCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_HomeCountry.TextID = 0;
            this.lbl_HomeCountry.TooltipText = "";
            // 
            // chb_TemplateClient
            // 
            this.chb_TemplateClient.AutoSize = true;
            this.chb_TemplateClient.Checked = true;
            this.chb_TemplateClient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_TemplateClient.ForeColor = System.Drawing.Color.Black;
            this.chb_TemplateClient.Location = new System.Drawing.Point(18, 277);
            this.chb_TemplateClient.Name = "chb_TemplateClient";
            this.chb_TemplateClient.Size = new System.Drawing.Size(99, 17);
            this.chb_TemplateClient.TabIndex = 3;
            this.chb_TemplateClient.TabStop = false;
            this.chb_TemplateClient.Text = "Template Client";
            this.chb_TemplateClient.TextID = 0;
            // 
            // line_TaxSettings
            // 
            this.line_TaxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_TaxSettings.Caption = "TAX Settings";
            this.line_TaxSettings.ForeColor = System.Drawing.Color.Blue;
            this.line_TaxSettings.LineColor = System.Drawing.Color.DarkGray;
            this.line_TaxSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_TaxSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_TaxSettings.LineWidth = 1;
            this.line_TaxSettings.Location = new System.Drawing.Point(4, 4);
            this.line_TaxSettings.Name = "line_TaxSettings";
            this.line_TaxSettings.Size = new System.Drawing.Size(387, 20);
            this.line_TaxSettings.Text = "TAX Settings";
            this.line_TaxSettings.TextID = 0;
            this.line_TaxSettings.UseMargin = false;
            // 
            // lbl_VATNumber
            // 
            this.lbl_VATNumber.AutoEllipsis = true;
            this.lbl_VATNumber.ForeColor = System.Drawing.Color.Black;
            this.lbl_VATNumber.Location = new System.Drawing.Point(15, 98);
            this.lbl_VATNumber.Name = "lbl_VATNumber";
            this.lbl_VATNumber.Size = new System.Drawing.Size(122, 20);
            this.lbl_VATNumber.TabIndex = 39;
            this.lbl_VATNumber.Text = "VAT Number";
            this.lbl_VATNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_VATNumber.TextID = 0;
            this.lbl_VATNumber.TooltipText = "";
            // 
            // tb_VATNumber
            // 
            this.tb_VATNumber.AllowPaste = true;
            this.tb_VATNumber.Location = new System.Drawing.Point(162, 98);
            this.tb_VATNumber.MaxLength = 20;
            this.tb_VATNumber.Name = "tb_VATNumber";
            this.tb_VATNumber.Size = new System.Drawing.Size(162, 20);
            this.tb_VATNumber.TabIndex = 40;
            this.tb_VATNumber.WithTooltip = true;
            // 
            // chb_VATSimplified
            // 
            this.chb_VATSimplified.ForeColor = System.Drawing.Color.Black;
            this.chb_VATSimplified.Location = new System.Drawing.Point(18, 51);
            this.chb_VATSimplified.Name = "chb_VATSimplified";
            this.chb_VATSimplified.Size = new System.Drawing.Size(262, 20);
            this.chb_VATSimplified.TabIndex = 37;
            this.chb_VATSimplified.TabStop = false;
            this.chb_VATSimplified.Text = "VAT Simplified";
            this.chb_VATSimplified.TextID = 0;
            // 
            // chb_VATRequired
            // 
            this.chb_VATRequired.Checked = true;
            this.chb_VATRequired.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_VATRequired.ForeColor = System.Drawing.Color.Black;
            this.chb_VATRequired.Location = new System.Drawing.Point(18, 29);
            this.chb_VATRequired.Name = "chb_VATRequired";
            this.chb_VATRequired.Size = new System.Drawing.Size(262, 20);
            this.chb_VATRequired.TabIndex = 36;
            this.chb_VATRequired.TabStop = false;
            this.chb_VATRequired.Text = "VAT Required";
            this.chb_VATRequired.TextID = 0;
            this.chb_VATRequired.CheckedChanged += new System.EventHandler(this.chb_VATRequired_CheckedChanged);
            // 
            // tb_Zip
            // 
            this.tb_Zip.AllowPaste = true;
            this.tb_Zip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Zip.Location = new System.Drawing.Point(183, 75);
            this.tb_Zip.MaxLength = 35;
            this.tb_Zip.Name = "tb_Zip";
            this.tb_Zip.Size = new System.Drawing.Size(187, 20);
            this.tb_Zip.TabIndex = 7;
            this.tb_Zip.WithTooltip = true;
            // 
            // tb_Telephone
            // 
            this.tb_Telephone.AllowPaste = true;
            this.tb_Telephone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Telephone.Location = new System.Drawing.Point(183, 147);
            this.tb_Telephone.MaxLength = 22;
            this.tb_Telephone.Name = "tb_Telephone";
            this.tb_Telephone.Size = new System.Drawing.Size(187, 20);
            this.tb_Telephone.TabIndex = 13;
            this.tb_Telephone.WithTooltip = true;
            // 
            // lbl_Telephone
            // 
            this.lbl_Telephone.AutoEllipsis = true;
            this.lbl_Telephone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Telephone.ForeColor = System.Drawing.Color.Black;
            this.lbl_Telephone.Location = new System.Drawing.Point(3, 144);
            this.lbl_Telephone.Name = "lbl_Telephone";
            this.lbl_Telephone.Size = new System.Drawing.Size(174, 24);
            this.lbl_Telephone.TabIndex = 12;
            this.lbl_Telephone.Text = "Telephone";
            this.lbl_Telephone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Telephone.TextID = 0;
            this.lbl_Telephone.TooltipText = "";
            // 
            // tb_ContactPerson
            // 
            this.tb_ContactPerson.AllowPaste = true;
            this.tb_ContactPerson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ContactPerson.Location = new System.Drawing.Point(183, 123);
            this.tb_ContactPerson.MaxLength = 50;
            this.tb_ContactPerson.Name = "tb_ContactPerson";
            this.tb_ContactPerson.Size = new System.Drawing.Size(187, 20);
            this.tb_ContactPerson.TabIndex = 11;
            this.tb_ContactPerson.WithTooltip = true;
            // 
            // tb_City
            // 
            this.tb_City.AllowPaste = true;
            this.tb_City.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_City.Location = new System.Drawing.Point(183, 99);
            this.tb_City.MaxLength = 22;
            this.tb_City.Name = "tb_City";
            this.tb_City.Size = new System.Drawing.Size(187, 20);
            this.tb_City.TabIndex = 9;
            this.tb_City.WithTooltip = true;
            // 
            // lbl_ContactPerson
            // 
            this.lbl_ContactPerson.AutoEllipsis = true;
            this.lbl_ContactPerson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_ContactPerson.ForeColor = System.Drawing.Color.Black;
            this.lbl_ContactPerson.Location = new System.Drawing.Point(3, 120);
            this.lbl_ContactPerson.Name = "lbl_ContactPerson";
            this.lbl_ContactPerson.Size = new System.Drawing.Size(174, 24);
            this.lbl_ContactPerson.TabIndex = 10;
            this.lbl_ContactPerson.Text = "Contact Person";
            this.lbl_ContactPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ContactPerson.TextID = 0;
            this.lbl_ContactPerson.TooltipText = "";
            // 
            // lbl_City
            // 
            this.lbl_City.AutoEllipsis = true;
            this.lbl_City.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_City.ForeColor = System.Drawing.Color.Black;
            this.lbl_City.Location = new System.Drawing.Point(3, 96);
            this.lbl_City.Name = "lbl_City";
            this.lbl_City.Size = new System.Drawing.Size(174, 24);
            this.lbl_City.TabIndex = 8;
            this.lbl_City.Text = "City";
            this.lbl_City.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_City.TextID = 0;
            this.lbl_City.TooltipText = "";
            // 
            // tb_Street
            // 
            this.tb_Street.AllowPaste = true;
            this.tb_Street.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Street.Location = new System.Drawing.Point(183, 51);
            this.tb_Street.MaxLength = 35;
            this.tb_Street.Name = "tb_Street";
            this.tb_Street.Size = new System.Drawing.Size(187, 20);
            this.tb_Street.TabIndex = 5;
            this.tb_Street.WithTooltip = true;
            // 
            // tb_Name
            // 
            this.tb_Name.AllowPaste = true;
            this.tb_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Name.Location = new System.Drawing.Point(183, 27);
            this.tb_Name.MaxLength = 100;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(187, 20);
            this.tb_Name.TabIndex = 3;
            this.tb_Name.WithTooltip = true;
            this.tb_Name.TextChanged += new System.EventHandler(this.tb_Name_TextChanged);
            // 
            // lbl_Zip
            // 
            this.lbl_Zip.AutoEllipsis = true;
            this.lbl_Zip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Zip.ForeColor = System.Drawing.Color.Black;
            this.lbl_Zip.Location = new System.Drawing.Point(3, 72);
            this.lbl_Zip.Name = "lbl_Zip";
            this.lbl_Zip.Size = new System.Drawing.Size(174, 24);
            this.lbl_Zip.TabIndex = 6;
            this.lbl_Zip.Text = "Zip";
            this.lbl_Zip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Zip.TextID = 0;
            this.lbl_Zip.TooltipText = "";
            // 
            // lbl_Address
            // 
            this.lbl_Address.AutoEllipsis = true;
            this.lbl_Address.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Address.ForeColor = System.Drawing.Color.Black;
            this.lbl_Address.Location = new System.Drawing.Point(3, 48);
            this.lbl_Address.Name = "lbl_Address";
            this.lbl_Address.Size = new System.Drawing.Size(174, 24);
            this.lbl_Address.TabIndex = 4;
            this.lbl_Address.Text = "Address";
            this.lbl_Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Address.TextID = 0;
            this.lbl_Address.TooltipText = "";
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoEllipsis = true;
            this.lbl_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Name.ForeColor = System.Drawing.Color.Red;
            this.lbl_Name.Location = new System.Drawing.Point(3, 24);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(174, 24);
            this.lbl_Name.TabIndex = 2;
            this.lbl_Name.Text = "Name";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Name.TextID = 0;
            this.lbl_Name.TooltipText = "";
            // 
            // lbl_ClientNumber
            // 
            this.lbl_ClientNumber.AutoEllipsis = true;
            this.lbl_ClientNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_ClientNumber.ForeColor = System.Drawing.Color.Black;
            this.lbl_ClientNumber.Location = new System.Drawing.Point(3, 0);
            this.lbl_ClientNumber.Name = "lbl_ClientNumber";
            this.lbl_ClientNumber.Size = new System.Drawing.Size(174, 24);
            this.lbl_ClientNumber.TabIndex = 0;
            this.lbl_ClientNumber.Text = "Client Number";
            this.lbl_ClientNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ClientNumber.TextID = 0;
            this.lbl_ClientNumber.TooltipText = "";
            // 
            // line_GeneralAttributes
            // 
            this.line_GeneralAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_GeneralAttributes.Caption = "General Attributes";
            this.line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
            this.line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
            this.line_GeneralAttributes.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_GeneralAttributes.LineWidth = 1;
            this.line_GeneralAttributes.Location = new System.Drawing.Point(4, 4);
            this.line_GeneralAttributes.Name = "line_GeneralAttributes";
            this.line_GeneralAttributes.Size = new System.Drawing.Size(387, 20);
            this.line_GeneralAttributes.Text = "General Attributes";
            this.line_GeneralAttributes.TextID = 0;
            this.line_GeneralAttributes.UseMargin = false;
            // 
            // lbl_ClientName
            // 
            this.lbl_ClientName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ClientName.AutoEllipsis = true;
            this.lbl_ClientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_ClientName.Location = new System.Drawing.Point(8, 6);
            this.lbl_ClientName.Name = "lbl_ClientName";
            this.lbl_ClientName.Size = new System.Drawing.Size(603, 24);
            this.lbl_ClientName.TabIndex = 0;
            this.lbl_ClientName.Text = "Client";
            this.lbl_ClientName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ClientName.TextID = 0;
            this.lbl_ClientName.TooltipText = "";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(508, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(120, 23);
            this.btn_Cancel.TabIndex = 2;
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
            this.btn_Save.Location = new System.Drawing.Point(380, 6);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(120, 23);
            this.btn_Save.TabIndex = 1;
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = 0;
            this.btn_Save.TooltipText = "";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // rb_BackupNever
            // 
            this.rb_BackupNever.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_BackupNever.Location = new System.Drawing.Point(8, 20);
            this.rb_BackupNever.Name = "rb_BackupNever";
            this.rb_BackupNever.Size = new System.Drawing.Size(271, 20);
            this.rb_BackupNever.TabIndex = 0;
            this.rb_BackupNever.TabStop = true;
            this.rb_BackupNever.Text = "Never";
            this.rb_BackupNever.TextID = 0;
            this.rb_BackupNever.UseVisualStyleBackColor = true;
            // 
            // rb_BackupWhenChanged
            // 
            this.rb_BackupWhenChanged.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_BackupWhenChanged.Location = new System.Drawing.Point(8, 42);
            this.rb_BackupWhenChanged.Name = "rb_BackupWhenChanged";
            this.rb_BackupWhenChanged.Size = new System.Drawing.Size(271, 20);
            this.rb_BackupWhenChanged.TabIndex = 1;
            this.rb_BackupWhenChanged.TabStop = true;
            this.rb_BackupWhenChanged.Text = "When Changed";
            this.rb_BackupWhenChanged.TextID = 0;
            this.rb_BackupWhenChanged.UseVisualStyleBackColor = true;
            // 
            // rb_BackupAlways
            // 
            this.rb_BackupAlways.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_BackupAlways.Location = new System.Drawing.Point(8, 65);
            this.rb_BackupAlways.Name = "rb_BackupAlways";
            this.rb_BackupAlways.Size = new System.Drawing.Size(271, 20);
            this.rb_BackupAlways.TabIndex = 2;
            this.rb_BackupAlways.TabStop = true;
            this.rb_BackupAlways.Text = "Always";
            this.rb_BackupAlways.TextID = 0;
            this.rb_BackupAlways.UseVisualStyleBackColor = true;
            // 
            // ln_BackupSettings
            // 
            this.ln_BackupSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ln_BackupSettings.Caption = "XML Backup Settings";
            this.ln_BackupSettings.ForeColor = System.Drawing.Color.Blue;
            this.ln_BackupSettings.LineColor = System.Drawing.Color.DarkGray;
            this.ln_BackupSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.ln_BackupSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.ln_BackupSettings.LineWidth = 1;
            this.ln_BackupSettings.Location = new System.Drawing.Point(4, 4);
            this.ln_BackupSettings.Name = "ln_BackupSettings";
            this.ln_BackupSettings.Size = new System.Drawing.Size(387, 20);
            this.ln_BackupSettings.Text = "XML Backup Settings";
            this.ln_BackupSettings.TextID = 0;
            this.ln_BackupSettings.UseMargin = false;
            // 
            // gb_Backup
            // 
            this.gb_Backup.Controls.Add(this.rb_BackupNever);
            this.gb_Backup.Controls.Add(this.rb_BackupAlways);
            this.gb_Backup.Controls.Add(this.rb_BackupWhenChanged);
            this.gb_Backup.Location = new System.Drawing.Point(15, 77);
            this.gb_Backup.Name = "gb_Backup";
            this.gb_Backup.Size = new System.Drawing.Size(286, 88);
            this.gb_Backup.TabIndex = 46;
            this.gb_Backup.TabStop = false;
            this.gb_Backup.Text = "Include in Backup";
            this.gb_Backup.TextID = 0;
            // 
            // line_Reporting
            //
            this.line_Reporting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_Reporting.Caption = "Reporting";
            this.line_Reporting.ForeColor = System.Drawing.Color.Blue;
            this.line_Reporting.LineColor = System.Drawing.Color.DarkGray;
            this.line_Reporting.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Reporting.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Reporting.LineWidth = 1;
            this.line_Reporting.Location = new System.Drawing.Point(4, 4);
            this.line_Reporting.Name = "line_Reporting";
            this.line_Reporting.Size = new System.Drawing.Size(387, 20);
            this.line_Reporting.Text = "Reporting";
            this.line_Reporting.TextID = 0;
            this.line_Reporting.UseMargin = false;
            // 
            // chb_CUseFreePartyNum
            // 
            this.chb_CUseFreePartyNum.ForeColor = System.Drawing.Color.Black;
            this.chb_CUseFreePartyNum.Location = new System.Drawing.Point(225, 44);
            this.chb_CUseFreePartyNum.Name = "chb_CUseFreePartyNum";
            this.chb_CUseFreePartyNum.Size = new System.Drawing.Size(27, 20);
            this.chb_CUseFreePartyNum.TabIndex = 6;
            this.chb_CUseFreePartyNum.TabStop = false;
            this.chb_CUseFreePartyNum.TextID = 0;
            // 
            // chb_CUseFreeInvoiceNum
            // 
            this.chb_CUseFreeInvoiceNum.ForeColor = System.Drawing.Color.Black;
            this.chb_CUseFreeInvoiceNum.Location = new System.Drawing.Point(225, 67);
            this.chb_CUseFreeInvoiceNum.Name = "chb_CUseFreeInvoiceNum";
            this.chb_CUseFreeInvoiceNum.Size = new System.Drawing.Size(27, 20);
            this.chb_CUseFreeInvoiceNum.TabIndex = 9;
            this.chb_CUseFreeInvoiceNum.TabStop = false;
            this.chb_CUseFreeInvoiceNum.TextID = 0;
            // 
            // lbl_UseFreeParty
            // 
            this.lbl_UseFreeParty.AutoEllipsis = true;
            this.lbl_UseFreeParty.ForeColor = System.Drawing.Color.Black;
            this.lbl_UseFreeParty.Location = new System.Drawing.Point(15, 45);
            this.lbl_UseFreeParty.Name = "lbl_UseFreeParty";
            this.lbl_UseFreeParty.Size = new System.Drawing.Size(137, 20);
            this.lbl_UseFreeParty.TabIndex = 4;
            this.lbl_UseFreeParty.Text = "Use free Party#";
            this.lbl_UseFreeParty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UseFreeParty.TextID = 0;
            this.lbl_UseFreeParty.TooltipText = "";
            // 
            // lbl_UseFreeInvoice
            // 
            this.lbl_UseFreeInvoice.AutoEllipsis = true;
            this.lbl_UseFreeInvoice.ForeColor = System.Drawing.Color.Black;
            this.lbl_UseFreeInvoice.Location = new System.Drawing.Point(15, 68);
            this.lbl_UseFreeInvoice.Name = "lbl_UseFreeInvoice";
            this.lbl_UseFreeInvoice.Size = new System.Drawing.Size(137, 20);
            this.lbl_UseFreeInvoice.TabIndex = 7;
            this.lbl_UseFreeInvoice.Text = "Use free Invoice#";
            this.lbl_UseFreeInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UseFreeInvoice.TextID = 0;
            this.lbl_UseFreeInvoice.TooltipText = "";
            // 
            // chb_DUseFreePartyNum
            // 
            this.chb_DUseFreePartyNum.ForeColor = System.Drawing.Color.Black;
            this.chb_DUseFreePartyNum.Location = new System.Drawing.Point(179, 45);
            this.chb_DUseFreePartyNum.Name = "chb_DUseFreePartyNum";
            this.chb_DUseFreePartyNum.Size = new System.Drawing.Size(27, 20);
            this.chb_DUseFreePartyNum.TabIndex = 5;
            this.chb_DUseFreePartyNum.TabStop = false;
            this.chb_DUseFreePartyNum.TextID = 0;
            // 
            // chb_DUseFreeInvoiceNum
            // 
            this.chb_DUseFreeInvoiceNum.ForeColor = System.Drawing.Color.Black;
            this.chb_DUseFreeInvoiceNum.Location = new System.Drawing.Point(179, 67);
            this.chb_DUseFreeInvoiceNum.Name = "chb_DUseFreeInvoiceNum";
            this.chb_DUseFreeInvoiceNum.Size = new System.Drawing.Size(27, 20);
            this.chb_DUseFreeInvoiceNum.TabIndex = 8;
            this.chb_DUseFreeInvoiceNum.TabStop = false;
            this.chb_DUseFreeInvoiceNum.TextID = 0;
            // 
            // lbl_Debtor
            // 
            this.lbl_Debtor.AutoEllipsis = true;
            this.lbl_Debtor.ForeColor = System.Drawing.Color.Black;
            this.lbl_Debtor.Location = new System.Drawing.Point(129, 23);
            this.lbl_Debtor.Name = "lbl_Debtor";
            this.lbl_Debtor.Size = new System.Drawing.Size(77, 20);
            this.lbl_Debtor.TabIndex = 1;
            this.lbl_Debtor.Text = "Debtor";
            this.lbl_Debtor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Debtor.TextID = 0;
            this.lbl_Debtor.TooltipText = "";
            // 
            // lbl_Creditor
            // 
            this.lbl_Creditor.AutoEllipsis = true;
            this.lbl_Creditor.ForeColor = System.Drawing.Color.Black;
            this.lbl_Creditor.Location = new System.Drawing.Point(212, 23);
            this.lbl_Creditor.Name = "lbl_Creditor";
            this.lbl_Creditor.Size = new System.Drawing.Size(89, 20);
            this.lbl_Creditor.TabIndex = 3;
            this.lbl_Creditor.Text = "Creditor";
            this.lbl_Creditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Creditor.TextID = 0;
            this.lbl_Creditor.TooltipText = "";
            // 
            // line1
            // 
            this.line1.Caption = "Reporting";
            this.line1.ForeColor = System.Drawing.Color.Blue;
            this.line1.LineColor = System.Drawing.Color.DarkGray;
            this.line1.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(197, 23);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(22, 61);
            this.line1.Text = "Reporting";
            this.line1.TextID = 0;
            this.line1.UseMargin = false;
            // 
            // tlpGeneral
            // 
            this.tlpGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpGeneral.ColumnCount = 2;
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGeneral.Controls.Add(this.lbl_ClientNumber, 0, 0);
            this.tlpGeneral.Controls.Add(this.lbl_Name, 0, 1);
            this.tlpGeneral.Controls.Add(this.lbl_Address, 0, 2);
            this.tlpGeneral.Controls.Add(this.lbl_Zip, 0, 3);
            this.tlpGeneral.Controls.Add(this.lbl_City, 0, 4);
            this.tlpGeneral.Controls.Add(this.lbl_ContactPerson, 0, 5);
            this.tlpGeneral.Controls.Add(this.lbl_Telephone, 0, 6);
            this.tlpGeneral.Controls.Add(this.tb_ClientNum, 1, 0);
            this.tlpGeneral.Controls.Add(this.tb_Name, 1, 1);
            this.tlpGeneral.Controls.Add(this.tb_Street, 1, 2);
            this.tlpGeneral.Controls.Add(this.tb_Zip, 1, 3);
            this.tlpGeneral.Controls.Add(this.tb_City, 1, 4);
            this.tlpGeneral.Controls.Add(this.tb_ContactPerson, 1, 5);
            this.tlpGeneral.Controls.Add(this.tb_Telephone, 1, 6);
            this.tlpGeneral.Controls.Add(this.lbl_UID, 0, 7);
            this.tlpGeneral.Controls.Add(this.lbl_LEI, 0, 8);
            this.tlpGeneral.Controls.Add(this.tb_UID, 1, 7);
            this.tlpGeneral.Controls.Add(this.tb_LEI, 1, 8);
            this.tlpGeneral.Location = new System.Drawing.Point(12, 30);
            this.tlpGeneral.Name = "tlpGeneral";
            this.tlpGeneral.RowCount = 9;
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpGeneral.Size = new System.Drawing.Size(373, 220);
            this.tlpGeneral.TabIndex = 1;
            // 
            // lbl_UID
            // 
            this.lbl_UID.AutoEllipsis = true;
            this.lbl_UID.AutoSize = true;
            this.lbl_UID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_UID.Location = new System.Drawing.Point(3, 168);
            this.lbl_UID.Name = "lbl_UID";
            this.lbl_UID.Size = new System.Drawing.Size(174, 24);
            this.lbl_UID.TabIndex = 14;
            this.lbl_UID.Text = "UID";
            this.lbl_UID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UID.TextID = 0;
            this.lbl_UID.TooltipText = "";
            // 
            // lbl_LEI
            // 
            this.lbl_LEI.AutoEllipsis = true;
            this.lbl_LEI.AutoSize = true;
            this.lbl_LEI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LEI.Location = new System.Drawing.Point(3, 192);
            this.lbl_LEI.Name = "lbl_LEI";
            this.lbl_LEI.Size = new System.Drawing.Size(174, 28);
            this.lbl_LEI.TabIndex = 15;
            this.lbl_LEI.Text = "LEI";
            this.lbl_LEI.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LEI.TextID = 0;
            this.lbl_LEI.TooltipText = "";
            // 
            // tb_UID
            // 
            this.tb_UID.AllowPaste = true;
            this.tb_UID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_UID.Location = new System.Drawing.Point(183, 171);
            this.tb_UID.MaxLength = 9;
            this.tb_UID.Name = "tb_UID";
            this.tb_UID.Size = new System.Drawing.Size(187, 20);
            this.tb_UID.TabIndex = 16;
            this.tb_UID.WithTooltip = true;
            // 
            // tb_LEI
            // 
            this.tb_LEI.AllowPaste = true;
            this.tb_LEI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LEI.Location = new System.Drawing.Point(183, 195);
            this.tb_LEI.MaxLength = 20;
            this.tb_LEI.Name = "tb_LEI";
            this.tb_LEI.Size = new System.Drawing.Size(187, 20);
            this.tb_LEI.TabIndex = 17;
            this.tb_LEI.WithTooltip = true;
            // 
            // chb_VATPaymentBased
            // 
            this.chb_VATPaymentBased.ForeColor = System.Drawing.Color.Black;
            this.chb_VATPaymentBased.Location = new System.Drawing.Point(18, 73);
            this.chb_VATPaymentBased.Name = "chb_VATPaymentBased";
            this.chb_VATPaymentBased.Size = new System.Drawing.Size(262, 20);
            this.chb_VATPaymentBased.TabIndex = 60;
            this.chb_VATPaymentBased.TabStop = false;
            this.chb_VATPaymentBased.Text = "VAT Payment Based";
            this.chb_VATPaymentBased.TextID = 0;
            // 
            // lbl_Tag
            // 
            this.lbl_Tag.AutoEllipsis = true;
            this.lbl_Tag.ForeColor = System.Drawing.Color.Black;
            this.lbl_Tag.Location = new System.Drawing.Point(15, 373);
            this.lbl_Tag.Name = "lbl_Tag";
            this.lbl_Tag.Size = new System.Drawing.Size(133, 20);
            this.lbl_Tag.TabIndex = 10;
            this.lbl_Tag.Text = "Tag";
            this.lbl_Tag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Tag.TextID = 0;
            this.lbl_Tag.TooltipText = "";
            this.lbl_Tag.Visible = false;
            // 
            // tb_Tag
            // 
            this.tb_Tag.AllowPaste = true;
            this.tb_Tag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Tag.Location = new System.Drawing.Point(195, 373);
            this.tb_Tag.MaxLength = 18;
            this.tb_Tag.Name = "tb_Tag";
            this.tb_Tag.Size = new System.Drawing.Size(187, 20);
            this.tb_Tag.TabIndex = 11;
            this.tb_Tag.Visible = false;
            this.tb_Tag.WithTooltip = true;
            // 
            // lbl_Creditor2
            // 
            this.lbl_Creditor2.AutoEllipsis = true;
            this.lbl_Creditor2.ForeColor = System.Drawing.Color.Black;
            this.lbl_Creditor2.Location = new System.Drawing.Point(219, 262);
            this.lbl_Creditor2.Name = "lbl_Creditor2";
            this.lbl_Creditor2.Size = new System.Drawing.Size(89, 20);
            this.lbl_Creditor2.TabIndex = 66;
            this.lbl_Creditor2.Text = "Creditor";
            this.lbl_Creditor2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Creditor2.TextID = 0;
            this.lbl_Creditor2.TooltipText = "";
            // 
            // lbl_Debtor2
            // 
            this.lbl_Debtor2.AutoEllipsis = true;
            this.lbl_Debtor2.ForeColor = System.Drawing.Color.Black;
            this.lbl_Debtor2.Location = new System.Drawing.Point(136, 262);
            this.lbl_Debtor2.Name = "lbl_Debtor2";
            this.lbl_Debtor2.Size = new System.Drawing.Size(77, 20);
            this.lbl_Debtor2.TabIndex = 64;
            this.lbl_Debtor2.Text = "Debtor";
            this.lbl_Debtor2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Debtor2.TextID = 0;
            this.lbl_Debtor2.TooltipText = "";
            // 
            // chb_IncSalesInvFreeNum
            // 
            this.chb_IncSalesInvFreeNum.ForeColor = System.Drawing.Color.Black;
            this.chb_IncSalesInvFreeNum.Location = new System.Drawing.Point(186, 284);
            this.chb_IncSalesInvFreeNum.Name = "chb_IncSalesInvFreeNum";
            this.chb_IncSalesInvFreeNum.Size = new System.Drawing.Size(27, 20);
            this.chb_IncSalesInvFreeNum.TabIndex = 68;
            this.chb_IncSalesInvFreeNum.TabStop = false;
            this.chb_IncSalesInvFreeNum.TextID = 0;
            // 
            // lbl_UniqueIncremental
            // 
            this.lbl_UniqueIncremental.AutoEllipsis = true;
            this.lbl_UniqueIncremental.ForeColor = System.Drawing.Color.Black;
            this.lbl_UniqueIncremental.Location = new System.Drawing.Point(15, 283);
            this.lbl_UniqueIncremental.Name = "lbl_UniqueIncremental";
            this.lbl_UniqueIncremental.Size = new System.Drawing.Size(158, 20);
            this.lbl_UniqueIncremental.TabIndex = 67;
            this.lbl_UniqueIncremental.Text = "Unique and incrementical";
            this.lbl_UniqueIncremental.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UniqueIncremental.TextID = 0;
            this.lbl_UniqueIncremental.TooltipText = "";
            // 
            // chb_IncPurchaseInvFreeNum
            // 
            this.chb_IncPurchaseInvFreeNum.ForeColor = System.Drawing.Color.Black;
            this.chb_IncPurchaseInvFreeNum.Location = new System.Drawing.Point(232, 284);
            this.chb_IncPurchaseInvFreeNum.Name = "chb_IncPurchaseInvFreeNum";
            this.chb_IncPurchaseInvFreeNum.Size = new System.Drawing.Size(27, 20);
            this.chb_IncPurchaseInvFreeNum.TabIndex = 69;
            this.chb_IncPurchaseInvFreeNum.TabStop = false;
            this.chb_IncPurchaseInvFreeNum.TextID = 0;
            // 
            // line_InvoiceFreeNum
            // 
            this.line_InvoiceFreeNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_InvoiceFreeNum.Caption = "Invoice free#";
            this.line_InvoiceFreeNum.ForeColor = System.Drawing.Color.Blue;
            this.line_InvoiceFreeNum.LineColor = System.Drawing.Color.DarkGray;
            this.line_InvoiceFreeNum.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_InvoiceFreeNum.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_InvoiceFreeNum.LineWidth = 1;
            this.line_InvoiceFreeNum.Location = new System.Drawing.Point(4, 248);
            this.line_InvoiceFreeNum.Name = "line_InvoiceFreeNum";
            this.line_InvoiceFreeNum.Size = new System.Drawing.Size(387, 20);
            this.line_InvoiceFreeNum.Text = "Invoice free#";
            this.line_InvoiceFreeNum.TextID = 0;
            this.line_InvoiceFreeNum.UseMargin = false;
            // 
            // line2
            // 
            this.line2.Caption = "Reporting";
            this.line2.ForeColor = System.Drawing.Color.Blue;
            this.line2.LineColor = System.Drawing.Color.DarkGray;
            this.line2.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(204, 262);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(22, 42);
            this.line2.Text = "Reporting";
            this.line2.TextID = 0;
            this.line2.UseMargin = false;
            // 
            // chb_UpdateDailyRates
            // 
            this.chb_UpdateDailyRates.ForeColor = System.Drawing.Color.Black;
            this.chb_UpdateDailyRates.Location = new System.Drawing.Point(18, 174);
            this.chb_UpdateDailyRates.Name = "chb_UpdateDailyRates";
            this.chb_UpdateDailyRates.Size = new System.Drawing.Size(269, 20);
            this.chb_UpdateDailyRates.TabIndex = 71;
            this.chb_UpdateDailyRates.TabStop = false;
            this.chb_UpdateDailyRates.Text = "Update Daily Rates";
            this.chb_UpdateDailyRates.TextID = 0;
            // 
            // line_DailyRates
            // 
            this.line_DailyRates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_DailyRates.Caption = "Daily Rates";
            this.line_DailyRates.ForeColor = System.Drawing.Color.Blue;
            this.line_DailyRates.LineColor = System.Drawing.Color.DarkGray;
            this.line_DailyRates.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_DailyRates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_DailyRates.LineWidth = 1;
            this.line_DailyRates.Location = new System.Drawing.Point(4, 154);
            this.line_DailyRates.Name = "line_DailyRates";
            this.line_DailyRates.Size = new System.Drawing.Size(387, 20);
            this.line_DailyRates.Text = "Daily Rates";
            this.line_DailyRates.TextID = 0;
            this.line_DailyRates.UseMargin = false;
            // 
            // chb_AddMissingCCPosting
            // 
            this.chb_AddMissingCCPosting.ForeColor = System.Drawing.Color.Black;
            this.chb_AddMissingCCPosting.Location = new System.Drawing.Point(18, 348);
            this.chb_AddMissingCCPosting.Name = "chb_AddMissingCCPosting";
            this.chb_AddMissingCCPosting.Size = new System.Drawing.Size(269, 20);
            this.chb_AddMissingCCPosting.TabIndex = 76;
            this.chb_AddMissingCCPosting.TabStop = false;
            this.chb_AddMissingCCPosting.Text = "Automatically add missing CC postings";
            this.chb_AddMissingCCPosting.TextID = 0;
            // 
            // chb_showAllTransactions
            // 
            this.chb_showAllTransactions.ForeColor = System.Drawing.Color.Black;
            this.chb_showAllTransactions.Location = new System.Drawing.Point(18, 328);
            this.chb_showAllTransactions.Name = "chb_showAllTransactions";
            this.chb_showAllTransactions.Size = new System.Drawing.Size(269, 20);
            this.chb_showAllTransactions.TabIndex = 75;
            this.chb_showAllTransactions.TabStop = false;
            this.chb_showAllTransactions.Text = "Show last transactions of all users";
            this.chb_showAllTransactions.TextID = 0;
            // 
            // line_GeneralLager
            // 
            this.line_GeneralLager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_GeneralLager.Caption = "General Leger";
            this.line_GeneralLager.ForeColor = System.Drawing.Color.Blue;
            this.line_GeneralLager.LineColor = System.Drawing.Color.DarkGray;
            this.line_GeneralLager.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_GeneralLager.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_GeneralLager.LineWidth = 1;
            this.line_GeneralLager.Location = new System.Drawing.Point(4, 308);
            this.line_GeneralLager.Name = "line_GeneralLager";
            this.line_GeneralLager.Size = new System.Drawing.Size(387, 20);
            this.line_GeneralLager.Text = "General Leger";
            this.line_GeneralLager.TextID = 0;
            this.line_GeneralLager.UseMargin = false;
            // 
            // chb_ControlISOCodes
            // 
            this.chb_ControlISOCodes.ForeColor = System.Drawing.Color.Black;
            this.chb_ControlISOCodes.Location = new System.Drawing.Point(18, 220);
            this.chb_ControlISOCodes.Name = "chb_ControlISOCodes";
            this.chb_ControlISOCodes.Size = new System.Drawing.Size(269, 20);
            this.chb_ControlISOCodes.TabIndex = 73;
            this.chb_ControlISOCodes.TabStop = false;
            this.chb_ControlISOCodes.Text = "Automaticaly Control ISO Codes";
            this.chb_ControlISOCodes.TextID = 0;
            // 
            // line_Control_ISO
            // 
            this.line_Control_ISO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_Control_ISO.Caption = "ISO Codes";
            this.line_Control_ISO.ForeColor = System.Drawing.Color.Blue;
            this.line_Control_ISO.LineColor = System.Drawing.Color.DarkGray;
            this.line_Control_ISO.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Control_ISO.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Control_ISO.LineWidth = 1;
            this.line_Control_ISO.Location = new System.Drawing.Point(4, 200);
            this.line_Control_ISO.Name = "line_Control_ISO";
            this.line_Control_ISO.Size = new System.Drawing.Size(387, 20);
            this.line_Control_ISO.Text = "ISO Codes";
            this.line_Control_ISO.TextID = 0;
            this.line_Control_ISO.UseMargin = false;
            // 
            // gb_DocuwareAction
            // 
            this.gb_DocuwareAction.Controls.Add(this.rb_DocuwareOpenDownload);
            this.gb_DocuwareAction.Controls.Add(this.rb_DocuwareDownload);
            this.gb_DocuwareAction.Controls.Add(this.rb_DocuwareOpen);
            this.gb_DocuwareAction.ForeColor = System.Drawing.Color.Blue;
            this.gb_DocuwareAction.Location = new System.Drawing.Point(8, 54);
            this.gb_DocuwareAction.Name = "gb_DocuwareAction";
            this.gb_DocuwareAction.Size = new System.Drawing.Size(380, 84);
            this.gb_DocuwareAction.TabIndex = 2;
            this.gb_DocuwareAction.TabStop = false;
            this.gb_DocuwareAction.Text = "Action";
            this.gb_DocuwareAction.TextID = 0;
            // 
            // rb_DocuwareOpenDownload
            // 
            this.rb_DocuwareOpenDownload.AutoSize = true;
            this.rb_DocuwareOpenDownload.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rb_DocuwareOpenDownload.Location = new System.Drawing.Point(13, 58);
            this.rb_DocuwareOpenDownload.Name = "rb_DocuwareOpenDownload";
            this.rb_DocuwareOpenDownload.Size = new System.Drawing.Size(123, 17);
            this.rb_DocuwareOpenDownload.TabIndex = 2;
            this.rb_DocuwareOpenDownload.Text = "Download and Open";
            this.rb_DocuwareOpenDownload.TextID = 0;
            this.rb_DocuwareOpenDownload.UseVisualStyleBackColor = true;
            this.rb_DocuwareOpenDownload.CheckedChanged += new System.EventHandler(this.rb_DocuwareOpenDownload_CheckedChanged);
            // 
            // rb_DocuwareDownload
            // 
            this.rb_DocuwareDownload.AutoSize = true;
            this.rb_DocuwareDownload.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rb_DocuwareDownload.Location = new System.Drawing.Point(12, 38);
            this.rb_DocuwareDownload.Name = "rb_DocuwareDownload";
            this.rb_DocuwareDownload.Size = new System.Drawing.Size(73, 17);
            this.rb_DocuwareDownload.TabIndex = 1;
            this.rb_DocuwareDownload.Text = "Download";
            this.rb_DocuwareDownload.TextID = 0;
            this.rb_DocuwareDownload.UseVisualStyleBackColor = true;
            this.rb_DocuwareDownload.CheckedChanged += new System.EventHandler(this.rb_DocuwareDownload_CheckedChanged);
            // 
            // rb_DocuwareOpen
            // 
            this.rb_DocuwareOpen.AutoSize = true;
            this.rb_DocuwareOpen.Checked = true;
            this.rb_DocuwareOpen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rb_DocuwareOpen.Location = new System.Drawing.Point(12, 18);
            this.rb_DocuwareOpen.Name = "rb_DocuwareOpen";
            this.rb_DocuwareOpen.Size = new System.Drawing.Size(51, 17);
            this.rb_DocuwareOpen.TabIndex = 0;
            this.rb_DocuwareOpen.Text = "Open";
            this.rb_DocuwareOpen.TextID = 0;
            this.rb_DocuwareOpen.UseVisualStyleBackColor = true;
            this.rb_DocuwareOpen.CheckedChanged += new System.EventHandler(this.rb_DocuwareOpen_CheckedChanged);
            // 
            // lineDocuware
            // 
            this.lineDocuware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineDocuware.Caption = "DocuWare";
            this.lineDocuware.ForeColor = System.Drawing.Color.Blue;
            this.lineDocuware.LineColor = System.Drawing.Color.DarkGray;
            this.lineDocuware.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineDocuware.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineDocuware.LineWidth = 1;
            this.lineDocuware.Location = new System.Drawing.Point(4, 4);
            this.lineDocuware.Name = "lineDocuware";
            this.lineDocuware.Size = new System.Drawing.Size(387, 20);
            this.lineDocuware.Text = "DocuWare";
            this.lineDocuware.TextID = 0;
            this.lineDocuware.UseMargin = false;
            // 
            // gb_EInvoiceInbox
            // 
            this.gb_EInvoiceInbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_EInvoiceInbox.Controls.Add(this.tb_EInvoiceInbox);
            this.gb_EInvoiceInbox.Controls.Add(this.btn_EInvoiceInbox);
            this.gb_EInvoiceInbox.ForeColor = System.Drawing.Color.Blue;
            this.gb_EInvoiceInbox.Location = new System.Drawing.Point(8, 54);
            this.gb_EInvoiceInbox.Name = "gb_EInvoiceInbox";
            this.gb_EInvoiceInbox.Size = new System.Drawing.Size(385, 48);
            this.gb_EInvoiceInbox.TabIndex = 1;
            this.gb_EInvoiceInbox.TabStop = false;
            this.gb_EInvoiceInbox.Text = "Inbox Path";
            this.gb_EInvoiceInbox.TextID = 0;
            // 
            // tb_EInvoiceInbox
            // 
            this.tb_EInvoiceInbox.AllowPaste = true;
            this.tb_EInvoiceInbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_EInvoiceInbox.Location = new System.Drawing.Point(6, 19);
            this.tb_EInvoiceInbox.MaxLength = 4000;
            this.tb_EInvoiceInbox.Name = "tb_EInvoiceInbox";
            this.tb_EInvoiceInbox.Size = new System.Drawing.Size(325, 20);
            this.tb_EInvoiceInbox.TabIndex = 0;
            this.tb_EInvoiceInbox.WithTooltip = true;
            this.tb_EInvoiceInbox.TextChanged += new System.EventHandler(this.tb_EInvoiceInbox_TextChanged);
            // 
            // btn_EInvoiceInbox
            // 
            this.btn_EInvoiceInbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_EInvoiceInbox.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EInvoiceInbox.Location = new System.Drawing.Point(339, 18);
            this.btn_EInvoiceInbox.Name = "btn_EInvoiceInbox";
            this.btn_EInvoiceInbox.Size = new System.Drawing.Size(39, 23);
            this.btn_EInvoiceInbox.TabIndex = 1;
            this.btn_EInvoiceInbox.Text = "...";
            this.btn_EInvoiceInbox.TextID = 0;
            this.btn_EInvoiceInbox.TooltipText = "";
            this.btn_EInvoiceInbox.UseVisualStyleBackColor = true;
            this.btn_EInvoiceInbox.Click += new System.EventHandler(this.btn_EInvoiceInbox_Click);
            // 
            // lineEInvoice
            // 
            this.lineEInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineEInvoice.Caption = "E-Invoice";
            this.lineEInvoice.ForeColor = System.Drawing.Color.Blue;
            this.lineEInvoice.LineColor = System.Drawing.Color.DarkGray;
            this.lineEInvoice.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineEInvoice.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineEInvoice.LineWidth = 1;
            this.lineEInvoice.Location = new System.Drawing.Point(4, 4);
            this.lineEInvoice.Name = "lineEInvoice";
            this.lineEInvoice.Size = new System.Drawing.Size(387, 20);
            this.lineEInvoice.Text = "E-Invoice";
            this.lineEInvoice.TextID = 0;
            this.lineEInvoice.UseMargin = false;
            // 
            // gb_EInvoiceCredentials
            // 
            this.gb_EInvoiceCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_EInvoiceCredentials.Controls.Add(this.btn_CheckConnection);
            this.gb_EInvoiceCredentials.Controls.Add(this.lbl_UserName);
            this.gb_EInvoiceCredentials.Controls.Add(this.tb_userName);
            this.gb_EInvoiceCredentials.Controls.Add(this.lbl_Password);
            this.gb_EInvoiceCredentials.Controls.Add(this.tb_AccountNum);
            this.gb_EInvoiceCredentials.Controls.Add(this.tb_password);
            this.gb_EInvoiceCredentials.Controls.Add(this.lbl_AccountNum);
            this.gb_EInvoiceCredentials.ForeColor = System.Drawing.Color.Blue;
            this.gb_EInvoiceCredentials.Location = new System.Drawing.Point(8, 186);
            this.gb_EInvoiceCredentials.Name = "gb_EInvoiceCredentials";
            this.gb_EInvoiceCredentials.Size = new System.Drawing.Size(384, 137);
            this.gb_EInvoiceCredentials.TabIndex = 3;
            this.gb_EInvoiceCredentials.TabStop = false;
            this.gb_EInvoiceCredentials.Text = "Credentials";
            this.gb_EInvoiceCredentials.TextID = 0;
            // 
            // btn_CheckConnection
            // 
            this.btn_CheckConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CheckConnection.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CheckConnection.ForeColor = System.Drawing.Color.Black;
            this.btn_CheckConnection.Location = new System.Drawing.Point(220, 104);
            this.btn_CheckConnection.Name = "btn_CheckConnection";
            this.btn_CheckConnection.Size = new System.Drawing.Size(158, 23);
            this.btn_CheckConnection.TabIndex = 6;
            this.btn_CheckConnection.Text = "Check connection";
            this.btn_CheckConnection.TextID = 0;
            this.btn_CheckConnection.TooltipText = "";
            this.btn_CheckConnection.UseVisualStyleBackColor = false;
            this.btn_CheckConnection.Click += new System.EventHandler(this.btn_CheckConnection_Click);
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoEllipsis = true;
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_UserName.Location = new System.Drawing.Point(6, 25);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(60, 13);
            this.lbl_UserName.TabIndex = 0;
            this.lbl_UserName.Text = "User Name";
            this.lbl_UserName.TextID = 0;
            this.lbl_UserName.TooltipText = "";
            // 
            // tb_userName
            // 
            this.tb_userName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_userName.Location = new System.Drawing.Point(144, 22);
            this.tb_userName.Name = "tb_userName";
            this.tb_userName.Size = new System.Drawing.Size(234, 20);
            this.tb_userName.TabIndex = 1;
            this.tb_userName.TextChanged += new System.EventHandler(this.tb_userName_TextChanged);
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Password.Location = new System.Drawing.Point(6, 53);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(53, 13);
            this.lbl_Password.TabIndex = 2;
            this.lbl_Password.Text = "Password";
            this.lbl_Password.TextID = 0;
            this.lbl_Password.TooltipText = "";
            // 
            // tb_AccountNum
            // 
            this.tb_AccountNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_AccountNum.Location = new System.Drawing.Point(144, 78);
            this.tb_AccountNum.Name = "tb_AccountNum";
            this.tb_AccountNum.Size = new System.Drawing.Size(234, 20);
            this.tb_AccountNum.TabIndex = 5;
            this.tb_AccountNum.TextChanged += new System.EventHandler(this.tb_AccountNum_TextChanged);
            // 
            // tb_password
            // 
            this.tb_password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_password.Location = new System.Drawing.Point(144, 50);
            this.tb_password.Name = "tb_password";
            this.tb_password.PasswordChar = '*';
            this.tb_password.Size = new System.Drawing.Size(234, 20);
            this.tb_password.TabIndex = 3;
            this.tb_password.TextChanged += new System.EventHandler(this.tb_password_TextChanged);
            // 
            // lbl_AccountNum
            // 
            this.lbl_AccountNum.AutoEllipsis = true;
            this.lbl_AccountNum.AutoSize = true;
            this.lbl_AccountNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_AccountNum.Location = new System.Drawing.Point(6, 81);
            this.lbl_AccountNum.Name = "lbl_AccountNum";
            this.lbl_AccountNum.Size = new System.Drawing.Size(87, 13);
            this.lbl_AccountNum.TabIndex = 4;
            this.lbl_AccountNum.Text = "Account Number";
            this.lbl_AccountNum.TextID = 0;
            this.lbl_AccountNum.TooltipText = "";
            // 
            // gb_EInvoiceProvider
            // 
            this.gb_EInvoiceProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_EInvoiceProvider.Controls.Add(this.rb_SIX);
            this.gb_EInvoiceProvider.Controls.Add(this.rb_PostFinance);
            this.gb_EInvoiceProvider.ForeColor = System.Drawing.Color.Blue;
            this.gb_EInvoiceProvider.Location = new System.Drawing.Point(8, 109);
            this.gb_EInvoiceProvider.Name = "gb_EInvoiceProvider";
            this.gb_EInvoiceProvider.Size = new System.Drawing.Size(384, 71);
            this.gb_EInvoiceProvider.TabIndex = 2;
            this.gb_EInvoiceProvider.TabStop = false;
            this.gb_EInvoiceProvider.Text = "Provider";
            this.gb_EInvoiceProvider.TextID = 0;
            // 
            // rb_SIX
            // 
            this.rb_SIX.AutoSize = true;
            this.rb_SIX.Enabled = false;
            this.rb_SIX.ForeColor = System.Drawing.Color.Black;
            this.rb_SIX.Location = new System.Drawing.Point(18, 43);
            this.rb_SIX.Name = "rb_SIX";
            this.rb_SIX.Size = new System.Drawing.Size(84, 17);
            this.rb_SIX.TabIndex = 1;
            this.rb_SIX.Text = "SIX (Paynet)";
            this.rb_SIX.TextID = 0;
            this.rb_SIX.UseVisualStyleBackColor = true;
            // 
            // rb_PostFinance
            // 
            this.rb_PostFinance.AutoSize = true;
            this.rb_PostFinance.Checked = true;
            this.rb_PostFinance.Enabled = false;
            this.rb_PostFinance.ForeColor = System.Drawing.Color.Black;
            this.rb_PostFinance.Location = new System.Drawing.Point(18, 20);
            this.rb_PostFinance.Name = "rb_PostFinance";
            this.rb_PostFinance.Size = new System.Drawing.Size(140, 17);
            this.rb_PostFinance.TabIndex = 0;
            this.rb_PostFinance.Text = "Post Finance (YellowBill)";
            this.rb_PostFinance.TextID = 0;
            this.rb_PostFinance.UseVisualStyleBackColor = true;
            // 
            // lineTordaVo
            // 
            this.lineTordaVo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineTordaVo.Caption = "Scan";
            this.lineTordaVo.ForeColor = System.Drawing.Color.Blue;
            this.lineTordaVo.LineColor = System.Drawing.Color.DarkGray;
            this.lineTordaVo.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineTordaVo.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineTordaVo.LineWidth = 1;
            this.lineTordaVo.Location = new System.Drawing.Point(4, 4);
            this.lineTordaVo.Name = "lineTordaVo";
            this.lineTordaVo.Size = new System.Drawing.Size(387, 20);
            this.lineTordaVo.Text = "Scan";
            this.lineTordaVo.TextID = 0;
            this.lineTordaVo.UseMargin = false;
            // 
            // chb_ActivateScan
            // 
            this.chb_ActivateScan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_ActivateScan.ForeColor = System.Drawing.Color.Black;
            this.chb_ActivateScan.Location = new System.Drawing.Point(18, 28);
            this.chb_ActivateScan.Name = "chb_ActivateScan";
            this.chb_ActivateScan.Size = new System.Drawing.Size(374, 20);
            this.chb_ActivateScan.TabIndex = 1;
            this.chb_ActivateScan.TabStop = false;
            this.chb_ActivateScan.Text = "Activate Scan";
            this.chb_ActivateScan.TextID = 0;
            this.chb_ActivateScan.CheckedChanged += new System.EventHandler(this.chb_ActivateScan_CheckedChanged);
            // 
            // chb_UseEInvoice
            // 
            this.chb_UseEInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_UseEInvoice.ForeColor = System.Drawing.Color.Black;
            this.chb_UseEInvoice.Location = new System.Drawing.Point(18, 28);
            this.chb_UseEInvoice.Name = "chb_UseEInvoice";
            this.chb_UseEInvoice.Size = new System.Drawing.Size(374, 20);
            this.chb_UseEInvoice.TabIndex = 2;
            this.chb_UseEInvoice.TabStop = false;
            this.chb_UseEInvoice.Text = "Use E-Invoice";
            this.chb_UseEInvoice.TextID = 0;
            this.chb_UseEInvoice.CheckedChanged += new System.EventHandler(this.chb_EInvoice_CheckedChanged);
            // 
            // chb_UseDocuware
            // 
            this.chb_UseDocuware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_UseDocuware.ForeColor = System.Drawing.Color.Black;
            this.chb_UseDocuware.Location = new System.Drawing.Point(18, 28);
            this.chb_UseDocuware.Name = "chb_UseDocuware";
            this.chb_UseDocuware.Size = new System.Drawing.Size(374, 20);
            this.chb_UseDocuware.TabIndex = 3;
            this.chb_UseDocuware.TabStop = false;
            this.chb_UseDocuware.Text = "Use DocuWare";
            this.chb_UseDocuware.TextID = 0;
            this.chb_UseDocuware.CheckedChanged += new System.EventHandler(this.chb_UseDocuware_CheckedChanged);
            // 
            // tb_Remarks
            // 
            this.tb_Remarks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_Remarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Remarks.Location = new System.Drawing.Point(4, 4);
            this.tb_Remarks.MaxLength = 32768;
            this.tb_Remarks.Name = "tb_Remarks";
            this.tb_Remarks.Size = new System.Drawing.Size(392, 498);
            this.tb_Remarks.TabIndex = 0;
            this.tb_Remarks.Text = "";
            // 
            // lineAPI
            // 
            this.lineAPI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineAPI.Caption = "API Password Settings";
            this.lineAPI.ForeColor = System.Drawing.Color.Blue;
            this.lineAPI.LineColor = System.Drawing.Color.DarkGray;
            this.lineAPI.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineAPI.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineAPI.LineWidth = 1;
            this.lineAPI.Location = new System.Drawing.Point(7, 130);
            this.lineAPI.Name = "lineAPI";
            this.lineAPI.Size = new System.Drawing.Size(384, 20);
            this.lineAPI.Text = "API Password Settings";
            this.lineAPI.TextID = 0;
            this.lineAPI.UseMargin = false;
            // 
            // chb_UsePassInAPI
            // 
            this.chb_UsePassInAPI.AutoSize = true;
            this.chb_UsePassInAPI.BackColor = System.Drawing.Color.Transparent;
            this.chb_UsePassInAPI.Location = new System.Drawing.Point(18, 156);
            this.chb_UsePassInAPI.Name = "chb_UsePassInAPI";
            this.chb_UsePassInAPI.Size = new System.Drawing.Size(152, 17);
            this.chb_UsePassInAPI.TabIndex = 60;
            this.chb_UsePassInAPI.TabStop = false;
            this.chb_UsePassInAPI.Text = "Use client password in API";
            this.chb_UsePassInAPI.TextID = 0;
            this.chb_UsePassInAPI.UseVisualStyleBackColor = false;
            // 
            // chb_ClientPassKey
            // 
            this.chb_ClientPassKey.AutoSize = true;
            this.chb_ClientPassKey.BackColor = System.Drawing.Color.Transparent;
            this.chb_ClientPassKey.Location = new System.Drawing.Point(166, 85);
            this.chb_ClientPassKey.Name = "chb_ClientPassKey";
            this.chb_ClientPassKey.Size = new System.Drawing.Size(150, 17);
            this.chb_ClientPassKey.TabIndex = 59;
            this.chb_ClientPassKey.TabStop = false;
            this.chb_ClientPassKey.Text = "Client Password Protected";
            this.chb_ClientPassKey.TextID = 0;
            this.chb_ClientPassKey.UseVisualStyleBackColor = false;
            this.chb_ClientPassKey.CheckedChanged += new System.EventHandler(this.chb_Password_CheckedChanged);
            // 
            // btn_SetPassKey
            // 
            this.btn_SetPassKey.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SetPassKey.Location = new System.Drawing.Point(8, 85);
            this.btn_SetPassKey.Name = "btn_SetPassKey";
            this.btn_SetPassKey.Size = new System.Drawing.Size(134, 23);
            this.btn_SetPassKey.TabIndex = 58;
            this.btn_SetPassKey.Text = "Set Password";
            this.btn_SetPassKey.TextID = 0;
            this.btn_SetPassKey.TooltipText = "";
            this.btn_SetPassKey.UseVisualStyleBackColor = false;
            this.btn_SetPassKey.Click += new System.EventHandler(this.btn_SetPassKey_Click);
            // 
            // tb_ClientPass2
            // 
            this.tb_ClientPass2.Location = new System.Drawing.Point(166, 55);
            this.tb_ClientPass2.Name = "tb_ClientPass2";
            this.tb_ClientPass2.PasswordChar = '*';
            this.tb_ClientPass2.Size = new System.Drawing.Size(222, 20);
            this.tb_ClientPass2.TabIndex = 4;
            // 
            // lbl_VerifyPassword
            // 
            this.lbl_VerifyPassword.AutoEllipsis = true;
            this.lbl_VerifyPassword.Location = new System.Drawing.Point(15, 58);
            this.lbl_VerifyPassword.Name = "lbl_VerifyPassword";
            this.lbl_VerifyPassword.Size = new System.Drawing.Size(137, 13);
            this.lbl_VerifyPassword.TabIndex = 3;
            this.lbl_VerifyPassword.Text = "Verify Password";
            this.lbl_VerifyPassword.TextID = 0;
            this.lbl_VerifyPassword.TooltipText = "";
            // 
            // lineClientPassword
            // 
            this.lineClientPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineClientPassword.Caption = "Client Password";
            this.lineClientPassword.ForeColor = System.Drawing.Color.Blue;
            this.lineClientPassword.LineColor = System.Drawing.Color.DarkGray;
            this.lineClientPassword.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineClientPassword.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineClientPassword.LineWidth = 1;
            this.lineClientPassword.Location = new System.Drawing.Point(4, 4);
            this.lineClientPassword.Name = "lineClientPassword";
            this.lineClientPassword.Size = new System.Drawing.Size(387, 20);
            this.lineClientPassword.Text = "Client Password";
            this.lineClientPassword.TextID = 0;
            this.lineClientPassword.UseMargin = false;
            // 
            // tb_ClientPass1
            // 
            this.tb_ClientPass1.Location = new System.Drawing.Point(166, 29);
            this.tb_ClientPass1.Name = "tb_ClientPass1";
            this.tb_ClientPass1.PasswordChar = '*';
            this.tb_ClientPass1.Size = new System.Drawing.Size(222, 20);
            this.tb_ClientPass1.TabIndex = 1;
            // 
            // lbl_ClientPassword
            // 
            this.lbl_ClientPassword.AutoEllipsis = true;
            this.lbl_ClientPassword.Location = new System.Drawing.Point(15, 32);
            this.lbl_ClientPassword.Name = "lbl_ClientPassword";
            this.lbl_ClientPassword.Size = new System.Drawing.Size(137, 13);
            this.lbl_ClientPassword.TabIndex = 0;
            this.lbl_ClientPassword.Text = "Password";
            this.lbl_ClientPassword.TextID = 0;
            this.lbl_ClientPassword.TooltipText = "";
            // 
            // panelClient
            // 
            this.panelClient.Controls.Add(this.btn_Defaults);
            this.panelClient.Controls.Add(this.lbl_ClientName);
            this.panelClient.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelClient.Location = new System.Drawing.Point(0, 0);
            this.panelClient.Name = "panelClient";
            this.panelClient.Size = new System.Drawing.Size(648, 36);
            this.panelClient.TabIndex = 0;
            // 
            // btn_Defaults
            // 
            this.btn_Defaults.Image = global::PelvaTor.Properties.Resources.settings;
            this.btn_Defaults.Location = new System.Drawing.Point(617, 4);
            this.btn_Defaults.Name = "btn_Defaults";
            this.btn_Defaults.Size = new System.Drawing.Size(26, 26);
            this.btn_Defaults.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btn_Defaults.TabIndex = 1;
            this.btn_Defaults.TabStop = false;
            this.btn_Defaults.Visible = false;
            // 
            // treeViewPanel
            // 
            this.treeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPanel.Location = new System.Drawing.Point(0, 36);
            this.treeViewPanel.Name = "treeViewPanel";
            treeNode1.Name = "general_settings";
            treeNode1.Text = "General settings";
            treeNode2.Name = "reporting";
            treeNode2.Text = "Reporting";
            treeNode3.Name = "tax_settings";
            treeNode3.Text = "TAX settings";
            treeNode4.Name = "xml_settings";
            treeNode4.Text = "XML backup settings";
            treeNode5.Name = "other_settings";
            treeNode5.Text = "Other settings";
            treeNode6.Name = "settings";
            treeNode6.Text = "Settings";
            treeNode7.Name = "inbox";
            treeNode7.Text = "Inbox";
            treeNode8.Name = "tordavo";
            treeNode8.Text = "Scan";
            treeNode9.Name = "einvoices";
            treeNode9.Text = "EInvoices";
            treeNode10.Name = "docuware_light";
            treeNode10.Text = "Docuware light";
            treeNode11.Name = "doc_management";
            treeNode11.Text = "Document management";
            treeNode12.Name = "remarks";
            treeNode12.Text = "Remarks";
            treeNode13.Name = "security";
            treeNode13.Text = "Security";
            treeNode14.Name = "banks_settings";
            treeNode14.Text = "Banks Settings";
            treeNode15.Name = "client_details";
            treeNode15.Text = "Client details";
            this.treeViewPanel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode15});
            this.treeViewPanel.Panels.Add(this.other_settings);
            this.treeViewPanel.Panels.Add(this.general_settings);
            this.treeViewPanel.Panels.Add(this.reporting);
            this.treeViewPanel.Panels.Add(this.tax_settings);
            this.treeViewPanel.Panels.Add(this.xml_settings);
            this.treeViewPanel.Panels.Add(this.inbox);
            this.treeViewPanel.Panels.Add(this.tordavo);
            this.treeViewPanel.Panels.Add(this.einvoices);
            this.treeViewPanel.Panels.Add(this.docuware_light);
            this.treeViewPanel.Panels.Add(this.remarks);
            this.treeViewPanel.Panels.Add(this.security);
            this.treeViewPanel.Panels.Add(this.doc_management);
            this.treeViewPanel.Panels.Add(this.banks_settings);
            this.treeViewPanel.Size = new System.Drawing.Size(648, 506);
            this.treeViewPanel.SplitterDistance = 244;
            this.treeViewPanel.TabIndex = 0;
            this.treeViewPanel.AfterSelectedChanged += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPanel_AfterSelectedChanged);
            // 
            // other_settings
            // 
            this.other_settings.Controls.Add(this.chb_invoiceAuthorized);
            this.other_settings.Controls.Add(this.line_Other);
            this.other_settings.Controls.Add(this.chb_AllowBookClosedFY);
            this.other_settings.Controls.Add(this.chb_autoAddDiscountNotes);
            this.other_settings.Controls.Add(this.line_ReceivablesPayables);
            this.other_settings.Controls.Add(this.chb_AddMissingCCPosting);
            this.other_settings.Controls.Add(this.line_Rounding);
            this.other_settings.Controls.Add(this.chb_showAllTransactions);
            this.other_settings.Controls.Add(this.lbl_Mandalink);
            this.other_settings.Controls.Add(this.line_GeneralLager);
            this.other_settings.Controls.Add(this.tb_MandalinkDate);
            this.other_settings.Controls.Add(this.lbl_Creditor2);
            this.other_settings.Controls.Add(this.chb_ControlISOCodes);
            this.other_settings.Controls.Add(this.lbl_Debtor2);
            this.other_settings.Controls.Add(this.chb_mandalink);
            this.other_settings.Controls.Add(this.chb_IncSalesInvFreeNum);
            this.other_settings.Controls.Add(this.line_Control_ISO);
            this.other_settings.Controls.Add(this.lbl_UniqueIncremental);
            this.other_settings.Controls.Add(this.line_Mandalink);
            this.other_settings.Controls.Add(this.chb_IncPurchaseInvFreeNum);
            this.other_settings.Controls.Add(this.chb_UpdateDailyRates);
            this.other_settings.Controls.Add(this.chb_VatRounded);
            this.other_settings.Controls.Add(this.line_InvoiceFreeNum);
            this.other_settings.Controls.Add(this.line_DailyRates);
            this.other_settings.Controls.Add(this.chb_DiscountRounded);
            this.other_settings.Controls.Add(this.line2);
            this.other_settings.Controls.Add(this.chb_KCRounded);
            this.other_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.other_settings.Location = new System.Drawing.Point(0, 0);
            this.other_settings.Name = "other_settings";
            this.other_settings.Padding = new System.Windows.Forms.Padding(4);
            this.other_settings.Size = new System.Drawing.Size(400, 506);
            this.other_settings.TabIndex = 0;
            // 
            // chb_invoiceAuthorized
            // 
            this.chb_invoiceAuthorized.ForeColor = System.Drawing.Color.Black;
            this.chb_invoiceAuthorized.Location = new System.Drawing.Point(18, 415);
            this.chb_invoiceAuthorized.Name = "chb_invoiceAuthorized";
            this.chb_invoiceAuthorized.Size = new System.Drawing.Size(269, 20);
            this.chb_invoiceAuthorized.TabIndex = 81;
            this.chb_invoiceAuthorized.TabStop = false;
            this.chb_invoiceAuthorized.Text = "Activate Invoice authorization";
            this.chb_invoiceAuthorized.TextID = 0;
            // 
            // line_Other
            // 
            this.line_Other.Caption = "Other settings";
            this.line_Other.ForeColor = System.Drawing.Color.Blue;
            this.line_Other.LineColor = System.Drawing.Color.DarkGray;
            this.line_Other.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Other.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Other.LineWidth = 1;
            this.line_Other.Location = new System.Drawing.Point(4, 441);
            this.line_Other.Name = "line_Other";
            this.line_Other.Size = new System.Drawing.Size(384, 18);
            this.line_Other.Text = "Other settings";
            this.line_Other.TextID = 0;
            this.line_Other.UseMargin = false;
            // 
            // chb_AllowBookClosedFY
            // 
            this.chb_AllowBookClosedFY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllowBookClosedFY.Location = new System.Drawing.Point(18, 461);
            this.chb_AllowBookClosedFY.Name = "chb_AllowBookClosedFY";
            this.chb_AllowBookClosedFY.Size = new System.Drawing.Size(363, 24);
            this.chb_AllowBookClosedFY.TabIndex = 79;
            this.chb_AllowBookClosedFY.TabStop = false;
            this.chb_AllowBookClosedFY.Text = "Allow to book in closed fiscal year";
            this.chb_AllowBookClosedFY.TextID = 0;
            this.chb_AllowBookClosedFY.UseVisualStyleBackColor = true;
            // 
            // chb_autoAddDiscountNotes
            // 
            this.chb_autoAddDiscountNotes.ForeColor = System.Drawing.Color.Black;
            this.chb_autoAddDiscountNotes.Location = new System.Drawing.Point(18, 394);
            this.chb_autoAddDiscountNotes.Name = "chb_autoAddDiscountNotes";
            this.chb_autoAddDiscountNotes.Size = new System.Drawing.Size(269, 20);
            this.chb_autoAddDiscountNotes.TabIndex = 78;
            this.chb_autoAddDiscountNotes.TabStop = false;
            this.chb_autoAddDiscountNotes.Text = "Add discount automatically for debit/credit notes";
            this.chb_autoAddDiscountNotes.TextID = 0;
            // 
            // line_ReceivablesPayables
            // 
            this.line_ReceivablesPayables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line_ReceivablesPayables.Caption = "Payables/Receivables";
            this.line_ReceivablesPayables.ForeColor = System.Drawing.Color.Blue;
            this.line_ReceivablesPayables.LineColor = System.Drawing.Color.DarkGray;
            this.line_ReceivablesPayables.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_ReceivablesPayables.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_ReceivablesPayables.LineWidth = 1;
            this.line_ReceivablesPayables.Location = new System.Drawing.Point(4, 374);
            this.line_ReceivablesPayables.Name = "line_ReceivablesPayables";
            this.line_ReceivablesPayables.Size = new System.Drawing.Size(387, 20);
            this.line_ReceivablesPayables.Text = "Payables/Receivables";
            this.line_ReceivablesPayables.TextID = 0;
            this.line_ReceivablesPayables.UseMargin = false;
            // 
            // general_settings
            // 
            this.general_settings.Controls.Add(this.line_GeneralAttributes);
            this.general_settings.Controls.Add(this.lbl_Tag);
            this.general_settings.Controls.Add(this.tb_Tag);
            this.general_settings.Controls.Add(this.tlpGeneral);
            this.general_settings.Controls.Add(this.line_Settings);
            this.general_settings.Controls.Add(this.chb_TemplateClient);
            this.general_settings.Controls.Add(this.cb_KeyLanguage);
            this.general_settings.Controls.Add(this.lbl_ClientLanguage);
            this.general_settings.Controls.Add(this.cb_KeyCurrency);
            this.general_settings.Controls.Add(this.lbl_KeyCurrency);
            this.general_settings.Controls.Add(this.cb_KeyCountry);
            this.general_settings.Controls.Add(this.lbl_HomeCountry);
            this.general_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.general_settings.Location = new System.Drawing.Point(0, 0);
            this.general_settings.Name = "general_settings";
            this.general_settings.Padding = new System.Windows.Forms.Padding(4);
            this.general_settings.Size = new System.Drawing.Size(400, 506);
            this.general_settings.TabIndex = 0;
            // 
            // reporting
            // 
            this.reporting.Controls.Add(this.line_Reporting);
            this.reporting.Controls.Add(this.chb_CUseFreePartyNum);
            this.reporting.Controls.Add(this.chb_CUseFreeInvoiceNum);
            this.reporting.Controls.Add(this.lbl_UseFreeParty);
            this.reporting.Controls.Add(this.lbl_UseFreeInvoice);
            this.reporting.Controls.Add(this.chb_DUseFreePartyNum);
            this.reporting.Controls.Add(this.chb_DUseFreeInvoiceNum);
            this.reporting.Controls.Add(this.lbl_Debtor);
            this.reporting.Controls.Add(this.lbl_Creditor);
            this.reporting.Controls.Add(this.line1);
            this.reporting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reporting.Location = new System.Drawing.Point(0, 0);
            this.reporting.Name = "reporting";
            this.reporting.Padding = new System.Windows.Forms.Padding(4);
            this.reporting.Size = new System.Drawing.Size(400, 506);
            this.reporting.TabIndex = 0;
            // 
            // tax_settings
            // 
            this.tax_settings.Controls.Add(this.line_TaxSettings);
            this.tax_settings.Controls.Add(this.groupBox1);
            this.tax_settings.Controls.Add(this.chb_VATPaymentBased);
            this.tax_settings.Controls.Add(this.lbl_VATNumber);
            this.tax_settings.Controls.Add(this.tb_VATNumber);
            this.tax_settings.Controls.Add(this.chb_VATSimplified);
            this.tax_settings.Controls.Add(this.chb_VATRequired);
            this.tax_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tax_settings.Location = new System.Drawing.Point(0, 0);
            this.tax_settings.Name = "tax_settings";
            this.tax_settings.Padding = new System.Windows.Forms.Padding(4);
            this.tax_settings.Size = new System.Drawing.Size(400, 506);
            this.tax_settings.TabIndex = 0;
            // 
            // xml_settings
            // 
            this.xml_settings.Controls.Add(this.ln_BackupSettings);
            this.xml_settings.Controls.Add(this.lbl_BackupTS);
            this.xml_settings.Controls.Add(this.tb_LasttimeStamp);
            this.xml_settings.Controls.Add(this.tb_BackupTS);
            this.xml_settings.Controls.Add(this.lbl_LastTimestamp);
            this.xml_settings.Controls.Add(this.gb_Backup);
            this.xml_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xml_settings.Location = new System.Drawing.Point(0, 0);
            this.xml_settings.Name = "xml_settings";
            this.xml_settings.Padding = new System.Windows.Forms.Padding(4);
            this.xml_settings.Size = new System.Drawing.Size(400, 506);
            this.xml_settings.TabIndex = 0;
            // 
            // inbox
            // 
            this.inbox.Controls.Add(this.gb_DebtorInboxPath);
            this.inbox.Controls.Add(this.gb_CreditorInboxPath);
            this.inbox.Controls.Add(this.chb_ActivateInbox);
            this.inbox.Controls.Add(this.lineInbox);
            this.inbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inbox.Location = new System.Drawing.Point(0, 0);
            this.inbox.Name = "inbox";
            this.inbox.Size = new System.Drawing.Size(400, 506);
            this.inbox.TabIndex = 0;
            this.inbox.TabStop = false;
            this.inbox.Text = "inbox";
            // 
            // gb_DebtorInboxPath
            // 
            this.gb_DebtorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_DebtorInboxPath.Controls.Add(this.tb_DebtorInboxPath);
            this.gb_DebtorInboxPath.Controls.Add(this.btn_DebtorInboxPath);
            this.gb_DebtorInboxPath.ForeColor = System.Drawing.Color.Blue;
            this.gb_DebtorInboxPath.Location = new System.Drawing.Point(6, 56);
            this.gb_DebtorInboxPath.Name = "gb_DebtorInboxPath";
            this.gb_DebtorInboxPath.Size = new System.Drawing.Size(384, 48);
            this.gb_DebtorInboxPath.TabIndex = 6;
            this.gb_DebtorInboxPath.TabStop = false;
            this.gb_DebtorInboxPath.Text = "Debtor Inbox path";
            this.gb_DebtorInboxPath.TextID = 0;
            // 
            // tb_DebtorInboxPath
            // 
            this.tb_DebtorInboxPath.AllowPaste = true;
            this.tb_DebtorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_DebtorInboxPath.Location = new System.Drawing.Point(6, 19);
            this.tb_DebtorInboxPath.MaxLength = 4000;
            this.tb_DebtorInboxPath.Name = "tb_DebtorInboxPath";
            this.tb_DebtorInboxPath.Size = new System.Drawing.Size(324, 20);
            this.tb_DebtorInboxPath.TabIndex = 0;
            this.tb_DebtorInboxPath.WithTooltip = true;
            this.tb_DebtorInboxPath.Leave += new System.EventHandler(this.tb_DebtorScanInbox_Leave);
            // 
            // btn_DebtorInboxPath
            // 
            this.btn_DebtorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_DebtorInboxPath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_DebtorInboxPath.Location = new System.Drawing.Point(338, 18);
            this.btn_DebtorInboxPath.Name = "btn_DebtorInboxPath";
            this.btn_DebtorInboxPath.Size = new System.Drawing.Size(39, 23);
            this.btn_DebtorInboxPath.TabIndex = 1;
            this.btn_DebtorInboxPath.Text = "...";
            this.btn_DebtorInboxPath.TextID = 0;
            this.btn_DebtorInboxPath.TooltipText = "";
            this.btn_DebtorInboxPath.UseVisualStyleBackColor = true;
            this.btn_DebtorInboxPath.Click += new System.EventHandler(this.btn_DebtorScanInbox_Click);
            // 
            // gb_CreditorInboxPath
            // 
            this.gb_CreditorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_CreditorInboxPath.Controls.Add(this.tb_CreditorInboxPath);
            this.gb_CreditorInboxPath.Controls.Add(this.btn_CreditorInboxPath);
            this.gb_CreditorInboxPath.ForeColor = System.Drawing.Color.Blue;
            this.gb_CreditorInboxPath.Location = new System.Drawing.Point(6, 112);
            this.gb_CreditorInboxPath.Name = "gb_CreditorInboxPath";
            this.gb_CreditorInboxPath.Size = new System.Drawing.Size(384, 48);
            this.gb_CreditorInboxPath.TabIndex = 8;
            this.gb_CreditorInboxPath.TabStop = false;
            this.gb_CreditorInboxPath.Text = "Creditor Inbox Path";
            this.gb_CreditorInboxPath.TextID = 0;
            // 
            // tb_CreditorInboxPath
            // 
            this.tb_CreditorInboxPath.AllowPaste = true;
            this.tb_CreditorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_CreditorInboxPath.Location = new System.Drawing.Point(6, 19);
            this.tb_CreditorInboxPath.MaxLength = 4000;
            this.tb_CreditorInboxPath.Name = "tb_CreditorInboxPath";
            this.tb_CreditorInboxPath.Size = new System.Drawing.Size(324, 20);
            this.tb_CreditorInboxPath.TabIndex = 0;
            this.tb_CreditorInboxPath.WithTooltip = true;
            this.tb_CreditorInboxPath.Leave += new System.EventHandler(this.tb_CreditorScanInbox_Leave);
            // 
            // btn_CreditorInboxPath
            // 
            this.btn_CreditorInboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CreditorInboxPath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CreditorInboxPath.Location = new System.Drawing.Point(338, 18);
            this.btn_CreditorInboxPath.Name = "btn_CreditorInboxPath";
            this.btn_CreditorInboxPath.Size = new System.Drawing.Size(39, 23);
            this.btn_CreditorInboxPath.TabIndex = 1;
            this.btn_CreditorInboxPath.Text = "...";
            this.btn_CreditorInboxPath.TextID = 0;
            this.btn_CreditorInboxPath.TooltipText = "";
            this.btn_CreditorInboxPath.UseVisualStyleBackColor = true;
            this.btn_CreditorInboxPath.Click += new System.EventHandler(this.btn_CreditorScanInbox_Click);
            // 
            // chb_ActivateInbox
            // 
            this.chb_ActivateInbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_ActivateInbox.ForeColor = System.Drawing.Color.Black;
            this.chb_ActivateInbox.Location = new System.Drawing.Point(18, 28);
            this.chb_ActivateInbox.Name = "chb_ActivateInbox";
            this.chb_ActivateInbox.Size = new System.Drawing.Size(374, 20);
            this.chb_ActivateInbox.TabIndex = 2;
            this.chb_ActivateInbox.TabStop = false;
            this.chb_ActivateInbox.Text = "Activate Inbox";
            this.chb_ActivateInbox.TextID = 0;
            this.chb_ActivateInbox.CheckedChanged += new System.EventHandler(this.chb_ActivateInbox_CheckedChanged);
            // 
            // lineInbox
            // 
            this.lineInbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineInbox.Caption = "Inbox";
            this.lineInbox.ForeColor = System.Drawing.Color.Blue;
            this.lineInbox.LineColor = System.Drawing.Color.DarkGray;
            this.lineInbox.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineInbox.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineInbox.LineWidth = 1;
            this.lineInbox.Location = new System.Drawing.Point(4, 4);
            this.lineInbox.Name = "lineInbox";
            this.lineInbox.Size = new System.Drawing.Size(387, 20);
            this.lineInbox.Text = "Inbox";
            this.lineInbox.TextID = 0;
            this.lineInbox.UseMargin = false;
            // 
            // tordavo
            // 
            this.tordavo.Controls.Add(this.chb_ActivateScan);
            this.tordavo.Controls.Add(this.lineTordaVo);
            this.tordavo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tordavo.Location = new System.Drawing.Point(0, 0);
            this.tordavo.Name = "tordavo";
            this.tordavo.Padding = new System.Windows.Forms.Padding(4);
            this.tordavo.Size = new System.Drawing.Size(400, 506);
            this.tordavo.TabIndex = 0;
            // 
            // einvoices
            // 
            this.einvoices.Controls.Add(this.gb_EInvoiceInbox);
            this.einvoices.Controls.Add(this.gb_EInvoiceCredentials);
            this.einvoices.Controls.Add(this.lineEInvoice);
            this.einvoices.Controls.Add(this.gb_EInvoiceProvider);
            this.einvoices.Controls.Add(this.chb_UseEInvoice);
            this.einvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.einvoices.Location = new System.Drawing.Point(0, 0);
            this.einvoices.Name = "einvoices";
            this.einvoices.Padding = new System.Windows.Forms.Padding(4);
            this.einvoices.Size = new System.Drawing.Size(400, 506);
            this.einvoices.TabIndex = 0;
            // 
            // docuware_light
            // 
            this.docuware_light.Controls.Add(this.dwControl);
            this.docuware_light.Controls.Add(this.gb_DocuwareAction);
            this.docuware_light.Controls.Add(this.lineDocuware);
            this.docuware_light.Controls.Add(this.chb_UseDocuware);
            this.docuware_light.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docuware_light.Location = new System.Drawing.Point(0, 0);
            this.docuware_light.Name = "docuware_light";
            this.docuware_light.Padding = new System.Windows.Forms.Padding(4);
            this.docuware_light.Size = new System.Drawing.Size(400, 506);
            this.docuware_light.TabIndex = 0;
            // 
            // dwControl
            // 
            this.dwControl.Location = new System.Drawing.Point(8, 140);
            this.dwControl.MinimumSize = new System.Drawing.Size(380, 372);
            this.dwControl.Name = "dwControl";
            this.dwControl.Size = new System.Drawing.Size(380, 372);
            this.dwControl.TabIndex = 1;
            // 
            // remarks
            // 
            this.remarks.Controls.Add(this.tb_Remarks);
            this.remarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.remarks.Location = new System.Drawing.Point(0, 0);
            this.remarks.Name = "remarks";
            this.remarks.Padding = new System.Windows.Forms.Padding(4);
            this.remarks.Size = new System.Drawing.Size(400, 506);
            this.remarks.TabIndex = 0;
            // 
            // security
            // 
            this.security.Controls.Add(this.lineAPI);
            this.security.Controls.Add(this.lineClientPassword);
            this.security.Controls.Add(this.chb_UsePassInAPI);
            this.security.Controls.Add(this.lbl_ClientPassword);
            this.security.Controls.Add(this.chb_ClientPassKey);
            this.security.Controls.Add(this.tb_ClientPass1);
            this.security.Controls.Add(this.btn_SetPassKey);
            this.security.Controls.Add(this.lbl_VerifyPassword);
            this.security.Controls.Add(this.tb_ClientPass2);
            this.security.Dock = System.Windows.Forms.DockStyle.Fill;
            this.security.Location = new System.Drawing.Point(0, 0);
            this.security.Name = "security";
            this.security.Padding = new System.Windows.Forms.Padding(4);
            this.security.Size = new System.Drawing.Size(400, 506);
            this.security.TabIndex = 0;
            // 
            // doc_management
            // 
            this.doc_management.Controls.Add(this.dmsStoragesControl);
            this.doc_management.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doc_management.Location = new System.Drawing.Point(0, 0);
            this.doc_management.Name = "doc_management";
            this.doc_management.Padding = new System.Windows.Forms.Padding(4);
            this.doc_management.Size = new System.Drawing.Size(400, 506);
            this.doc_management.TabIndex = 0;
            this.doc_management.TabStop = false;
            this.doc_management.Text = "scrollableControl1";
            // 
            // dmsStoragesControl
            // 
            this.dmsStoragesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dmsStoragesControl.Location = new System.Drawing.Point(4, 4);
            this.dmsStoragesControl.Name = "dmsStoragesControl";
            this.dmsStoragesControl.Size = new System.Drawing.Size(392, 498);
            this.dmsStoragesControl.TabIndex = 5;
            // 
            // banks_settings
            // 
            this.banks_settings.Controls.Add(this.bankConnectionSettingsControl);
            this.banks_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.banks_settings.Location = new System.Drawing.Point(0, 0);
            this.banks_settings.Name = "banks_settings";
            this.banks_settings.Size = new System.Drawing.Size(400, 506);
            this.banks_settings.TabIndex = 0;
            this.banks_settings.TabStop = false;
            this.banks_settings.Text = "Banks Settings";
            // 
            // bankConnectionSettingsControl
            // 
            this.bankConnectionSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bankConnectionSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.bankConnectionSettingsControl.Name = "bankConnectionSettingsControl";
            this.bankConnectionSettingsControl.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.bankConnectionSettingsControl.SettingsID = -1;
            this.bankConnectionSettingsControl.ShowWarningMessage = true;
            this.bankConnectionSettingsControl.Size = new System.Drawing.Size(400, 506);
            this.bankConnectionSettingsControl.TabIndex = 0;
            // 
            // settings
            // 
            this.settings.Location = new System.Drawing.Point(0, 0);
            this.settings.Name = "settings";
            this.settings.Size = new System.Drawing.Size(200, 100);
            this.settings.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Controls.Add(this.btn_Save);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 542);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(648, 36);
            this.panelButtons.TabIndex = 1;
            // 
            // TzFormClientDetail
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(648, 601);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(640, 640);
            this.Name = "TzFormClientDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Client Details";
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gb_Backup.ResumeLayout(false);
            this.tlpGeneral.ResumeLayout(false);
            this.tlpGeneral.PerformLayout();
            this.gb_DocuwareAction.ResumeLayout(false);
            this.gb_DocuwareAction.PerformLayout();
            this.gb_EInvoiceInbox.ResumeLayout(false);
            this.gb_EInvoiceInbox.PerformLayout();
            this.gb_EInvoiceCredentials.ResumeLayout(false);
            this.gb_EInvoiceCredentials.PerformLayout();
            this.gb_EInvoiceProvider.ResumeLayout(false);
            this.gb_EInvoiceProvider.PerformLayout();
            this.panelClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Defaults)).EndInit();
            this.other_settings.ResumeLayout(false);
            this.other_settings.PerformLayout();
            this.general_settings.ResumeLayout(false);
            this.general_settings.PerformLayout();
            this.reporting.ResumeLayout(false);
            this.tax_settings.ResumeLayout(false);
            this.tax_settings.PerformLayout();
            this.xml_settings.ResumeLayout(false);
            this.xml_settings.PerformLayout();
            this.inbox.ResumeLayout(false);
            this.gb_DebtorInboxPath.ResumeLayout(false);
            this.gb_DebtorInboxPath.PerformLayout();
            this.gb_CreditorInboxPath.ResumeLayout(false);
            this.gb_CreditorInboxPath.PerformLayout();
            this.tordavo.ResumeLayout(false);
            this.einvoices.ResumeLayout(false);
            this.docuware_light.ResumeLayout(false);
            this.remarks.ResumeLayout(false);
            this.security.ResumeLayout(false);
            this.security.PerformLayout();
            this.doc_management.ResumeLayout(false);
            this.banks_settings.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private PelriDor.TzLabel lbl_LastTimestamp;
        private PelriDor.TzTextBox tb_LasttimeStamp;
        private PelriDor.TzLabel lbl_BackupTS;
        private PelriDor.TzTextBox tb_BackupTS;
        private PelriDor.TzLabel lbl_Mandalink;
        private PelriDor.TzTextBox tb_MandalinkDate;
        private PelriDor.TzCheckBox chb_mandalink;
        private PelriDor.Line line_Mandalink;
        private PelriDor.TzCheckBox chb_VatRounded;
        private PelriDor.TzCheckBox chb_DiscountRounded;
        private PelriDor.TzCheckBox chb_KCRounded;
        private PelriDor.Line line_Rounding;
        private PelriDor.TzTextBox tb_ClientNum;
        private PelriDor.TzGroupBox groupBox1;
        private PelriDor.TzRadioButton rb_VATPaymentBased;
        private PelriDor.TzRadioButton rb_VATAgreed;
        private PelriDor.Line line_Settings;
        private PelriDor.TzComboBox cb_KeyLanguage;
        private PelriDor.TzLabel lbl_ClientLanguage;
        private PelriDor.TzComboBox cb_KeyCurrency;
        private PelriDor.TzLabel lbl_KeyCurrency;
        private PelriDor.TzComboBox cb_KeyCountry;
        private PelriDor.TzLabel lbl_HomeCountry;
        private PelriDor.TzCheckBox chb_TemplateClient;
        private PelriDor.Line line_TaxSettings;
        private PelriDor.TzLabel lbl_VATNumber;
        private PelriDor.TzTextBox tb_VATNumber;
        private PelriDor.TzCheckBox chb_VATSimplified;
        private PelriDor.TzCheckBox chb_VATRequired;
        private PelriDor.TzTextBox tb_Zip;
        private PelriDor.TzTextBox tb_Telephone;
        private PelriDor.TzLabel lbl_Telephone;
        private PelriDor.TzTextBox tb_ContactPerson;
        private PelriDor.TzTextBox tb_City;
        private PelriDor.TzLabel lbl_ContactPerson;
        private PelriDor.TzLabel lbl_City;
        private PelriDor.TzTextBox tb_Street;
        private PelriDor.TzTextBox tb_Name;
        private PelriDor.TzLabel lbl_Zip;
        private PelriDor.TzLabel lbl_Address;
        private PelriDor.TzLabel lbl_Name;
        private PelriDor.TzLabel lbl_ClientNumber;
        private PelriDor.Line line_GeneralAttributes;
        private PelriDor.TzLabel lbl_ClientName;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_Save;
        private PelriDor.TzRadioButton rb_BackupNever;
        private PelriDor.TzRadioButton rb_BackupWhenChanged;
        private PelriDor.TzRadioButton rb_BackupAlways;
        private PelriDor.Line ln_BackupSettings;
        private PelriDor.TzGroupBox gb_Backup;
        private PelriDor.Line line_Reporting;
        private PelriDor.TzCheckBox chb_CUseFreePartyNum;
        private PelriDor.TzCheckBox chb_CUseFreeInvoiceNum;
        private PelriDor.TzLabel lbl_UseFreeParty;
        private PelriDor.TzLabel lbl_UseFreeInvoice;
        private PelriDor.TzCheckBox chb_DUseFreePartyNum;
        private PelriDor.TzCheckBox chb_DUseFreeInvoiceNum;
        private PelriDor.TzLabel lbl_Debtor;
        private PelriDor.TzLabel lbl_Creditor;
        private PelriDor.Line line1;
        private System.Windows.Forms.TableLayoutPanel tlpGeneral;
        private PelriDor.TzLabel lbl_UID;
        private PelriDor.TzLabel lbl_LEI;
        private PelriDor.TzTextBox tb_UID;
        private PelriDor.TzTextBox tb_LEI;
        private PelriDor.TzCheckBox chb_VATPaymentBased;
        private PelriDor.TzLabel lbl_Tag;
        private PelriDor.TzTextBox tb_Tag;
        private PelriDor.TzLabel lbl_Creditor2;
        private PelriDor.TzLabel lbl_Debtor2;
        private PelriDor.TzCheckBox chb_IncSalesInvFreeNum;
        private PelriDor.TzLabel lbl_UniqueIncremental;
        private PelriDor.TzCheckBox chb_IncPurchaseInvFreeNum;
        private PelriDor.Line line_InvoiceFreeNum;
        private PelriDor.Line line2;
        private PelriDor.TzCheckBox chb_UpdateDailyRates;
        private PelriDor.Line line_DailyRates;
        private PelriDor.TzCheckBox chb_AddMissingCCPosting;
        private PelriDor.TzCheckBox chb_showAllTransactions;
        private PelriDor.Line line_GeneralLager;
        private PelriDor.TzCheckBox chb_ControlISOCodes;
        private PelriDor.Line line_Control_ISO;
        private PelriDor.TzGroupBox gb_DocuwareAction;
        private PelriDor.TzRadioButton rb_DocuwareOpenDownload;
        private PelriDor.TzRadioButton rb_DocuwareDownload;
        private PelriDor.TzRadioButton rb_DocuwareOpen;
        private PelriDor.Line lineDocuware;
        private PelriDor.TzGroupBox gb_EInvoiceInbox;
        private PelriDor.TzTextBox tb_EInvoiceInbox;
        private PelriDor.TzButton btn_EInvoiceInbox;
        private PelriDor.Line lineEInvoice;
        private PelriDor.TzGroupBox gb_EInvoiceCredentials;
        private PelriDor.TzButton btn_CheckConnection;
        private PelriDor.TzLabel lbl_UserName;
        private System.Windows.Forms.TextBox tb_userName;
        private PelriDor.TzLabel lbl_Password;
        private System.Windows.Forms.TextBox tb_AccountNum;
        private System.Windows.Forms.TextBox tb_password;
        private PelriDor.TzLabel lbl_AccountNum;
        private PelriDor.TzGroupBox gb_EInvoiceProvider;
        private PelriDor.TzRadioButton rb_SIX;
        private PelriDor.TzRadioButton rb_PostFinance;
        private PelriDor.Line lineTordaVo;
        private PelriDor.TzCheckBox chb_ActivateScan;
        private PelriDor.TzCheckBox chb_UseEInvoice;
        private PelriDor.TzCheckBox chb_UseDocuware;
        private System.Windows.Forms.RichTextBox tb_Remarks;
        private PelriDor.Line lineAPI;
        private PelriDor.TzCheckBox chb_UsePassInAPI;
        private PelriDor.TzCheckBox chb_ClientPassKey;
        private PelriDor.TzButton btn_SetPassKey;
        private System.Windows.Forms.TextBox tb_ClientPass2;
        private PelriDor.TzLabel lbl_VerifyPassword;
        private PelriDor.Line lineClientPassword;
        private System.Windows.Forms.TextBox tb_ClientPass1;
        private PelriDor.TzLabel lbl_ClientPassword;
        private System.Windows.Forms.Panel panelClient;
        private System.Windows.Forms.PictureBox btn_Defaults;
        private TelbeNix.TreeViewPanel treeViewPanel;
        private System.Windows.Forms.Panel other_settings;
        private PelriDor.TzCheckBox chb_invoiceAuthorized;
        private PelriDor.Line line_Other;
        private PelriDor.TzCheckBox chb_AllowBookClosedFY;
        private PelriDor.TzCheckBox chb_autoAddDiscountNotes;
        private PelriDor.Line line_ReceivablesPayables;
        private System.Windows.Forms.Panel general_settings;
        private System.Windows.Forms.Panel reporting;
        private System.Windows.Forms.Panel tax_settings;
        private System.Windows.Forms.Panel xml_settings;
        private System.Windows.Forms.ScrollableControl inbox;
        private PelriDor.TzGroupBox gb_DebtorInboxPath;
        private PelriDor.TzTextBox tb_DebtorInboxPath;
        private PelriDor.TzButton btn_DebtorInboxPath;
        private PelriDor.TzGroupBox gb_CreditorInboxPath;
        private PelriDor.TzTextBox tb_CreditorInboxPath;
        private PelriDor.TzButton btn_CreditorInboxPath;
        private PelriDor.TzCheckBox chb_ActivateInbox;
        private PelriDor.Line lineInbox;
        private System.Windows.Forms.Panel tordavo;
        private System.Windows.Forms.Panel einvoices;
        private System.Windows.Forms.Panel docuware_light;
        private TzDWSettingsControl dwControl;
        private System.Windows.Forms.Panel remarks;
        private System.Windows.Forms.Panel security;
        private System.Windows.Forms.ScrollableControl doc_management;
        private TelbeNix.DMS.DMSStoragesControl dmsStoragesControl;
        private System.Windows.Forms.ScrollableControl banks_settings;
        private PelvaTor.Classes.BC.BankConnectionSettingsControl bankConnectionSettingsControl;
        private System.Windows.Forms.Panel settings;
        private PelriDor.Panel3D panelButtons;
    }
}
