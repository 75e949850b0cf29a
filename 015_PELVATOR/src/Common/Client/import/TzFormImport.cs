/*
 * Builds the controls of a four-page import wizard and connects their events to handlers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public partial class TzFormImport : TzForm
  {
    #region InitializeComponent

    /// <summary>
    /// Layout is suspended before all property setup and resumed at the end, so the layout pass
    /// runs once.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.wizard = new PelriDor.TzWizard();
            this.wp_Source = new PelriDor.TzWizardPage();
            this.gb_FilePath = new PelriDor.TzGroupBox();
            this.lbl_ImportFrom = new PelriDor.TzLabel();
            this.cb_DataPath = new System.Windows.Forms.ComboBox();
            this.btn_FilePath = new PelriDor.TzPopupAlwaysButton();
            this.gb_Options = new PelriDor.TzGroupBox();
            this.tl_Properties = new System.Windows.Forms.TableLayoutPanel();
            this.chb_GL = new PelriDor.TzCheckBox();
            this.chb_RenameToBAK = new PelriDor.TzCheckBox();
            this.chb_WithSystemData = new PelriDor.TzCheckBox();
            this.chb_WithUserData = new PelriDor.TzCheckBox();
            this.chb_SaveParcingFiles = new PelriDor.TzCheckBox();
            this.gb_KindOfImport = new PelriDor.TzGroupBox();
            this.rb_Mandalink = new PelriDor.TzRadioButton();
            this.tb_Description = new PelriDor.TzTextBox();
            this.rb_Custom = new PelriDor.TzRadioButton();
            this.rb_FiscalYear = new PelriDor.TzRadioButton();
            this.rb_FullClient = new PelriDor.TzRadioButton();
            this.gb_Template = new PelriDor.TzGroupBox();
            this.tb_TemplateDescription = new PelriDor.TzTextBox();
            this.lbl_TemplateDescription = new PelriDor.TzLabel();
            this.tb_Name = new PelriDor.TzTextBox();
            this.lbl_TemplateName = new PelriDor.TzLabel();
            this.gb_FolderParsingFiles = new PelriDor.TzGroupBox();
            this.tb_ParcingFolder = new PelriDor.TzTextBox();
            this.btn_ChooseParsingFolder = new PelriDor.TzButton();
            this.gb_DataSource = new PelriDor.TzGroupBox();
            this.cb_DataSource = new PelriDor.TzComboBox();
            this.gb_DBServer = new PelriDor.TzGroupBox();
            this.cb_DBServer = new System.Windows.Forms.ComboBox();
            this.gb_DBStorage = new PelriDor.TzGroupBox();
            this.cb_DBStorage = new System.Windows.Forms.ComboBox();
            this.wp_Second = new PelriDor.TzWizardPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gb_VATSimplified = new PelriDor.TzGroupBox();
            this.chb_VATSimplified = new PelriDor.TzCheckBox();
            this.gb_ReplaceBookingText = new PelriDor.TzGroupBox();
            this.chb_ReplaceBookingText = new PelriDor.TzCheckBox();
            this.gb_Currency = new PelriDor.TzGroupBox();
            this.chb_CurrencyConvert = new PelriDor.TzCheckBox();
            this.tb_FileNameCurrency = new PelriDor.TzTextBox();
            this.btn_ChooseCurrency = new PelriDor.TzButton();
            this.rb_DefaultCurrency = new PelriDor.TzRadioButton();
            this.rb_FileCurrency = new PelriDor.TzRadioButton();
            this.gb_VAT = new PelriDor.TzGroupBox();
            this.rb_NoVatConversion = new PelriDor.TzRadioButton();
            this.tb_FileNameVAT = new PelriDor.TzTextBox();
            this.btn_ChooseVAT = new PelriDor.TzButton();
            this.rb_DefaultVAT = new PelriDor.TzRadioButton();
            this.rb_FileVAT = new PelriDor.TzRadioButton();
            this.chb_NewVATPeriod = new PelriDor.TzCheckBox();
            this.chb_VATConvert = new PelriDor.TzCheckBox();
            this.gb_Defaults = new PelriDor.TzGroupBox();
            this.ce_ListClient = new PelriDor.TzComboBox();
            this.lbl_CopyDefaultsFrom = new PelriDor.TzLabel();
            this.gb_Postings = new PelriDor.TzGroupBox();
            this.chb_AutoCalcContraAccount = new PelriDor.TzCheckBox();
            this.gb_TransactionHandling = new PelriDor.TzGroupBox();
            this.tb_NumRange = new PelriDor.TzTextBox();
            this.rb_NewAllTransaction = new PelriDor.TzRadioButton();
            this.be_NumberRange = new TzNumRangeButtonEdit();
            this.rb_UseExistingTransaction = new PelriDor.TzRadioButton();
            this.lbl_NumRange = new PelriDor.TzLabel();
            this.rb_IgnoreTransaction = new PelriDor.TzRadioButton();
            this.rb_NewTransaction = new PelriDor.TzRadioButton();
            this.rb_OverrideTransaction = new PelriDor.TzRadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gb_InvoiceDate = new PelriDor.TzGroupBox();
            this.rb_Datum = new PelriDor.TzRadioButton();
            this.rb_FibuDatum = new PelriDor.TzRadioButton();
            this.gb_DateIncrease = new PelriDor.TzGroupBox();
            this.ud_YearIncrease = new System.Windows.Forms.NumericUpDown();
            this.lbl_IncreaseDate = new PelriDor.TzLabel();
            this.gb_AbacusSign = new PelriDor.TzGroupBox();
            this.rb_SignKMU = new PelriDor.TzRadioButton();
            this.rb_SignKaefer = new PelriDor.TzRadioButton();
            this.gb_CSVSeparator = new PelriDor.TzGroupBox();
            this.rb_CSVSeparatorComma = new PelriDor.TzRadioButton();
            this.rb_CSVSeparatorSemicolon = new PelriDor.TzRadioButton();
            this.gb_Culture = new PelriDor.TzGroupBox();
            this.rb_GermanCulture = new PelriDor.TzRadioButton();
            this.rb_SelectCulture = new PelriDor.TzRadioButton();
            this.cb_ThreadCulture = new System.Windows.Forms.ComboBox();
            this.gb_Encoding = new PelriDor.TzGroupBox();
            this.chb_DefaultEncoding = new PelriDor.TzCheckBox();
            this.rb_PC8 = new PelriDor.TzRadioButton();
            this.cb_Encoding = new System.Windows.Forms.ComboBox();
            this.rb_WindowsANSI = new PelriDor.TzRadioButton();
            this.rb_CustomEncoding = new PelriDor.TzRadioButton();
            this.gb_Numbers = new PelriDor.TzGroupBox();
            this.rb_UseCustomStartNumbers = new PelriDor.TzRadioButton();
            this.rb_UseCurrentStartNumbers = new PelriDor.TzRadioButton();
            this.de_PayablesNum = new PelriDor.TzTextBox();
            this.de_ReceivablesNum = new PelriDor.TzTextBox();
            this.lbl_PayablesNum = new PelriDor.TzLabel();
            this.lbl_ReceivablesNum = new PelriDor.TzLabel();
            this.de_AddressNum = new PelriDor.TzTextBox();
            this.lbl_AddressNum = new PelriDor.TzLabel();
            this.wp_Parsing = new PelriDor.TzWizardPage();
            this.btn_Parsing = new PelriDor.TzButton();
            this.btn_AbortParsing = new PelriDor.TzButton();
            this.tab_ParsingControl = new PelriDor.TzTabControl();
            this.tab_ParsingProcess = new PelriDor.TzTabPage();
            this.grid_ParsingProcess = new PelriDor.TzGrid();
            this.tab_ParsingErrors = new PelriDor.TzTabPage();
            this.grid_ParsingErrors = new PelriDor.TzGrid();
            this.wp_Importing = new PelriDor.TzWizardPage();
            this.panelImport = new System.Windows.Forms.Panel();
            this.pb_Import = new System.Windows.Forms.ProgressBar();
            this.importControl = new PelvaTor.TzImportProtocol();
            this.btn_ImportAbort = new PelriDor.TzButton();
            this.btn_Import = new PelriDor.TzButton();
            this.cm_ImportProcess = new PelriDor.TzContextMenuStrip();
            this.mi_ImportProcess_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_ImportErrors = new PelriDor.TzContextMenuStrip();
            this.mi_ImportErrors_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_ParsingProcess = new PelriDor.TzContextMenuStrip();
            this.mi_ParsingProcess_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            this.pb_Parsing = new IxtaVik.LabelProgressBar();
            this.wizard.SuspendLayout();
            this.wp_Source.SuspendLayout();
            this.gb_FilePath.SuspendLayout();
            this.gb_Options.SuspendLayout();
            this.tl_Properties.SuspendLayout();
            this.gb_KindOfImport.SuspendLayout();
            this.gb_Template.SuspendLayout();
            this.gb_FolderParsingFiles.SuspendLayout();
            this.gb_DataSource.SuspendLayout();
            this.gb_DBServer.SuspendLayout();
            this.gb_DBStorage.SuspendLayout();
            this.wp_Second.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gb_VATSimplified.SuspendLayout();
            this.gb_ReplaceBookingText.SuspendLayout();
            this.gb_Currency.SuspendLayout();
            this.gb_VAT.SuspendLayout();
            this.gb_Defaults.SuspendLayout();
            this.gb_Postings.SuspendLayout();
            this.gb_TransactionHandling.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gb_InvoiceDate.SuspendLayout();
            this.gb_DateIncrease.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ud_YearIncrease)).BeginInit();
            this.gb_AbacusSign.SuspendLayout();
            this.gb_CSVSeparator.SuspendLayout();
            this.gb_Culture.SuspendLayout();
            this.gb_Encoding.SuspendLayout();
            this.gb_Numbers.SuspendLayout();
            this.wp_Parsing.SuspendLayout();
            this.tab_ParsingControl.SuspendLayout();
            this.tab_ParsingProcess.SuspendLayout();
            this.tab_ParsingErrors.SuspendLayout();
            this.wp_Importing.SuspendLayout();
            this.panelImport.SuspendLayout();
            this.cm_ImportProcess.SuspendLayout();
            this.cm_ImportErrors.SuspendLayout();
            this.cm_ParsingProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wp_Source);
            this.wizard.Controls.Add(this.wp_Second);
            this.wizard.Controls.Add(this.wp_Importing);
            this.wizard.Controls.Add(this.wp_Parsing);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.wp_Source,
            this.wp_Second,
            this.wp_Parsing,
            this.wp_Importing});
            this.wizard.Size = new System.Drawing.Size(784, 681);
            this.wizard.TabIndex = 3;
            this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromCancel);
            this.wizard.CloseFromFinish += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromFinish);
            // 
            // wp_Source
            // 
            this.wp_Source.Controls.Add(this.gb_DBStorage);
            this.wp_Source.Controls.Add(this.gb_DBServer);
            this.wp_Source.Controls.Add(this.gb_FolderParsingFiles);
            this.wp_Source.Controls.Add(this.gb_FilePath);
            this.wp_Source.Controls.Add(this.gb_Options);
            this.wp_Source.Controls.Add(this.gb_KindOfImport);
            this.wp_Source.Controls.Add(this.gb_DataSource);
            this.wp_Source.Controls.Add(this.gb_Template);
            this.wp_Source.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wp_Source.IsFinishPage = false;
            this.wp_Source.Location = new System.Drawing.Point(0, 0);
            this.wp_Source.Name = "wp_Source";
            this.wp_Source.Size = new System.Drawing.Size(784, 633);
            this.wp_Source.TabIndex = 0;
            this.wp_Source.CloseFromBack += new PelriDor.PageEventHandler(this.wp_Source_CloseFromBack);
            this.wp_Source.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.wp_Source_BeforeCloseFromNext);
            this.wp_Source.CloseFromNext += new PelriDor.PageEventHandler(this.wp_Source_CloseFromNext);
            this.wp_Source.ShowFromBack += new System.EventHandler(this.wp_Source_ShowFromBack);
            this.wp_Source.ShowFromNext += new System.EventHandler(this.wp_Source_ShowFromNext);
            // 
            // gb_FilePath
            // 
            this.gb_FilePath.Controls.Add(this.cb_DataPath);
            this.gb_FilePath.Controls.Add(this.btn_FilePath);
            this.gb_FilePath.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_FilePath.Location = new System.Drawing.Point(0, 339);
            this.gb_FilePath.Name = "gb_FilePath";
            this.gb_FilePath.Size = new System.Drawing.Size(784, 49);
            this.gb_FilePath.TabIndex = 3;
            this.gb_FilePath.TabStop = false;
            this.gb_FilePath.Text = "Path and File Selection";
            // 
            // lbl_ImportFrom
            // 
            this.lbl_ImportFrom.AutoEllipsis = true;
            this.lbl_ImportFrom.Location = new System.Drawing.Point(6, 21);
            this.lbl_ImportFrom.Name = "lbl_ImportFrom";
            this.lbl_ImportFrom.Size = new System.Drawing.Size(158, 23);
            this.lbl_ImportFrom.TabIndex = 0;
            this.lbl_ImportFrom.Text = "Import From";
            this.lbl_ImportFrom.TextID = 0;
            this.lbl_ImportFrom.TooltipText = "";
            // 
            // cb_DataPath
            // 
            this.cb_DataPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_DataPath.FormattingEnabled = true;
            this.cb_DataPath.Location = new System.Drawing.Point(9, 18);
            this.cb_DataPath.Name = "cb_DataPath";
            this.cb_DataPath.Size = new System.Drawing.Size(698, 21);
            this.cb_DataPath.TabIndex = 0;
            this.cb_DataPath.TextChanged += new System.EventHandler(this.cb_DataPath_TextChanged);
            // 
            // btn_FilePath
            // 
            this.btn_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_FilePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_FilePath.Location = new System.Drawing.Point(722, 18);
            this.btn_FilePath.Name = "btn_FilePath";
            this.btn_FilePath.Size = new System.Drawing.Size(47, 23);
            this.btn_FilePath.TabIndex = 1;
            this.btn_FilePath.Text = "...";
            this.btn_FilePath.TextID = 0;
            this.btn_FilePath.TooltipText = "";
            this.btn_FilePath.UseVisualStyleBackColor = false;
            // 
            // gb_Options
            // 
            this.gb_Options.Controls.Add(this.tl_Properties);
            this.gb_Options.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Options.Location = new System.Drawing.Point(0, 240);
            this.gb_Options.Name = "gb_Options";
            this.gb_Options.Size = new System.Drawing.Size(784, 99);
            this.gb_Options.TabIndex = 2;
            this.gb_Options.TabStop = false;
            this.gb_Options.Text = "Options";
            // 
            // tl_Properties
            // 
            this.tl_Properties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tl_Properties.ColumnCount = 3;
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.Controls.Add(this.chb_GL, 0, 0);
            this.tl_Properties.Controls.Add(this.chb_RenameToBAK, 0, 1);
            this.tl_Properties.Controls.Add(this.chb_WithSystemData, 1, 0);
            this.tl_Properties.Controls.Add(this.chb_WithUserData, 1, 1);
            this.tl_Properties.Controls.Add(this.chb_SaveParcingFiles, 1, 2);
            this.tl_Properties.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tl_Properties.Location = new System.Drawing.Point(12, 20);
            this.tl_Properties.Name = "tl_Properties";
            this.tl_Properties.RowCount = 3;
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tl_Properties.Size = new System.Drawing.Size(756, 70);
            this.tl_Properties.TabIndex = 0;
            // 
            // chb_GL
            // 
            this.chb_GL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_GL.Location = new System.Drawing.Point(3, 3);
            this.chb_GL.Name = "chb_GL";
            this.chb_GL.Size = new System.Drawing.Size(246, 17);
            this.chb_GL.TabIndex = 0;
            this.chb_GL.TabStop = false;
            this.chb_GL.Text = "GL Import";
            this.chb_GL.TextID = 0;
            this.chb_GL.CheckedChanged += new System.EventHandler(this.chb_GL_CheckedChanged);
            // 
            // chb_RenameToBAK
            // 
            this.chb_RenameToBAK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_RenameToBAK.Checked = true;
            this.chb_RenameToBAK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_RenameToBAK.Location = new System.Drawing.Point(3, 26);
            this.chb_RenameToBAK.Name = "chb_RenameToBAK";
            this.chb_RenameToBAK.Size = new System.Drawing.Size(246, 17);
            this.chb_RenameToBAK.TabIndex = 6;
            this.chb_RenameToBAK.TabStop = false;
            this.chb_RenameToBAK.Text = "Rename file to \'*.BAK\'";
            this.chb_RenameToBAK.TextID = 0;
            this.chb_RenameToBAK.CheckedChanged += new System.EventHandler(this.chb_RenameToBAK_CheckedChanged);
            // 
            // chb_WithSystemData
            // 
            this.chb_WithSystemData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_WithSystemData.Checked = true;
            this.chb_WithSystemData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_WithSystemData.Location = new System.Drawing.Point(255, 3);
            this.chb_WithSystemData.Name = "chb_WithSystemData";
            this.chb_WithSystemData.Size = new System.Drawing.Size(246, 17);
            this.chb_WithSystemData.TabIndex = 3;
            this.chb_WithSystemData.TabStop = false;
            this.chb_WithSystemData.Text = "With System Data";
            this.chb_WithSystemData.TextID = 0;
            this.chb_WithSystemData.Visible = false;
            this.chb_WithSystemData.CheckStateChanged += new System.EventHandler(this.chb_WithSystemData_CheckStateChanged);
            // 
            // chb_WithUserData
            // 
            this.chb_WithUserData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_WithUserData.Checked = true;
            this.chb_WithUserData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_WithUserData.Location = new System.Drawing.Point(255, 26);
            this.chb_WithUserData.Name = "chb_WithUserData";
            this.chb_WithUserData.Size = new System.Drawing.Size(246, 17);
            this.chb_WithUserData.TabIndex = 4;
            this.chb_WithUserData.TabStop = false;
            this.chb_WithUserData.Text = "With User Data";
            this.chb_WithUserData.TextID = 0;
            this.chb_WithUserData.Visible = false;
            this.chb_WithUserData.CheckedChanged += new System.EventHandler(this.chb_WithUserData_CheckedChanged);
            // 
            // chb_SaveParcingFiles
            // 
            this.chb_SaveParcingFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_SaveParcingFiles.Location = new System.Drawing.Point(255, 49);
            this.chb_SaveParcingFiles.Name = "chb_SaveParcingFiles";
            this.chb_SaveParcingFiles.Size = new System.Drawing.Size(246, 17);
            this.chb_SaveParcingFiles.TabIndex = 5;
            this.chb_SaveParcingFiles.TabStop = false;
            this.chb_SaveParcingFiles.Text = "Save Parsing Files";
            this.chb_SaveParcingFiles.TextID = 0;
            this.chb_SaveParcingFiles.Visible = false;
            this.chb_SaveParcingFiles.CheckedChanged += new System.EventHandler(this.chb_SaveParcingFiles_CheckedChanged);
            // 
            // gb_KindOfImport
            // 
            this.gb_KindOfImport.Controls.Add(this.rb_Mandalink);
            this.gb_KindOfImport.Controls.Add(this.tb_Description);
            this.gb_KindOfImport.Controls.Add(this.rb_Custom);
            this.gb_KindOfImport.Controls.Add(this.rb_FiscalYear);
            this.gb_KindOfImport.Controls.Add(this.rb_FullClient);
            this.gb_KindOfImport.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_KindOfImport.Location = new System.Drawing.Point(0, 120);
            this.gb_KindOfImport.Name = "gb_KindOfImport";
            this.gb_KindOfImport.Size = new System.Drawing.Size(784, 120);
            this.gb_KindOfImport.TabIndex = 1;
            this.gb_KindOfImport.TabStop = false;
            this.gb_KindOfImport.Text = "Kind of import";
            // 
            // rb_Mandalink
            // 
            this.rb_Mandalink.Location = new System.Drawing.Point(9, 66);
            this.rb_Mandalink.Name = "rb_Mandalink";
            this.rb_Mandalink.Size = new System.Drawing.Size(155, 18);
            this.rb_Mandalink.TabIndex = 2;
            this.rb_Mandalink.Text = "Mandalink";
            this.rb_Mandalink.TextID = 0;
            this.rb_Mandalink.UseVisualStyleBackColor = true;
            this.rb_Mandalink.CheckedChanged += new System.EventHandler(this.rb_ImportType_CheckedChanged);
            // 
            // tb_Description
            // 
            this.tb_Description.AllowPaste = true;
            this.tb_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Description.Location = new System.Drawing.Point(170, 20);
            this.tb_Description.Multiline = true;
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.ReadOnly = true;
            this.tb_Description.Size = new System.Drawing.Size(599, 86);
            this.tb_Description.TabIndex = 4;
            this.tb_Description.TabStop = false;
            // 
            // rb_Custom
            // 
            this.rb_Custom.Location = new System.Drawing.Point(9, 89);
            this.rb_Custom.Name = "rb_Custom";
            this.rb_Custom.Size = new System.Drawing.Size(155, 18);
            this.rb_Custom.TabIndex = 3;
            this.rb_Custom.Text = "Custom";
            this.rb_Custom.TextID = 0;
            this.rb_Custom.UseVisualStyleBackColor = true;
            this.rb_Custom.CheckedChanged += new System.EventHandler(this.rb_ImportType_CheckedChanged);
            // 
            // rb_FiscalYear
            // 
            this.rb_FiscalYear.Location = new System.Drawing.Point(9, 43);
            this.rb_FiscalYear.Name = "rb_FiscalYear";
            this.rb_FiscalYear.Size = new System.Drawing.Size(155, 18);
            this.rb_FiscalYear.TabIndex = 1;
            this.rb_FiscalYear.Text = "Fiscal year";
            this.rb_FiscalYear.TextID = 0;
            this.rb_FiscalYear.UseVisualStyleBackColor = true;
            this.rb_FiscalYear.CheckedChanged += new System.EventHandler(this.rb_ImportType_CheckedChanged);
            // 
            // rb_FullClient
            // 
            this.rb_FullClient.Location = new System.Drawing.Point(9, 20);
            this.rb_FullClient.Name = "rb_FullClient";
            this.rb_FullClient.Size = new System.Drawing.Size(155, 18);
            this.rb_FullClient.TabIndex = 0;
            this.rb_FullClient.Text = "Full Client";
            this.rb_FullClient.TextID = 0;
            this.rb_FullClient.UseVisualStyleBackColor = true;
            this.rb_FullClient.CheckedChanged += new System.EventHandler(this.rb_ImportType_CheckedChanged);
            // 
            // gb_Template
            // 
            this.gb_Template.Controls.Add(this.tb_TemplateDescription);
            this.gb_Template.Controls.Add(this.lbl_TemplateDescription);
            this.gb_Template.Controls.Add(this.tb_Name);
            this.gb_Template.Controls.Add(this.lbl_TemplateName);
            this.gb_Template.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Template.Location = new System.Drawing.Point(0, 0);
            this.gb_Template.Name = "gb_Template";
            this.gb_Template.Size = new System.Drawing.Size(784, 72);
            this.gb_Template.TabIndex = 6;
            this.gb_Template.TabStop = false;
            this.gb_Template.Text = "General";
            // 
            // tb_TemplateDescription
            // 
            this.tb_TemplateDescription.AllowPaste = true;
            this.tb_TemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_TemplateDescription.Location = new System.Drawing.Point(170, 43);
            this.tb_TemplateDescription.MaxLength = 256;
            this.tb_TemplateDescription.Name = "tb_TemplateDescription";
            this.tb_TemplateDescription.Size = new System.Drawing.Size(602, 21);
            this.tb_TemplateDescription.TabIndex = 3;
            this.tb_TemplateDescription.TextChanged += new System.EventHandler(this.tb_TemplateDescription_TextChanged);
            // 
            // lbl_TemplateDescription
            // 
            this.lbl_TemplateDescription.AutoEllipsis = true;
            this.lbl_TemplateDescription.Location = new System.Drawing.Point(6, 43);
            this.lbl_TemplateDescription.Name = "lbl_TemplateDescription";
            this.lbl_TemplateDescription.Size = new System.Drawing.Size(158, 21);
            this.lbl_TemplateDescription.TabIndex = 2;
            this.lbl_TemplateDescription.Text = "Template Description";
            this.lbl_TemplateDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_TemplateDescription.TextID = 0;
            this.lbl_TemplateDescription.TooltipText = "";
            // 
            // tb_Name
            // 
            this.tb_Name.AllowPaste = true;
            this.tb_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Name.Location = new System.Drawing.Point(170, 18);
            this.tb_Name.MaxLength = 128;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(602, 21);
            this.tb_Name.TabIndex = 1;
            this.tb_Name.TextChanged += new System.EventHandler(this.tb_Name_TextChanged);
            // 
            // lbl_TemplateName
            // 
            this.lbl_TemplateName.AutoEllipsis = true;
            this.lbl_TemplateName.Location = new System.Drawing.Point(6, 18);
            this.lbl_TemplateName.Name = "lbl_TemplateName";
            this.lbl_TemplateName.Size = new System.Drawing.Size(158, 21);
            this.lbl_TemplateName.TabIndex = 0;
            this.lbl_TemplateName.Text = "Template Name";
            this.lbl_TemplateName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_TemplateName.TextID = 0;
            this.lbl_TemplateName.TooltipText = "";
            // 
            // gb_FolderParsingFiles
            // 
            this.gb_FolderParsingFiles.Controls.Add(this.tb_ParcingFolder);
            this.gb_FolderParsingFiles.Controls.Add(this.btn_ChooseParsingFolder);
            this.gb_FolderParsingFiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_FolderParsingFiles.Location = new System.Drawing.Point(0, 388);
            this.gb_FolderParsingFiles.Name = "gb_FolderParsingFiles";
            this.gb_FolderParsingFiles.Size = new System.Drawing.Size(784, 52);
            this.gb_FolderParsingFiles.TabIndex = 4;
            this.gb_FolderParsingFiles.TabStop = false;
            this.gb_FolderParsingFiles.Text = "Folder for Parsing Files";
            this.gb_FolderParsingFiles.Visible = false;
            // 
            // tb_ParcingFolder
            // 
            this.tb_ParcingFolder.AllowPaste = true;
            this.tb_ParcingFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ParcingFolder.Location = new System.Drawing.Point(9, 20);
            this.tb_ParcingFolder.Name = "tb_ParcingFolder";
            this.tb_ParcingFolder.Size = new System.Drawing.Size(698, 21);
            this.tb_ParcingFolder.TabIndex = 0;
            this.tb_ParcingFolder.TabStop = false;
            this.tb_ParcingFolder.TextChanged += new System.EventHandler(this.tb_ParcingFolder_TextChanged);
            // 
            // btn_ChooseParsingFolder
            // 
            this.btn_ChooseParsingFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ChooseParsingFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChooseParsingFolder.Location = new System.Drawing.Point(722, 18);
            this.btn_ChooseParsingFolder.Name = "btn_ChooseParsingFolder";
            this.btn_ChooseParsingFolder.Size = new System.Drawing.Size(47, 23);
            this.btn_ChooseParsingFolder.TabIndex = 1;
            this.btn_ChooseParsingFolder.Text = "...";
            this.btn_ChooseParsingFolder.TextID = 0;
            this.btn_ChooseParsingFolder.TooltipText = "";
            this.btn_ChooseParsingFolder.UseVisualStyleBackColor = false;
            this.btn_ChooseParsingFolder.Click += new System.EventHandler(this.btn_ChooseParsingFolder_Click);
            // 
            // gb_DataSource
            // 
            this.gb_DataSource.Controls.Add(this.cb_DataSource);
            this.gb_DataSource.Controls.Add(this.lbl_ImportFrom);
            this.gb_DataSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_DataSource.Location = new System.Drawing.Point(0, 72);
            this.gb_DataSource.Name = "gb_DataSource";
            this.gb_DataSource.Size = new System.Drawing.Size(784, 48);
            this.gb_DataSource.TabIndex = 0;
            this.gb_DataSource.TabStop = false;
            this.gb_DataSource.Text = "Selected Data Source";
            // 
            // cb_DataSource
            // 
            this.cb_DataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_DataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DataSource.FormattingEnabled = true;
            this.cb_DataSource.IsLocalizableItems = true;
            this.cb_DataSource.Location = new System.Drawing.Point(170, 18);
            this.cb_DataSource.Name = "cb_DataSource";
            this.cb_DataSource.Size = new System.Drawing.Size(599, 21);
            this.cb_DataSource.TabIndex = 1;
            this.cb_DataSource.SelectedIndexChanged += new System.EventHandler(this.cb_DataSource_SelectedIndexChanged);
            // 
            // gb_DBServer
            // 
            this.gb_DBServer.Controls.Add(this.cb_DBServer);
            this.gb_DBServer.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_DBServer.Location = new System.Drawing.Point(0, 440);
            this.gb_DBServer.Name = "gb_DBServer";
            this.gb_DBServer.Size = new System.Drawing.Size(784, 56);
            this.gb_DBServer.TabIndex = 7;
            this.gb_DBServer.TabStop = false;
            this.gb_DBServer.Text = "Database server";
            this.gb_DBServer.Visible = false;
            // 
            // cb_DBServer
            // 
            this.cb_DBServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_DBServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DBServer.FormattingEnabled = true;
            this.cb_DBServer.Location = new System.Drawing.Point(12, 20);
            this.cb_DBServer.Name = "cb_DBServer";
            this.cb_DBServer.Size = new System.Drawing.Size(756, 21);
            this.cb_DBServer.TabIndex = 0;
            this.cb_DBServer.SelectedIndexChanged += new System.EventHandler(this.cb_DBServer_SelectedIndexChanged);
            // 
            // gb_DBStorage
            // 
            this.gb_DBStorage.Controls.Add(this.cb_DBStorage);
            this.gb_DBStorage.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_DBStorage.Location = new System.Drawing.Point(0, 496);
            this.gb_DBStorage.Name = "gb_DBStorage";
            this.gb_DBStorage.Size = new System.Drawing.Size(784, 56);
            this.gb_DBStorage.TabIndex = 8;
            this.gb_DBStorage.TabStop = false;
            this.gb_DBStorage.Text = "Database storage";
            this.gb_DBStorage.Visible = false;
            // 
            // cb_DBStorage
            // 
            this.cb_DBStorage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_DBStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DBStorage.FormattingEnabled = true;
            this.cb_DBStorage.Location = new System.Drawing.Point(12, 20);
            this.cb_DBStorage.Name = "cb_DBStorage";
            this.cb_DBStorage.Size = new System.Drawing.Size(756, 21);
            this.cb_DBStorage.TabIndex = 0;
            this.cb_DBStorage.SelectedIndexChanged += new System.EventHandler(this.cb_DBStorage_SelectedIndexChanged);
            // 
            // wp_Second
            // 
            this.wp_Second.Controls.Add(this.tableLayoutPanel1);
            this.wp_Second.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wp_Second.IsFinishPage = false;
            this.wp_Second.Location = new System.Drawing.Point(0, 0);
            this.wp_Second.Name = "wp_Second";
            this.wp_Second.Size = new System.Drawing.Size(784, 633);
            this.wp_Second.TabIndex = 6;
            this.wp_Second.CloseFromBack += new PelriDor.PageEventHandler(this.wp_Second_CloseFromBack);
            this.wp_Second.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.wp_Second_BeforeCloseFromNext);
            this.wp_Second.CloseFromNext += new PelriDor.PageEventHandler(this.wp_Second_CloseFromNext);
            this.wp_Second.ShowFromBack += new System.EventHandler(this.wp_Second_ShowFromBack);
            this.wp_Second.ShowFromNext += new System.EventHandler(this.wp_Second_ShowFromNext);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(784, 633);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gb_VATSimplified);
            this.panel1.Controls.Add(this.gb_ReplaceBookingText);
            this.panel1.Controls.Add(this.gb_Currency);
            this.panel1.Controls.Add(this.gb_VAT);
            this.panel1.Controls.Add(this.gb_Defaults);
            this.panel1.Controls.Add(this.gb_Postings);
            this.panel1.Controls.Add(this.gb_TransactionHandling);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(386, 627);
            this.panel1.TabIndex = 0;
            // 
            // gb_VATSimplified
            // 
            this.gb_VATSimplified.Controls.Add(this.chb_VATSimplified);
            this.gb_VATSimplified.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_VATSimplified.Location = new System.Drawing.Point(0, 574);
            this.gb_VATSimplified.Name = "gb_VATSimplified";
            this.gb_VATSimplified.Size = new System.Drawing.Size(386, 53);
            this.gb_VATSimplified.TabIndex = 12;
            this.gb_VATSimplified.TabStop = false;
            this.gb_VATSimplified.Text = "VAT";
            // 
            // chb_VATSimplified
            // 
            this.chb_VATSimplified.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_VATSimplified.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_VATSimplified.Location = new System.Drawing.Point(16, 20);
            this.chb_VATSimplified.Name = "chb_VATSimplified";
            this.chb_VATSimplified.Size = new System.Drawing.Size(362, 24);
            this.chb_VATSimplified.TabIndex = 5;
            this.chb_VATSimplified.TabStop = false;
            this.chb_VATSimplified.Text = "VAT Simplified";
            this.chb_VATSimplified.TextID = 0;
            this.chb_VATSimplified.CheckedChanged += new System.EventHandler(this.chb_VATSimplified_CheckedChanged);
            // 
            // gb_ReplaceBookingText
            // 
            this.gb_ReplaceBookingText.Controls.Add(this.chb_ReplaceBookingText);
            this.gb_ReplaceBookingText.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_ReplaceBookingText.Location = new System.Drawing.Point(0, 521);
            this.gb_ReplaceBookingText.Name = "gb_ReplaceBookingText";
            this.gb_ReplaceBookingText.Size = new System.Drawing.Size(386, 53);
            this.gb_ReplaceBookingText.TabIndex = 11;
            this.gb_ReplaceBookingText.TabStop = false;
            this.gb_ReplaceBookingText.Text = "Auto replace booking text";
            // 
            // chb_ReplaceBookingText
            // 
            this.chb_ReplaceBookingText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_ReplaceBookingText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ReplaceBookingText.Location = new System.Drawing.Point(16, 20);
            this.chb_ReplaceBookingText.Name = "chb_ReplaceBookingText";
            this.chb_ReplaceBookingText.Size = new System.Drawing.Size(362, 24);
            this.chb_ReplaceBookingText.TabIndex = 5;
            this.chb_ReplaceBookingText.TabStop = false;
            this.chb_ReplaceBookingText.Text = "Replace booking text by defaults texts";
            this.chb_ReplaceBookingText.TextID = 0;
            this.chb_ReplaceBookingText.CheckedChanged += new System.EventHandler(this.chb_ReplaceBookingText_CheckedChanged);
            // 
            // gb_Currency
            // 
            this.gb_Currency.Controls.Add(this.chb_CurrencyConvert);
            this.gb_Currency.Controls.Add(this.tb_FileNameCurrency);
            this.gb_Currency.Controls.Add(this.btn_ChooseCurrency);
            this.gb_Currency.Controls.Add(this.rb_DefaultCurrency);
            this.gb_Currency.Controls.Add(this.rb_FileCurrency);
            this.gb_Currency.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Currency.Location = new System.Drawing.Point(0, 400);
            this.gb_Currency.Name = "gb_Currency";
            this.gb_Currency.Size = new System.Drawing.Size(386, 121);
            this.gb_Currency.TabIndex = 10;
            this.gb_Currency.TabStop = false;
            this.gb_Currency.Text = "Choose Currency Conversion ";
            // 
            // chb_CurrencyConvert
            // 
            this.chb_CurrencyConvert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_CurrencyConvert.Checked = true;
            this.chb_CurrencyConvert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_CurrencyConvert.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CurrencyConvert.Location = new System.Drawing.Point(16, 92);
            this.chb_CurrencyConvert.Name = "chb_CurrencyConvert";
            this.chb_CurrencyConvert.Size = new System.Drawing.Size(362, 24);
            this.chb_CurrencyConvert.TabIndex = 4;
            this.chb_CurrencyConvert.TabStop = false;
            this.chb_CurrencyConvert.Text = "Ask User to Define Currency Conversion";
            this.chb_CurrencyConvert.TextID = 0;
            this.chb_CurrencyConvert.CheckedChanged += new System.EventHandler(this.chb_CurrencyConvert_CheckedChanged);
            // 
            // tb_FileNameCurrency
            // 
            this.tb_FileNameCurrency.AllowPaste = true;
            this.tb_FileNameCurrency.Location = new System.Drawing.Point(16, 64);
            this.tb_FileNameCurrency.Name = "tb_FileNameCurrency";
            this.tb_FileNameCurrency.ReadOnly = true;
            this.tb_FileNameCurrency.Size = new System.Drawing.Size(324, 21);
            this.tb_FileNameCurrency.TabIndex = 2;
            this.tb_FileNameCurrency.TabStop = false;
            // 
            // btn_ChooseCurrency
            // 
            this.btn_ChooseCurrency.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChooseCurrency.Location = new System.Drawing.Point(348, 64);
            this.btn_ChooseCurrency.Name = "btn_ChooseCurrency";
            this.btn_ChooseCurrency.Size = new System.Drawing.Size(29, 23);
            this.btn_ChooseCurrency.TabIndex = 3;
            this.btn_ChooseCurrency.Text = "...";
            this.btn_ChooseCurrency.TextID = 0;
            this.btn_ChooseCurrency.TooltipText = "";
            this.btn_ChooseCurrency.UseVisualStyleBackColor = false;
            this.btn_ChooseCurrency.Click += new System.EventHandler(this.btn_ChooseCurrency_Click);
            // 
            // rb_DefaultCurrency
            // 
            this.rb_DefaultCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_DefaultCurrency.Checked = true;
            this.rb_DefaultCurrency.Location = new System.Drawing.Point(8, 20);
            this.rb_DefaultCurrency.Name = "rb_DefaultCurrency";
            this.rb_DefaultCurrency.Size = new System.Drawing.Size(374, 18);
            this.rb_DefaultCurrency.TabIndex = 0;
            this.rb_DefaultCurrency.Text = "Use Default Currency Conversion Values";
            this.rb_DefaultCurrency.TextID = 0;
            this.rb_DefaultCurrency.CheckedChanged += new System.EventHandler(this.rb_DefaultCurrency_CheckedChanged);
            // 
            // rb_FileCurrency
            // 
            this.rb_FileCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_FileCurrency.Location = new System.Drawing.Point(8, 44);
            this.rb_FileCurrency.Name = "rb_FileCurrency";
            this.rb_FileCurrency.Size = new System.Drawing.Size(374, 19);
            this.rb_FileCurrency.TabIndex = 1;
            this.rb_FileCurrency.Text = "Use Currency Conversion File";
            this.rb_FileCurrency.TextID = 0;
            this.rb_FileCurrency.CheckedChanged += new System.EventHandler(this.rb_DefaultCurrency_CheckedChanged);
            // 
            // gb_VAT
            // 
            this.gb_VAT.Controls.Add(this.rb_NoVatConversion);
            this.gb_VAT.Controls.Add(this.tb_FileNameVAT);
            this.gb_VAT.Controls.Add(this.btn_ChooseVAT);
            this.gb_VAT.Controls.Add(this.rb_DefaultVAT);
            this.gb_VAT.Controls.Add(this.rb_FileVAT);
            this.gb_VAT.Controls.Add(this.chb_NewVATPeriod);
            this.gb_VAT.Controls.Add(this.chb_VATConvert);
            this.gb_VAT.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_VAT.Location = new System.Drawing.Point(0, 247);
            this.gb_VAT.Name = "gb_VAT";
            this.gb_VAT.Size = new System.Drawing.Size(386, 153);
            this.gb_VAT.TabIndex = 9;
            this.gb_VAT.TabStop = false;
            this.gb_VAT.Text = "Choose VAT Conversion ";
            // 
            // rb_NoVatConversion
            // 
            this.rb_NoVatConversion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_NoVatConversion.Location = new System.Drawing.Point(8, 20);
            this.rb_NoVatConversion.Name = "rb_NoVatConversion";
            this.rb_NoVatConversion.Size = new System.Drawing.Size(374, 18);
            this.rb_NoVatConversion.TabIndex = 0;
            this.rb_NoVatConversion.Text = "No VAT Conversion";
            this.rb_NoVatConversion.TextID = 0;
            this.rb_NoVatConversion.CheckedChanged += new System.EventHandler(this.rb_VAT_CheckedChanged);
            // 
            // tb_FileNameVAT
            // 
            this.tb_FileNameVAT.AllowPaste = true;
            this.tb_FileNameVAT.Location = new System.Drawing.Point(16, 80);
            this.tb_FileNameVAT.Name = "tb_FileNameVAT";
            this.tb_FileNameVAT.ReadOnly = true;
            this.tb_FileNameVAT.Size = new System.Drawing.Size(324, 21);
            this.tb_FileNameVAT.TabIndex = 3;
            this.tb_FileNameVAT.TabStop = false;
            this.tb_FileNameVAT.TextChanged += new System.EventHandler(this.tb_FileNameVAT_TextChanged);
            // 
            // btn_ChooseVAT
            // 
            this.btn_ChooseVAT.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChooseVAT.Location = new System.Drawing.Point(348, 80);
            this.btn_ChooseVAT.Name = "btn_ChooseVAT";
            this.btn_ChooseVAT.Size = new System.Drawing.Size(29, 23);
            this.btn_ChooseVAT.TabIndex = 4;
            this.btn_ChooseVAT.Text = "...";
            this.btn_ChooseVAT.TextID = 0;
            this.btn_ChooseVAT.TooltipText = "";
            this.btn_ChooseVAT.UseVisualStyleBackColor = false;
            this.btn_ChooseVAT.Click += new System.EventHandler(this.btn_ChooseVAT_Click);
            // 
            // rb_DefaultVAT
            // 
            this.rb_DefaultVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_DefaultVAT.Checked = true;
            this.rb_DefaultVAT.Location = new System.Drawing.Point(8, 40);
            this.rb_DefaultVAT.Name = "rb_DefaultVAT";
            this.rb_DefaultVAT.Size = new System.Drawing.Size(374, 18);
            this.rb_DefaultVAT.TabIndex = 1;
            this.rb_DefaultVAT.Text = "Use Default VAT Conversion Values";
            this.rb_DefaultVAT.TextID = 0;
            this.rb_DefaultVAT.CheckedChanged += new System.EventHandler(this.rb_VAT_CheckedChanged);
            // 
            // rb_FileVAT
            // 
            this.rb_FileVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_FileVAT.Location = new System.Drawing.Point(8, 60);
            this.rb_FileVAT.Name = "rb_FileVAT";
            this.rb_FileVAT.Size = new System.Drawing.Size(374, 19);
            this.rb_FileVAT.TabIndex = 2;
            this.rb_FileVAT.Text = "Use VAT Conversion File";
            this.rb_FileVAT.TextID = 0;
            this.rb_FileVAT.CheckedChanged += new System.EventHandler(this.rb_VAT_CheckedChanged);
            // 
            // chb_NewVATPeriod
            // 
            this.chb_NewVATPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_NewVATPeriod.Checked = true;
            this.chb_NewVATPeriod.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_NewVATPeriod.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_NewVATPeriod.Location = new System.Drawing.Point(16, 108);
            this.chb_NewVATPeriod.Name = "chb_NewVATPeriod";
            this.chb_NewVATPeriod.Size = new System.Drawing.Size(366, 20);
            this.chb_NewVATPeriod.TabIndex = 5;
            this.chb_NewVATPeriod.TabStop = false;
            this.chb_NewVATPeriod.Text = "Create New VAT Period";
            this.chb_NewVATPeriod.TextID = 0;
            this.chb_NewVATPeriod.CheckedChanged += new System.EventHandler(this.chb_NewVATPeriod_CheckedChanged);
            // 
            // chb_VATConvert
            // 
            this.chb_VATConvert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_VATConvert.Checked = true;
            this.chb_VATConvert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_VATConvert.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_VATConvert.Location = new System.Drawing.Point(16, 128);
            this.chb_VATConvert.Name = "chb_VATConvert";
            this.chb_VATConvert.Size = new System.Drawing.Size(363, 20);
            this.chb_VATConvert.TabIndex = 6;
            this.chb_VATConvert.TabStop = false;
            this.chb_VATConvert.Text = "Ask User to Define VAT Conversion";
            this.chb_VATConvert.TextID = 0;
            this.chb_VATConvert.CheckedChanged += new System.EventHandler(this.chb_VATConvert_CheckedChanged);
            // 
            // gb_Defaults
            // 
            this.gb_Defaults.Controls.Add(this.ce_ListClient);
            this.gb_Defaults.Controls.Add(this.lbl_CopyDefaultsFrom);
            this.gb_Defaults.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Defaults.Location = new System.Drawing.Point(0, 198);
            this.gb_Defaults.Name = "gb_Defaults";
            this.gb_Defaults.Size = new System.Drawing.Size(386, 49);
            this.gb_Defaults.TabIndex = 4;
            this.gb_Defaults.TabStop = false;
            this.gb_Defaults.Text = "Defaults";
            // 
            // ce_ListClient
            // 
            this.ce_ListClient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ce_ListClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ce_ListClient.IsLocalizableItems = true;
            this.ce_ListClient.Location = new System.Drawing.Point(209, 17);
            this.ce_ListClient.Name = "ce_ListClient";
            this.ce_ListClient.Size = new System.Drawing.Size(171, 21);
            this.ce_ListClient.TabIndex = 28;
            this.ce_ListClient.SelectedIndexChanged += new System.EventHandler(this.ce_ListClient_SelectedIndexChanged);
            // 
            // lbl_CopyDefaultsFrom
            // 
            this.lbl_CopyDefaultsFrom.AutoEllipsis = true;
            this.lbl_CopyDefaultsFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_CopyDefaultsFrom.ForeColor = System.Drawing.Color.Black;
            this.lbl_CopyDefaultsFrom.Location = new System.Drawing.Point(16, 20);
            this.lbl_CopyDefaultsFrom.Name = "lbl_CopyDefaultsFrom";
            this.lbl_CopyDefaultsFrom.Size = new System.Drawing.Size(188, 18);
            this.lbl_CopyDefaultsFrom.TabIndex = 27;
            this.lbl_CopyDefaultsFrom.Text = "Copy Defaults From";
            this.lbl_CopyDefaultsFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CopyDefaultsFrom.TextID = 0;
            this.lbl_CopyDefaultsFrom.TooltipText = "";
            // 
            // gb_Postings
            // 
            this.gb_Postings.Controls.Add(this.chb_AutoCalcContraAccount);
            this.gb_Postings.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Postings.Location = new System.Drawing.Point(0, 149);
            this.gb_Postings.Name = "gb_Postings";
            this.gb_Postings.Size = new System.Drawing.Size(386, 49);
            this.gb_Postings.TabIndex = 13;
            this.gb_Postings.TabStop = false;
            this.gb_Postings.Text = "Postings";
            // 
            // chb_AutoCalcContraAccount
            // 
            this.chb_AutoCalcContraAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_AutoCalcContraAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AutoCalcContraAccount.Location = new System.Drawing.Point(13, 19);
            this.chb_AutoCalcContraAccount.Name = "chb_AutoCalcContraAccount";
            this.chb_AutoCalcContraAccount.Size = new System.Drawing.Size(365, 24);
            this.chb_AutoCalcContraAccount.TabIndex = 25;
            this.chb_AutoCalcContraAccount.TabStop = false;
            this.chb_AutoCalcContraAccount.Text = "Calculate Contra Accounts";
            this.chb_AutoCalcContraAccount.TextID = 0;
            this.chb_AutoCalcContraAccount.CheckedChanged += new System.EventHandler(this.chb_AutoCalcContraAccount_CheckedChanged);
            // 
            // gb_TransactionHandling
            // 
            this.gb_TransactionHandling.Controls.Add(this.tb_NumRange);
            this.gb_TransactionHandling.Controls.Add(this.rb_NewAllTransaction);
            this.gb_TransactionHandling.Controls.Add(this.be_NumberRange);
            this.gb_TransactionHandling.Controls.Add(this.rb_UseExistingTransaction);
            this.gb_TransactionHandling.Controls.Add(this.lbl_NumRange);
            this.gb_TransactionHandling.Controls.Add(this.rb_IgnoreTransaction);
            this.gb_TransactionHandling.Controls.Add(this.rb_NewTransaction);
            this.gb_TransactionHandling.Controls.Add(this.rb_OverrideTransaction);
            this.gb_TransactionHandling.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_TransactionHandling.Location = new System.Drawing.Point(0, 0);
            this.gb_TransactionHandling.Name = "gb_TransactionHandling";
            this.gb_TransactionHandling.Size = new System.Drawing.Size(386, 149);
            this.gb_TransactionHandling.TabIndex = 2;
            this.gb_TransactionHandling.TabStop = false;
            this.gb_TransactionHandling.Text = "Doc# handling";
            // 
            // tb_NumRange
            // 
            this.tb_NumRange.AllowPaste = true;
            this.tb_NumRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NumRange.Location = new System.Drawing.Point(275, 120);
            this.tb_NumRange.Name = "tb_NumRange";
            this.tb_NumRange.ReadOnly = true;
            this.tb_NumRange.Size = new System.Drawing.Size(105, 21);
            this.tb_NumRange.TabIndex = 24;
            this.tb_NumRange.TabStop = false;
            // 
            // rb_NewAllTransaction
            // 
            this.rb_NewAllTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_NewAllTransaction.Location = new System.Drawing.Point(8, 100);
            this.rb_NewAllTransaction.Name = "rb_NewAllTransaction";
            this.rb_NewAllTransaction.Size = new System.Drawing.Size(365, 18);
            this.rb_NewAllTransaction.TabIndex = 6;
            this.rb_NewAllTransaction.Text = "Use for all transactions";
            this.rb_NewAllTransaction.TextID = 0;
            this.rb_NewAllTransaction.UseVisualStyleBackColor = true;
            this.rb_NewAllTransaction.CheckedChanged += new System.EventHandler(this.rb_DocHanlingTransaction_CheckedChanged);
            // 
            // be_NumberRange
            // 
            this.be_NumberRange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.be_NumberRange.ButtonText = "...";
            this.be_NumberRange.ButtonWidth = 62;
            this.be_NumberRange.ButtonWidthPercent = 28;
            this.be_NumberRange.Caption = "Number Ranges";
            this.be_NumberRange.DefaultColumnIndex = 0;
            this.be_NumberRange.DefaultValue = null;
            this.be_NumberRange.EditStyle = PelriDor.TzButtonEditStyle.Edit;
            this.be_NumberRange.EditText = "";
            this.be_NumberRange.FixedButton = true;
            this.be_NumberRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_NumberRange.IsBindingGrid = false;
            this.be_NumberRange.Location = new System.Drawing.Point(157, 120);
            this.be_NumberRange.Name = "be_NumberRange";
            this.be_NumberRange.ReadOnly = false;
            this.be_NumberRange.Selectable = true;
            this.be_NumberRange.SelectedItem = null;
            this.be_NumberRange.Size = new System.Drawing.Size(117, 21);
            this.be_NumberRange.TabIndex = 22;
            this.be_NumberRange.TabStop = false;
            this.be_NumberRange.UpdateDataHandler = null;
            this.be_NumberRange.Value = null;
            this.be_NumberRange.SelectedItemChanged += new System.EventHandler(this.be_NumberRange_SelectedItemChanged);
            // 
            // rb_UseExistingTransaction
            // 
            this.rb_UseExistingTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_UseExistingTransaction.Location = new System.Drawing.Point(8, 60);
            this.rb_UseExistingTransaction.Name = "rb_UseExistingTransaction";
            this.rb_UseExistingTransaction.Size = new System.Drawing.Size(365, 18);
            this.rb_UseExistingTransaction.TabIndex = 5;
            this.rb_UseExistingTransaction.Text = "Use Existing Transaction";
            this.rb_UseExistingTransaction.TextID = 0;
            this.rb_UseExistingTransaction.UseVisualStyleBackColor = true;
            this.rb_UseExistingTransaction.CheckedChanged += new System.EventHandler(this.rb_DocHanlingTransaction_CheckedChanged);
            // 
            // lbl_NumRange
            // 
            this.lbl_NumRange.AutoEllipsis = true;
            this.lbl_NumRange.Location = new System.Drawing.Point(16, 120);
            this.lbl_NumRange.Name = "lbl_NumRange";
            this.lbl_NumRange.Size = new System.Drawing.Size(140, 21);
            this.lbl_NumRange.TabIndex = 21;
            this.lbl_NumRange.Text = "Number Range";
            this.lbl_NumRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_NumRange.TextID = 0;
            this.lbl_NumRange.TooltipText = "";
            // 
            // rb_IgnoreTransaction
            // 
            this.rb_IgnoreTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_IgnoreTransaction.Location = new System.Drawing.Point(8, 80);
            this.rb_IgnoreTransaction.Name = "rb_IgnoreTransaction";
            this.rb_IgnoreTransaction.Size = new System.Drawing.Size(365, 18);
            this.rb_IgnoreTransaction.TabIndex = 4;
            this.rb_IgnoreTransaction.Text = "Ignore Transaction";
            this.rb_IgnoreTransaction.TextID = 0;
            this.rb_IgnoreTransaction.UseVisualStyleBackColor = true;
            this.rb_IgnoreTransaction.CheckedChanged += new System.EventHandler(this.rb_DocHanlingTransaction_CheckedChanged);
            // 
            // rb_NewTransaction
            // 
            this.rb_NewTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_NewTransaction.Location = new System.Drawing.Point(8, 40);
            this.rb_NewTransaction.Name = "rb_NewTransaction";
            this.rb_NewTransaction.Size = new System.Drawing.Size(365, 18);
            this.rb_NewTransaction.TabIndex = 3;
            this.rb_NewTransaction.Text = "New Transaction if doc# exist";
            this.rb_NewTransaction.TextID = 0;
            this.rb_NewTransaction.UseVisualStyleBackColor = true;
            this.rb_NewTransaction.CheckedChanged += new System.EventHandler(this.rb_DocHanlingTransaction_CheckedChanged);
            // 
            // rb_OverrideTransaction
            // 
            this.rb_OverrideTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_OverrideTransaction.Checked = true;
            this.rb_OverrideTransaction.Location = new System.Drawing.Point(8, 20);
            this.rb_OverrideTransaction.Name = "rb_OverrideTransaction";
            this.rb_OverrideTransaction.Size = new System.Drawing.Size(365, 18);
            this.rb_OverrideTransaction.TabIndex = 0;
            this.rb_OverrideTransaction.Text = "Override Transaction";
            this.rb_OverrideTransaction.TextID = 0;
            this.rb_OverrideTransaction.UseVisualStyleBackColor = true;
            this.rb_OverrideTransaction.CheckedChanged += new System.EventHandler(this.rb_DocHanlingTransaction_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gb_InvoiceDate);
            this.panel2.Controls.Add(this.gb_DateIncrease);
            this.panel2.Controls.Add(this.gb_AbacusSign);
            this.panel2.Controls.Add(this.gb_CSVSeparator);
            this.panel2.Controls.Add(this.gb_Culture);
            this.panel2.Controls.Add(this.gb_Encoding);
            this.panel2.Controls.Add(this.gb_Numbers);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(395, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(386, 627);
            this.panel2.TabIndex = 1;
            // 
            // gb_InvoiceDate
            // 
            this.gb_InvoiceDate.Controls.Add(this.rb_Datum);
            this.gb_InvoiceDate.Controls.Add(this.rb_FibuDatum);
            this.gb_InvoiceDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_InvoiceDate.Location = new System.Drawing.Point(0, 525);
            this.gb_InvoiceDate.Name = "gb_InvoiceDate";
            this.gb_InvoiceDate.Size = new System.Drawing.Size(386, 64);
            this.gb_InvoiceDate.TabIndex = 13;
            this.gb_InvoiceDate.TabStop = false;
            this.gb_InvoiceDate.Text = "Sage/TAF Invoice Date";
            // 
            // rb_Datum
            // 
            this.rb_Datum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_Datum.Checked = true;
            this.rb_Datum.Location = new System.Drawing.Point(8, 20);
            this.rb_Datum.Name = "rb_Datum";
            this.rb_Datum.Size = new System.Drawing.Size(371, 18);
            this.rb_Datum.TabIndex = 0;
            this.rb_Datum.Text = "Datum as Invoice Date";
            this.rb_Datum.TextID = 0;
            this.rb_Datum.CheckedChanged += new System.EventHandler(this.rb_Datum_CheckedChanged);
            // 
            // rb_FibuDatum
            // 
            this.rb_FibuDatum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_FibuDatum.Location = new System.Drawing.Point(8, 40);
            this.rb_FibuDatum.Name = "rb_FibuDatum";
            this.rb_FibuDatum.Size = new System.Drawing.Size(371, 19);
            this.rb_FibuDatum.TabIndex = 1;
            this.rb_FibuDatum.Text = "FibuDatum as Invoice Date";
            this.rb_FibuDatum.TextID = 0;
            this.rb_FibuDatum.CheckedChanged += new System.EventHandler(this.rb_FibuDatum_CheckedChanged);
            // 
            // gb_DateIncrease
            // 
            this.gb_DateIncrease.Controls.Add(this.ud_YearIncrease);
            this.gb_DateIncrease.Controls.Add(this.lbl_IncreaseDate);
            this.gb_DateIncrease.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_DateIncrease.Location = new System.Drawing.Point(0, 479);
            this.gb_DateIncrease.Name = "gb_DateIncrease";
            this.gb_DateIncrease.Size = new System.Drawing.Size(386, 46);
            this.gb_DateIncrease.TabIndex = 8;
            this.gb_DateIncrease.TabStop = false;
            this.gb_DateIncrease.Text = "Date Increasing";
            // 
            // ud_YearIncrease
            // 
            this.ud_YearIncrease.Location = new System.Drawing.Point(208, 17);
            this.ud_YearIncrease.Name = "ud_YearIncrease";
            this.ud_YearIncrease.Size = new System.Drawing.Size(170, 21);
            this.ud_YearIncrease.TabIndex = 23;
            // 
            // lbl_IncreaseDate
            // 
            this.lbl_IncreaseDate.AutoEllipsis = true;
            this.lbl_IncreaseDate.Location = new System.Drawing.Point(16, 17);
            this.lbl_IncreaseDate.Name = "lbl_IncreaseDate";
            this.lbl_IncreaseDate.Size = new System.Drawing.Size(186, 21);
            this.lbl_IncreaseDate.TabIndex = 21;
            this.lbl_IncreaseDate.Text = "Increase Year";
            this.lbl_IncreaseDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_IncreaseDate.TextID = 0;
            this.lbl_IncreaseDate.TooltipText = "";
            // 
            // gb_AbacusSign
            // 
            this.gb_AbacusSign.Controls.Add(this.rb_SignKMU);
            this.gb_AbacusSign.Controls.Add(this.rb_SignKaefer);
            this.gb_AbacusSign.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_AbacusSign.Location = new System.Drawing.Point(0, 415);
            this.gb_AbacusSign.Name = "gb_AbacusSign";
            this.gb_AbacusSign.Size = new System.Drawing.Size(386, 64);
            this.gb_AbacusSign.TabIndex = 11;
            this.gb_AbacusSign.TabStop = false;
            this.gb_AbacusSign.Text = "Abacus Sign in Reporting";
            // 
            // rb_SignKMU
            // 
            this.rb_SignKMU.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_SignKMU.Checked = true;
            this.rb_SignKMU.Location = new System.Drawing.Point(8, 20);
            this.rb_SignKMU.Name = "rb_SignKMU";
            this.rb_SignKMU.Size = new System.Drawing.Size(371, 18);
            this.rb_SignKMU.TabIndex = 0;
            this.rb_SignKMU.Text = "KMU (1*, 4*-9*)";
            this.rb_SignKMU.TextID = 0;
            this.rb_SignKMU.CheckedChanged += new System.EventHandler(this.rb_Sign_CheckedChanged);
            // 
            // rb_SignKaefer
            // 
            this.rb_SignKaefer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_SignKaefer.Location = new System.Drawing.Point(8, 40);
            this.rb_SignKaefer.Name = "rb_SignKaefer";
            this.rb_SignKaefer.Size = new System.Drawing.Size(371, 18);
            this.rb_SignKaefer.TabIndex = 1;
            this.rb_SignKaefer.Text = "Kaefer (1*, 3*-5*)";
            this.rb_SignKaefer.TextID = 0;
            this.rb_SignKaefer.CheckedChanged += new System.EventHandler(this.rb_Sign_CheckedChanged);
            // 
            // gb_CSVSeparator
            // 
            this.gb_CSVSeparator.Controls.Add(this.rb_CSVSeparatorComma);
            this.gb_CSVSeparator.Controls.Add(this.rb_CSVSeparatorSemicolon);
            this.gb_CSVSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_CSVSeparator.Location = new System.Drawing.Point(0, 351);
            this.gb_CSVSeparator.Name = "gb_CSVSeparator";
            this.gb_CSVSeparator.Size = new System.Drawing.Size(386, 64);
            this.gb_CSVSeparator.TabIndex = 12;
            this.gb_CSVSeparator.TabStop = false;
            this.gb_CSVSeparator.Text = "CSV Separator";
            // 
            // rb_CSVSeparatorComma
            // 
            this.rb_CSVSeparatorComma.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CSVSeparatorComma.Checked = true;
            this.rb_CSVSeparatorComma.Location = new System.Drawing.Point(8, 20);
            this.rb_CSVSeparatorComma.Name = "rb_CSVSeparatorComma";
            this.rb_CSVSeparatorComma.Size = new System.Drawing.Size(371, 18);
            this.rb_CSVSeparatorComma.TabIndex = 0;
            this.rb_CSVSeparatorComma.Text = "Field separator is \",\" ";
            this.rb_CSVSeparatorComma.TextID = 0;
            this.rb_CSVSeparatorComma.CheckedChanged += new System.EventHandler(this.rb_CSVSeparator_CheckedChanged);
            // 
            // rb_CSVSeparatorSemicolon
            // 
            this.rb_CSVSeparatorSemicolon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CSVSeparatorSemicolon.Location = new System.Drawing.Point(8, 40);
            this.rb_CSVSeparatorSemicolon.Name = "rb_CSVSeparatorSemicolon";
            this.rb_CSVSeparatorSemicolon.Size = new System.Drawing.Size(371, 19);
            this.rb_CSVSeparatorSemicolon.TabIndex = 1;
            this.rb_CSVSeparatorSemicolon.Text = "Field separator is \";\" ";
            this.rb_CSVSeparatorSemicolon.TextID = 0;
            this.rb_CSVSeparatorSemicolon.CheckedChanged += new System.EventHandler(this.rb_CSVSeparator_CheckedChanged);
            // 
            // gb_Culture
            // 
            this.gb_Culture.Controls.Add(this.rb_GermanCulture);
            this.gb_Culture.Controls.Add(this.rb_SelectCulture);
            this.gb_Culture.Controls.Add(this.cb_ThreadCulture);
            this.gb_Culture.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Culture.Location = new System.Drawing.Point(0, 263);
            this.gb_Culture.Name = "gb_Culture";
            this.gb_Culture.Size = new System.Drawing.Size(386, 88);
            this.gb_Culture.TabIndex = 8;
            this.gb_Culture.TabStop = false;
            this.gb_Culture.Text = "Parsing Thread Culture";
            // 
            // rb_GermanCulture
            // 
            this.rb_GermanCulture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_GermanCulture.Checked = true;
            this.rb_GermanCulture.Location = new System.Drawing.Point(8, 20);
            this.rb_GermanCulture.Name = "rb_GermanCulture";
            this.rb_GermanCulture.Size = new System.Drawing.Size(368, 18);
            this.rb_GermanCulture.TabIndex = 0;
            this.rb_GermanCulture.Text = "German (Switzerland) Culture";
            this.rb_GermanCulture.TextID = 0;
            this.rb_GermanCulture.CheckedChanged += new System.EventHandler(this.rb_Culture_CheckedChanged);
            // 
            // rb_SelectCulture
            // 
            this.rb_SelectCulture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_SelectCulture.Location = new System.Drawing.Point(8, 40);
            this.rb_SelectCulture.Name = "rb_SelectCulture";
            this.rb_SelectCulture.Size = new System.Drawing.Size(368, 19);
            this.rb_SelectCulture.TabIndex = 1;
            this.rb_SelectCulture.Text = "Select Custom Culture";
            this.rb_SelectCulture.TextID = 0;
            this.rb_SelectCulture.CheckedChanged += new System.EventHandler(this.rb_Culture_CheckedChanged);
            // 
            // cb_ThreadCulture
            // 
            this.cb_ThreadCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ThreadCulture.FormattingEnabled = true;
            this.cb_ThreadCulture.Location = new System.Drawing.Point(16, 60);
            this.cb_ThreadCulture.Name = "cb_ThreadCulture";
            this.cb_ThreadCulture.Size = new System.Drawing.Size(362, 21);
            this.cb_ThreadCulture.TabIndex = 2;
            this.cb_ThreadCulture.SelectedIndexChanged += new System.EventHandler(this.cb_ThreadCulture_SelectedIndexChanged);
            // 
            // gb_Encoding
            // 
            this.gb_Encoding.Controls.Add(this.chb_DefaultEncoding);
            this.gb_Encoding.Controls.Add(this.rb_PC8);
            this.gb_Encoding.Controls.Add(this.cb_Encoding);
            this.gb_Encoding.Controls.Add(this.rb_WindowsANSI);
            this.gb_Encoding.Controls.Add(this.rb_CustomEncoding);
            this.gb_Encoding.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Encoding.Location = new System.Drawing.Point(0, 136);
            this.gb_Encoding.Name = "gb_Encoding";
            this.gb_Encoding.Size = new System.Drawing.Size(386, 127);
            this.gb_Encoding.TabIndex = 7;
            this.gb_Encoding.TabStop = false;
            this.gb_Encoding.Text = "File Encoding";
            // 
            // chb_DefaultEncoding
            // 
            this.chb_DefaultEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_DefaultEncoding.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_DefaultEncoding.Location = new System.Drawing.Point(8, 16);
            this.chb_DefaultEncoding.Name = "chb_DefaultEncoding";
            this.chb_DefaultEncoding.Size = new System.Drawing.Size(365, 24);
            this.chb_DefaultEncoding.TabIndex = 24;
            this.chb_DefaultEncoding.TabStop = false;
            this.chb_DefaultEncoding.Text = "Use Default Encoding";
            this.chb_DefaultEncoding.TextID = 0;
            this.chb_DefaultEncoding.CheckedChanged += new System.EventHandler(this.chb_DefaultEncoding_CheckedChanged);
            // 
            // rb_PC8
            // 
            this.rb_PC8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_PC8.Location = new System.Drawing.Point(8, 60);
            this.rb_PC8.Name = "rb_PC8";
            this.rb_PC8.Size = new System.Drawing.Size(371, 18);
            this.rb_PC8.TabIndex = 1;
            this.rb_PC8.Text = "PC-8";
            this.rb_PC8.TextID = 0;
            this.rb_PC8.CheckedChanged += new System.EventHandler(this.rb_Encoding_CheckedChanged);
            // 
            // cb_Encoding
            // 
            this.cb_Encoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Encoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Encoding.FormattingEnabled = true;
            this.cb_Encoding.Location = new System.Drawing.Point(16, 100);
            this.cb_Encoding.Name = "cb_Encoding";
            this.cb_Encoding.Size = new System.Drawing.Size(362, 21);
            this.cb_Encoding.TabIndex = 3;
            this.cb_Encoding.SelectedIndexChanged += new System.EventHandler(this.cb_Encoding_SelectedIndexChanged);
            // 
            // rb_WindowsANSI
            // 
            this.rb_WindowsANSI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_WindowsANSI.Checked = true;
            this.rb_WindowsANSI.Location = new System.Drawing.Point(8, 40);
            this.rb_WindowsANSI.Name = "rb_WindowsANSI";
            this.rb_WindowsANSI.Size = new System.Drawing.Size(371, 18);
            this.rb_WindowsANSI.TabIndex = 0;
            this.rb_WindowsANSI.Text = "Windows ANSI";
            this.rb_WindowsANSI.TextID = 0;
            this.rb_WindowsANSI.CheckedChanged += new System.EventHandler(this.rb_Encoding_CheckedChanged);
            // 
            // rb_CustomEncoding
            // 
            this.rb_CustomEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CustomEncoding.Location = new System.Drawing.Point(8, 80);
            this.rb_CustomEncoding.Name = "rb_CustomEncoding";
            this.rb_CustomEncoding.Size = new System.Drawing.Size(371, 19);
            this.rb_CustomEncoding.TabIndex = 2;
            this.rb_CustomEncoding.Text = "Select Custom Encoding";
            this.rb_CustomEncoding.TextID = 0;
            this.rb_CustomEncoding.CheckedChanged += new System.EventHandler(this.rb_Encoding_CheckedChanged);
            // 
            // gb_Numbers
            // 
            this.gb_Numbers.Controls.Add(this.rb_UseCustomStartNumbers);
            this.gb_Numbers.Controls.Add(this.rb_UseCurrentStartNumbers);
            this.gb_Numbers.Controls.Add(this.de_PayablesNum);
            this.gb_Numbers.Controls.Add(this.de_ReceivablesNum);
            this.gb_Numbers.Controls.Add(this.lbl_PayablesNum);
            this.gb_Numbers.Controls.Add(this.lbl_ReceivablesNum);
            this.gb_Numbers.Controls.Add(this.de_AddressNum);
            this.gb_Numbers.Controls.Add(this.lbl_AddressNum);
            this.gb_Numbers.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Numbers.Location = new System.Drawing.Point(0, 0);
            this.gb_Numbers.Name = "gb_Numbers";
            this.gb_Numbers.Size = new System.Drawing.Size(386, 136);
            this.gb_Numbers.TabIndex = 6;
            this.gb_Numbers.TabStop = false;
            this.gb_Numbers.Text = "Start Numbers";
            // 
            // rb_UseCustomStartNumbers
            // 
            this.rb_UseCustomStartNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_UseCustomStartNumbers.Location = new System.Drawing.Point(8, 40);
            this.rb_UseCustomStartNumbers.Name = "rb_UseCustomStartNumbers";
            this.rb_UseCustomStartNumbers.Size = new System.Drawing.Size(365, 18);
            this.rb_UseCustomStartNumbers.TabIndex = 7;
            this.rb_UseCustomStartNumbers.Text = "Use custom start numbers";
            this.rb_UseCustomStartNumbers.TextID = 0;
            this.rb_UseCustomStartNumbers.UseVisualStyleBackColor = true;
            this.rb_UseCustomStartNumbers.CheckedChanged += new System.EventHandler(this.rb_StartNumbers_CheckedChanged);
            // 
            // rb_UseCurrentStartNumbers
            // 
            this.rb_UseCurrentStartNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_UseCurrentStartNumbers.Checked = true;
            this.rb_UseCurrentStartNumbers.Location = new System.Drawing.Point(8, 20);
            this.rb_UseCurrentStartNumbers.Name = "rb_UseCurrentStartNumbers";
            this.rb_UseCurrentStartNumbers.Size = new System.Drawing.Size(365, 18);
            this.rb_UseCurrentStartNumbers.TabIndex = 6;
            this.rb_UseCurrentStartNumbers.Text = "Use current start numbers";
            this.rb_UseCurrentStartNumbers.TextID = 0;
            this.rb_UseCurrentStartNumbers.UseVisualStyleBackColor = true;
            this.rb_UseCurrentStartNumbers.CheckedChanged += new System.EventHandler(this.rb_StartNumbers_CheckedChanged);
            // 
            // de_PayablesNum
            // 
            this.de_PayablesNum.AllowPaste = true;
            this.de_PayablesNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.de_PayablesNum.InputType = PelriDor.TzInputType.Numeric;
            this.de_PayablesNum.Location = new System.Drawing.Point(208, 112);
            this.de_PayablesNum.Name = "de_PayablesNum";
            this.de_PayablesNum.ReadOnly = true;
            this.de_PayablesNum.Size = new System.Drawing.Size(171, 21);
            this.de_PayablesNum.TabIndex = 5;
            this.de_PayablesNum.TabStop = false;
            this.de_PayablesNum.Text = "1";
            this.de_PayablesNum.TextChanged += new System.EventHandler(this.de_PayablesNum_TextChanged);
            // 
            // de_ReceivablesNum
            // 
            this.de_ReceivablesNum.AllowPaste = true;
            this.de_ReceivablesNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.de_ReceivablesNum.InputType = PelriDor.TzInputType.Numeric;
            this.de_ReceivablesNum.Location = new System.Drawing.Point(208, 88);
            this.de_ReceivablesNum.Name = "de_ReceivablesNum";
            this.de_ReceivablesNum.ReadOnly = true;
            this.de_ReceivablesNum.Size = new System.Drawing.Size(171, 21);
            this.de_ReceivablesNum.TabIndex = 3;
            this.de_ReceivablesNum.TabStop = false;
            this.de_ReceivablesNum.Text = "1";
            this.de_ReceivablesNum.TextChanged += new System.EventHandler(this.de_ReceivablesNum_TextChanged);
            // 
            // lbl_PayablesNum
            // 
            this.lbl_PayablesNum.AutoEllipsis = true;
            this.lbl_PayablesNum.Location = new System.Drawing.Point(16, 112);
            this.lbl_PayablesNum.Name = "lbl_PayablesNum";
            this.lbl_PayablesNum.Size = new System.Drawing.Size(186, 18);
            this.lbl_PayablesNum.TabIndex = 4;
            this.lbl_PayablesNum.Text = "Payables Invoice#";
            this.lbl_PayablesNum.TextID = 0;
            this.lbl_PayablesNum.TooltipText = "";
            // 
            // lbl_ReceivablesNum
            // 
            this.lbl_ReceivablesNum.AutoEllipsis = true;
            this.lbl_ReceivablesNum.Location = new System.Drawing.Point(16, 88);
            this.lbl_ReceivablesNum.Name = "lbl_ReceivablesNum";
            this.lbl_ReceivablesNum.Size = new System.Drawing.Size(186, 18);
            this.lbl_ReceivablesNum.TabIndex = 2;
            this.lbl_ReceivablesNum.Text = "Receivables Invoice#";
            this.lbl_ReceivablesNum.TextID = 0;
            this.lbl_ReceivablesNum.TooltipText = "";
            // 
            // de_AddressNum
            // 
            this.de_AddressNum.AllowPaste = true;
            this.de_AddressNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.de_AddressNum.InputType = PelriDor.TzInputType.Numeric;
            this.de_AddressNum.Location = new System.Drawing.Point(208, 64);
            this.de_AddressNum.Name = "de_AddressNum";
            this.de_AddressNum.ReadOnly = true;
            this.de_AddressNum.Size = new System.Drawing.Size(171, 21);
            this.de_AddressNum.TabIndex = 1;
            this.de_AddressNum.TabStop = false;
            this.de_AddressNum.Text = "1";
            this.de_AddressNum.TextChanged += new System.EventHandler(this.de_AddressNum_TextChanged);
            // 
            // lbl_AddressNum
            // 
            this.lbl_AddressNum.AutoEllipsis = true;
            this.lbl_AddressNum.Location = new System.Drawing.Point(16, 64);
            this.lbl_AddressNum.Name = "lbl_AddressNum";
            this.lbl_AddressNum.Size = new System.Drawing.Size(186, 18);
            this.lbl_AddressNum.TabIndex = 0;
            this.lbl_AddressNum.Text = "Address #";
            this.lbl_AddressNum.TextID = 0;
            this.lbl_AddressNum.TooltipText = "";
            // 
            // wp_Parsing
            // 
            this.wp_Parsing.Controls.Add(this.btn_Parsing);
            this.wp_Parsing.Controls.Add(this.btn_AbortParsing);
            this.wp_Parsing.Controls.Add(this.tab_ParsingControl);
            this.wp_Parsing.Controls.Add(this.pb_Parsing);
            this.wp_Parsing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wp_Parsing.IsFinishPage = false;
            this.wp_Parsing.Location = new System.Drawing.Point(0, 0);
            this.wp_Parsing.Name = "wp_Parsing";
            this.wp_Parsing.Size = new System.Drawing.Size(784, 705);
            this.wp_Parsing.TabIndex = 4;
            this.wp_Parsing.CloseFromBack += new PelriDor.PageEventHandler(this.wp_Parsing_CloseFromBack);
            this.wp_Parsing.CloseFromNext += new PelriDor.PageEventHandler(this.wp_Parsing_CloseFromNext);
            this.wp_Parsing.ShowFromBack += new System.EventHandler(this.wp_Parsing_ShowFromBack);
            this.wp_Parsing.ShowFromNext += new System.EventHandler(this.wp_Parsing_ShowFromNext);
            // 
            // btn_Parsing
            // 
            this.btn_Parsing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Parsing.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Parsing.Location = new System.Drawing.Point(676, 12);
            this.btn_Parsing.Name = "btn_Parsing";
            this.btn_Parsing.Size = new System.Drawing.Size(100, 22);
            this.btn_Parsing.TabIndex = 19;
            this.btn_Parsing.Text = "Parsing";
            this.btn_Parsing.TextID = 0;
            this.btn_Parsing.TooltipText = "";
            this.btn_Parsing.UseVisualStyleBackColor = false;
            this.btn_Parsing.Click += new System.EventHandler(this.btn_Parsing_Click);
            // 
            // btn_AbortParsing
            // 
            this.btn_AbortParsing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AbortParsing.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AbortParsing.Location = new System.Drawing.Point(676, 12);
            this.btn_AbortParsing.Name = "btn_AbortParsing";
            this.btn_AbortParsing.Size = new System.Drawing.Size(100, 22);
            this.btn_AbortParsing.TabIndex = 18;
            this.btn_AbortParsing.Text = "Abort";
            this.btn_AbortParsing.TextID = 0;
            this.btn_AbortParsing.TooltipText = "";
            this.btn_AbortParsing.UseVisualStyleBackColor = false;
            this.btn_AbortParsing.Visible = false;
            this.btn_AbortParsing.Click += new System.EventHandler(this.btn_AbortParsing_Click);
            // 
            // tab_ParsingControl
            // 
            this.tab_ParsingControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tab_ParsingControl.Controls.Add(this.tab_ParsingProcess);
            this.tab_ParsingControl.Controls.Add(this.tab_ParsingErrors);
            this.tab_ParsingControl.ItemSize = new System.Drawing.Size(20, 20);
            this.tab_ParsingControl.Location = new System.Drawing.Point(12, 68);
            this.tab_ParsingControl.Name = "tab_ParsingControl";
            this.tab_ParsingControl.SelectedIndex = 0;
            this.tab_ParsingControl.Size = new System.Drawing.Size(764, 640);
            this.tab_ParsingControl.TabIndex = 17;
            // 
            // tab_ParsingProcess
            // 
            this.tab_ParsingProcess.AccessArea = IxtaVik.TzAccessArea.AllOptions;
            this.tab_ParsingProcess.BackColor = System.Drawing.Color.Transparent;
            this.tab_ParsingProcess.Controls.Add(this.grid_ParsingProcess);
            this.tab_ParsingProcess.Location = new System.Drawing.Point(4, 24);
            this.tab_ParsingProcess.Name = "tab_ParsingProcess";
            this.tab_ParsingProcess.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ParsingProcess.Size = new System.Drawing.Size(756, 612);
            this.tab_ParsingProcess.TabIndex = 0;
            this.tab_ParsingProcess.Text = "Process";
            this.tab_ParsingProcess.TooltipText = "";
            this.tab_ParsingProcess.UseVisualStyleBackColor = true;
            // 
            // grid_ParsingProcess
            // 
            this.grid_ParsingProcess.ActivateFirstCellOnEnter = true;
            this.grid_ParsingProcess.AllowDelete = false;
            this.grid_ParsingProcess.AllowDrop = true;
            this.grid_ParsingProcess.AllowFiltering = false;
            this.grid_ParsingProcess.AllowMultiSelect = true;
            this.grid_ParsingProcess.BackColor = System.Drawing.Color.White;
            this.grid_ParsingProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_ParsingProcess.CanAddNewRow = false;
            this.grid_ParsingProcess.CanSearch = false;
            this.grid_ParsingProcess.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_ParsingProcess.ConfigActive = true;
            this.grid_ParsingProcess.ConfirmDelete = false;
            this.grid_ParsingProcess.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_ParsingProcess.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ParsingProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_ParsingProcess.DoNotShowCaptionCreateNewRow = false;
            this.grid_ParsingProcess.FirstVisibleRowNumber = 0;
            this.grid_ParsingProcess.LineColor = System.Drawing.Color.LightGray;
            this.grid_ParsingProcess.Location = new System.Drawing.Point(3, 3);
            this.grid_ParsingProcess.Name = "grid_ParsingProcess";
            this.grid_ParsingProcess.ReadOnly = true;
            this.grid_ParsingProcess.RowsCount = 0;
            this.grid_ParsingProcess.RowsCountToSendRequest = 5;
            this.grid_ParsingProcess.ShowExportExcel = true;
            this.grid_ParsingProcess.Size = new System.Drawing.Size(750, 606);
            this.grid_ParsingProcess.Sortable = false;
            this.grid_ParsingProcess.TabIndex = 1;
            this.grid_ParsingProcess.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_ParsingProcess.VirtualSorting = false;
            // 
            // tab_ParsingErrors
            // 
            this.tab_ParsingErrors.AccessArea = IxtaVik.TzAccessArea.AllOptions;
            this.tab_ParsingErrors.BackColor = System.Drawing.Color.Transparent;
            this.tab_ParsingErrors.Controls.Add(this.grid_ParsingErrors);
            this.tab_ParsingErrors.Location = new System.Drawing.Point(4, 24);
            this.tab_ParsingErrors.Name = "tab_ParsingErrors";
            this.tab_ParsingErrors.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ParsingErrors.Size = new System.Drawing.Size(756, 612);
            this.tab_ParsingErrors.TabIndex = 1;
            this.tab_ParsingErrors.Text = "Errors";
            this.tab_ParsingErrors.TooltipText = "";
            this.tab_ParsingErrors.UseVisualStyleBackColor = true;
            // 
            // grid_ParsingErrors
            // 
            this.grid_ParsingErrors.ActivateFirstCellOnEnter = true;
            this.grid_ParsingErrors.AllowDelete = false;
            this.grid_ParsingErrors.AllowDrop = true;
            this.grid_ParsingErrors.AllowFiltering = false;
            this.grid_ParsingErrors.AllowMultiSelect = true;
            this.grid_ParsingErrors.BackColor = System.Drawing.Color.White;
            this.grid_ParsingErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_ParsingErrors.CanAddNewRow = false;
            this.grid_ParsingErrors.CanSearch = false;
            this.grid_ParsingErrors.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_ParsingErrors.ConfigActive = true;
            this.grid_ParsingErrors.ConfirmDelete = false;
            this.grid_ParsingErrors.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_ParsingErrors.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ParsingErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_ParsingErrors.DoNotShowCaptionCreateNewRow = false;
            this.grid_ParsingErrors.FirstVisibleRowNumber = 0;
            this.grid_ParsingErrors.LineColor = System.Drawing.Color.LightGray;
            this.grid_ParsingErrors.Location = new System.Drawing.Point(3, 3);
            this.grid_ParsingErrors.Name = "grid_ParsingErrors";
            this.grid_ParsingErrors.ReadOnly = true;
            this.grid_ParsingErrors.RowsCount = 0;
            this.grid_ParsingErrors.RowsCountToSendRequest = 5;
            this.grid_ParsingErrors.ShowExportExcel = true;
            this.grid_ParsingErrors.Size = new System.Drawing.Size(750, 606);
            this.grid_ParsingErrors.Sortable = false;
            this.grid_ParsingErrors.TabIndex = 2;
            this.grid_ParsingErrors.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_ParsingErrors.VirtualSorting = false;
            // 
            // wp_Importing
            // 
            this.wp_Importing.Controls.Add(this.panelImport);
            this.wp_Importing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wp_Importing.IsFinishPage = true;
            this.wp_Importing.Location = new System.Drawing.Point(0, 0);
            this.wp_Importing.Name = "wp_Importing";
            this.wp_Importing.Size = new System.Drawing.Size(784, 705);
            this.wp_Importing.TabIndex = 5;
            this.wp_Importing.CloseFromBack += new PelriDor.PageEventHandler(this.wp_Importing_CloseFromBack);
            this.wp_Importing.CloseFromNext += new PelriDor.PageEventHandler(this.wp_Importing_CloseFromNext);
            this.wp_Importing.ShowFromBack += new System.EventHandler(this.wp_Importing_ShowFromBack);
            this.wp_Importing.ShowFromNext += new System.EventHandler(this.wp_Importing_ShowFromNext);
            // 
            // panelImport
            // 
            this.panelImport.Controls.Add(this.pb_Import);
            this.panelImport.Controls.Add(this.importControl);
            this.panelImport.Controls.Add(this.btn_ImportAbort);
            this.panelImport.Controls.Add(this.btn_Import);
            this.panelImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImport.Location = new System.Drawing.Point(0, 0);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new System.Drawing.Size(784, 705);
            this.panelImport.TabIndex = 24;
            // 
            // pb_Import
            // 
            this.pb_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_Import.Location = new System.Drawing.Point(12, 12);
            this.pb_Import.Name = "pb_Import";
            this.pb_Import.Size = new System.Drawing.Size(652, 22);
            this.pb_Import.Step = 1;
            this.pb_Import.TabIndex = 17;
            // 
            // importControl
            // 
            this.importControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.importControl.ItemSize = new System.Drawing.Size(20, 20);
            this.importControl.Location = new System.Drawing.Point(12, 68);
            this.importControl.Name = "importControl";
            this.importControl.ProgressValue = 0;
            this.importControl.SelectedIndex = 0;
            this.importControl.Size = new System.Drawing.Size(764, 634);
            this.importControl.TabIndex = 2;
            // 
            // btn_ImportAbort
            // 
            this.btn_ImportAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ImportAbort.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ImportAbort.Location = new System.Drawing.Point(676, 12);
            this.btn_ImportAbort.Name = "btn_ImportAbort";
            this.btn_ImportAbort.Size = new System.Drawing.Size(100, 22);
            this.btn_ImportAbort.TabIndex = 19;
            this.btn_ImportAbort.Text = "Abort";
            this.btn_ImportAbort.TextID = 0;
            this.btn_ImportAbort.TooltipText = "";
            this.btn_ImportAbort.UseVisualStyleBackColor = false;
            this.btn_ImportAbort.Visible = false;
            this.btn_ImportAbort.Click += new System.EventHandler(this.btn_ImportAbort_Click);
            // 
            // btn_Import
            // 
            this.btn_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Import.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Import.Location = new System.Drawing.Point(676, 12);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(100, 22);
            this.btn_Import.TabIndex = 20;
            this.btn_Import.Text = "Import";
            this.btn_Import.TextID = 0;
            this.btn_Import.TooltipText = "";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // cm_ImportProcess
            // 
            this.cm_ImportProcess.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_ImportProcess_Copy});
            this.cm_ImportProcess.Name = "cm_Errors";
            this.cm_ImportProcess.Size = new System.Drawing.Size(174, 26);
            // 
            // mi_ImportProcess_Copy
            // 
            this.mi_ImportProcess_Copy.Name = "mi_ImportProcess_Copy";
            this.mi_ImportProcess_Copy.Size = new System.Drawing.Size(173, 22);
            this.mi_ImportProcess_Copy.Text = "Copy To Clipboard";
            this.mi_ImportProcess_Copy.Click += new System.EventHandler(this.mi_ImportProcess_Copy_Click);
            // 
            // cm_ImportErrors
            // 
            this.cm_ImportErrors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_ImportErrors_Copy});
            this.cm_ImportErrors.Name = "cm_Errors";
            this.cm_ImportErrors.Size = new System.Drawing.Size(174, 26);
            // 
            // mi_ImportErrors_Copy
            // 
            this.mi_ImportErrors_Copy.Name = "mi_ImportErrors_Copy";
            this.mi_ImportErrors_Copy.Size = new System.Drawing.Size(173, 22);
            this.mi_ImportErrors_Copy.Text = "Copy To Clipboard";
            this.mi_ImportErrors_Copy.Click += new System.EventHandler(this.mi_ImportErrors_Copy_Click);
            // 
            // cm_ParsingProcess
            // 
            this.cm_ParsingProcess.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_ParsingProcess_Copy});
            this.cm_ParsingProcess.Name = "cm_Errors";
            this.cm_ParsingProcess.Size = new System.Drawing.Size(174, 26);
            // 
            // mi_ParsingProcess_Copy
            // 
            this.mi_ParsingProcess_Copy.Name = "mi_ParsingProcess_Copy";
            this.mi_ParsingProcess_Copy.Size = new System.Drawing.Size(173, 22);
            this.mi_ParsingProcess_Copy.Text = "Copy To Clipboard";
            this.mi_ParsingProcess_Copy.Click += new System.EventHandler(this.mi_ParsingProcess_Copy_Click);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 1000;
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // pb_Parsing
            // 
            this.pb_Parsing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_Parsing.CustomText = null;
            this.pb_Parsing.DisplayStyle = IxtaVik.ProgressBarDisplayText.Percentage;
            this.pb_Parsing.Location = new System.Drawing.Point(12, 12);
            this.pb_Parsing.Name = "pb_Parsing";
            this.pb_Parsing.Size = new System.Drawing.Size(652, 22);
            this.pb_Parsing.Step = 1;
            this.pb_Parsing.TabIndex = 16;
            this.pb_Parsing.Value = 73;
            // 
            // TzFormImport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(784, 681);
            this.Controls.Add(this.wizard);
            this.MinimumSize = new System.Drawing.Size(800, 720);
            this.Name = "TzFormImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Data";
            this.wizard.ResumeLayout(false);
            this.wp_Source.ResumeLayout(false);
            this.gb_FilePath.ResumeLayout(false);
            this.gb_Options.ResumeLayout(false);
            this.tl_Properties.ResumeLayout(false);
            this.gb_KindOfImport.ResumeLayout(false);
            this.gb_KindOfImport.PerformLayout();
            this.gb_Template.ResumeLayout(false);
            this.gb_Template.PerformLayout();
            this.gb_FolderParsingFiles.ResumeLayout(false);
            this.gb_FolderParsingFiles.PerformLayout();
            this.gb_DataSource.ResumeLayout(false);
            this.gb_DBServer.ResumeLayout(false);
            this.gb_DBStorage.ResumeLayout(false);
            this.wp_Second.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gb_VATSimplified.ResumeLayout(false);
            this.gb_ReplaceBookingText.ResumeLayout(false);
            this.gb_Currency.ResumeLayout(false);
            this.gb_Currency.PerformLayout();
            this.gb_VAT.ResumeLayout(false);
            this.gb_VAT.PerformLayout();
            this.gb_Defaults.ResumeLayout(false);
            this.gb_Postings.ResumeLayout(false);
            this.gb_TransactionHandling.ResumeLayout(false);
            this.gb_TransactionHandling.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.gb_InvoiceDate.ResumeLayout(false);
            this.gb_DateIncrease.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ud_YearIncrease)).EndInit();
            this.gb_AbacusSign.ResumeLayout(false);
            this.gb_CSVSeparator.ResumeLayout(false);
            this.gb_Culture.ResumeLayout(false);
            this.gb_Encoding.ResumeLayout(false);
            this.gb_Numbers.ResumeLayout(false);
            this.gb_Numbers.PerformLayout();
            this.wp_Parsing.ResumeLayout(false);
            this.tab_ParsingControl.ResumeLayout(false);
            this.tab_ParsingProcess.ResumeLayout(false);
            this.tab_ParsingErrors.ResumeLayout(false);
            this.wp_Importing.ResumeLayout(false);
            this.panelImport.ResumeLayout(false);
            this.cm_ImportProcess.ResumeLayout(false);
            this.cm_ImportErrors.ResumeLayout(false);
            this.cm_ParsingProcess.ResumeLayout(false);
            this.ResumeLayout(false);

    }

    #endregion

  }

}
