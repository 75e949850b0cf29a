using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using RenvaVex;
using TelbeNix;
using IxtaVik;
using JalraRex;

namespace EldeTor
{
	/// <summary>
	/// Ablage der Dokumente eines DMS-Profils (Buchungen, Debitoren-/Kreditorenrechnungen, Mandant, Berichte)
	/// über den Dokumentenanbieter des Profils. Der Anbieter füllt die Dateieinstellungen (Ordner, Indexfelder)
	/// je Dokument; gesucht, geladen und abgelegt wird über seine IFilesProxy-Methoden.
	/// Geschrieben aus den Aufrufen in OnTransactionFileManager.
	/// </summary>
	public class DocumentManager : IDisposable
	{
		#region Konstanten

		// Dokumentnummer, die im Eingang (ohne Buchung/Rechnung) ablegt
		private const string NOT_LINKED = "<IsNull>";

		#endregion

		#region Konstruktor

		public DocumentManager(IDocumentProvider documentProvider, DMSProfileSettings dmsSettings)
		{
			DocumentProvider = documentProvider;
			DmsSettings = dmsSettings;
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Anbieter des Profils
		/// </summary>
		public IDocumentProvider DocumentProvider { get; private set; }

		/// <summary>
		/// Profil: Anmeldung und Ablagen
		/// </summary>
		public DMSProfileSettings DmsSettings { get; private set; }

		private ISettings GeneralSettings
		{
			get { return DmsSettings.GeneralSettings; }
		}

		#endregion

		#region Buchungen

		public bool LinkTransactionDocument(INetClient netClient, string filePath, string fileName, string clientName,
			string fiscalYearName, string docNum, Guid transactionID, out IDMSTransactionFileSettings settings)
		{
			settings = null;
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillTransactionSettings(netClient, fileName, DmsSettings.TransactionSettings,
				fileSettings, clientName, fiscalYearName, docNum, transactionID);

			var search = Copy(fileSettings);
			if (!Upload(netClient, filePath, targetFileName, fileSettings))
				return false;

			settings = CreateResult(DmsSettings.TransactionSettings, Stored(netClient, targetFileName, search, fileSettings));
			return true;
		}

		public bool LinkTransactionDocument(INetClient netClient, IDMSTransactionFileSettings fileSettings, string clientName,
			string fiscalYearName, string docNum, Guid transactionID)
		{
			var newSettings = DocumentProvider.CreateFileSettings();
			var newFileName = DocumentProvider.FillTransactionSettings(netClient, fileSettings.FileName, DmsSettings.TransactionSettings,
				newSettings, clientName, fiscalYearName, docNum, transactionID);

			return Change(netClient, fileSettings, newFileName, newSettings);
		}

		public IDMSTransactionFileSettings GetTransaction(INetClient netClient, string clientName, string fiscalYearName, string docNum)
		{
			var found = FindTransaction(netClient, clientName, fiscalYearName, docNum);
			return found == null ? null : CreateResult(DmsSettings.TransactionSettings, found);
		}

		public bool GetTransactionDocument(INetClient netClient, string rootPath, string fileName, string clientName,
			string fiscalYearName, string docNum)
		{
			var found = FindTransaction(netClient, clientName, fiscalYearName, docNum);
			return found != null && Download(netClient, rootPath, found);
		}

		public bool DeleteTransactionDocument(INetClient netClient, string fileName, string clientName, string fiscalYearName, string docNum)
		{
			var found = FindTransaction(netClient, clientName, fiscalYearName, docNum);
			return found != null && DocumentProvider.DeleteFile(found.FileName, GeneralSettings, found, netClient);
		}

		public bool IsTransactionDocumentExists(INetClient netClient, string clientName, string fiscalYearName, string docNum)
		{
			return FindTransaction(netClient, clientName, fiscalYearName, docNum) != null;
		}

		/// <summary>
		/// Alle Dokumente eines Geschäftsjahres
		/// </summary>
		public List<IDMSTransactionFileSettings> GetTransactions(INetClient netClient, string clientName, string fiscalYearName)
		{
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillTransactionSettings(netClient, null, DmsSettings.TransactionSettings,
				fileSettings, clientName, fiscalYearName, null, Guid.Empty);

			return Find(netClient, targetFileName, fileSettings)
				.Select(f => CreateResult(DmsSettings.TransactionSettings, f))
				.ToList();
		}

		/// <summary>
		/// Dokumente eines Geschäftsjahres für die Auswahl im Client: nur die nicht verknüpften (Eingang) oder alle;
		/// je Dokument eine Zeile mit den Metadaten des Anbieters
		/// </summary>
		public Dictionary<ISettings, DataRow> GetTransactionDocuments(INetClient netClient, string clientName, string fiscalYearName,
			bool onlyNotLinked, bool showAll, IDMSTransactionFileSettings filterSettings)
		{
			var storage = DmsSettings.TransactionSettings;
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillTransactionSettings(netClient, null, storage, fileSettings, clientName,
				showAll ? null : fiscalYearName, onlyNotLinked ? NOT_LINKED : null, Guid.Empty, filterSettings);
			if (onlyNotLinked)
				targetFileName = null;

			var result = new Dictionary<ISettings, DataRow>();
			var table = new DataTable("Document");
			foreach (var found in Find(netClient, targetFileName, fileSettings))
			{
				var settings = CreateResult(storage, found);
				if (onlyNotLinked && settings.DocNum > 0)
					continue;

				result.Add(settings, CreateMetaDataRow(table, DocumentProvider.GetTransactionMetaData(storage, found)));
			}

			return result;
		}

		private IFileProxySettings FindTransaction(INetClient netClient, string clientName, string fiscalYearName, string docNum)
		{
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillTransactionSettings(netClient, null, DmsSettings.TransactionSettings,
				fileSettings, clientName, fiscalYearName, docNum, Guid.Empty);

			return Find(netClient, targetFileName, fileSettings).FirstOrDefault();
		}

		#endregion

		#region Rechnungen

		private IDMSInvoiceFileSettings InvoiceStorage(TzPersonRole personRole)
		{
			return personRole == TzPersonRole.Customer ? DmsSettings.ReceivablesSettings : DmsSettings.PayablesSettings;
		}

		public bool LinkInvoiceDocument(INetClient netClient, string filePath, string fileName, string clientName,
			TzPersonRole personRole, string invoiceNum, Guid invoiceID, out IDMSInvoiceFileSettings settings)
		{
			settings = null;
			var storage = InvoiceStorage(personRole);
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillInvoiceSettings(netClient, fileName, storage, fileSettings, clientName,
				personRole, invoiceNum, invoiceID);

			var search = Copy(fileSettings);
			if (!Upload(netClient, filePath, targetFileName, fileSettings))
				return false;

			settings = CreateResult(storage, Stored(netClient, targetFileName, search, fileSettings));
			return true;
		}

		public bool LinkInvoiceDocument(INetClient netClient, IDMSInvoiceFileSettings fileSettings, string clientName,
			TzPersonRole personRole, string invoiceNum, Guid invoiceID)
		{
			var newSettings = DocumentProvider.CreateFileSettings();
			var newFileName = DocumentProvider.FillInvoiceSettings(netClient, fileSettings.FileName, InvoiceStorage(personRole),
				newSettings, clientName, personRole, invoiceNum, invoiceID);

			return Change(netClient, fileSettings, newFileName, newSettings);
		}

		public IDMSInvoiceFileSettings GetInvoice(INetClient netClient, string clientName, TzPersonRole personRole, string invoiceNum)
		{
			var found = FindInvoice(netClient, clientName, personRole, invoiceNum);
			return found == null ? null : CreateResult(InvoiceStorage(personRole), found);
		}

		public ISettings GetInvoiceDocument(INetClient netClient, string clientName, TzPersonRole personRole, int invoiceNum)
		{
			return GetInvoice(netClient, clientName, personRole, invoiceNum.ToString());
		}

		public bool GetInvoiceDocument(INetClient netClient, string rootPath, string fileName, string clientName,
			TzPersonRole personRole, string invoiceNum)
		{
			var found = FindInvoice(netClient, clientName, personRole, invoiceNum);
			return found != null && Download(netClient, rootPath, found);
		}

		public bool DeleteInvoiceDocument(INetClient netClient, string fileName, string clientName, TzPersonRole personRole, string invoiceNum)
		{
			var found = FindInvoice(netClient, clientName, personRole, invoiceNum);
			return found != null && DocumentProvider.DeleteFile(found.FileName, GeneralSettings, found, netClient);
		}

		public bool IsInvoiceDocumentExists(INetClient netClient, string clientName, TzPersonRole personRole, string invoiceNum)
		{
			return FindInvoice(netClient, clientName, personRole, invoiceNum) != null;
		}

		/// <summary>
		/// Alle Rechnungsdokumente einer Rolle (Debitoren/Kreditoren)
		/// </summary>
		public List<IDMSInvoiceFileSettings> GetInvoices(INetClient netClient, string clientName, TzPersonRole personRole)
		{
			var storage = InvoiceStorage(personRole);
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillInvoiceSettings(netClient, null, storage, fileSettings, clientName,
				personRole, null, Guid.Empty);

			return Find(netClient, targetFileName, fileSettings)
				.Select(f => CreateResult(storage, f))
				.ToList();
		}

		public Dictionary<ISettings, DataRow> GetInvoiceDocuments(INetClient netClient, string clientName, TzPersonRole personRole,
			bool onlyNotLinked, bool showAll, IDMSInvoiceFileSettings filterSettings)
		{
			var storage = InvoiceStorage(personRole);
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillInvoiceSettings(netClient, null, storage, fileSettings, clientName,
				personRole, onlyNotLinked ? NOT_LINKED : null, Guid.Empty, filterSettings);
			if (onlyNotLinked)
				targetFileName = null;

			var result = new Dictionary<ISettings, DataRow>();
			var table = new DataTable("Document");
			foreach (var found in Find(netClient, targetFileName, fileSettings))
			{
				var settings = CreateResult(storage, found);
				if (onlyNotLinked && settings.InvoiceNum > 0)
					continue;

				result.Add(settings, CreateMetaDataRow(table, DocumentProvider.GetInvoiceMetaData(storage, found)));
			}

			return result;
		}

		private IFileProxySettings FindInvoice(INetClient netClient, string clientName, TzPersonRole personRole, string invoiceNum)
		{
			var fileSettings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillInvoiceSettings(netClient, null, InvoiceStorage(personRole), fileSettings,
				clientName, personRole, invoiceNum, Guid.Empty);

			return Find(netClient, targetFileName, fileSettings).FirstOrDefault();
		}

		#endregion

		#region Mandant und Berichte

		public bool LinkClientDocument(INetClient netClient, string filePath, string fileName, string clientName, bool isMandate,
			out IFileProxySettings settings)
		{
			settings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillClientSettings(netClient, fileName, DmsSettings.ClientSettings, settings,
				clientName, isMandate);

			return Upload(netClient, filePath, targetFileName, settings);
		}

		public bool LinkClientDocument(INetClient netClient, IDMSClientFileSettings fileSettings, string clientName, bool isMandate)
		{
			var newSettings = DocumentProvider.CreateFileSettings();
			var newFileName = DocumentProvider.FillClientSettings(netClient, fileSettings.FileName, DmsSettings.ClientSettings,
				newSettings, clientName, isMandate);

			return Change(netClient, fileSettings, newFileName, newSettings);
		}

		/// <summary>
		/// Dokumente des Mandanten (isMandate: die des Mandats)
		/// </summary>
		public Dictionary<ISettings, DataRow> GetClientDocuments(INetClient netClient, string clientName, bool isMandate)
		{
			var storage = DmsSettings.ClientSettings;
			var fileSettings = DocumentProvider.CreateFileSettings();
			DocumentProvider.FillClientSettings(netClient, null, storage, fileSettings, clientName, isMandate);

			var result = new Dictionary<ISettings, DataRow>();
			var table = new DataTable("Document");
			foreach (var found in Find(netClient, null, fileSettings))
			{
				var settings = CreateResult(storage, found);
				settings.IsMandate = isMandate;
				result.Add(settings, CreateMetaDataRow(table, DocumentProvider.GetClientMetaData(storage, found)));
			}

			return result;
		}

		public bool LinkReportDocument(INetClient netClient, string filePath, string fileName, string clientName, int reportCollectionID,
			IDMSReportFileSettings reportSettings, out IFileProxySettings settings)
		{
			settings = DocumentProvider.CreateFileSettings();
			var targetFileName = DocumentProvider.FillReportSettings(netClient, fileName, reportSettings, settings, clientName,
				reportCollectionID);

			return Upload(netClient, filePath, targetFileName, settings);
		}

		#endregion

		#region Einzelne Dokumente

		/// <summary>
		/// Lädt das Dokument, das die Dateieinstellungen beschreiben, in den Ordner
		/// </summary>
		public bool GetDocument(INetClient netClient, string rootPath, IDMSFileSettings fileSettings)
		{
			return Download(netClient, rootPath, fileSettings.ToProxyFileSettings());
		}

		public bool DeleteDocument(INetClient netClient, IDMSFileSettings fileSettings)
		{
			var proxySettings = fileSettings.ToProxyFileSettings();
			return DocumentProvider.DeleteFile(proxySettings.FileName, GeneralSettings, proxySettings, netClient);
		}

		/// <summary>
		/// Die Ablagen, die der Anbieter mit dieser Anmeldung anbietet
		/// </summary>
		public List<IDMSFileSettings> GetDMSFileSettings(INetClient netClient)
		{
			var result = new List<IDMSFileSettings>();
			foreach (var proxySettings in DocumentProvider.GetFileSettings(GeneralSettings, new List<IFileProxySettings>(), netClient))
			{
				var settings = DmsSettings.CreateFileSettings();
				settings.ProfileID = DmsSettings.ID;
				settings.FromProxyFileSettings(proxySettings);
				result.Add(settings);
			}

			return result;
		}

		#endregion

		#region Private Members

		private IEnumerable<IFileProxySettings> Find(INetClient netClient, string targetFileName, IFileProxySettings fileSettings)
		{
			return DocumentProvider.FindFiles(targetFileName, GeneralSettings, fileSettings, netClient)
				?? new IFileProxySettings[0];
		}

		/// <summary>
		/// Legt die Datei ab; verlangt der Anbieter ein Archiv (Name *.zip), wird die Datei vorher gepackt
		/// </summary>
		private bool Upload(INetClient netClient, string filePath, string targetFileName, IFileProxySettings fileSettings)
		{
			string zipPath = null;
			try
			{
				var uploadPath = filePath;
				if (targetFileName != null
					&& Path.GetExtension(targetFileName).EqualNoCase(".zip")
					&& !Path.GetExtension(filePath).EqualNoCase(".zip"))
				{
					zipPath = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString("N") + ".zip");
					TzUtils.ZipFile(TzZipCompression.Default, filePath, zipPath);
					uploadPath = zipPath;
				}

				if (fileSettings.ModifyDate == DateTime.MinValue)
					fileSettings.ModifyDate = DateTime.Now;
				if (string.IsNullOrEmpty(fileSettings.FileName))
					fileSettings.FileName = targetFileName ?? Path.GetFileName(filePath);

				return DocumentProvider.UploadFile(uploadPath, targetFileName, true, GeneralSettings, fileSettings, netClient);
			}
			finally
			{
				if (zipPath != null)
					TzUtils.DeleteFile(zipPath, false);
			}
		}

		/// <summary>
		/// Das eben abgelegte Dokument, wie es das DMS findet (mit seinem ganzen Pfad bzw. seinen Indexfeldern): gesucht
		/// über die Indexfelder, wie sie vor dem Ablegen waren (nach dem Ablegen tragen die Einstellungen bei InfoShare die
		/// Dokument-ID, und die Suche darüber liefert das Dokument ohne seine Eigenschaften), erkannt an seiner FileID
		/// </summary>
		private IFileProxySettings Stored(INetClient netClient, string targetFileName, IFileProxySettings search,
			IFileProxySettings uploaded)
		{
			var found = Find(netClient, targetFileName, search).ToList();
			return found.FirstOrDefault(f => !string.IsNullOrEmpty(f.FileID) && f.FileID == uploaded.FileID)
				?? found.FirstOrDefault()
				?? uploaded;
		}

		private static IFileProxySettings Copy(IFileProxySettings fileSettings)
		{
			return (IFileProxySettings)Settings.Deserialize<ISettings>(Settings.Serialize<ISettings>(fileSettings));
		}

		private bool Download(INetClient netClient, string rootPath, IFileProxySettings fileSettings)
		{
			return DocumentProvider.DownloadFile(rootPath, fileSettings.FileName, GeneralSettings, fileSettings, netClient);
		}

		/// <summary>
		/// Verschiebt ein Dokument auf die neuen Dateieinstellungen (verknüpfen, lösen, umnummerieren)
		/// </summary>
		private bool Change(INetClient netClient, IDMSFileSettings fileSettings, string newFileName, IFileProxySettings newSettings)
		{
			var oldSettings = fileSettings.ToProxyFileSettings();
			return DocumentProvider.ChangeFile(oldSettings.FileName, GeneralSettings, oldSettings,
				newFileName ?? fileSettings.FileName, newSettings, netClient);
		}

		/// <summary>
		/// Dateieinstellungen eines abgelegten Dokuments: eine Kopie der Ablage mit den Angaben der Datei
		/// </summary>
		private static T CreateResult<T>(T storage, IFileProxySettings fileSettings) where T : class, IDMSFileSettings
		{
			var result = Settings.Deserialize<ISettings>(Settings.Serialize<ISettings>(storage)) as T;
			result.FromProxyFileSettings(fileSettings);
			result.FileID = fileSettings.FileID;
			result.FileName = fileSettings.FileName;
			result.ModifyDate = fileSettings.ModifyDate;
			return result;
		}

		private static DataRow CreateMetaDataRow(DataTable table, Dictionary<string, string> metaData)
		{
			foreach (var column in metaData.Keys)
				if (!table.Columns.Contains(column))
					table.Columns.Add(column, typeof(string));

			var row = table.NewRow();
			foreach (var item in metaData)
				row[item.Key] = item.Value;
			table.Rows.Add(row);
			return row;
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			(DocumentProvider as IDisposable)?.Dispose();
		}

		#endregion
	}
}
