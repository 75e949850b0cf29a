namespace PelvaTor
{
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System;
    using SelviRel;
    using TelbeNix;
    using PelriDor;

    partial class EBICSManagerSettingsControl
    {
        private void InitializeComponent()
        {
            this.treeViewPanel = new TelbeNix.TreeViewPanel();
            this.panelUserSettings = new System.Windows.Forms.ScrollableControl();
            this.lineUserSettings = new PelriDor.Line();
            this.panelBankSettings = new System.Windows.Forms.ScrollableControl();
            this.lineBankSettings = new PelriDor.Line();
            this.panelHIA = new System.Windows.Forms.ScrollableControl();
            this.tb_CurrentDate = new PelriDor.TzTextBox();
            this.lbl_KeyExpDate = new PelriDor.TzLabel();
            this.btn_UpdateKeys = new PelriDor.TzButton();
            this.btn_SignLoad = new PelriDor.TzButton();
            this.btn_EncKeysSave = new PelriDor.TzButton();
            this.btn_EncKeysLoad = new PelriDor.TzButton();
            this.btn_SignSave = new PelriDor.TzButton();
            this.btn_AuthKeysSave = new PelriDor.TzButton();
            this.btn_AuthKeysLoad = new PelriDor.TzButton();
            this.panelOtherSettings = new System.Windows.Forms.ScrollableControl();
            this.lbl_Pain008OrderType = new PelriDor.TzLabel();
            this.cmb_Pain008Order = new PelriDor.TzComboBox();
            this.chb_SendX509 = new PelriDor.TzCheckBox2();
            this.line_INI_HIA = new PelriDor.Line();
            this.line_Localization = new PelriDor.Line();
            this.cmb_Camt54Order = new PelriDor.TzComboBox();
            this.lbl_LanguageCode = new PelriDor.TzLabel();
            this.lbl_Camt54OrderType = new PelriDor.TzLabel();
            this.cmb_LanaguageCode = new PelriDor.TzComboBox();
            this.cmb_Camt53Order = new PelriDor.TzComboBox();
            this.lbl_CountryCode = new PelriDor.TzLabel();
            this.lbl_Camt53OrderType = new PelriDor.TzLabel();
            this.cmb_CountryCode = new PelriDor.TzComboBox();
            this.line_OrderType = new PelriDor.Line();
            this.lbl_Pain001OrderType = new PelriDor.TzLabel();
            this.cb_Pain001OrderType = new PelriDor.TzComboBox();
            this.cmb_Pain002Order = new PelriDor.TzComboBox();
            this.lbl_Pain002OrderType = new PelriDor.TzLabel();
            this.chb_enableEDS = new PelriDor.TzCheckBox2();
            this.lbl_Version = new PelriDor.TzLabel();
            this.cmb_SignVersion = new System.Windows.Forms.ComboBox();
            this.lbl_EncKeyType = new PelriDor.TzLabel();
            this.lbl_AuthKeyType = new PelriDor.TzLabel();
            this.btn_GetBankCerts = new PelriDor.TzButton();
            this.tb_BankEncryptionCert = new PelriDor.TzTextBox();
            this.tb_BankAuthCert = new PelriDor.TzTextBox();
            this.tb_BankName = new PelriDor.TzTextBox();
            this.tb_ParnerID = new PelriDor.TzTextBox();
            this.tb_UserID = new PelriDor.TzTextBox();
            this.tb_HostID = new PelriDor.TzTextBox();
            this.tb_Port = new PelriDor.TzTextBox();
            this.tb_ServerUrl = new PelriDor.TzTextBox();
            this.lbl_BankEncryptionCert = new PelriDor.TzLabel();
            this.lbl_BankAuthCertificate = new PelriDor.TzLabel();
            this.line_BankKeys = new PelriDor.Line();
            this.btn_PrintINI = new PelriDor.TzButton();
            this.btn_SendINI = new PelriDor.TzButton();
            this.btn_HIAPrint = new PelriDor.TzButton();
            this.btn_SendHIA = new PelriDor.TzButton();
            this.chb_UseSameCert = new PelriDor.TzCheckBox2();
            this.lineSignature = new PelriDor.Line();
            this.line_AuthEncr = new PelriDor.Line();
            this.btn_SelectSignCert = new PelriDor.TzLabel();
            this.btn_SelectEncryptionCert = new PelriDor.TzLabel();
            this.btn_AuthorizationCert = new PelriDor.TzLabel();
            this.lbl_BankName = new PelriDor.TzLabel();
            this.btn_Check = new PelriDor.TzButton();
            this.lbl_PartnerID = new PelriDor.TzLabel();
            this.lbl_UserID = new PelriDor.TzLabel();
            this.lbl_HostID = new PelriDor.TzLabel();
            this.lineBankConnectionSettings = new PelriDor.Line();
            this.cmb_Version = new PelriDor.TzComboBox();
            this.lblVersion = new PelriDor.TzLabel();
            this.lbl_Port = new PelriDor.TzLabel();
            this.lbl_server = new PelriDor.TzLabel();
            this.panelBankPublicKeys = new System.Windows.Forms.ScrollableControl();
            this.panelPain001 = new System.Windows.Forms.ScrollableControl();
            this.сhb_Pain001AutoDetect = new PelriDor.TzCheckBox2();
            this.lbl_Pain001Container = new PelriDor.TzLabel();
            this.cb_Pain001Container = new PelriDor.TzComboBox();
            this.lbl_Pain001MessageVersion = new PelriDor.TzLabel();
            this.cb_Pain001MessageVersion = new PelriDor.TzComboBox();
            this.lbl_Pain001MessageName = new PelriDor.TzLabel();
            this.cb_Pain001MessageName = new PelriDor.TzComboBox();
            this.lbl_Pain001ServiceOption = new PelriDor.TzLabel();
            this.cb_Pain001ServiceOption = new PelriDor.TzComboBox();
            this.lbl_Pain001ServiceScope = new PelriDor.TzLabel();
            this.cb_Pain001ServiceScope = new PelriDor.TzComboBox();
            this.lbl_Pain001ServiceName = new PelriDor.TzLabel();
            this.cb_Pain001ServiceName = new PelriDor.TzComboBox();
            this.line1_EBICS30 = new PelriDor.Line();
            this.line1_EBICS25 = new PelriDor.Line();
            this.panelPain008 = new System.Windows.Forms.ScrollableControl();
            this.lbl_Pain008MessageVersion = new PelriDor.TzLabel();
            this.cb_Pain008MessageVersion = new PelriDor.TzComboBox();
            this.lbl_Pain008Container = new PelriDor.TzLabel();
            this.cb_Pain008Container = new PelriDor.TzComboBox();
            this.lbl_Pain008MessageName = new PelriDor.TzLabel();
            this.cb_Pain008MessageName = new PelriDor.TzComboBox();
            this.lbl_Pain008ServiceOption = new PelriDor.TzLabel();
            this.cb_Pain008ServiceOption = new PelriDor.TzComboBox();
            this.lbl_Pain008ServiceScope = new PelriDor.TzLabel();
            this.cb_Pain008ServiceScope = new PelriDor.TzComboBox();
            this.lbl_Pain008ServiceName = new PelriDor.TzLabel();
            this.cb_Pain008ServiceName = new PelriDor.TzComboBox();
            this.line2_EBICS30 = new PelriDor.Line();
            this.line2_EBICS25 = new PelriDor.Line();
            this.panelPain002 = new System.Windows.Forms.ScrollableControl();
            this.lbl_Pain002MessageVersion = new PelriDor.TzLabel();
            this.cb_Pain002MessageVersion = new PelriDor.TzComboBox();
            this.lbl_Pain002Container = new PelriDor.TzLabel();
            this.cb_Pain002Container = new PelriDor.TzComboBox();
            this.lbl_Pain002MessageName = new PelriDor.TzLabel();
            this.cb_Pain002MessageName = new PelriDor.TzComboBox();
            this.lbl_Pain002ServiceOption = new PelriDor.TzLabel();
            this.cb_Pain002ServiceOption = new PelriDor.TzComboBox();
            this.lbl_Pain002ServiceScope = new PelriDor.TzLabel();
            this.cb_Pain002ServiceScope = new PelriDor.TzComboBox();
            this.lbl_Pain002ServiceName = new PelriDor.TzLabel();
            this.cb_Pain002ServiceName = new PelriDor.TzComboBox();
            this.line3_EBICS30 = new PelriDor.Line();
            this.line3_EBICS25 = new PelriDor.Line();
            this.panelCamt53 = new System.Windows.Forms.ScrollableControl();
            this.lbl_Camt53MessageVersion = new PelriDor.TzLabel();
            this.cb_Camt53MessageVersion = new PelriDor.TzComboBox();
            this.lbl_Camt53Container = new PelriDor.TzLabel();
            this.cb_Camt53Container = new PelriDor.TzComboBox();
            this.lbl_Camt53MessageName = new PelriDor.TzLabel();
            this.cb_Camt53MessageName = new PelriDor.TzComboBox();
            this.lbl_Camt53ServiceOption = new PelriDor.TzLabel();
            this.cb_Camt53ServiceOption = new PelriDor.TzComboBox();
            this.lbl_Camt53ServiceScope = new PelriDor.TzLabel();
            this.cb_Camt53ServiceScope = new PelriDor.TzComboBox();
            this.lbl_Camt53ServiceName = new PelriDor.TzLabel();
            this.cb_Camt53ServiceName = new PelriDor.TzComboBox();
            this.line4_EBICS30 = new PelriDor.Line();
            this.line4_EBICS25 = new PelriDor.Line();
            this.panelCamt54 = new System.Windows.Forms.ScrollableControl();
            this.lbl_Camt54MessageVersion = new PelriDor.TzLabel();
            this.cb_Camt54MessageVersion = new PelriDor.TzComboBox();
            this.lbl_Camt54Container = new PelriDor.TzLabel();
            this.cb_Camt54Container = new PelriDor.TzComboBox();
            this.lbl_Camt54MessageName = new PelriDor.TzLabel();
            this.cb_Camt54MessageName = new PelriDor.TzComboBox();
            this.lbl_Camt54ServiceOption = new PelriDor.TzLabel();
            this.cb_Camt54ServiceOption = new PelriDor.TzComboBox();
            this.lbl_Camt54ServiceScope = new PelriDor.TzLabel();
            this.cb_Camt54ServiceScope = new PelriDor.TzComboBox();
            this.lbl_Camt54ServiceName = new PelriDor.TzLabel();
            this.cb_Camt54ServiceName = new PelriDor.TzComboBox();
            this.line5_EBICS30 = new PelriDor.Line();
            this.line5_EBICS25 = new PelriDor.Line();
            this.сhb_Pain008AutoDetect = new PelriDor.TzCheckBox2();
            this.сhb_Pain002AutoDetect = new PelriDor.TzCheckBox2();
            this.сhb_Camt53AutoDetect = new PelriDor.TzCheckBox2();
            this.сhb_Camt54AutoDetect = new PelriDor.TzCheckBox2();
            this.panelUserSettings.SuspendLayout();
            this.panelBankSettings.SuspendLayout();
            this.panelHIA.SuspendLayout();
            this.panelOtherSettings.SuspendLayout();
            this.panelBankPublicKeys.SuspendLayout();
            this.panelPain001.SuspendLayout();
            this.panelPain008.SuspendLayout();
            this.panelPain002.SuspendLayout();
            this.panelCamt53.SuspendLayout();
            this.panelCamt54.SuspendLayout();
            this.SuspendLayout();

            // 
            // lbl_Pain008OrderType
            // 
            this.lbl_Pain008OrderType.AutoEllipsis = true;
            this.lbl_Pain008OrderType.AutoSize = true;
            this.lbl_Pain008OrderType.TextID = 0;
            this.lbl_Pain008OrderType.Location = new System.Drawing.Point(8, 24);
            this.lbl_Pain008OrderType.Name = "lbl_Pain008OrderType";
            this.lbl_Pain008OrderType.Size = new System.Drawing.Size(56, 13);
            this.lbl_Pain008OrderType.TabIndex = 0;
            this.lbl_Pain008OrderType.Text = "Order type";
            this.lbl_Pain008OrderType.TooltipText = "";
            // 
            // cmb_Pain008Order
            // 
            this.cmb_Pain008Order.FormattingEnabled = true;
            this.cmb_Pain008Order.Location = new System.Drawing.Point(139, 19);
            this.cmb_Pain008Order.Name = "cmb_Pain008Order";
            this.cmb_Pain008Order.Size = new System.Drawing.Size(144, 21);
            this.cmb_Pain008Order.TabIndex = 1;
            this.cmb_Pain008Order.IsLocalizableItems = true;
            this.cmb_Pain008Order.Items.AddRange(new object[] {
            "",
            "CCT",
            "XCT",
            "XE2",
            "FUL"});
            // 
            // chb_SendX509
            // 
            this.chb_SendX509.AutoSize = true;
            this.chb_SendX509.Location = new System.Drawing.Point(6, 234);
            this.chb_SendX509.Name = "chb_SendX509";
            this.chb_SendX509.Size = new System.Drawing.Size(193, 17);
            this.chb_SendX509.TabIndex = 17;
            this.chb_SendX509.Text = "Include certificate data (if available)";
            this.chb_SendX509.TextID = 0;
            this.chb_SendX509.UseVisualStyleBackColor = true;
            // 
            // line_INI_HIA
            // 
            this.line_INI_HIA.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line_INI_HIA.Caption = "INI/HIA";
            this.line_INI_HIA.ForeColor = System.Drawing.Color.Blue;
            this.line_INI_HIA.LineColor = System.Drawing.Color.LightGray;
            this.line_INI_HIA.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_INI_HIA.LineStyle = DashStyle.Solid;
            this.line_INI_HIA.LineWidth = 1;
            this.line_INI_HIA.TextID = 0;
            this.line_INI_HIA.Location = new System.Drawing.Point(0, 210);
            this.line_INI_HIA.Name = "line_INI_HIA";
            this.line_INI_HIA.Size = new System.Drawing.Size(475, 16);
            this.line_INI_HIA.Text = "INI/HIA";
            // 
            // line_Localization
            // 
            this.line_Localization.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line_Localization.Caption = "Localization";
            this.line_Localization.ForeColor = System.Drawing.Color.Blue;
            this.line_Localization.LineColor = System.Drawing.Color.LightGray;
            this.line_Localization.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Localization.LineStyle = DashStyle.Solid;
            this.line_Localization.LineWidth = 1;
            this.line_Localization.TextID = 0;
            this.line_Localization.Location = new System.Drawing.Point(0, 169);
            this.line_Localization.Name = "line_Localization";
            this.line_Localization.Size = new System.Drawing.Size(475, 16);
            this.line_Localization.Text = "Localization";
            // 
            // cmb_Camt54Order
            // 
            this.cmb_Camt54Order.FormattingEnabled = true;
            this.cmb_Camt54Order.Location = new System.Drawing.Point(139, 19);
            this.cmb_Camt54Order.Name = "cmb_Camt54Order";
            this.cmb_Camt54Order.Size = new System.Drawing.Size(144, 21);
            this.cmb_Camt54Order.TabIndex = 1;
            this.cmb_Camt54Order.IsLocalizableItems = true;
            this.cmb_Camt54Order.Items.AddRange(new object[] {
            "",
            "Z54",
            "ZE1",
            "ZS2",
            "ZS3",
            "ZS4",
            "ZQR",
            "ZRF",
            "FDL"});
            this.cmb_Camt54Order.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lbl_LanguageCode
            // 
            this.lbl_LanguageCode.AutoEllipsis = true;
            this.lbl_LanguageCode.AutoSize = true;
            this.lbl_LanguageCode.TextID = 0;
            this.lbl_LanguageCode.Location = new System.Drawing.Point(3, 193);
            this.lbl_LanguageCode.Name = "lbl_LanguageCode";
            this.lbl_LanguageCode.Size = new System.Drawing.Size(82, 13);
            this.lbl_LanguageCode.TabIndex = 0;
            this.lbl_LanguageCode.Text = "Language code";
            this.lbl_LanguageCode.TooltipText = "";
            // 
            // lbl_Camt54OrderType
            // 
            this.lbl_Camt54OrderType.AutoEllipsis = true;
            this.lbl_Camt54OrderType.AutoSize = true;
            this.lbl_Camt54OrderType.TextID = 0;
            this.lbl_Camt54OrderType.Location = new System.Drawing.Point(8, 24);
            this.lbl_Camt54OrderType.Name = "lbl_Camt54OrderType";
            this.lbl_Camt54OrderType.Size = new System.Drawing.Size(56, 13);
            this.lbl_Camt54OrderType.TabIndex = 0;
            this.lbl_Camt54OrderType.Text = "Order type";
            this.lbl_Camt54OrderType.TooltipText = "";
            // 
            // cmb_LanaguageCode
            // 
            this.cmb_LanaguageCode.FormattingEnabled = true;
            this.cmb_LanaguageCode.Items.AddRange(new object[] {
            "de",
            "fr",
            "en"});
            this.cmb_LanaguageCode.Location = new System.Drawing.Point(139, 190);
            this.cmb_LanaguageCode.Name = "cmb_LanaguageCode";
            this.cmb_LanaguageCode.Size = new System.Drawing.Size(144, 21);
            this.cmb_LanaguageCode.TabIndex = 1;
            this.cmb_LanaguageCode.IsLocalizableItems = true;
            this.cmb_LanaguageCode.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // cmb_Camt53Order
            // 
            this.cmb_Camt53Order.FormattingEnabled = true;
            this.cmb_Camt53Order.Location = new System.Drawing.Point(139, 19);
            this.cmb_Camt53Order.Name = "cmb_Camt53Order";
            this.cmb_Camt53Order.Size = new System.Drawing.Size(144, 21);
            this.cmb_Camt53Order.TabIndex = 1;
            this.cmb_Camt53Order.IsLocalizableItems = true;
            this.cmb_Camt53Order.Items.AddRange(new object[] {
            "",
            "Z53",
            "FDL"});
            this.cmb_Camt53Order.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lbl_CountryCode
            // 
            this.lbl_CountryCode.AutoEllipsis = true;
            this.lbl_CountryCode.AutoSize = true;
            this.lbl_CountryCode.TextID = 0;
            this.lbl_CountryCode.Location = new System.Drawing.Point(3, 217);
            this.lbl_CountryCode.Name = "lbl_CountryCode";
            this.lbl_CountryCode.Size = new System.Drawing.Size(70, 13);
            this.lbl_CountryCode.TabIndex = 2;
            this.lbl_CountryCode.Text = "Country code";
            this.lbl_CountryCode.TooltipText = "";
            // 
            // lbl_Camt53OrderType
            // 
            this.lbl_Camt53OrderType.AutoEllipsis = true;
            this.lbl_Camt53OrderType.AutoSize = true;
            this.lbl_Camt53OrderType.TextID = 0;
            this.lbl_Camt53OrderType.Location = new System.Drawing.Point(8, 24);
            this.lbl_Camt53OrderType.Name = "lbl_Camt53OrderType";
            this.lbl_Camt53OrderType.Size = new System.Drawing.Size(56, 13);
            this.lbl_Camt53OrderType.TabIndex = 0;
            this.lbl_Camt53OrderType.Text = "Order type";
            this.lbl_Camt53OrderType.TooltipText = "";
            // 
            // cmb_CountryCode
            // 
            this.cmb_CountryCode.FormattingEnabled = true;
            this.cmb_CountryCode.Items.AddRange(new object[] {
            "CH",
            "EU",
            "FR",
            "DE"});
            this.cmb_CountryCode.Location = new System.Drawing.Point(139, 214);
            this.cmb_CountryCode.Name = "cmb_CountryCode";
            this.cmb_CountryCode.Size = new System.Drawing.Size(144, 21);
            this.cmb_CountryCode.TabIndex = 3;
            this.cmb_CountryCode.IsLocalizableItems = true;
            this.cmb_CountryCode.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // line_OrderType
            // 
            this.line_OrderType.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line_OrderType.Caption = "Order types";
            this.line_OrderType.ForeColor = System.Drawing.Color.Blue;
            this.line_OrderType.LineColor = System.Drawing.Color.LightGray;
            this.line_OrderType.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_OrderType.LineStyle = DashStyle.Solid;
            this.line_OrderType.LineWidth = 1;
            this.line_OrderType.TextID = 0;
            this.line_OrderType.Visible = false;
            this.line_OrderType.Location = new System.Drawing.Point(0, 3);
            this.line_OrderType.Name = "line_OrderType";
            this.line_OrderType.Size = new System.Drawing.Size(475, 16);
            this.line_OrderType.Text = "Order types";
            // 
            // lbl_Pain001OrderType
            // 
            this.lbl_Pain001OrderType.AutoEllipsis = true;
            this.lbl_Pain001OrderType.AutoSize = true;
            this.lbl_Pain001OrderType.TextID = 0;
            this.lbl_Pain001OrderType.Location = new System.Drawing.Point(8, 24);
            this.lbl_Pain001OrderType.Name = "lbl_Pain001OrderType";
            this.lbl_Pain001OrderType.Size = new System.Drawing.Size(56, 13);
            this.lbl_Pain001OrderType.TabIndex = 0;
            this.lbl_Pain001OrderType.Text = "Order type";
            this.lbl_Pain001OrderType.TooltipText = "";
            // 
            // cb_Pain001OrderType
            // 
            this.cb_Pain001OrderType.FormattingEnabled = true;
            this.cb_Pain001OrderType.Items.AddRange(new object[] {
            "",
            "XE2",
            "XCT",
            "CCT",
            "FUL"});
            this.cb_Pain001OrderType.Text = "XE2";
            this.cb_Pain001OrderType.Location = new System.Drawing.Point(139, 19);
            this.cb_Pain001OrderType.Name = "cb_Pain001OrderType";
            this.cb_Pain001OrderType.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001OrderType.TabIndex = 1;
            this.cb_Pain001OrderType.IsLocalizableItems = true;
            this.cb_Pain001OrderType.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // cmb_Pain002Order
            // 
            this.cmb_Pain002Order.FormattingEnabled = true;
            this.cmb_Pain002Order.Location = new System.Drawing.Point(139, 19);
            this.cmb_Pain002Order.Name = "cmb_Pain002Order";
            this.cmb_Pain002Order.Size = new System.Drawing.Size(144, 21);
            this.cmb_Pain002Order.TabIndex = 1;
            this.cmb_Pain002Order.IsLocalizableItems = true;
            this.cmb_Pain002Order.Items.AddRange(new object[] {
            "",
            "Z01",
            "FDL"});
            this.cmb_Pain002Order.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lbl_Pain002OrderType
            // 
            this.lbl_Pain002OrderType.AutoEllipsis = true;
            this.lbl_Pain002OrderType.AutoSize = true;
            this.lbl_Pain002OrderType.TextID = 0;
            this.lbl_Pain002OrderType.Location = new System.Drawing.Point(8, 24);
            this.lbl_Pain002OrderType.Name = "lbl_Pain002OrderType";
            this.lbl_Pain002OrderType.Size = new System.Drawing.Size(56, 13);
            this.lbl_Pain002OrderType.TabIndex = 0;
            this.lbl_Pain002OrderType.Text = "Order type";
            this.lbl_Pain002OrderType.TooltipText = "";
            // 
            // chb_enableEDS
            // 
            this.chb_enableEDS.AutoSize = true;
            this.chb_enableEDS.Location = new System.Drawing.Point(6, 184);
            this.chb_enableEDS.Name = "chb_enableEDS";
            this.chb_enableEDS.Size = new System.Drawing.Size(210, 17);
            this.chb_enableEDS.TabIndex = 16;
            this.chb_enableEDS.Text = "Enable Electronic Distributed Signature";
            this.chb_enableEDS.TextID = 0;
            this.chb_enableEDS.UseVisualStyleBackColor = true;
            // 
            // lbl_Version
            // 
            this.lbl_Version.AutoEllipsis = true;
            this.lbl_Version.AutoSize = true;
            this.lbl_Version.TextID = 0;
            this.lbl_Version.Location = new System.Drawing.Point(3, 158);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(45, 13);
            this.lbl_Version.TabIndex = 13;
            this.lbl_Version.Text = "Version:";
            this.lbl_Version.TooltipText = "";
            // 
            // cmb_SignVersion
            // 
            this.cmb_SignVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_SignVersion.FormattingEnabled = true;
            this.cmb_SignVersion.Location = new System.Drawing.Point(76, 153);
            this.cmb_SignVersion.Name = "cmb_SignVersion";
            this.cmb_SignVersion.Size = new System.Drawing.Size(144, 21);
            this.cmb_SignVersion.TabIndex = 14;
            this.cmb_SignVersion.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lbl_EncKeyType
            // 
            this.lbl_EncKeyType.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.lbl_EncKeyType.AutoEllipsis = true;
            this.lbl_EncKeyType.AutoSize = true;
            this.lbl_EncKeyType.TextID = 0;
            this.lbl_EncKeyType.Location = new System.Drawing.Point(393, 92);
            this.lbl_EncKeyType.Name = "lbl_EncKeyType";
            this.lbl_EncKeyType.Size = new System.Drawing.Size(35, 13);
            this.lbl_EncKeyType.TabIndex = 4;
            this.lbl_EncKeyType.Text = "TYPE";
            this.lbl_EncKeyType.TooltipText = "";
            // 
            // lbl_AuthKeyType
            // 
            this.lbl_AuthKeyType.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.lbl_AuthKeyType.AutoEllipsis = true;
            this.lbl_AuthKeyType.AutoSize = true;
            this.lbl_AuthKeyType.TextID = 0;
            this.lbl_AuthKeyType.Location = new System.Drawing.Point(393, 29);
            this.lbl_AuthKeyType.Name = "lbl_AuthKeyType";
            this.lbl_AuthKeyType.Size = new System.Drawing.Size(35, 13);
            this.lbl_AuthKeyType.TabIndex = 1;
            this.lbl_AuthKeyType.Text = "TYPE";
            this.lbl_AuthKeyType.TooltipText = "";
            // 
            // btn_GetBankCerts
            // 
            this.btn_GetBankCerts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_GetBankCerts.TextID = 0;
            this.btn_GetBankCerts.TooltipText = "";
            this.btn_GetBankCerts.Location = new System.Drawing.Point(3, 149);
            this.btn_GetBankCerts.Name = "btn_GetBankCerts";
            this.btn_GetBankCerts.Size = new System.Drawing.Size(222, 23);
            this.btn_GetBankCerts.TabIndex = 6;
            this.btn_GetBankCerts.Text = "Retreive bank certificates";
            this.btn_GetBankCerts.UseVisualStyleBackColor = false;
            this.btn_GetBankCerts.Click += new System.EventHandler(this.btn_GetBankCerts_Click);
            // 
            // tb_BankEncryptionCert
            // 
            this.tb_BankEncryptionCert.AllowPaste = true;
            this.tb_BankEncryptionCert.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.tb_BankEncryptionCert.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb_BankEncryptionCert.Location = new System.Drawing.Point(4, 108);
            this.tb_BankEncryptionCert.MaxLength = 4000;
            this.tb_BankEncryptionCert.Multiline = true;
            this.tb_BankEncryptionCert.Name = "tb_BankEncryptionCert";
            this.tb_BankEncryptionCert.ReadOnly = true;
            this.tb_BankEncryptionCert.Size = new System.Drawing.Size(428, 33);
            this.tb_BankEncryptionCert.TabIndex = 5;
            this.tb_BankEncryptionCert.TabStop = false;
            this.tb_BankEncryptionCert.WithTooltip = true;
            // 
            // tb_BankAuthCert
            // 
            this.tb_BankAuthCert.AllowPaste = true;
            this.tb_BankAuthCert.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.tb_BankAuthCert.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb_BankAuthCert.Location = new System.Drawing.Point(4, 49);
            this.tb_BankAuthCert.MaxLength = 4000;
            this.tb_BankAuthCert.Multiline = true;
            this.tb_BankAuthCert.Name = "tb_BankAuthCert";
            this.tb_BankAuthCert.ReadOnly = true;
            this.tb_BankAuthCert.Size = new System.Drawing.Size(428, 33);
            this.tb_BankAuthCert.TabIndex = 2;
            this.tb_BankAuthCert.TabStop = false;
            this.tb_BankAuthCert.WithTooltip = true;
            // 
            // tb_BankName
            // 
            this.tb_BankName.AllowPaste = true;
            this.tb_BankName.Location = new System.Drawing.Point(139, 95);
            this.tb_BankName.MaxLength = 4000;
            this.tb_BankName.Name = "tb_BankName";
            this.tb_BankName.Size = new System.Drawing.Size(336, 20);
            this.tb_BankName.TabIndex = 5;
            this.tb_BankName.WithTooltip = true;
            this.tb_BankName.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // tb_ParnerID
            // 
            this.tb_ParnerID.AllowPaste = true;
            this.tb_ParnerID.Location = new System.Drawing.Point(139, 22);
            this.tb_ParnerID.MaxLength = 4000;
            this.tb_ParnerID.Name = "tb_ParnerID";
            this.tb_ParnerID.Size = new System.Drawing.Size(144, 20);
            this.tb_ParnerID.TabIndex = 1;
            this.tb_ParnerID.WithTooltip = true;
            this.tb_ParnerID.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // tb_UserID
            // 
            this.tb_UserID.AllowPaste = true;
            this.tb_UserID.Location = new System.Drawing.Point(139, 48);
            this.tb_UserID.MaxLength = 4000;
            this.tb_UserID.Name = "tb_UserID";
            this.tb_UserID.Size = new System.Drawing.Size(144, 20);
            this.tb_UserID.TabIndex = 3;
            this.tb_UserID.WithTooltip = true;
            this.tb_UserID.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // tb_HostID
            // 
            this.tb_HostID.AllowPaste = true;
            this.tb_HostID.Location = new System.Drawing.Point(139, 118);
            this.tb_HostID.MaxLength = 4000;
            this.tb_HostID.Name = "tb_HostID";
            this.tb_HostID.Size = new System.Drawing.Size(336, 20);
            this.tb_HostID.TabIndex = 7;
            this.tb_HostID.WithTooltip = true;
            this.tb_HostID.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // tb_Port
            // 
            this.tb_Port.AllowPaste = true;
            this.tb_Port.Location = new System.Drawing.Point(139, 46);
            this.tb_Port.MaxLength = 4000;
            this.tb_Port.Name = "tb_Port";
            this.tb_Port.Size = new System.Drawing.Size(144, 20);
            this.tb_Port.TabIndex = 3;
            this.tb_Port.WithTooltip = true;
            this.tb_Port.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // tb_ServerUrl
            // 
            this.tb_ServerUrl.AllowPaste = true;
            this.tb_ServerUrl.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.tb_ServerUrl.Location = new System.Drawing.Point(139, 23);
            this.tb_ServerUrl.MaxLength = 4000;
            this.tb_ServerUrl.Name = "tb_ServerUrl";
            this.tb_ServerUrl.Size = new System.Drawing.Size(336, 20);
            this.tb_ServerUrl.TabIndex = 1;
            this.tb_ServerUrl.WithTooltip = true;
            this.tb_ServerUrl.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lbl_BankEncryptionCert
            // 
            this.lbl_BankEncryptionCert.AutoEllipsis = true;
            this.lbl_BankEncryptionCert.AutoSize = true;
            this.lbl_BankEncryptionCert.TextID = 0;
            this.lbl_BankEncryptionCert.Location = new System.Drawing.Point(1, 88);
            this.lbl_BankEncryptionCert.Name = "lbl_BankEncryptionCert";
            this.lbl_BankEncryptionCert.Size = new System.Drawing.Size(134, 13);
            this.lbl_BankEncryptionCert.TabIndex = 3;
            this.lbl_BankEncryptionCert.Text = "Encryption public key hash";
            this.lbl_BankEncryptionCert.TooltipText = "";
            // 
            // lbl_BankAuthCertificate
            // 
            this.lbl_BankAuthCertificate.AutoEllipsis = true;
            this.lbl_BankAuthCertificate.AutoSize = true;
            this.lbl_BankAuthCertificate.TextID = 0;
            this.lbl_BankAuthCertificate.Location = new System.Drawing.Point(1, 29);
            this.lbl_BankAuthCertificate.Name = "lbl_BankAuthCertificate";
            this.lbl_BankAuthCertificate.Size = new System.Drawing.Size(145, 13);
            this.lbl_BankAuthCertificate.TabIndex = 0;
            this.lbl_BankAuthCertificate.Text = "Authorization public key hash";
            this.lbl_BankAuthCertificate.TooltipText = "";
            // 
            // line_BankKeys
            // 
            this.line_BankKeys.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line_BankKeys.Caption = "Bank public keys";
            this.line_BankKeys.ForeColor = System.Drawing.Color.Blue;
            this.line_BankKeys.LineColor = System.Drawing.Color.LightGray;
            this.line_BankKeys.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_BankKeys.LineStyle = DashStyle.Solid;
            this.line_BankKeys.LineWidth = 1;
            this.line_BankKeys.TextID = 0;
            this.line_BankKeys.Location = new System.Drawing.Point(0, 3);
            this.line_BankKeys.Name = "line_BankKeys";
            this.line_BankKeys.Size = new System.Drawing.Size(475, 16);
            this.line_BankKeys.Text = "Bank public keys";
            // 
            // btn_PrintINI
            // 
            this.btn_PrintINI.BackColor = System.Drawing.SystemColors.Control;
            this.btn_PrintINI.TextID = 0;
            this.btn_PrintINI.TooltipText = "";
            this.btn_PrintINI.Location = new System.Drawing.Point(281, 148);
            this.btn_PrintINI.Name = "btn_PrintINI";
            this.btn_PrintINI.Size = new System.Drawing.Size(144, 23);
            this.btn_PrintINI.TabIndex = 15;
            this.btn_PrintINI.Text = "Print";
            this.btn_PrintINI.UseVisualStyleBackColor = false;
            this.btn_PrintINI.Click += new System.EventHandler(this.btn_PrintINI_Click);
            // 
            // btn_SendINI
            // 
            this.btn_SendINI.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SendINI.TextID = 0;
            this.btn_SendINI.TooltipText = "";
            this.btn_SendINI.Location = new System.Drawing.Point(281, 123);
            this.btn_SendINI.Name = "btn_SendINI";
            this.btn_SendINI.Size = new System.Drawing.Size(144, 23);
            this.btn_SendINI.TabIndex = 12;
            this.btn_SendINI.Text = "Send";
            this.btn_SendINI.UseVisualStyleBackColor = false;
            this.btn_SendINI.Click += new System.EventHandler(this.btn_SendINI_Click);
            // 
            // btn_HIAPrint
            // 
            this.btn_HIAPrint.BackColor = System.Drawing.SystemColors.Control;
            this.btn_HIAPrint.TextID = 0;
            this.btn_HIAPrint.TooltipText = "";
            this.btn_HIAPrint.Location = new System.Drawing.Point(281, 48);
            this.btn_HIAPrint.Name = "btn_HIAPrint";
            this.btn_HIAPrint.Size = new System.Drawing.Size(144, 23);
            this.btn_HIAPrint.TabIndex = 7;
            this.btn_HIAPrint.Text = "Print";
            this.btn_HIAPrint.UseVisualStyleBackColor = false;
            this.btn_HIAPrint.Click += new System.EventHandler(this.btn_HIAPrint_Click);
            // 
            // btn_SendHIA
            // 
            this.btn_SendHIA.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SendHIA.TextID = 0;
            this.btn_SendHIA.TooltipText = "";
            this.btn_SendHIA.Location = new System.Drawing.Point(281, 24);
            this.btn_SendHIA.Name = "btn_SendHIA";
            this.btn_SendHIA.Size = new System.Drawing.Size(144, 23);
            this.btn_SendHIA.TabIndex = 3;
            this.btn_SendHIA.Text = "Send";
            this.btn_SendHIA.UseVisualStyleBackColor = false;
            this.btn_SendHIA.Click += new System.EventHandler(this.btn_SendHIA_Click);
            // 
            // chb_UseSameCert
            // 
            this.chb_UseSameCert.AutoSize = true;
            this.chb_UseSameCert.Location = new System.Drawing.Point(4, 77);
            this.chb_UseSameCert.Name = "chb_UseSameCert";
            this.chb_UseSameCert.Size = new System.Drawing.Size(224, 17);
            this.chb_UseSameCert.TabIndex = 8;
            this.chb_UseSameCert.TextID = 0;
            this.chb_UseSameCert.Text = "Use authorization certificate for encryption";
            this.chb_UseSameCert.UseVisualStyleBackColor = true;
            this.chb_UseSameCert.CheckedChanged += new System.EventHandler(this.chb_UseSameCert_CheckedChanged);
            this.chb_UseSameCert.Click += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lineSignature
            // 
            this.lineSignature.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lineSignature.Caption = "Signature key (INI)";
            this.lineSignature.ForeColor = System.Drawing.Color.Blue;
            this.lineSignature.LineColor = System.Drawing.Color.LightGray;
            this.lineSignature.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineSignature.LineStyle = DashStyle.Solid;
            this.lineSignature.LineWidth = 1;
            this.lineSignature.TextID = 0;
            this.lineSignature.Location = new System.Drawing.Point(0, 102);
            this.lineSignature.Name = "lineSignature";
            this.lineSignature.Size = new System.Drawing.Size(475, 16);
            this.lineSignature.Text = "Signature key (INI)";
            // 
            // line_AuthEncr
            // 
            this.line_AuthEncr.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line_AuthEncr.Caption = "Authentication/Encryption keys (HIA)";
            this.line_AuthEncr.ForeColor = System.Drawing.Color.Blue;
            this.line_AuthEncr.LineColor = System.Drawing.Color.LightGray;
            this.line_AuthEncr.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_AuthEncr.LineStyle = DashStyle.Solid;
            this.line_AuthEncr.LineWidth = 1;
            this.line_AuthEncr.TextID = 0;
            this.line_AuthEncr.Location = new System.Drawing.Point(0, 3);
            this.line_AuthEncr.Name = "line_AuthEncr";
            this.line_AuthEncr.Size = new System.Drawing.Size(475, 16);
            this.line_AuthEncr.Text = "Authentication/Encryption keys (HIA)";
            // 
            // btn_SelectSignCert
            // 
            this.btn_SelectSignCert.AutoEllipsis = true;
            this.btn_SelectSignCert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_SelectSignCert.TextID = 0;
            this.btn_SelectSignCert.TooltipText = "";
            this.btn_SelectSignCert.Location = new System.Drawing.Point(4, 123);
            this.btn_SelectSignCert.Name = "btn_SelectSignCert";
            this.btn_SelectSignCert.Size = new System.Drawing.Size(224, 23);
            this.btn_SelectSignCert.TabIndex = 9;
            this.btn_SelectSignCert.Text = "Load/Save Signature Keys";
            // 
            // btn_SelectEncryptionCert
            // 
            this.btn_SelectEncryptionCert.AutoEllipsis = true;
            this.btn_SelectEncryptionCert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_SelectEncryptionCert.TextID = 0;
            this.btn_SelectEncryptionCert.TooltipText = "";
            this.btn_SelectEncryptionCert.Location = new System.Drawing.Point(4, 48);
            this.btn_SelectEncryptionCert.Name = "btn_SelectEncryptionCert";
            this.btn_SelectEncryptionCert.Size = new System.Drawing.Size(224, 23);
            this.btn_SelectEncryptionCert.TabIndex = 4;
            this.btn_SelectEncryptionCert.Text = "Load/Save Encryption keys";
            // 
            // btn_AuthorizationCert
            // 
            this.btn_AuthorizationCert.AutoEllipsis = true;
            this.btn_AuthorizationCert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_AuthorizationCert.TextID = 0;
            this.btn_AuthorizationCert.TooltipText = "";
            this.btn_AuthorizationCert.Location = new System.Drawing.Point(4, 24);
            this.btn_AuthorizationCert.Name = "btn_AuthorizationCert";
            this.btn_AuthorizationCert.Size = new System.Drawing.Size(224, 23);
            this.btn_AuthorizationCert.TabIndex = 0;
            this.btn_AuthorizationCert.Text = "Load/Save Authorization keys";
            // 
            // lbl_BankName
            // 
            this.lbl_BankName.AutoEllipsis = true;
            this.lbl_BankName.AutoSize = true;
            this.lbl_BankName.TextID = 0;
            this.lbl_BankName.Location = new System.Drawing.Point(3, 98);
            this.lbl_BankName.Name = "lbl_BankName";
            this.lbl_BankName.Size = new System.Drawing.Size(61, 13);
            this.lbl_BankName.TabIndex = 4;
            this.lbl_BankName.Text = "Bank name";
            this.lbl_BankName.TooltipText = "";
            // 
            // btn_Check
            // 
            this.btn_Check.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Check.TextID = 0;
            this.btn_Check.TooltipText = "";
            this.btn_Check.Location = new System.Drawing.Point(286, 140);
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.Size = new System.Drawing.Size(190, 23);
            this.btn_Check.TabIndex = 10;
            this.btn_Check.Text = "Check (HEV)";
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // lbl_PartnerID
            // 
            this.lbl_PartnerID.AutoEllipsis = true;
            this.lbl_PartnerID.AutoSize = true;
            this.lbl_PartnerID.TextID = 0;
            this.lbl_PartnerID.Location = new System.Drawing.Point(11, 24);
            this.lbl_PartnerID.Name = "lbl_PartnerID";
            this.lbl_PartnerID.Size = new System.Drawing.Size(55, 13);
            this.lbl_PartnerID.TabIndex = 0;
            this.lbl_PartnerID.Text = "Partner ID";
            this.lbl_PartnerID.TooltipText = "";
            // 
            // lbl_UserID
            // 
            this.lbl_UserID.AutoEllipsis = true;
            this.lbl_UserID.AutoSize = true;
            this.lbl_UserID.TextID = 0;
            this.lbl_UserID.Location = new System.Drawing.Point(11, 50);
            this.lbl_UserID.Name = "lbl_UserID";
            this.lbl_UserID.Size = new System.Drawing.Size(43, 13);
            this.lbl_UserID.TabIndex = 2;
            this.lbl_UserID.Text = "User ID";
            this.lbl_UserID.TooltipText = "";
            // 
            // lbl_HostID
            // 
            this.lbl_HostID.AutoEllipsis = true;
            this.lbl_HostID.AutoSize = true;
            this.lbl_HostID.TextID = 0;
            this.lbl_HostID.Location = new System.Drawing.Point(3, 121);
            this.lbl_HostID.Name = "lbl_HostID";
            this.lbl_HostID.Size = new System.Drawing.Size(43, 13);
            this.lbl_HostID.TabIndex = 6;
            this.lbl_HostID.Text = "Host ID";
            this.lbl_HostID.TooltipText = "";
            // 
            // lineBankConnectionSettings
            // 
            this.lineBankConnectionSettings.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lineBankConnectionSettings.Caption = "Bank connection settings";
            this.lineBankConnectionSettings.ForeColor = System.Drawing.Color.Blue;
            this.lineBankConnectionSettings.LineColor = System.Drawing.Color.LightGray;
            this.lineBankConnectionSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineBankConnectionSettings.LineStyle = DashStyle.Solid;
            this.lineBankConnectionSettings.LineWidth = 1;
            this.lineBankConnectionSettings.TextID = 0;
            this.lineBankConnectionSettings.Location = new System.Drawing.Point(0, 3);
            this.lineBankConnectionSettings.Name = "lineBankConnectionSettings";
            this.lineBankConnectionSettings.Size = new System.Drawing.Size(475, 16);
            this.lineBankConnectionSettings.Text = "Bank connection settings";
            // 
            // cmb_Version
            // 
            this.cmb_Version.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_Version.FormattingEnabled = true;
            this.cmb_Version.Location = new System.Drawing.Point(139, 141);
            this.cmb_Version.Name = "cmb_Version";
            this.cmb_Version.Size = new System.Drawing.Size(144, 21);
            this.cmb_Version.TabIndex = 9;
            this.cmb_Version.IsLocalizableItems = true;
            this.cmb_Version.TextChanged += new System.EventHandler(this.bankSettingsControlsTextChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoEllipsis = true;
            this.lblVersion.AutoSize = true;
            this.lblVersion.TextID = 0;
            this.lblVersion.Location = new System.Drawing.Point(3, 144);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(42, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "Version";
            this.lblVersion.TooltipText = "";
            // 
            // lbl_Port
            // 
            this.lbl_Port.AutoEllipsis = true;
            this.lbl_Port.AutoSize = true;
            this.lbl_Port.TextID = 0;
            this.lbl_Port.Location = new System.Drawing.Point(3, 50);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Size = new System.Drawing.Size(26, 13);
            this.lbl_Port.TabIndex = 2;
            this.lbl_Port.Text = "Port";
            this.lbl_Port.TooltipText = "";
            // 
            // lbl_server
            // 
            this.lbl_server.AutoEllipsis = true;
            this.lbl_server.AutoSize = true;
            this.lbl_server.TextID = 0;
            this.lbl_server.Location = new System.Drawing.Point(3, 26);
            this.lbl_server.Name = "lbl_server";
            this.lbl_server.Size = new System.Drawing.Size(54, 13);
            this.lbl_server.TabIndex = 0;
            this.lbl_server.Text = "Server Url";
            this.lbl_server.TooltipText = "";
            // 
            // treeViewPanel
            // 
            this.treeViewPanel.Dock = DockStyle.Fill;
            this.treeViewPanel.Location = new System.Drawing.Point(0, 0);
            this.treeViewPanel.MinimumSize = new System.Drawing.Size(640, 350);
            this.treeViewPanel.Name = "treeViewPanel";
            this.treeViewPanel.Panels.Add(this.panelUserSettings);
            this.treeViewPanel.Panels.Add(this.panelBankSettings);
            this.treeViewPanel.Panels.Add(this.panelHIA);
            this.treeViewPanel.Panels.Add(this.panelOtherSettings);
            this.treeViewPanel.Panels.Add(this.panelBankPublicKeys);
            this.treeViewPanel.Panels.Add(this.panelPain001);
            this.treeViewPanel.Panels.Add(this.panelPain008);
            this.treeViewPanel.Panels.Add(this.panelPain002);
            this.treeViewPanel.Panels.Add(this.panelCamt53);
            this.treeViewPanel.Panels.Add(this.panelCamt54);
            this.treeViewPanel.Size = new System.Drawing.Size(640, 350);
            this.treeViewPanel.SplitterDistance = 158;
            this.treeViewPanel.Nodes.Add(new System.Windows.Forms.TreeNode("User settings", new System.Windows.Forms.TreeNode[] {}) { Name = "panelUserSettings", Text = "User settings" });
            this.treeViewPanel.Nodes.Add(new System.Windows.Forms.TreeNode("Bank settings", new System.Windows.Forms.TreeNode[] {}) { Name = "panelBankSettings", Text = "Bank settings" });
            this.treeViewPanel.Nodes.Add(new System.Windows.Forms.TreeNode("HIA/INI settings", new System.Windows.Forms.TreeNode[] {}) { Name = "panelHIA", Text = "HIA/INI settings" });
            this.treeViewPanel.Nodes.Add(new System.Windows.Forms.TreeNode("Order types", new System.Windows.Forms.TreeNode[] {
                new System.Windows.Forms.TreeNode("Pain.001", new System.Windows.Forms.TreeNode[] {}) { Name = "panelPain001", Text = "Pain.001" },
                new System.Windows.Forms.TreeNode("Pain.008", new System.Windows.Forms.TreeNode[] {}) { Name = "panelPain008", Text = "Pain.008" },
                new System.Windows.Forms.TreeNode("Pain.002", new System.Windows.Forms.TreeNode[] {}) { Name = "panelPain002", Text = "Pain.002" },
                new System.Windows.Forms.TreeNode("Camt.53", new System.Windows.Forms.TreeNode[] {}) { Name = "panelCamt53", Text = "Camt.53" },
                new System.Windows.Forms.TreeNode("Camt.54", new System.Windows.Forms.TreeNode[] {}) { Name = "panelCamt54", Text = "Camt.54" }
            }) { Name = "panelOtherSettings", Text = "Order types" });
            this.treeViewPanel.Nodes.Add(new System.Windows.Forms.TreeNode("Bank public keys", new System.Windows.Forms.TreeNode[] {}) { Name = "panelBankPublicKeys", Text = "Bank public keys" });
            this.treeViewPanel.TabIndex = 0;
            // 
            // panelUserSettings
            // 
            this.panelUserSettings.Controls.Add(this.lineUserSettings);
            this.panelUserSettings.Controls.Add(this.tb_ParnerID);
            this.panelUserSettings.Controls.Add(this.lbl_UserID);
            this.panelUserSettings.Controls.Add(this.lbl_PartnerID);
            this.panelUserSettings.Controls.Add(this.tb_UserID);
            this.panelUserSettings.Dock = DockStyle.Fill;
            this.panelUserSettings.Location = new System.Drawing.Point(0, 0);
            this.panelUserSettings.Name = "panelUserSettings";
            this.panelUserSettings.Size = new System.Drawing.Size(478, 350);
            this.panelUserSettings.TabIndex = 0;
            this.panelUserSettings.TabStop = false;
            this.panelUserSettings.Text = "scrollableControl1";
            // 
            // lineUserSettings
            // 
            this.lineUserSettings.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lineUserSettings.Caption = "User settings";
            this.lineUserSettings.ForeColor = System.Drawing.Color.Blue;
            this.lineUserSettings.LineColor = System.Drawing.Color.LightGray;
            this.lineUserSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineUserSettings.LineStyle = DashStyle.Solid;
            this.lineUserSettings.LineWidth = 1;
            this.lineUserSettings.TextID = 0;
            this.lineUserSettings.Location = new System.Drawing.Point(0, 3);
            this.lineUserSettings.Name = "lineUserSettings";
            this.lineUserSettings.Size = new System.Drawing.Size(472, 16);
            this.lineUserSettings.Text = "User settings";
            // 
            // panelBankSettings
            // 
            this.panelBankSettings.Controls.Add(this.lineBankSettings);
            this.panelBankSettings.Controls.Add(this.lineBankConnectionSettings);
            this.panelBankSettings.Controls.Add(this.line_Localization);
            this.panelBankSettings.Controls.Add(this.lbl_LanguageCode);
            this.panelBankSettings.Controls.Add(this.tb_Port);
            this.panelBankSettings.Controls.Add(this.cmb_LanaguageCode);
            this.panelBankSettings.Controls.Add(this.lbl_server);
            this.panelBankSettings.Controls.Add(this.lbl_CountryCode);
            this.panelBankSettings.Controls.Add(this.tb_ServerUrl);
            this.panelBankSettings.Controls.Add(this.cmb_CountryCode);
            this.panelBankSettings.Controls.Add(this.btn_Check);
            this.panelBankSettings.Controls.Add(this.lbl_Port);
            this.panelBankSettings.Controls.Add(this.tb_BankName);
            this.panelBankSettings.Controls.Add(this.tb_HostID);
            this.panelBankSettings.Controls.Add(this.lblVersion);
            this.panelBankSettings.Controls.Add(this.lbl_BankName);
            this.panelBankSettings.Controls.Add(this.cmb_Version);
            this.panelBankSettings.Controls.Add(this.lbl_HostID);
            this.panelBankSettings.Dock = DockStyle.Fill;
            this.panelBankSettings.Location = new System.Drawing.Point(0, 0);
            this.panelBankSettings.Name = "panelBankSettings";
            this.panelBankSettings.Size = new System.Drawing.Size(478, 350);
            this.panelBankSettings.TabIndex = 0;
            this.panelBankSettings.TabStop = false;
            this.panelBankSettings.Text = "scrollableControl1";
            // 
            // lineBankSettings
            // 
            this.lineBankSettings.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lineBankSettings.Caption = "Bank settings";
            this.lineBankSettings.ForeColor = System.Drawing.Color.Blue;
            this.lineBankSettings.LineColor = System.Drawing.Color.LightGray;
            this.lineBankSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineBankSettings.LineStyle = DashStyle.Solid;
            this.lineBankSettings.LineWidth = 1;
            this.lineBankSettings.TextID = 0;
            this.lineBankSettings.Location = new System.Drawing.Point(0, 73);
            this.lineBankSettings.Name = "lineBankSettings";
            this.lineBankSettings.Size = new System.Drawing.Size(475, 16);
            this.lineBankSettings.Text = "Bank settings";
            // 
            // panelHIA
            // 
            this.panelHIA.Controls.Add(this.tb_CurrentDate);
            this.panelHIA.Controls.Add(this.lbl_KeyExpDate);
            this.panelHIA.Controls.Add(this.btn_UpdateKeys);
            this.panelHIA.Controls.Add(this.btn_SignLoad);
            this.panelHIA.Controls.Add(this.line_INI_HIA);
            this.panelHIA.Controls.Add(this.chb_SendX509);
            this.panelHIA.Controls.Add(this.btn_EncKeysSave);
            this.panelHIA.Controls.Add(this.btn_EncKeysLoad);
            this.panelHIA.Controls.Add(this.btn_SignSave);
            this.panelHIA.Controls.Add(this.btn_AuthKeysSave);
            this.panelHIA.Controls.Add(this.lineSignature);
            this.panelHIA.Controls.Add(this.chb_enableEDS);
            this.panelHIA.Controls.Add(this.btn_AuthKeysLoad);
            this.panelHIA.Controls.Add(this.btn_SendINI);
            this.panelHIA.Controls.Add(this.line_AuthEncr);
            this.panelHIA.Controls.Add(this.lbl_Version);
            this.panelHIA.Controls.Add(this.btn_HIAPrint);
            this.panelHIA.Controls.Add(this.cmb_SignVersion);
            this.panelHIA.Controls.Add(this.chb_UseSameCert);
            this.panelHIA.Controls.Add(this.btn_SelectSignCert);
            this.panelHIA.Controls.Add(this.btn_AuthorizationCert);
            this.panelHIA.Controls.Add(this.btn_PrintINI);
            this.panelHIA.Controls.Add(this.btn_SelectEncryptionCert);
            this.panelHIA.Controls.Add(this.btn_SendHIA);
            this.panelHIA.Dock = DockStyle.Fill;
            this.panelHIA.Location = new System.Drawing.Point(0, 0);
            this.panelHIA.Name = "panelHIA";
            this.panelHIA.Size = new System.Drawing.Size(478, 350);
            this.panelHIA.TabIndex = 0;
            this.panelHIA.TabStop = false;
            this.panelHIA.Text = "scrollableControl1";
            // 
            // tb_CurrentDate
            // 
            this.tb_CurrentDate.AllowPaste = true;
            this.tb_CurrentDate.Location = new System.Drawing.Point(134, 259);
            this.tb_CurrentDate.MaxLength = 4000;
            this.tb_CurrentDate.Name = "tb_CurrentDate";
            this.tb_CurrentDate.ReadOnly = true;
            this.tb_CurrentDate.Size = new System.Drawing.Size(86, 20);
            this.tb_CurrentDate.TabIndex = 29;
            this.tb_CurrentDate.TabStop = false;
            this.tb_CurrentDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_CurrentDate.WithTooltip = true;
            // 
            // lbl_KeyExpDate
            // 
            this.lbl_KeyExpDate.AutoEllipsis = true;
            this.lbl_KeyExpDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_KeyExpDate.TextID = 0;
            this.lbl_KeyExpDate.TooltipText = "";
            this.lbl_KeyExpDate.Location = new System.Drawing.Point(4, 259);
            this.lbl_KeyExpDate.Name = "lbl_KeyExpDate";
            this.lbl_KeyExpDate.Size = new System.Drawing.Size(128, 20);
            this.lbl_KeyExpDate.TabIndex = 24;
            this.lbl_KeyExpDate.Text = "Key exp.Date";
            // 
            // btn_UpdateKeys
            // 
            this.btn_UpdateKeys.BackColor = System.Drawing.SystemColors.Control;
            this.btn_UpdateKeys.TextID = 0;
            this.btn_UpdateKeys.TooltipText = "";
            this.btn_UpdateKeys.Location = new System.Drawing.Point(281, 257);
            this.btn_UpdateKeys.Name = "btn_UpdateKeys";
            this.btn_UpdateKeys.Size = new System.Drawing.Size(144, 25);
            this.btn_UpdateKeys.TabIndex = 20;
            this.btn_UpdateKeys.Text = "Update Keys";
            this.btn_UpdateKeys.UseVisualStyleBackColor = false;
            this.btn_UpdateKeys.Click += new System.EventHandler(this.btn_UpdateKeys_Click);
            // 
            // btn_SignLoad
            // 
            this.btn_SignLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SignLoad.Image = global::PelvaTor.Properties.Resources.iconfinder_Open_1493293;
            this.btn_SignLoad.TextID = 0;
            this.btn_SignLoad.TooltipText = "";
            this.btn_SignLoad.Location = new System.Drawing.Point(231, 123);
            this.btn_SignLoad.Name = "btn_SignLoad";
            this.btn_SignLoad.Size = new System.Drawing.Size(23, 23);
            this.btn_SignLoad.TabIndex = 10;
            this.btn_SignLoad.UseVisualStyleBackColor = false;
            this.btn_SignLoad.Click += new System.EventHandler(this.btn_SignLoad_Click);
            // 
            // btn_EncKeysSave
            // 
            this.btn_EncKeysSave.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EncKeysSave.Image = global::PelvaTor.Properties.Resources.Save;
            this.btn_EncKeysSave.TextID = 0;
            this.btn_EncKeysSave.TooltipText = "";
            this.btn_EncKeysSave.Location = new System.Drawing.Point(256, 48);
            this.btn_EncKeysSave.Name = "btn_EncKeysSave";
            this.btn_EncKeysSave.Size = new System.Drawing.Size(23, 23);
            this.btn_EncKeysSave.TabIndex = 6;
            this.btn_EncKeysSave.UseVisualStyleBackColor = false;
            this.btn_EncKeysSave.Click += new System.EventHandler(this.btn_EncKeysSave_Click);
            // 
            // btn_EncKeysLoad
            // 
            this.btn_EncKeysLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EncKeysLoad.Image = global::PelvaTor.Properties.Resources.iconfinder_Open_1493293;
            this.btn_EncKeysLoad.TextID = 0;
            this.btn_EncKeysLoad.TooltipText = "";
            this.btn_EncKeysLoad.Location = new System.Drawing.Point(231, 48);
            this.btn_EncKeysLoad.Name = "btn_EncKeysLoad";
            this.btn_EncKeysLoad.Size = new System.Drawing.Size(23, 23);
            this.btn_EncKeysLoad.TabIndex = 5;
            this.btn_EncKeysLoad.UseVisualStyleBackColor = false;
            this.btn_EncKeysLoad.Click += new System.EventHandler(this.btn_EncKeysLoad_Click);
            // 
            // btn_SignSave
            // 
            this.btn_SignSave.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SignSave.Image = global::PelvaTor.Properties.Resources.Save;
            this.btn_SignSave.TextID = 0;
            this.btn_SignSave.TooltipText = "";
            this.btn_SignSave.Location = new System.Drawing.Point(256, 123);
            this.btn_SignSave.Name = "btn_SignSave";
            this.btn_SignSave.Size = new System.Drawing.Size(23, 23);
            this.btn_SignSave.TabIndex = 11;
            this.btn_SignSave.UseVisualStyleBackColor = false;
            this.btn_SignSave.Click += new System.EventHandler(this.btn_SignSave_Click);
            // 
            // btn_AuthKeysSave
            // 
            this.btn_AuthKeysSave.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AuthKeysSave.Image = global::PelvaTor.Properties.Resources.Save;
            this.btn_AuthKeysSave.TextID = 0;
            this.btn_AuthKeysSave.TooltipText = "";
            this.btn_AuthKeysSave.Location = new System.Drawing.Point(256, 24);
            this.btn_AuthKeysSave.Name = "btn_AuthKeysSave";
            this.btn_AuthKeysSave.Size = new System.Drawing.Size(23, 23);
            this.btn_AuthKeysSave.TabIndex = 2;
            this.btn_AuthKeysSave.UseVisualStyleBackColor = false;
            this.btn_AuthKeysSave.Click += new System.EventHandler(this.btn_AuthKeysSave_Click);
            // 
            // btn_AuthKeysLoad
            // 
            this.btn_AuthKeysLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AuthKeysLoad.Image = global::PelvaTor.Properties.Resources.iconfinder_Open_1493293;
            this.btn_AuthKeysLoad.TextID = 0;
            this.btn_AuthKeysLoad.TooltipText = "";
            this.btn_AuthKeysLoad.Location = new System.Drawing.Point(231, 24);
            this.btn_AuthKeysLoad.Name = "btn_AuthKeysLoad";
            this.btn_AuthKeysLoad.Size = new System.Drawing.Size(23, 23);
            this.btn_AuthKeysLoad.TabIndex = 1;
            this.btn_AuthKeysLoad.UseVisualStyleBackColor = false;
            this.btn_AuthKeysLoad.Click += new System.EventHandler(this.btn_AuthKeysLoad_Click);
            // 
            // panelOtherSettings
            // 
            this.panelOtherSettings.Controls.Add(this.line_OrderType);
            this.panelOtherSettings.Dock = DockStyle.Fill;
            this.panelOtherSettings.Location = new System.Drawing.Point(0, 0);
            this.panelOtherSettings.Name = "panelOtherSettings";
            this.panelOtherSettings.Size = new System.Drawing.Size(478, 350);
            this.panelOtherSettings.TabIndex = 0;
            this.panelOtherSettings.TabStop = false;
            this.panelOtherSettings.Text = "scrollableControl1";
            // 
            // panelBankPublicKeys
            // 
            this.panelBankPublicKeys.Controls.Add(this.lbl_EncKeyType);
            this.panelBankPublicKeys.Controls.Add(this.line_BankKeys);
            this.panelBankPublicKeys.Controls.Add(this.lbl_BankAuthCertificate);
            this.panelBankPublicKeys.Controls.Add(this.tb_BankAuthCert);
            this.panelBankPublicKeys.Controls.Add(this.btn_GetBankCerts);
            this.panelBankPublicKeys.Controls.Add(this.lbl_AuthKeyType);
            this.panelBankPublicKeys.Controls.Add(this.tb_BankEncryptionCert);
            this.panelBankPublicKeys.Controls.Add(this.lbl_BankEncryptionCert);
            this.panelBankPublicKeys.Dock = DockStyle.Fill;
            this.panelBankPublicKeys.Location = new System.Drawing.Point(0, 0);
            this.panelBankPublicKeys.Name = "panelBankPublicKeys";
            this.panelBankPublicKeys.Size = new System.Drawing.Size(478, 350);
            this.panelBankPublicKeys.TabIndex = 0;
            this.panelBankPublicKeys.TabStop = false;
            this.panelBankPublicKeys.Text = "scrollableControl1";
            // 
            // panelPain001
            // 
            this.panelPain001.Controls.Add(this.сhb_Pain001AutoDetect);
            this.panelPain001.Controls.Add(this.lbl_Pain001Container);
            this.panelPain001.Controls.Add(this.cb_Pain001Container);
            this.panelPain001.Controls.Add(this.lbl_Pain001MessageVersion);
            this.panelPain001.Controls.Add(this.cb_Pain001MessageVersion);
            this.panelPain001.Controls.Add(this.lbl_Pain001MessageName);
            this.panelPain001.Controls.Add(this.cb_Pain001MessageName);
            this.panelPain001.Controls.Add(this.lbl_Pain001ServiceOption);
            this.panelPain001.Controls.Add(this.cb_Pain001ServiceOption);
            this.panelPain001.Controls.Add(this.lbl_Pain001ServiceScope);
            this.panelPain001.Controls.Add(this.cb_Pain001ServiceScope);
            this.panelPain001.Controls.Add(this.lbl_Pain001ServiceName);
            this.panelPain001.Controls.Add(this.cb_Pain001ServiceName);
            this.panelPain001.Controls.Add(this.line1_EBICS30);
            this.panelPain001.Controls.Add(this.line1_EBICS25);
            this.panelPain001.Controls.Add(this.lbl_Pain001OrderType);
            this.panelPain001.Controls.Add(this.cb_Pain001OrderType);
            this.panelPain001.Dock = DockStyle.Fill;
            this.panelPain001.Location = new System.Drawing.Point(0, 0);
            this.panelPain001.Name = "panelPain001";
            this.panelPain001.Size = new System.Drawing.Size(478, 350);
            this.panelPain001.TabIndex = 0;
            this.panelPain001.TabStop = false;
            this.panelPain001.Text = "panelPain001";
            // 
            // сhb_Pain001AutoDetect
            // 
            this.сhb_Pain001AutoDetect.AutoSize = true;
            this.сhb_Pain001AutoDetect.TextID = 0;
            this.сhb_Pain001AutoDetect.Text = "Automatically detect parameters";
            this.сhb_Pain001AutoDetect.Location = new System.Drawing.Point(11, 219);
            this.сhb_Pain001AutoDetect.Name = "сhb_Pain001AutoDetect";
            this.сhb_Pain001AutoDetect.Size = new System.Drawing.Size(176, 17);
            this.сhb_Pain001AutoDetect.TabIndex = 17;
            this.сhb_Pain001AutoDetect.UseVisualStyleBackColor = true;
            // 
            // lbl_Pain001Container
            // 
            this.lbl_Pain001Container.AutoEllipsis = true;
            this.lbl_Pain001Container.AutoSize = true;
            this.lbl_Pain001Container.TextID = 0;
            this.lbl_Pain001Container.Location = new System.Drawing.Point(8, 196);
            this.lbl_Pain001Container.Name = "lbl_Pain001Container";
            this.lbl_Pain001Container.Size = new System.Drawing.Size(52, 13);
            this.lbl_Pain001Container.TabIndex = 12;
            this.lbl_Pain001Container.Text = "Container";
            this.lbl_Pain001Container.TooltipText = "";
            // 
            // cb_Pain001Container
            // 
            this.cb_Pain001Container.FormattingEnabled = true;
            this.cb_Pain001Container.Location = new System.Drawing.Point(139, 192);
            this.cb_Pain001Container.Name = "cb_Pain001Container";
            this.cb_Pain001Container.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001Container.TabIndex = 13;
            this.cb_Pain001Container.IsLocalizableItems = true;
            // 
            // lbl_Pain001MessageVersion
            // 
            this.lbl_Pain001MessageVersion.AutoEllipsis = true;
            this.lbl_Pain001MessageVersion.AutoSize = true;
            this.lbl_Pain001MessageVersion.TextID = 0;
            this.lbl_Pain001MessageVersion.Location = new System.Drawing.Point(8, 172);
            this.lbl_Pain001MessageVersion.Name = "lbl_Pain001MessageVersion";
            this.lbl_Pain001MessageVersion.Size = new System.Drawing.Size(87, 13);
            this.lbl_Pain001MessageVersion.TabIndex = 10;
            this.lbl_Pain001MessageVersion.Text = "Message version";
            this.lbl_Pain001MessageVersion.TooltipText = "";
            // 
            // cb_Pain001MessageVersion
            // 
            this.cb_Pain001MessageVersion.FormattingEnabled = true;
            this.cb_Pain001MessageVersion.Items.AddRange(new object[] {
            "03"});
            this.cb_Pain001MessageVersion.Text = "03";
            this.cb_Pain001MessageVersion.Location = new System.Drawing.Point(139, 168);
            this.cb_Pain001MessageVersion.Name = "cb_Pain001MessageVersion";
            this.cb_Pain001MessageVersion.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001MessageVersion.TabIndex = 11;
            this.cb_Pain001MessageVersion.IsLocalizableItems = true;
            // 
            // lbl_Pain001MessageName
            // 
            this.lbl_Pain001MessageName.AutoEllipsis = true;
            this.lbl_Pain001MessageName.AutoSize = true;
            this.lbl_Pain001MessageName.TextID = 0;
            this.lbl_Pain001MessageName.Location = new System.Drawing.Point(8, 148);
            this.lbl_Pain001MessageName.Name = "lbl_Pain001MessageName";
            this.lbl_Pain001MessageName.Size = new System.Drawing.Size(79, 13);
            this.lbl_Pain001MessageName.TabIndex = 8;
            this.lbl_Pain001MessageName.Text = "Message name";
            this.lbl_Pain001MessageName.TooltipText = "";
            // 
            // cb_Pain001MessageName
            // 
            this.cb_Pain001MessageName.FormattingEnabled = true;
            this.cb_Pain001MessageName.Items.AddRange(new object[] {
            "pain.001"});
            this.cb_Pain001MessageName.Text = "pain.001";
            this.cb_Pain001MessageName.Location = new System.Drawing.Point(139, 144);
            this.cb_Pain001MessageName.Name = "cb_Pain001MessageName";
            this.cb_Pain001MessageName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001MessageName.TabIndex = 9;
            this.cb_Pain001MessageName.IsLocalizableItems = true;
            // 
            // lbl_Pain001ServiceOption
            // 
            this.lbl_Pain001ServiceOption.AutoEllipsis = true;
            this.lbl_Pain001ServiceOption.AutoSize = true;
            this.lbl_Pain001ServiceOption.TextID = 0;
            this.lbl_Pain001ServiceOption.Location = new System.Drawing.Point(8, 124);
            this.lbl_Pain001ServiceOption.Name = "lbl_Pain001ServiceOption";
            this.lbl_Pain001ServiceOption.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain001ServiceOption.TabIndex = 6;
            this.lbl_Pain001ServiceOption.Text = "Service option";
            this.lbl_Pain001ServiceOption.TooltipText = "";
            // 
            // cb_Pain001ServiceOption
            // 
            this.cb_Pain001ServiceOption.FormattingEnabled = true;
            this.cb_Pain001ServiceOption.Items.AddRange(new object[] {
            "",
            "XCH"});
            this.cb_Pain001ServiceOption.Text = "XCH";
            this.cb_Pain001ServiceOption.Location = new System.Drawing.Point(139, 120);
            this.cb_Pain001ServiceOption.Name = "cb_Pain001ServiceOption";
            this.cb_Pain001ServiceOption.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001ServiceOption.TabIndex = 7;
            this.cb_Pain001ServiceOption.IsLocalizableItems = true;
            // 
            // lbl_Pain001ServiceScope
            // 
            this.lbl_Pain001ServiceScope.AutoEllipsis = true;
            this.lbl_Pain001ServiceScope.AutoSize = true;
            this.lbl_Pain001ServiceScope.TextID = 0;
            this.lbl_Pain001ServiceScope.Location = new System.Drawing.Point(8, 100);
            this.lbl_Pain001ServiceScope.Name = "lbl_Pain001ServiceScope";
            this.lbl_Pain001ServiceScope.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain001ServiceScope.TabIndex = 4;
            this.lbl_Pain001ServiceScope.Text = "Service scope";
            this.lbl_Pain001ServiceScope.TooltipText = "";
            // 
            // cb_Pain001ServiceScope
            // 
            this.cb_Pain001ServiceScope.FormattingEnabled = true;
            this.cb_Pain001ServiceScope.Items.AddRange(new object[] {
            "",
            "CH",
            "CGI",
            "GLB"});
            this.cb_Pain001ServiceScope.Text = "CH";
            this.cb_Pain001ServiceScope.Location = new System.Drawing.Point(139, 96);
            this.cb_Pain001ServiceScope.Name = "cb_Pain001ServiceScope";
            this.cb_Pain001ServiceScope.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001ServiceScope.TabIndex = 5;
            this.cb_Pain001ServiceScope.IsLocalizableItems = true;
            // 
            // lbl_Pain001ServiceName
            // 
            this.lbl_Pain001ServiceName.AutoEllipsis = true;
            this.lbl_Pain001ServiceName.AutoSize = true;
            this.lbl_Pain001ServiceName.TextID = 0;
            this.lbl_Pain001ServiceName.Location = new System.Drawing.Point(8, 76);
            this.lbl_Pain001ServiceName.Name = "lbl_Pain001ServiceName";
            this.lbl_Pain001ServiceName.Size = new System.Drawing.Size(72, 13);
            this.lbl_Pain001ServiceName.TabIndex = 2;
            this.lbl_Pain001ServiceName.Text = "Service name";
            this.lbl_Pain001ServiceName.TooltipText = "";
            // 
            // cb_Pain001ServiceName
            // 
            this.cb_Pain001ServiceName.FormattingEnabled = true;
            this.cb_Pain001ServiceName.Items.AddRange(new object[] {
            "",
            "MCT",
            "STC"});
            this.cb_Pain001ServiceName.Text = "MCT";
            this.cb_Pain001ServiceName.Location = new System.Drawing.Point(139, 72);
            this.cb_Pain001ServiceName.Name = "cb_Pain001ServiceName";
            this.cb_Pain001ServiceName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain001ServiceName.TabIndex = 3;
            this.cb_Pain001ServiceName.IsLocalizableItems = true;
            // 
            // line1_EBICS30
            // 
            this.line1_EBICS30.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line1_EBICS30.Caption = "EBICS 3.0";
            this.line1_EBICS30.ForeColor = System.Drawing.Color.Blue;
            this.line1_EBICS30.LineColor = System.Drawing.Color.LightGray;
            this.line1_EBICS30.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1_EBICS30.LineStyle = DashStyle.Solid;
            this.line1_EBICS30.LineWidth = 1;
            this.line1_EBICS30.TextID = 0;
            this.line1_EBICS30.Location = new System.Drawing.Point(0, 52);
            this.line1_EBICS30.Name = "line1_EBICS30";
            this.line1_EBICS30.Size = new System.Drawing.Size(475, 16);
            this.line1_EBICS30.Text = "EBICS 3.0";
            // 
            // line1_EBICS25
            // 
            this.line1_EBICS25.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line1_EBICS25.Caption = "EBICS 2.5";
            this.line1_EBICS25.ForeColor = System.Drawing.Color.Blue;
            this.line1_EBICS25.LineColor = System.Drawing.Color.LightGray;
            this.line1_EBICS25.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1_EBICS25.LineStyle = DashStyle.Solid;
            this.line1_EBICS25.LineWidth = 1;
            this.line1_EBICS25.TextID = 0;
            this.line1_EBICS25.Location = new System.Drawing.Point(0, 0);
            this.line1_EBICS25.Name = "line1_EBICS25";
            this.line1_EBICS25.Size = new System.Drawing.Size(475, 16);
            this.line1_EBICS25.Text = "EBICS 2.5";
            // 
            // panelPain008
            // 
            this.panelPain008.Controls.Add(this.сhb_Pain008AutoDetect);
            this.panelPain008.Controls.Add(this.lbl_Pain008MessageVersion);
            this.panelPain008.Controls.Add(this.cb_Pain008MessageVersion);
            this.panelPain008.Controls.Add(this.lbl_Pain008Container);
            this.panelPain008.Controls.Add(this.cb_Pain008Container);
            this.panelPain008.Controls.Add(this.lbl_Pain008MessageName);
            this.panelPain008.Controls.Add(this.cb_Pain008MessageName);
            this.panelPain008.Controls.Add(this.lbl_Pain008ServiceOption);
            this.panelPain008.Controls.Add(this.cb_Pain008ServiceOption);
            this.panelPain008.Controls.Add(this.lbl_Pain008ServiceScope);
            this.panelPain008.Controls.Add(this.cb_Pain008ServiceScope);
            this.panelPain008.Controls.Add(this.lbl_Pain008ServiceName);
            this.panelPain008.Controls.Add(this.cb_Pain008ServiceName);
            this.panelPain008.Controls.Add(this.line2_EBICS30);
            this.panelPain008.Controls.Add(this.line2_EBICS25);
            this.panelPain008.Controls.Add(this.lbl_Pain008OrderType);
            this.panelPain008.Controls.Add(this.cmb_Pain008Order);
            this.panelPain008.Dock = DockStyle.Fill;
            this.panelPain008.Location = new System.Drawing.Point(0, 0);
            this.panelPain008.Name = "panelPain008";
            this.panelPain008.Size = new System.Drawing.Size(478, 350);
            this.panelPain008.TabIndex = 0;
            this.panelPain008.TabStop = false;
            this.panelPain008.Text = "panelPain008";
            // 
            // lbl_Pain008MessageVersion
            // 
            this.lbl_Pain008MessageVersion.AutoEllipsis = true;
            this.lbl_Pain008MessageVersion.AutoSize = true;
            this.lbl_Pain008MessageVersion.TextID = 0;
            this.lbl_Pain008MessageVersion.Location = new System.Drawing.Point(8, 172);
            this.lbl_Pain008MessageVersion.Name = "lbl_Pain008MessageVersion";
            this.lbl_Pain008MessageVersion.Size = new System.Drawing.Size(87, 13);
            this.lbl_Pain008MessageVersion.TabIndex = 10;
            this.lbl_Pain008MessageVersion.Text = "Message version";
            this.lbl_Pain008MessageVersion.TooltipText = "";
            // 
            // cb_Pain008MessageVersion
            // 
            this.cb_Pain008MessageVersion.FormattingEnabled = true;
            this.cb_Pain008MessageVersion.Items.AddRange(new object[] {
            "02"});
            this.cb_Pain008MessageVersion.Text = "02";
            this.cb_Pain008MessageVersion.Location = new System.Drawing.Point(139, 168);
            this.cb_Pain008MessageVersion.Name = "cb_Pain008MessageVersion";
            this.cb_Pain008MessageVersion.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008MessageVersion.TabIndex = 11;
            this.cb_Pain008MessageVersion.IsLocalizableItems = true;
            // 
            // lbl_Pain008Container
            // 
            this.lbl_Pain008Container.AutoEllipsis = true;
            this.lbl_Pain008Container.AutoSize = true;
            this.lbl_Pain008Container.TextID = 0;
            this.lbl_Pain008Container.Location = new System.Drawing.Point(8, 196);
            this.lbl_Pain008Container.Name = "lbl_Pain008Container";
            this.lbl_Pain008Container.Size = new System.Drawing.Size(52, 13);
            this.lbl_Pain008Container.TabIndex = 12;
            this.lbl_Pain008Container.Text = "Container";
            this.lbl_Pain008Container.TooltipText = "";
            // 
            // cb_Pain008Container
            // 
            this.cb_Pain008Container.FormattingEnabled = true;
            this.cb_Pain008Container.Location = new System.Drawing.Point(139, 192);
            this.cb_Pain008Container.Name = "cb_Pain008Container";
            this.cb_Pain008Container.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008Container.TabIndex = 13;
            this.cb_Pain008Container.IsLocalizableItems = true;
            // 
            // lbl_Pain008MessageName
            // 
            this.lbl_Pain008MessageName.AutoEllipsis = true;
            this.lbl_Pain008MessageName.AutoSize = true;
            this.lbl_Pain008MessageName.TextID = 0;
            this.lbl_Pain008MessageName.Location = new System.Drawing.Point(8, 148);
            this.lbl_Pain008MessageName.Name = "lbl_Pain008MessageName";
            this.lbl_Pain008MessageName.Size = new System.Drawing.Size(79, 13);
            this.lbl_Pain008MessageName.TabIndex = 8;
            this.lbl_Pain008MessageName.Text = "Message name";
            this.lbl_Pain008MessageName.TooltipText = "";
            // 
            // cb_Pain008MessageName
            // 
            this.cb_Pain008MessageName.FormattingEnabled = true;
            this.cb_Pain008MessageName.Items.AddRange(new object[] {
            "pain.008"});
            this.cb_Pain008MessageName.Text = "pain.008";
            this.cb_Pain008MessageName.Location = new System.Drawing.Point(139, 144);
            this.cb_Pain008MessageName.Name = "cb_Pain008MessageName";
            this.cb_Pain008MessageName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008MessageName.TabIndex = 9;
            this.cb_Pain008MessageName.IsLocalizableItems = true;
            // 
            // lbl_Pain008ServiceOption
            // 
            this.lbl_Pain008ServiceOption.AutoEllipsis = true;
            this.lbl_Pain008ServiceOption.AutoSize = true;
            this.lbl_Pain008ServiceOption.TextID = 0;
            this.lbl_Pain008ServiceOption.Location = new System.Drawing.Point(8, 124);
            this.lbl_Pain008ServiceOption.Name = "lbl_Pain008ServiceOption";
            this.lbl_Pain008ServiceOption.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain008ServiceOption.TabIndex = 6;
            this.lbl_Pain008ServiceOption.Text = "Service option";
            this.lbl_Pain008ServiceOption.TooltipText = "";
            // 
            // cb_Pain008ServiceOption
            // 
            this.cb_Pain008ServiceOption.FormattingEnabled = true;
            this.cb_Pain008ServiceOption.Location = new System.Drawing.Point(139, 120);
            this.cb_Pain008ServiceOption.Name = "cb_Pain008ServiceOption";
            this.cb_Pain008ServiceOption.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008ServiceOption.TabIndex = 7;
            this.cb_Pain008ServiceOption.IsLocalizableItems = true;
            // 
            // lbl_Pain008ServiceScope
            // 
            this.lbl_Pain008ServiceScope.AutoEllipsis = true;
            this.lbl_Pain008ServiceScope.AutoSize = true;
            this.lbl_Pain008ServiceScope.TextID = 0;
            this.lbl_Pain008ServiceScope.Location = new System.Drawing.Point(8, 100);
            this.lbl_Pain008ServiceScope.Name = "lbl_Pain008ServiceScope";
            this.lbl_Pain008ServiceScope.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain008ServiceScope.TabIndex = 4;
            this.lbl_Pain008ServiceScope.Text = "Service scope";
            this.lbl_Pain008ServiceScope.TooltipText = "";
            // 
            // cb_Pain008ServiceScope
            // 
            this.cb_Pain008ServiceScope.FormattingEnabled = true;
            this.cb_Pain008ServiceScope.Location = new System.Drawing.Point(139, 96);
            this.cb_Pain008ServiceScope.Name = "cb_Pain008ServiceScope";
            this.cb_Pain008ServiceScope.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008ServiceScope.TabIndex = 5;
            this.cb_Pain008ServiceScope.IsLocalizableItems = true;
            // 
            // lbl_Pain008ServiceName
            // 
            this.lbl_Pain008ServiceName.AutoEllipsis = true;
            this.lbl_Pain008ServiceName.AutoSize = true;
            this.lbl_Pain008ServiceName.TextID = 0;
            this.lbl_Pain008ServiceName.Location = new System.Drawing.Point(8, 76);
            this.lbl_Pain008ServiceName.Name = "lbl_Pain008ServiceName";
            this.lbl_Pain008ServiceName.Size = new System.Drawing.Size(72, 13);
            this.lbl_Pain008ServiceName.TabIndex = 2;
            this.lbl_Pain008ServiceName.Text = "Service name";
            this.lbl_Pain008ServiceName.TooltipText = "";
            // 
            // cb_Pain008ServiceName
            // 
            this.cb_Pain008ServiceName.FormattingEnabled = true;
            this.cb_Pain008ServiceName.Location = new System.Drawing.Point(139, 72);
            this.cb_Pain008ServiceName.Name = "cb_Pain008ServiceName";
            this.cb_Pain008ServiceName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain008ServiceName.TabIndex = 3;
            this.cb_Pain008ServiceName.IsLocalizableItems = true;
            // 
            // line2_EBICS30
            // 
            this.line2_EBICS30.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line2_EBICS30.Caption = "EBICS 3.0";
            this.line2_EBICS30.ForeColor = System.Drawing.Color.Blue;
            this.line2_EBICS30.LineColor = System.Drawing.Color.LightGray;
            this.line2_EBICS30.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line2_EBICS30.LineStyle = DashStyle.Solid;
            this.line2_EBICS30.LineWidth = 1;
            this.line2_EBICS30.TextID = 0;
            this.line2_EBICS30.Location = new System.Drawing.Point(0, 52);
            this.line2_EBICS30.Name = "line2_EBICS30";
            this.line2_EBICS30.Size = new System.Drawing.Size(475, 16);
            this.line2_EBICS30.Text = "EBICS 3.0";
            // 
            // line2_EBICS25
            // 
            this.line2_EBICS25.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line2_EBICS25.Caption = "EBICS 2.5";
            this.line2_EBICS25.ForeColor = System.Drawing.Color.Blue;
            this.line2_EBICS25.LineColor = System.Drawing.Color.LightGray;
            this.line2_EBICS25.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line2_EBICS25.LineStyle = DashStyle.Solid;
            this.line2_EBICS25.LineWidth = 1;
            this.line2_EBICS25.TextID = 0;
            this.line2_EBICS25.Location = new System.Drawing.Point(0, 0);
            this.line2_EBICS25.Name = "line2_EBICS25";
            this.line2_EBICS25.Size = new System.Drawing.Size(475, 16);
            this.line2_EBICS25.Text = "EBICS 2.5";
            // 
            // panelPain002
            // 
            this.panelPain002.Controls.Add(this.сhb_Pain002AutoDetect);
            this.panelPain002.Controls.Add(this.lbl_Pain002MessageVersion);
            this.panelPain002.Controls.Add(this.cb_Pain002MessageVersion);
            this.panelPain002.Controls.Add(this.lbl_Pain002Container);
            this.panelPain002.Controls.Add(this.cb_Pain002Container);
            this.panelPain002.Controls.Add(this.lbl_Pain002MessageName);
            this.panelPain002.Controls.Add(this.cb_Pain002MessageName);
            this.panelPain002.Controls.Add(this.lbl_Pain002ServiceOption);
            this.panelPain002.Controls.Add(this.cb_Pain002ServiceOption);
            this.panelPain002.Controls.Add(this.lbl_Pain002ServiceScope);
            this.panelPain002.Controls.Add(this.cb_Pain002ServiceScope);
            this.panelPain002.Controls.Add(this.lbl_Pain002ServiceName);
            this.panelPain002.Controls.Add(this.cb_Pain002ServiceName);
            this.panelPain002.Controls.Add(this.lbl_Pain002OrderType);
            this.panelPain002.Controls.Add(this.line3_EBICS30);
            this.panelPain002.Controls.Add(this.line3_EBICS25);
            this.panelPain002.Controls.Add(this.cmb_Pain002Order);
            this.panelPain002.Dock = DockStyle.Fill;
            this.panelPain002.Location = new System.Drawing.Point(0, 0);
            this.panelPain002.Name = "panelPain002";
            this.panelPain002.Size = new System.Drawing.Size(478, 350);
            this.panelPain002.TabIndex = 0;
            this.panelPain002.TabStop = false;
            this.panelPain002.Text = "panelPain002";
            // 
            // lbl_Pain002MessageVersion
            // 
            this.lbl_Pain002MessageVersion.AutoEllipsis = true;
            this.lbl_Pain002MessageVersion.AutoSize = true;
            this.lbl_Pain002MessageVersion.TextID = 0;
            this.lbl_Pain002MessageVersion.Location = new System.Drawing.Point(8, 172);
            this.lbl_Pain002MessageVersion.Name = "lbl_Pain002MessageVersion";
            this.lbl_Pain002MessageVersion.Size = new System.Drawing.Size(87, 13);
            this.lbl_Pain002MessageVersion.TabIndex = 10;
            this.lbl_Pain002MessageVersion.Text = "Message version";
            this.lbl_Pain002MessageVersion.TooltipText = "";
            // 
            // cb_Pain002MessageVersion
            // 
            this.cb_Pain002MessageVersion.FormattingEnabled = true;
            this.cb_Pain002MessageVersion.Items.AddRange(new object[] {
            "03"});
            this.cb_Pain002MessageVersion.Text = "03";
            this.cb_Pain002MessageVersion.Location = new System.Drawing.Point(139, 168);
            this.cb_Pain002MessageVersion.Name = "cb_Pain002MessageVersion";
            this.cb_Pain002MessageVersion.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002MessageVersion.TabIndex = 11;
            this.cb_Pain002MessageVersion.IsLocalizableItems = true;
            // 
            // lbl_Pain002Container
            // 
            this.lbl_Pain002Container.AutoEllipsis = true;
            this.lbl_Pain002Container.AutoSize = true;
            this.lbl_Pain002Container.TextID = 0;
            this.lbl_Pain002Container.Location = new System.Drawing.Point(8, 196);
            this.lbl_Pain002Container.Name = "lbl_Pain002Container";
            this.lbl_Pain002Container.Size = new System.Drawing.Size(52, 13);
            this.lbl_Pain002Container.TabIndex = 12;
            this.lbl_Pain002Container.Text = "Container";
            this.lbl_Pain002Container.TooltipText = "";
            // 
            // cb_Pain002Container
            // 
            this.cb_Pain002Container.FormattingEnabled = true;
            this.cb_Pain002Container.Items.AddRange(new object[] {
            "",
            "ZIP"});
            this.cb_Pain002Container.Text = "ZIP";
            this.cb_Pain002Container.Location = new System.Drawing.Point(139, 192);
            this.cb_Pain002Container.Name = "cb_Pain002Container";
            this.cb_Pain002Container.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002Container.TabIndex = 13;
            this.cb_Pain002Container.IsLocalizableItems = true;
            // 
            // lbl_Pain002MessageName
            // 
            this.lbl_Pain002MessageName.AutoEllipsis = true;
            this.lbl_Pain002MessageName.AutoSize = true;
            this.lbl_Pain002MessageName.TextID = 0;
            this.lbl_Pain002MessageName.Location = new System.Drawing.Point(8, 148);
            this.lbl_Pain002MessageName.Name = "lbl_Pain002MessageName";
            this.lbl_Pain002MessageName.Size = new System.Drawing.Size(79, 13);
            this.lbl_Pain002MessageName.TabIndex = 8;
            this.lbl_Pain002MessageName.Text = "Message name";
            this.lbl_Pain002MessageName.TooltipText = "";
            // 
            // cb_Pain002MessageName
            // 
            this.cb_Pain002MessageName.FormattingEnabled = true;
            this.cb_Pain002MessageName.Items.AddRange(new object[] {
            "pain.002"});
            this.cb_Pain002MessageName.Text = "pain.002";
            this.cb_Pain002MessageName.Location = new System.Drawing.Point(139, 144);
            this.cb_Pain002MessageName.Name = "cb_Pain002MessageName";
            this.cb_Pain002MessageName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002MessageName.TabIndex = 9;
            this.cb_Pain002MessageName.IsLocalizableItems = true;
            // 
            // lbl_Pain002ServiceOption
            // 
            this.lbl_Pain002ServiceOption.AutoEllipsis = true;
            this.lbl_Pain002ServiceOption.AutoSize = true;
            this.lbl_Pain002ServiceOption.TextID = 0;
            this.lbl_Pain002ServiceOption.Location = new System.Drawing.Point(8, 124);
            this.lbl_Pain002ServiceOption.Name = "lbl_Pain002ServiceOption";
            this.lbl_Pain002ServiceOption.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain002ServiceOption.TabIndex = 6;
            this.lbl_Pain002ServiceOption.Text = "Service option";
            this.lbl_Pain002ServiceOption.TooltipText = "";
            // 
            // cb_Pain002ServiceOption
            // 
            this.cb_Pain002ServiceOption.FormattingEnabled = true;
            this.cb_Pain002ServiceOption.Location = new System.Drawing.Point(139, 120);
            this.cb_Pain002ServiceOption.Name = "cb_Pain002ServiceOption";
            this.cb_Pain002ServiceOption.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002ServiceOption.TabIndex = 7;
            this.cb_Pain002ServiceOption.IsLocalizableItems = true;
            // 
            // lbl_Pain002ServiceScope
            // 
            this.lbl_Pain002ServiceScope.AutoEllipsis = true;
            this.lbl_Pain002ServiceScope.AutoSize = true;
            this.lbl_Pain002ServiceScope.TextID = 0;
            this.lbl_Pain002ServiceScope.Location = new System.Drawing.Point(8, 100);
            this.lbl_Pain002ServiceScope.Name = "lbl_Pain002ServiceScope";
            this.lbl_Pain002ServiceScope.Size = new System.Drawing.Size(75, 13);
            this.lbl_Pain002ServiceScope.TabIndex = 4;
            this.lbl_Pain002ServiceScope.Text = "Service scope";
            this.lbl_Pain002ServiceScope.TooltipText = "";
            // 
            // cb_Pain002ServiceScope
            // 
            this.cb_Pain002ServiceScope.FormattingEnabled = true;
            this.cb_Pain002ServiceScope.Items.AddRange(new object[] {
            "",
            "CH"});
            this.cb_Pain002ServiceScope.Text = "CH";
            this.cb_Pain002ServiceScope.Location = new System.Drawing.Point(139, 96);
            this.cb_Pain002ServiceScope.Name = "cb_Pain002ServiceScope";
            this.cb_Pain002ServiceScope.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002ServiceScope.TabIndex = 5;
            this.cb_Pain002ServiceScope.IsLocalizableItems = true;
            // 
            // lbl_Pain002ServiceName
            // 
            this.lbl_Pain002ServiceName.AutoEllipsis = true;
            this.lbl_Pain002ServiceName.AutoSize = true;
            this.lbl_Pain002ServiceName.TextID = 0;
            this.lbl_Pain002ServiceName.Location = new System.Drawing.Point(8, 76);
            this.lbl_Pain002ServiceName.Name = "lbl_Pain002ServiceName";
            this.lbl_Pain002ServiceName.Size = new System.Drawing.Size(72, 13);
            this.lbl_Pain002ServiceName.TabIndex = 2;
            this.lbl_Pain002ServiceName.Text = "Service name";
            this.lbl_Pain002ServiceName.TooltipText = "";
            // 
            // cb_Pain002ServiceName
            // 
            this.cb_Pain002ServiceName.FormattingEnabled = true;
            this.cb_Pain002ServiceName.Items.AddRange(new object[] {
            "",
            "PSR"});
            this.cb_Pain002ServiceName.Text = "PSR";
            this.cb_Pain002ServiceName.Location = new System.Drawing.Point(139, 72);
            this.cb_Pain002ServiceName.Name = "cb_Pain002ServiceName";
            this.cb_Pain002ServiceName.Size = new System.Drawing.Size(144, 21);
            this.cb_Pain002ServiceName.TabIndex = 3;
            this.cb_Pain002ServiceName.IsLocalizableItems = true;
            // 
            // line3_EBICS30
            // 
            this.line3_EBICS30.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line3_EBICS30.Caption = "EBICS 3.0";
            this.line3_EBICS30.ForeColor = System.Drawing.Color.Blue;
            this.line3_EBICS30.LineColor = System.Drawing.Color.LightGray;
            this.line3_EBICS30.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line3_EBICS30.LineStyle = DashStyle.Solid;
            this.line3_EBICS30.LineWidth = 1;
            this.line3_EBICS30.TextID = 0;
            this.line3_EBICS30.Location = new System.Drawing.Point(0, 52);
            this.line3_EBICS30.Name = "line3_EBICS30";
            this.line3_EBICS30.Size = new System.Drawing.Size(475, 16);
            this.line3_EBICS30.Text = "EBICS 3.0";
            // 
            // line3_EBICS25
            // 
            this.line3_EBICS25.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line3_EBICS25.Caption = "EBICS 2.5";
            this.line3_EBICS25.ForeColor = System.Drawing.Color.Blue;
            this.line3_EBICS25.LineColor = System.Drawing.Color.LightGray;
            this.line3_EBICS25.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line3_EBICS25.LineStyle = DashStyle.Solid;
            this.line3_EBICS25.LineWidth = 1;
            this.line3_EBICS25.TextID = 0;
            this.line3_EBICS25.Location = new System.Drawing.Point(0, 0);
            this.line3_EBICS25.Name = "line3_EBICS25";
            this.line3_EBICS25.Size = new System.Drawing.Size(475, 16);
            this.line3_EBICS25.Text = "EBICS 2.5";
            // 
            // panelCamt53
            // 
            this.panelCamt53.Controls.Add(this.сhb_Camt53AutoDetect);
            this.panelCamt53.Controls.Add(this.lbl_Camt53MessageVersion);
            this.panelCamt53.Controls.Add(this.cb_Camt53MessageVersion);
            this.panelCamt53.Controls.Add(this.lbl_Camt53Container);
            this.panelCamt53.Controls.Add(this.cb_Camt53Container);
            this.panelCamt53.Controls.Add(this.lbl_Camt53MessageName);
            this.panelCamt53.Controls.Add(this.cb_Camt53MessageName);
            this.panelCamt53.Controls.Add(this.lbl_Camt53ServiceOption);
            this.panelCamt53.Controls.Add(this.cb_Camt53ServiceOption);
            this.panelCamt53.Controls.Add(this.lbl_Camt53ServiceScope);
            this.panelCamt53.Controls.Add(this.cb_Camt53ServiceScope);
            this.panelCamt53.Controls.Add(this.lbl_Camt53ServiceName);
            this.panelCamt53.Controls.Add(this.cb_Camt53ServiceName);
            this.panelCamt53.Controls.Add(this.line4_EBICS30);
            this.panelCamt53.Controls.Add(this.line4_EBICS25);
            this.panelCamt53.Controls.Add(this.lbl_Camt53OrderType);
            this.panelCamt53.Controls.Add(this.cmb_Camt53Order);
            this.panelCamt53.Dock = DockStyle.Fill;
            this.panelCamt53.Location = new System.Drawing.Point(0, 0);
            this.panelCamt53.Name = "panelCamt53";
            this.panelCamt53.Size = new System.Drawing.Size(478, 350);
            this.panelCamt53.TabIndex = 0;
            this.panelCamt53.TabStop = false;
            this.panelCamt53.Text = "panelCamt53";
            // 
            // lbl_Camt53MessageVersion
            // 
            this.lbl_Camt53MessageVersion.AutoEllipsis = true;
            this.lbl_Camt53MessageVersion.AutoSize = true;
            this.lbl_Camt53MessageVersion.TextID = 0;
            this.lbl_Camt53MessageVersion.Location = new System.Drawing.Point(8, 172);
            this.lbl_Camt53MessageVersion.Name = "lbl_Camt53MessageVersion";
            this.lbl_Camt53MessageVersion.Size = new System.Drawing.Size(87, 13);
            this.lbl_Camt53MessageVersion.TabIndex = 10;
            this.lbl_Camt53MessageVersion.Text = "Message version";
            this.lbl_Camt53MessageVersion.TooltipText = "";
            // 
            // cb_Camt53MessageVersion
            // 
            this.cb_Camt53MessageVersion.FormattingEnabled = true;
            this.cb_Camt53MessageVersion.Items.AddRange(new object[] {
            "04"});
            this.cb_Camt53MessageVersion.Text = "04";
            this.cb_Camt53MessageVersion.Location = new System.Drawing.Point(139, 168);
            this.cb_Camt53MessageVersion.Name = "cb_Camt53MessageVersion";
            this.cb_Camt53MessageVersion.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53MessageVersion.TabIndex = 11;
            this.cb_Camt53MessageVersion.IsLocalizableItems = true;
            // 
            // lbl_Camt53Container
            // 
            this.lbl_Camt53Container.AutoEllipsis = true;
            this.lbl_Camt53Container.AutoSize = true;
            this.lbl_Camt53Container.TextID = 0;
            this.lbl_Camt53Container.Location = new System.Drawing.Point(8, 196);
            this.lbl_Camt53Container.Name = "lbl_Camt53Container";
            this.lbl_Camt53Container.Size = new System.Drawing.Size(52, 13);
            this.lbl_Camt53Container.TabIndex = 12;
            this.lbl_Camt53Container.Text = "Container";
            this.lbl_Camt53Container.TooltipText = "";
            // 
            // cb_Camt53Container
            // 
            this.cb_Camt53Container.FormattingEnabled = true;
            this.cb_Camt53Container.Items.AddRange(new object[] {
            "",
            "ZIP"});
            this.cb_Camt53Container.Text = "ZIP";
            this.cb_Camt53Container.Location = new System.Drawing.Point(139, 192);
            this.cb_Camt53Container.Name = "cb_Camt53Container";
            this.cb_Camt53Container.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53Container.TabIndex = 13;
            this.cb_Camt53Container.IsLocalizableItems = true;
            // 
            // lbl_Camt53MessageName
            // 
            this.lbl_Camt53MessageName.AutoEllipsis = true;
            this.lbl_Camt53MessageName.AutoSize = true;
            this.lbl_Camt53MessageName.TextID = 0;
            this.lbl_Camt53MessageName.Location = new System.Drawing.Point(8, 148);
            this.lbl_Camt53MessageName.Name = "lbl_Camt53MessageName";
            this.lbl_Camt53MessageName.Size = new System.Drawing.Size(79, 13);
            this.lbl_Camt53MessageName.TabIndex = 8;
            this.lbl_Camt53MessageName.Text = "Message name";
            this.lbl_Camt53MessageName.TooltipText = "";
            // 
            // cb_Camt53MessageName
            // 
            this.cb_Camt53MessageName.FormattingEnabled = true;
            this.cb_Camt53MessageName.Text = "camt.053";
            this.cb_Camt53MessageName.Location = new System.Drawing.Point(139, 144);
            this.cb_Camt53MessageName.Name = "cb_Camt53MessageName";
            this.cb_Camt53MessageName.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53MessageName.TabIndex = 9;
            this.cb_Camt53MessageName.IsLocalizableItems = true;
            // 
            // lbl_Camt53ServiceOption
            // 
            this.lbl_Camt53ServiceOption.AutoEllipsis = true;
            this.lbl_Camt53ServiceOption.AutoSize = true;
            this.lbl_Camt53ServiceOption.TextID = 0;
            this.lbl_Camt53ServiceOption.Location = new System.Drawing.Point(8, 124);
            this.lbl_Camt53ServiceOption.Name = "lbl_Camt53ServiceOption";
            this.lbl_Camt53ServiceOption.Size = new System.Drawing.Size(75, 13);
            this.lbl_Camt53ServiceOption.TabIndex = 6;
            this.lbl_Camt53ServiceOption.Text = "Service option";
            this.lbl_Camt53ServiceOption.TooltipText = "";
            // 
            // cb_Camt53ServiceOption
            // 
            this.cb_Camt53ServiceOption.FormattingEnabled = true;
            this.cb_Camt53ServiceOption.Location = new System.Drawing.Point(139, 120);
            this.cb_Camt53ServiceOption.Name = "cb_Camt53ServiceOption";
            this.cb_Camt53ServiceOption.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53ServiceOption.TabIndex = 7;
            this.cb_Camt53ServiceOption.IsLocalizableItems = true;
            // 
            // lbl_Camt53ServiceScope
            // 
            this.lbl_Camt53ServiceScope.AutoEllipsis = true;
            this.lbl_Camt53ServiceScope.AutoSize = true;
            this.lbl_Camt53ServiceScope.TextID = 0;
            this.lbl_Camt53ServiceScope.Location = new System.Drawing.Point(8, 100);
            this.lbl_Camt53ServiceScope.Name = "lbl_Camt53ServiceScope";
            this.lbl_Camt53ServiceScope.Size = new System.Drawing.Size(75, 13);
            this.lbl_Camt53ServiceScope.TabIndex = 4;
            this.lbl_Camt53ServiceScope.Text = "Service scope";
            this.lbl_Camt53ServiceScope.TooltipText = "";
            // 
            // cb_Camt53ServiceScope
            // 
            this.cb_Camt53ServiceScope.FormattingEnabled = true;
            this.cb_Camt53ServiceScope.Location = new System.Drawing.Point(139, 96);
            this.cb_Camt53ServiceScope.Name = "cb_Camt53ServiceScope";
            this.cb_Camt53ServiceScope.Items.AddRange(new object[] {
            "",
            "CH"});
            this.cb_Camt53ServiceScope.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53ServiceScope.TabIndex = 5;
            this.cb_Camt53ServiceScope.IsLocalizableItems = true;
            this.cb_Camt53ServiceScope.Text = "CH";
            // 
            // lbl_Camt53ServiceName
            // 
            this.lbl_Camt53ServiceName.AutoEllipsis = true;
            this.lbl_Camt53ServiceName.AutoSize = true;
            this.lbl_Camt53ServiceName.TextID = 0;
            this.lbl_Camt53ServiceName.Location = new System.Drawing.Point(8, 76);
            this.lbl_Camt53ServiceName.Name = "lbl_Camt53ServiceName";
            this.lbl_Camt53ServiceName.Size = new System.Drawing.Size(72, 13);
            this.lbl_Camt53ServiceName.TabIndex = 2;
            this.lbl_Camt53ServiceName.Text = "Service name";
            this.lbl_Camt53ServiceName.TooltipText = "";
            // 
            // cb_Camt53ServiceName
            // 
            this.cb_Camt53ServiceName.FormattingEnabled = true;
            this.cb_Camt53ServiceName.Items.AddRange(new object[] {
            "",
            "EOP"});
            this.cb_Camt53ServiceName.Text = "EOP";
            this.cb_Camt53ServiceName.Location = new System.Drawing.Point(139, 72);
            this.cb_Camt53ServiceName.Name = "cb_Camt53ServiceName";
            this.cb_Camt53ServiceName.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt53ServiceName.TabIndex = 3;
            this.cb_Camt53ServiceName.IsLocalizableItems = true;
            // 
            // line4_EBICS30
            // 
            this.line4_EBICS30.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line4_EBICS30.Caption = "EBICS 3.0";
            this.line4_EBICS30.ForeColor = System.Drawing.Color.Blue;
            this.line4_EBICS30.LineColor = System.Drawing.Color.LightGray;
            this.line4_EBICS30.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line4_EBICS30.LineStyle = DashStyle.Solid;
            this.line4_EBICS30.LineWidth = 1;
            this.line4_EBICS30.TextID = 0;
            this.line4_EBICS30.Location = new System.Drawing.Point(0, 52);
            this.line4_EBICS30.Name = "line4_EBICS30";
            this.line4_EBICS30.Size = new System.Drawing.Size(475, 16);
            this.line4_EBICS30.Text = "EBICS 3.0";
            // 
            // line4_EBICS25
            // 
            this.line4_EBICS25.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line4_EBICS25.Caption = "EBICS 2.5";
            this.line4_EBICS25.ForeColor = System.Drawing.Color.Blue;
            this.line4_EBICS25.LineColor = System.Drawing.Color.LightGray;
            this.line4_EBICS25.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line4_EBICS25.LineStyle = DashStyle.Solid;
            this.line4_EBICS25.LineWidth = 1;
            this.line4_EBICS25.TextID = 0;
            this.line4_EBICS25.Location = new System.Drawing.Point(0, 0);
            this.line4_EBICS25.Name = "line4_EBICS25";
            this.line4_EBICS25.Size = new System.Drawing.Size(475, 16);
            this.line4_EBICS25.Text = "EBICS 2.5";
            // 
            // panelCamt54
            // 
            this.panelCamt54.Controls.Add(this.сhb_Camt54AutoDetect);
            this.panelCamt54.Controls.Add(this.lbl_Camt54MessageVersion);
            this.panelCamt54.Controls.Add(this.cb_Camt54MessageVersion);
            this.panelCamt54.Controls.Add(this.lbl_Camt54Container);
            this.panelCamt54.Controls.Add(this.cb_Camt54Container);
            this.panelCamt54.Controls.Add(this.lbl_Camt54MessageName);
            this.panelCamt54.Controls.Add(this.cb_Camt54MessageName);
            this.panelCamt54.Controls.Add(this.lbl_Camt54ServiceOption);
            this.panelCamt54.Controls.Add(this.cb_Camt54ServiceOption);
            this.panelCamt54.Controls.Add(this.lbl_Camt54ServiceScope);
            this.panelCamt54.Controls.Add(this.cb_Camt54ServiceScope);
            this.panelCamt54.Controls.Add(this.lbl_Camt54ServiceName);
            this.panelCamt54.Controls.Add(this.cb_Camt54ServiceName);
            this.panelCamt54.Controls.Add(this.line5_EBICS30);
            this.panelCamt54.Controls.Add(this.line5_EBICS25);
            this.panelCamt54.Controls.Add(this.cmb_Camt54Order);
            this.panelCamt54.Controls.Add(this.lbl_Camt54OrderType);
            this.panelCamt54.Dock = DockStyle.Fill;
            this.panelCamt54.Location = new System.Drawing.Point(0, 0);
            this.panelCamt54.Name = "panelCamt54";
            this.panelCamt54.Size = new System.Drawing.Size(478, 350);
            this.panelCamt54.TabIndex = 0;
            this.panelCamt54.TabStop = false;
            this.panelCamt54.Text = "panelCamt54";
            // 
            // lbl_Camt54MessageVersion
            // 
            this.lbl_Camt54MessageVersion.AutoEllipsis = true;
            this.lbl_Camt54MessageVersion.AutoSize = true;
            this.lbl_Camt54MessageVersion.TextID = 0;
            this.lbl_Camt54MessageVersion.Location = new System.Drawing.Point(8, 172);
            this.lbl_Camt54MessageVersion.Name = "lbl_Camt54MessageVersion";
            this.lbl_Camt54MessageVersion.Size = new System.Drawing.Size(87, 13);
            this.lbl_Camt54MessageVersion.TabIndex = 10;
            this.lbl_Camt54MessageVersion.Text = "Message version";
            this.lbl_Camt54MessageVersion.TooltipText = "";
            // 
            // cb_Camt54MessageVersion
            // 
            this.cb_Camt54MessageVersion.FormattingEnabled = true;
            this.cb_Camt54MessageVersion.Items.AddRange(new object[] {
            "04"});
            this.cb_Camt54MessageVersion.Text = "04";
            this.cb_Camt54MessageVersion.Location = new System.Drawing.Point(139, 168);
            this.cb_Camt54MessageVersion.Name = "cb_Camt54MessageVersion";
            this.cb_Camt54MessageVersion.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54MessageVersion.TabIndex = 11;
            this.cb_Camt54MessageVersion.IsLocalizableItems = true;
            // 
            // lbl_Camt54Container
            // 
            this.lbl_Camt54Container.AutoEllipsis = true;
            this.lbl_Camt54Container.AutoSize = true;
            this.lbl_Camt54Container.TextID = 0;
            this.lbl_Camt54Container.Location = new System.Drawing.Point(8, 196);
            this.lbl_Camt54Container.Name = "lbl_Camt54Container";
            this.lbl_Camt54Container.Size = new System.Drawing.Size(52, 13);
            this.lbl_Camt54Container.TabIndex = 12;
            this.lbl_Camt54Container.Text = "Container";
            this.lbl_Camt54Container.TooltipText = "";
            // 
            // cb_Camt54Container
            // 
            this.cb_Camt54Container.FormattingEnabled = true;
            this.cb_Camt54Container.Items.AddRange(new object[] {
            "",
            "ZIP"});
            this.cb_Camt54Container.Text = "ZIP";
            this.cb_Camt54Container.Location = new System.Drawing.Point(139, 192);
            this.cb_Camt54Container.Name = "cb_Camt54Container";
            this.cb_Camt54Container.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54Container.TabIndex = 13;
            this.cb_Camt54Container.IsLocalizableItems = true;
            // 
            // lbl_Camt54MessageName
            // 
            this.lbl_Camt54MessageName.AutoEllipsis = true;
            this.lbl_Camt54MessageName.AutoSize = true;
            this.lbl_Camt54MessageName.TextID = 0;
            this.lbl_Camt54MessageName.Location = new System.Drawing.Point(8, 148);
            this.lbl_Camt54MessageName.Name = "lbl_Camt54MessageName";
            this.lbl_Camt54MessageName.Size = new System.Drawing.Size(79, 13);
            this.lbl_Camt54MessageName.TabIndex = 8;
            this.lbl_Camt54MessageName.Text = "Message name";
            this.lbl_Camt54MessageName.TooltipText = "";
            // 
            // cb_Camt54MessageName
            // 
            this.cb_Camt54MessageName.FormattingEnabled = true;
            this.cb_Camt54MessageName.Location = new System.Drawing.Point(139, 144);
            this.cb_Camt54MessageName.Name = "cb_Camt54MessageName";
            this.cb_Camt54MessageName.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54MessageName.Text = "camt.054";
            this.cb_Camt54MessageName.TabIndex = 9;
            this.cb_Camt54MessageName.IsLocalizableItems = true;
            // 
            // lbl_Camt54ServiceOption
            // 
            this.lbl_Camt54ServiceOption.AutoEllipsis = true;
            this.lbl_Camt54ServiceOption.AutoSize = true;
            this.lbl_Camt54ServiceOption.TextID = 0;
            this.lbl_Camt54ServiceOption.Location = new System.Drawing.Point(8, 124);
            this.lbl_Camt54ServiceOption.Name = "lbl_Camt54ServiceOption";
            this.lbl_Camt54ServiceOption.Size = new System.Drawing.Size(75, 13);
            this.lbl_Camt54ServiceOption.TabIndex = 6;
            this.lbl_Camt54ServiceOption.Text = "Service option";
            this.lbl_Camt54ServiceOption.TooltipText = "";
            // 
            // cb_Camt54ServiceOption
            // 
            this.cb_Camt54ServiceOption.FormattingEnabled = true;
            this.cb_Camt54ServiceOption.IsLocalizableItems = true;
            this.cb_Camt54ServiceOption.Items.AddRange(new object[] {
            "",
            "XABK",
            "XDCI",
            "XDDD",
            "XISR",
            "XQRR",
            "XSCR"});
            this.cb_Camt54ServiceOption.Location = new System.Drawing.Point(139, 120);
            this.cb_Camt54ServiceOption.Name = "cb_Camt54ServiceOption";
            this.cb_Camt54ServiceOption.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54ServiceOption.TabIndex = 7;
            // 
            // lbl_Camt54ServiceScope
            // 
            this.lbl_Camt54ServiceScope.AutoEllipsis = true;
            this.lbl_Camt54ServiceScope.AutoSize = true;
            this.lbl_Camt54ServiceScope.TextID = 0;
            this.lbl_Camt54ServiceScope.Location = new System.Drawing.Point(8, 100);
            this.lbl_Camt54ServiceScope.Name = "lbl_Camt54ServiceScope";
            this.lbl_Camt54ServiceScope.Size = new System.Drawing.Size(75, 13);
            this.lbl_Camt54ServiceScope.TabIndex = 4;
            this.lbl_Camt54ServiceScope.Text = "Service scope";
            this.lbl_Camt54ServiceScope.TooltipText = "";
            // 
            // cb_Camt54ServiceScope
            // 
            this.cb_Camt54ServiceScope.FormattingEnabled = true;
            this.cb_Camt54ServiceScope.Items.AddRange(new object[] {
            "",
            "CH"});
            this.cb_Camt54ServiceScope.Location = new System.Drawing.Point(139, 96);
            this.cb_Camt54ServiceScope.Name = "cb_Camt54ServiceScope";
            this.cb_Camt54ServiceScope.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54ServiceScope.TabIndex = 5;
            this.cb_Camt54ServiceScope.Text = "CH";
            this.cb_Camt54ServiceScope.IsLocalizableItems = true;
            // 
            // lbl_Camt54ServiceName
            // 
            this.lbl_Camt54ServiceName.AutoEllipsis = true;
            this.lbl_Camt54ServiceName.AutoSize = true;
            this.lbl_Camt54ServiceName.TextID = 0;
            this.lbl_Camt54ServiceName.Location = new System.Drawing.Point(8, 76);
            this.lbl_Camt54ServiceName.Name = "lbl_Camt54ServiceName";
            this.lbl_Camt54ServiceName.Size = new System.Drawing.Size(72, 13);
            this.lbl_Camt54ServiceName.TabIndex = 2;
            this.lbl_Camt54ServiceName.Text = "Service name";
            this.lbl_Camt54ServiceName.TooltipText = "";
            // 
            // cb_Camt54ServiceName
            // 
            this.cb_Camt54ServiceName.FormattingEnabled = true;
            this.cb_Camt54ServiceName.Items.AddRange(new object[] {
            "",
            "REP"});
            this.cb_Camt54ServiceName.Text = "REP";
            this.cb_Camt54ServiceName.Location = new System.Drawing.Point(139, 72);
            this.cb_Camt54ServiceName.Name = "cb_Camt54ServiceName";
            this.cb_Camt54ServiceName.Size = new System.Drawing.Size(144, 21);
            this.cb_Camt54ServiceName.TabIndex = 3;
            this.cb_Camt54ServiceName.IsLocalizableItems = true;
            // 
            // line5_EBICS30
            // 
            this.line5_EBICS30.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line5_EBICS30.Caption = "EBICS 3.0";
            this.line5_EBICS30.ForeColor = System.Drawing.Color.Blue;
            this.line5_EBICS30.LineColor = System.Drawing.Color.LightGray;
            this.line5_EBICS30.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line5_EBICS30.LineStyle = DashStyle.Solid;
            this.line5_EBICS30.LineWidth = 1;
            this.line5_EBICS30.TextID = 0;
            this.line5_EBICS30.Location = new System.Drawing.Point(0, 52);
            this.line5_EBICS30.Name = "line5_EBICS30";
            this.line5_EBICS30.Size = new System.Drawing.Size(475, 16);
            this.line5_EBICS30.Text = "EBICS 3.0";
            // 
            // line5_EBICS25
            // 
            this.line5_EBICS25.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.line5_EBICS25.Caption = "EBICS 2.5";
            this.line5_EBICS25.ForeColor = System.Drawing.Color.Blue;
            this.line5_EBICS25.LineColor = System.Drawing.Color.LightGray;
            this.line5_EBICS25.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line5_EBICS25.LineStyle = DashStyle.Solid;
            this.line5_EBICS25.LineWidth = 1;
            this.line5_EBICS25.TextID = 0;
            this.line5_EBICS25.Location = new System.Drawing.Point(0, 0);
            this.line5_EBICS25.Name = "line5_EBICS25";
            this.line5_EBICS25.Size = new System.Drawing.Size(475, 16);
            this.line5_EBICS25.Text = "EBICS 2.5";
            // 
            // сhb_Pain008AutoDetect
            // 
            this.сhb_Pain008AutoDetect.AutoSize = true;
            this.сhb_Pain008AutoDetect.TextID = 0;
            this.сhb_Pain008AutoDetect.Text = "Automatically detect parameters";
            this.сhb_Pain008AutoDetect.Location = new System.Drawing.Point(11, 219);
            this.сhb_Pain008AutoDetect.Name = "сhb_Pain008AutoDetect";
            this.сhb_Pain008AutoDetect.Size = new System.Drawing.Size(176, 17);
            this.сhb_Pain008AutoDetect.TabIndex = 18;
            this.сhb_Pain008AutoDetect.UseVisualStyleBackColor = true;
            // 
            // сhb_Pain002AutoDetect
            // 
            this.сhb_Pain002AutoDetect.AutoSize = true;
            this.сhb_Pain002AutoDetect.TextID = 0;
            this.сhb_Pain002AutoDetect.Text = "Automatically detect parameters";
            this.сhb_Pain002AutoDetect.Location = new System.Drawing.Point(11, 219);
            this.сhb_Pain002AutoDetect.Name = "сhb_Pain002AutoDetect";
            this.сhb_Pain002AutoDetect.Size = new System.Drawing.Size(176, 17);
            this.сhb_Pain002AutoDetect.TabIndex = 18;
            this.сhb_Pain002AutoDetect.UseVisualStyleBackColor = true;
            // 
            // сhb_Camt53AutoDetect
            // 
            this.сhb_Camt53AutoDetect.AutoSize = true;
            this.сhb_Camt53AutoDetect.TextID = 0;
            this.сhb_Camt53AutoDetect.Text = "Automatically detect parameters";
            this.сhb_Camt53AutoDetect.Location = new System.Drawing.Point(11, 219);
            this.сhb_Camt53AutoDetect.Name = "сhb_Camt53AutoDetect";
            this.сhb_Camt53AutoDetect.Size = new System.Drawing.Size(176, 17);
            this.сhb_Camt53AutoDetect.TabIndex = 18;
            this.сhb_Camt53AutoDetect.UseVisualStyleBackColor = true;
            // 
            // сhb_Camt54AutoDetect
            // 
            this.сhb_Camt54AutoDetect.AutoSize = true;
            this.сhb_Camt54AutoDetect.TextID = 0;
            this.сhb_Camt54AutoDetect.Text = "Automatically detect parameters";
            this.сhb_Camt54AutoDetect.Location = new System.Drawing.Point(11, 219);
            this.сhb_Camt54AutoDetect.Name = "сhb_Camt54AutoDetect";
            this.сhb_Camt54AutoDetect.Size = new System.Drawing.Size(176, 17);
            this.сhb_Camt54AutoDetect.TabIndex = 18;
            this.сhb_Camt54AutoDetect.UseVisualStyleBackColor = true;
            // 
            // EBICSManagerSettingsControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeViewPanel);
            this.MinimumSize = new System.Drawing.Size(640, 350);
            this.Name = "EBICSManagerSettingsControl";
            this.Size = new System.Drawing.Size(640, 350);
            this.panelUserSettings.ResumeLayout(false);
            this.panelUserSettings.PerformLayout();
            this.panelBankSettings.ResumeLayout(false);
            this.panelBankSettings.PerformLayout();
            this.panelHIA.ResumeLayout(false);
            this.panelHIA.PerformLayout();
            this.panelOtherSettings.ResumeLayout(false);
            this.panelBankPublicKeys.ResumeLayout(false);
            this.panelBankPublicKeys.PerformLayout();
            this.panelPain001.ResumeLayout(false);
            this.panelPain001.PerformLayout();
            this.panelPain008.ResumeLayout(false);
            this.panelPain008.PerformLayout();
            this.panelPain002.ResumeLayout(false);
            this.panelPain002.PerformLayout();
            this.panelCamt53.ResumeLayout(false);
            this.panelCamt53.PerformLayout();
            this.panelCamt54.ResumeLayout(false);
            this.panelCamt54.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
