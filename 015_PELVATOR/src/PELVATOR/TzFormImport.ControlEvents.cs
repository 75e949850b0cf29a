/*
 * Event handlers for the import form keep an import settings object and the on-screen controls in
 * step. Most handlers copy a control's value into Settings only while lockControls is unlocked.
 * Code that fills controls from Settings takes that lock first, so the resulting change events do
 * not write back. The separate locks m_LockEncoding, m_LockCulture and m_LockFillData stop pairs
 * of handlers from re-triggering each other. Choosing a data path or source funnels through
 * ChooseData and CheckExtData, which adjust the source and then call LoadDataSourceSettings.
 */
#pragma warning disable 1591

using System; 
using System.Linq; 
using System.Text; 
using System.Windows.Forms;
using System.Data; 
using System.IO;
using System.Threading;
using System.Globalization;

using TelbeNix; 
using IxtaVik; 
using PelriDor;
using ATM;

namespace PelvaTor
{  
//------------------------------------------------------------------------------
// v3.5.58 TzFormImport
//------------------------------------------------------------------------------
public partial class TzFormImport : PelriDor.TzForm
{
/// <summary>
/// Fills the three start-number editors from one of three places: the settings' custom numbers, the
/// constant 1, or the current client's record. The editors are filled under lockControls, so
/// de_*_TextChanged does not copy these values back into Settings; each of the three return paths
/// unlocks before leaving.
/// </summary>
private void FillNumbers()
{
		if (Settings == null)
				return;
		lockControls.Lock();
		if (Settings.UseCustomStartNumbers)
		{
				de_AddressNum.IntValue = Settings.AddressNum;
				de_ReceivablesNum.IntValue = Settings.ReceivablesNum;
				de_PayablesNum.IntValue = Settings.PayablesNum;
				lockControls.Unlock();
				return;
		}
		DradaVel.Client client = netClient.Client;
		// Booking imports and a client with no ID (TzTypes.NoID) both start every counter at 1
		// instead of reading the client record.
		if (Settings.ImportKind == TzImportKind.IK_Booking || client.ID == TzTypes.NoID)
		{
				de_AddressNum.IntValue = 1;
				de_ReceivablesNum.IntValue = 1;
				de_PayablesNum.IntValue = 1;
				lockControls.Unlock();
				return;
		}
		de_AddressNum.IntValue = client[TzClientFrnFilter.NK_AddressNum].IntValue;
		de_ReceivablesNum.IntValue = client[TzClientFrnFilter.NK_ReceivablesNum].IntValue;
		de_PayablesNum.IntValue = client[TzClientFrnFilter.NK_PayablesNum].IntValue;
		lockControls.Unlock();
}

// v3.5 --------------
private bool ChooseData(bool fromDir)
{
		// Form-source imports of kind Booking or Dataset always use a folder, whatever the caller
		// asked for, and the menu check marks below show the mode actually used.
		if (Settings.ImportSource == TzImportSource.Form)
		{
				if (Settings.ImportKind == TzImportKind.IK_Booking || Settings.ImportKind == TzImportKind.IK_Dataset)
						fromDir = true;
		}
		mi_ChooseFile.Checked = !fromDir;
		mi_ChooseDir.Checked = fromDir;

		// The dialogs start in the default data path unless the current DataPath splits into a
		// folder and a file name, in which case they start in that folder with that file
		// preselected where the dialog supports it.
		string filePath = TzImportSettings.DefaultDataPath;
		string fileDir = null;
		string fileWithExt = string.Empty;
		string fileName = null;
		if (TzUtils.GetDirAndFile(Settings.DataPath, ref fileDir, ref fileName))
		{
				filePath = fileDir;
				fileWithExt = fileName;
		}
		string path = null;
		switch (Settings.ImportSource)
		{
		case TzImportSource.ObbenixXML:
				if (fromDir)
				{
						using (FolderBrowserDialog dlg = new FolderBrowserDialog())
						{
								dlg.SelectedPath = filePath;
								dlg.Description = TzLocalization.CreateText(150287, "Choose XML folder", null);

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.SelectedPath;
						}
				}
				else
				{
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
								dlg.InitialDirectory = filePath;
								dlg.FileName = fileWithExt;
								// A previously chosen .zip file keeps "zip" as the default
								// extension; any other or empty name falls back to "xml".
								dlg.DefaultExt = Path.GetExtension(fileWithExt)?.ToLower() == ".zip" ? "zip" : "xml";
								dlg.Title = TzLocalization.CreateText(150182, "Choose XML File (*.xml) or compressed xml file (*.zip)", null);
								dlg.Filter = TzLocalization.CreateText(150384, "xml and zip files (*.xml; *.zip)", null) + "|*.xml;*.zip|" +
										TzLocalization.CreateText(150285, "xml files (*.xml)", null) + "|*.xml|" +
										TzLocalization.CreateText(150288, "Zip compressed xml files (*.zip)", null) + "|*.zip|" +
										TzLocalization.CreateText(150286, "All files (*.*)", null) + "|*.*";

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.FileName;
						}
				}
				break;

		case TzImportSource.Sage:
				if (fromDir)
				{
						using (FolderBrowserDialog dlg = new FolderBrowserDialog())
						{
								dlg.SelectedPath = filePath;
								dlg.Description = TzLocalization.CreateText(150183, "Choose a directory with Alibaba client data", null);

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.SelectedPath;
						}
				}
				else
				{
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
								dlg.InitialDirectory = filePath;
								dlg.Title = TzLocalization.CreateText(150398, "Choose Sage ini file", null);
								dlg.Filter = TzLocalization.CreateText(150321, "Sage ini file", null) + "|Sfbini.dat;mandant.xml|" +
										TzLocalization.CreateText(150286, "All files (*.*)", null) + "|*.*";

								// For Sage the user picks the ini file, but only its containing
								// folder is stored as the data path.
								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = Path.GetDirectoryName(dlg.FileName);
						}
				}
				break;

		case TzImportSource.Taf:
				if (fromDir)
				{
						using (FolderBrowserDialog dlg = new FolderBrowserDialog())
						{
								dlg.SelectedPath = filePath;
								dlg.Description = TzLocalization.CreateText(150399, "Choose TAF folder", null);

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.SelectedPath;
						}
				}
				else
				{
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
								dlg.InitialDirectory = filePath;
								dlg.Title = TzLocalization.CreateText(150210, "Choose TAF File", null);
								dlg.Filter = TzLocalization.CreateText(150289, "taf files (*.taf)", null) + "|*.taf|" + TzLocalization.CreateText(150286, "All files (*.*)", null) + "|*.*";
								dlg.FileName = fileWithExt;
								dlg.DefaultExt = @"taf";

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.FileName;
						}
				}
				break;

		case TzImportSource.Form:
				if (fromDir)
				{
						using (FolderBrowserDialog dlg = new FolderBrowserDialog())
						{
								dlg.SelectedPath = filePath;
								dlg.Description = TzLocalization.CreateText(150211, "Choose a directory with CSV data", null);

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.SelectedPath;
						}
				}
				else
				{
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
								// The file name is always preset to sfbbuch.csv here, so the
								// earlier fileWithExt is not used for this source.
								dlg.FileName = @"sfbbuch.csv";
								dlg.DefaultExt = @"csv";
								dlg.InitialDirectory = filePath;
								dlg.Title = TzLocalization.CreateText(150400, "Choose CSV file (*.csv)", null);
								dlg.Filter = TzLocalization.CreateText(150322, "CSV file", null) + @"|*.csv|" + TzLocalization.CreateText(150286, "All files (*.*)", null) + "|*.*";

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.FileName;
						}
				}
				break;

		case TzImportSource.Abacus:
				if (fromDir)
				{
						using (FolderBrowserDialog dlg = new FolderBrowserDialog())
						{
								dlg.SelectedPath = filePath;
								dlg.Description = TzLocalization.CreateText(150391, "Choose a directory with Abacus CSV data", null);

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.SelectedPath;
						}
				}
				else
				{
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
								dlg.InitialDirectory = filePath;
								dlg.Title = TzLocalization.CreateText(150401, "Choose Abacus CSV file", null);
								dlg.Filter = TzLocalization.CreateText(150322, "CSV file", null) + "|*.csv|" + TzLocalization.CreateText(150286, "All files (*.*)", null) + "|*.*";
								dlg.FileName = "fibu.csv"; // v3.5.52
								dlg.DefaultExt = @"csv";

								if (dlg.ShowDialog(this) == DialogResult.OK)
										path = dlg.FileName;
						}
				}
				break;
		}

		// Cancelling any dialog, or a source that matches no case, leaves path null: DataPath is
		// kept unchanged and false is returned.
		if (path == null)
		return false;
		
		Settings.DataPath = path;
		// CheckExtData may switch the import source to match the chosen file's extension, for
		// example a .taf file chosen while the source is XML.
		CheckExtData();
		return true;
}
// v3.5 --------------
private void CheckExtData()
{
		// Matches the source to the DataPath extension and moves cb_DataSource to the same index
		// that cb_DataSource_SelectedIndexChanged maps back: 0 for XML, 2 for TAF, 3 for Form. The
		// lock keeps that handler from firing a second LoadDataSourceSettings.
		lockControls.Lock();
		switch (Path.GetExtension(Settings.DataPath).ToUpper())
		{
		case ".ZIP":
		case ".XML":
				if (Settings.ImportSource != TzImportSource.ObbenixXML)
				{
						cb_DataSource.SelectedIndex = 0;
						Settings.ImportSource = TzImportSource.ObbenixXML;
				}
				break;
		case ".TAF":
				if (Settings.ImportSource != TzImportSource.Taf)
				{
						Settings.ImportSource = TzImportSource.Taf;
						cb_DataSource.SelectedIndex = 2;
				}
				break;
		// A .csv file is valid for both Form and Abacus, so Abacus is kept and only other sources
		// are switched to Form.
		case ".CSV":
				if (Settings.ImportSource != TzImportSource.Form &&
						Settings.ImportSource != TzImportSource.Abacus)
				{
						Settings.ImportSource = TzImportSource.Form;
						cb_DataSource.SelectedIndex = 3;
				}
				break;
		}
		// Runs even when the extension is unknown or the source did not change, so source-specific
		// settings are always reloaded.
		LoadDataSourceSettings();
		lockControls.Unlock();
}
// v3.5 --------------
public void ShowMessageNoFiles()
{
		MessageBox.Show(Visible ? this : Owner,
				TzLocalization.CreateToolTipText(150395, "There is no files for import in folder '{0}'", Settings.DataPath),
				TzLocalization.CreateText(150395, "Import", null), MessageBoxButtons.OK, MessageBoxIcon.Information);
}
// v3.5 --------------
public bool ShowMessageNotExistData()
{
		// The form itself owns the message box when it is visible, otherwise its Owner does, so
		// the message still has a parent window while the form is hidden.
		Form owner = Visible ? this : Owner;
		bool isDir = Settings.IsDir;
		string message = isDir ?
				TzLocalization.CreateText(150402, "Directory '{0}' not exist.", Settings.DataPath) :
				TzLocalization.CreateText(150405, "File '{0}' not exist.", Settings.DataPath);
		// Only when IsUpdateAccessed is set does the user get an OK/Cancel choice, and true is
		// returned just for OK; otherwise the message is informational and the result is always
		// false.
		if (IsUpdateAccessed)
		{
				string question = isDir ?
						TzLocalization.CreateText(150403, "Do you want to select another directory?", null) :
						TzLocalization.CreateText(150404, "Do you want to select another file?", null);
				return MessageBox.Show(owner, TzFormat.CreateText("{0}{x}{1}", message, question), TzLocalization.CreateText(150395, "Import", null),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
		}
		MessageBox.Show(owner, message, TzLocalization.CreateText(150395, "Import", null), MessageBoxButtons.OK, MessageBoxIcon.Information);
		return false;
}
// v3.5 --------------
private void bar_TemplateChanged(TzTemplateSettings template)
{
		// Template changes raised while the form is being filled are ignored.
		if (lockControls.Locked)
		return;
		
		// workSettings is reset to hold just the newly chosen template. Setting DialogResult to
		// Retry closes the form when it is shown modally, and the caller receives Retry as the
		// result.
		workSettings.Clear();
		workSettings.Add(template as TzImportSettings);
		if (template.isModified)
				isEditMode = true;
		DialogResult = DialogResult.Retry;
}
// v3.5 --------------
private void bar_TemplateOnSaved(TzTemplateSettings template)
{
		LoadSettings();
}
// v3.5 --------------
private void chb_SaveParcingFiles_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsSaveParsingFiles = chb_SaveParcingFiles.Checked;
		// The folder text and the group visibility are refreshed even while locked, so loading
		// settings under lockControls still updates this part of the screen.
		tb_ParcingFolder.Text = Settings.ParsingFolder;
		gb_FolderParsingFiles.Visible = Settings.IsSaveParsingFiles;
}
// v3.4 --------------
private void chb_NewVATPeriod_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsCreateNewVATPeriod = chb_NewVATPeriod.Checked;
}
// v3.5 --------------
private void chb_VATConvert_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsVATConvert = chb_VATConvert.Checked;
}
// v3.5 --------------
private void chb_GL_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsGLImport = chb_GL.Checked;
}
// v3.5 --------------
private void chb_WithSystemData_CheckStateChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
		{
				Settings.SystemDataState = chb_WithSystemData.CheckState;
				// Checked ORs the DocHead and TransactionHead flags into TableFilter; any other
				// check state, Unchecked or Indeterminate, applies the same two flags with
				// exclusive or.
				if (Settings.SystemDataState == CheckState.Checked)
						Settings.TableFilter |= TzTable.DocHead | TzTable.TransactionHead;
				else
						Settings.TableFilter ^= TzTable.DocHead | TzTable.TransactionHead;
		}
}
// v3.5 --------------
private void chb_WithUserData_CheckedChanged(object sender, EventArgs e)
{
		// The user-data option is stored only in debug mode; otherwise the checkbox change has no
		// effect on Settings.
		if (lockControls.Unlocked && TzTypesSettings.isDebugMode)
						Settings.WithUserData = chb_WithUserData.Checked;
}
// v3.5 --------------
private void chb_RenameToBAK_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsRenameFileToBAK = chb_RenameToBAK.Checked;
}
// v3.5 --------------
private void chb_CurrencyConvert_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.IsCurrencyConvert = chb_CurrencyConvert.Checked;
}
// v3.5 --------------
private void chb_DefaultEncoding_CheckedChanged(object sender, EventArgs e)
{
		// Checking default encoding disables the manual encoding controls and clears the encoding
		// combo. m_LockEncoding is held so cb_Encoding_SelectedIndexChanged does not re-check
		// rb_CustomEncoding.
		if (chb_DefaultEncoding.Checked)
		{
				rb_WindowsANSI.Enabled = false;
				rb_PC8.Enabled = false;
				rb_CustomEncoding.Enabled = false;
				cb_Encoding.Enabled = false;
				if (lockControls.Unlocked)
				{
						Settings.UseDefaultEncoding = true;
						m_LockEncoding.Lock();
						cb_Encoding.SelectedItem = null;
						m_LockEncoding.Unlock();
				}
				return;
		}

		rb_WindowsANSI.Enabled = true;
		rb_PC8.Enabled = true;
		rb_CustomEncoding.Enabled = true;
		cb_Encoding.Enabled = true;
		if (lockControls.Unlocked)
		{
				// Unchecking starts from the code page of Encoding.Default and selects its entry
				// in hashEncoding when there is one, or no entry otherwise.
				Settings.CodePage = Encoding.Default.CodePage;
				Settings.UseDefaultEncoding = false;
				m_LockEncoding.Lock();
				if (hashEncoding.Contains(Settings.CodePage))
				{
						TzEncodingInfo info = (TzEncodingInfo)hashEncoding[Settings.CodePage];
						// The resulting selection event still reaches
						// cb_Encoding_SelectedIndexChanged, which writes the selected entry's code
						// page to Settings while lockControls is unlocked.
						cb_Encoding.SelectedItem = info;
				}
				else
						cb_Encoding.SelectedItem = null;
				m_LockEncoding.Unlock();
		}
}
// v3.5 --------------
private void chb_ReplaceBookingText_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.ReplaceBookingText = chb_ReplaceBookingText.Checked;
}
// v3.5 --------------
private void chb_VATSimplified_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.VATSimplified = chb_VATSimplified.Checked;
}
// v3.5 --------------
private void cb_DataSource_SelectedIndexChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
		{
				// The indices must stay in step with the hard-coded indices that CheckExtData
				// assigns; an index outside 0 to 4 leaves ImportSource unchanged but still reloads
				// the source settings.
				switch (cb_DataSource.SelectedIndex)
				{
				case 0: // OBBENIX XML
						Settings.ImportSource = TzImportSource.ObbenixXML;
						break;

				case 1: // Sage
						Settings.ImportSource = TzImportSource.Sage;
						break;

				case 2: // TAF
						Settings.ImportSource = TzImportSource.Taf;
						break;

				case 3: // Form
						Settings.ImportSource = TzImportSource.Form;
						break;

				case 4:
						Settings.ImportSource = TzImportSource.Abacus;
						break;
				}
				LoadDataSourceSettings();
		}
}
// v3.5 --------------
private void cb_DBServer_SelectedIndexChanged(object sender, EventArgs e)
{
		string serverName = cb_DBServer.Text;
		// Refills the storage list with the entries in dbs whose Instance matches the server text
		// through EqualNoCase. When there is at least one match, the first is selected, which
		// raises cb_DBStorage_SelectedIndexChanged.
		cb_DBStorage.Items.Clear();
		var list = dbs.Where(d => d.Instance.EqualNoCase(serverName, false));
		foreach (DradeRenStorage dbStorage in list)
		{
		cb_DBStorage.Items.Add(dbStorage);
		}
		if (cb_DBStorage.Items.Count > 0)
		cb_DBStorage.SelectedIndex = 0;
}
// v3.5 --------------
private void cb_DBStorage_SelectedIndexChanged(object sender, EventArgs e)
{
		// This also writes while the controls are locked, as long as no storage ID is stored yet,
		// so filling the list gives an empty setting its first entry. No selection is stored as an
		// empty string.
		if (lockControls.Unlocked || string.IsNullOrEmpty(Settings.DBStorage))
						Settings.DBStorage = cb_DBStorage.SelectedItem == null ? string.Empty : (cb_DBStorage.SelectedItem as DradeRenStorage).ID;
}
// v3.5 --------------
private void cb_ThreadCulture_SelectedIndexChanged(object sender, EventArgs e)
{
		// Picking a culture in the combo marks the "select culture" radio button. m_LockCulture is
		// held meanwhile so rb_Culture_CheckedChanged does not overwrite the combo in return.
		if (m_LockCulture.Unlocked)
		{
				m_LockCulture.Lock();
				rb_SelectCulture.Checked = true;
				m_LockCulture.Unlock();
				if (lockControls.Unlocked)
						Settings.CultureName = ((CultureInfo)cb_ThreadCulture.SelectedItem).Name;
		}
}
// v3.5 --------------
private void cb_Encoding_SelectedIndexChanged(object sender, EventArgs e)
{
		// A manual encoding choice marks rb_CustomEncoding unless the change came from code
		// holding m_LockEncoding. When nothing is selected, CodePage is stored as 0.
		if (m_LockEncoding.Unlocked)
		{
				m_LockEncoding.Lock();
				rb_CustomEncoding.Checked = true;
				m_LockEncoding.Unlock();
		}
		if (lockControls.Unlocked)
						Settings.CodePage = cb_Encoding.SelectedItem == null ? 0 : (cb_Encoding.SelectedItem as TzEncodingInfo).CodePage;
}
// v3.5 --------------
private void cb_DataPath_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
		{
				// The typed path is trimmed and passed through RemoveInvalidPathChars before
				// storing. The extension check is skipped while m_LockFillData is held, so the
				// source is not switched while the path is being filled in.
				Settings.DataPath = cb_DataPath.Text.Trim().RemoveInvalidPathChars();
				if (m_LockFillData.Unlocked)
				{
						CheckExtData();
				}
		}
}
// v3.5 --------------
private void be_NumberRange_SelectedItemChanged(object sender, EventArgs e)
{
		// An empty NumberRange row stands in when nothing is selected, so the name box still reads
		// a value instead of dereferencing null.
		TzDataRow numRange = new TzDataRow(TzTable.NumberRange);
		if (be_NumberRange.SelectedItem != null)
		numRange = be_NumberRange.SelectedItem.Tag as TzDataRow;
		// The name box is updated even while locked; only the settings write below is skipped.
		tb_NumRange.Text = numRange[TzNumRangeFilter.Name].StringValue;
		if (lockControls.Locked)
		return;
		// When isAutoNext is set, the write is bracketed by Settings.Lock and Settings.Unlock.
		bool bNextAfter = isAutoNext;
		if (bNextAfter)
		Settings.Lock();
		// Only transaction imports keep a number range ID; every other kind stores NoID.
		if (Settings.ImportKind == TzImportKind.IK_Transactions)
		Settings.UpdateNumRangeFID = numRange.ID;
		else
		Settings.UpdateNumRangeFID = TzTypes.NoID;
		if (bNextAfter)
		Settings.Unlock();
}
// v3.5 --------------
private void ce_ListClient_SelectedIndexChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
		{
				DradaVel.Client client = ce_ListClient.SelectedItem as DradaVel.Client;
				Settings.TemplateClient = client.Name;
				Settings.TemplateClientGuid = client.GUID;
		}
}
// v3.5 --------------
private void lv_Process_MouseDoubleClick(object sender, MouseEventArgs e)
{
		if (grid_ParsingProcess.SelectedRow != null)
		{
				// Each grid row's Tag holds the TzTable it describes, which keys the parse results
				// in parser.Data; the errors recorded for that table are shown in a modal dialog.
				var tableType = (TzTable)grid_ParsingProcess.SelectedRow.Tag;
				var infoParse = (TableParseInfo)parser.Data[tableType];
				TzFormErrorInfo infoForm = new TzFormErrorInfo();
				foreach (var err in infoParse.Errors)
				{
						infoForm.AddError(err);
				}
				infoForm.ShowDialog(this);
		}
}
// v3.5 --------------
private void btn_ChooseParsingFolder_Click(object sender, EventArgs e)
{
		using (FolderBrowserDialog dlg = new FolderBrowserDialog())
		{
				dlg.Description = TzLocalization.CreateText(150212, "Choose a directory for preservation parsed files", null);
				dlg.SelectedPath = Settings.ParsingFolder;

				// Only the text box is set here; tb_ParcingFolder_TextChanged then copies the
				// folder into Settings while unlocked.
				if (dlg.ShowDialog(this) == DialogResult.OK)
						tb_ParcingFolder.Text = dlg.SelectedPath;
		}
}
// v3.4 --------------
private void btn_ChooseVAT_Click(object sender, EventArgs e)
{
		ChooseVATFile();
}

// v3.5 --------------
private void btn_Parsing_Click(object sender, EventArgs e)
{
		// The flag is cleared before DataParsing starts a new run.
		isParsing = false;
		DataParsing();
}
private void btn_AbortParsing_Click(object sender, EventArgs e)
{
		DataParsingAbort();
}

// v3.5 --------------
private void btn_Import_Click(object sender, EventArgs e)
{
		// The flag is cleared before ImportData starts a new import.
		isImported = false;
		ImportData();
}
// v3.5 --------------
private void btn_ImportAbort_Click(object sender, EventArgs e)
{
		ImportAbort(true);
}

// v3.5 --------------
private void btn_ChooseCurrency_Click(object sender, EventArgs e)
{
		ChooseCurrencyFile();
}

// v3.5 --------------
private void btn_FilePath_Click(object sender, EventArgs e)
{
		ChooseData(false);
}
// v3.5 --------------
private void mi_ChooseFile_Click(object sender, EventArgs e)
{
		ChooseData(false);
}
// v3.5 --------------
private void mi_ChooseDir_Click(object sender, EventArgs e)
{
		ChooseData(true);
}
// v3.5 --------------
private void tb_Name_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.Name = tb_Name.Text.Trim();
}
// v3.5 --------------
private void tb_TemplateDescription_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.Description = tb_TemplateDescription.Text.Trim();
}
// v3.5 --------------
private void tb_ParcingFolder_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.ParsingFolder = tb_ParcingFolder.Text;
}
// v3.4 --------------
private void tb_FileNameVAT_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
						Settings.VatConvertPath = tb_FileNameVAT.Text;
}
// v3.5 --------------
private void de_AddressNum_TextChanged(object sender, EventArgs e)
{
		// The start numbers go back to Settings only when custom start numbers are enabled, so
		// automatic values shown by FillNumbers are never stored.
		if (lockControls.Unlocked && Settings.UseCustomStartNumbers)
						Settings.AddressNum = de_AddressNum.IntValue;
}
// v3.5 --------------
private void de_ReceivablesNum_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked && Settings.UseCustomStartNumbers)
						Settings.ReceivablesNum = de_ReceivablesNum.IntValue;
}
// v3.5 --------------
private void de_PayablesNum_TextChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked && Settings.UseCustomStartNumbers)
						Settings.PayablesNum = de_PayablesNum.IntValue;
}
// v3.5 --------------
private void rb_ImportType_CheckedChanged(object sender, EventArgs e)
{
		// Shared by all import-kind radio buttons; each button's Tag holds its TzImportKind. The
		// button being unchecked also raises this event and is ignored.
		TzRadioButton rb = sender as TzRadioButton;
		if (!rb.Checked)
		return;

		tb_Description.Text = TzLocalization.CreateToolTipText(rb.TextID, rb.Text);
		var ik = (TzImportKind)rb.Tag;

		// The database server and storage groups are shown only for Booking imports.
		gb_DBServer.Visible = gb_DBStorage.Visible = (ik == TzImportKind.IK_Booking);

		if (lockControls.Unlocked)
		{
				lockControls.Lock();
				// Leaving Booking clears the stored database storage, since only Booking uses it.
				// SetImportKind runs after unlocking.
				if (Settings.ImportKind == TzImportKind.IK_Booking && ik != TzImportKind.IK_Booking)
								Settings.DBStorage = string.Empty;
				Settings.ImportKind = ik;
				lockControls.Unlock();
				SetImportKind();
		}
}
// v3.5 --------------
private void rb_VAT_CheckedChanged(object sender, EventArgs e)
{
		// The VAT file button is enabled only when file conversion is chosen.
		btn_ChooseVAT.Enabled = rb_FileVAT.Checked;
		if (lockControls.Unlocked)
		{
				Settings.ImportVatConversionKind = rb_DefaultVAT.Checked ? TzImportVatConversionKind.Default : 
						(rb_NoVatConversion.Checked ? TzImportVatConversionKind.None : TzImportVatConversionKind.File);
				lockControls.Lock();
				// v3.5.52
				tb_FileNameVAT.Text = Settings.ImportVatConversionKind != TzImportVatConversionKind.File ? string.Empty : Settings.VatConvertPath;
				lockControls.Unlock();
				CheckPageSecond();
		}
}
// v3.5 --------------
private void rb_Culture_CheckedChanged(object sender, EventArgs e)
{
		// Ignores events raised while cb_ThreadCulture_SelectedIndexChanged or this handler itself
		// holds m_LockCulture.
		if (m_LockCulture.Locked)
						return;
		if ((sender as RadioButton).Checked)
		{
				if (m_LockCulture.Unlocked)
				{
						m_LockCulture.Lock();
						CultureInfo culture = null;
						// The German option maps to de-CH; any other checked button here maps to
						// CultureInfo.CurrentCulture.
						if (rb_GermanCulture.Checked)
								culture = CultureInfo.GetCultureInfo("de-CH");
						else
								culture = CultureInfo.CurrentCulture;

						// The combo is set under m_LockCulture, so its handler does not mark
						// rb_SelectCulture.
						cb_ThreadCulture.SelectedItem = culture;
						if (lockControls.Unlocked)
										Settings.CultureName = culture.Name;
						m_LockCulture.Unlock();
				}
		}
}
// v3.5 --------------
private void rb_CSVSeparator_CheckedChanged(object sender, EventArgs e)
{
				if (lockControls.Unlocked)
								Settings.IsCommaSeparator = rb_CSVSeparatorComma.Checked;
}
// v3.5 --------------
private void rb_Sign_CheckedChanged(object sender, EventArgs e)
{
		if (lockControls.Unlocked)
		{
				// Stores one of two fixed option strings: KMU when that button is checked, Kaefer
				// otherwise.
				if (rb_SignKMU.Checked)
						Settings.AbacusSignOption = @"KMU";
				else
						Settings.AbacusSignOption = @"Kaefer";
		}
}
// v3.5 --------------
private void rb_DocHanlingTransaction_CheckedChanged(object sender, EventArgs e)
{
		// The button being unchecked also fires this event, so only the newly checked one is
		// handled.
		if (!((TzRadioButton)sender).Checked)
				return;
		if (lockControls.Unlocked)
		{
				if (rb_NewTransaction.Checked)
						Settings.DocHandlingKind = TzDocHandlingKind.NewTransaction;
				else if (rb_OverrideTransaction.Checked)
						Settings.DocHandlingKind = TzDocHandlingKind.OverrideTransaction;
				else if (rb_UseExistingTransaction.Checked)
						Settings.DocHandlingKind = TzDocHandlingKind.UseExistingTransaction;
				else if (rb_IgnoreTransaction.Checked)
						Settings.DocHandlingKind = TzDocHandlingKind.IgnoreTransaction;
				else if (rb_NewAllTransaction.Checked)
						Settings.DocHandlingKind = TzDocHandlingKind.NewAllTransaction;
				// The number range picker is usable only for NewAllTransaction.
				be_NumberRange.Enabled = rb_NewAllTransaction.Checked;
		}
}
// v3.5 --------------

} // TzFormImport
}
