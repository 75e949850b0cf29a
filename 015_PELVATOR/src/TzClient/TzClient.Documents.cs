#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using RenvaVex;
using TelbeNix;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients für die Belege von aussen: die Posteingänge gescannter Rechnungen (Ordner der
	/// Mandantenkonfiguration), die E-Rechnungen und die noch nicht verknüpften Dokumente im DMS des Mandanten.
	/// </summary>
	public partial class TzClient : IEinvoiceManager
	{
		private const string ProcessedFolderName = "Processed";
		private EInvoiceManager eInvoiceManager;

		#region E-Rechnungen

		/// <summary>Zugangsdaten der E-Rechnungen des gewählten Mandanten (aus der Mandantenkonfiguration).</summary>
		public EInvoiceManager EInvoiceManager
		{
			get
			{
				if (eInvoiceManager == null)
					eInvoiceManager = new EInvoiceManager(this);
				return eInvoiceManager;
			}
		}

		string IEinvoiceManager.Settings
		{
			get { return ClientCfg.eInvoiceSettings; }
			set { ClientCfg.eInvoiceSettings = value; }
		}

		bool IEinvoiceManager.Activated
		{
			get { return Client != null && Client[TzClientFrnFilter.USE_EINVOICE].BooleanValue; }
		}

		DialogResult IEinvoiceManager.SetCredentials()
		{
			ClientProperties(MainForm, ClientAction.MODAL | ClientAction.SET_CREDENTIALS, null, null);
			EInvoiceManager.LoadSettings(false);
			return EInvoiceManager.UserName.Length > 0 ? DialogResult.OK : DialogResult.Cancel;
		}

		/// <summary>
		/// E-Rechnungen beim E-Rechnungsdienst abholen: ohne eingerichtete E-Rechnungen (Mandanteneigenschaften) eine
		/// Meldung. Der Dienst (SOAP) ist nicht Teil dieser Installation: auch mit Zugangsdaten meldet der Client, dass
		/// er ihn nicht erreicht; abgeholte Dateien im Eingangsordner verarbeitet ProcessEInvoices.
		/// </summary>
		public void DownloadEInvoices()
		{
			if (!EInvoiceManager.IsIntegrated)
			{
				ShowInfo(TzLocalization.CreateText(0, "E-invoices are not set up for this client (client properties)."));
				return;
			}
			ShowInfo(TzLocalization.CreateText(0, "The e-invoice service cannot be reached from this installation."));
		}

		/// <summary>
		/// Verarbeitet die E-Rechnungen im Eingangsordner der E-Rechnungen (Mandantenkonfiguration): jede Datei geht als
		/// Dokument einer Kreditorenrechnung ins DMS des Mandanten; danach die noch nicht verknüpften Dokumente.
		/// </summary>
		public void ProcessEInvoices()
		{
			ProcessInboxFolder(ClientCfg.EInvoiceInboxPath, TzPersonRole.Creditor, null);
		}

		#endregion
		#region Posteingang gescannter Rechnungen

		/// <summary>Posteingang der Kreditorenrechnungen (Ordner ScanInboxPath der Mandantenkonfiguration).</summary>
		public void CheckPayablesInbox()
		{
			ProcessInboxFolder(ClientCfg.ScanInboxPath, TzPersonRole.Creditor, FormScanFiles.scanExt);
		}

		/// <summary>Posteingang der Debitorenrechnungen (Ordner DebtorScanInboxPath der Mandantenkonfiguration).</summary>
		public void CheckReceivablesInbox()
		{
			ProcessInboxFolder(ClientCfg.DebtorScanInboxPath, TzPersonRole.Debtor, FormScanFiles.scanExt);
		}

		/// <summary>
		/// Ordner der Kreditorenrechnungen (ScanInboxPath), die FormPayslipOCR erkennt; fehlt er, eine Meldung an owner und null.
		/// </summary>
		public string GetScanInboxPath(IWin32Window owner)
		{
			string folder = ClientCfg.ScanInboxPath;
			if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
				return folder;
			MessageBox.Show(owner, TzLocalization.CreateText(0, "The inbox folder is not set up or does not exist: {0}", folder ?? string.Empty),
				TzLocalization.CreateText(520076, "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return null;
		}

		// Dateien des Ordners (mit den Endungen extensions, null: alle) in den Posteingang; ohne Ordner eine Meldung
		private void ProcessInboxFolder(string folder, TzPersonRole role, ICollection<string> extensions)
		{
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
			{
				ShowInfo(TzLocalization.CreateText(0, "The inbox folder is not set up or does not exist: {0}", folder ?? string.Empty));
				return;
			}
			string[] files = Directory.GetFiles(folder)
				.Where(f => extensions == null || extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.ToArray();
			CheckInbox(role, files);
		}

		/// <summary>
		/// Legt die Dateien files als Dokumente von Rechnungen der Rolle role ins DMS des Mandanten
		/// (CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE, Anhang documentFile); eine übernommene Datei wandert in den Unterordner
		/// "Processed" ihres Ordners. Danach zeigt CheckDMSInvoices die noch nicht verknüpften Dokumente.
		/// </summary>
		public void CheckInbox(TzPersonRole role, string[] files)
		{
			int count = 0;
			foreach (string file in files ?? new string[0])
			{
				if (!File.Exists(file))
					continue;
				string zipPath = TzTypesSettings.GetTempFileFullPath(Path.GetFileName(file) + ".zip", true);
				TzUtils.ZipFile(TzZipCompression.Default, file, zipPath);
				using (TzQuery query = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE))
				{
					DataTable table = query.DS.Tables.Add("Invoice");
					table.Columns.Add("personRoleFID", typeof(int));
					table.Columns.Add("fileName", typeof(string));
					table.Rows.Add((int)role, Path.GetFileName(file));
					TzQueryAttachment attach = new TzQueryAttachment("documentFile", zipPath, false);
					attach.removable = true;
					query.Attachments.Add(attach);
					using (TzQuery answer = ProcessQuery(query))
					{
						if (answer.Result != TzCommandError.OK)
						{
							ShowQueryMessage(answer);
							break;
						}
					}
				}
				string done = Path.Combine(Path.GetDirectoryName(file), ProcessedFolderName);
				Directory.CreateDirectory(done);
				TzUtils.MoveFile(file, Path.Combine(done, Path.GetFileName(file)));
				count++;
			}
			CheckDMSInvoices(MainForm, role, null, true, count == 0);
		}

		#endregion
		#region Dokumente im DMS

		/// <summary>
		/// Dokumente von Rechnungen im DMS des Mandanten (CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS) in einer Liste;
		/// personRole null: Kreditoren und Debitoren. pendingGuid: nur die noch nicht mit einer Rechnung verknüpften;
		/// showNoDocuments: auch melden, wenn es keine gibt. fileSettings: Ablage, sonst die der Mandantenkonfiguration.
		/// </summary>
		public void CheckDMSInvoices(IWin32Window owner = null, TzPersonRole? personRole = null, IDMSInvoiceFileSettings fileSettings = null,
			bool pendingGuid = false, bool showNoDocuments = false)
		{
			DataTable documents = null;
			foreach (TzPersonRole role in personRole.HasValue ? new[] { personRole.Value } : new[] { TzPersonRole.Creditor, TzPersonRole.Debtor })
			{
				IDMSInvoiceFileSettings settings = fileSettings ?? (role == TzPersonRole.Debtor
					? ClientCfg.DMSManager.ReceivablesSettings : ClientCfg.DMSManager.PayablesSettings);
				if (settings == null)
					continue;
				using (TzQuery query = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS))
				{
					DataTable table = query.DS.Tables.Add("Settings");
					table.Columns.Add("showAll", typeof(bool));
					table.Columns.Add("onlyNotLinked", typeof(bool));
					table.Columns.Add("personRole", typeof(int));
					table.Columns.Add("clientName", typeof(string));
					table.Columns.Add("fileSettings", typeof(string));
					table.Rows.Add(!pendingGuid, pendingGuid, (int)role, ClientName, RenvaVex.Settings.Serialize(settings));
					if (!QueryDocuments(query, "Invoice", ref documents))
						return;
				}
			}
			ShowDocuments(owner, documents, showNoDocuments, TzLocalization.CreateText(46103, "DMS Invoices"));
		}

		/// <summary>
		/// Dokumente von Buchungen im DMS des Mandanten (CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS, Geschäftsjahr des
		/// Mandanten) in einer Liste; pendingGuid und showNoDocuments wie bei CheckDMSInvoices.
		/// </summary>
		public void CheckDMSTransactions(IWin32Window owner = null, IDMSTransactionFileSettings fileSettings = null,
			bool pendingGuid = false, bool showNoDocuments = false)
		{
			IDMSTransactionFileSettings settings = fileSettings ?? ClientCfg.DMSManager.TransactionSettings;
			DataTable documents = null;
			if (settings != null)
			{
				using (TzQuery query = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS))
				{
					DataTable table = query.DS.Tables.Add("Settings");
					table.Columns.Add("showAll", typeof(bool));
					table.Columns.Add("onlyNotLinked", typeof(bool));
					table.Columns.Add("clientName", typeof(string));
					table.Columns.Add("fiscalYearName", typeof(string));
					table.Columns.Add("fileSettings", typeof(string));
					table.Rows.Add(!pendingGuid, pendingGuid, ClientName, FiscalYear == null ? string.Empty : FiscalYear.ToString(),
						RenvaVex.Settings.Serialize(settings));
					if (!QueryDocuments(query, "Transaction", ref documents))
						return;
				}
			}
			ShowDocuments(owner, documents, showNoDocuments, TzLocalization.CreateText(0, "DMS Transactions"));
		}

		// schickt die Abfrage und hängt die Zeilen der Tabelle tableName an documents; false nach einem (gemeldeten) Fehler
		private bool QueryDocuments(TzQuery query, string tableName, ref DataTable documents)
		{
			using (TzQuery answer = ProcessQuery(query))
			{
				if (answer.Result != TzCommandError.OK)
				{
					ShowQueryMessage(answer);
					return false;
				}
				DataTable table = answer.DS.Tables[tableName];
				if (table == null)
					return true;
				if (documents == null)
					documents = table.Copy();
				else
					documents.Merge(table, false, MissingSchemaAction.Add);
			}
			return true;
		}

		private void ShowDocuments(IWin32Window owner, DataTable documents, bool showNoDocuments, string caption)
		{
			if (documents == null || documents.Rows.Count == 0)
			{
				if (showNoDocuments)
					ShowInfo(TzLocalization.CreateText(0, "There are no documents."));
				return;
			}
			using (TzFormDMSDocuments frm = new TzFormDMSDocuments(this, ClientName, documents, caption))
				frm.ShowDialog(owner ?? MainForm);
		}

		private static void ShowInfo(string text)
		{
			MessageBox.Show(MainForm, text, TzLocalization.CreateText(520076, "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion
	}
}
