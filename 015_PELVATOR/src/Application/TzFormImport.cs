/*
 * Drives the later pages of an import wizard: it checks the conversion file choices on the second
 * page, runs a parser over the chosen data source while showing per-table row, error and warning
 * counts, and then sends the parsed DataSet to the server as an update query. The shared flags
 * isParsing and isImported decide whether Next is enabled on the parsing and importing pages.
 * DataParsing starts the parser and pumps the message loop until DataParsingEnd, which
 * OnDataParsed calls, sets waitParsing. ImportData works on the parser's ResultDS from that run.
 * When the form is hidden, wait messages stand in for on-screen progress, and a cancellation sets
 * DialogResult directly.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.Common;

using IxtaVik;
using PelriDor;

using DotNetClientLibrary;
using TelbeNix;
using ObbenixStat;

using Resources = PelvaTor.Properties.Resources;


namespace PelvaTor
{
	public partial class TzFormImport: TzForm
	{
		#region Page Operating

		/// <summary>
		/// Only the Sesam, TAF and CSV sources are checked. For them, a VAT file is required when
		/// the conversion kind is File, and a currency file is required when
		/// UseDefaultCurrencyConvert is off. A missing required file turns its radio label red and
		/// disables Next. For example, with an existing VAT file and a missing currency file,
		/// needActiveNext goes true, then false.
		/// </summary>
		private void CheckPageSecond()
		{
			if (wizard.Page != wp_Second)
				return;

			bool needActiveNext = true;

			if (Settings.ImportSource == TzImportSource.Sesam ||
				Settings.ImportSource == TzImportSource.TAF ||
				Settings.ImportSource == TzImportSource.CSV)
			{
				if (Settings.ImportVatConversionKind != TzImportVatConversionKind.File)
				{
					rb_FileVAT.ForeColor = SystemColors.ControlText;
				}
				else
				{
					// The path is trimmed first, so surrounding spaces typed into the box do not
					// make an existing file fail the check.
					needActiveNext = File.Exists(tb_FileNameVAT.Text.Trim());
					rb_FileVAT.ForeColor = needActiveNext ? SystemColors.ControlText : Color.Red;
				}

				if (Settings.UseDefaultCurrencyConvert)
				{
					rb_FileCurrency.ForeColor = SystemColors.ControlText;
				}
				else
				{
					bool currencyExists = File.Exists(tb_FileNameCurrency.Text.Trim());
					rb_FileCurrency.ForeColor = currencyExists ? SystemColors.ControlText : Color.Red;
					needActiveNext = needActiveNext && currencyExists;
				}
			}

			// Clearing isParsing keeps Next disabled on the parsing page until DataParsingEnd
			// marks a new run as finished.
			isParsing = false;
			wizard.NextEnabled = needActiveNext;
			wizard.BackEnabled = true;
		}

		/// <summary>
		/// Here isParsing means that a parse run has finished, because DataParsingEnd sets it to
		/// true. It does not mean that a run is in progress.
		/// </summary>
		private void CheckPageParsing()
		{
			if (wizard.Page != wp_Parsing)
				return;

			wizard.NextEnabled = isParsing;
			wizard.BackEnabled = true;
		}

		/// <summary>
		/// isImported becomes true only in ImportData, after the server returns OK.
		/// </summary>
		private void CheckPageImporting()
		{
			if (wizard.Page != wp_Importing)
				return;

			wizard.NextEnabled = isImported;
			wizard.BackEnabled = true;
		}

		#endregion

		#region Second Page Operating

		/// <summary>
		/// The dialog opens on the current path if that file exists, and otherwise on the default
		/// name. OK stores the path in both the text box and Settings. Cancel falls back to the
		/// default VAT option, and the page is checked again either way.
		/// </summary>
		private void ChooseVATFile()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.FileName = "VATconv.txt";
			dlg.Filter = "All files (*.*)|*.*";
			if (File.Exists(tb_FileNameVAT.Text)) dlg.FileName = tb_FileNameVAT.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				tb_FileNameVAT.Text = dlg.FileName;
				Settings.VatConvertPath = dlg.FileName;
			}
			else
			{
				rb_DefaultVAT.Checked = true;
			}
			dlg.Dispose();

			CheckPageSecond();
		}

		/// <summary>
		/// Works like ChooseVATFile, but for the currency file. Cancel selects the default currency
		/// option.
		/// </summary>
		private void ChooseCurrencyFile()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.FileName = "CurrencyConv.txt";
			dlg.Filter = "All files (*.*)|*.*";
			if (File.Exists(tb_FileNameCurrency.Text)) dlg.FileName = tb_FileNameCurrency.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				tb_FileNameCurrency.Text = dlg.FileName;
				Settings.CurrencyConvertPath = dlg.FileName;
			}
			else
			{
				rb_DefaultCurrency.Checked = true;
			}
			dlg.Dispose();

			CheckPageSecond();
		}

		#endregion

		#region Parsing Operating

		/// <summary>
		/// A DataPath containing "|" is expanded into files by TzImportFile.GetFiles, and only the
		/// folder of the first file is tested. Any other path passes if it is an existing directory
		/// or file. When onlyCheck is false and nothing exists, the user is asked, and the result
		/// of ChooseData becomes the return value.
		/// </summary>
		bool CheckDataPath(bool onlyCheck)
		{
			bool exists = false;

			if (Settings.DataPath.Contains("|"))
			{
				TzImportFile file = new TzImportFile();
				file.path = Settings.DataPath;
				string[] files = file.GetFiles();
				exists = Directory.Exists(Path.GetDirectoryName(files[0]));
			}
			else
			{
				exists = Directory.Exists(Settings.DataPath) || File.Exists(Settings.DataPath);
			}

			if (!onlyCheck && !exists)
			{
				if (ShowMessageNotExistData())
				{
					exists = ChooseData(Settings.IsDir);
				}
			}

			return exists;
		}

		/// <summary>
		/// In edit mode the caption is always the template title formatted with Settings. The
		/// method assigns the caption to Text and also returns it.
		/// </summary>
		string SetCaption()
		{
			return Text = isEditMode ? TzLocalization.CreateText(150390, "Edit Import Template ({0})", Settings) : TzLocalization.CreateText(150000, "Import Data");
		}

		string SetParsingCaption(string description)
		{
			// The + operators bind tighter than ?:, so the description is appended only to the
			// non-edit caption. SetImportCaption below behaves the same way.
			return Text = isEditMode ? TzLocalization.CreateText(150390, "Edit Import Template ({0})", Settings) : TzLocalization.CreateText(150146, "Data Parsing")  + " " + description;
		}

		string SetImportCaption(string description)
		{
			return Text = isEditMode ? TzLocalization.CreateText(150390, "Edit Import Template ({0})", Settings) : TzLocalization.CreateText(150147, "Data Importing") + " " + description;
		}

		/// <summary>
		/// All five handlers are removed before Dispose so the old parser no longer calls into this
		/// form. The method does nothing when parser is null.
		/// </summary>
		void DoneParser()
		{
			if (parser != null)
			{
				parser.DataParsed -= new NullEventHandler(parserThread_DataParsed);
				parser.BreakParsed -= new ATM.ParserExceptionEventHandler(parserThread_BreakParsed);
				parser.InfoShowed -= new StringEventHandler(parser_InfoShowed);
				parser.NeedData -= new ATM.TzParserNeedDataEventHandler(parserThread_NeedData);
				parser.MessageAppeared -= new ATM.ParserMessageEventHandler(parser_MessageAppeared);
				parser.Dispose();
				parser = null;
			}
		}

		/// <summary>
		/// From the caller's view this runs until parsing ends. It builds a parser for the import
		/// source, subscribes to its events and starts it. It then fills one grid row per table and
		/// waits on waitParsing. It returns at once if a finished run already exists, and in edit
		/// mode it only enables Next.
		/// </summary>
		void DataParsing()
		{
			if (isParsing)
				return;

			if (!CheckDataPath(false))
			{
				// If the data is missing, a visible form goes back to the source page, and a
				// hidden form closes as cancelled by the user.
				if (Visible)
				{
					wizard.NextTo(wp_Source);
				}
				else
				{
					DialogResult = DialogResult.Cancel;
					isUserCancelled = true;
				}
				return;
			}
			DoneParser();

			if (isEditMode)
			{
				wizard.NextEnabled = true;
				return;
			}

			// The event is reset before the parser starts so the wait loop at the end blocks until
			// DataParsingEnd signals this run. The reload flag is cleared because this run
			// produces fresh data.
			waitParsing.Reset();
			isNeedReloadDataSet = false;

			isParsing = false;
			isImported = false;
			wizard.BackEnabled = false;
			wizard.NextEnabled = false;
			wizard.CancelEnabled = false;
			btn_Parsing.Visible = false;
			btn_AbortParsing.Visible = true;
			btn_AbortParsing.Focus();
			pb_Parsing.Minimum = 0;
			pb_Parsing.Maximum = 100;
			pb_Parsing.Value = 0;
			grid_ParsingProcess.Rows.Clear();
			grid_ParsingErrors.Rows.Clear();
			pb_Parsing.CustomText = "";
			pb_Parsing.StartTimer();
			// Lets the disabled buttons and cleared grids repaint before the parser begins.
			Application.DoEvents();

			string importPath = DataPath;
			// Settings are locked only while the parser is built, and only when isAutoNext is set.
			// The local copy makes Unlock match the Lock.
			bool isLock = isAutoNext;

			if (isLock) Settings.Lock();

			// XML and TAF name the parser after the file name without its extension, while Sesam,
			// CSV and Abacus keep the extension. A ".zip" XML path, in any case, gets the zip
			// parser. Sesam receives the path as a one-element dataBases array. TAF and CSV share
			// TAFParser and differ only in the source flag.
			switch (Settings.ImportSource)
			{
				case TzImportSource.XML:
					Settings.parserName = Path.GetFileNameWithoutExtension(importPath);
					if (Path.GetExtension(importPath).ToLower() == ".zip")
						parser = new ATM.TzZipXMLParser(Settings, importPath);
					else
						parser = new ATM.TzXMLParser(Settings, importPath);
					break;
				case TzImportSource.Sesam:
					Settings.parserName = Path.GetFileName(importPath);
					parser = new ATM.TzSesamParser(Settings) { dataBases = new string[] { importPath } };
					break;
				case TzImportSource.TAF:
					Settings.parserName = Path.GetFileNameWithoutExtension(importPath);
					parser = new ATM.TAFParser(Settings, importPath, ATM.TAFParserSource.TAF);
					break;
				case TzImportSource.CSV:
					Settings.parserName = Path.GetFileName(importPath);
					parser = new ATM.TAFParser(Settings, importPath, ATM.TAFParserSource.CSV);
					break;
				case TzImportSource.Abacus:
					Settings.parserName = Path.GetFileName(importPath);
					parser = new ATM.TzAbacusCSVParser(Settings, importPath);
					break;
			}
			if (isLock) Settings.Unlock();

			// Client, fiscal-year and template values are copied from netClient and Settings onto
			// the parser before Start is called.
			parser.isVATSwissRounded = netClient.Client[TzClientFilter.VatRounded].BooleanValue;
			parser.ClientFID = netClient.Client.ID;
			parser.ClientGuid = netClient.Client.GUID;
			parser.FiscalYear = new TzDataRow(netClient.FiscalYear, false);
			parser.DefClientGuid = Settings.TemplateClientGuid;
			parser.OwnerForm = this;
			parser.DataParsed += new NullEventHandler(parserThread_DataParsed);
			parser.BreakParsed += new ATM.ParserExceptionEventHandler(parserThread_BreakParsed);
			parser.InfoShowed += new StringEventHandler(parser_InfoShowed);
			parser.NeedData += new ATM.TzParserNeedDataEventHandler(parserThread_NeedData);
			parser.MessageAppeared += new ATM.ParserMessageEventHandler(parser_MessageAppeared);
			// The year-increase spinner value is truncated to int.
			parser.IncreaseDateYearsValue = (int)ud_YearIncrease.Value;

			parser.Start();

			grid_ParsingProcess.BeginUpdate();
			// parser.Data maps each table enum to its TableParseInfo. The enum is stored in
			// row.Tag so ParsingProcess can look up the same info again. num is the row's 1-based
			// position.
			foreach (TzTable table in parser.TableFilter)
			{
				TableParseInfo info = (TableParseInfo)parser.Data[table];
				TzRow row = grid_ParsingProcess.NewRow();
				row["num"].Value = grid_ParsingProcess.Rows.Count + 1;
				row["table"].Value = info.TableName;
				row["rows"].Value = info.CountRows;
				row["errors"].Value = info.CountErrors;
				row["warnings"].Value = info.CountWarnings;
				row.Tag = info.TableEnum;
				grid_ParsingProcess.Rows.Add(row);
			}
			grid_ParsingProcess.EndUpdate();
			timerProgress.Start();

			// A hidden form shows a wait message with the data path instead. DataParsingEnd hides
			// it.
			if (!Visible)
				netClient.ShowWaitMessage(null, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(150146, "Data Parsing") + Environment.NewLine + "'" + DataPath + "'", TzWaitOptionsEnum.AssemblyInfo, false, TzWaitEnum.Data, null);

			// Keeps the UI thread pumping messages in 100 ms steps, so the form stays responsive
			// and the abort button can be used. The loop ends once waitParsing is set.
			while (!waitParsing.WaitOne(100, false))
				Application.DoEvents();
		}

		/// <summary>
		/// Unless the user cancelled, the grid gets a final refresh. The buttons are then restored,
		/// and Next and a full bar are given only for OK. isParsing is set to true whatever the
		/// result. The finally block always hides the wait message and sets waitParsing, so the
		/// loop in DataParsing ends even if a step above throws.
		/// </summary>
		void DataParsingEnd(ParsingResult res)
		{
			try
			{
				if (timerProgress != null)
					timerProgress.Stop();

				if (res != ParsingResult.CancelledByUser)
					ParsingProcess();

				SetParsingCaption("");

				grid_ParsingProcess.BeginUpdate();
				grid_ParsingProcess.EndUpdate();
				pb_Parsing.StopTimer();

				btn_Parsing.Visible = true;
				btn_AbortParsing.Visible = false;

				wizard.BackEnabled = true;
				wizard.CancelEnabled = true;

				bool isDone = res == ParsingResult.OK;
				wizard.NextEnabled = isDone;

				pb_Parsing.Value = isDone ? pb_Parsing.Maximum : pb_Parsing.Minimum;
				
				isParsing = true;
				// When closing was requested during parsing, the dialog closes as cancelled once
				// the run ends.
				if (isCloseProcessing)
					DialogResult = DialogResult.Cancel;
			}
			finally
			{
				if (netClient != null)
					netClient.HideWaitMessage(TzWaitEnum.Data);

				waitParsing.Set();
			}
		}

		/// <summary>
		/// Only asks the parser to stop. The wizard is updated later, when DataParsingEnd runs.
		/// </summary>
		void DataParsingAbort()
		{
			if (parser != null)
			{
				parser.Abort();
			}
		}

		/// <summary>
		/// After a parse, the counts get a final refresh and the bar is filled. If any messages
		/// were collected, they are written as a tab-separated log to the parser's LogFilePath, the
		/// errors tab is selected and the log is opened in Notepad. The run still ends as OK, so
		/// Next is enabled even when errors exist.
		/// </summary>
		void OnDataParsed()
		{
			if (parser != null)
			{
				if (timerProgress != null)
					timerProgress.Stop();

				ParsingProcess();
				pb_Parsing.Value = pb_Parsing.Maximum;

				bool hasErrors = grid_ParsingErrors.Rows.Count > 0;
				logFileParserPath = parser.LogFilePath;
				if (hasErrors)
				{
					TextWriter file = null;
					try
					{
						file = File.CreateText(logFileParserPath);
						// Each grid row becomes one line: every column's trimmed value, each
						// followed by a tab, including after the last column.
						foreach (TzRow errorRow in grid_ParsingErrors.Rows)
						{
							StringBuilder logRow = new StringBuilder();
							foreach (TzColumn column in grid_ParsingErrors.Columns)
							{
								logRow.Append(errorRow[column].StringTrimValue);
								logRow.Append("\t");
							}
							file.WriteLine(logRow.ToString());
						}
					}
					catch { }
					finally
					{
						// Write failures are swallowed by the empty catch. The writer is closed
						// either way, and Notepad is still started on whatever was written.
						if (file != null)
							file.Close();
					}
					tab_ParsingControl.SelectedTab = tab_ParsingErrors;

					Process.Start("notepad.exe", logFileParserPath);
				}
			}

			DataParsingEnd(ParsingResult.OK);
		}

		/// <summary>
		/// Updates each grid row from its TableParseInfo while holding a lock on that info object.
		/// Only messages added since the last call are appended to the error grid. The visibility
		/// and colors are computed from the previously shown counts, so a change shows on the next
		/// call. Exceptions are reported through TzClient.ShowException rather than thrown.
		/// </summary>
		void ParsingProcess()
		{
			try
			{
				if (parser != null && parser.Data != null)
				{
					bool needRepaint = false;
					grid_ParsingProcess.BeginUpdate();

					foreach (TzRow row in grid_ParsingProcess.Rows)
					{
						TzTable table = (TzTable)row.Tag;
						TableParseInfo info = (TableParseInfo)parser.Data[table];

						lock (info)
						{
							int rows = row["rows"].IntValue;
							int errors = row["errors"].IntValue;
							int warnings = row["warnings"].IntValue;

							// Zero counts are hidden. Non-zero rows are shown in blue, errors in
							// red and warnings in green.
							row["rows"].Visible = rows != 0;

							row["errors"].Visible = errors != 0;
							row["errors"].ForeColor = errors != 0 ? Color.Red : Color.Black;

							row["warnings"].Visible = warnings != 0;
							row["warnings"].ForeColor = warnings != 0 ? Color.Green : Color.Black;

							row["rows"].ForeColor = rows == 0 ? Color.Black : Color.Blue;

							// The caption names the last table whose row count changed in this
							// pass.
							if (info.CountRows != rows)
							{
								needRepaint = true;
								SetParsingCaption("[ " + info.TableName + " ]");
								row["rows"].Value = info.CountRows;
							}
							// The loops start at the previously shown counts. For example, if the
							// grid shows 2 errors and info holds 5, only Errors[2], Errors[3] and
							// Errors[4] are appended. Warnings follow in green.
							if (info.CountErrorsAndWarnings != errors + warnings)
							{
								needRepaint = true;

								row["errors"].Value = info.CountErrors;
								row["warnings"].Value = info.CountWarnings;

								grid_ParsingErrors.BeginUpdate();
								for (int i = errors; i < info.CountErrors; i++)
								{
									TzRow rowErr = grid_ParsingErrors.NewRow();
									rowErr["num"].Value = grid_ParsingErrors.Rows.Count + 1;
									rowErr["table"].Value = row["table"].StringTrimValue;
									rowErr["error"].Value = (string)info.Errors[i];
									grid_ParsingErrors.Rows.Add(rowErr);
								}
								for (int i = warnings; i < info.CountWarnings; i++)
								{
									TzRow rowErr = grid_ParsingErrors.NewRow();
									rowErr["num"].Value = grid_ParsingErrors.Rows.Count + 1;
									rowErr["table"].Value = row["table"].StringTrimValue;
									rowErr["error"].Value = (string)info.Warnings[i];
									rowErr["error"].ForeColor = Color.Green;
									grid_ParsingErrors.Rows.Add(rowErr);
								}
								grid_ParsingErrors.EndUpdate(TzGridRedrawObjectType.ClearProperties);
							}
						}
					}
					grid_ParsingProcess.EndUpdate(needRepaint ? TzGridRedrawObjectType.OnlyEditingRow : TzGridRedrawObjectType.None);
				}

				// The bar rises by 1 on each call and wraps to the minimum at the maximum, serving
				// as a busy indicator rather than a measure of progress.
				if (pb_Parsing.Value == pb_Parsing.Maximum)
					pb_Parsing.Value = pb_Parsing.Minimum;
				else
					pb_Parsing.Value += 1;
			}
			catch (Exception exc)
			{
				TzClient.ShowException(exc);
			}
		}

		#endregion

		#region Importing Operating

		/// <summary>
		/// Returns without action when there is no netClient or the data is already imported. A
		/// finished import prunes tables from this same DataSet and adds ImportSettings, then sets
		/// isNeedReloadDataSet. The parser's data is therefore reloaded before the next attempt.
		/// </summary>
		private void ImportData()
		{
			if (netClient == null || isImported)
				return;

			if (isNeedReloadDataSet)
				parser.ReloadDS();

			DataSet ds = parser.ResultDS;

			//проверка совпадения имен клиентов
			DataTable t = ds.Tables["Client"];
			// The client name is read from the first row of the Client table. Tax imports adopt
			// it. Other kinds ask for confirmation when the name differs from the current client,
			// ignoring case, with Cancel as the default button.
			if (t != null && t.Rows.Count > 0)
			{
				string importClientName = (string)t.Rows[0]["name"];
				if (Settings.ImportKind == TzImportKind.Tax)
				{
					Settings.ImportClient = importClientName;
				}
				else
				{
					// A hidden form uses its Owner as the message box owner.
					Form owner = Visible ? this : this.Owner;
					if (StringComparer.OrdinalIgnoreCase.Compare(importClientName, netClient.Client.Name) != 0 &&
						MessageBox.Show(owner,
						TzLocalization.CreateText(150179, "Names of current client and imported client are different. Continue import ?"),
						TzLocalization.CreateText(150180, "Import"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
					   == DialogResult.Cancel)
					{
						// Declining while hidden closes the dialog as cancelled by the user. A
						// visible form simply stays on the page.
						if (!Visible)
						{
							isUserCancelled = true;
							DialogResult = DialogResult.Cancel;
						}
						return;
					}
				}
			}

			// If isConfirmed has a value when the import finishes, it decides the DialogResult at
			// the end of this method.
			isConfirmed = null;
			isImported = false;
			isImportedClient = false;
			wizard.BackEnabled = false;
			wizard.NextEnabled = false;
			wizard.CancelEnabled = true;
			btn_Import.Visible = false;
			btn_ImportAbort.Visible = true;
			// The abort button is shown but stays disabled until the client config has been saved.
			btn_ImportAbort.Enabled = false;
			importControl.Clear();
			pb_Import.Minimum = 0;
			pb_Import.Maximum = 100;
			pb_Import.Value = importControl.ProgressValue = 0;
			SetWizardButtons();

			using (TzQuery query = new TzQuery(this, TzCommand.UpdateData))
			{
				query.DS = ds;
				query.UseMemory = false;

				List<string> tables = new List<string>();
				foreach (TzTable tableEnum in Settings.TableFilter)
				{
					string t1 = TzTableProvider.Instance[tableEnum].TableName;
					tables.Add(t1);
				}

				// Keeps only tables that have rows and whose name is in Settings.TableFilter. The
				// index advances only when a table is kept, because RemoveAt shifts the next table
				// into position i. For example, with [A (empty), B], A is removed and B is then
				// checked at index 0.
				for (int i = 0; i < ds.Tables.Count; )
				{
					DataTable t1 = ds.Tables[i];
					if (t1.Rows.Count == 0 || !tables.Contains(t1.TableName))
					{
						ds.Tables.RemoveAt(i);
					}
					else
					{
						i++;
					}
				}
				// Any previous ImportSettings table is replaced by the current settings,
				// serialized by TzConfigManager, so they travel with the data.
				if (ds.Tables.Contains("ImportSettings"))
					ds.Tables.Remove("ImportSettings");

				DataTable exportTable = TzConfigManager.Serialize(Settings, "ImportSettings");
				ds.Tables.Add(exportTable);

				pb_Import.Value = 0;

				bool b = !Visible;
				TzWaitEnum waitEnum = TzWaitEnum.Disk;

				try
				{
					if (b) netClient.ShowWaitMessage(null, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(150147, "Data Importing") + Environment.NewLine + "'" + DataPath + "'", TzWaitOptionsEnum.AssemblyInfo, false, waitEnum, null);
					netClient.SaveClientConfig(query);
					btn_ImportAbort.Enabled = true;
					btn_ImportAbort.Focus();

					// ImportProcess is passed as the progress callback. The import goes on to
					// logging when the result is OK, and also when it failed for any reason other
					// than a user cancellation. A cancellation closes the dialog.
					using (TzQuery queryRes = netClient.ProcessQuery(query, false, ImportProcess))
					{
						if (timerProgress != null)
							timerProgress.Stop();

						TzCommandError result = queryRes.Result;
						if (result == TzCommandError.OK || (!isUserCancelled && result != TzCommandError.CancelledByUser))
						{
							ImportProcess();
							pb_Import.Value = pb_Import.Maximum;
							isNeedReloadDataSet = true;
							isNeedConfirmation = false;
							SetImportCaption("");

							// A log is built from the settings and the server's response DataSet.
							// If the file exists, it is opened in Notepad, and a failed launch is
							// ignored.
							LogPath = importControl.CreateLog(Settings, queryRes.DS);
							if (File.Exists(LogPath))
							{
								try
								{
									Process.Start("notepad.exe", LogPath);
								}
								catch (Exception)
								{
								}
							}

							if (result == TzCommandError.OK)
							{
								netClient.OnImport(queryRes);

								// The first ImportInfo row reports whether the server created a
								// new client.
								DataRow row = queryRes.DS.Tables["ImportInfo"].Rows[0];
								isImportedClient = (bool)row["isNewClient"];

								// The parser log is deleted unless parsing files are to be kept,
								// and a failed delete is ignored.
								if (!Settings.IsSaveParsingFiles)
								{
									try
									{
										File.Delete(logFileParserPath);
									}
									catch (Exception)
									{
									}
								}

								// Renames the imported file to ".bak", first replacing any
								// existing backup. For a CSV directory, every *.csv file in it is
								// renamed. Any exception ends the renaming silently and does not
								// change the import result.
								if (Settings.IsRenameFileToBAK)
								{
									try
									{
										string importFileOrDir = DataPath;
										if (File.Exists(importFileOrDir))
										{
											string destFileName = importFileOrDir + ".bak";
											if (File.Exists(destFileName))
												TzUtils.DeleteFile(destFileName);
											File.Move(importFileOrDir, destFileName);
										}
										else if (Directory.Exists(importFileOrDir) && Settings.ImportSource == TzImportSource.CSV)
										{
											string dir = importFileOrDir;
											string[] files = Directory.GetFiles(dir, "*.csv");
											for (int i = 0; i < files.Length; i++)
											{
												string s = files[i];
												string destFileName = s + ".bak";
												if (File.Exists(destFileName))
													TzUtils.DeleteFile(destFileName);
												File.Move(s, destFileName);
											}
										}
									}
									catch (Exception)
									{
									}
								}

								wizard.NextEnabled = true;
								wizard.CancelEnabled = false;
								wizard.BackEnabled = true;
								isImported = true;
								// For a hidden run, Beam imports just hide the wait message.
								// Otherwise a completion message is shown, and waitEnum switches
								// to OK so the finally block hides it by that kind.
								if (b)
								{
									if (Settings.IsBeam)
									{
										netClient.HideWaitMessage(waitEnum);
									}
									else
									{
										waitEnum = TzWaitEnum.OK;
										netClient.ShowWaitMessage(null, TzLocalization.CreateText(150147, "Data Importing"), TzLocalization.CreateText(150327, "Import completed") + Environment.NewLine + "'" + DataPath + "'", TzWaitOptionsEnum.Info, false, waitEnum, null);
									}
								}
							}
							else
							{
								// On a server error the user can go back or cancel, and the
								// query's message is shown.
								wizard.NextEnabled = false;
								wizard.CancelEnabled = true;
								wizard.BackEnabled = true;
								TzClient.ShowQueryMessage(queryRes);
							}
						}
						else
						{
							// On cancellation the dialog closes at once. The finally block still
							// hides the wait message, but the import buttons are not restored.
							DialogResult = DialogResult.Cancel;
							return;
						}
					}
				}
				finally
				{
					netClient.HideWaitMessage(waitEnum);
				}
			}

			btn_Import.Visible = true;
			btn_ImportAbort.Visible = false;

			// A visible form that is not modal hides itself once the import ends.
			if (Visible && !Modal)
				Hide();

			if (isConfirmed.HasValue)
				DialogResult = isConfirmed.Value ? DialogResult.OK : DialogResult.Cancel;
			else
			{
				if (Visible)
				{
					// With no confirmation value, timeout is set to 10. Finish or Cancel is
					// focused and flagged through isNeedFinish or isNeedCancel, and one tick runs
					// immediately before the timer starts.
					timeout = 10;
					if (wizard.NextEnabled)
					{
						isNeedFinish = true;
						wizard.FinishFocus();
					}
					else if (wizard.CancelEnabled)
					{
						isNeedCancel = true;
						wizard.CancelFocus();
					}
					timerProgress_Tick(this, EventArgs.Empty);
					timerProgress.Start();
				}
			}
		}

		/// <summary>
		/// Lets importControl advance and mirrors its progress on the import bar. ImportData passes
		/// this as the query callback and also calls it once after the query returns.
		/// </summary>
		void ImportProcess()
		{
			importControl.ImportProcess();
			pb_Import.Value = importControl.ProgressValue;
		}

		/// <summary>
		/// Uses the main form as the owner window when this form is hidden, and returns what
		/// netClient.Abort reports.
		/// </summary>
		bool ImportAbort(bool showDialog)
		{
			IWin32Window window = !Visible ? TzClient.MainForm : (IWin32Window)this;
			return netClient.Abort(window, showDialog);
		}

		#endregion

		#region Other Operating

		/// <summary>
		/// Each list item becomes one clipboard line: the item text, then each sub-item's text,
		/// every value followed by a tab.
		/// </summary>
		void CopyToClipboard(ListView listView)
		{
			StringBuilder sb = new StringBuilder();
			foreach (ListViewItem item in listView.Items)
			{
				sb.Append(item.Text + "\t");
				foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
					sb.Append(sub.Text + "\t");
				sb.Append(Environment.NewLine);
			}
			TzUtils.SetClipboardText(sb.ToString());
		}

		/// <summary>
		/// For Tax imports, the server entry matching the stored storage's instance is selected,
		/// ignoring case. If none matches, the first entry is used and the storage search is
		/// skipped. The chosen storage ID, or an empty string, is saved, and ImportClient is
		/// cleared. Other kinds select the first entries, and default settings take the current
		/// client's name.
		/// </summary>
		void SetImportKind()
		{
			//получаем доступную базу данных
			if (Settings.ImportKind == TzImportKind.Tax)
			{
				DradeRen taxDb = DradeRen.FromID(Settings.DBStorage, false);
				foreach (string db in cb_DBServer.Items)
					if (TzIxtaVikHelper.EqualNoCase(db, taxDb.Instance, false))
					{
						cb_DBServer.SelectedItem = db;
						break;
					}

				if (cb_DBServer.SelectedItem == null && cb_DBServer.Items.Count > 0)
				{
					cb_DBServer.SelectedIndex = 0;
				}
				else
				{
					foreach (object item in cb_DBStorage.Items)
						if (TzIxtaVikHelper.EqualNoCase((item as DradeRenStorage).Database, taxDb.Database, false))
						{
							cb_DBStorage.SelectedItem = item;
							break;
						}
				}
				if (cb_DBStorage.SelectedItem != null)
					Settings.DBStorage = (cb_DBStorage.SelectedItem as DradeRenStorage).ID;
				else
					Settings.DBStorage = string.Empty;
				
				Settings.ImportClient = string.Empty;
			}
			else
			{
				if (Settings == TzImportSettings.Default)
					Settings.ImportClient = netClient.Client.Name;

				cb_DBServer.SelectedIndex = 0;
				cb_DBStorage.SelectedIndex = 0;
			}

			// Each kind sets the table filter and the controls. Tax, Backup and Template force
			// overriding of documents. Components toggles Client and Customdata in the default
			// filter with XOR and enables the number range only while "new all transactions" is
			// checked.
			TzFilter newTableFilter = TzFilter.EmptyFilter;
			bool isSystemDataDisable = false;
			switch (Settings.ImportKind)
			{
				case TzImportKind.Tax:
					newTableFilter = TzTypesSettings.DefaultTableFilter;
					Settings.DocHandlingKind = TzDocHandlingKind.Override;
					chb_NewVATPeriod.Visible = false;
					rb_NewAllTransaction.Enabled = be_NumberRange.Enabled = false;
					gb_Defaults.Visible = true;
					rb_OverrideTransaction.Checked = true;
					break;
				case TzImportKind.Backup:
					newTableFilter = TzTypesSettings.DefaultTableFilter;
					Settings.DocHandlingKind = TzDocHandlingKind.Override;
					chb_NewVATPeriod.Checked = Settings.IsCreateNewVATPeriod;
					chb_NewVATPeriod.Visible = true;
					rb_NewAllTransaction.Enabled = be_NumberRange.Enabled = false;
					gb_Defaults.Visible = false;
					rb_OverrideTransaction.Checked = true;
					break;
				case TzImportKind.Template:
					newTableFilter = TzTypesSettings.DefaultTableFilter;
					Settings.DocHandlingKind = TzDocHandlingKind.Override;
					chb_NewVATPeriod.Visible = false;

					chb_WithSystemData.Checked = false;
					rb_NewAllTransaction.Enabled = be_NumberRange.Enabled = false;
					gb_Defaults.Visible = false;
					rb_OverrideTransaction.Checked = true;
					// System data is disabled on the finish page only for a Template edited in
					// edit mode.
					isSystemDataDisable = isEditMode;
					break;
				case TzImportKind.Components:
					newTableFilter = TzTypesSettings.DefaultTableFilter ^ TzTable.Client ^ TzTable.Customdata;
					chb_NewVATPeriod.Visible = false;
					rb_NewAllTransaction.Enabled = true;
					be_NumberRange.Enabled = rb_NewAllTransaction.Checked;
					gb_Defaults.Visible = false;
					break;
			}
			wizard.SetFinishPage(wp_Source, isSystemDataDisable);

			//список таблиц
			if (Settings.SystemDataState == IxtaVik.Shared.CheckState.Checked)
				newTableFilter |= TzTable.DeclaManage;
			else
				newTableFilter ^= TzTable.DeclaManage;
			// The filter is assigned only when it differs, and FillNumbers then refreshes with the
			// final settings.
			if (Settings.TableFilter != newTableFilter)
				Settings.TableFilter = newTableFilter;

			FillNumbers();
		}

		#endregion
	}
}
