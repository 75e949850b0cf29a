/*
 * Runs a three-stage import wizard: choosing the source, parsing it, and importing it. InitForm
 * builds the parsing grids and fills the data-source, culture and encoding lists. It also
 * subscribes to the client's query events and to the wait dialog's cancel event. DoneForm undoes
 * this setup in roughly reverse order. It saves the last template and the grid layouts before
 * disposing the localized strings and the import modes. The import settings are not stored on the
 * form. They are read and written through the template bar, so the bar has to exist before
 * Settings is touched. Closing the form aborts any running parser and stops the progress timer,
 * and a failing CheckSettings keeps the form open.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using ATM;
using PelriDor;
using IxtaVik;
using TelbeNix;


namespace PelvaTor
{
	public partial class TzFormImport : TzForm
	{
		/// <summary>
		/// Progress timer. Both DoneForm and OnClosing check it for null before stopping it.
		/// </summary>
		private System.Windows.Forms.Timer timerProgress;
		private System.ComponentModel.IContainer components;

		private TzButton btn_AbortParsing;
		private TzButton btn_ImportAbort;

		private TzButton btn_Parsing;
		private TzWizard wizard;
		private TzWizardPage wp_Source;
		private TzWizardPage wp_Parsing;
		private TzWizardPage wp_Importing;
		private TzTabControl tab_ParsingControl;
		private TzTabPage tab_ParsingProcess;
		private TzTabPage tab_ParsingErrors;
		private IxtaVik.LabelProgressBar pb_Parsing;
		private TzImportProtocol importControl;
		private ProgressBar pb_Import;
		private TzButton btn_Import;
		private TzContextMenuStrip cm_ImportProcess;
		private ToolStripMenuItem mi_ImportProcess_Copy;
		private TzContextMenuStrip cm_ImportErrors;
		private ToolStripMenuItem mi_ImportErrors_Copy;
		private TzContextMenuStrip cm_ParsingProcess;
		private ToolStripMenuItem mi_ParsingProcess_Copy;
		private TzGrid grid_ParsingProcess;
		private TzGrid grid_ParsingErrors;
		private TzWizardPage wp_Second;
		private TzGroupBox gb_TransactionHandling;
		private TzRadioButton rb_IgnoreTransaction;
		private TzRadioButton rb_NewTransaction;
		private TzRadioButton rb_OverrideTransaction;
		private TzLabel lbl_NumRange;
		private TzNumRangeButtonEdit be_NumberRange;
		private TzRadioButton rb_UseExistingTransaction;
		private TzGroupBox gb_DataSource;
		private TzComboBox cb_DataSource;
		private TzLabel lbl_ImportFrom;
		private TzGroupBox gb_KindOfImport;
		private TzRadioButton rb_Mandalink;
		private TzTextBox tb_Description;
		private TzRadioButton rb_Custom;
		private TzRadioButton rb_FiscalYear;
		private TzRadioButton rb_FullClient;
		private TzGroupBox gb_FilePath;
		private ComboBox cb_DataPath;
		private TzPopupAlwaysButton btn_FilePath;
		private TableLayoutPanel tl_Properties;
		private TzCheckBox chb_GL;
		private TzCheckBox chb_SaveParcingFiles;
		private TzCheckBox chb_WithUserData;
		private TzCheckBox chb_WithSystemData;
		private TzGroupBox gb_FolderParsingFiles;
		private TzTextBox tb_ParcingFolder;
		private TzButton btn_ChooseParsingFolder;
		private TzGroupBox gb_Options;
		private TzGroupBox gb_Defaults;
		private TzComboBox ce_ListClient;
		private TzLabel lbl_CopyDefaultsFrom;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;
		private TzGroupBox gb_Encoding;
		private TzRadioButton rb_PC8;
		private ComboBox cb_Encoding;
		private TzRadioButton rb_WindowsANSI;
		private TzRadioButton rb_CustomEncoding;
		private Panel panel2;
		private TzGroupBox gb_AbacusSign;
		private TzRadioButton rb_SignKMU;
		private TzRadioButton rb_SignKaefer;
		private TzGroupBox gb_CSVSeparator;
		private TzRadioButton rb_CSVSeparatorComma;
		private TzRadioButton rb_CSVSeparatorSemicolon;
		private TzGroupBox gb_Currency;
		private TzCheckBox chb_CurrencyConvert;
		private TzTextBox tb_FileNameCurrency;
		private TzButton btn_ChooseCurrency;
		private TzRadioButton rb_DefaultCurrency;
		private TzRadioButton rb_FileCurrency;
		private TzGroupBox gb_VAT;
		private TzRadioButton rb_NoVatConversion;
		private TzTextBox tb_FileNameVAT;
		private TzButton btn_ChooseVAT;
		private TzRadioButton rb_DefaultVAT;
		private TzRadioButton rb_FileVAT;
		private TzCheckBox chb_NewVATPeriod;
		private TzCheckBox chb_VATConvert;
		private TzGroupBox gb_Culture;
		private TzRadioButton rb_GermanCulture;
		private TzRadioButton rb_SelectCulture;
		private ComboBox cb_ThreadCulture;
		private TzGroupBox gb_DateIncrease;
		private NumericUpDown ud_YearIncrease;
		private TzLabel lbl_IncreaseDate;
		private Panel panelImport;

		#region Template

		private TzCheckBox chb_RenameToBAK;
		private TzGroupBox gb_Numbers;
		private TzTextBox de_PayablesNum;
		private TzTextBox de_ReceivablesNum;
		private TzLabel lbl_PayablesNum;
		private TzLabel lbl_ReceivablesNum;
		private TzTextBox de_AddressNum;
		private TzLabel lbl_AddressNum;
		private TzRadioButton rb_UseCustomStartNumbers;
		private TzRadioButton rb_UseCurrentStartNumbers;
		private TzTextBox tb_NumRange;
		private TzCheckBox chb_DefaultEncoding;
		private TzGroupBox gb_Template;
		private TzTextBox tb_Name;
		private TzLabel lbl_TemplateName;
		private TzTextBox tb_TemplateDescription;
		private TzLabel lbl_TemplateDescription;

		private TzMenuItem mi_ChooseFile;
		private TzMenuItem mi_ChooseDir;

		#endregion

		/// <summary>
		/// Delegates to the template bar's Settings. The getter uses an "as" cast, so it yields
		/// null when the bar holds settings of another type. Both accessors dereference bar without
		/// a null check.
		/// </summary>
		TzImportSettings Settings
		{
			get
			{
				return this.bar.Settings as TzImportSettings;
			}
			set
			{
				this.bar.Settings = value;
			}
		}

		/// <summary>
		/// Read-only view of isImportedClient for callers outside the form.
		/// </summary>
		public bool IsImportedClient
		{
			get
			{
				return isImportedClient;
			}
		}

		#region Properties set

		public override TzHelpTopic HelpTopic
		{
			get
			{
				return TzHelpTopic.FormImport;
			}
		}

		/// <summary>
		/// Trims only on read. Assigning " C:\data " stores the spaces in the combo box, but the
		/// getter returns "C:\data".
		/// </summary>
		public string DataPath
		{
			get
			{
				return cb_DataPath.Text.Trim();
			}
			set
			{
				cb_DataPath.Text = value;
			}
		}

		#endregion

		#region Internal Variable

		private TzLocalizationString ls_XML;
		private TzLocalizationString ls_Sage;
		private TzLocalizationString ls_TAF;
		private TzLocalizationString ls_CSV;
		private TzLocalizationString ls_AbacusCSV;

		private TzImportExportModes ieModes;

		/// <summary>
		/// Maps an encoding code page to the TzEncodingInfo shown in cb_Encoding. InitForm rebuilds
		/// it from Encoding.GetEncodings().
		/// </summary>
		private Hashtable hashEncoding = new Hashtable();
		/// <summary>
		/// Maps a culture name to its CultureInfo, holding only the non-neutral cultures that were
		/// also added to cb_ThreadCulture.
		/// </summary>
		private Dictionary<string, CultureInfo> dictCultures = new Dictionary<string, CultureInfo>();

		/// <summary>
		/// Lockers that let code suppress event handlers while it sets controls programmatically.
		/// Each guards a different group of controls.
		/// </summary>
		private TzEventLocker m_LockCheckBox = new TzEventLocker();
		private TzEventLocker m_LockCheck = new TzEventLocker();
		private TzEventLocker m_LockFillData = new TzEventLocker();

		private TzEventLocker m_LockCulture = new TzEventLocker();
		private TzEventLocker m_LockEncoding = new TzEventLocker();

		/// <summary>
		/// Held locked across the control population in InitForm, and again for the whole of
		/// DoneForm.
		/// </summary>
		private TzEventLocker lockControls = new TzEventLocker();

		private string logFileParserPath = String.Empty;

		private Stack<TzWizardPage> stack = new Stack<TzWizardPage>();

		private ATM.TzParser parser;

		/// <summary>
		/// Created unsignaled, so a wait on it blocks until some code calls Set.
		/// </summary>
		private ManualResetEvent waitParsing = new ManualResetEvent(false);
		/// <summary>
		/// Created in InitForm, then cleared and set to null in DoneForm, so it is only valid
		/// between those two calls.
		/// </summary>
		private Queue importQueue;
		private bool isParsing;
		private bool isImported;
		private bool isImportedClient;
		private bool isCloseProcessing;
		private bool isNeedReloadDataSet;
		private TzClient netClient;
		private TzTemplateBar bar;
		private bool isAutoNext;
		private bool isEditMode;

		private int timeout;
		private bool isNeedConfirmation;
		private bool isNeedFinish;
		private bool isNeedCancel;
		private bool? isConfirmed;
		private bool isUserCancelled;

		/// <summary>
		/// Lists of settings and storage objects kept for the life of the form. They are
		/// initialized inline, so they are never null.
		/// </summary>
		private List<TzImportSettings> workSettings = new List<TzImportSettings>();
		private List<DradeRenStorage> dbs = new List<DradeRenStorage>();

		private bool checkSettings;
		private string LogPath;
		#endregion

		#region Create/Done/Localization

		/// <summary>
		/// Empty on purpose: all setup happens in the InitForm override, which the base form
		/// drives.
		/// </summary>
		public TzFormImport()
		{
		}

		/// <summary>
		/// The order of steps matters. The designer controls must exist before anything touches
		/// them, and lockControls stays locked while the lists are filled. Localization runs only
		/// after unlocking.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();

			this.netClient = TzClient.Instance;
			
			// Stops the wizard from activating its first page on its own.
			wizard.isActivateFirstPage = false;

			lockControls.Lock();
			
			pb_Parsing.DisplayStyle = ProgressBarDisplayText.CustomText;

			// The import/export mode set is initialized for the Import kind. DoneForm calls Done
			// on it and releases it.
			ieModes = new TzImportExportModes();
			ieModes.Init(TzImportExportModes.Kind.Import);

			#region Инициализация LocalizationString
			// Each string pairs a localization ID with fallback text. These five objects become
			// the items of cb_DataSource and are disposed in DoneForm.
			ls_XML = new TzLocalizationString(150003, "XML");
			ls_Sage = new TzLocalizationString(150004, "Sage");
			ls_TAF = new TzLocalizationString(150208, "TAF");
			ls_CSV = new TzLocalizationString(150332, "CSV");
			ls_AbacusCSV = new TzLocalizationString(150333, "Abacus CSV");
			#endregion

			// The Tag on each import-kind radio button carries its TzImportKind, so the checked
			// button can be turned straight into an enum value.
			rb_Custom.Tag = TzImportKind.Custom;
			rb_FullClient.Tag = TzImportKind.FullClient;
			rb_FiscalYear.Tag = TzImportKind.FiscalYear;
			rb_Mandalink.Tag = TzImportKind.Mandalink;

			CheckComments();

			#region GridColumn
			// BeginUpdate/EndUpdate bracket the column setup so the grid is not redrawn after each
			// added column.
			grid_ParsingProcess.BeginUpdate();

			TzGridNumberEdit gNumEdit = new TzGridNumberEdit();
			gNumEdit.InputType = TzInputType.Integer;

			TzColumn column = new TzColumn("num", "#");
			column.CaptionID = 150213;
			column.EditControl = gNumEdit;
			column.Width = 40;
			column.CaptionID = 150192;
			grid_ParsingProcess.Columns.Add(column);

			column = new TzColumn("table", "Table");
			column.CaptionID = 150215;
			column.Width = 120;
			column.CaptionID = 150193;
			grid_ParsingProcess.Columns.Add(column);

			TzGridNumberEdit gNumEdit2 = new TzGridNumberEdit();
			gNumEdit2.InputType = TzInputType.Integer;
			gNumEdit2.IsShowZero = false;

			column = new TzColumn("rows", "Rows");
			column.CaptionID = 150219;
			column.EditControl = gNumEdit2;
			column.Width = 60;
			column.CaptionID = 150194;
			grid_ParsingProcess.Columns.Add(column);

			TzGridNumberEdit gNumEdit3 = new TzGridNumberEdit();
			gNumEdit3.InputType = TzInputType.Integer;
			gNumEdit3.IsShowZero = false;

			column = new TzColumn("errors", "Errors");
			column.CaptionID = 150218;
			column.EditControl = gNumEdit3;
			column.Width = 60;
			column.CaptionID = 150195;
			grid_ParsingProcess.Columns.Add(column);

			column = new TzColumn("warnings", "Warnings");
			column.CaptionID = 150338;
			// Shares the gNumEdit3 instance with the errors column instead of creating its own
			// edit control.
			column.EditControl = gNumEdit3;
			column.Width = 60;
			grid_ParsingProcess.Columns.Add(column);

			// Restores the saved grid layout only after every column has been added. DoneForm
			// writes it back with SaveConfig(false).
			grid_ParsingProcess.LoadConfig(false);
			grid_ParsingProcess.EndUpdate();


			// The errors grid repeats the "num" and "table" columns of the process grid, with a
			// wide "error" text column in place of the counts.
			grid_ParsingErrors.BeginUpdate();

			TzGridNumberEdit gNumEdit4 = new TzGridNumberEdit();
			gNumEdit4.InputType = TzInputType.Integer;

			column = new TzColumn("num", "#");
			column.CaptionID = 150213;
			column.EditControl = gNumEdit4;
			column.Width = 40;
			column.CaptionID = 150192;
			grid_ParsingErrors.Columns.Add(column);

			column = new TzColumn("table", "Table");
			column.CaptionID = 150215;
			column.Width = 120;
			column.CaptionID = 150193;
			grid_ParsingErrors.Columns.Add(column);

			column = new TzColumn("error", "Error");
			column.CaptionID = 150217;
			column.Width = 240;
			column.CaptionID = 150195;
			grid_ParsingErrors.Columns.Add(column);

			grid_ParsingErrors.LoadConfig(false);
			grid_ParsingErrors.EndUpdate();
			#endregion
			#region DataSource

			// The order of Add calls fixes the indexes: 0 XML, 1 Sage, 2 TAF, 3 CSV, 4 Abacus CSV.
			cb_DataSource.Items.Add(ls_XML);
			cb_DataSource.Items.Add(ls_Sage);
			cb_DataSource.Items.Add(ls_TAF);
			cb_DataSource.Items.Add(ls_CSV);
			cb_DataSource.Items.Add(ls_AbacusCSV);

			// Index 0 makes XML the initial data source.
			cb_DataSource.SelectedIndex = 0;
			#endregion
			#region Thread Culture

			this.cb_ThreadCulture.Items.Clear();

			// Copies the framework cultures into an ArrayList so they can be sorted with
			// CultureComparer before being listed.
			var cultures = new ArrayList(CultureInfo.GetCultures(CultureTypes.FrameworkCultures));
			
			cultures.Sort(new CultureComparer());

			dictCultures.Clear();

			foreach (CultureInfo ci in cultures)
			{
				// Neutral cultures are skipped, so every listed entry is a specific culture.
				// Dictionary.Add would throw if two cultures shared a Name.
				if (!ci.IsNeutralCulture)
				{
					dictCultures.Add(ci.Name, ci);

					this.cb_ThreadCulture.Items.Add(ci);
				}
			}
			#endregion
			#region Encoding

			hashEncoding.Clear();
			cb_Encoding.Items.Clear();
			// Encodings are listed alphabetically by DisplayName but keyed by CodePage.
			// Hashtable.Add throws on a repeated code page.
			foreach (EncodingInfo ei in Encoding.GetEncodings().OrderBy(e => e.DisplayName))
			{
				TzEncodingInfo info = new TzEncodingInfo(ei);

				hashEncoding.Add(ei.CodePage, info);

				cb_Encoding.Items.Add(info);
			}
			#endregion

			#region CheckCulture
			// Selects the entry equal to the current culture. If that culture is not among the
			// listed items, the selection stays unchanged. German culture is then checked as the
			// default option.
			cb_ThreadCulture.SelectedItem = CultureInfo.CurrentCulture;
			rb_GermanCulture.Checked = true;
			#endregion

			importQueue = new Queue();

			#region Subscribe
			// Subscribes only when a client instance exists. DoneForm unsubscribes under the same
			// null check.
			if (this.netClient != null)
			{
				this.netClient.SystemQueryProcessed += new QueryEventHandler(netClient_SystemQueryProcessed);
			}
			#endregion

			lockControls.Unlock();

			Localization();

			// Subscribed through the type name rather than an instance. The handler stays
			// attached, and keeps the form referenced, until DoneForm removes it.
			TzFormWaitMessage.Cancelled += new TzFormWaitEventHandler(TzFormWaitMessage_Cancelled);

			#region Set Help Keyword
			helpProvider.SetHelpKeyword(wp_Source, TzHelpTopic.FormImport_TzWizardPage_wp_Source);
			helpProvider.SetHelpKeyword(gb_DataSource, TzHelpTopic.FormImport_TzGroupBox_gb_DataSource);
			helpProvider.SetHelpKeyword(gb_KindOfImport, TzHelpTopic.FormImport_TzGroupBox_gb_KindOfImport);
			helpProvider.SetHelpKeyword(gb_Options, TzHelpTopic.FormImport_TzGroupBox_gb_Options);
			helpProvider.SetHelpKeyword(gb_FilePath, TzHelpTopic.FormImport_TzGroupBox_gb_FilePath);

			helpProvider.SetHelpKeyword(wp_Second, TzHelpTopic.FormImport_TzWizardPage_wp_Second);
			helpProvider.SetHelpKeyword(gb_TransactionHandling, TzHelpTopic.FormImport_TzGroupBox_gb_TransactionHandling);
			helpProvider.SetHelpKeyword(be_NumberRange, TzHelpTopic.FormImport_NumberRangeButtonEdit_Number);
			helpProvider.SetHelpKeyword(gb_Numbers, TzHelpTopic.FormImport_TzGroupBox_gb_Numbers);
			helpProvider.SetHelpKeyword(gb_Currency, TzHelpTopic.FormImport_TzGroupBox_gb_Currency);
			helpProvider.SetHelpKeyword(gb_VAT, TzHelpTopic.FormImport_TzGroupBox_gb_VAT);

			helpProvider.SetHelpKeyword(importControl, TzHelpTopic.FormImport_ImportProtocol);
			#endregion

			// Widens the wizard's navigation buttons to 120 pixels.
			wizard.SetButtonsWidth(120);

			#region WizardButton

			// The file and directory items go into btn_FilePath's drop-down with a separator
			// between them. "Choose File" starts checked and "Choose Directory" unchecked.
			mi_ChooseFile = new TzMenuItem("Choose File");
			mi_ChooseFile.TextID = 150396;
			mi_ChooseFile.Checked = true;
			mi_ChooseFile.Click += new EventHandler(mi_ChooseFile_Click);

			mi_ChooseDir = new TzMenuItem("Choose Directory");
			mi_ChooseDir.TextID = 150397;
			mi_ChooseDir.Checked = false;
			mi_ChooseDir.Click += new EventHandler(mi_ChooseDir_Click);

			btn_FilePath.Items.Add(mi_ChooseFile);
			btn_FilePath.Items.Add(new ToolStripSeparator());
			btn_FilePath.Items.Add(mi_ChooseDir);
			btn_FilePath.Click += new EventHandler(btn_FilePath_Click);

			#endregion
		}

		/// <summary>
		/// Clears isAutoNext and locks the controls first, so no handler reacts while everything is
		/// torn down. The base DoneForm runs last.
		/// </summary>
		protected override void DoneForm()
		{
			isAutoNext = false;

			lockControls.Lock();

			DoneParser();

			#region Timer

			// Stops the timer so no tick fires on a form that is being released.
			if (timerProgress != null)
			{
				timerProgress.Stop();
			}
			#endregion
			#region Source

			// Clears the cached pass keys when the form is done.
			TzXMLEncryptor.ClearPassKeys();

			if (this.netClient != null)
			{
				#region Save Last Template

				if (this.bar != null)
				{
					// Detaches the template bar from the form's controls, then stores its default
					// template in the client's local configuration as the last import template.
					this.Controls.Remove(this.bar);

					this.netClient.LocalConfig.ImportLastTemplate = this.bar.SaveDefaultTemplate();
				}
				#endregion
				#region UnSubscribe
				// A new delegate for the same target and method compares equal to the one added in
				// InitForm, so this removes the original subscription.
				this.netClient.SystemQueryProcessed -= new QueryEventHandler(netClient_SystemQueryProcessed);
				#endregion
			}

			// Clears the queue, then drops the reference, leaving importQueue null.
			if (importQueue != null)
			{
				importQueue.Clear();
				importQueue = null;
			}

			#region Сохранение конфигурации таблиц
			// Persists the grid layouts that InitForm restored with LoadConfig.
			if (grid_ParsingProcess != null)
			{
				grid_ParsingProcess.SaveConfig(false);
			}

			if (grid_ParsingErrors != null)
			{
				grid_ParsingErrors.SaveConfig(false);
			}
			#endregion
			#region LocalizationString

			// Each object is disposed and then set to null, so running this block a second time
			// skips the objects already released.
			if (ls_XML != null)
			{
				ls_XML.Dispose();
				ls_XML = null;
			}

			if (ls_Sage != null)
			{
				ls_Sage.Dispose();
				ls_Sage = null;
			}

			if (ls_TAF != null)
			{
				ls_TAF.Dispose();
				ls_TAF = null;
			}

			if (ls_CSV != null)
			{
				ls_CSV.Dispose();
				ls_CSV = null;
			}

			if (ls_AbacusCSV != null)
			{
				ls_AbacusCSV.Dispose();
				ls_AbacusCSV = null;
			}
			#endregion
			#region Modes

			// Calls Done on the mode set from InitForm, then drops the reference.
			if (ieModes != null)
			{
				ieModes.Done();
				ieModes = null;
			}

			#endregion
			#region Cancel

			TzFormWaitMessage.Cancelled -= new TzFormWaitEventHandler(TzFormWaitMessage_Cancelled);
			#endregion
			#endregion

			base.DoneForm();
		}

		/// <summary>
		/// Assigns a localization ID to each captioned control. InitForm calls it only after the
		/// controls are filled and unlocked.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();
			
			#region Источник
			
			chb_VATConvert.TextID = 150007;

			rb_Custom.TextID = 150040;
			rb_FullClient.TextID = 150042;

			chb_GL.TextID = 150043;
			rb_FiscalYear.TextID = 150145;

			gb_DataSource.TextID = 150149;
			lbl_ImportFrom.TextID = 150150;

			gb_FilePath.TextID = 150151;
			rb_DefaultVAT.TextID = 150154;
			rb_FileVAT.TextID = 150155;

			chb_NewVATPeriod.TextID = 150156;

			btn_Parsing.TextID = 150160;
			btn_AbortParsing.TextID = 150161;

			tab_ParsingProcess.TextID = 150162;
			tab_ParsingErrors.TextID = 150163;

			btn_Import.TextID = 150165;
			btn_ImportAbort.TextID = 150166;

			gb_KindOfImport.TextID = 150173;

			gb_FolderParsingFiles.TextID = 150189;
			chb_SaveParcingFiles.TextID = 150190;
			btn_ChooseParsingFolder.TextID = 150191;

			rb_Mandalink.TextID = 150148;
			#endregion
			#region Параметры

			gb_Numbers.TextID = 150204;
			lbl_AddressNum.TextID = 150205;
			lbl_ReceivablesNum.TextID = 150206;
			lbl_PayablesNum.TextID = 150207;
			
			gb_Culture.TextID = 150292;
			rb_GermanCulture.TextID = 150295;
			rb_SelectCulture.TextID = 150296;

			gb_CSVSeparator.TextID = 150298;
			rb_CSVSeparatorComma.TextID = 150299;
			rb_CSVSeparatorSemicolon.TextID = 150300;

			chb_WithSystemData.TextID = 150301;
			chb_WithUserData.TextID = 150302;

			gb_TransactionHandling.TextID = 150305;
			rb_OverrideTransaction.TextID = 150306;
			rb_NewTransaction.TextID = 150307;
			rb_IgnoreTransaction.TextID = 150308;
			lbl_NumRange.TextID = 150309;
			rb_UseExistingTransaction.TextID = 150311;

			chb_DefaultEncoding.TextID = 150386;

			gb_Encoding.TextID = 150315;
			rb_WindowsANSI.TextID = 150316;
			rb_PC8.TextID = 150317;
			rb_CustomEncoding.TextID = 150318;

			gb_Defaults.TextID = 150325;
			lbl_CopyDefaultsFrom.TextID = 150326;

			gb_DateIncrease.TextID = 150328;
			lbl_IncreaseDate.TextID = 150329;

			// Refers to fields declared further down in the class, next to the server, storage and
			// posting controls.
			rb_NewAllTransaction.TextID = 150330;

			gb_Options.TextID = 150335;
			#endregion
			#region Additional

			gb_Postings.TextID = 150420;
			chb_AutoCalcContraAccount.TextID = 150421;
			rb_DefaultCurrency.TextID = 150339;
			rb_FileCurrency.TextID = 150340;
			chb_CurrencyConvert.TextID = 150341;
			gb_Currency.TextID = 150342;
			chb_RenameToBAK.TextID = 150343;
			rb_UseCurrentStartNumbers.TextID = 150344;
			rb_UseCustomStartNumbers.TextID = 150345;
			rb_NoVatConversion.TextID = 150346;

			gb_AbacusSign.TextID = 150381;
			rb_SignKMU.TextID = 150382;
			rb_SignKaefer.TextID = 150383;

			gb_Template.TextID = 150392;
			lbl_TemplateName.TextID = 150393;
			lbl_TemplateDescription.TextID = 150394;

			chb_ReplaceBookingText.TextID = 150407;
			gb_ReplaceBookingText.TextID = 150408;

			gb_VAT.TextID = 150153;
			gb_VATSimplified.TextID = 150412;
			chb_VATSimplified.TextID = 150413;

			gb_InvoiceDate.TextID = 150414;
			rb_Datum.TextID = 150415;
			rb_FibuDatum.TextID = 150416;

			gb_DBServer.TextID = 150417;
			gb_DBStorage.TextID = 150418;
			#endregion
		}
		#endregion

		/// <summary>
		/// Puts focus on the template name box once the form is visible, but only when the template
		/// group is shown.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (gb_Template.Visible)
			{
				tb_Name.Focus();
			}
		}

		/// <summary>
		/// Marks the close as in progress before aborting the parser, so code reacting to the abort
		/// can tell it came from closing. The parser abort and the timer stop happen even if
		/// CheckSettings later cancels the close.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (parser != null)
			{
				isCloseProcessing = true;

				parser.Abort();
			}

			if (timerProgress != null)
			{
				if (timerProgress.Enabled)
				{
					timerProgress.Stop();
				}
			}

			// A false result from CheckSettings sets e.Cancel, keeping the form open.
			if (!CheckSettings())
			{
				e.Cancel = true;
			}

			base.OnClosing(e);
		}

		/// <summary>
		/// Re-runs the visibility check when debug mode toggles, because some controls depend on
		/// that mode.
		/// </summary>
		protected override void OnDebugModeChanged()
		{
			base.OnDebugModeChanged();

			CheckControlsVisibility();
		}

		/// <summary>
		/// Registers the wizard with the client after the handle exists. DestroyHandle revokes it
		/// again with DeniedHandle.
		/// </summary>
		protected override void CreateHandle()
		{
			base.CreateHandle();

			if (this.netClient != null)
			{
				this.netClient.AllowHandle(this.wizard);
			}
		}

		/// <summary>
		/// Revokes the wizard's registration after the base releases the handle, pairing with
		/// CreateHandle.
		/// </summary>
		protected override void DestroyHandle()
		{
			base.DestroyHandle();

			if (this.netClient != null)
			{
				this.netClient.DeniedHandle(this.wizard);
			}
		}

		/// <summary>
		/// Asks the client whether the current user may update the System area. Unlike other uses,
		/// it dereferences netClient directly, so it relies on InitForm having set it.
		/// </summary>
		private bool IsUpdateAccessed
		{
			get
			{
				return netClient.Access(TzAccessArea.System, TzAccessMethod.Update);
			}
		}

		/// <summary>
		/// Controls for transaction handling, booking text, simplified VAT, invoice date, database
		/// server and storage, and postings. Localization assigns their captions.
		/// </summary>
		private TzRadioButton rb_NewAllTransaction;

		private TzGroupBox gb_ReplaceBookingText;
		private TzCheckBox chb_ReplaceBookingText;
		private TzGroupBox gb_VATSimplified;
		private TzCheckBox chb_VATSimplified;
		private TzGroupBox gb_InvoiceDate;
		private TzRadioButton rb_Datum;
		private TzRadioButton rb_FibuDatum;
		private TzGroupBox gb_DBServer;
		private ComboBox cb_DBServer;
		private TzGroupBox gb_DBStorage;
		private ComboBox cb_DBStorage;
		private TzGroupBox gb_Postings;
		private TzCheckBox chb_AutoCalcContraAccount;
	}
}
