/*
 * Builds the main window's interface in one pass: the menu bar, the toolbars with client,
 * fiscal-year and VAT-period selectors and an abort button, the status strip, the navigation bar
 * with its panes, and the logo pane. Construction runs between BeginUpdate and EndUpdate. The
 * selector, netClient and access-manager handlers are attached only after EndUpdate. If the user
 * configuration exists, it then restores speed links and favourite pages through obbenixTreeMap,
 * which must be built before any link is looked up. The document service is created near the end,
 * and IsReadyUI is set last.
 */
namespace PelvaTor {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;

	using PelvaTor.Action.ChartOfAccounts;
	using PelvaTor.Action.GeneralLedger;
	using PelvaTor.Controls;
	using PelvaTor.Features.Notifications;
	using PelvaTor.Forms;
	using PelvaTor.Properties;
	using TelbeNix;
	using PelriDor;
	using IxtaVik;

	using PelvaTor.Action;
	using PelvaTor.Action.OnClient;
	using PelvaTor.Classes.DMSDocuments.DocumentManagement;
	using PelvaTor.Controls.ClientDocumentsControl;

	public partial class TzClientUI : UI {

		/// <summary>Das Hauptfenster als Oberfläche (PelriDor.UI), wie Formulare, Seiten und Konfiguration es über
		/// TzClient.MainForm.UI ansprechen.</summary>
		public TzClientUI UI {
			get { return this; }
		}

		/// <summary>
		/// Sets up the whole mode UI on top of the base initialisation. Menu, toolbar, status and
		/// navigation items are created and attached inside one update block. Handlers and saved
		/// user settings are applied afterwards. IsReadyUI becomes true only if every step before
		/// it completes without throwing.
		/// </summary>
		public override void InitMode() {
			// Runs first so that anything the base prepares already exists before items are built
			// on it, such as MenuStrip, StatusStrip, toolStripContainer and the navigation pane.
			base.InitMode();

			// Paired with EndUpdate in the finally block, so the update block is closed even if
			// building an item throws partway through.
			BeginUpdate();

			try {
				mb_File = new TzMenuItem("File");
				mb_File.TextID = 10; mb_File.Tag = TzHelpTopic.File;

				// The handler is passed through the constructor here; most other items below
				// attach theirs with Click +=. Both forms end up running the handler on click.
				mbi_Disconnect = new TzMenuItem("Disconnect", this.mbi_Disconnect_OnItemClick);
				mbi_Disconnect.TextID = 14;

				mbi_Monitor = new TzMenuItem("Monitor");
				mbi_Monitor.TextID = 104;
				mbi_Monitor.Click += new EventHandler(mbi_Monitor_Click);
				mbi_ImportMonitorSettings = new TzMenuItem("Settings");
				mbi_ImportMonitorSettings.TextID = 105;
				mbi_ImportMonitorSettings.Click += new EventHandler(mbi_ImportMonitorSettings_Click);

				// The Import Monitor submenu takes its two children through AddRange, so
				// mbi_Monitor and mbi_ImportMonitorSettings must already be constructed above it.
				mbi_ImportMonitor = new TzMenuItem("Import Monitor", TzAccessArea.Import, TzAccessMethod.Login);
				mbi_ImportMonitor.TextID = 103;
				mbi_ImportMonitor.DropDownItems.AddRange(new ToolStripItem[] { mbi_Monitor, mbi_ImportMonitorSettings });

				mbi_Import = new TzMenuItem("Import", TzAccessArea.Import);
				mbi_Import.TextID = 16;
				mbi_ImportClient = new TzMenuItem("Import client", TzAccessArea.Import, TzAccessMethod.Login);
				// Tag carries the default import settings object for importItem_Click. The Export
				// item below carries TzExportSettings.Default the same way but gets no Click
				// handler here.
				mbi_ImportClient.TextID = 128; mbi_ImportClient.Tag = TzImportSettings.Default;
				mbi_ImportClient.Click += new EventHandler(importItem_Click);

				mbi_Import.DropDownItems.Add(mbi_ImportClient);
				mbi_Import.DropDownItems.Add(mbi_ImportMonitor);

				mbi_Export = new TzMenuItem("Export", TzAccessArea.Export);
				mbi_Export.TextID = 17; mbi_Export.Tag = TzExportSettings.Default;

				mbi_RunSecondClient = new TzMenuItem();
				mbi_RunSecondClient.Text = "Run Second Client";
				mbi_RunSecondClient.TextID = 109;
				mbi_RunSecondClient.Click += new EventHandler(mbi_RunSecondClient_Click);

				// Both demo/licensed switch items are created with the same
				// TzAccessArea.SwitchToDemoMode, so a single access right governs both. Their text
				// is empty in the constructor and set afterwards.
				mbi_SwitchToDemoMode = new TzMenuItem("", TzAccessArea.SwitchToDemoMode);
				mbi_SwitchToDemoMode.Text = "Switch to Demo Mode";
				mbi_SwitchToDemoMode.TextID = 111;
				mbi_SwitchToDemoMode.Click += new EventHandler(mbi_SwitchToDemoMode_Click);

				mbi_SwitchToLicensedMode = new TzMenuItem("", TzAccessArea.SwitchToDemoMode);
				mbi_SwitchToLicensedMode.Text = "Switch to Licensed Mode";
				mbi_SwitchToLicensedMode.TextID = 112;
				mbi_SwitchToLicensedMode.Click += new EventHandler(mbi_SwitchToLicensedMode_Click);

				mbi_Exit = new TzMenuItem("Exit", this.mbi_Exit_OnItemClick);
				mbi_Exit.TextID = 21;

				mb_Extras = new TzMenuItem("Extras", TzGroupAccessArea.Extras);
				mb_Extras.TextID = 11; mb_Extras.Tag = TzHelpTopic.Extras;

				mbi_ExcelTemplates = new TzMenuItem("Excel Online-Tool", TzAccessArea.ExcelTemplate);
				mbi_ExcelTemplates.TextID = 113;
				mbi_ExcelTemplates.Click += new EventHandler(this.mbi_ExcelTemplates_Click);

				// Kept in a local rather than a field, so after InitMode the only reference to
				// this item is its place in the Extras menu.
				TzMenuItem mi_COAMigration = new TzMenuItem("COA Migration", TzAccessArea.COAMigration);
				mi_COAMigration.TextID = 160;
				mi_COAMigration.Click += new EventHandler(this.mi_COAMigration_Click);

				mi_SageMigration = new TzMenuItem("Migration from Sage", TzAccessArea.Import);
				// Localised by a string key rather than a numeric TextID, as are mbi_Automation
				// and the client-document items further down.
				TzLocalization.Localize(mi_SageMigration, "ID_SAGE_MIGRATION_TITLE");
				mi_SageMigration.Click += new EventHandler(this.mi_SageMigration_Click);

				mb_Tools = new TzMenuItem("Tools", TzGroupAccessArea.Tools);
				mb_Tools.TextID = 12; mb_Tools.Tag = TzHelpTopic.Tools;

				mbi_CustomizeFavorites = new TzMenuItem("Customize Favorites");
				mbi_CustomizeFavorites.TextID = 108;
				mbi_ObbenixMap = new TzMenuItem("Obbenix Map");
				mbi_ObbenixMap.TextID = 9; mbi_ObbenixMap.CheckOnClick = true;
				mbi_ObbenixMap.Click += new EventHandler(this.mbi_ObbenixMap_Click);

				mbi_ExternalTools = new TzMenuItem("External Tools", TzAccessArea.ExternalTools);
				mbi_ExternalTools.TextID = 90;
				mbi_ToolsSettings = new TzMenuItem("Settings");
				// Ctrl plus the Oemtilde key opens the external-tools settings from anywhere the
				// menu shortcuts are active.
				mbi_ToolsSettings.TextID = 91; mbi_ToolsSettings.ShortcutKeys = Keys.Oemtilde | Keys.Control;
				mbi_ToolsSettings.Click += new EventHandler(mbi_ToolsSettings_Click);
				// Called only after both mbi_ExternalTools and mbi_ToolsSettings have been
				// assigned.
				this.FillExternalTools();

				mbi_DatabaseUtilies = new TzMenuItem("Database Utilies", TzGroupAccessArea.DatabaseUtilities);
				mbi_DatabaseUtilies.TextID = 27;

				mbi_DatabaseBackup = new TzMenuItem("Database Backup", TzAccessArea.DatabaseBackup, this.mbi_DatabaseBackup_OnItemClick);
				mbi_DatabaseBackup.TextID = 28;

				mbi_DatabaseRestore = new TzMenuItem("Database Restore", TzAccessArea.DatabaseRestore, this.mbi_DatabaseRestore_OnItemClick);
				mbi_DatabaseRestore.TextID = 29;

				mbi_XMLUtilies = new TzMenuItem("XML Utilies", TzGroupAccessArea.SLDExchange);
				mbi_XMLUtilies.TextID = 76;

				mbi_XMLBackup = new TzMenuItem("XML Backup", TzAccessArea.SLDExchange, this.mbi_XMLBackup_OnItemClick);
				mbi_XMLBackup.TextID = 78;

				mbi_XMLRestore = new TzMenuItem("XML Restore", TzAccessArea.SLDImport, this.mbi_XMLRestore_OnItemClick);
				mbi_XMLRestore.TextID = 79;

				mbi_Synchronization = new TzMenuItem("Synchronization", TzGroupAccessArea.Synchronization);
				mbi_Synchronization.TextID = 154;

				mbi_Automation = new TzMenuItem("Automation", TzAccessArea.Automation);
				TzLocalization.Localize(mbi_Automation);
				// Keeps at most one automation window. The first click creates it, and the
				// Disposed hook clears the field so the next click after closing builds a fresh
				// one. A visible window is restored if minimised and then activated; otherwise it
				// is shown with this window as owner.
				mbi_Automation.Click += (object s, EventArgs e) =>
				{
					if (_automationForm == null)
					{
						_automationForm = new Forms.TzFormAutomation(this.netClient);
						_automationForm.Disposed += (_, __) =>
						{
							// Without this reset, the field would keep pointing at a disposed
							// form, and the next Show call would throw ObjectDisposedException.
							_automationForm = null;
						};
					}

					if(_automationForm.Visible)
					{
						if (_automationForm.WindowState == FormWindowState.Minimized)
							_automationForm.WindowState = FormWindowState.Normal;
						_automationForm.Activate();
					}
					else
                    {
						_automationForm.Show(this);
					}					
				};

				mbi_SynchronizeBanks = new TzMenuItem("Synchronize Banks", TzAccessArea.SynchronizeBanks);
				mbi_SynchronizeBanks.TextID = 80;
				mbi_SynchronizeBanks.Click += new EventHandler(this.mbi_SynchronizeBanks_Click);

				mbi_SynchronizeRates = new TzMenuItem("Synchronize Exchange Rates", TzAccessArea.SynchronizeRates);
				mbi_SynchronizeRates.TextID = 110;
				mbi_SynchronizeRates.Click += new EventHandler(this.mbi_SynchronizeRates_Click);

				mbi_RecognizeInvoices = new TzMenuItem("Recognize Scanned Invocies");
				mbi_RecognizeInvoices.TextID = 119;
				mbi_RecognizeInvoices.Click += new EventHandler(this.mbi_RecognizeInvoices_Click);

				mbi_Security = new TzMenuItem("Security", TzGroupAccessArea.Security);
				mbi_Security.TextID = 30;

				mbi_CommitDeleted = new TzMenuItem("Commit Deleted Transactions", TzAccessArea.Commit, this.mbi_CommitDeleted_Click);
				mbi_CommitDeleted.TextID = 114;

				mbi_UserAndGroupAccounts = new TzMenuItem("User and Group Accounts", TzAccessArea.UserGroupAccounts, this.mbi_UserAndGroupAccounts_OnItemClick);
				mbi_UserAndGroupAccounts.TextID = 34;

				mbi_UserProfile = new TzMenuItem("User Profile", TzAccessArea.UserProfile, this.mbi_UserProfile_OnItemClick);
				mbi_UserProfile.TextID = 64;

				mbi_UserMobile = new TzMenuItem("Mobile Users", TzGroupAccessArea.Security, this.mbi_UserMobile_OnItemClick);
				mbi_UserMobile.TextID = 66;

				mbi_Settings = new TzMenuItem("Settings");
				mbi_Settings.TextID = 158;

				mbi_Schema = new TzMenuItem("Schema");
				mbi_Schema.TextID = 38;
				mbi_SchemaOutlook2003 = new TzMenuItem("Schema Outlook2003", this.Outlook2003Schema);
				mbi_SchemaOutlook2003.CheckOnClick = true;
				// The check marks come from the current SchemaManager.Type. Because it holds one
				// value, at most one of the two schema items starts checked.
				mbi_SchemaOutlook2003.Checked = (SchemaManager.Type == UISchemaType.Outlook2003);
				mbi_SchemaOutlook2003.TextID = 39;
				mbi_SchemaSilver = new TzMenuItem("Schema Silver", this.SilverSchema);
				mbi_SchemaSilver.CheckOnClick = true;
				mbi_SchemaSilver.Checked = (SchemaManager.Type == UISchemaType.Silver);
				mbi_SchemaSilver.TextID = 40;

				mbi_Reports = new TzMenuItem("Reports");
				mbi_Reports.TextID = 159;

				mbi_ReportDesignerLanguage = new TzMenuItem("ReportDesigner Language");
				mbi_ReportDesignerLanguage.TextID = 52;

				mbi_ReportDesignerLanguageEnglish = new TzMenuItem("English");
				mbi_ReportDesignerLanguageEnglish.CheckOnClick = true;
				mbi_ReportDesignerLanguageEnglish.Click += new EventHandler(mbi_ReportDesignerLanguage_Click);
				mbi_ReportDesignerLanguageEnglish.TextID = 53;
				// Each of the four language items stores its combit LlLanguage value in Tag, and
				// all four share the single mbi_ReportDesignerLanguage_Click handler.
				mbi_ReportDesignerLanguageEnglish.Tag = combit.Reporting.LlLanguage.English;

				mbi_ReportDesignerLanguageGerman = new TzMenuItem("German");
				mbi_ReportDesignerLanguageGerman.CheckOnClick = true;
				mbi_ReportDesignerLanguageGerman.Click += new EventHandler(mbi_ReportDesignerLanguage_Click);
				mbi_ReportDesignerLanguageGerman.TextID = 54;
				mbi_ReportDesignerLanguageGerman.Tag = combit.Reporting.LlLanguage.German;

				mbi_ReportDesignerLanguageFrench = new TzMenuItem("French");
				mbi_ReportDesignerLanguageFrench.CheckOnClick = true;
				mbi_ReportDesignerLanguageFrench.Click += new EventHandler(mbi_ReportDesignerLanguage_Click);
				mbi_ReportDesignerLanguageFrench.TextID = 162;
				mbi_ReportDesignerLanguageFrench.Tag = combit.Reporting.LlLanguage.French;

				mbi_ReportDesignerLanguageRussian = new TzMenuItem("Russian");
				mbi_ReportDesignerLanguageRussian.CheckOnClick = true;
				mbi_ReportDesignerLanguageRussian.Click += new EventHandler(mbi_ReportDesignerLanguage_Click);
				mbi_ReportDesignerLanguageRussian.TextID = 163;
				mbi_ReportDesignerLanguageRussian.Tag = combit.Reporting.LlLanguage.Russian;

				mbi_ReportZoom = new TzMenuItem("Report Zoom");
				mbi_ReportZoom.TextID = 96;

				mbi_ReportZoomWholePage = new TzMenuItem("Whole page");
				mbi_ReportZoomWholePage.CheckOnClick = true;
				// Each zoom item is checked when UserCfg.reportZoom equals its level. Since
				// reportZoom holds a single value, at most one of the six starts checked. For
				// example, Zoom150 checks only the "150%" item.
				mbi_ReportZoomWholePage.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.WholePage;
				mbi_ReportZoomWholePage.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoomWholePage.TextID = 97;

				mbi_ReportZoomPageWidth = new TzMenuItem("Page width");
				mbi_ReportZoomPageWidth.CheckOnClick = true;
				mbi_ReportZoomPageWidth.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.PageWidth;
				mbi_ReportZoomPageWidth.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoomPageWidth.TextID = 98;

				mbi_ReportZoom50 = new TzMenuItem("50%");
				mbi_ReportZoom50.CheckOnClick = true;
				mbi_ReportZoom50.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.Zoom50;
				mbi_ReportZoom50.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoom50.TextID = 99;

				mbi_ReportZoom100 = new TzMenuItem("100%");
				mbi_ReportZoom100.CheckOnClick = true;
				mbi_ReportZoom100.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.Zoom100;
				mbi_ReportZoom100.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoom100.TextID = 100;

				mbi_ReportZoom150 = new TzMenuItem("150%");
				mbi_ReportZoom150.CheckOnClick = true;
				mbi_ReportZoom150.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.Zoom150;
				mbi_ReportZoom150.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoom150.TextID = 101;

				mbi_ReportZoom300 = new TzMenuItem("300%");
				mbi_ReportZoom300.CheckOnClick = true;
				mbi_ReportZoom300.Checked = netClient.UserCfg.reportZoom == TzUserCfg.ReportZoomLevel.Zoom300;
				mbi_ReportZoom300.Click += new EventHandler(mbi_ReportZoom_Click);
				mbi_ReportZoom300.TextID = 102;

				mbi_EInvoiceDownloading = new TzMenuItem("EInvoice Downloading");
				mbi_EInvoiceDownloading.TextID = 155;
				mbi_EInvoiceDownloading.Click += mbi_EInvoiceDownloading_Click;

				mbi_EInvoiceProcessing = new TzMenuItem("EInvoice Processing");
				mbi_EInvoiceProcessing.TextID = 156;
				mbi_EInvoiceProcessing.Click += mbi_EInvoiceProcessing_Click;

				mbi_EInvoices = new TzMenuItem("EInvoices");
				mbi_EInvoices.TextID = 157;
				mbi_EInvoices.DropDownItems.Add(mbi_EInvoiceDownloading);
				mbi_EInvoices.DropDownItems.Add(mbi_EInvoiceProcessing);

				mbi_Recalculate = new TzMenuItem("Recalculate", TzGroupAccessArea.Recalculate);
				mbi_Recalculate.TextID = 73;

				mbi_FixImportTemplates = new TzMenuItem("Fix import templates", TzAccessArea.FixImportTemplates);
				mbi_FixImportTemplates.TextID = 153;
				mbi_FixImportTemplates.Click += new EventHandler(this.mbi_FixImportTemplates_Click);

				mbi_ConvertInvoices = new TzMenuItem("Recalculate invoice amounts", TzAccessArea.RecalculateInvoices);
				mbi_ConvertInvoices.TextID = 68;
				mbi_ConvertInvoices.Click += new EventHandler(this.mbi_ConvertInvoices_Click);

				mbi_ConvertInvoicesPostings = new TzMenuItem("Recalculate invoice postings", TzAccessArea.RecalculateInvoices);
				mbi_ConvertInvoicesPostings.TextID = 84;
				// Shares mbi_ConvertInvoices_Click with the invoice-amount item above it. Anything
				// that tells the two actions apart has to come from the sender passed to that
				// handler.
				mbi_ConvertInvoicesPostings.Click += new EventHandler(this.mbi_ConvertInvoices_Click);

				mbi_ConvertFreePartyNum = new TzMenuItem("Copy Free# to Party#", TzAccessArea.StreamingEnginePartyAddress);
				mbi_ConvertFreePartyNum.TextID = 86;
				mbi_ConvertFreePartyNum.Click += new EventHandler(this.mbi_ConvertFreePartyNum_Click);

				mbi_RecalculateBalances = new TzMenuItem("Recalculate Balances", TzAccessArea.RecalculateBalances);
				mbi_RecalculateBalances.TextID = 69;
				mbi_RecalculateBalances.Click += new EventHandler(mbi_RecalculateBalances_Click);

				mbi_RecalculatePostings = new TzMenuItem("Recalculate Valuation Postings");
				mbi_RecalculatePostings.TextID = 74;
				mbi_RecalculatePostings.Click += new System.EventHandler(this.mbi_RecalculatePostings_Click);

				mbi_RecalculateVATPostings = new TzMenuItem("Recalculate VAT Postings");
				mbi_RecalculateVATPostings.TextID = 75;
				mbi_RecalculateVATPostings.Click += new EventHandler(this.mbi_RecalculateVATPostings_Click);

				mbi_RecalculateVATPostingsPercent = new TzMenuItem("Recalculate VAT Postings Percent");
				mbi_RecalculateVATPostingsPercent.TextID = 92;
				mbi_RecalculateVATPostingsPercent.Click += new EventHandler(this.mbi_RecalculateVATPostingsPercent_Click);

				mbi_DeleteVATPeriods = new TzMenuItem("Delete VAT periods");
				mbi_DeleteVATPeriods.TextID = 95;
				mbi_DeleteVATPeriods.Click += new EventHandler(this.mbi_DeleteVATPeriods_Click);

				mbi_CreatebackPostingsBalanceCF = new TzMenuItem("Backpost Balance CF");
				mbi_CreatebackPostingsBalanceCF.TextID = 115;
				mbi_CreatebackPostingsBalanceCF.Click += new EventHandler(this.mbi_CreateBackPostingsBalanceCF_Click);

				mb_Help = new TzMenuItem("Help");
				mb_Help.TextID = 13;

				this.mbi_ObbenixHelp = new TzMenuItem("Obbenix Help", new EventHandler(this.mbi_ObbenixHelp_OnClick));
				this.mbi_ObbenixHelp.TextID = 44;

				this.mbi_MelroVik = new TzMenuItem("Obbenix Online", new EventHandler(this.mbi_MelroVik_OnClick));

				this.mbi_MelroVik.TextID = 45;

				mb_License = new TzMenuItem("Licensing", TzAccessArea.LicenseInfo);
				mb_License.TextID = 55;

				mbi_LicenseInfo = new TzMenuItem("License information");
				mbi_LicenseInfo.Click += new EventHandler(this.mbi_LicenseInfo_Click);
				mbi_LicenseInfo.TextID = 56;

				mbi_UpdateLicense = new TzMenuItem("Update license");
				mbi_UpdateLicense.Click += new EventHandler(this.mbi_UpdateLicense_Click);
				mbi_UpdateLicense.TextID = 57;

				mbi_LicenseEmergency = new TzMenuItem("Emergency");
				mbi_LicenseEmergency.Click += new EventHandler(this.mbi_LicenseEmergency_Click);
				mbi_LicenseEmergency.TextID = 58;

				mbi_LicenseErrors = new TzMenuItem("License errors");
				mbi_LicenseErrors.Click += new EventHandler(this.mbi_LicenseErrors_Click);
				mbi_LicenseErrors.TextID = 65;

				mbi_CheckForUpdates = new TzMenuItem("Check for Updates", TzAccessArea.CheckForUpdates, this.mbi_CheckForUpdates_OnClick);
				mbi_CheckForUpdates.TextID = 67;
				// Shown only when the local installation code equals the server's. When the codes
				// differ, the item stays in the Tools menu but is hidden.
				mbi_CheckForUpdates.Visible = netClient.InstallationCode == netClient.ServerInstallationCode;

				// The caption names the other architecture. In a 64-bit process, CreateText fills
				// "Switch to {0}" with "x86", giving "Switch to x86"; in a 32-bit process it gives
				// "Switch to x64". It shares the CheckForUpdates access area.
				mbi_SwitchVersion = new TzMenuItem(TzLocalization.CreateText(161, "Switch to {0}", Environment.Is64BitProcess ? "x86" : "x64"), TzAccessArea.CheckForUpdates, this.mbi_SwitchVersion_OnClick);

				mbi_ProxySettings = new TzMenuItem("Update Proxy Settings", TzAccessArea.UpdateProxySettings, this.mbi_UpdateSettings_OnClick);
				mbi_ProxySettings.TextID = 89;

				this.mbi_AboutObbenix = new TzMenuItem("About Obbenix...", new EventHandler(this.mbi_AboutObbenix_OnClick));
				this.mbi_AboutObbenix.TextID = 51;

				mb_File.DropDownItems.Add(mbi_Disconnect);
				mb_File.DropDownItems.Add(mbi_RunSecondClient);
				mb_File.DropDownItems.Add(mbi_SwitchToDemoMode);
				mb_File.DropDownItems.Add(mbi_SwitchToLicensedMode);
				// Adding the string "-" makes the ToolStrip create a separator item, so these
				// entries are dividers rather than menu commands.
				mb_File.DropDownItems.Add("-");
				mb_File.DropDownItems.Add(mbi_Import);
				mb_File.DropDownItems.Add(mbi_Export);
				mb_File.DropDownItems.Add("-");
				mb_File.DropDownItems.Add(mbi_Exit);

				// The order of these Add calls is the order the items appear in the submenu.
				// Moving a line reorders the menu.
				mbi_Recalculate.DropDownItems.Add(mbi_CommitDeleted);

				mbi_Recalculate.DropDownItems.Add(mbi_RecalculateBalances);
				mbi_Recalculate.DropDownItems.Add(mbi_FixImportTemplates);
				mbi_Recalculate.DropDownItems.Add(mbi_ConvertInvoices);
				mbi_Recalculate.DropDownItems.Add(mbi_RecalculatePostings);
				mbi_Recalculate.DropDownItems.Add(mbi_RecalculateVATPostings);
				mbi_Recalculate.DropDownItems.Add(mbi_ConvertInvoicesPostings);
				mbi_Recalculate.DropDownItems.Add(mbi_ConvertFreePartyNum);

				mb_Extras.DropDownItems.Add(mbi_ExcelTemplates);

				mb_Extras.DropDownItems.Add(mbi_UserProfile);
				mb_Extras.DropDownItems.Add(mbi_Recalculate);
				mb_Extras.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());

				mb_Extras.DropDownItems.Add(mi_COAMigration);
				mb_Extras.DropDownItems.Add(mi_SageMigration);

				mbi_DatabaseUtilies.DropDownItems.Add(mbi_DatabaseBackup);
				mbi_DatabaseUtilies.DropDownItems.Add(mbi_DatabaseRestore);

				mbi_XMLUtilies.DropDownItems.Add(mbi_XMLBackup);
				mbi_XMLUtilies.DropDownItems.Add(mbi_XMLRestore);

				mbi_Synchronization.DropDownItems.Add(mbi_SynchronizeBanks);
				mbi_Synchronization.DropDownItems.Add(mbi_SynchronizeRates);

				mbi_ReportDesignerLanguage.DropDownItems.Add(mbi_ReportDesignerLanguageEnglish);
				mbi_ReportDesignerLanguage.DropDownItems.Add(mbi_ReportDesignerLanguageGerman);
				mbi_ReportDesignerLanguage.DropDownItems.Add(mbi_ReportDesignerLanguageFrench);
				// The Russian report-designer language is offered only under the ru-RU or uk-UA
				// culture. The item is still created and wired under other cultures; it is just
				// not placed in any menu.
				if(System.Globalization.CultureInfo.CurrentCulture.Name == "ru-RU" || System.Globalization.CultureInfo.CurrentCulture.Name == "uk-UA")
				{
					mbi_ReportDesignerLanguage.DropDownItems.Add(mbi_ReportDesignerLanguageRussian);
				}	

				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoomWholePage);
				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoomPageWidth);
				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoom50);
				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoom100);
				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoom150);
				mbi_ReportZoom.DropDownItems.Add(mbi_ReportZoom300);

				mbi_Reports.DropDownItems.Add(mbi_ReportDesignerLanguage);
				mbi_Reports.DropDownItems.Add(mbi_ReportZoom);

				mbi_Settings.DropDownItems.Add(mbi_Reports);
				mbi_Settings.DropDownItems.Add(mbi_CustomizeFavorites);
				mbi_Settings.DropDownItems.Add(mbi_Schema);
				mbi_Settings.DropDownItems.Add(new ToolStripSeparator());
				mbi_Settings.DropDownItems.Add(mbi_ProxySettings);

				mb_License.DropDownItems.Add(mbi_LicenseInfo);
				mb_License.DropDownItems.Add(mbi_UpdateLicense);
				mb_License.DropDownItems.Add(mbi_LicenseEmergency);
				mb_License.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
				mb_License.DropDownItems.Add(mbi_LicenseErrors);
				mb_License.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
				mb_License.DropDownItems.Add(mbi_UserMobile);

				mbi_Schema.DropDownItems.Add(mbi_SchemaOutlook2003);
				mbi_Schema.DropDownItems.Add(mbi_SchemaSilver);


				mbi_CustomizeFavorites.DropDownItems.Add(mbi_ObbenixMap);

				mb_Tools.DropDownItems.Add(mbi_UserAndGroupAccounts);
				mb_Tools.DropDownItems.Add(new ToolStripSeparator());
				mb_Tools.DropDownItems.Add(mbi_DatabaseUtilies);
				mb_Tools.DropDownItems.Add(mbi_XMLUtilies);
				mb_Tools.DropDownItems.Add(new ToolStripSeparator());
				mb_Tools.DropDownItems.Add(mb_License);
				mb_Tools.DropDownItems.Add(mbi_CheckForUpdates);
				mb_Tools.DropDownItems.Add(mbi_SwitchVersion);
				mb_Tools.DropDownItems.Add(new ToolStripSeparator());
				mb_Tools.DropDownItems.Add(mbi_Automation);
				mb_Tools.DropDownItems.Add(mbi_Synchronization);
				mb_Tools.DropDownItems.Add(mbi_Settings);
				mb_Tools.DropDownItems.Add(new ToolStripSeparator());
				mb_Tools.DropDownItems.Add(mbi_ExternalTools);

				mb_Help.DropDownItems.Add(this.mbi_ObbenixHelp);
				mb_Help.DropDownItems.Add(this.mbi_MelroVik);
				mb_Help.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
				mb_Help.DropDownItems.Add(this.mbi_AboutObbenix);

				// The four top-level menus are appended in the order File, Extras, Tools, Help,
				// and that is the order they appear on the menu bar.
				this.MenuStrip.TextID = 37;
				this.MenuStrip.Items.Add(mb_File);
				this.MenuStrip.Items.Add(mb_Extras);
				this.MenuStrip.Items.Add(mb_Tools);
				this.MenuStrip.Items.Add(mb_Help);



				// A WinForms item can sit in only one collection at a time, so the context menu
				// gets its own copy of the map item. The copy takes text, TextID and CheckOnClick
				// from the original and uses the same click handler. Each copy keeps its own
				// Checked state.
				this.mi_ObbenixMap = new TzMenuItem();
				this.mi_ObbenixMap.Text = mbi_ObbenixMap.Text;
				this.mi_ObbenixMap.TextID = mbi_ObbenixMap.TextID;
				this.mi_ObbenixMap.CheckOnClick = mbi_ObbenixMap.CheckOnClick;
				this.mi_ObbenixMap.Click += new EventHandler(this.mbi_ObbenixMap_Click);

				var cm = new TzContextMenuStrip();
				cm.Items.Add(this.mi_ObbenixMap);
				// Right-clicking the top toolbar panel opens this context menu, which holds only
				// the map toggle.
				this.toolStripContainer.TopToolStripPanel.ContextMenuStrip = cm;

				mbi_UserMobile.Enabled = true;

				bar_Global = new TzToolStrip();
				bar_Global.Name = "bar_Global"; bar_Global.Text = "Global Settings"; bar_Global.TextID = 300;

				bar_Templates = new TzToolStrip();
				bar_Templates.Name = "bar_Templates"; bar_Templates.Text = "Templates";

				bar_Abort = new TzToolStrip();
				bar_Abort.Name = "bar_Abort"; bar_Abort.Text = "Abort";

				bar_Management = new TzBarManagement(this);
				// The management bar starts hidden. After the saved speed links are loaded, its
				// visibility is set from whether it holds any items.
				bar_Management.Name = "bar_Management"; bar_Management.Text = "Management"; bar_Management.Visible = false;
				bar_Management.Changed += new NullEventHandler(this.bar_Management_Changed);

				mbi_ClientSelection = new TzMenuItem("Client Selection");
				mbi_ClientSelection.TextID = 318;
				mbi_ClientSelection.Click += new EventHandler(this.mbi_ClientSelection_Click);

				mbi_RecentClients = new TzMenuItem("Recent Clients");
				mbi_RecentClients.TextID = 82;
				// Recent Clients starts hidden even though it is the first entry in the Client
				// dropdown.
				mbi_RecentClients.Visible = false;

				mbi_ClientNew = new TzMenuItem("New Client");
				mbi_ClientNew.TextID = 304;
				mbi_ClientNew.Click += new EventHandler(this.mbi_ClientNew_Click);

				mbi_ClientProperties = new TzMenuItem("Properties");
				mbi_ClientProperties.TextID = 305;
				mbi_ClientProperties.Click += new EventHandler(this.mbi_ClientProperties_Click);

				mbi_ImportToClient = new TzMenuItem("Import to client", TzAccessArea.Import);
				mbi_ImportToClient.TextID = 120;

				mbi_ClientVerify = new TzMenuItem("Verify Client");
				mbi_ClientVerify.TextID = 85;
				mbi_ClientVerify.Click += new EventHandler(this.mbi_ClientVerify_Click);

				mbi_ClientDelete = new TzMenuItem("Delete Client");
				mbi_ClientDelete.TextID = 306;
				mbi_ClientDelete.Click += new EventHandler(this.mbi_ClientDelete_Click);

				mbi_ClientsSeparator = new ToolStripSeparator();

				mbi_SetDefaults = new TzMenuItem("Set Defaults");
				mbi_SetDefaults.TextID = 81;
				mbi_SetDefaults.Click += new EventHandler(this.mbi_SetDefaults_Click);

                TzMenuItem manageToolStripMenuItem = new TzMenuItem();
                manageToolStripMenuItem.Name = "manageToolStripMenuItem";
                TzLocalization.Localize(manageToolStripMenuItem, "ID_MANAGE_CLIENT_DOCS");
                // Keeps at most one client-documents window. An open one is activated; otherwise a
                // new one is created, owned by the containing form, and shown with the document
                // service. The Closed hook clears the field so the next click creates a new
                // window.
                manageToolStripMenuItem.Click += (object s, EventArgs e) => {
                    if (_formClientDocuments != null)
                    {
                        _formClientDocuments.Activate();
                    }
                    else
                    {
                        _formClientDocuments = new TzFormClientDocuments();
                        _formClientDocuments.Owner = FindForm();
                        _formClientDocuments.Closed += new EventHandler((sender, args) => { _formClientDocuments = null; });
                        // _uiDocumentService is read when the item is clicked, not when this
                        // lambda is built. Assigning the service at the end of InitMode therefore
                        // still gives these handlers a value for clicks made after initialisation.
                        _formClientDocuments.Show(_uiDocumentService);
                    }
                };

                var uploadDocumentToolStripMenuItem = new TzMenuItem();
                uploadDocumentToolStripMenuItem.Name = "uploadDocumentToolStripMenuItem";
                TzLocalization.Localize(uploadDocumentToolStripMenuItem, "ID_UPLOAD_MANDATE_DOC");
                uploadDocumentToolStripMenuItem.Click += async (object s, EventArgs e) => {
                    // The callback sets IsMandate on each document being uploaded, so this entry
                    // stores uploads as mandate documents.
                    await _uiDocumentService.UploadDocuments(false, null, doc => doc.IsMandate = true);
                };

                var openDocumentToolStripMenuItem = new TzMenuItem();
                openDocumentToolStripMenuItem.Name = "openDocumentToolStripMenuItem";
                TzLocalization.Localize(openDocumentToolStripMenuItem, "ID_OPEN_MANDATE_DOC");
                openDocumentToolStripMenuItem.Click += async (object s, EventArgs e) => {
                    // A null result from LoadDocuments ends the handler without any message.
                    var docs = await _uiDocumentService.LoadDocuments(null);
                    if (docs == null) return;

                    // Takes the first document flagged IsMandate, so only one is opened even if
                    // several are flagged. With none, an information box shows the localised text
                    // formatted with the current client name.
                    var mandateDoc = docs.Where(doc => doc.IsMandate).FirstOrDefault();
                    if (mandateDoc == null)
                    {
                        System.Windows.Forms.MessageBox.Show(this,
                            string.Format(TzLocalization.Localize("ID_CLIENT_NOT_HAVE_MANDATE_DOC"), netClient.ClientName),
                                TzLocalization.Localize("ID_OPEN_MANDATE_DOC"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        await _uiDocumentService.OpenDocuments(new[] { mandateDoc });
                    }
                };

                this.mbi_ClientDocuments = new TzMenuItem("Client documents");
                TzLocalization.Localize(this.mbi_ClientDocuments, "ID_CLIENT_DOCUMENTS");
                this.mbi_ClientDocuments.DropDownItems.AddRange(new ToolStripItem[] {
                    manageToolStripMenuItem,
                    new ToolStripSeparator(),
                    uploadDocumentToolStripMenuItem,
                    openDocumentToolStripMenuItem
                });

                tlb_Client = new TzToolStripDropDownButton("Client"); tlb_Client.TextID = 301;
				tlb_Client.DropDownItems.AddRange(new ToolStripItem[] {	mbi_RecentClients,
					new System.Windows.Forms.ToolStripSeparator(),
					mbi_ImportToClient,
					new System.Windows.Forms.ToolStripSeparator(),
					mbi_ClientNew,
					mbi_ClientProperties,
					mbi_ClientVerify,
					mbi_ClientDelete,
					mbi_ClientsSeparator,
					mbi_SetDefaults,
                    this.mbi_ClientDocuments
                });

				tcb_Clients = new TzClientToolStripComboBox();
				tcb_Clients.AutoSize = false;
				tcb_Clients.Width = 200;
				// The combo and its dropdown list are both fixed at 200 pixels with AutoSize off.
				// The fiscal-year and VAT-period combos below use 64.
				tcb_Clients.ComboBox.DropDownWidth = 200;

				mbi_FiscalYearNew = new TzMenuItem("New Fiscal Year");
				mbi_FiscalYearNew.TextID = 307;
				mbi_FiscalYearNew.Click += new EventHandler(this.mbi_FiscalYearNew_Click);

				mbi_FiscalYearProperties = new TzMenuItem("Properties");
				mbi_FiscalYearProperties.TextID = 77;
				mbi_FiscalYearProperties.Click += new EventHandler(this.mbi_FiscalYearProperties_Click);

				mbi_FiscalYearDelete = new TzMenuItem("Delete Fiscal Year");
				mbi_FiscalYearDelete.TextID = 308;
				mbi_FiscalYearDelete.Click += new EventHandler(this.mbi_FiscalYearDelete_Click);

				tlb_FiscalYear = new TzToolStripDropDownButton("Fiscal Year"); tlb_FiscalYear.TextID = 302;
				// The balance carry-forward backposting item is placed in the Fiscal Year dropdown
				// rather than in the Recalculate menu.
				tlb_FiscalYear.DropDownItems.AddRange(new ToolStripItem[] {	mbi_FiscalYearNew,
					mbi_FiscalYearProperties,
					mbi_FiscalYearDelete,
					new System.Windows.Forms.ToolStripSeparator(),
					mbi_CreatebackPostingsBalanceCF
				});

				tcb_FiscalYears = new TzToolStripComboBox();
				tcb_FiscalYears.AutoSize = false;
				tcb_FiscalYears.Width = 64;
				tcb_FiscalYears.ComboBox.DropDownWidth = 64;

				mbi_VATPeriodNew = new TzMenuItem("New VAT Period");
				mbi_VATPeriodNew.TextID = 309;
				mbi_VATPeriodNew.Click += new EventHandler(this.mbi_VATPeriodNew_Click);

				mbi_VATPeriodEdit = new TzMenuItem("Edit VAT Period");
				mbi_VATPeriodEdit.TextID = 93;
				mbi_VATPeriodEdit.Click += new EventHandler(this.mbi_VATPeriodEdit_Click);

				mbi_VATPeriodDelete = new TzMenuItem("Delete VAT Period");
				mbi_VATPeriodDelete.TextID = 310;
				mbi_VATPeriodDelete.Click += new EventHandler(this.mbi_VATPeriodDelete_Click);

				mbi_VATPeriodSave = new TzMenuItem("Save VAT Period");
				mbi_VATPeriodSave.TextID = 317;
				mbi_VATPeriodSave.Click += new EventHandler(this.mbi_VATPeriodSave_Click);

				tdb_VATPeriod = new TzToolStripDropDownButton("VAT Period"); tdb_VATPeriod.TextID = 303;
				// The VAT-period dropdown also carries mbi_RecalculateVATPostingsPercent, which is
				// not added to the Recalculate menu.
				tdb_VATPeriod.DropDownItems.AddRange(new ToolStripItem[] {	mbi_VATPeriodNew,
					mbi_VATPeriodEdit,
					mbi_VATPeriodDelete,
					new System.Windows.Forms.ToolStripSeparator(),
					mbi_VATPeriodSave,
					mbi_RecalculateVATPostingsPercent
				});

				tcb_VATPeriods = new TzToolStripComboBox();
				tcb_VATPeriods.AutoSize = false;
				tcb_VATPeriods.Width = 64;
				tcb_VATPeriods.ComboBox.DropDownWidth = 64;

				btn_Abort = new TzToolStripButton();
				btn_Abort.ToolTipText = "Use Ctrl+Break to break process";
				btn_Abort.TextID = 63;
				btn_Abort.DisplayStyle = ToolStripItemDisplayStyle.Image;
				btn_Abort.AutoSize = false;
				btn_Abort.ImageScaling = ToolStripItemImageScaling.None;
				btn_Abort.Image = Resources.stop;
				// The abort button starts disabled and shows only its image; its text reaches the
				// user only through the tooltip.
				btn_Abort.Enabled = false;

				tpb_Progress = new ToolStripProgressBar();
				// The marquee speed takes effect only if Style is later switched to Marquee; with
				// Blocks the bar shows a plain value.
				tpb_Progress.MarqueeAnimationSpeed = 50;
				tpb_Progress.AutoSize = false;
				tpb_Progress.Style = ProgressBarStyle.Blocks;
				tpb_Progress.Width = 64;
				// The height is tied to the status strip minus 4 pixels, so together with the
				// 2-pixel padding the bar fits inside the strip.
				tpb_Progress.Height = statusStrip.Height - 4;
				tpb_Progress.Padding = new Padding(2, 2, 2, 2);

				bar_Global.Items.AddRange(new ToolStripItem[] {tlb_Client,
					tcb_Clients,
					new ToolStripSeparator(),
					tlb_FiscalYear,
					tcb_FiscalYears,
					new ToolStripSeparator(),
					tdb_VATPeriod,
					tcb_VATPeriods});

				mbi_TemplateEdit = new TzMenuItem("Edit Templates"); mbi_TemplateEdit.TextID = 535038;
				mbi_TemplateEdit.Click += new EventHandler(this.mbi_TemplateEdit_Click);


				tdb_Templates = new TzToolStripDropDownButton();
				tdb_Templates.Text = "Templates";
				tdb_Templates.TextID = 117504;
				tdb_Templates.DropDownItems.AddRange(new ToolStripItem[] {mbi_TemplateEdit});

				tcb_Templates = new TzTemplateToolStripComboBox();
				tcb_Templates.SelectedItemChanged += new EventHandler(this.tcb_Templates_SelectedItemChanged);

				bar_Templates.Items.AddRange(new ToolStripItem[] { tdb_Templates, tcb_Templates});
				bar_Abort.Items.AddRange(new ToolStripItem[] { btn_Abort });

				// Each bar is added before the Location lines below, which read the Right and
				// Bottom of earlier bars.
				AddBar(bar_Global);
				AddBar(bar_Templates);
				AddBar(bar_Abort);
				AddBar(bar_Management);

				// Global, Templates and Abort sit side by side one pixel below the menu strip,
				// each starting at the previous bar's right edge. Management goes on the next row
				// under Global. Changing a bar's width shifts the bars to its right.
				bar_Global.Location = new Point(0, menuStrip.Bottom + 1);
				bar_Templates.Location = new Point(bar_Global.Right, menuStrip.Bottom + 1);
				bar_Abort.Location = new Point(bar_Templates.Right, menuStrip.Bottom + 1);
				bar_Management.Location = new Point(0, bar_Global.Bottom + 1);

				this.StatusStrip.TextID = 600; this.StatusStrip.Name = "StatusBar"; this.StatusStrip.AutoSize = true;

				this.sbi_OnlineServices = new OnlineServicesToolStripStatusItem();
				this.sbi_OnlineServices.Padding = new Padding(10, 0, 10, 0);

				this.sbi_Server = new TzToolStripStatusItem("Server");
				this.sbi_Server.Value = netClient.ServerAddress; sbi_Server.Width = 140;
				sbi_Server.TextID = 601; sbi_Server.Padding = new Padding(10, 0, 10, 0);

				// With SSL, the server item shows an SSL icon and gets a click handler. Without
				// SSL it shows text only and has no click handler.
				if (netClient.IsSSL)
				{
					this.sbi_Server.Image = TzTypesSettings.SSL.ToBitmap();
					this.sbi_Server.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					this.sbi_Server.Click += new EventHandler(this.sbi_Server_Click);
				}
				else
					this.sbi_Server.DisplayStyle = ToolStripItemDisplayStyle.Text;

				warningSeparator = new ToolStripSeparator();
				warningSeparator.Visible = false;
				// The new warnings button is stored with an atomic exchange instead of a plain
				// assignment. It starts hidden with its separator, and its Tag holds
				// this.actionHandlers.
				Interlocked.Exchange(ref sbi_Warnings, new ToolStripDropDownButton());
				sbi_Warnings.Image = Resources.warning.ToBitmap();
				sbi_Warnings.DisplayStyle = ToolStripItemDisplayStyle.Image;
				sbi_Warnings.Text = TzLocalization.Localize("Warnings");
				sbi_Warnings.Width = 140; sbi_Warnings.Padding = new Padding(10, 0, 10, 0); sbi_Warnings.Visible = false;
				sbi_Warnings.Tag = this.actionHandlers;
				sbi_Warnings.Click += new EventHandler(this.sbi_Warnings_Click);

				this.sbi_User = new TzToolStripStatusItem("User");
				// Shows the trimmed account name. Clicking it runs the same handler as the User
				// Profile menu item.
				this.sbi_User.Value = netClient.UserAccount["name"].StringTrimValue; sbi_User.Width = 240;
				sbi_User.TextID = 602; sbi_User.Padding = new Padding(10, 0, 10, 0);
				sbi_User.Click += new EventHandler(this.mbi_UserProfile_OnItemClick);

				this.sbi_Cmd = new TzToolStripStatusItem("Command");
				sbi_Cmd.Width = 240; sbi_Cmd.TextID = 603; sbi_Cmd.Padding = new Padding(10, 0, 10, 0);

				this.sbi_Size = new TzToolStripStatusItem("Size");
				sbi_Size.Width = 120; sbi_Size.TextID = 605; sbi_Size.Padding = new Padding(10, 0, 10, 0);

				this.sbi_Time = new TzToolStripStatusItem("Time");
				this.sbi_Time.Width = 120; sbi_Time.TextID = 604; sbi_Time.Padding = new Padding(10, 0, 10, 0);

                sbi_Notification = new NotificationControl();
                sbi_Notification.Width = 120;
                sbi_Notification.Padding = new Padding(4, 0, 4, 0);
                sbi_Notification.Expanded += sbi_Notification_Expanded;
                sbi_Notification.Collapsed += sbi_Notification_Collapsed;

                sbi_Rows = new TzToolStripStatusItem("Rows");
                // The row-count item and its separator start hidden.
                sbi_Rows.Width = 240; sbi_Rows.TextID = 606; sbi_Rows.Text = "Rows count"; sbi_Rows.Visible = false; sbi_Rows.Padding = new Padding(10, 0, 10, 0);
				sbi_separatorRows=new ToolStripSeparator();
				sbi_separatorRows.Visible = false;

				this.sbl_Version = new ToolStripStatusLabel();
				this.sbl_Version.TextAlign = ContentAlignment.MiddleRight;
				this.sbl_Version.LinkBehavior = LinkBehavior.NeverUnderline;
				this.sbl_Version.Padding = new Padding(10, 0, 0, 0);
				// Spring makes the version label take the remaining width of the strip, and its
				// text is right-aligned, so the version sits at the far right. IsLink gives it
				// link styling, and LinkBehavior turns off the underline.
				this.sbl_Version.Spring = true;
				this.sbl_Version.IsLink = true;
				this.sbl_Version.Click += new EventHandler(this.sbl_Version_Click);

				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.sbi_OnlineServices);
				this.StatusStrip.Items.Add(this.warningSeparator);
				this.StatusStrip.Items.Add(this.sbi_Warnings);
				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.sbi_Server);
				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.sbi_User);
				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.sbi_Notification);
				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.tpb_Progress);
				// The command, size and time items are created in every mode but added to the
				// status strip only in debug mode.
				if (TzTypesSettings.isDebugMode)
				{
					this.StatusStrip.Items.Add(new ToolStripSeparator());
					this.StatusStrip.Items.Add(this.sbi_Cmd);
					this.StatusStrip.Items.Add(new ToolStripSeparator());
					this.StatusStrip.Items.Add(this.sbi_Size);
					this.StatusStrip.Items.Add(new ToolStripSeparator());
					this.StatusStrip.Items.Add(this.sbi_Time);
				}
				this.StatusStrip.Items.Add(this.sbi_separatorRows);
				this.StatusStrip.Items.Add(this.sbi_Rows);
				this.StatusStrip.Items.Add(new ToolStripSeparator());
				this.StatusStrip.Items.Add(this.sbl_Version);

				// Runs after sbl_Version has been created and added to the strip.
				FillVersion();

				// Both image lists hold the same ten images in the same order. Index i is used by
				// the i-th navigation button below: 0 for Client through 9 for ReportingSystem.
				// Inserting or reordering an image shifts every button after it.
				m_LargeImages = ImageListExtentions.Create();
				m_LargeImages.ImageSize = new Size(24, 24);
				m_LargeImages.Images.Add(Resources.NavClient);
				m_LargeImages.Images.Add(Resources.NavMasterData);
				m_LargeImages.Images.Add(Resources.NavCOA);
				m_LargeImages.Images.Add(Resources.NavPartyAddress);
				m_LargeImages.Images.Add(Resources.NavGeneralLedger);
				m_LargeImages.Images.Add(Resources.NavReceivables);
				m_LargeImages.Images.Add(Resources.NavPayables);
				m_LargeImages.Images.Add(Resources.NavConsolidation);
				m_LargeImages.Images.Add(Resources.NavBudget);
				m_LargeImages.Images.Add(Resources.NavSystemReporting);

				m_SmallImages = ImageListExtentions.Create();
				m_SmallImages.ImageSize = new Size(16, 16);
				m_SmallImages.Images.Add(Resources.NavClient);
				m_SmallImages.Images.Add(Resources.NavMasterData);
				m_SmallImages.Images.Add(Resources.NavCOA);
				m_SmallImages.Images.Add(Resources.NavPartyAddress);
				m_SmallImages.Images.Add(Resources.NavGeneralLedger);
				m_SmallImages.Images.Add(Resources.NavReceivables);
				m_SmallImages.Images.Add(Resources.NavPayables);
				m_SmallImages.Images.Add(Resources.NavConsolidation);
				m_SmallImages.Images.Add(Resources.NavBudget);
				m_SmallImages.Images.Add(Resources.NavSystemReporting);

				// Each navigation button receives its mode, the matching large and small image, a
				// license group and a group access area. The panes added to its Items appear in
				// insertion order.
				this.nbb_Client = new UINavigationBarButton(ModeActionEnum.Client, this.m_LargeImages.Images[0], this.m_SmallImages.Images[0], TzLicenseGroupType.Client, TzGroupAccessArea.Client);
				this.item_Client = new TzClientNavPane(this);

				this.item_FiscalYear = new TzFiscalYearNavPane(this);

				// Report panes take a mode, license item, access area, report group, report type
				// and help topic. All of them here pass TzReportType.Undefined.
				this.item_ClientReport = new TzReportNavPane(this, ModeActionEnum.ClientReportMode, TzLicenseItemType.ClientReport, TzAccessArea.ClientReport, TzReportGroup.ClientReport, TzReportType.Undefined, TzHelpTopic.ReportingClients);

				this.nbb_Client.Items.Add(this.item_Client);
				this.nbb_Client.Items.Add(this.item_FiscalYear);
				this.nbb_Client.Items.Add(this.item_ClientReport);

				this.nbb_MasterData = new UINavigationBarButton(ModeActionEnum.MasterData, this.m_LargeImages.Images[1], this.m_SmallImages.Images[1], TzLicenseGroupType.MasterData, TzGroupAccessArea.MasterData);

				this.item_MD = new TzMasterDataNavPane(this, TzHelpTopic.MasterData);

				this.item_MDReport = new TzReportNavPane(this, ModeActionEnum.MDReportMode, TzLicenseItemType.MasterDataReport, TzAccessArea.ReportMD, TzReportGroup.MasterData, TzReportType.Undefined, TzHelpTopic.Reporting);

				this.nbb_MasterData.Items.Add(this.item_MD);
				this.nbb_MasterData.Items.Add(this.item_MDReport);

				this.nbb_COA = new UINavigationBarButton(ModeActionEnum.COA, this.m_LargeImages.Images[2], this.m_SmallImages.Images[2], TzLicenseGroupType.COA, TzGroupAccessArea.COA);
				this.item_COA = new Action.ChartOfAccounts.TzCOANavPane(this);

                this.item_CostCenter = new TzCostCenterNavPane(this);

				this.item_Project = new TzProjectNavPane(this);

				this.item_COAReport = new TzReportNavPane(this, ModeActionEnum.COAReportMode, TzLicenseItemType.COAReport, TzAccessArea.ReportCOA, TzReportGroup.COA, TzReportType.Undefined, TzHelpTopic.ReportingCOA);
				this.nbb_COA.Items.Add(this.item_COA);
				this.nbb_COA.Items.Add(this.item_CostCenter);
				this.nbb_COA.Items.Add(this.item_Project);
				this.nbb_COA.Items.Add(this.item_COAReport);

				this.nbb_PartyAddress = new UINavigationBarButton(ModeActionEnum.PartyAddress, this.m_LargeImages.Images[3], this.m_SmallImages.Images[3], TzLicenseGroupType.PartyAddress, TzGroupAccessArea.PartyAddress);

				this.item_Party = new TzPartyNavPane(this, TzPartyViewDefaultState.Party, TzAccessArea.StreamingEnginePartyAddress, TzHelpTopic.PartyAndAddresses);
				this.item_PartyCourseOfBusiness = new TzCourseOfBusinessNavPane(this, TzPartyViewDefaultState.Party, TzAccessArea.StreamingEnginePartyAddress, TzHelpTopic.CourseOfBusiness);
				this.item_PartyReport = new TzReportNavPane(this, ModeActionEnum.PartyReportMode, TzLicenseItemType.PartyAddressReport, TzAccessArea.ReportPartyAddress, TzReportGroup.PartyAddress, TzReportType.Undefined, TzHelpTopic.ReportingPartyAddress);

				this.nbb_PartyAddress.Items.Add(this.item_Party);
				this.nbb_PartyAddress.Items.Add(this.item_PartyCourseOfBusiness);
				this.nbb_PartyAddress.Items.Add(this.item_PartyReport);

				this.nbb_GeneralLedger = new UINavigationBarButton(ModeActionEnum.GeneralLedger, this.m_LargeImages.Images[4], this.m_SmallImages.Images[4], TzLicenseGroupType.GeneralLedger, TzGroupAccessArea.GeneralLedger);

				this.item_GeneralTransaction = new Action.GeneralLedger.TzGeneralLedgerNavPane(this);

				this.item_MoneyTransaction = new Action.GeneralLedger.TzMoneyNavPane(this);

				this.item_Reconciliation = new Action.GeneralLedger.TzReconciliationNavPane(this);

				this.item_ValuationFCAccounts = new Action.GeneralLedger.TzValuationFCAccountsNavPane(this);

				this.item_RecurrentTransaction = new Action.GeneralLedger.TzRecurrentTransactionNavPane(this);

				this.item_StandingOrder = new Action.GeneralLedger.TzStandingOrderNavPane(this);

				this.item_BalanceSheet = new Action.GeneralLedger.TzBalanceSheetNavPane(this);

				this.item_GLReport = new TzReportNavPane(this, ModeActionEnum.GLReportMode, TzLicenseItemType.GeneralLedgerReport, TzAccessArea.ReportGL, TzReportGroup.GeneralLedger, TzReportType.Undefined, TzHelpTopic.ReportingGeneralLedger);

				this.nbb_GeneralLedger.Items.Add(this.item_GeneralTransaction);
				this.nbb_GeneralLedger.Items.Add(this.item_MoneyTransaction);
				this.nbb_GeneralLedger.Items.Add(this.item_Reconciliation);
				this.nbb_GeneralLedger.Items.Add(this.item_ValuationFCAccounts);
				this.nbb_GeneralLedger.Items.Add(this.item_RecurrentTransaction);
				this.nbb_GeneralLedger.Items.Add(this.item_StandingOrder);
				this.nbb_GeneralLedger.Items.Add(this.item_BalanceSheet);
				this.nbb_GeneralLedger.Items.Add(this.item_GLReport);

				this.nbb_Receivables = new UINavigationBarButton(ModeActionEnum.Receivables, this.m_LargeImages.Images[5], this.m_SmallImages.Images[5], TzLicenseGroupType.Receivables, TzGroupAccessArea.Receivables);

				this.item_DebtorInvoice = new Action.TzInvoiceNavPane(this, TzDataViewEnum.DebtorInvoice, TzLicenseItemType.Invoicing, TzAccessArea.StreamingEngineInvoicing, TzHelpTopic.Invoices);
				this.item_DebtorManualPayment = new TzManualPaymentNavPane(this, TzDataViewEnum.DebtorManualPayment, TzLicenseItemType.ManualPayments, TzAccessArea.StreamingEngineManualPayments, TzHelpTopic.ManualPayment);
				this.item_DebtorPaymentRun = new TzPaymentRunNavPane(this, TzDataViewEnum.DebtorPaymentRun, TzLicenseItemType.PaymentRuns, TzAccessArea.StreamingEnginePaymentRuns, TzHelpTopic.PaymentRun);
				this.item_DebtorPaymentOrder = new TzPaymentOrderNavPane(this, TzDataViewEnum.DebtorPaymentOrder, TzLicenseItemType.PaymentRuns, TzAccessArea.PaymentOrders, TzHelpTopic.PaymentOrders);
				this.item_PaymentESR = new TzESRPaymentNavPane(this);
				this.item_Reminder = new TzReminderNavPane(this);
				this.item_DebtorParty = new TzPartyNavPane(this, TzPartyViewDefaultState.Debtor, TzAccessArea.StreamingEnginePartyAddressDeAr, TzHelpTopic.DebtorPartyAndAddresses);
				this.item_DebtorCourseOfBusiness = new TzCourseOfBusinessNavPane(this, TzPartyViewDefaultState.Debtor, TzAccessArea.StreamingEnginePartyAddress, TzHelpTopic.DebtorCourseOfBusiness);

				this.item_DebtorReport = new TzReportNavPane(this, ModeActionEnum.ReceivablesReportMode, TzLicenseItemType.ReceivablesReport, TzAccessArea.ReportReceivables, TzReportGroup.StandardReceivables, TzReportType.Undefined, TzHelpTopic.ReportingReceivables);
				this.nbb_Receivables.Items.Add(this.item_DebtorInvoice);
				this.nbb_Receivables.Items.Add(this.item_DebtorManualPayment);
				this.nbb_Receivables.Items.Add(this.item_DebtorPaymentRun);
				this.nbb_Receivables.Items.Add(this.item_DebtorPaymentOrder);
				this.nbb_Receivables.Items.Add(this.item_PaymentESR);
				this.nbb_Receivables.Items.Add(this.item_Reminder);
				this.nbb_Receivables.Items.Add(this.item_DebtorParty);
				this.nbb_Receivables.Items.Add(this.item_DebtorCourseOfBusiness);
				this.nbb_Receivables.Items.Add(this.item_DebtorReport);

				this.nbb_Payables = new UINavigationBarButton(ModeActionEnum.Payables, this.m_LargeImages.Images[6], this.m_SmallImages.Images[6], TzLicenseGroupType.Payables, TzGroupAccessArea.Payables);

				this.item_CreditorInvoice = new Action.TzInvoiceNavPane(this, TzDataViewEnum.CreditorInvoice, TzLicenseItemType.PayablesInvoicing, TzAccessArea.StreamingEngineInvoicingPayables, TzHelpTopic.CreditorInvoices);
				this.item_CreditorManualPayment = new TzManualPaymentNavPane(this, TzDataViewEnum.CreditorManualPayment, TzLicenseItemType.PayablesManualPayments, TzAccessArea.StreamingEngineManualPaymentsPayables, TzHelpTopic.CreditorManualPayment);
				this.item_CreditorPaymentRun = new TzPaymentRunNavPane(this, TzDataViewEnum.CreditorPaymentRun, TzLicenseItemType.PayablesPaymentRuns, TzAccessArea.StreamingEnginePaymentRunsPayables, TzHelpTopic.CreditorPaymentRun);
				this.item_CreditorPaymentOrder = new TzPaymentOrderNavPane(this, TzDataViewEnum.CreditorPaymentOrder, TzLicenseItemType.PayablesPaymentRuns, TzAccessArea.PaymentOrdersPayables, TzHelpTopic.CreditorPaymentOrders);
				this.item_CreditorParty = new TzPartyNavPane(this, TzPartyViewDefaultState.Creditor, TzAccessArea.StreamingEnginePartyAddressCrAp, TzHelpTopic.CreditorPartyAndAddresses);
				this.item_CreditorCourseOfBusiness = new TzCourseOfBusinessNavPane(this, TzPartyViewDefaultState.Creditor, TzAccessArea.StreamingEnginePartyAddress, TzHelpTopic.CreditorCourseOfBusiness);

				this.item_CreditorReport = new TzReportNavPane(this, ModeActionEnum.PayablesReportMode, TzLicenseItemType.PayablesReport, TzAccessArea.ReportPayables, TzReportGroup.StandardPayables, TzReportType.Undefined, TzHelpTopic.ReportingPayables);
				this.nbb_Payables.Items.Add(this.item_CreditorInvoice);
				this.nbb_Payables.Items.Add(this.item_CreditorManualPayment);
				this.nbb_Payables.Items.Add(this.item_CreditorPaymentRun);
				this.nbb_Payables.Items.Add(this.item_CreditorPaymentOrder);
				this.nbb_Payables.Items.Add(this.item_CreditorParty);
				this.nbb_Payables.Items.Add(this.item_CreditorCourseOfBusiness);
				this.nbb_Payables.Items.Add(this.item_CreditorReport);

				this.nbb_Consolidation = new UINavigationBarButton(ModeActionEnum.Consolidation, this.m_LargeImages.Images[7], this.m_SmallImages.Images[7], TzLicenseGroupType.Consolidation, TzGroupAccessArea.Consolidation);

				this.item_Consolidation = new TzConsolidationNavPane(this);
				// The consolidation report pane is built with None for license item, access area
				// and report group. Only its mode and help topic are specific.
				this.item_ConsolidationReport = new TzReportNavPane(this, ModeActionEnum.ConsolidationReportMode, TzLicenseItemType.None, TzAccessArea.None, TzReportGroup.None, TzReportType.Undefined, TzHelpTopic.ReportingConsolidation);
				this.nbb_Consolidation.Items.Add(this.item_Consolidation);
				this.nbb_Consolidation.Items.Add(this.item_ConsolidationReport);

				this.nbb_Budgeting = new UINavigationBarButton(ModeActionEnum.Budgeting, this.m_LargeImages.Images[8], this.m_SmallImages.Images[8], TzLicenseGroupType.Budget, TzGroupAccessArea.Budgeting);

				this.item_Budget = new Action.Budget.TzBudgetNavPane(this);
				this.item_Budget.HelpTopic = TzHelpTopic.Budget;
				this.item_BudgetReport = new TzReportNavPane(this, ModeActionEnum.BudgetReportMode, TzLicenseItemType.BudgetReport, TzAccessArea.ReportBudget, TzReportGroup.Budget, TzReportType.Undefined, TzHelpTopic.Reporting);
				this.nbb_Budgeting.Items.Add(this.item_Budget);
				this.nbb_Budgeting.Items.Add(this.item_BudgetReport);

				this.nbb_ReportingSystem = new UINavigationBarButton(ModeActionEnum.ReportingSystem, this.m_LargeImages.Images[9], this.m_SmallImages.Images[9], TzLicenseGroupType.ReportingSystem, TzGroupAccessArea.ReportingSystem);
				this.item_Report = new TzReportNavPane(this, ModeActionEnum.ReportMode, TzLicenseGroupType.ReportingSystem, TzAccessArea.ReportSystem, TzReportGroup.System, TzReportType.Undefined, TzHelpTopic.ReportingSystem);

                this.item_FCRFormulas = new Action.FCRFormulas.TzMISNavPane(this);
				this.nbb_ReportingSystem.Items.Add(this.item_Report);
				this.nbb_ReportingSystem.Items.Add(this.item_FCRFormulas);

				// The navigation bar shows the buttons in the order of these AddButton calls.
				this.AddButton(this.nbb_Client);
				this.AddButton(this.nbb_MasterData);
				this.AddButton(this.nbb_COA);
				this.AddButton(this.nbb_PartyAddress);
				this.AddButton(this.nbb_GeneralLedger);
				this.AddButton(this.nbb_Receivables);
				this.AddButton(this.nbb_Payables);
				this.AddButton(this.nbb_Consolidation);
				this.AddButton(this.nbb_Budgeting);
				this.AddButton(this.nbb_ReportingSystem);
			}
			finally {
				this.EndUpdate();
			}

			// These handlers are attached after EndUpdate, so no change made while the controls
			// were being built reaches them.
			this.btn_Abort.Click += new EventHandler(this.btn_Abort_Click);

			this.tcb_VATPeriods.SelectedItemChanged += new EventHandler(this.tcb_VATPeriods_SelectedItemChanged);
			this.tcb_FiscalYears.SelectedItemChanged += new EventHandler(this.tcb_FiscalYears_SelectedItemChanged);
			// The client combo is hooked through SelectedIndexChanged, while the fiscal-year and
			// VAT-period combos use SelectedItemChanged.
			this.tcb_Clients.SelectedIndexChanged += new EventHandler(this.tcb_Clients_SelectedItemChanged);

			netClient.OnReadData += new QueryEventHandler(this.Manager_OnReadData);
			netClient.OnSendData += new QueryEventHandler(this.Manager_OnSendData);
			netClient.OnWaitData += new TimeSpanEventHandler(this.Manager_OnWaitData);

			// The access manager is a singleton, so through this delegate it keeps a reference to
			// this window for as long as the subscription stands.
			TzAccessManager.Instance.AccessUpdated += new NullEventHandler(this.AccessManager_AccessUpdated);

			if (netClient.UserCfg != null)
			{
				// UI settings are loaded and the tree map is built before the loops below, because
				// every non-report speed link and favourite page is resolved through
				// obbenixTreeMap.FindLink.
				netClient.UserCfg.UISettings.Load();

				obbenixTreeMap.CreateMap(this);

				foreach (SpeedLinkItem speedItem in netClient.UserCfg.SpeedLinks)
				{
					ISpeedLink speedLink = null;

					// A Mode containing '|' is split into parts. For example, "ReportLink|a|b"
					// gives three parts; the first equals the ReportLink enum name, so a
					// TzReportLink is built from all three. Any other first part leaves speedLink
					// null, and the entry is skipped.
					if (speedItem.Mode.Contains("|"))
					{
						try
						{
							string[] speed = speedItem.Mode.Split('|');
							if (speed[0] == ModeActionEnum.ReportLink.ToString())
							{
								speedLink = new TzReportLink(speed);
							}
						}
						catch (Exception ex)
						{
							// Errors while building a report link are swallowed. Only debug mode
							// shows a message; otherwise the entry is just skipped.
							if (TzTypesSettings.isDebugMode)
							{
								System.Windows.Forms.MessageBox.Show("DEBUG: " + ex.Message);
							}
						}
					}
					else
					{
						speedLink = this.obbenixTreeMap.FindLink(speedItem.Mode);
					}

					if (speedLink != null)
					{
						ToolStripItem speedItemNew = bar_Management.AddSpeedLink(speedLink);
						// A non-empty saved caption replaces the link's default text. The returned
						// item is cast with 'as', so it must implement ILocItem or the assignment
						// throws NullReferenceException.
						if (!string.IsNullOrEmpty(speedItem.Caption))
						{
							(speedItemNew as ILocItem).TextID = 0;
							(speedItemNew as ILocItem).Text = speedItem.Caption;
						}
					}
				}

				foreach (SpeedLinkItem pageItem in netClient.UserCfg.FavoritePages)
				{
					// Favourite pages whose Mode is not found in the map are dropped without
					// notice. Found ones carry the saved caption as UserCaption.
					var page = obbenixTreeMap.FindLink(pageItem.Mode);
					if (page != null)
					{
						var favPage = new UIFavoritePage(page);
						favPage.UserCaption = pageItem.Caption;
						this.DataPane.AddFavoritePage(favPage);
					}
				}

				this.DataPane.ShowFavoriteIcons = netClient.UserCfg.ShowFavoriteIcons;
				this.bar_Management.ShowSpeedLinkIcons = netClient.UserCfg.ShowSpeedLinkIcons;
			}

			// The bar is shown only if at least one speed link was added. With no user config or
			// no resolvable links, it stays hidden.
			bar_Management.Visible = bar_Management.Items.Count > 0;

			this.pictureBox = new ObbenixLogoControl();
			this.pictureBox.Location = new Point(0, 0);
			this.pictureBox.Size = DataPaneSize;
			this.pictureBox.Dock = DockStyle.Fill;
			this.btn_Map = new TzButton();
			// The map button is placed 100 pixels from the right and 28 from the bottom of the
			// logo pane and anchored there. With an 800×600 pane it sits at (700, 572).
			this.btn_Map.Location = new Point(this.pictureBox.Width - 100, this.pictureBox.Height - 28);
			this.btn_Map.Size = new Size(96, 24);
			this.btn_Map.Anchor = (((AnchorStyles.Bottom)
									   | AnchorStyles.Right)
				   );
			this.btn_Map.Text = "Obbenix Map";
			this.btn_Map.TextID = 810;
			this.btn_Map.Click += new EventHandler(this.btn_Map_Click);

			this.lbl_Demo = new TzLabel();
			this.lbl_Demo.Text = "Demo mode";
			this.lbl_Demo.TextID = 2;
			this.lbl_Demo.Font = new Font("Arial", 24, FontStyle.Bold);
			// The demo label is placed relative to the map button. With the 800×600 pane, Left =
			// 700 − 238 = 462 and Top = 600 − 38 = 562; its width of 232 ends at 694, leaving a
			// 6-pixel gap before the button. It starts hidden.
			this.lbl_Demo.Location = new Point(this.btn_Map.Left - 238, this.pictureBox.Height - 38);
			this.lbl_Demo.Size = new Size(232, 32);
			this.lbl_Demo.ForeColor = Color.Red;
			this.lbl_Demo.Visible = false;
			this.lbl_Demo.TextAlign = ContentAlignment.MiddleRight;
			this.lbl_Demo.Anchor = lbl_Demo.Anchor = (((AnchorStyles.Bottom)
									   | AnchorStyles.Right)
				   );

			this.pictureBox.Controls.Add(this.lbl_Demo);
			this.pictureBox.Controls.Add(this.btn_Map);

			// Called after the label and button have been added to the logo pane.
			this.ShowBox();

			// Passed the abort bar after the bar has been built and populated.
			netClient.AllowHandle(this.bar_Abort);
			// The timer gets its Tick handler but is not started here and keeps the default
			// interval.
			this.beamTimer = new System.Windows.Forms.Timer();
			this.beamTimer.Tick += new EventHandler(this.beamTimer_Tick);

			// Runs after every menu item, bar and navigation button exists.
			this.RefreshMenu();

			// Reads netClient.UserCfg directly, without the null check used for the block above.
			this.ApplyReportLanguage(netClient.UserCfg.reportDesignerLanguage);

			helpProvider = new TzHelpProvider();
			helpProvider.SetHelpKeyword(this.NavigationPane, TzHelpTopic.Navigation);
			helpProvider.SetHelpKeyword(this.obbenixTreeMap, TzHelpTopic.ObbenixMap);
			helpProvider.SetHelpKeyword(this.btn_Map, TzHelpTopic.ObbenixMap);

			// Called once with null, after sbi_Warnings and warningSeparator have been created.
			AddWarningHandler(null);


            // Three layers over the network client: ClientDocumentManager wraps netClient,
            // DocumentService wraps that manager, and UIDocumentService joins it to this window.
            // This is the instance the client-document menu handlers use when clicked.
            _uiDocumentService = new UIDocumentService<ClientDocumentInfo, IDMSClientFileSettings>(this, new DocumentService<ClientDocumentInfo, IDMSClientFileSettings>(new Classes.DMSDocuments.DocumentManagement.ClientDocumentManager(this.netClient)));

            // Set as the final step, so it stays false if any earlier part of InitMode throws.
            IsReadyUI = true;
		}
	}
}
