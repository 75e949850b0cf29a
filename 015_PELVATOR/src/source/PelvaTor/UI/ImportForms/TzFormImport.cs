/*
 * Drives an import wizard over a queue of import settings and fills its pages from the settings at
 * the head of the queue. Run works through that queue. For each settings it expands a folder or
 * file path into import files, can let the user pick among them, and picks the import source from
 * each file's extension. It then hands each file to RunSettings. RunSettings resets the per-run
 * flags, loads the controls through LoadSettings and LoadDataSourceSettings, and either steps the
 * wizard forward on its own or shows it modally. It also confirms changed settings and can upload
 * linked documents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelbeNix;
using PelvaTor;
using PelvaTor.Classes.Extensions;
using PelriDor;
using DradaVel;
using ObbenixStatWizard;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzFormImport : TzForm
	{
		/// <summary>
		/// Entry point for a batch of settings. The loop ends when the queue is empty, on Cancel,
		/// when the user cancels, when a beam run finds no files, or when the file dialog asks for
		/// a properties page.
		/// </summary>
		public void Run(TzTemplateBar Bar, bool IsEditMode, bool IsBeam, List<TzImportSettings> WorkSettings, DataSet ds)
		{
			isEditMode = IsEditMode;

			// Works on its own copy of the caller's list, because entries are removed from
			// workSettings as they finish.
			workSettings.Clear();
			workSettings.AddRange(WorkSettings);

			if (Owner == null)
				Owner = netClient.FormMain;

			// When ds is supplied, it must hold an "Instance" table with a "name" column and a
			// "DB" table with "instance" and "database" columns. The server list and dbs are
			// rebuilt from them.
			if (ds != null)
			{
				DataTable dtInstance = ds.Tables["Instance"];
				DataTable dtDB = ds.Tables["DB"];
				cb_DBServer.Items.Clear();
				foreach (DataRow row in dtInstance.Rows)
				{
					var section = (string) row["name"];
					cb_DBServer.Items.Add(section);
				}
				dbs.Clear();
				foreach (DataRow dBRow in dtDB.Rows)
				{
					DradeRenStorage val = new DradeRenStorage();
					val.Instance = (string)dBRow["instance"];
					val.Database = (string)dBRow["database"];
					dbs.Add(val);
				}
			}
			bar = Bar;
			bar.Location = new System.Drawing.Point(0, 0);
			((Control)bar).Name = "bar";
			bar.Size = new System.Drawing.Size(592, 25);
			bar.TemplateChanged += new TemplateEventHandler1(bar_TemplateChanged);
			((Control)bar).Visible = !isEditMode && TzTypesSettings.isDebugMode;

			Controls.Add(bar);

			helpProvider.SetHelpKeyword(bar, TzHelpTopic.Import);


			// Holds files that were skipped after a Retry. They are fed back one at a time through
			// the same settings in later passes of the loop.
			List<TzImportFile> curFiles = new List<TzImportFile>();
			while (workSettings.Count > 0)
			{
				// Cleared on every pass, so the checks after the inner loop only see the result of
				// runs made in this pass.
				DialogResult = DialogResult.None;
				TzImportSettings settings = workSettings[0];
				// Edit mode, and default settings shown for the first time, open the wizard
				// directly without looking for files. After RunSettings, isShowed is true, so the
				// same default settings take the file path on later passes.
				if(isEditMode || (settings.IsDefault && !settings.isShowed))
				{
					RunSettings(settings);
				}
				else
				{
					// The file dialog is parented to this form once it is on screen, and to the
					// owner otherwise.
					Form owner = Visible ? (Form)this : Owner;
					var listFiles = new List<string>();
					var isFolders = false;
					if (Directory.Exists(settings.DataPath))
					{
						listFiles = settings.GetContent(true);
						isFolders = true;
					}
					else if(File.Exists(settings.DataPath))
					{
						listFiles.Add(settings.DataPath);
					}

					var files = new List<TzImportFile>();
					foreach (var item in listFiles)
					{
						files.Add(new TzImportFile
						{
							path = item,
							client = settings.ImportClient
						});
					}

					// In beam mode the selection dialog is offered only when the local beam
					// configuration asks for it. Otherwise it always may be offered.
					bool processFiles = (IsBeam) ? netClient.LocalConfig.Beam.AskUserWhenFilesDetected : true;
					if (files.Count == 0)
					{
						// A beam run with nothing to import ends Run completely, not just this
						// settings. Outside beam mode the configured path is still used as the
						// single file, so the wizard opens with it.
						if (IsBeam)
							return;

						files.Add(new TzImportFile { path = settings.DataPath, client = settings.ImportClient });
					}
					else if (files.Count > (isFolders ? 0 : 1) && processFiles)
					{
						using(var dlg = new TzFormBeamDialog())
						{
							if(dlg.ShowDialog(owner, files, settings) == DialogResult.OK )
							{
								files = dlg.GetImportFiles();
							}
							else
							{
								if(dlg.isShowImportProperties)
								{
									// Choosing the import properties from the dialog queues a
									// deferred task carrying these settings. The break then leaves
									// the whole queue loop, ending Run.
									DefferedTask defferedTask = new DefferedTask();
									defferedTask.TaskEnum = DefferedTaskEnum.ImportProperties;
									defferedTask.TaskData = settings;
									defferedTask.Run(new DefferedTaskEventHandler(netClient.OnTaskProcessing));
									break;
								}
								else if (dlg.isShowMonitorProperties)
								{
									DefferedTask defferedTask = new DefferedTask();
									defferedTask.TaskEnum = DefferedTaskEnum.MonitorProperties;
									defferedTask.Run(new DefferedTaskEventHandler(netClient.OnTaskProcessing));
									break;
								}

								// Any other refusal drops this settings and goes on to the next
								// one in the queue.
								workSettings.RemoveAt(0);
								continue;
							}
						}
					}
					bool isNeedRepeatNextBeam = false;
					foreach (var item in files)
					{
						if (isNeedRepeatNextBeam)
						{
							// коллекция отработана без завершения Импорта, сделаем пометку для последующего повтора
							curFiles.Add(item);
							continue;
						}
						else
						{
							DialogResult = DialogResult.None;
							// The changes to DataPath, ImportSource and ImportClient for this file
							// are made between Lock and Unlock.
							settings.Lock();
							settings.DataPath = item.path;
							if (settings.IsBeam && !isEditMode)
							{
								// A multi-file item is imported as CSV from the folder of its
								// first file. For example, files "a.csv" and "b.csv" in one folder
								// make DataPath that folder.
								if (item.isFiles)
								{
									settings.ImportSource = TzImportSource.Csv;
									var itemFiles = item.GetFiles();
									settings.DataPath = Path.GetDirectoryName(itemFiles[0]);
									settings.csvFolder = true;
								}
								else
								{
									// Example: "data.TAF" gives ".TAF", so the source becomes
									// Fibu. Extensions other than ZIP, XML, TAF and CSV leave the
									// current source unchanged.
									string extension = Path.GetExtension(item.path).ToUpper();
									switch (extension)
									{
										case ".ZIP":
										case ".XML":
											if (settings.ImportSource != TzImportSource.Mandalink)
											{
												settings.ImportSource = TzImportSource.Mandalink;
											}
											break;
										case ".TAF":
											if (settings.ImportSource != TzImportSource.Fibu)
											{
												settings.ImportSource = TzImportSource.Fibu;
											}
											break;
										case ".CSV":
											if (settings.ImportSource != TzImportSource.Csv)
											{
												settings.ImportSource = TzImportSource.Csv;
											}
											break;
									}
								}

								settings.ImportClient = item.client;
							}
							settings.Unlock();
							RunSettings(settings);

							// Checked after every file, so a cancel in any single wizard run ends
							// the whole batch.
							if (DialogResult == DialogResult.Cancel || isUserCancelled)
								return;

							if (DialogResult == DialogResult.Retry)
							{
								// коллекция отработана без завершения Импорта, сделаем пометку для последующего повтора
								isNeedRepeatNextBeam = true;
							}
						}
					}
				}

				// DialogResult here is the result of the last run in this pass. After a Retry, the
				// remaining files were not run, so it stays Retry. The settings then stay at the
				// head of the queue, and the next pass runs them again with the path last used.
				if (DialogResult == DialogResult.Cancel)
					return;
				else if (DialogResult != DialogResult.Retry)
				{
					// обработка не остановленна принудительно, двигаемся дальше
					if (curFiles.Count == 0)
						workSettings.RemoveAt(0); // удаляем обработанный набор файлов
					else
					{
						// следующий файл из коллекции для обработки не законченного ранее набора файлов
						settings.DataPath = curFiles[0].path;
						curFiles.RemoveAt(0);
					}
				}
			}
		}

		/// <summary>
		/// Runs the wizard once for one settings object. On return, DialogResult and
		/// isUserCancelled tell Run how it ended.
		/// </summary>
		private void RunSettings(TzImportSettings settings)
		{
			bool needNext = false;
			try
			{
				Settings = settings;

				checkSettings = true;
				isCloseProcessing = false;
				isParsing = false;
				isImported = false;
				isImportedClient = false;
				isNeedFinish = false;
				isNeedCancel = false;
				isConfirmed = null;
				isUserCancelled = false;

				// Auto-advance applies only outside edit mode, for settings that are not default
				// or have already been shown once.
				isAutoNext = !isEditMode && (!Settings.IsDefault || Settings.isShowed);

				SetWizardButtons();
				wizard.BackEnabled = false;
				wizard.CancelEnabled = true;
				if ((object)wizard.Page != wp_Source)
				{
					wizard.ActivatePage(wp_Source);
				}
				lockControls.Lock();
				// Rebuilds the number range picker and the client list for every run. The list
				// starts with an empty Client at index 0, which LoadSettings uses as "no template
				// client".
				TzDataTable dtRange = new TzDataTable(TzTable.NumRange);
				foreach (var range in netClient.NumRanges)
				{
					dtRange.Rows.Add((TzDataRow)range);
				}
				be_NumberRange.ImportFromTable(dtRange);
				ce_ListClient.Items.Clear();
				ce_ListClient.Items.Add(new Client());
				foreach (var _client in netClient.Clients)
				{
					ce_ListClient.Items.Add(_client);
				}
				lockControls.Unlock();

				LoadSettings();
				// needNext is true only when the wizard was not auto-advanced. Later, the
				// linked-documents question is asked only in that case.
				needNext = !isAutoNext;
				// Presses Next repeatedly until a page sets DialogResult, Next is disabled, or a
				// confirmation is pending. Only the last two turn auto-advance off and fall
				// through to the modal dialog.
				while (isAutoNext)
				{
					if (DialogResult != DialogResult.None || isUserCancelled)
						return;

					if (wizard.NextEnabled && !isNeedConfirmation)
					{
						wizard.Next();
					}
					else
					{
						isAutoNext = false;
						break;
					}
				}
				// The form is shown modally only when auto-advance did not finish the run and the
				// form is not already on screen.
				if (DialogResult == DialogResult.None && !Visible)
				{
					ShowDialog();
				}
			}
			finally
			{
				// The finally block runs even after the early return inside the auto-advance loop.
				// This way, changed settings are still accepted or discarded, and isShowed is
				// still set.
				if (checkSettings)
					CheckSettings();
				Settings.isShowed = true;

				if(DialogResult == DialogResult.OK && isImportedClient)
				{
					// Открываем свойства клиента, если задана настройка
					if (netClient.SaR.Access(TzAccessArea.ClientProperties, TzAccessMethod.Execute))
					{
						netClient.ClientProperties(Owner, ClientAction.MODAL | ClientAction.TIMER, null, null);
					}

					string path = parser.DocsFilePath;
					// Linked documents are handled only for an interactive run that produced a
					// documents file. Yes uploads the file as a removable attachment, with the
					// current client and its name. No deletes it.
					if(needNext && !path.IsNullOrEmpty())
					{
						if(MessageBox.Show(TzClient.MainForm, TzLocalization.CreateToolTipText(150406, "There are linked documents (e.g. eInvoices or other scanned documents) in import file. Do you want to import them into this client?", Array.Empty<object>()), TzLocalization.CreateText(150406, "Import Documents", Array.Empty<object>()), MessageBoxButtons.YesNo) == DialogResult.Yes )
						{
							using(TzQuery query = new TzQuery(TzCommand.ImportDocumentsEx))
							{
								query.DS.Tables.Add(netClient.Client.ExportToDataTable());
								DataTable table = query.DS.Tables.Add("Settings");
								table.Columns.Add("clientName", typeof(string));
								DataRow saveRow = table.NewRow();
								saveRow["clientName"] = netClient.ClientName;
								table.Rows.Add(saveRow);
								TzQueryAttachment attach = new TzQueryAttachment("clientDocs", path, false, 0L);
								attach.removable = true;
								query.Attachments.Add(attach);
								// The processing client is disposed as soon as the query has been
								// handed over.
								using(TzBaseClientManager processingClient = netClient.ProcessQuery(query))
								{
								}
							}
						}
						else
						{
							TzUtils.DeleteFile(path);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true with no action when nothing changed, or for virtual settings that ended in
		/// Retry. Otherwise it clears checkSettings before deciding, so it acts at most once per
		/// run.
		/// </summary>
		private bool CheckSettings()
		{
			if (!Settings.isModified || (Settings.isVirtual && DialogResult == DialogResult.Retry))
				return true;
			checkSettings = false;
			if (isEditMode)
				return bar.AcceptModified(true);
			// Outside edit mode, changes are kept only when IsUpdateAccessed is true, and
			// discarded otherwise.
			return IsUpdateAccessed ? bar.AcceptModified(true) : bar.DiscardChanges();
		}

		private void SetWizardButtons()
		{
			if (isEditMode)
				wizard.SetFinishCaption(TzLocalization.CreateText(150387, "Save", Array.Empty<object>()));
			else
				wizard.SetFinishCaption(TzLocalization.CreateText(150388, "Accept", Array.Empty<object>()));
			wizard.RestoreCancelCaption();
		}
		/// <summary>
		/// Sends the user's answer as a one-row "Data" table with a single bool "result". Only a
		/// successful send clears isNeedConfirmation, which lets auto-advance in RunSettings go on,
		/// and records the answer. A failed send returns false and leaves both flags unchanged.
		/// </summary>
		private bool ConfirmImport(bool result)
		{
			using (TzQuery query = new TzQuery(TzCommand.ImportConfirmation))
			{
				query.QueryType = TzQueryType.Service;
				DataTable table = query.DS.Tables.Add("Data");
				table.Columns.Add("result", typeof(bool));
				DataRow row = table.NewRow();
				row["result"] = result;
				table.Rows.Add(row);
				if (netClient.SendQuery(query))
				{
					isNeedConfirmation = false;
					isConfirmed = result;
					return true;
				}
			};
			return false;
		}

		#region Import Data
		/// <summary>
		/// Copies Settings into the controls between Lock and Unlock calls. It also writes some
		/// values back to Settings: the cleaned DataPath, CodePage 0, TemplateClientGuid and the
		/// default ParsingFolder.
		/// </summary>
		private void LoadSettings()
		{
			CheckControlsVisibility();

			lockControls.Lock();
			Settings.Lock();
			Settings.DataPath = TzIxtaVikHelper.RemoveInvalidPathChars(Settings.DataPath);
			if (!TzTypesSettings.isDebugMode)
				Settings.WithUserData = false;
			// The combo indexes follow the source order Mandalink 0, ManbetxAN 1, Fibu 2, Csv 3,
			// Abacus 4, so the combo items must keep this order.
			switch (Settings.ImportSource)
			{
				case TzImportSource.Mandalink:
					((ListControl)cb_DataSource).SelectedIndex = 0;
					break;
				case TzImportSource.ManbetxAN:
					((ListControl)cb_DataSource).SelectedIndex = 1;
					break;
				case TzImportSource.Fibu:
					((ListControl)cb_DataSource).SelectedIndex = 2;
					break;
				case TzImportSource.Csv:
					((ListControl)cb_DataSource).SelectedIndex = 3;
					break;
				case TzImportSource.Abacus:
					((ListControl)cb_DataSource).SelectedIndex = 4;
					break;
			}

			switch (Settings.ImportKind)
			{
				case TzImportKind.FullClient:
					rb_FullClient.Checked = true;
					break;
				case TzImportKind.FiscalYear:
					rb_FiscalYear.Checked = true;
					break;
				case TzImportKind.Mandalink:
					rb_Mandalink.Checked = true;
					break;
				case TzImportKind.Custom:
					rb_Custom.Checked = true;
					break;
			}

			switch (Settings.DocHandlingKind)
			{
				case TzDocHandlingKind.NewTransaction:
					rb_NewTransaction.Checked = true;
					break;
				case TzDocHandlingKind.OverrideTransaction:
					rb_OverrideTransaction.Checked = true;
					break;
				case TzDocHandlingKind.UseExistingTransaction:
					rb_UseExistingTransaction.Checked = true;
					break;
				case TzDocHandlingKind.IgnoreTransaction:
					rb_IgnoreTransaction.Checked = true;
					break;
				case TzDocHandlingKind.NewAllTransaction:
					rb_NewAllTransaction.Checked = true;
					break;
			}
			// The number range is editable only when every transaction is created as new.
			be_NumberRange.Enabled = rb_NewAllTransaction.Checked;
			try
			{
				m_LockEncoding.Lock();
				// With the default encoding the code page is stored as 0 and all encoding choices
				// are disabled.
				if (Settings.UseDefaultEncoding)
				{
					Settings.CodePage = 0;
					chb_DefaultEncoding.Checked = true;
					rb_WindowsANSI.Enabled = false;
					rb_PC8.Enabled = false;
					rb_CustomEncoding.Enabled = false;
					cb_Encoding.Enabled = false;
				}
				else
				{
					chb_DefaultEncoding.Checked = false;
					rb_WindowsANSI.Enabled = true;
					rb_PC8.Enabled = true;
					rb_CustomEncoding.Enabled = true;
					cb_Encoding.Enabled = true;
					if (hashEncoding.Contains(Settings.CodePage))
					{
						var encoding = (TzEncodingInfo)hashEncoding[Settings.CodePage];
						cb_Encoding.SelectedItem = encoding;
					}
					else
					{
						cb_Encoding.SelectedItem = null;
					}

					// The code page picks the radio button: one equal to Encoding.Default gives
					// Windows ANSI, one equal to the DOS code page gives PC8, and any other gives
					// custom.
					if (Settings.CodePage == Encoding.Default.CodePage)
						rb_WindowsANSI.Checked = true;
					else if (Settings.CodePage == TzTypesSettings.DOSCodePage)
						rb_PC8.Checked = true;
					else
						rb_CustomEncoding.Checked = true;
				}
			}
			finally
			{
				m_LockEncoding.Unlock();
			}
			try
			{
				m_LockCulture.Lock();
				if (Settings.CultureName == "de-CH")
				{
					rb_GermanCulture.Checked = true;
					cb_ThreadCulture.SelectedItem = dictCultures[Settings.CultureName];
				}
				else
				{
					rb_SelectCulture.Checked = true;
					cb_ThreadCulture.SelectedItem = dictCultures[Settings.CultureName];
				}
			}
			finally
			{
				m_LockCulture.Unlock();
			}
			// The template client is matched by name, and the first match wins. With no name or no
			// match, the empty entry at index 0 stays selected and the GUID stays empty.
			Settings.TemplateClientGuid = Guid.Empty;
			ce_ListClient.SelectedIndex = 0;
			if (!Settings.TemplateClient.IsNullOrEmpty())
			{
				foreach (Client templateClient in ce_ListClient.Items)
				{
					if (templateClient.Name == Settings.TemplateClient)
					{
						ce_ListClient.SelectedItem = templateClient;
						Settings.TemplateClientGuid = templateClient.GUID;
						break;
					}
				}
			}
			// The first row whose ID equals UpdateNumRangeFID is selected. If none matches, the
			// last row flagged as default is used. For example, defaults at rows 2 and 5 with no
			// match select row 5. With no default the selection stays null.
			TzRow selectLast = null;
			foreach(TzRow row in be_NumberRange.Items)
			{
				TzDataRow tag = row.Tag as TzDataRow;
				if (tag[TzNumRangeFrnFilter.IsDefault].BooleanValue)
					selectLast = row;
				if((int)tag.ID == Settings.UpdateNumRangeFID)
				{
					be_NumberRange.SelectedItem = row;
					break;
				}
			}
			if (be_NumberRange.SelectedItem == null)
				be_NumberRange.SelectedItem = selectLast;
			gb_Template.Visible = isEditMode;
			tb_Name.Text = Settings.Name;
			tb_TemplateDescription.Text = Settings.Description;
			chb_GL.Checked = Settings.IsGLImport;
			chb_SaveParcingFiles.Checked = Settings.IsSaveParsingFiles;
			chb_WithSystemData.CheckState = Settings.SystemDataState;
			chb_WithUserData.Checked = Settings.WithUserData;
			chb_VATConvert.Checked = Settings.IsVATConvert;
			chb_CurrencyConvert.Checked = Settings.IsCurrencyConvert;
			chb_RenameToBAK.Checked = Settings.IsRenameFileToBAK;
			chb_ReplaceBookingText.Checked = Settings.ReplaceBookingText;
			chb_VATSimplified.Checked = Settings.VATSimplified;
			chb_AutoCalcContraAccount.Checked = Settings.IsAutoSetContraAccount;
			if (Settings.UseCustomStartNumbers)
				rb_UseCustomStartNumbers.Checked = true;
			else
				rb_UseCurrentStartNumbers.Checked = true;
			if (Settings.IsCommaSeparator)
				rb_CSVSeparatorComma.Checked = true;
			else
				rb_CSVSeparatorSemicolon.Checked = true;
			// An empty sign option counts as KMU.
			if (Settings.AbacusSignOption.IsNullOrEmpty() || Settings.AbacusSignOption == "KMU")
				rb_SignKMU.Checked = true;
			else
				rb_SignKaefer.Checked = true;
			// A missing parsing folder is replaced with the temp directory and stored back into
			// Settings.
			if (Settings.ParsingFolder.IsNullOrEmpty())
				Settings.ParsingFolder = TzTypesSettings.GetTempDirectory();
			tb_ParcingFolder.Text = Settings.ParsingFolder;

			switch (Settings.ImportVatConversionKind)
			{
				case TzImportVatConversionKind.NoConversion:
					rb_DefaultVAT.Checked = true;
					tb_FileNameVAT.Text = string.Empty;
					break;
				case TzImportVatConversionKind.DefaultFile:
					rb_FileVAT.Checked = true;
					tb_FileNameVAT.Text = Settings.VatConvertPath;
					break;
				case TzImportVatConversionKind.None:
					rb_NoVatConversion.Checked = true;
					tb_FileNameVAT.Text = string.Empty;
					break;
			}

			if (Settings.UseDefaultCurrencyConvert)
			{
				rb_DefaultCurrency.Checked = true;
				tb_FileNameCurrency.Text = string.Empty;
			}
			else
			{
				rb_FileCurrency.Checked = true;
				tb_FileNameCurrency.Text = Settings.CurrencyConvertPath;
			}

			if (Settings.UseFibuDatum)
				rb_FibuDatum.Checked = true;
			else
				rb_Datum.Checked = true;

			LoadDataSourceSettings();
			SetImportKind();
			Settings.Unlock();
			lockControls.Unlock();
			// Runs after the controls are unlocked and falls back to the first storage entry when
			// nothing is selected.
			if (cb_DBStorage.SelectedItem == null && cb_DBStorage.Items.Count > 0)
				cb_DBStorage.SelectedIndex = 0;
		}

		/// <summary>
		/// The combo is not refilled while it has focus. Clearing its items and resetting Text
		/// would overwrite what the user is typing.
		/// </summary>
		private void FillDataPathes()
		{
			string dataPath = Settings.DataPath;

			if (!cb_DataPath.Focused)
			{
				m_LockFillData.Lock();
				cb_DataPath.Items.Clear();
				List<string> contents = Settings.GetContent(false);
				cb_DataPath.Items.AddRange(contents.ToArray());
				cb_DataPath.Text = dataPath;
				m_LockFillData.Unlock();
			}
		}

		/// <summary>
		/// Enables import kinds and shows option groups for the chosen source. Full-client import
		/// needs debug mode or default settings.
		/// </summary>
		private void LoadDataSourceSettings()
		{
			FillDataPathes();

			bool isAllImports = TzTypesSettings.isDebugMode || Settings.IsDefault;

			switch (Settings.ImportSource)
			{
				case TzImportSource.Mandalink:
					rb_Mandalink.Enabled = true;
					chb_GL.Enabled = false;
					rb_FullClient.Enabled = isAllImports;
					rb_FiscalYear.Enabled = true;
					rb_Mandalink.Enabled = true;
					rb_Custom.Enabled = true;
					chb_GL.Checked = false;
					gb_AbacusSign.Visible = false;
					gb_CSVSeparator.Visible = false;
					gb_Currency.Visible = false;
					gb_VAT.Visible = false;
					gb_Culture.Visible = false;
					gb_InvoiceDate.Visible = false;
					break;
				case TzImportSource.Fibu:
					rb_Mandalink.Enabled = false;
					chb_GL.Enabled = true;
					rb_FullClient.Enabled = isAllImports;
					rb_FiscalYear.Enabled = true;
					rb_Mandalink.Enabled = true;
					rb_Custom.Enabled = true;
					gb_AbacusSign.Visible = false;
					gb_CSVSeparator.Visible = false;
					gb_Currency.Visible = true;
					gb_VAT.Visible = true;
					gb_Culture.Visible = true;
					gb_InvoiceDate.Visible = true;
					break;
				case TzImportSource.ManbetxAN:
					rb_Mandalink.Enabled = false;
					chb_GL.Enabled = true;
					rb_FullClient.Enabled = isAllImports;
					rb_FiscalYear.Enabled = true;
					rb_Mandalink.Enabled = true;
					rb_Custom.Enabled = true;
					gb_AbacusSign.Visible = false;
					gb_CSVSeparator.Visible = false;
					gb_Currency.Visible = true;
					gb_VAT.Visible = true;
					gb_Culture.Visible = true;
					gb_InvoiceDate.Visible = true;
					break;
				case TzImportSource.Csv:
					rb_Mandalink.Enabled = false;
					chb_GL.Enabled = true;
					rb_FullClient.Enabled = isAllImports;
					rb_FiscalYear.Enabled = true;
					rb_Mandalink.Enabled = true;
					rb_Custom.Enabled = true;
					gb_AbacusSign.Visible = false;
					gb_CSVSeparator.Visible = true;
					gb_Currency.Visible = true;
					gb_VAT.Visible = true;
					gb_Culture.Visible = true;
					gb_InvoiceDate.Visible = true;
					break;
				// Abacus allows only the custom import kind and forces it into Settings, whatever
				// kind was loaded.
				case TzImportSource.Abacus:
					rb_Mandalink.Enabled = false;
					chb_GL.Enabled = true;
					rb_FullClient.Enabled = false;
					rb_FiscalYear.Enabled = false;
					rb_Mandalink.Enabled = false;
					rb_Custom.Enabled = false;
					rb_Custom.Checked = true;
					gb_AbacusSign.Visible = true;
					gb_CSVSeparator.Visible = false;
					gb_Currency.Visible = false;
					gb_VAT.Visible = true;
					gb_Culture.Visible = true;
					gb_InvoiceDate.Visible = false;
					Settings.ImportKind = TzImportKind.Custom;
					break;
			}
			if ((object)wizard.Page == wp_Source)
				CheckPageSource();
		}

		private void CheckControlsVisibility()
		{
			bool isDebugMode = TzTypesSettings.isDebugMode;
			chb_WithUserData.Visible = isDebugMode;
			chb_WithSystemData.Visible = isDebugMode;
			// The parsing folder group is shown only in debug mode, and only when parsing files
			// are being saved.
			gb_FolderParsingFiles.Visible = isDebugMode && Settings.IsSaveParsingFiles;
			chb_SaveParcingFiles.Visible = isDebugMode;
			gb_DateIncrease.Visible = isDebugMode;
		}

		private bool GetImportType(TzRow row) => (bool)row["import"].Value;


		/// <summary>
		/// True when at least one table listed in info exists in ds with one or more rows. A
		/// missing table counts as empty.
		/// </summary>
		private bool isOK(DataSet ds, TzIEModeInfo info)
		{
			foreach (TzTable key in info.Tables)
			{
				string name = TzAttributProvider.GetName(key);
				if (((ds.Tables.Contains(name) ? ds.Tables[name].Rows.Count : 0) > 0))
					return true;
			}
			return false;
		}

		private void CheckComments()
		{
		}

		/// <summary>
		/// m_LockCheck stops nested calls while the page is being updated. The path group is blue
		/// for a valid path and red otherwise. Next is enabled whatever the result of the path
		/// check.
		/// </summary>
		private void CheckPageSource()
		{
			if ((object)wizard.Page != wp_Source || m_LockCheck.Locked)
				return;
			m_LockCheck.Lock();
			try
			{
				SetCaption();
				gb_FilePath.ForeColor = CheckDataPath(true) ? System.Drawing.Color.Blue : System.Drawing.Color.Red;

				isParsing = false;
				wizard.NextEnabled = true;
				wizard.BackEnabled = false;
			}
			finally
			{
				m_LockCheck.Unlock();
			}
		}
	}
	#endregion

}
