#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ATM;
using DradaVel;
using IxtaVik;
using TelbeNix;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, den die Mandantenseite und die Menüs Mandant, Import und Export des Hauptfensters rufen:
	/// neuer Mandant, Mandanteneigenschaften, Import mit einer Importvorlage, Export und die Bearbeitung der Vorlagen.
	/// </summary>
	public partial class TzClient
	{
		private const string XmlWizardRegistryKey = "Software\\Obbenix Software\\Obbenix\\PelvaTor";

		#region Mandant: neu, Eigenschaften

		/// <summary>
		/// Neuer Mandant: Kürzel und Stammdaten im Formular TzFormClientProperties; der Server legt ihn mit einem
		/// Geschäftsjahr für das laufende Jahr, den Vorgaben und der ersten MWST-Periode an (CMD_CLIENT_NEW).
		/// Danach wird die Mandantenliste neu gelesen und der neue Mandant gewählt.
		/// </summary>
		public void NewClient()
		{
			Client client = new Client();
			using (TzFormClientProperties dlg = new TzFormClientProperties(client, true))
			{
				if (dlg.ShowDialog(MainForm) != DialogResult.OK)
					return;
			}
			if (!ShowResult(NewClient(client)))
				return;
			LoadClients();
			ShowResult(SetGlobalClientByName(client.Name));
		}

		/// <summary>Eigenschaften des gewählten Mandanten (Menü und Mandantenseite).</summary>
		public void ClientProperties()
		{
			ClientProperties(MainForm, ClientAction.MODAL, null, null);
		}

		/// <summary>
		/// Eigenschaften des Mandanten client (null: der gewählte) im Formular TzFormClientDetail (ClientForm): gelesen mit
		/// CMD_CLIENT_GET, gespeichert vom Formular (Stammdaten, Vorgaben, Mandantenkonfiguration). action: MODAL zeigt es
		/// modal über owner, sonst neben dem Hauptfenster; data: Firmendaten eines Imports. Nach dem Speichern wird die
		/// Mandantenliste neu gelesen.
		/// </summary>
		public void ClientProperties(IWin32Window owner, ClientAction action, Client client, object data)
		{
			if (client == null)
				client = this.Client;
			if (client == null || client.ID <= 0)
				return;
			using (TzQuery query = new TzQuery(this, TzCommand.GetClient))
			{
				query.DS.Tables.Add(client.ExportToDataTable());
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
					TzFormClientDetail form = ClientForm;
					form.FillData(answer.DS, action, data);
					if ((action & ClientAction.MODAL) == ClientAction.MODAL)
					{
						// modal gezeigt wird das Fenster nur versteckt: freigeben, das nächste Öffnen baut es neu auf
						DialogResult result = form.ShowDialog(owner ?? MainForm);
						form.Dispose();
						if (result == DialogResult.OK)
							LoadClients();
					}
					else if (form.Visible)
						form.Activate();
					else
					{
						form.FormClosed += delegate { if (form.DialogResult == DialogResult.OK) LoadClients(); };
						form.Show(owner ?? MainForm);
					}
				}
			}
		}

		#endregion
		#region Import

		/// <summary>Import eines Mandanten aus einer XML-Sicherung (Mandantenseite): der Assistent der XML-Wiederherstellung.</summary>
		public void Import()
		{
			using (TzXMLWizardForm frm = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Restore, this, XmlWizardRegistryKey))
				frm.ShowDialog(MainForm);
			LoadClients();
		}

		/// <summary>
		/// Import mit der Vorlage settings. edit: die Vorlage bearbeiten statt importieren (aus der Standardvorlage wird
		/// eine neue eigene). Sonst liest der Parser der Importquelle die Datei (DataPath der Vorlage, sonst wählt sie der
		/// Benutzer) und der Server übernimmt seine Tabellen (TzCommand.UpdateData mit den Einstellungen als Tabelle
		/// "ImportSettings"); custom ohne edit ist der Import der Überwachung (Beam): ohne Dialoge, nur mit Protokoll.
		/// </summary>
		public void Import(bool edit, bool custom, TzImportSettings settings)
		{
			if (settings == null)
				settings = TzImportSettings.Default;
			if (edit)
			{
				// neue Vorlage aus "Import to client": Import in den offenen Mandanten, ohne die Tabelle Client (sonst legt der
				// Parser einen neuen Mandanten an, TzImportSettings.IsNewClient)
				if (custom && settings.GUID == Guid.Empty && settings.TableFilter.Contains(TzTable.Client))
				{
					settings = (TzImportSettings)settings.Clone();
					settings.ImportKind = TzImportKind.CUSTOM;
					settings.TableFilter = new TzFilter(settings.TableFilter) ^ TzTable.Client;
				}
				EditTemplateSettings(settings, TzTemplateSettingsType.Import);
				return;
			}

			bool silent = custom;
			string path = settings.DataPath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				if (silent)
					return;
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Filter = ImportFileFilter(settings.ImportSource);
					if (dlg.ShowDialog(MainForm) != DialogResult.OK)
						return;
					path = dlg.FileName;
				}
			}

			string message;
			TzCommandError result = RunImport(settings, path, out message);
			if (result == TzCommandError.OK)
			{
				if (settings.IsNewClient)
					LoadClients();
				if (!silent)
					MessageBox.Show(MainForm, TzLocalization.CreateText(0, "The import has been finished successfully."),
						TzLocalization.CreateText(520076, "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			LogMessage("TzClient.Import", path + ": " + (message ?? result.ToString()));
			if (!silent)
				MessageBox.Show(MainForm, message ?? TzLocalization.GetEnumText(result), TzLocalization.CreateText(520040, "Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		// Dateiauswahl nach der Importquelle der Vorlage
		private static string ImportFileFilter(TzImportSource source)
		{
			switch (source)
			{
				case TzImportSource.TAF: return "TAF (*.taf)|*.taf|*.*|*.*";
				case TzImportSource.CSV:
				case TzImportSource.ABACUS_CSV: return "CSV (*.csv)|*.csv|*.*|*.*";
				default: return "XML (*.xml)|*.xml|*.*|*.*";
			}
		}

		/// <summary>
		/// Führt den Parser der Importquelle auf die Datei path aus und schickt sein Ergebnis an den Server: nur Tabellen
		/// mit Zeilen, die der Tabellenfilter der Vorlage nennt. message: Meldung des Parsers oder des Servers.
		/// </summary>
		private TzCommandError RunImport(TzImportSettings settings, string path, out string message)
		{
			message = null;
			TzParser parser;
			switch (settings.ImportSource)
			{
				case TzImportSource.XML: parser = new TzXMLParser(settings, path); break;
				case TzImportSource.TAF: parser = new TAFParser(settings, path, TAFParserSource.TAF); break;
				case TzImportSource.CSV: parser = new TAFParser(settings, path, TAFParserSource.CSV); break;
				case TzImportSource.ABACUS_CSV: parser = new TzAbacusCSVParser(settings, path); break;
				default:
					message = TzLocalization.CreateText(0, "This import source is not supported: {0}", settings.ImportSource.ToString());
					return TzCommandError.INTERNAL_API_EXCEPTION;
			}

			using (parser)
			{
				if (!settings.IsNewClient && Client != null)
				{
					parser.ClientFID = Client.ID;
					parser.ClientGuid = Client.GUID;
				}
				string breakMessage = null;
				using (ManualResetEvent done = new ManualResetEvent(false))
				{
					// Tabellen des Mandanten, nach denen der Parser fragt, kommen leer: der Server gleicht über die Schlüsselfelder ab
					parser.NeedData += delegate(TzParserEventArgs e) { e.DataTable = new TzDataRow(e.TableEnum).CreateTableSchema(); };
					parser.DataParsed += delegate { done.Set(); };
					parser.BreakParsed += delegate(string text, bool byUser, Exception ex) { breakMessage = text ?? (ex == null ? null : ex.Message); done.Set(); };
					Cursor cursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						parser.Start();
						while (!done.WaitOne(100))
							Application.DoEvents();
					}
					finally
					{
						Cursor.Current = cursor;
					}
				}
				if (breakMessage != null)
				{
					message = breakMessage;
					return TzCommandError.INTERNAL_API_EXCEPTION;
				}

				DataSet ds = parser.ResultDS;
				List<string> tables = new List<string>();
				foreach (TzTable tableEnum in settings.TableFilter)
					tables.Add(TzTableProvider.Instance[tableEnum].TableName);
				for (int i = 0; i < ds.Tables.Count; )
				{
					if (ds.Tables[i].Rows.Count == 0 || !tables.Contains(ds.Tables[i].TableName))
						ds.Tables.RemoveAt(i);
					else
						i++;
				}
				if (ds.Tables.Contains("ImportSettings"))
					ds.Tables.Remove("ImportSettings");
				ds.Tables.Add(TzConfigManager.Serialize(settings, "ImportSettings"));

				using (TzQuery query = new TzQuery(this, TzCommand.UpdateData))
				{
					query.DS = ds;
					query.UseMemory = false;
					using (TzQuery answer = ProcessQuery(query, false))
					{
						if (answer.Result == TzCommandError.OK)
							GenerateEvents(answer);
						else
							message = answer.GetErrorMessage(true); // TzCommandError hat keinen TzLocalizationString (Localize() warf)
						return answer.Result;
					}
				}
			}
		}

		#endregion
		#region Export

		/// <summary>Export eines Mandanten (Mandantenseite): der Assistent der XML-Sicherung.</summary>
		public void Export()
		{
			using (TzXMLWizardForm frm = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, this, XmlWizardRegistryKey))
				frm.ShowDialog(MainForm);
		}

		/// <summary>
		/// Export mit der Vorlage settings: edit bearbeitet die Vorlage; sonst sichert der Assistent der XML-Sicherung
		/// den Mandanten mit der Vorlage (die Standardvorlage: ohne Namen) in den Ordner von fileName bzw. des Ziels der
		/// Vorlage, falls angegeben (Vorschlag des Assistenten; die Vorlage bleibt unverändert).
		/// </summary>
		public void Export(bool edit, TzExportSettings settings, string fileName)
		{
			if (settings == null)
				settings = TzExportSettings.Default;
			if (edit)
			{
				EditTemplateSettings(settings, TzTemplateSettingsType.Export);
				return;
			}
			if (string.IsNullOrEmpty(fileName))
				fileName = settings.DataPath;
			if (Path.HasExtension(fileName))
				fileName = Path.GetDirectoryName(fileName);
			using (TzXMLWizardForm frm = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, this, XmlWizardRegistryKey,
				settings.GUID == Guid.Empty ? string.Empty : settings.Name, fileName))
				frm.ShowDialog(MainForm);
		}

		#endregion
		#region Vorlagen bearbeiten

		/// <summary>
		/// Bearbeitet die Import- oder Exportvorlage settings im Formular TzFormTemplateSettings; aus der Standardvorlage
		/// (ohne Kennung) wird eine neue eigene Vorlage. Gespeichert wird mit CMD_TEMPLATE_SETTINGS_SAVE (Tabelle
		/// TemplateSettings: templateSettingsID, typeFID, body); die Menüs zeigen danach die Vorlage.
		/// </summary>
		private void EditTemplateSettings(TzTemplateSettings settings, TzTemplateSettingsType type)
		{
			TzTemplateSettings edited = (TzTemplateSettings)settings.Clone();
			// Clone gibt eine neue Kennung: eine eigene Vorlage behält ihre (der Server ersetzt sie), die Standardvorlage nicht
			if (settings.GUID != Guid.Empty)
				edited.GUID = settings.GUID;
			using (TzFormTemplateSettings dlg = new TzFormTemplateSettings(edited))
			{
				if (dlg.ShowDialog(MainForm) != DialogResult.OK)
					return;
			}
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_TEMPLATE_SETTINGS_SAVE))
			{
				DataTable table = query.DS.Tables.Add("TemplateSettings");
				table.Columns.Add("templateSettingsID", typeof(Guid));
				table.Columns.Add("typeFID", typeof(int));
				table.Columns.Add("body", typeof(string));
				table.Rows.Add(edited.GUID, (int)type, edited.Save());
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
					// die Antwort trägt die gespeicherte Vorlage; sonst die gesendete übernehmen
					RefreshImportExportSettings(answer.DS.Tables.Contains("TemplateSettings") ? answer : query);
				}
			}
		}

		#endregion
	}
}
