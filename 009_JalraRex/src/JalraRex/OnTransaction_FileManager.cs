/*
 * Server command handlers that move document files between a client request, a document management
 * system (DMS) and the hasDMSdoc flags on Transaction and Invoice rows, plus bulk migration and
 * reconciliation of a client's documents between DMS configurations. A typical handler validates
 * the request tables in TZ_CI.ds_in, checks access rights and calls CheckDMS, which can switch the
 * connection to another client. It then resolves the record's client, fiscal year and number and
 * builds a DocumentManager for the matching profile of the client's DMS settings. Files arrive and
 * leave as zip attachments named documentFile or clientDocs and pass through per-call temp
 * folders. Results go back as output tables, and long runs report through DocumentsProcess
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using TelbeNix;
using EldeTor;
using IxtaVik;
using ICSharpCode.SharpZipLib.Zip;
using JalraRex.Utils;
using RenvaVex;
using JalraRex.MasterDB;
using Obbenix.Core.Application.Services.PendingDocuments;
using Obbenix.Core.Common.DTO.Documents;

namespace JalraRex
{
	internal static partial class OnTransactionFileManager
	{
        // archiveFileName: nach OnTransaction_FileManager.Archive.cs verschoben (im Build)

        internal static TzCommandError GetTransactionDocument(TzNetClient TZ_CI)
        {
            // Downloads the DMS document of one transaction or invoice and returns it zipped as
            // the documentFile attachment. The Transaction table must carry invoiceID and
            // transactionID as Guids, and only its first row is read below.
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Transaction", 1, "invoiceID", "System.Guid", "transactionID", "System.Guid");
            if (error != 0)
                return error;

            // Reading needs only read rights on the master database. The link and upload handlers
            // below ask for Create, the delete handlers for Delete and UpdateInvoiceDocument for
            // Update.
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            // CheckDMS resolves the numeric client ID and may switch TZ_CI to the client found by
            // name. It must run before anything that reads TZ_CI.ClientID or ClientName, because
            // both can change inside it.
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            Guid transactionID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["transactionID"];
            Guid invoiceID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["invoiceID"];

            string clientName;
            string fiscalYearName;
            TzPersonRole personRole;
            string docNum;
            string invoiceNum;
            // The metadata decides the branch taken below. For a non-invoice transaction docNum is
            // filled and invoiceNum stays null. For an Invoice-type transaction, or for an invoice
            // found only through invoiceID, invoiceNum and personRole are filled instead.
            error = GetTransactionDocumentMetaData(TZ_CI, transactionID, invoiceID, out clientName, out fiscalYearName, out personRole, out docNum, out invoiceNum);
            if (error != 0)
                return error;

            // A fresh GUID-named temp folder per call keeps concurrent downloads apart. The
            // provider writes the document into it, and the folder is deleted once its single file
            // has been moved or zipped out.
            string rootPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
            bool result;

            var _sqlHelper = new TzDBManager(TZ_CI);
            if (invoiceNum == null)
            {
                DocumentManager _fileProvider;
                error = GetTransactionDocumentManager(TZ_CI, clientID, out _fileProvider);
                if (error != 0)
                    return error;

                // The provider's success flag is written directly into hasDMSdoc, so a document
                // that has gone missing from the DMS clears the flag even though the request then
                // ends with e_7451.
                result = _fileProvider.GetTransactionDocument(TZ_CI, rootPath, null, clientName, fiscalYearName, docNum);

                // DMS file has just downloaded
                _sqlHelper.Table = TzTable.Transaction;
                // UpdFlt restricts the update to the single hasDMSdoc column, and the GUID
                // criterion limits it to this transaction.
                _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzTransactionFilter.hasDMSdoc;
                _sqlHelper.DataRow[TzTransactionFilter.hasDMSdoc].Value = result;

                _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, transactionID);
                error = _sqlHelper.dbUpdate();
                if (error != 0)
                    return error;
            }
            else
            {
                DocumentManager _fileProvider;
                error = GetInvoiceDocumentManager(TZ_CI, clientID, personRole, out _fileProvider);
                if (error != 0)
                    return error;

                // Invoice documents are found by client name, person role and invoice number, with
                // no fiscal year. Customer goes to the receivables profile and every other role to
                // payables (see GetInvoiceDocumentManager).
                result = _fileProvider.GetInvoiceDocument(TZ_CI, rootPath, null, clientName, personRole, invoiceNum);

                // DMS file has just downloaded
                _sqlHelper.Table = TzTable.Invoice;
                _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = result;

                _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
                error = _sqlHelper.dbUpdate();
                if (error != 0)
                    return error;
            }

            // The flag update runs before this check, so the database already reflects the DMS
            // result when a failed download is reported.
            if (!result)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

            // The provider has to leave exactly one file in the folder; zero or several files are
            // reported as e_1_UNKNOWN.
            var rootFiles = Directory.GetFiles(rootPath);
            if (rootFiles.Length != 1)
                return TzCommandError.e_1_UNKNOWN;

            var filePath = rootFiles[0];
            var tempPath = TzTypesSettings.GetTempFileFullPath(Path.GetFileName(filePath));
            // The client always receives a zip. A file already ending in .zip (any case) is moved
            // as it is; any other file is compressed into a zip stored under its original name.
            // Example: scan.pdf becomes a zip archive in the temp directory whose file name is
            // still scan.pdf.
            if (Path.GetExtension(filePath).EqualNoCase(".zip"))
                File.Move(filePath, tempPath);
            else
                TzUtils.ZipFile(TzZipCompression.Default, filePath, tempPath);
            Directory.Delete(rootPath, true);

            // The result goes back under the attachment name documentFile, the same name the
            // upload and link handlers read from incoming requests, flagged removable.
            var attach = new TzQueryAttachment("documentFile", tempPath, false);
            attach.removable = true;
            TZ_CI.sendQuery.Attachments.Add(attach);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Request handler for linking a document to a transaction or invoice. The document is
        /// either the uploaded documentFile attachment or an existing DMS entry described by
        /// fileSettings; the unlink flag instead detaches the current entry.
        /// </summary>
        internal static TzCommandError LinkTransactionDocument(TzNetClient TZ_CI)
        {
            // withReplace is required: when true, the check for an already linked document is
            // skipped and a new link may replace the old one.
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Transaction", 1, "transactionID", "System.Guid", "invoiceID", "System.Guid", "withReplace", "System.Boolean");
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Create))
                return TzCommandError.e_701_NoAccess;

            // null means a plain upload; it is replaced only when the request carries
            // fileSettings.
            IDMSFileSettings _dmsFileSettings = null;

            Guid _tranasctionID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["transactionID"];
            Guid _invoiceID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["invoiceID"];
            bool _withReplace = (bool)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["withReplace"];

            // A caller may send only a transactionID. If that transaction has the Invoice type,
            // its GUID is reused as invoiceID so the existing-document check looks at the Invoice
            // table. Example: transactionID T, invoiceID Guid.Empty and transactionTypeFID Invoice
            // give invoiceID T.
            if (_tranasctionID != Guid.Empty && _invoiceID == Guid.Empty)
            {
                var _sqlHelper = new TzDBManager(TZ_CI);
                _sqlHelper.Table = TzTable.Transaction;
                _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.transactionTypeFID;
                _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, _tranasctionID);

                TzDataTable dt;
                error = _sqlHelper.dbSelect(out dt);
                if (error != 0)
                    return error;

                if (dt.Rows.Count > 0 && dt.Rows[0][TzTransactionFilter.transactionTypeFID].IntValue == (int)TzTransactionType.Invoice)
                    _invoiceID = _tranasctionID;
            }

            // Read fileSettings from in Data
            bool _unlink = false;
            // fileSettings takes precedence: when it is present the unlink column is not read at
            // all, so a request carrying both links the given DMS entry.
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Transaction", 1, "fileSettings", "System.String", -1) == 0)
                _dmsFileSettings = Settings.Deserialize<IDMSFileSettings>((string)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["fileSettings"]);
            else if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Transaction", 1, "unlink", "System.Boolean") == 0)
                _unlink = (bool)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["unlink"];

            // The private overload returns the same code it assigns to its out parameter.
            return LinkTransactionDocument(TZ_CI, out error, _dmsFileSettings, _tranasctionID, _invoiceID, _withReplace, _unlink);
        }

        /// <summary>
        /// Checks for an existing link unless replacing or unlinking, unpacks the uploaded zip when
        /// no DMS settings were given, links through the public overload and finally removes the
        /// temp folder and the incoming attachment file.
        /// </summary>
        private static TzCommandError LinkTransactionDocument(TzNetClient TZ_CI, out TzCommandError err,
            IDMSFileSettings dmsFileSettings,
            Guid transactionID,
            Guid invoiceID,
            bool withReplace,
            bool unlink)
        {
            string rootPath = null;
            string zipFilePath = null;
            TzQueryAttachment _attach = null;

            // Without withReplace, a record already flagged hasDMSdoc stops the call with e_7452.
            // Unlinking skips this check because it works on an existing link.
            if (!unlink && !withReplace)
            {
                // Uses the connection's own DBM instance, while the other methods here create a
                // new TzDBManager for each step.
                TzDBManager _sqlHelper = TZ_CI.sqlHelper.DBM;
                if (invoiceID == Guid.Empty)
                {
                    _sqlHelper.Table = TzTable.Transaction;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.hasDMSdoc;
                    _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, transactionID);
                    // Both criteria must hold, so the result has a row only when this very
                    // transaction is already flagged as linked.
                    _sqlHelper.Criteria.Add(TzTransactionFilter.hasDMSdoc, TzSQLOperator.E, true);

                    TzDataTable t;
                    err = _sqlHelper.dbSelect(out t);
                    if (err != 0)
                        return err;

                    if (t.Rows.Count > 0)
                        return TzCommandError.e_7452_DOCUMENT_FILE_EXISTS;
                }
                else
                {
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.hasDMSdoc, TzSQLOperator.E, true);

                    TzDataTable t;
                    err = _sqlHelper.dbSelect(out t);
                    if (err != 0)
                        return err;

                    if (t.Rows.Count > 0)
                        return TzCommandError.e_7452_DOCUMENT_FILE_EXISTS;
                }
            }

            // Not multi DMS
            if (!unlink && dmsFileSettings == null)
            {
                rootPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
                _attach = TZ_CI.readQuery.Attachments["documentFile"];
                zipFilePath = TzUtils.UnZipFile(_attach.filePath, rootPath);
            }

            // zipFilePath is null when existing DMS settings are linked or when unlinking; the
            // public overload then works from dmsFileSettings alone.
            err = LinkTransactionDocument(TZ_CI, transactionID, invoiceID, unlink, dmsFileSettings, zipFilePath);
            if (err != 0)
                return err;

            // The cleanup uses the same condition as the unzip step above, so rootPath and _attach
            // are both set whenever this block runs.
            if (dmsFileSettings == null && !unlink)
            {
                Directory.Delete(rootPath, true);
                TzUtils.DeleteFile(_attach.filePath);
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Core link routine shared by the request handler, SyncTransactions and CloneDocument. It
        /// resolves the record's metadata, picks the transaction or invoice DocumentManager, and
        /// either uploads the local file at filePath or re-tags existing DMS settings; on provider
        /// success hasDMSdoc becomes !unlink. addOutData false suppresses the Document output
        /// table.
        /// </summary>
        internal static TzCommandError LinkTransactionDocument(TzNetClient TZ_CI,
            Guid tranasctionID,
            Guid invoiceID,
            bool unlink,
            IDMSFileSettings dmsFileSettings,
            string filePath,
            bool addOutData = true)
        {
            int clientID;
            TzCommandError error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            string clientName;
            string fiscalYearName;
            TzPersonRole personRole;
            string documentNum;
            string invoiceNum;
            error = GetTransactionDocumentMetaData(TZ_CI, tranasctionID, invoiceID, out clientName, out fiscalYearName, out personRole, out documentNum, out invoiceNum);
            if (error != 0)
                return error;

			var _sqlHelper = new TzDBManager(TZ_CI);
            if (invoiceNum == null)
            {
                DocumentManager _docManager;
                error = GetTransactionDocumentManager(TZ_CI, clientID, out _docManager);
                if (error != 0)
                    return error;

                // Unlinking reuses the link call: the current DMS entry is fetched, documentNum is
                // set to null and the entry is linked again with no number, after which hasDMSdoc
                // is written as false. A missing entry yields e_7451.
                if (unlink)
                {
                    dmsFileSettings = _docManager.GetTransaction(TZ_CI, clientName, fiscalYearName, documentNum);
                    if (dmsFileSettings == null)
                        return TzCommandError.e_7451_DOCFILE_NOT_FOUND;
                    documentNum = null;
                }

                IDMSTransactionFileSettings transactionSettings = null;
                // With no settings the file is uploaded and the new settings come back through the
                // out parameter; with settings the entry is re-tagged and transactionSettings
                // stays null. If the settings are not IDMSTransactionFileSettings, the as-cast
                // hands null to the provider. A false result skips the update, and the method
                // still returns e_0_OK.
                if ((dmsFileSettings == null ?
                    _docManager.LinkTransactionDocument(TZ_CI, filePath, Path.GetFileName(filePath),
                        clientName, fiscalYearName, documentNum, tranasctionID, out transactionSettings) :
                    _docManager.LinkTransactionDocument(TZ_CI, dmsFileSettings as IDMSTransactionFileSettings,
                        clientName, fiscalYearName, documentNum, tranasctionID)))
                {
                    _sqlHelper.Table = TzTable.Transaction;
                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzTransactionFilter.hasDMSdoc;
                    _sqlHelper.DataRow[TzTransactionFilter.hasDMSdoc].Value = !unlink;

                    _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, tranasctionID);
                    error = _sqlHelper.dbUpdate();
                    if (error != 0)
                        return error;

                    // The output table appears only for uploads, since re-tagging leaves
                    // transactionSettings null. It carries the serialized settings, file name and
                    // modify date of the new DMS entry.
                    if (addOutData && transactionSettings != null)
                    {
                        DataTable dtOut = new DataTable("Document");
                        dtOut.Columns.Add("fileSettings", typeof(string));
                        dtOut.Columns.Add("fileName", typeof(string));
                        dtOut.Columns.Add("modifyDate", typeof(DateTime));
                        DataRow newRow = dtOut.NewRow();
                        newRow["fileSettings"] = Settings.Serialize<ISettings>(transactionSettings);
                        newRow["fileName"] = transactionSettings.FileName;
                        newRow["modifyDate"] = transactionSettings.ModifyDate;
                        dtOut.Rows.Add(newRow);
                        TZ_CI.AddOutTable(dtOut);
                    }
                }
            }
            else
            {
                DocumentManager _docManager;
                error = GetInvoiceDocumentManager(TZ_CI, clientID, personRole, out _docManager);
                if (error != 0)
                    return error;

                // Invoice form of the unlink path: the entry stored under the invoice number is
                // fetched, invoiceNum is set to null and the entry is linked again without a
                // number.
                if (unlink)
                {
                    dmsFileSettings = _docManager.GetInvoice(TZ_CI, clientName, personRole, invoiceNum);
                    if (dmsFileSettings == null)
                        return TzCommandError.e_7451_DOCFILE_NOT_FOUND;
                    invoiceNum = null;
                }

                // Same choice as for transactions: a local file is uploaded and returns settings,
                // while existing settings are re-linked and leave invoiceSettings null.
                IDMSInvoiceFileSettings invoiceSettings = null;
                if ((dmsFileSettings == null ?
                     _docManager.LinkInvoiceDocument(TZ_CI, filePath, Path.GetFileName(filePath),
                        clientName, personRole, invoiceNum, invoiceID, out invoiceSettings) :
                     _docManager.LinkInvoiceDocument(TZ_CI, dmsFileSettings as IDMSInvoiceFileSettings,
                        clientName, personRole, invoiceNum, invoiceID)))
                {
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                    _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = !unlink;

                    _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
                    error = _sqlHelper.dbUpdate();
                    if (error != 0)
                        return error;

                    if (addOutData && invoiceSettings != null)
                    {
                        DataTable dtOut = new DataTable("Document");
                        dtOut.Columns.Add("fileSettings", typeof(string));
                        dtOut.Columns.Add("fileName", typeof(string));
                        dtOut.Columns.Add("modifyDate", typeof(DateTime));
                        DataRow newRow = dtOut.NewRow();
                        newRow["fileSettings"] = Settings.Serialize<ISettings>(invoiceSettings);
                        newRow["fileName"] = invoiceSettings.FileName;
                        newRow["modifyDate"] = invoiceSettings.ModifyDate;
                        dtOut.Rows.Add(newRow);
                        TZ_CI.AddOutTable(dtOut);
                    }
                }
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Request handler for removing a linked document. It checks Delete rights and DMS access
        /// here, then hands both GUIDs to DeleteLinkedDocument, which repeats the access check.
        /// </summary>
        internal static TzCommandError DeleteTransactionDocument(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Transaction", 1, "transactionID", "System.Guid", "invoiceID", "System.Guid");
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Delete))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            Guid _transactionID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["transactionID"];
            Guid _invoiceID = (Guid)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["invoiceID"];

            return DeleteLinkedDocument(TZ_CI, _transactionID, _invoiceID);
        }

        /// <summary>
        /// Stores an uploaded file in the client's transaction DMS without tying it to a
        /// transaction and returns the new entry's settings, file name and modify date in a
        /// Transaction output table.
        /// </summary>
        internal static TzCommandError UploadTransactionDocument(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Create))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            TzCommandError error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            // fileName names the temp file the upload is unpacked into and is the file name handed
            // to the DMS.
            string fileName = (string)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["fileName"];
            DocumentManager _docManager;
            error = GetTransactionDocumentManager(TZ_CI, clientID, out _docManager);
            if (error != 0)
                return error;

            // When the transaction profile is a client-side DMS setting, nothing is stored on the
            // server and the call returns e_0_OK with no output table.
            bool isClientSide = (_docManager.DmsSettings.TransactionSettings is IDMSClientSideDMSSettings);
            if (isClientSide)
                return TzCommandError.e_0_OK;

            TzQueryAttachment _attach = TZ_CI.readQuery.Attachments["documentFile"];
            string tempFilePath = string.Empty;

			// The current fiscal year's name is looked up by TZ_CI.FiscalYearID, because the
			// transaction link call files documents under client and fiscal year name.
			var _sqlHelper = new TzDBManager(TZ_CI);
			_sqlHelper.Table = TzTable.FiscalYear;
            _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzFiscalYearFilter.name;
            _sqlHelper.Criteria.Add(TzFiscalYearFilter.guid, TzSQLOperator.E, TZ_CI.FiscalYearID);

            TzDataTable fyRows;              // select current FY name

            error = _sqlHelper.dbSelect(out fyRows);

			if (error != 0)
				return error;

			try
			{
				// The attachment zip is unpacked to a temp file named after fileName; the finally
				// block deletes that file whether the link succeeds, fails or throws.
				tempFilePath = TzTypesSettings.GetTempFileFullPath(fileName);
				TzUtils.UnZipFile(_attach.filePath, tempFilePath, true);
				IDMSTransactionFileSettings dmsSettings;
				// The link passes the literal "<IsNull>" as document number and Guid.Empty as
				// transaction ID; a false result becomes e_1_UNKNOWN.
				if (!_docManager.LinkTransactionDocument(TZ_CI, tempFilePath, fileName,
					TZ_CI.ClientName,
					fyRows.Rows[0][TzFiscalYearFilter.name].StringTrimValue,
					"<IsNull>", Guid.Empty, out dmsSettings))
				{
					return TzCommandError.e_1_UNKNOWN;
				}

				// The table is named Transaction here, whereas the link handler names its
				// equivalent output Document.
				DataTable dtOut = new DataTable("Transaction");
                dtOut.Columns.Add("fileSettings", typeof(string));
                dtOut.Columns.Add("fileName", typeof(string));
                dtOut.Columns.Add("modifyDate", typeof(DateTime));
                DataRow newRow = dtOut.NewRow();
                newRow["fileSettings"] = Settings.Serialize<ISettings>(dmsSettings);
                newRow["fileName"] = dmsSettings.FileName;
                newRow["modifyDate"] = dmsSettings.ModifyDate;
                dtOut.Rows.Add(newRow);
                TZ_CI.AddOutTable(dtOut);
            }
			finally
			{
				TzUtils.DeleteFile(tempFilePath, false);
			}

			return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Removes the DMS document of a transaction or invoice. hasDMSdoc is cleared even when the
        /// provider found nothing to delete, and only afterwards does a false provider result
        /// become e_7451.
        /// </summary>
        internal static TzCommandError DeleteLinkedDocument(TzNetClient TZ_CI, Guid tranasctionID, Guid invoiceID)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Delete))
                return TzCommandError.e_701_NoAccess;

            string clientName;
            string fiscalYearName;
            TzPersonRole personRole;
            string docNum;
            string invoiceNum;
            TzCommandError error = GetTransactionDocumentMetaData(TZ_CI, tranasctionID, invoiceID, out clientName, out fiscalYearName, out personRole, out docNum, out invoiceNum);
            if (error != 0)
                return error;

            DocumentManager docManager;
			var _sqlHelper = new TzDBManager(TZ_CI);
            bool res;
            if (invoiceNum == null)
            {
                // Uses TZ_CI.ClientID directly, so it depends on CheckDMS having selected the
                // client earlier in the request, as DeleteTransactionDocument does.
                error = GetTransactionDocumentManager(TZ_CI, TZ_CI.ClientID, out docManager);
                if (error != 0)
                    return error;

                res = docManager.DeleteTransactionDocument(TZ_CI, null, clientName, fiscalYearName, docNum);

                _sqlHelper.Table = TzTable.Transaction;
                _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzTransactionFilter.hasDMSdoc;
                _sqlHelper.DataRow[TzTransactionFilter.hasDMSdoc].Value = false;
                _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, tranasctionID);
                error = _sqlHelper.dbUpdate();
                if (error != 0)
                    return error;
            }
            else
            {
                error = GetInvoiceDocumentManager(TZ_CI, TZ_CI.ClientID, personRole, out docManager);
                if (error != 0)
                    return error;

                res = docManager.DeleteInvoiceDocument(TZ_CI, null, clientName, personRole, invoiceNum);

                _sqlHelper.Table = TzTable.Invoice;
                _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = false;
                _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
                error = _sqlHelper.dbUpdate();
                if (error != 0)
                    return error;
            }

            // res comes from whichever branch ran; the database update has already succeeded at
            // this point.
            if (!res)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Runs over saved invoice rows. For each row flagged hasDMSdoc it checks the document
        /// still exists (Local DMS) or re-links it to the invoice's current number (other DMS
        /// types). An e_7455 result clears the flag and counts as success, other errors are logged,
        /// and the return value is the result of the last row that got this far.
        /// </summary>
        internal static TzCommandError UpdateInvoiceDocumentIfNeeded(TzNetClient TZ_CI, TzDataTable dtInvoiceIn)
        {
            TzCommandError usrError = TzCommandError.e_0_OK;
            int clientID;
            var _sqlHelper = new TzDBManager(TZ_CI);
            foreach (var row in dtInvoiceIn.Rows)
            {
                if (!row[TzInvoiceFilter.hasDMSdoc].BooleanValue)             // Update document only if it was linked
                    continue;

                // CheckDMS runs per row; a client without DMS access simply skips that row and
                // does not fail the batch.
                if (CheckDMS(TZ_CI, out clientID) != 0)
                    continue;

                string dmsSettings;
                DMSType dmsType;
                usrError = GetClientSettings(TZ_CI, TZ_CI.ClientID, out dmsSettings, out dmsType);
                if (usrError != 0)
                    return usrError;

                // The row's invoiceNum goes in as oldInvoiceNum, while UpdateInvoiceDocument reads
                // the current number from the database, so a changed number moves the DMS entry.
                if (dmsType == DMSType.Local)
                {
                    usrError = СheckInvoiceDocument(TZ_CI, row.Guid);
                }
                else
                {
                    usrError = UpdateInvoiceDocument(TZ_CI, row.Guid, row[TzInvoiceFilter.invoiceNum].IntValue);
                }

                if (usrError != 0)
                    TzServer.LogCommandError("UpdateInvoiceDocumentIfNeeded", usrError);

                // e_7455 means the provider returned no document. The flag is cleared for that
                // invoice and the code reset to e_0_OK so the loop continues.
                if (usrError == TzCommandError.e_7455_DMS_RESULTSET_IS_NULL)
                {
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = false;
                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;

                    _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, row.Guid);
                    usrError = _sqlHelper.dbUpdate();
                    if (usrError != 0)
                        return usrError;

                    usrError = TzCommandError.e_0_OK;
                }
            }

            return usrError;
        }

        /// <summary>
        /// Moves an invoice's DMS entry from oldInvoiceNum to the invoice's current number by
        /// fetching the settings stored under the old number and linking them under the new one;
        /// hasDMSdoc then records whether that worked.
        /// </summary>
        internal static TzCommandError UpdateInvoiceDocument(TzNetClient TZ_CI, Guid invoiceID, int oldInvoiceNum)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Update))
                return TzCommandError.e_701_NoAccess;

            string clientName;
            string fiscalYearName;
            TzPersonRole personRole;
            string docNum;
            string invoiceNum;
            // invoiceID is passed as both IDs; when it matches no transaction row,
            // GetTransactionInfo falls back to the Invoice table with the same GUID.
            TzCommandError error = GetTransactionDocumentMetaData(TZ_CI, invoiceID, invoiceID, out clientName, out fiscalYearName, out personRole, out docNum, out invoiceNum);
            if (error != 0)
                return error;

            DocumentManager docManager;
            error = GetInvoiceDocumentManager(TZ_CI, TZ_CI.ClientID, personRole, out docManager);
            if (error != 0)
                return error;

            var _sqlHelper = new TzDBManager(TZ_CI);
            bool res = false;
            // Customer invoices use the receivables settings and every other role the payables
            // settings, matching GetInvoiceDocumentManager.
            var invoicesProvider = personRole == TzPersonRole.Customer ? docManager.DmsSettings.ReceivablesSettings : docManager.DmsSettings.PayablesSettings;
            var isSingleFileDMS = invoicesProvider is IDMSClientSideDMSSettings;
            // A client-side profile returns early and leaves hasDMSdoc untouched.
            if (isSingleFileDMS)
            {
	            return TzCommandError.e_0_OK;
            }
            else
            {
	            // If nothing is stored under the old number, res stays false and the flag is
	            // cleared below.
	            ISettings dmsSettings = docManager.GetInvoiceDocument(TZ_CI, clientName, personRole, oldInvoiceNum);
	            if (dmsSettings != null)
		            res = docManager.LinkInvoiceDocument(TZ_CI, dmsSettings as IDMSInvoiceFileSettings, clientName, personRole, invoiceNum, invoiceID);
            }

            // The flag is written whatever res is, so an invoice whose old entry cannot be found
            // ends up unflagged.
            _sqlHelper.Table = TzTable.Invoice;
            _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
            _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = res;

            _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
            error = _sqlHelper.dbUpdate();
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Returns e_7455 when the invoice's DMS entry can no longer be found. Unlike the other
        /// handlers it takes the numbers as ints from GetTransactionInfo and passes the int invoice
        /// number to the provider.
        /// </summary>
        internal static TzCommandError СheckInvoiceDocument(TzNetClient TZ_CI, Guid invoiceID)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            string clientName;
            string fiscalYearName;
            int docNum;
            int invoiceNum;

            TzPersonRole personRole;
            TzCommandError error = GetTransactionInfo(TZ_CI, invoiceID, invoiceID, out clientName, out fiscalYearName, out docNum, out invoiceNum, out personRole);
            if (error != 0)
                return error;

            DocumentManager docManager;
            error = GetInvoiceDocumentManager(TZ_CI, TZ_CI.ClientID, personRole, out docManager);
            if (error != 0)
                return error;

            // personRole from the lookup also selects the DocumentManager above, so receivables
            // and payables are checked in their own stores.
            ISettings dmsSettings = docManager.GetInvoiceDocument(TZ_CI, clientName, personRole, invoiceNum);
            if (dmsSettings == null)
                return TzCommandError.e_7455_DMS_RESULTSET_IS_NULL;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Invoice form of UploadTransactionDocument: the person role from the Invoice row picks
        /// receivables or payables, and the file is stored with no invoice attached and returned in
        /// an Invoice output table.
        /// </summary>
        internal static TzCommandError UploadInvoiceDocument(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Create))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            TzCommandError error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Invoice", 1, "personRoleFID", "System.Int32");
            if (error != 0)
                return error;

            var row = TZ_CI.ds_in.Tables["Invoice"].Rows[0];
            // personRoleFID is cast to TzPersonRole; Customer goes to receivables and any other
            // value to payables.
            TzPersonRole personRole = (TzPersonRole)((int)row["personRoleFID"]);
            string fileName = (string)row["fileName"];
            DocumentManager _docManager;
            error = GetInvoiceDocumentManager(TZ_CI, clientID, personRole, out _docManager);
            if (error != 0)
                return error;

            // Like the transaction upload, the file comes as the documentFile zip and is unpacked
            // to a temp file that the finally block removes.
            TzQueryAttachment _attach = TZ_CI.readQuery.Attachments["documentFile"];
            string tempFilePath = string.Empty;

            try
            {
	            tempFilePath = TzTypesSettings.GetTempFileFullPath(fileName);
	            TzUtils.UnZipFile(_attach.filePath, tempFilePath, true);
	            IDMSInvoiceFileSettings dmsSettings;
	            if (!_docManager.LinkInvoiceDocument(TZ_CI, tempFilePath, fileName,
		            TZ_CI.ClientName, personRole, "<IsNull>", Guid.Empty, out dmsSettings))
	            {
		            return TzCommandError.e_1_UNKNOWN;
	            }

	            DataTable dtOut = new DataTable("Invoice");
	            dtOut.Columns.Add("fileSettings", typeof(string));
	            dtOut.Columns.Add("fileName", typeof(string));
	            dtOut.Columns.Add("modifyDate", typeof(DateTime));
	            DataRow newRow = dtOut.NewRow();
	            newRow["fileSettings"] = Settings.Serialize<ISettings>(dmsSettings);
	            newRow["fileName"] = dmsSettings.FileName;
	            newRow["modifyDate"] = dmsSettings.ModifyDate;
	            dtOut.Rows.Add(newRow);
	            TZ_CI.AddOutTable(dtOut);
            }
            finally
            {
	            TzUtils.DeleteFile(tempFilePath, false);
            }
            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Moves a report file produced on the server into the DMS storage named by storageID. The
        /// file must lie under the server temp directory and is renamed to a localized, cleaned
        /// name plus fileType. The resulting report settings come back in a FileSettings table.
        /// </summary>
        internal static TzCommandError LinkReportDocument(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Report", 1,
                "fileName", "System.String", -1,
                    "fileType", "System.String", -1,
                    "filePath", "System.String", -1,
                    "storageID", "System.Guid",
                    "reportCollectionID", "System.Int32");
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Create))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            var row = TZ_CI.ds_in.Tables["Report"].Rows[0];
            string fileName = row["fileName"].ToString();
            string fileExt = row["fileType"].ToString();
            string filePath = row["filePath"].ToString();
            // storageID is read through ToString and Guid.Parse, so the value is accepted as long
            // as its text is a GUID.
            Guid storageID = Guid.Parse(row["storageID"].ToString());
            int rc_id = (int)row["reportCollectionID"];

            // die Druckaufgabe legt den Bericht im Temp-Ordner des Servers ab: nur eine Datei von dort wird verschoben
            if (!Path.GetFullPath(filePath).StartsWith(Path.GetFullPath(TzTypesSettings.GetTempDirectory()) + Path.DirectorySeparatorChar,
                TzTypesSettings.IsLinux ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                return TzCommandError.e_406_INVALID_INPUT;

            TzReportDSStringBuilder reportDSBulider;
            // When the report collection has a data source builder, localized text in the
            // requested file name is resolved before the name is cleaned.
            error = AutomationHelperEx.GeReportDSBulider(TZ_CI, rc_id, out reportDSBulider);
            if (error != 0)
                return error;

            if (reportDSBulider != null)
                fileName = reportDSBulider.ParseLocalizedText(fileName);

            // Path.GetFileName keeps only the last segment of fileType, so no directory part can
            // reach the target name. Example: fileType "../x/.pdf" contributes just ".pdf".
            fileName = AutomationHelperEx.RemoveIllegalCharacters(fileName) + Path.GetFileName(fileExt);
            string rootPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
            try
            {
                string oldFilePath = filePath;
                filePath = Path.Combine(rootPath, fileName);
                // The report is moved into a private temp folder under its final name, since the
                // provider uploads it from there; the finally block deletes that folder and
                // swallows any error from the delete.
                File.Move(oldFilePath, filePath);

                DocumentManager _docManager;
                IDMSReportFileSettings fileSettings;
                // storageID selects the report file settings in the client's DMS configuration,
                // and their profile decides which provider receives the file.
                error = GetReportDocumentManager(TZ_CI, clientID, storageID, out _docManager, out fileSettings);
                if (error != 0)
                    return error;

                // Select clientName
                var _sqlHelper = new TzDBManager(TZ_CI);
                _sqlHelper.Table = TzTable.Client;
                _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzClientFilter.name;
                _sqlHelper.Criteria.Add(TzClientFilter.guid, TzSQLOperator.E, TZ_CI.ClientGUID); // die GUID des Mandanten (ClientID ist hier seine Nummer)

                TzDataTable cRow;
                error = _sqlHelper.dbSelect(out cRow);
                if (error != 0)
                    return error;

                IFileProxySettings resultFileSettings;
                // The client's display name is read from the Client row found by GUID. On a false
                // provider result no FileSettings table is added and the call still returns
                // e_0_OK.
                if (_docManager.LinkReportDocument(TZ_CI, filePath, fileName,
                    cRow.Rows[0][TzClientFilter.name].StringTrimValue, rc_id, fileSettings, out resultFileSettings))
                {
                    // What the provider reports back as proxy settings is copied into the report
                    // settings before they are serialized for the client.
                    fileSettings.FromProxyFileSettings(resultFileSettings);

                    DataTable dtOut = TZ_CI.ds_out.Tables.Add("FileSettings");
                    dtOut.Columns.Add("fileSettings", typeof(string));
                    dtOut.Rows.Add(Settings.Serialize(fileSettings));
                }
            }
            finally
            {
                // The inner try lets a failed folder delete pass silently so it cannot replace the
                // method's own result or exception.
                try
                {
                    Directory.Delete(rootPath, true);
                }
                catch { }

            }


            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Stores or re-links a client-level document and returns its entry with all provider
        /// columns. With isMandate, each existing mandate document other than the one being linked
        /// is first linked again with the mandate flag false, and then the new file or given
        /// settings is linked as a mandate document.
        /// </summary>
        internal static TzCommandError LinkClientDocument(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Create))
                return TzCommandError.e_701_NoAccess;

            int clientID;
            TzCommandError error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            // Validates fileName (with 255 as its limit argument) and isMandate; clientName is
            // read from the same row afterwards.
            error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Client", 1, "fileName", "System.String", 255, "isMandate", "System.Boolean");
            if (error != 0)
                return error;

            string clientName = (string)TZ_CI.ds_in.Tables["Client"].Rows[0]["clientName"];
            string fileName = (string)TZ_CI.ds_in.Tables["Client"].Rows[0]["fileName"];
            bool isMandate = (bool)TZ_CI.ds_in.Tables["Client"].Rows[0]["isMandate"];

            IDMSClientFileSettings fileSettings = null;
            // An optional FileSettings table turns the call into a re-link of an existing DMS
            // entry instead of an upload of the attachment.
            var error1 = SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "FileSettings", 1,
                                                "fileSettings", "System.String", -1);
            if (error1 == TzCommandError.e_0_OK)
            {
                fileSettings = Settings.Deserialize<ISettings>((string)TZ_CI.ds_in.Tables["FileSettings"].Rows[0]["fileSettings"]) as IDMSClientFileSettings;
            }

            DocumentManager _docManager;
            error = GetClientDocumentManager(TZ_CI, clientID, out _docManager);
            if (error != 0)
                return error;

            // Mandate documents are listed for TZ_CI.ClientName, the client CheckDMS selected, and
            // any failing re-link aborts with e_1_UNKNOWN.
            if (isMandate)
            {
                Dictionary<ISettings, DataRow> documents = _docManager.GetClientDocuments(TZ_CI, TZ_CI.ClientName, true);
                foreach (ISettings fileSetting in documents.Keys)
                {
                    // The entry being linked is recognised by file name, ignoring case, and
                    // skipped so it is not switched off before it is linked again.
                    if (fileSettings != null && (fileSetting as IDMSFileSettings).FileName.EqualNoCase((fileSettings as IDMSFileSettings).FileName))
                        continue;

                    if (!_docManager.LinkClientDocument(TZ_CI, fileSetting as IDMSClientFileSettings, TZ_CI.ClientName, false))
                        return TzCommandError.e_1_UNKNOWN;
                }
            }

            // fileID identifies the stored entry when the provider supplies one; when it stays
            // empty, the lookup below falls back to the file name.
            var fileID = string.Empty;
            if (fileSettings == null)
            {
                // An upload request with no attachment at all is rejected with e_1_UNKNOWN.
                if (TZ_CI.readQuery.Attachments.Count == 0)
                    return TzCommandError.e_1_UNKNOWN;

                TzQueryAttachment _attach = TZ_CI.readQuery.Attachments["documentFile"];
                string tempFilePath = string.Empty;

                try
                {
                    tempFilePath = TzTypesSettings.GetTempFileFullPath(fileName);
                    TzUtils.UnZipFile(_attach.filePath, tempFilePath, true);
                    IFileProxySettings settings;
                    if (!_docManager.LinkClientDocument(TZ_CI, tempFilePath, fileName, TZ_CI.ClientName, isMandate, out settings))
                        return TzCommandError.e_1_UNKNOWN;
                    fileID = settings.FileID;
                }
                finally
                {
                    TzUtils.DeleteFile(tempFilePath, false);
                }
            }
            else
            {
                if (!_docManager.LinkClientDocument(TZ_CI, fileSettings, TZ_CI.ClientName, isMandate))
                    return TzCommandError.e_1_UNKNOWN;
                fileID = fileSettings.FileID;
            }

            // Re-reads the documents of the same mandate kind and picks the linked entry by
            // FileID, or by file name when no ID is known; not finding it yields e_7451.
            var result = _docManager.GetClientDocuments(TZ_CI, clientName, isMandate);
            DataTable dtOut = new DataTable("Client");
            dtOut.Columns.Add("fileSettings", typeof(string));
            ISettings set = null;
            if (!string.IsNullOrEmpty(fileID))
                set = result.Keys.Cast<IDMSClientFileSettings>().Where(s => s.FileID == fileID).FirstOrDefault();
            else
                set = result.Keys.Cast<IDMSClientFileSettings>().Where(s => (s.FileName).EqualNoCase(fileName)).FirstOrDefault();
            if (set == null)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;
            DataRow existingRow = result[set];
            DataRow newRow = dtOut.NewRow();
            // Copies every column of the provider's DataRow into the output row, adding missing
            // columns with their data types, then overwrites fileSettings with the serialized
            // settings. The list handlers below use the same pattern.
            foreach (DataColumn col in existingRow.Table.Columns)
            {
                if (!dtOut.Columns.Contains(col.ColumnName))
                {
                    dtOut.Columns.Add(col.ColumnName, col.DataType);
                }
                newRow[col.ColumnName] = existingRow[col];
            }

            newRow["fileSettings"] = Settings.Serialize(set);
            dtOut.Rows.Add(newRow);

            TZ_CI.AddOutTable(dtOut);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Returns the DMS settings text and the DMSType as an int for the named client; CheckDMS
        /// switches the connection to that client first.
        /// </summary>
        internal static TzCommandError GetDMSConfig(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Client", 1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            int clientID;
            error = CheckDMS(TZ_CI, out clientID, (string)TZ_CI.ds_in.Tables["Client"].Rows[0]["clientName"]);
            if (error != 0)
                return error;

            string dmsSettings;
            DMSType dmsType;
            error = GetClientSettings(TZ_CI, clientID, out dmsSettings, out dmsType);
            if (error != 0)
                return error;

            DataTable dtOut = TZ_CI.ds_out.Tables.Add("Client");
            dtOut.Columns.Add("dmsSettings", typeof(string));
            dtOut.Columns.Add("dmsType", typeof(int));
            // Null or whitespace settings are sent as an empty string, so the dmsSettings column
            // never holds DBNull.
            dtOut.Rows.Add(new object[] { string.IsNullOrWhiteSpace(dmsSettings) ? string.Empty : dmsSettings, (int)dmsType });

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Downloads a document identified by serialized file settings instead of a database
        /// record, then zips and attaches it exactly like GetTransactionDocument.
        /// </summary>
        internal static TzCommandError GetDocument(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "FileSettings", 1, "fileSettings", "System.String", -1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            // A settings string whose result is not IDMSFileSettings ends in e_7451 before any DMS
            // access.
            var fileSettings = Settings.Deserialize<ISettings>(TZ_CI.ds_in.Tables["FileSettings"].Rows[0]["fileSettings"].ToString()) as IDMSFileSettings;
            if (fileSettings == null)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

            string _clientName = (string)TZ_CI.ds_in.Tables["FileSettings"].Rows[0]["clientName"];

            int clientID;
            error = CheckDMS(TZ_CI, out clientID, _clientName);
            if (error != 0)
                return error;

            string rootPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
            // The settings carry their profile ID, which selects which of the client's DMS
            // profiles serves the file.
            Guid profileID = fileSettings.ProfileID;
            DocumentManager _docManager;
            error = GetDocumentManager(TZ_CI, clientID, profileID, false, out _docManager);
            if (error != 0)
                return error;

            bool result = _docManager.GetDocument(TZ_CI, rootPath, fileSettings);
            if (!result)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

            // The same single-file rule applies as in GetTransactionDocument: anything but exactly
            // one downloaded file is e_1_UNKNOWN.
            var rootFiles = Directory.GetFiles(rootPath);
            if (rootFiles.Length != 1)
                return TzCommandError.e_1_UNKNOWN;

            var filePath = rootFiles[0];
            var tempPath = TzTypesSettings.GetTempFileFullPath(Path.GetFileName(filePath));
            if (Path.GetExtension(filePath).EqualNoCase(".zip"))
                File.Move(filePath, tempPath);
            else
                TzUtils.ZipFile(TzZipCompression.Default, filePath, tempPath);
            Directory.Delete(rootPath, true);

            var attach = new TzQueryAttachment("documentFile", tempPath, false);
            attach.removable = true;
            TZ_CI.sendQuery.Attachments.Add(attach);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Deletes a DMS entry identified by serialized settings; no database flag is touched,
        /// unlike DeleteLinkedDocument.
        /// </summary>
        internal static TzCommandError DeleteDocument(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "FileSettings", 1, "fileSettings", "System.String", -1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Delete))
                return TzCommandError.e_701_NoAccess;

            var fileSettings = Settings.Deserialize<ISettings>(TZ_CI.ds_in.Tables["FileSettings"].Rows[0]["fileSettings"].ToString()) as IDMSFileSettings;
            string _clientName = (string)TZ_CI.ds_in.Tables["FileSettings"].Rows[0]["clientName"];

            int clientID;
            error = CheckDMS(TZ_CI, out clientID, _clientName);
            if (error != 0)
                return error;

            Guid profileID = fileSettings.ProfileID;
            DocumentManager _docManager;
            error = GetDocumentManager(TZ_CI, clientID, profileID, false, out _docManager);
            if (error != 0)
                return error;

            bool result = _docManager.DeleteDocument(TZ_CI, fileSettings);
            if (!result)
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Lists invoice documents of one person role from the DMS, passing the onlyNotLinked and
        /// showAll flags and the given settings to the provider, and returns them together with the
        /// client's PayTerm rows; OnPayMethod.GetAllPayMethodsForPayslip is also run on the
        /// connection.
        /// </summary>
        internal static TzCommandError GetInvoiceDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "showAll", "System.Boolean", "onlyNotLinked", "System.Boolean",
                                            "personRole", "System.Int32", "clientName", "System.String", -1, "fileSettings", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            string clientName = (string)TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"];
            TzPersonRole personRole = (TzPersonRole)TZ_CI.ds_in.Tables["Settings"].Rows[0]["personRole"];
            bool onlyNotLinked = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["onlyNotLinked"];
            bool showAll = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["showAll"];

            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            DocumentManager _docManager;
            error = GetInvoiceDocumentManager(TZ_CI, clientID, personRole, out _docManager);
            if (error != 0)
                return error;

            // fileSettings is required by the check above; its deserialized value, null if the
            // cast fails, goes to the provider along with the two flags.
            var invoiceSettings = Settings.Deserialize<ISettings>(TZ_CI.ds_in.Tables["Settings"].Rows[0]["fileSettings"].ToString()) as IDMSInvoiceFileSettings;

            Dictionary<ISettings, DataRow> settings = _docManager.GetInvoiceDocuments(TZ_CI, clientName, personRole, onlyNotLinked, showAll, invoiceSettings);

            // The three fixed columns are declared first; further provider columns are appended
            // per row as in LinkClientDocument, and fileName and modifyDate are then taken from
            // the settings themselves.
            DataTable dtOut = new DataTable("Invoice");
            dtOut.Columns.Add("fileSettings", typeof(string));
            dtOut.Columns.Add("fileName", typeof(string));
            dtOut.Columns.Add("modifyDate", typeof(DateTime));
            foreach (ISettings set in settings.Keys)
            {
                DataRow existingRow = settings[set];
                DataRow newRow = dtOut.NewRow();
                foreach (DataColumn col in existingRow.Table.Columns)
                {
                    if (!dtOut.Columns.Contains(col.ColumnName))
                    {
                        dtOut.Columns.Add(col.ColumnName, col.DataType);
                    }
                    newRow[col.ColumnName] = existingRow[col];
                }

                newRow["fileSettings"] = Settings.Serialize(set);
                newRow["fileName"] = (set as IDMSFileSettings).FileName;
                newRow["modifyDate"] = (set as IDMSFileSettings).ModifyDate;
                dtOut.Rows.Add(newRow);
            }
            TzDataTable paymethodTable;

            // PayTerm rows are selected with all columns where personFID equals TZ_CI.ClientID.
            var _sqlHelper = new TzDBManager(TZ_CI);
            _sqlHelper.Table = TzTable.PayTerm;

            _sqlHelper.SelFlt = _sqlHelper.SelFlt.All;
            _sqlHelper.Criteria.Add(TzPayTermFilter.personFID, TzSQLOperator.E, TZ_CI.ClientID);

            error = _sqlHelper.dbSelect(out paymethodTable);

            if (error != 0)
                return error;

            // An error from the pay method lookup aborts before either table is added to the
            // output.
            error = OnPayMethod.GetAllPayMethodsForPayslip(TZ_CI);
            if (error != 0)
                return error;

            TZ_CI.AddOutTable(dtOut);
            TZ_CI.AddOutTable(paymethodTable);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Transaction form of GetInvoiceDocuments: documents are listed per client and fiscal year
        /// name from the transaction profile, with the same output layout and PayTerm rows.
        /// </summary>
        internal static TzCommandError GetTransactionDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "showAll", "System.Boolean", "onlyNotLinked", "System.Boolean",
                                            "clientName", "System.String", -1, "fiscalYearName", "System.String", -1, "fileSettings", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            string clientName = (string)TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"];
            string fiscalYearName = (string)TZ_CI.ds_in.Tables["Settings"].Rows[0]["fiscalYearName"];
            bool onlyNotLinked = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["onlyNotLinked"];
            bool showAll = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["showAll"];

            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            DocumentManager _docManager;
            error = GetTransactionDocumentManager(TZ_CI, clientID, out _docManager);
            if (error != 0)
                return error;

            var transactionSettings = Settings.Deserialize<ISettings>(TZ_CI.ds_in.Tables["Settings"].Rows[0]["fileSettings"].ToString()) as IDMSTransactionFileSettings;

            // The provider receives the onlyNotLinked and showAll flags plus the deserialized
            // transaction settings.
            Dictionary<ISettings, DataRow> settings = _docManager.GetTransactionDocuments(TZ_CI, clientName, fiscalYearName, onlyNotLinked, showAll, transactionSettings);

            DataTable dtOut = new DataTable("Transaction");
            dtOut.Columns.Add("fileSettings", typeof(string));
            dtOut.Columns.Add("fileName", typeof(string));
            dtOut.Columns.Add("modifyDate", typeof(DateTime));
            foreach (ISettings set in settings.Keys)
            {
                DataRow existingRow = settings[set];
                DataRow newRow = dtOut.NewRow();
                foreach (DataColumn col in existingRow.Table.Columns)
                {
                    if (!dtOut.Columns.Contains(col.ColumnName))
                    {
                        dtOut.Columns.Add(col.ColumnName, col.DataType);
                    }
                    newRow[col.ColumnName] = existingRow[col];
                }

                newRow["fileSettings"] = Settings.Serialize(set);
                newRow["fileName"] = (set as IDMSFileSettings).FileName;
                newRow["modifyDate"] = (set as IDMSFileSettings).ModifyDate;
                dtOut.Rows.Add(newRow);
            }

            TzDataTable paymethodTable;

            var _sqlHelper = new TzDBManager(TZ_CI);
            _sqlHelper.Table = TzTable.PayTerm;

            _sqlHelper.SelFlt = _sqlHelper.SelFlt.All;
            _sqlHelper.Criteria.Add(TzPayTermFilter.personFID, TzSQLOperator.E, TZ_CI.ClientID);

            error = _sqlHelper.dbSelect(out paymethodTable);

            if (error != 0)
                return error;

            error = OnPayMethod.GetAllPayMethodsForPayslip(TZ_CI);
            if (error != 0)
                return error;

            TZ_CI.AddOutTable(dtOut);
            TZ_CI.AddOutTable(paymethodTable);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Returns both kinds of client documents in one Client table, non-mandate ones first and
        /// mandate ones after them.
        /// </summary>
        internal static TzCommandError GetClientDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            string clientName = (string)TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"];

            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            DocumentManager _docManager;
            error = GetClientDocumentManager(TZ_CI, clientID, out _docManager);
            if (error != 0)
                return error;

            Dictionary<ISettings, DataRow> settings = _docManager.GetClientDocuments(TZ_CI, clientName, false);
            // Dictionary.Add throws ArgumentException if a key from the mandate list equals one
            // already present from the first list.
            foreach (var item in _docManager.GetClientDocuments(TZ_CI, clientName, true))
                settings.Add(item.Key, item.Value);

            DataTable dtOut = new DataTable("Client");
            dtOut.Columns.Add("fileSettings", typeof(string));
            foreach (ISettings set in settings.Keys)
            {
                DataRow existingRow = settings[set];
                DataRow newRow = dtOut.NewRow();
                foreach (DataColumn col in existingRow.Table.Columns)
                {
                    if (!dtOut.Columns.Contains(col.ColumnName))
                    {
                        dtOut.Columns.Add(col.ColumnName, col.DataType);
                    }
                    newRow[col.ColumnName] = existingRow[col];
                }

                newRow["fileSettings"] = Settings.Serialize(set);
                dtOut.Rows.Add(newRow);
            }

            TZ_CI.AddOutTable(dtOut);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Builds a DocumentManager from a serialized DMSProfileSettings and returns its general
        /// settings plus every file setting the DMS reports. Any exception, including one from
        /// deserializing, is logged and returned as an error message.
        /// </summary>
        internal static TzCommandError ConnectToDMS(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "dmsSettings", "System.String", -1);
            if (error != 0)
                return error;

            if (!TZ_CI.Access(TzAccessArea.MasterDB, TzAccessMethod.Read))
                return TzCommandError.e_701_NoAccess;

            try
            {
                var dmsProfile = Settings.Deserialize<DMSProfileSettings>(TZ_CI.ds_in.Tables["Settings"].Rows[0]["dmsSettings"].ToString());
                DocumentManager _docManager;
                error = GetDocumentManager(TZ_CI, dmsProfile, out _docManager);
                if (error != 0)
                    return error;

                List<IDMSFileSettings> fileSettings = _docManager.GetDMSFileSettings(TZ_CI);
                DataTable dtOut = TZ_CI.ds_out.Tables.Add("Settings");
                dtOut.Columns.Add("dmsSettings", typeof(string));
                dtOut.Columns.Add("fileSettings", typeof(string));
                // The Settings table has two columns but only the first is filled; fileSettings in
                // that row stays DBNull.
                dtOut.Rows.Add(Settings.Serialize(dmsProfile.GeneralSettings));

                dtOut = TZ_CI.ds_out.Tables.Add("FileSettings");
                dtOut.Columns.Add("fileSettings", typeof(string));
                foreach (IDMSFileSettings set in fileSettings)
                {
                    dtOut.Rows.Add(Settings.Serialize(set));
                }

                return TzCommandError.e_0_OK;
            }
            catch (Exception ex)
            {
                TzServer.LogException(null, ex);
                var ex1 = ex.GetBaseException();
                // The message comes from the innermost exception, which is usually the one naming
                // the actual connection or parse failure.
                return TZ_CI.AddErrorMessage(ex1.Message);
            }
        }

        /// <summary>
        /// Links documents already in the transaction DMS to database transactions of the current
        /// fiscal year by document number, for transactions not yet flagged hasDMSdoc.
        /// </summary>
        internal static TzCommandError SyncTransactions(TzNetClient TZ_CI)
        {
            TzCommandError error = TzCommandError.e_0_OK;
            int clientID;
            error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            DocumentManager _docManager;
            error = GetTransactionDocumentManager(TZ_CI, clientID, out _docManager);
            if (error != 0)
                return error;

            string dmsSettings;
            DMSType dmsType;
            error = GetClientSettings(TZ_CI, TZ_CI.ClientID, out dmsSettings, out dmsType);
            if (error != 0)
                return error;

            // The manager built from the client's settings supplies the transaction settings
            // passed to GetTransactionDocuments; the next line clears their field values first.
            DMSManager dmsManager = TZ_CI.GetDMSManager(dmsSettings);
            (dmsManager.TransactionSettings as BaseListDMSFileSettingsBase).FieldValues.Clear();							// don't need to compare fields here
            var docs = _docManager.GetTransactionDocuments(TZ_CI, TZ_CI.ClientName, TZ_CI.FiscalYearRow[TzFiscalYearFilter.name].StringTrimValue, false, false, dmsManager.TransactionSettings);

            var _sqlHelper = new TzDBManager(TZ_CI);
            foreach (var doc in docs)
            {
                // docNum comes from the provider's DataRow as text. int.TryParse leaves 0 on
                // failure, so only positive numbers are synced. Example: "0042" parses to 42 and
                // is synced, while "A-7" gives 0 and is skipped.
                string docNum = doc.Value["docNum"].ToString();
                int iddocNum = -1;

                int.TryParse(docNum, out iddocNum);

                // Sync only documents with a document number ( docNum > 0 )
                if (iddocNum > 0)
                {
                    // Rows are matched by current fiscal year and docNum, and only the first
                    // matching row is used.
                    _sqlHelper.Table = TzTable.Transaction;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.guid | TzTransactionFilter.hasDMSdoc | TzTransactionFilter.transactionTypeFID;
                    _sqlHelper.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.E, TZ_CI.FiscalYearID);
                    _sqlHelper.Criteria.Add(TzTransactionFilter.docNum, TzSQLOperator.E, iddocNum);

                    TzDataTable dt;
                    error = _sqlHelper.dbSelect(out dt);
                    if (error != 0)
                        return error;

                    if (dt.Rows.Count > 0 && !dt.Rows[0][TzTransactionFilter.hasDMSdoc].BooleanValue)
                    {
                        Guid transactionID = dt.Rows[0].Guid;
                        // An Invoice-type transaction reuses its GUID as invoiceID, so the invoice
                        // branch of the link routine updates that GUID.
                        Guid invoiceID = dt.Rows[0][TzTransactionFilter.transactionTypeFID].IntValue == (int)TzTransactionType.Invoice ? transactionID : Guid.Empty;

                        // Passing the DMS settings and an empty path re-tags the existing entry
                        // instead of uploading. Each link replaces error, so the method returns
                        // the result of the last link attempted.
                        error = LinkTransactionDocument(TZ_CI, transactionID, invoiceID, false, doc.Key as IDMSFileSettings, string.Empty);
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Request form of an export for the named client.
        /// </summary>
        internal static TzCommandError ExportDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            string _clientName = TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"].ToString();

            error = ExportDocuments(TZ_CI, _clientName);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Export migrates from the client's configured DMS to a local provider over a temp folder,
        /// which MigrateDocuments then zips into the clientDocs attachment.
        /// </summary>
        internal static TzCommandError ExportDocuments(TzNetClient TZ_CI, string clientName)
        {
            TzCommandError error;
            int clientID;
            error = CheckDMS(TZ_CI, out clientID, clientName);
            if (error != 0)
                return error;

            string dmsConfig;
            DMSType dmsType;
            error = GetClientSettings(TZ_CI, clientID, out dmsConfig, out dmsType);
            if (error != 0)
                return error;

            // Source is the configured DMS and target null; updateClientSettings is false, and all
            // three categories are exported with the removal options left null.
            return MigrateDocuments(TZ_CI, clientName, false, dmsConfig, null, true, true, true, null, null);
        }

        /// <summary>
        /// Import is the reverse of export: the source is null, so MigrateDocuments reads the
        /// clientDocs attachment through a local provider and links its files into the client's
        /// configured DMS.
        /// </summary>
        internal static TzCommandError ImportDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error;

            error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "clientName", "System.String", -1);
            if (error != 0)
                return error;

            string _clientName = TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"].ToString();

            int clientID;
            error = CheckDMS(TZ_CI, out clientID, _clientName);
            if (error != 0)
                return error;

            string dmsConfig;
            DMSType dmsType;
            error = GetClientSettings(TZ_CI, clientID, out dmsConfig, out dmsType);
            if (error != 0)
                return error;

            // The (string)null cast selects the string overload of MigrateDocuments for the source
            // argument.
            return MigrateDocuments(TZ_CI, _clientName, false, (string)null, dmsConfig, true, true, true, null, null);
        }

        /// <summary>
        /// Request form of a migration between two explicit DMS configurations.
        /// updateClientSettings is true, so a non-empty target becomes the client's DMS
        /// configuration after the run.
        /// </summary>
        internal static TzCommandError MigrateDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "clientName", "System.String", -1,
                    "sourceManagerSettings", "System.String", -1,
                    "targetMangerSettings", "System.String", -1,
                    "migratePayables", "System.Boolean",
                    "migrateReceivables", "System.Boolean",
                    "migrateTransaction", "System.Boolean");
            if (error != 0)
                return error;

            var row = TZ_CI.ds_in.Tables["Settings"].Rows[0];
            string clientName = row.GetSafeValue<string>("clientName");
            string sourceManagerSettings = row.GetSafeValue<string>("sourceManagerSettings");
            string targetManagerSettings = row.GetSafeValue<string>("targetMangerSettings");
            bool migratePayables = row.GetSafeValue<bool>("migratePayables");
            bool migrateReceivables = row.GetSafeValue<bool>("migrateReceivables");
            bool migrateTransaction = row.GetSafeValue<bool>("migrateTransaction");
            // The removal options are nullable. Null makes MigrateDocuments stop with e_7461 or
            // e_7462 the first time such a document is found, true deletes those documents and
            // false leaves them alone.
            bool? removeDuplicatedDocuments = row.GetSafeValue<bool?>("removeDuplicatedDocuments");
            bool? removeLinkedDocuments = row.GetSafeValue<bool?>("removeLinkedDocuments");

            return MigrateDocuments(TZ_CI, clientName, true, sourceManagerSettings, targetManagerSettings, migratePayables, migrateReceivables, migrateTransaction, removeDuplicatedDocuments, removeLinkedDocuments);
        }

        /// <summary>
        /// Copies documents per category (transactions, receivables, payables) from a source to a
        /// target store. For each category it lists the source entries, optionally deletes older
        /// duplicates in the source and numbered entries in the target, keeps only entries whose
        /// number matches a database record, then downloads each file and links it in the target
        /// under that record's GUID. Either side may be a local temp-folder store.
        /// </summary>
        private static TzCommandError MigrateDocuments(TzNetClient TZ_CI, string clientName, bool updateClientSettings,
           string sourceManagerSettings, string targetManagerSettings,
           bool migratePayables, bool migrateReceivables, bool migrateTransaction,
           bool? removeDuplicatedDocuments, bool? removeLinkedDocuments)
        {
            TzQueryAttachment _attach = null;
            // Without source settings the documents must come as the clientDocs attachment, and a
            // target is required; both empty, or a missing attachment, is e_406.
            if (string.IsNullOrWhiteSpace(sourceManagerSettings))
            {
                if (string.IsNullOrWhiteSpace(targetManagerSettings))
                    return TzCommandError.e_406_INVALID_INPUT;

                _attach = TZ_CI.readQuery.Attachments["clientDocs"];
                if (_attach == null)
                    return TzCommandError.e_406_INVALID_INPUT;

                // The incoming attachment is marked removable here, before any other work.
                _attach.removable = true;
            }

            TzCommandError error;
            int clientID;
            error = CheckDMS(TZ_CI, out clientID, clientName);
            if (error != 0)
                return error;

            string sourceLocalRootPath = string.Empty;
            string downloadPath = string.Empty;
            DocumentManager sourcePayblesDocManager = null;
            DocumentManager sourceReceivablesDocManager = null;
            DocumentManager sourceTransactionDocManager = null;
            DocumentManager targetTransactionDocManager = null;
            DocumentManager targetReceivablesDocManager = null;
            DocumentManager targetPayablesDocManager = null;

            try
            {
                List<IDMSInvoiceFileSettings> receivablesSettings, payablesSettings;
                int total, count;

                receivablesSettings = new List<IDMSInvoiceFileSettings>();
                payablesSettings = new List<IDMSInvoiceFileSettings>();
                total = 0;
                count = 0;
                List<IDMSTransactionFileSettings> transactionSettings = new List<IDMSTransactionFileSettings>();

                // sourceLocalRootPath backs the local provider on either side, and downloadPath
                // receives one file at a time during copying; both are removed in finally.
                sourceLocalRootPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
                downloadPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
                if (string.IsNullOrWhiteSpace(sourceManagerSettings))
                {
                    // A local source unpacks the zip under a folder named after the client with
                    // illegal characters removed, the same folder the export branch zips at the
                    // end.
                    DocumentManager _docManager = GetLocalDocumentProvider(sourceLocalRootPath, TZ_CI);
                    sourcePayblesDocManager = _docManager;
                    sourceReceivablesDocManager = _docManager;
                    sourceTransactionDocManager = _docManager;
                    FileManager _fileMgr = new FileManager(string.Empty);
                    string dirPath = Path.Combine(sourceLocalRootPath, _fileMgr.RemoveIllegalCharacters(clientName));
                    TzUtils.UnZipAll(_attach.filePath, dirPath);
                }
                else
                {
                    var sourceDMSManager = TZ_CI.GetDMSManager(sourceManagerSettings);
                    // A source manager is created only for categories that are requested and
                    // configured. error still holds the e_0_OK from CheckDMS, so each check only
                    // sees the step just before it.
                    if (sourceDMSManager.TransactionSettings != null && migrateTransaction)
                        error = GetDocumentManager(TZ_CI, sourceDMSManager.GetProfile(sourceDMSManager.TransactionSettings), out sourceTransactionDocManager);

                    if (error != 0)
                        return error;

                    if (sourceDMSManager.PayablesSettings != null && migratePayables)
                        error = GetDocumentManager(TZ_CI, sourceDMSManager.GetProfile(sourceDMSManager.PayablesSettings), out sourcePayblesDocManager);

                    if (error != 0)
                        return error;

                    if (sourceDMSManager.ReceivablesSettings != null && migrateReceivables)
                        error = GetDocumentManager(TZ_CI, sourceDMSManager.GetProfile(sourceDMSManager.ReceivablesSettings), out sourceReceivablesDocManager);

                    if (error != 0)
                        return error;
                }

                if (string.IsNullOrWhiteSpace(targetManagerSettings))
                {
                    // An empty target reuses sourceLocalRootPath; the early check rules out an
                    // empty source at the same time, so that folder never serves both sides.
                    DocumentManager _docManager = GetLocalDocumentProvider(sourceLocalRootPath, TZ_CI);
                    targetTransactionDocManager = _docManager;
                    targetReceivablesDocManager = _docManager;
                    targetPayablesDocManager = _docManager;
                }
                else
                {
                    var targetDMSManager = TZ_CI.GetDMSManager(targetManagerSettings);
                    if (targetDMSManager.TransactionSettings != null && migrateTransaction)
                        error = GetDocumentManager(TZ_CI, targetDMSManager.GetProfile(targetDMSManager.TransactionSettings), out targetTransactionDocManager);

                    if (error != 0)
                        return error;

                    if (targetDMSManager.PayablesSettings != null && migratePayables)
                        error = GetDocumentManager(TZ_CI, targetDMSManager.GetProfile(targetDMSManager.PayablesSettings), out targetPayablesDocManager);

                    if (error != 0)
                        return error;

                    if (targetDMSManager.ReceivablesSettings != null && migrateReceivables)
                        error = GetDocumentManager(TZ_CI, targetDMSManager.GetProfile(targetDMSManager.ReceivablesSettings), out targetReceivablesDocManager);

                    if (error != 0)
                        return error;
                }

                var _sqlHelper = new TzDBManager(TZ_CI);
                // total is still 0 here; the real count is sent through Progress(0, total) once
                // each category's list is filtered. sendToClient true makes progress and items go
                // to the client.
                var _process = new DocumentsProcess(TZ_CI, total, true);
                // A category runs only when it is requested and both its source and target
                // managers exist; a category missing on either side is skipped without an error.
                migrateTransaction = migrateTransaction && sourceTransactionDocManager != null && targetTransactionDocManager != null;
                migrateReceivables = migrateReceivables && sourceReceivablesDocManager != null && targetReceivablesDocManager != null;
                migratePayables = migratePayables && sourcePayblesDocManager != null && targetPayablesDocManager != null;

                // просмотреть, найти все документы, которые есть в бд и соответсвующий фискальний год
                DataTable transactionRows = null;
                if (migrateTransaction)
                {
                    TzDataTable fyTransaction;
                    _sqlHelper.Table = TzTable.FiscalYear;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzFiscalYearFilter.name;
                    // Fiscal years are read by personFID, and the source is listed per fiscal year
                    // name; FiscalYearName and ClientName are stamped on each entry for the
                    // matching below.
                    _sqlHelper.Criteria.Add(TzFiscalYearFilter.personFID, TzSQLOperator.E, clientID);
                    error = _sqlHelper.dbSelect(out fyTransaction);
                    if (error != 0)
                        return error;

                    foreach (var fyRow in fyTransaction.Rows)
                    {
                        var fyName = fyRow[TzFiscalYearFilter.name].StringTrimValue;
                        var fyTransactionSettings = sourceTransactionDocManager.GetTransactions(TZ_CI, clientName, fyName);
                        foreach (var item in fyTransactionSettings)
                        {
                            item.FiscalYearName = fyName;
                            item.ClientName = clientName;
                        }

                        transactionSettings.AddRange(fyTransactionSettings);

                        // Target cleanup for this year: each target entry with DocNum > 0 is
                        // deleted when removeLinkedDocuments is true. When it is null, the first
                        // such entry aborts with e_7461 before anything is deleted for that year.
                        if (!removeLinkedDocuments.HasValue || removeLinkedDocuments.HasTrue())
                        {
                            foreach (var item in targetTransactionDocManager.GetTransactions(TZ_CI, clientName, fyName).Where(i => i.DocNum > 0))
                            {
                                if (!removeLinkedDocuments.HasValue)
                                {
                                    return TzCommandError.e_7461_REMOVE_LINKED_DOCUMENTS_NOT_SPECIFIED;
                                }

                                targetTransactionDocManager.DeleteDocument(TZ_CI, item);
                            }
                        }

                        // Duplicates are searched within this year's source list only, and entries
                        // with number 0 or below are never treated as duplicates.
                        if (!removeDuplicatedDocuments.HasValue || removeDuplicatedDocuments.HasTrue())
                        {
                            // keep the newest document of each number
                            foreach (var docGroup in fyTransactionSettings.Where(i => i.DocNum > 0)
                                .GroupBy(i => i.DocNum)
                                .Select(grp => fyTransactionSettings.Where(j => j.DocNum == grp.First().DocNum).OrderByDescending(j => j.ModifyDate).Skip(1)))
                            {
                                // Each group is every entry sharing one DocNum, newest ModifyDate
                                // first, minus that first one. Example: three files for DocNum 5
                                // with modify times t1 < t2 < t3 keep t3 and delete t2 and t1.
                                bool hadChanges = false;
                                foreach (var doc in docGroup)
                                {
                                    if (!removeDuplicatedDocuments.HasValue)
                                    {
                                        return TzCommandError.e_7462_REMOVE_DUPLICATED_DOCUMENTS_NOT_SPECIFIED;
                                    }

                                    // The duplicate is deleted in the source store and dropped
                                    // from the combined list, so it is neither counted nor copied.
                                    sourceTransactionDocManager.DeleteDocument(TZ_CI, doc);
                                    transactionSettings.Remove(doc);

                                    TzDataRow tRow = new TzDataRow(TzTable.Transaction);
                                    tRow[TzTransactionFilter.docNum].Value = doc.DocNum;
                                    // The warning row carries the number and a "file name, modify
                                    // date" text so the client can tell which copy was removed.
                                    tRow[TzTransactionFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)doc).FileName, ((IDMSFileSettings)doc).ModifyDate);

                                    _process.AddItem(new TzWarningItem(TzCommandError.e_7460_DOCUMENT_DUPLICATED, tRow));

                                    hadChanges = true;
                                }

                                // Progress() without arguments flushes only the queued warnings,
                                // once per group that had removals.
                                if (hadChanges) _process.Progress();
                            }
                        }
                    }

                    // Loads every non-deleted transaction of the client with its fiscal year name
                    // so source entries can be matched by year and number.
                    _sqlHelper.Table = TzTable.Transaction;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.docNum | TzTransactionFilter.guid | TzTransactionFilter.docDate | TzTransactionFilter.transactionTypeFID;
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzTransactionFrnFilter.fiscalYearName;
                    _sqlHelper.Criteria.Add(TzTransactionFrnFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.E, false);
                    error = _sqlHelper.dbSelect(out transactionRows);
                    if (error != 0)
                        return error;

                    // Keeps only entries whose year and number match a transaction that is not of
                    // Invoice type; ct-- after RemoveAt re-reads the index the next entry slid
                    // into. The filter looks like fiscalYearName = 'FY1' AND docNum = 17.
                    for (int ct = 0; ct < transactionSettings.Count; ct++)
                    {
                        var transaction = transactionSettings[ct];
                        var rows = transactionRows.Select(string.Format("fiscalYearName = '{0}' AND docNum = {1}", transaction.FiscalYearName, transaction.DocNum));
                        if (rows.Length == 0 || (int)rows[0]["transactionTypeFID"] == (int)TzTransactionType.Invoice)
                        {
                            transactionSettings.RemoveAt(ct);
                            ct--;
                        }
                    }

                    // Transactions are the first category, so total is assigned here and only
                    // added to afterwards.
                    total = transactionSettings.Count;
                    _process.Progress(0, total);
                }

                DataTable destInvRows = null;
                if (migrateReceivables)
                {
                    TzPersonRole personRole = TzPersonRole.Customer;
                    // Receivables are listed for the whole client with no fiscal year; unlike
                    // transactions, source duplicates are removed here before the target cleanup.
                    receivablesSettings = sourceReceivablesDocManager.GetInvoices(TZ_CI, clientName, personRole);
                    foreach (var item in receivablesSettings)
                        item.ClientName = clientName;

                    // Same duplicate rule as for transactions, grouped by InvoiceNum.
                    if (!removeDuplicatedDocuments.HasValue || removeDuplicatedDocuments.HasTrue())
                    {
                        // keep the newest document of each number
                        foreach (var docGroup in receivablesSettings.Where(i => i.InvoiceNum > 0)
                            .GroupBy(i => i.InvoiceNum)
                            .Select(grp => receivablesSettings.Where(j => j.InvoiceNum == grp.First().InvoiceNum).OrderByDescending(j => j.ModifyDate).Skip(1)))
                        {
                            bool hadChanges = false;
                            foreach (var doc in docGroup)
                            {
                                if (!removeDuplicatedDocuments.HasValue)
                                {
                                    return TzCommandError.e_7462_REMOVE_DUPLICATED_DOCUMENTS_NOT_SPECIFIED;
                                }

                                sourceReceivablesDocManager.DeleteDocument(TZ_CI, doc);
                                receivablesSettings.Remove(doc);

                                TzDataRow iRow = new TzDataRow(TzTable.Invoice);
                                iRow[TzInvoiceFilter.invoiceNum].Value = doc.InvoiceNum;
                                iRow[TzInvoiceFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)doc).FileName, ((IDMSFileSettings)doc).ModifyDate);

                                _process.AddItem(new TzWarningItem(TzCommandError.e_7460_DOCUMENT_DUPLICATED, iRow));

                                hadChanges = true;
                            }

                            if (hadChanges) _process.Progress();
                        }
                    }

                    // Target cleanup for receivables, with the same null, true and false handling
                    // as for transactions.
                    if (!removeLinkedDocuments.HasValue || removeLinkedDocuments.HasTrue())
                    {
                        foreach (var item in targetReceivablesDocManager.GetInvoices(TZ_CI, clientName, personRole).Where(i => i.InvoiceNum > 0))
                        {
                            if (!removeLinkedDocuments.HasValue)
                            {
                                return TzCommandError.e_7461_REMOVE_LINKED_DOCUMENTS_NOT_SPECIFIED;
                            }

                            targetReceivablesDocManager.DeleteDocument(TZ_CI, item);
                        }
                    }

                    // Loads the client's non-deleted Customer invoices; source entries are matched
                    // by invoiceNum alone.
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.invoiceNum | TzInvoiceFilter.guid | TzInvoiceFilter.invoiceDate;
                    // in dieses Schema gebracht: die Rechnungsnummer hat kein Präfix (invoiceNumPrefix)
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty;
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.E, (int)personRole);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.deleted, TzSQLOperator.E, false);
                    error = _sqlHelper.dbSelect(out destInvRows);

                    if (error != 0)
                        return error;

                    // Entries without a matching invoice are dropped; unlike transactions, no type
                    // check applies.
                    for (int ct = 0; ct < receivablesSettings.Count; ct++)
                    {
                        var invoiceSetting = receivablesSettings[ct];
                        var rows = destInvRows.Select(string.Format("invoiceNum = {0}", invoiceSetting.InvoiceNum));
                        if (rows.Length == 0)
                        {
                            receivablesSettings.RemoveAt(ct);
                            ct--;
                        }
                    }

                    // total grows by the number kept, so the client sees one total across all
                    // categories.
                    total += receivablesSettings.Count;
                    _process.Progress(0, total);
                }

                DataTable destInvRows1 = null;
                if (migratePayables)
                {
                    TzPersonRole personRole = TzPersonRole.Supplier;
                    // Payables repeat the receivables steps with the Supplier role and their own
                    // result table.
                    payablesSettings = sourcePayblesDocManager.GetInvoices(TZ_CI, clientName, personRole);
                    foreach (var item in payablesSettings)
                        item.ClientName = clientName;

                    if (!removeDuplicatedDocuments.HasValue || removeDuplicatedDocuments.HasTrue())
                    {
                        // keep the newest document of each number
                        foreach (var docGroup in payablesSettings.Where(i => i.InvoiceNum > 0)
                            .GroupBy(i => i.InvoiceNum)
                            .Select(grp => payablesSettings.Where(j => j.InvoiceNum == grp.First().InvoiceNum).OrderByDescending(j => j.ModifyDate).Skip(1)))
                        {
                            bool hadChanges = false;
                            foreach (var doc in docGroup)
                            {
                                if (!removeDuplicatedDocuments.HasValue)
                                {
                                    return TzCommandError.e_7462_REMOVE_DUPLICATED_DOCUMENTS_NOT_SPECIFIED;
                                }

                                sourcePayblesDocManager.DeleteDocument(TZ_CI, doc);
                                payablesSettings.Remove(doc);

                                TzDataRow iRow = new TzDataRow(TzTable.Invoice);
                                iRow[TzInvoiceFilter.invoiceNum].Value = doc.InvoiceNum;
                                iRow[TzInvoiceFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)doc).FileName, ((IDMSFileSettings)doc).ModifyDate);

                                _process.AddItem(new TzWarningItem(TzCommandError.e_7460_DOCUMENT_DUPLICATED, iRow));

                                hadChanges = true;
                            }

                            if (hadChanges) _process.Progress();
                        }
                    }

                    if (!removeLinkedDocuments.HasValue || removeLinkedDocuments.HasTrue())
                    {
                        foreach (var item in targetPayablesDocManager.GetInvoices(TZ_CI, clientName, personRole).Where(i => i.InvoiceNum > 0))
                        {
                            if (!removeLinkedDocuments.HasValue)
                            {
                                return TzCommandError.e_7461_REMOVE_LINKED_DOCUMENTS_NOT_SPECIFIED;
                            }

                            targetPayablesDocManager.DeleteDocument(TZ_CI, item);
                        }
                    }

                    // The role criterion keeps payables and receivables apart when their invoice
                    // numbers are the same.
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.invoiceNum | TzInvoiceFilter.guid | TzInvoiceFilter.invoiceDate;
                    // in dieses Schema gebracht: die Rechnungsnummer hat kein Präfix (invoiceNumPrefix)
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty;
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.E, (int)personRole);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.deleted, TzSQLOperator.E, false);
                    error = _sqlHelper.dbSelect(out destInvRows1);
                    if (error != 0)
                        return error;

                    for (int ct = 0; ct < payablesSettings.Count; ct++)
                    {
                        var invoiceSetting = payablesSettings[ct];
                        var rows = destInvRows1.Select(string.Format("invoiceNum = {0}", invoiceSetting.InvoiceNum));
                        if (rows.Length == 0)
                        {
                            payablesSettings.RemoveAt(ct);
                            ct--;
                        }
                    }

                    total += payablesSettings.Count;
                    _process.Progress(0, total);
                }

                // Migrate transaction
                if (migrateTransaction)
                {
                    // Copy phase: each kept entry is downloaded into downloadPath, its file linked
                    // in the target under the matched record's GUID and then deleted, so the next
                    // download starts in an empty folder.
                    foreach (var settings in transactionSettings)
                    {
                        // Entries numbered 0 are neither copied, reported nor counted.
                        if (settings.DocNum != 0)
                        {
                            TzDataRow sRow = new TzDataRow(TzTable.Transaction);
                            sRow[TzTransactionFilter.docNum].Value = settings.DocNum;
                            sRow[TzTransactionFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)settings).FileName, ((IDMSFileSettings)settings).ModifyDate);

                            var matchedRows = transactionRows.Select(string.Format("fiscalYearName = '{0}' AND docNum = {1}", settings.FiscalYearName, settings.DocNum));
                            if (matchedRows.Length > 0)
                            {
                                // When the download fails, nothing is linked, yet the info item
                                // below still records the entry.
                                if (sourceTransactionDocManager.GetTransactionDocument(TZ_CI, downloadPath, string.Empty,
                                        clientName, settings.FiscalYearName, settings.DocNum.ToString()))
                                {
                                    string filePath = Directory.GetFiles(downloadPath)[0];
                                    targetTransactionDocManager.LinkTransactionDocument(TZ_CI, filePath, Path.GetFileName(filePath),
                                        clientName, settings.FiscalYearName, settings.DocNum.ToString(), (Guid)matchedRows[0]["transactionID"], out IDMSTransactionFileSettings dmsSettings);

                                    File.Delete(filePath);
                                }

                                _process.AddItem(new TzInfoItem(sRow));
                            }
                            else
                            {
                                // An entry without a matching row is reported as e_7456 and not
                                // copied.
                                _process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, sRow));
                            }

                            // count runs on across all three categories, matching the combined
                            // total.
                            _process.Progress(++count);
                        }

                    }
                }

                // Migrate receivables
                if (migrateReceivables)
                {
                    TzPersonRole personRole = TzPersonRole.Customer;
                    foreach (var settings in receivablesSettings)
                    {
                        if (settings.InvoiceNum != 0)
                        {
                            TzDataRow sRow = new TzDataRow(TzTable.Invoice);
                            sRow[TzInvoiceFilter.invoiceNum].Value = settings.InvoiceNum;
                            sRow[TzInvoiceFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)settings).FileName, ((IDMSFileSettings)settings).ModifyDate);

                            var matchedRows = destInvRows.Select(string.Format("invoiceNum = {0}", settings.InvoiceNum));
                            if (matchedRows.Length > 0)
                            {
                                if (sourceReceivablesDocManager.GetInvoiceDocument(TZ_CI, downloadPath, string.Empty,
                                        clientName, personRole, settings.InvoiceNum.ToString()))
                                {   // 1 file for one invoice
                                    string filePath = Directory.GetFiles(downloadPath)[0];
                                    targetReceivablesDocManager.LinkInvoiceDocument(TZ_CI, filePath, Path.GetFileName(filePath),
                                        clientName, personRole, settings.InvoiceNum.ToString(), (Guid)matchedRows[0]["invoiceID"], out IDMSInvoiceFileSettings dmsSettings);

                                    File.Delete(filePath);
                                }

                                _process.AddItem(new TzInfoItem(sRow));
                            }
                            else
                            {
                                _process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, sRow));
                            }

                            _process.Progress(++count);
                        }
                    }
                }

                // Migrate payables
                if (migratePayables)
                {
                    TzPersonRole personRole = TzPersonRole.Supplier;
                    foreach (var settings in payablesSettings)
                    {
                        if (settings.InvoiceNum != 0)
                        {
                            TzDataRow pRow = new TzDataRow(TzTable.Invoice);
                            pRow[TzInvoiceFilter.invoiceNum].Value = settings.InvoiceNum;
                            pRow[TzInvoiceFrnFilter.dmsFileInfo].Value = string.Format("{0}, {1}", ((IDMSFileSettings)settings).FileName, ((IDMSFileSettings)settings).ModifyDate);

                            var matchedRows = destInvRows1.Select(string.Format("invoiceNum = {0}", settings.InvoiceNum));
                            if (matchedRows.Length > 0)
                            {
                                if (sourcePayblesDocManager.GetInvoiceDocument(TZ_CI, downloadPath, string.Empty,
                                        clientName, personRole, settings.InvoiceNum.ToString()))
                                {
                                    string filePath = Directory.GetFiles(downloadPath)[0];
                                    targetPayablesDocManager.LinkInvoiceDocument(TZ_CI, filePath, Path.GetFileName(filePath),
                                        clientName, personRole, settings.InvoiceNum.ToString(), (Guid)matchedRows[0]["invoiceID"], out IDMSInvoiceFileSettings dmsSettings);

                                    File.Delete(filePath);
                                }

                                _process.AddItem(new TzInfoItem(pRow));
                            }
                            else
                            {
                                _process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, pRow));
                            }

                            _process.Progress(++count);
                        }
                    }
                }

                // value becomes total and count 0 keeps the stored total, so value equals count
                // and this last notification bypasses the one-second throttle.
                _process.Progress(total, 0);

                // Export case: the client's local folder is zipped into a temp file named after
                // the cleaned client name and returned as clientDocs; if no client folder exists,
                // e_7451 is returned.
                if (string.IsNullOrWhiteSpace(targetManagerSettings))
                {
                    var localClientDirPath = Directory.GetDirectories(sourceLocalRootPath);
                    if (localClientDirPath.Length == 0)
                        return TzCommandError.e_7451_DOCFILE_NOT_FOUND;

                    FileManager _fileMgr = new FileManager(null);

                    string clientFolderName = _fileMgr.RemoveIllegalCharacters(clientName);
                    string archivePath = TzTypesSettings.GetTempFileFullPath(clientFolderName + ".zip");
                    // ZipAll receives the subdirectories of the client folder, not the folder
                    // itself.
                    TzUtils.ZipAll(TzZipCompression.Default, Directory.GetDirectories(Path.Combine(sourceLocalRootPath, clientFolderName)), archivePath);

                    var attach = new TzQueryAttachment("clientDocs", archivePath, false);
                    attach.removable = true;
                    TZ_CI.sendQuery.Attachments.Add(attach);
                }

                // Only the request-driven migration passes updateClientSettings, so a non-empty
                // target replaces the DMS settings in the client's configuration.
                if (updateClientSettings && !string.IsNullOrEmpty(targetManagerSettings))
                {
                    error = SetClientSettings(TZ_CI, clientID, targetManagerSettings);
                    if (error != 0)
                        return error;
                }
            }
            finally
            {
                // finally removes both temp folders and disposes every manager that was created,
                // whichever return path was taken.
                if (!string.IsNullOrWhiteSpace(sourceLocalRootPath) && Directory.Exists(sourceLocalRootPath))
                {
                    Directory.Delete(sourceLocalRootPath, true);
                }

                if (!string.IsNullOrWhiteSpace(downloadPath) && Directory.Exists(downloadPath))
                {
                    Directory.Delete(downloadPath, true);
                }

                sourcePayblesDocManager?.Dispose();
                sourceReceivablesDocManager?.Dispose();
                sourceTransactionDocManager?.Dispose();

                targetPayablesDocManager?.Dispose();
                targetReceivablesDocManager?.Dispose();
                targetTransactionDocManager?.Dispose();
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Request form of the reconciliation: one DMS configuration, three category switches, and
        /// progress sent to the client.
        /// </summary>
        internal static TzCommandError SyncDocuments(TzNetClient TZ_CI)
        {
            TzCommandError error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "clientName", "System.String", -1,
                                    "managerSettings", "System.String", -1,
                                    "syncPayables", "System.Boolean",
                                    "syncReceivables", "System.Boolean",
                                    "syncTransaction", "System.Boolean");
            if (error != 0)
                return error;

            string clientName = TZ_CI.ds_in.Tables["Settings"].Rows[0]["clientName"].ToString();
            string managerSettings = TZ_CI.ds_in.Tables["Settings"].Rows[0]["managerSettings"].ToString();
            bool syncPayables = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["syncPayables"];
            bool syncReceivables = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["syncReceivables"];
            bool syncTransaction = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["syncTransaction"];

            return SyncDocuments(TZ_CI, clientName, managerSettings, syncPayables, syncReceivables, syncTransaction, true);
        }

        /// <summary>
        /// Reconciles the hasDMSdoc flags with a DMS configuration. An entry matching an unflagged
        /// record is flagged and linked with an e_7457 warning, an entry without a record gives
        /// e_7456, and a flagged record with no entry gives e_7451. Payables also take isAuthorized
        /// and the authorizer from DMS metadata. With sendToClient false, items go only to the
        /// server log.
        /// </summary>
        internal static TzCommandError SyncDocuments(TzNetClient TZ_CI, string clientName, string managerSettings, bool syncPayables, bool syncReceivables, bool syncTransaction, bool sendToClient = false)
        {
            TzCommandError error = TzCommandError.e_0_OK;
            int clientID;
            error = CheckDMS(TZ_CI, out clientID, clientName);
            if (error != 0)
                return error;

            int count = 0;
            int total = 0;
            DocumentManager transactionDocMgr = null;
            DocumentManager payablesDocMgr = null;
            DocumentManager receivablesDocMgr = null;
            try
            {
                // A manager is created only for categories that are requested and present in the
                // configuration; the others stay null and are skipped below.
                var dmsManager = TZ_CI.GetDMSManager(managerSettings);
                if (dmsManager.TransactionSettings != null && syncTransaction)
                    error = GetDocumentManager(TZ_CI, dmsManager.GetProfile(dmsManager.TransactionSettings), out transactionDocMgr);

                if (error != 0)
                    return error;

                if (dmsManager.PayablesSettings != null && syncPayables)
                    error = GetDocumentManager(TZ_CI, dmsManager.GetProfile(dmsManager.PayablesSettings), out payablesDocMgr);

                if (error != 0)
                    return error;

                if (dmsManager.ReceivablesSettings != null && syncReceivables)
                    error = GetDocumentManager(TZ_CI, dmsManager.GetProfile(dmsManager.ReceivablesSettings), out receivablesDocMgr);

                if (error != 0)
                    return error;

                List<IDMSTransactionFileSettings> transactionSettings = new List<IDMSTransactionFileSettings>();
                List<IDMSInvoiceFileSettings> receivablesSettings = new List<IDMSInvoiceFileSettings>();
                List<IDMSInvoiceFileSettings> payablesSettings = new List<IDMSInvoiceFileSettings>();

                var _sqlHelper = new TzDBManager(TZ_CI);

                // The process starts with a total of 0; the real total is sent after the lists are
                // read.
                DocumentsProcess process = new DocumentsProcess(TZ_CI, 0, sendToClient);

                if (transactionDocMgr != null)
                {
                    TzDataTable fiscalYears;
                    _sqlHelper.Table = TzTable.FiscalYear;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzFiscalYearFilter.name;
                    _sqlHelper.Criteria.Add(TzFiscalYearFilter.personFID, TzSQLOperator.E, clientID);

                    error = _sqlHelper.dbSelect(out fiscalYears);
                    if (error != 0)
                        return error;

                    // total is set to the running list length after each fiscal year, so after the
                    // loop it equals the number of transaction entries.
                    foreach (var row in fiscalYears.Rows)
                    {
                        string fiscalYearName = row[TzFiscalYearFilter.name].StringTrimValue;
                        transactionSettings.AddRange(transactionDocMgr.GetTransactions(TZ_CI, clientName, fiscalYearName));

                        total = transactionSettings.Count;
                        process.Progress(0, total);
                    }
                }

                if (receivablesDocMgr != null)
                {
                    TzPersonRole personRole = TzPersonRole.Customer;
                    receivablesSettings = receivablesDocMgr.GetInvoices(TZ_CI, clientName, personRole);
                    total += receivablesSettings.Count;
                    process.Progress(0, total);
                }

                if (payablesDocMgr != null)
                {
                    TzPersonRole personRole = TzPersonRole.Supplier;
                    payablesSettings = payablesDocMgr.GetInvoices(TZ_CI, clientName, personRole);
                    total += payablesSettings.Count;
                    process.Progress(0, total);
                }

                if (transactionDocMgr != null)
                {
                    TzDataTable fyDest;
                    _sqlHelper.Table = TzTable.FiscalYear;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzFiscalYearFilter.name | TzFiscalYearFilter.guid;
                    _sqlHelper.Criteria.Add(TzFiscalYearFilter.personFID, TzSQLOperator.E, clientID);
                    error = _sqlHelper.dbSelect(out fyDest);
                    if (error != 0)
                        return error;

                    // Loads every non-deleted transaction of the client with its fiscal year name
                    // and current flag for the comparison.
                    _sqlHelper.Table = TzTable.Transaction;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.docNum | TzTransactionFilter.guid | TzTransactionFilter.docDate | TzTransactionFilter.hasDMSdoc;
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzTransactionFrnFilter.fiscalYearName;
                    _sqlHelper.Criteria.Add(TzTransactionFrnFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.E, false);

                    error = _sqlHelper.dbSelect(out TzDataTable transactionDest);
                    if (error != 0)
                        return error;

                    // allDest[fiscalYearName][transactionNumber]
                    var allDest = new Dictionary<string, Tuple<Dictionary<int, TzDataRow>, Dictionary<int, TzDataRow>>>(StringComparer.OrdinalIgnoreCase);
                    // allDest maps a fiscal year name (case-insensitive) to two dictionaries keyed
                    // by docNum: Item1 holds every row of that year and Item2 only rows already
                    // flagged hasDMSdoc. Dictionary.Add throws if one year has two rows with the
                    // same docNum.
                    foreach (var transaction in transactionDest.Rows)
                    {
                        string fyName = transaction[TzTransactionFrnFilter.fiscalYearName].StringTrimValue;
                        Dictionary<int, TzDataRow> dest;
                        Dictionary<int, TzDataRow> linkedDocs;
                        if (allDest.ContainsKey(fyName))
                        {
                            dest = allDest[fyName].Item1;
                            linkedDocs = allDest[fyName].Item2;
                        }
                        else
                        {
                            dest = new Dictionary<int, TzDataRow>();
                            linkedDocs = new Dictionary<int, TzDataRow>();
                            allDest.Add(fyName, new Tuple<Dictionary<int, TzDataRow>, Dictionary<int, TzDataRow>>(dest, linkedDocs));
                        }

                        dest.Add(transaction[TzTransactionFilter.docNum].IntValue, transaction);
                        if (transaction[TzTransactionFilter.hasDMSdoc].BooleanValue)
                        {
                            linkedDocs.Add(transaction[TzTransactionFilter.docNum].IntValue, transaction);
                        }
                    }

                    // Each entry with a nonzero number is looked up by year and number. A flagged
                    // row is struck from linkedDocs; an unflagged one is flagged first and then
                    // linked with the row's GUID. The row is removed from dest either way, so a
                    // second entry with the same number lands in the mismatch branch.
                    foreach (var doc in transactionSettings)
                    {
                        if (doc.DocNum != 0)
                        {
                            Tuple<Dictionary<int, TzDataRow>, Dictionary<int, TzDataRow>> item = (allDest.ContainsKey(doc.FiscalYearName) ? allDest[doc.FiscalYearName] : null);
                            Dictionary<int, TzDataRow> dest = item?.Item1;
                            Dictionary<int, TzDataRow> linkedDocs = item?.Item2;
                            if (dest != null && dest.ContainsKey(doc.DocNum))
                            {
                                TzDataRow row = dest[doc.DocNum];
                                if (row[TzTransactionFilter.hasDMSdoc].BooleanValue)
                                {
                                    linkedDocs.Remove(doc.DocNum);
                                }
                                else
                                {
                                    // The warning reports the row that is about to be flagged and
                                    // linked.
                                    process.AddItem(new TzWarningItem(TzCommandError.e_7457_DOCUMENT_LINKED, row));

                                    _sqlHelper.Table = TzTable.Transaction;
                                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzTransactionFilter.hasDMSdoc;
                                    _sqlHelper.DataRow[TzTransactionFilter.hasDMSdoc].Value = true;

                                    _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, row.Guid);
                                    error = _sqlHelper.dbUpdate();
                                    if (error != 0)
                                        return error;

                                    // The provider result is not inspected; the flag has already
                                    // been committed above.
                                    transactionDocMgr.LinkTransactionDocument(TZ_CI, doc, clientName, doc.FiscalYearName, doc.DocNum.ToString(), row.Guid);
                                }

                                dest.Remove(doc.DocNum);
                            }
                            else
                            {
                                // document in dms but not in fiscal year (or year deleted) or document was deleted from archive
                                TzDataRow DmsFile = new TzDataRow(TzTable.Transaction);
                                DmsFile[TzTransactionFilter.docNum].Value = doc.DocNum;

                                process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, DmsFile));
                            }

                            process.Progress(++count);
                        }
                    }

                    // Rows left in linkedDocs are flagged as linked but had no DMS entry; each is
                    // reported as e_7451 and its flag is left unchanged.
                    List<TzDataRow> documentsInNotExistInDMSSettings = new List<TzDataRow>();
                    foreach (var yearDest in allDest.Values)
                    {
                        Dictionary<int, TzDataRow> yearsDest = yearDest.Item2;
                        if (yearsDest.Count > 0)
                        {
                            foreach (TzDataRow doc in yearsDest.Values)
                            {
                                // documents marked as linked in DB, but not found in DMS
                                documentsInNotExistInDMSSettings.Add(doc);
                            }
                        }
                    }

                    if (documentsInNotExistInDMSSettings.Count > 0)
                    {
                        foreach (TzDataRow doc in documentsInNotExistInDMSSettings)
                        {
                            process.AddItem(new TzErrorItem(TzCommandError.e_7451_DOCFILE_NOT_FOUND, doc));
                        }
                    }
                }

                if (receivablesDocMgr != null)
                {
                    TzPersonRole personRole = TzPersonRole.Customer;
                    _sqlHelper.Table = TzTable.Invoice;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.invoiceNum |
                        TzInvoiceFilter.guid | TzInvoiceFilter.invoiceDate |
                        TzInvoiceFilter.hasDMSdoc | TzInvoiceFilter.personRoleFID;
                    // in dieses Schema gebracht: die Rechnungsnummer hat kein Präfix (invoiceNumPrefix)
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzInvoiceFrnFilter.personName;
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.E, (int)personRole);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.deleted, TzSQLOperator.E, false);
                    error = _sqlHelper.dbSelect(out TzDataTable invoiceDest);
                    if (error != 0)
                        return error;

                    // Invoices are matched by number with no fiscal year; dest and linkedDest play
                    // the roles of Item1 and Item2 above.
                    var dest = new Dictionary<int, TzDataRow>();
                    var linkedDest = new Dictionary<int, TzDataRow>();
                    foreach (var invoice in invoiceDest.Rows)
                    {
                        dest.Add(invoice[TzInvoiceFilter.invoiceNum].IntValue, invoice);
                        if (invoice[TzInvoiceFilter.hasDMSdoc].BooleanValue)
                        {
                            linkedDest.Add(invoice[TzInvoiceFilter.invoiceNum].IntValue, invoice);
                        }
                    }

                    // Same three outcomes as for transactions: already linked, newly linked with a
                    // warning, or no matching invoice.
                    foreach (var doc in receivablesSettings)
                    {
                        if (doc.InvoiceNum != 0)
                        {
                            if (dest.ContainsKey(doc.InvoiceNum))
                            {
                                TzDataRow row = dest[doc.InvoiceNum];
                                if (row[TzInvoiceFilter.hasDMSdoc].BooleanValue)
                                {
                                    linkedDest.Remove(doc.InvoiceNum);
                                }
                                else
                                {
                                    process.AddItem(new TzWarningItem(TzCommandError.e_7457_DOCUMENT_LINKED, row));

                                    _sqlHelper.Table = TzTable.Invoice;
                                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                                    _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = true;

                                    _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, row.Guid);
                                    error = _sqlHelper.dbUpdate();
                                    if (error != 0)
                                        return error;

                                    receivablesDocMgr.LinkInvoiceDocument(TZ_CI, doc, clientName, personRole, doc.InvoiceNum.ToString(), row.Guid);
                                }

                                dest.Remove(doc.InvoiceNum);
                            }
                            else
                            {
                                // document in dms but not in DB (transaction deleted)
                                TzDataRow DmsFile = new TzDataRow(TzTable.Invoice);
                                DmsFile[TzInvoiceFilter.invoiceNum].Value = doc.InvoiceNum;

                                process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, DmsFile));
                            }

                            process.Progress(++count);
                        }
                    }

                    // Receivables still in linkedDest were flagged but not found in the DMS and
                    // are reported as e_7451.
                    if (linkedDest.Count > 0)
                    {
                        List<TzDataRow> documentsInNotExistInDMSSettings = new List<TzDataRow>();
                        foreach (TzDataRow doc in linkedDest.Values)
                        {
                            // documents marked as linked in DB, but not found in DMS
                            documentsInNotExistInDMSSettings.Add(doc);
                        }

                        foreach (TzDataRow doc in documentsInNotExistInDMSSettings)
                        {
                            process.AddItem(new TzErrorItem(TzCommandError.e_7451_DOCFILE_NOT_FOUND, doc));
                        }
                    }
                }

                if (payablesDocMgr != null)
                {
                    TzPersonRole personRole = TzPersonRole.Supplier;
                    _sqlHelper.Table = TzTable.Invoice;
                    // Payables also select invAuthorized and the authorizer's login name, which
                    // the metadata step below compares against.
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.invoiceNum | TzInvoiceFilter.guid |
                        TzInvoiceFilter.invoiceDate | TzInvoiceFilter.hasDMSdoc | TzInvoiceFilter.personRoleFID |
                        TzInvoiceFilter.invAuthorized;
                    // in dieses Schema gebracht: die Rechnungsnummer hat kein Präfix (invoiceNumPrefix)
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty |
                        TzInvoiceFrnFilter.personName | TzInvoiceFrnFilter.authorizerLoginName;
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personFID, TzSQLOperator.E, clientID);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.E, (int)personRole);
                    _sqlHelper.Criteria.Add(TzInvoiceFilter.deleted, TzSQLOperator.E, false);
                    error = _sqlHelper.dbSelect(out TzDataTable invoiceDest);
                    if (error != 0)
                        return error;

                    var dest = new Dictionary<int, TzDataRow>();
                    var linkedDest = new Dictionary<int, TzDataRow>();
                    foreach (var invoice in invoiceDest.Rows)
                    {
                        dest.Add(invoice[TzInvoiceFilter.invoiceNum].IntValue, invoice);
                        if (invoice[TzInvoiceFilter.hasDMSdoc].BooleanValue)
                        {
                            linkedDest.Add(invoice[TzInvoiceFilter.invoiceNum].IntValue, invoice);
                        }
                    }

                    foreach (var doc in payablesSettings)
                    {
                        if (doc.InvoiceNum != 0)
                        {
                            if (dest.ContainsKey(doc.InvoiceNum))
                            {
                                TzDataRow row = dest[doc.InvoiceNum];
                                if (row[TzInvoiceFilter.hasDMSdoc].BooleanValue)
                                {
                                    linkedDest.Remove(doc.InvoiceNum);

                                    // For an already linked payable, the provider's invoice
                                    // metadata may carry isAuthorized and authorizerName.
                                    var metaData = payablesDocMgr.DocumentProvider.GetInvoiceMetaData(payablesDocMgr.DmsSettings.PayablesSettings, ((IDMSFileSettings)doc).ToProxyFileSettings());
                                    if (metaData.TryGetValue("isAuthorized", out string isAuthorized))
                                    {
                                        // Only a value that parses as a boolean and differs from
                                        // the row triggers an update; the database receives the
                                        // metadata text, while the in-memory row receives the
                                        // parsed value.
                                        if (Boolean.TryParse(isAuthorized, out bool isAuth) && row[TzInvoiceFilter.invAuthorized].BooleanValue != isAuth)
                                        {
                                            _sqlHelper.Table = TzTable.Invoice;
                                            _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.invAuthorized;
                                            _sqlHelper.DataRow[TzInvoiceFilter.invAuthorized].Value = isAuthorized;

                                            _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, row.Guid);
                                            error = _sqlHelper.dbUpdate();
                                            if (error != 0)
                                                return error;
                                            row[TzInvoiceFilter.invAuthorized].Value = isAuth;
                                        }
                                    }

                                    // authorizerName is resolved to a user ID in the current
                                    // database; an empty or unknown name gives -1, which is
                                    // written whenever it differs from authorizerUserFID.
                                    if (metaData.TryGetValue("authorizerName", out string authorizerName))
                                    {
                                        int authorizerId = -1;
                                        if (!String.IsNullOrEmpty(authorizerName))
                                        {
                                            string dbId = TZ_CI.sqlHelper.DBID;
                                            UserAccount auth = TZ_CI.sqlHelper.FindUser(authorizerName, dbId, null);
                                            if (auth != null)
                                            {
                                                authorizerId = auth.userID;
                                            }
                                        }

                                        if (row[TzInvoiceFilter.authorizerUserFID].IntValue != authorizerId)
                                        {
                                            _sqlHelper.Table = TzTable.Invoice;
                                            _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.authorizerUserFID;
                                            _sqlHelper.DataRow[TzInvoiceFilter.authorizerUserFID].Value = authorizerId;

                                            _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, row.Guid);
                                            error = _sqlHelper.dbUpdate();
                                            if (error != 0)
                                                return error;
                                        }
                                    }
                                }
                                else
                                {
                                    // An unflagged payable with a DMS entry is flagged and linked
                                    // the same way as receivables.
                                    process.AddItem(new TzWarningItem(TzCommandError.e_7457_DOCUMENT_LINKED, row));

                                    _sqlHelper.Table = TzTable.Invoice;
                                    _sqlHelper.UpdFlt = _sqlHelper.UpdFlt.Empty | TzInvoiceFilter.hasDMSdoc;
                                    _sqlHelper.DataRow[TzInvoiceFilter.hasDMSdoc].Value = true;

                                    _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, row.Guid);
                                    error = _sqlHelper.dbUpdate();
                                    if (error != 0)
                                        return error;

                                    payablesDocMgr.LinkInvoiceDocument(TZ_CI, doc, clientName, personRole, doc.InvoiceNum.ToString(), row.Guid);
                                }

                                dest.Remove(doc.InvoiceNum);
                            }
                            else
                            {
                                // document in dms but not in DB (transaction deleted)
                                TzDataRow DmsFile = new TzDataRow(TzTable.Invoice);
                                DmsFile[TzInvoiceFilter.invoiceNum].Value = doc.InvoiceNum;

                                process.AddItem(new TzErrorItem(TzCommandError.e_7456_DOCUMENTS_NOT_MATCH, DmsFile));
                            }

                            process.Progress(++count);
                        }
                    }

                    if (linkedDest.Count > 0)
                    {
                        List<TzDataRow> documentsInNotExistInDMSSettings = new List<TzDataRow>();
                        foreach (TzDataRow doc in linkedDest.Values)
                        {
                            // documents marked as linked in DB, but not found in DMS
                            documentsInNotExistInDMSSettings.Add(doc);
                        }

                        foreach (TzDataRow doc in documentsInNotExistInDMSSettings)
                        {
                            process.AddItem(new TzErrorItem(TzCommandError.e_7451_DOCFILE_NOT_FOUND, doc));
                        }
                    }
                }

                // Final notification: value equals the stored total, so it is sent regardless of
                // the throttle.
                process.Progress(total, 0);
            }
            finally
            {
                if (transactionDocMgr != null) transactionDocMgr.Dispose();
                if (receivablesDocMgr != null) receivablesDocMgr.Dispose();
                if (payablesDocMgr != null) payablesDocMgr.Dispose();
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Builds a DocumentManager over a LocalDocumentProvider rooted at rootPath, with fresh
        /// general, transaction, receivables and payables settings whose ProfileIDs all point to
        /// the single general settings ID, so every category resolves to this one local store.
        /// </summary>
        private static DocumentManager GetLocalDocumentProvider(string rootPath, TzNetClient netClient)
        {
            ObbenixDMSSettings dmsSettings = new ObbenixDMSSettings();
            dmsSettings.GeneralSettings = dmsSettings.CreateGeneralSettings();
            dmsSettings.TransactionSettings = dmsSettings.CreateTransactionSettings();
            dmsSettings.TransactionSettings.ProfileID = dmsSettings.GeneralSettings.ID;
            dmsSettings.ReceivablesSettings = dmsSettings.CreateReceivablesSettings();
            dmsSettings.ReceivablesSettings.ProfileID = dmsSettings.GeneralSettings.ID;
            dmsSettings.PayablesSettings = dmsSettings.CreatePayablesSettings();
            dmsSettings.PayablesSettings.ProfileID = dmsSettings.GeneralSettings.ID;

            DocumentManager _docManager = new DocumentManager(new LocalDocumentProvider(rootPath, netClient), dmsSettings);
            return _docManager;
        }

        /// <summary>
        /// Reports whether the DMS holds a document for the transaction or invoice; exists stays
        /// false on any error and for client-side profiles, where no check is made.
        /// </summary>
        internal static TzCommandError IsLinkedDocumentExists(TzNetClient TZ_CI, Guid tranasctionID, Guid invoiceID, out bool exists)
        {
            exists = false;
            int clientID;
            TzCommandError error = CheckDMS(TZ_CI, out clientID);
            if (error != 0)
                return error;

            string clientName = null;
            string fiscalYearName = null;
            TzPersonRole personRole = TzPersonRole.Both;
            string docNum = null;
            string invoiceNum = null;
            error = GetTransactionDocumentMetaData(TZ_CI, tranasctionID, invoiceID, out clientName, out fiscalYearName, out personRole, out docNum, out invoiceNum);
            if (error != 0)
                return error;

            DocumentManager _docManager;
            if (invoiceNum == null)
            {
                error = GetTransactionDocumentManager(TZ_CI, clientID, out _docManager);
                if (error != 0)
                    return error;

                // A client-side transaction profile returns success with exists false.
                bool isClientSide = (_docManager.DmsSettings.TransactionSettings is IDMSClientSideDMSSettings);
                if (isClientSide)
                    return TzCommandError.e_0_OK;

                exists = _docManager.IsTransactionDocumentExists(TZ_CI, clientName, fiscalYearName, docNum);
            }
            else
            {
                error = GetInvoiceDocumentManager(TZ_CI, clientID, personRole, out _docManager);
                if (error != 0)
                    return error;

                // Customer invoices check the receivables settings and other roles the payables
                // settings, like UpdateInvoiceDocument.
                var invoicesProvider = personRole == TzPersonRole.Customer ? _docManager.DmsSettings.ReceivablesSettings : _docManager.DmsSettings.PayablesSettings;
                var isClientSide = (invoicesProvider is IDMSClientSideDMSSettings);
                if (isClientSide)
                    return TzCommandError.e_0_OK;

                exists = _docManager.IsInvoiceDocumentExists(TZ_CI, clientName, personRole, invoiceNum);
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Rejects a client name whose folder form (after RemoveIllegalCharacters) equals, ignoring
        /// case, that of any other client, because both would map to the same folder under the
        /// archive path. Example: names differing only in letter case, or only in removed
        /// characters, collide.
        /// </summary>
        internal static TzCommandError CheckClientNameIsUsed(IxtaVik.INetClient TZ_CI, string clientName, int clientID)
        {
            FileManager _fileMgr = GetFileManager(TZ_CI.Server.Settings.Current.ArchivePath);
            var clientPath = _fileMgr.RemoveIllegalCharacters(clientName);

            var _sqlHelper = new TzDBManager(TZ_CI);
            TzDataTable clients = null;

            // in dieses Schema gebracht: die Namen der anderen Mandanten stehen in der Tabelle Client (die
            // zugewiesenen/aktiven Mandanten eines Benutzers, UserClient.assigned/active, gibt es nicht)
            _sqlHelper.Table = TzTable.Client;
            _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzClientFilter.name;
            _sqlHelper.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.NE, clientID);

            TzCommandError error = _sqlHelper.dbSelect(out clients);
            if (error != 0)
                return error;

            foreach (var client in clients.Rows)
            {
                string clientName2 = _fileMgr.RemoveIllegalCharacters(client[TzClientFilter.name].StringTrimValue);
                var comp = StringComparer.OrdinalIgnoreCase.Compare(clientPath, clientName2);
                if (comp == 0)
                    return TzCommandError.e_7454_CLIENTNAME_ALREADY_EXISTS;
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Selects the client to work on and checks DMS access. clientID starts as TZ_CI.ClientID
        /// and, when a name is known, becomes the ID of the client found by that name; SetClient
        /// runs only when that client differs from the current one. Every non-OK result is logged
        /// in finally.
        /// </summary>
        internal static TzCommandError CheckDMS(TzNetClient TZ_CI, out int clientID, string clientName = null)
        {
            TzCommandError error = TzCommandError.e_0_OK;

            try
            {
                clientID = TZ_CI.ClientID;
                // A null argument falls back to the connection's current client name; an empty or
                // whitespace name keeps the current clientID.
                clientName = clientName ?? TZ_CI.ClientName;

                if (!string.IsNullOrWhiteSpace(clientName))
                {
                    error = TZ_CI.GetClientID(clientName, out Guid _selClientID);
                    if (error != 0)
                        return error;

                    // Switching the connection changes TZ_CI.ClientID and ClientName for every
                    // call made afterwards in the same request.
                    if (_selClientID != TZ_CI.ClientGUID)
                    {
                        error = TZ_CI.SetClient(_selClientID, null);
                        if (error != 0)
                            return error;
                    }

                    // The client cache maps the GUID to the numeric ID used by the queries that
                    // follow.
                    clientID = TZ_CI.sqlHelper.ClientCache.FindClient(_selClientID).ID;
                }

                var _sqlHelper = new TzDBManager(TZ_CI);
                // A UserID of -1 passes whenever any UserClient row exists for the client, without
                // looking at DMS settings.
                if (TZ_CI.UserID == -1)
                {
                    // in dieses Schema gebracht: der Mandant ist einem Benutzer zugewiesen, wenn es eine Zeile
                    // UserClient zu ihm gibt (die Schalter assigned und die Rolle eines anderen Schemas gibt es nicht)
                    TzDataTable clients = null;
                    _sqlHelper.Table = TzTable.UserClient;
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzUserClientFilter.userClientID;
                    _sqlHelper.Criteria.Add(TzUserClientFilter.clientFID, TzSQLOperator.E, clientID);

                    error = _sqlHelper.dbSelect(out clients);
                    if (error != 0)
                        return error;

                    if (clients.Rows.Count == 0)
                    {
                        // no access to client
                        error = TzCommandError.e_7453_CLIENT_DENIED;
                        return error;
                    }
                }
                else
                {
                    TzDataTable clients = null;
                    _sqlHelper.Table = TzTable.Client;
                    // in dieses Schema gebracht: "DMS aktiviert" ist isDMSUsed (DMS-Anbieter des Mandanten oder
                    // Schalter des Benutzers), das Ziel-DMS des Benutzers ist useDMS (UserClient); die Schalter je
                    // Ablageart eines anderen Schemas (archiveDMS, sourceDMS, reportDMS) sagen hier die DMS-Profile
                    _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzClientFilter.dmsProvider;
                    _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzClientFrnFilter.isDMSUsed | TzClientFrnFilter.useDMS;
                    _sqlHelper.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.E, clientID);
                    _sqlHelper.SetParam(TzFieldParam.userFID, TZ_CI.UserID);

                    error = _sqlHelper.dbSelect(out clients);

                    if (error != 0)
                        return error;

                    var row = clients.Rows[0];
                    // IsDMSActivated inspects the selected Client row with the user's isDMSUsed
                    // and useDMS values. When it is false, a set useDMS means the user's target
                    // DMS is switched off (e_7459); otherwise access is denied (e_7453).
                    if (DMSManager.IsDMSActivated(row))
                    {
                        return TzCommandError.e_0_OK;
                    }

                    if (row[TzClientFrnFilter.useDMS].BooleanValue)
                        error = TzCommandError.e_7459_TARGET_DMS_DISABLED;							// target DMS disabled
                    else
                        error = TzCommandError.e_7453_CLIENT_DENIED;							// no access to client

                    return error;
                }

                return TzCommandError.e_0_OK;
            }
            finally
            {
                // error is set on every failing path before the return, so finally logs exactly
                // the code that leaves the method.
                if (error != TzCommandError.e_0_OK)
                    TzServer.LogCommandError("CheckDMS", error);
            }
        }

        /// <summary>
        /// Copies a client's archive folder under path to the folder of another client name; both
        /// names are cleaned the same way as in CheckClientNameIsUsed.
        /// </summary>
        internal static void CopyPath(string path, string sourceClientName, string targetClientName)
        {
            FileManager _fileMgr = GetFileManager(path);
            var sourcePath = _fileMgr.RemoveIllegalCharacters(sourceClientName);
            var targetPath = _fileMgr.RemoveIllegalCharacters(targetClientName);

            _fileMgr.CopyPath(sourcePath, targetPath);
        }

        /// <summary>
        /// Deletes the cleaned client folder under path.
        /// </summary>
        internal static void DeletePath(string path, string clientName)
        {
            FileManager _fileMgr = GetFileManager(path);
            var clientPath = _fileMgr.RemoveIllegalCharacters(clientName);

            _fileMgr.DeletePath(clientPath);
        }

        /// <summary>
        /// Moves the archive root to newPath, defaulting to TzTypesSettings.ArchivePath when it is
        /// empty. Any exception becomes an error message on the connection.
        /// </summary>
        internal static TzCommandError ChangeRootPath(IxtaVik.INetClient TZ_CI, ref string newPath)
        {
            try
            {
                if (string.IsNullOrEmpty(newPath))
                    newPath = TzTypesSettings.ArchivePath;

                // Path.GetDirectoryName returns null for a root such as "/" or "C:\", so a bare
                // root is rejected with e_7458.
                if (Path.GetDirectoryName(newPath) == null)
                    return TzCommandError.e_7458_ARCHIVE_PATH_INVALID;

                var fileMgr = GetFileManager(TZ_CI.Server.Settings.Current.ArchivePath);
                // When the current mapped path reports newPath as a subfolder, the root first
                // moves to a new temp folder, so the final move never goes from a folder into its
                // own child.
                if (fileMgr.MappedPath.IsSubfolder(newPath))
                {
                    var tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(tempDir);

                    fileMgr.ChangeRoot(tempDir);
                }

                fileMgr.ChangeRoot(newPath);

                return TzCommandError.e_0_OK;
            }
            catch (Exception ex)
            {
                return TZ_CI.AddErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// True when the folder is missing or holds no .zip file at any depth; other files do not
        /// count.
        /// </summary>
        internal static bool IsArchiveEmpty(string path)
        {
            return !Directory.Exists(path) || Directory.GetFiles(path, "*.zip", System.IO.SearchOption.AllDirectories).Length == 0;
        }

        // ArchiveRootFolder: nach OnTransaction_FileManager.Archive.cs verschoben (im Build)

        // UnArchiveRootFolder: nach OnTransaction_FileManager.Archive.cs verschoben (im Build)

        internal static void GetLists(DataSet ds, out Dictionary<string, List<string>> transactions, out List<string> receivablesInvocies, out List<string> payablesInvoices)
        {
            // Builds number lists from a DataSet: invoice numbers split by role (Customer to
            // receivables, any other role to payables) and transaction docNums grouped by fiscal
            // year name. Missing tables leave the lists empty.
            receivablesInvocies = new List<string>();
            payablesInvoices = new List<string>();
            transactions = new Dictionary<string, List<string>>();

            if (ds.Tables.Contains("Invoice"))
            {
                foreach (DataRow row in ds.Tables["Invoice"].Rows)
                {
                    if ((TzPersonRole)row["personRoleFID"] == TzPersonRole.Customer)
                        receivablesInvocies.Add(row["invoiceNum"].ToString());
                    else
                        payablesInvoices.Add(row["invoiceNum"].ToString());
                }
            }

            // Both tables are needed, because transactions only carry fiscalYearFID and the names
            // come from FiscalYear; duplicate fiscal year IDs or names make Dictionary.Add throw.
            if (ds.Tables.Contains("FiscalYear") && ds.Tables.Contains("Transaction"))
            {
                DataTable fiscalYear = ds.Tables["FiscalYear"];
                DataTable transaction = ds.Tables["Transaction"];

                Dictionary<int, string> allFiscalYears = new Dictionary<int, string>();

                foreach (DataRow row in fiscalYear.Rows)
                {
                    allFiscalYears.Add((int)row["fiscalYearID"], row["name"].ToString());
                    transactions.Add(row["name"].ToString(), new List<string>());
                }

                foreach (DataRow row in transaction.Rows)
                {
                    string documentNumber = row["docNum"].ToString();
                    int fiscalYearID = (int)row["fiscalYearFID"];

                    // Transactions whose fiscalYearFID has no FiscalYear row are left out of the
                    // lists.
                    if (allFiscalYears.ContainsKey(fiscalYearID))
                    {
                        transactions[allFiscalYears[fiscalYearID]].Add(documentNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the whole list to TzUtils.DeleteFiles as an array.
        /// </summary>
        internal static void DeleteFiles(List<string> allPaths)
        {
            TzUtils.DeleteFiles(allPaths.ToArray());
        }

        /// <summary>
        /// These profile helpers load the client's DMS settings into a DMSManager and build a
        /// DocumentManager for one profile of it; a null profile yields e_7455 from
        /// GetDocumentManager.
        /// </summary>
        private static TzCommandError GetTransactionDocumentManager(TzNetClient TZ_CI, int clientID, out DocumentManager docManager)
        {
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            error = GetDocumentManager(TZ_CI, dmsManager.TransactionProfile, out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Client documents use the manager's ClientProfile.
        /// </summary>
        private static TzCommandError GetClientDocumentManager(TzNetClient TZ_CI, int clientID, out DocumentManager docManager)
        {
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            error = GetDocumentManager(TZ_CI, dmsManager.ClientProfile, out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        private static TzCommandError GetReceivablesDocumentManager(TzNetClient TZ_CI, int clientID, out DocumentManager docManager)
        {
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            error = GetDocumentManager(TZ_CI, dmsManager.ReceivalesProfile, out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        private static TzCommandError GetPayablesDocumentManager(TzNetClient TZ_CI, int clientID, out DocumentManager docManager)
        {
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            error = GetDocumentManager(TZ_CI, dmsManager.PayablesProfile, out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// storageID selects the file settings in the client's DMS configuration; their profile
        /// then picks the provider, and the settings are returned to the caller as well.
        /// </summary>
        private static TzCommandError GetReportDocumentManager(TzNetClient TZ_CI, int clientID, Guid storageID, out DocumentManager docManager, out IDMSReportFileSettings fileSettings)
        {
            fileSettings = null;
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            fileSettings = dmsManager.FindSettings(storageID) as IDMSReportFileSettings;

            error = GetDocumentManager(TZ_CI, dmsManager.GetProfile(fileSettings), out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Public lookup by profile ID, used by GetDocument and DeleteDocument with the ProfileID
        /// carried in serialized settings.
        /// </summary>
        public static TzCommandError GetDocumentManager(TzNetClient TZ_CI, int clientID, Guid profileID, bool cacheConnection, out DocumentManager docManager)
        {
            docManager = null;
            TzCommandError error;
            DMSManager dmsManager;
            error = GetDMSManager(TZ_CI, clientID, out dmsManager);
            if (error != 0)
                return error;

            error = GetDocumentManager(TZ_CI, dmsManager.GetProfile(profileID), out docManager);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Any role other than Customer, Both included, resolves to the payables profile.
        /// </summary>
        private static TzCommandError GetInvoiceDocumentManager(TzNetClient TZ_CI, int clientID, TzPersonRole personRole, out DocumentManager docManager)
        {
            if (personRole == TzPersonRole.Customer)
                return GetReceivablesDocumentManager(TZ_CI, clientID, out docManager);
            else
                return GetPayablesDocumentManager(TZ_CI, clientID, out docManager);
        }

        /// <summary>
        /// Parses the client's settings text through TZ_CI.GetDMSManager; a client with no Client
        /// row leaves dmsSettings null and that null is passed on.
        /// </summary>
        private static TzCommandError GetDMSManager(TzNetClient TZ_CI, int clientID, out DMSManager dmsManager)
        {
            dmsManager = null;
            string dmsSettings;
            DMSType dmsType;
            TzCommandError error = GetClientSettings(TZ_CI, clientID, out dmsSettings, out dmsType);
            if (error != 0)
                return error;

            dmsManager = TZ_CI.GetDMSManager(dmsSettings);
            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Chooses the provider class from DMSSProviderType after the licence check; only the Local
        /// provider receives the connection.
        /// </summary>
        public static TzCommandError GetDocumentManager(TzNetClient TZ_CI, DMSProfileSettings dmsProfile, out DocumentManager docManager)
        {
            docManager = null;
            if (dmsProfile != null)
            {
                // An unlicensed provider type is refused with e_837 before any provider is
                // created.
                if (!IsLicensed(TZ_CI, dmsProfile.DMSSProviderType))
                    return TzCommandError.e_837_NO_DMS_LICENSE;

                switch (dmsProfile.DMSSProviderType)
                {
                    case DMSType.Local:
                        docManager = new DocumentManager(new LocalDocumentProvider(TZ_CI), dmsProfile);
                        break;
                    case DMSType.SharePoint:
                        docManager = new DocumentManager(new SharePointDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.Docuware:
                        docManager = new DocumentManager(new DocuwareDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.Priterel:
                        docManager = new DocumentManager(new PriterelDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.MFiles:
                        docManager = new DocumentManager(new MFilesDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.ELO:
                        docManager = new DocumentManager(new EloDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.Agorum:
                        docManager = new DocumentManager(new AgorumDocumentProvider(), dmsProfile);
                        break;
                    case DMSType.Therefore:
                        docManager = new DocumentManager(new ThereforeDocumentProvider(), dmsProfile);
                        break;
                }
            }
            else
                return TzCommandError.e_7455_DMS_RESULTSET_IS_NULL;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Licence rules in order: a system login or the all-providers item allows any type; for
        /// Local the two archive items also allow it. After that the user-client switch useDMS for
        /// the current client allows any type, and the user-client archive switch allows Local
        /// only.
        /// </summary>
        private static bool IsLicensed(TzNetClient TZ_CI, DMSType type)
        {
            // in dieses Schema gebracht: die Lizenz für alle DMS-Anbieter ist der Posten DMS; für das interne
            // Archiv gibt es hier nur die Posten DocuWare und Obbenix-Archiv (keine SharePoint-/Priterel-Posten)
            if (TZ_CI.IsSysLogin || TzLicenseManager.IsLicensed(TzLicenseItemType.AllDMSProviders, TZ_CI.Login))
                return true;

            // This branch and the last one apply only to the Local type.
            if (type == DMSType.Local
                && (TzLicenseManager.IsLicensed(TzLicenseItemType.ObbenixArchive, TZ_CI.Login)
                    || TzLicenseManager.IsLicensed(TzLicenseItemType.IntrnlDMSDocuWre, TZ_CI.Login)))
                return true;

            // Ziel-DMS des Benutzers für den Mandanten: useDMS (UserClient)
            if (IsActivatedForCurrentClient(TZ_CI, TzUserClientFilter.useDMS))
                return true;

            // internes Archiv des Benutzers: useObbenixArchive (Quell- und Berichtsablage als eigene Schalter gibt es
            // in diesem Schema nicht)
            if (type == DMSType.Local
                && IsActivatedForCurrentClient(TZ_CI, TzUserClientFilter.useObbenixArchive))
                return true;

            return false;
        }

        /// <summary>
        /// True when any cached UserClient row of the connection has the given boolean column set
        /// and belongs to the current client GUID.
        /// </summary>
        private static bool IsActivatedForCurrentClient(TzNetClient TZ_CI, Enum field)
        {
            return TZ_CI.sqlHelper.UserClientCache.UserClients.Any(
                c => c[field].BooleanValue
                    && c[TzUserClientFrnFilter.clientGUID].GuidValue == TZ_CI.ClientGUID);
        }

        /// <summary>
        /// Reads dmsProvider from the Client row and the DMS part of the client configuration. With
        /// no Client row the outputs stay null and DMSType.None, and the call still succeeds.
        /// </summary>
        public static TzCommandError GetClientSettings(TzNetClient TZ_CI, int clientID, out string dmsConfig, out DMSType dmsType)
        {
            dmsConfig = null;
            dmsType = DMSType.None;

            // in dieses Schema gebracht: der DMS-Anbieter ist Client.dmsProvider, die DMS-Einstellungen stehen in
            // der Mandantenkonfiguration (Tabelle IsDefault, ConfigHelper.GetConfig)
            var _sqlHelper = new TzDBManager(TZ_CI);
            _sqlHelper.Table = TzTable.Client;
            TzDataTable dmsConfigData = null;
            _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzClientFilter.dmsProvider;
            _sqlHelper.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.E, clientID);

            TzCommandError error = _sqlHelper.dbSelect(out dmsConfigData);
            if (error != 0)
                return error;

            if (dmsConfigData.Rows.Count > 0)
            {
                dmsType = (DMSType)dmsConfigData.Rows[0][TzClientFilter.dmsProvider].IntValue;
                string config;
                error = ConfigHelper.GetConfig(TZ_CI, out config, "", clientID);
                if (error != 0)
                    return error;
                dmsConfig = ConfigHelper.GetDMSSettings(config);
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Reads the client configuration (with the extra true argument), writes the DMS settings
        /// into it and saves it back.
        /// </summary>
        public static TzCommandError SetClientSettings(IxtaVik.INetClient TZ_CI, int clientID, string dmsConfig)
        {
            // in dieses Schema gebracht: die Mandantenkonfiguration steht in der Tabelle IsDefault
            // (ConfigHelper.GetConfig/SaveClientConfig), nicht in einer Tabelle ClientConfig
            string config;
            TzCommandError error = ConfigHelper.GetConfig((TzNetClient)TZ_CI, out config, "", clientID, true);
            if (error != 0)
                return error;

            config = SetDMSSettings(config, dmsConfig);
            error = ConfigHelper.SaveClientConfig(TZ_CI, config, clientID);
            if (error != 0)
                return error;

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Writes dmsSettings into the value attribute of DMSManagerSettings below the client
        /// config element, creating that element when it is absent. When the config element itself
        /// is missing, the XML comes back unchanged. LoadXml throws on text that is not well-formed
        /// XML.
        /// </summary>
        public static string SetDMSSettings(string configString, string dmsSettings)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(configString);

            // The path is absolute, so the root element has to be ObbenixConfig.
            XmlNode node = doc.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/DMSManagerSettings");
            if (node == null)
            {
                node = doc.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig");
                if (node != null)
                {
                    node = node.AppendChild(doc.CreateElement("DMSManagerSettings"));
                }
            }

            // XmlAttributeCollection.Append replaces an existing attribute of the same name, so a
            // second call overwrites the stored value instead of adding a duplicate.
            if (node != null)
            {
                XmlAttribute att = doc.CreateAttribute("value");
                att.Value = dmsSettings;
                node.Attributes.Append(att);
            }

            return doc.InnerXml;
        }

        /// <summary>
        /// Looks the ID up as a transaction first: a non-invoice transaction yields fiscal year and
        /// docNum, an Invoice-type one yields the invoice number and role from joined data.
        /// invoiceID is tried in the Invoice table only when no transaction row is found. Unfilled
        /// numbers stay -1 and personRole stays Both.
        /// </summary>
        private static TzCommandError GetTransactionInfo(TzNetClient TZ_CI, Guid tranasctionID, Guid invoiceID, out string clientName, out string fiscalYearName, out int docNum, out int invoiceNum, out TzPersonRole personRole)
        {
            TzCommandError error = TzCommandError.e_0_OK;

            var _sqlHelper = new TzDBManager(TZ_CI);

            clientName = null;
            fiscalYearName = null;
            docNum = -1;
            invoiceNum = -1;
            personRole = TzPersonRole.Both;

            TzDataTable transaction = null;
            // Guid.Empty skips the transaction lookup entirely, so callers may pass only an
            // invoice GUID.
            if (tranasctionID != Guid.Empty)
            {
                _sqlHelper.Table = TzTable.Transaction;
                _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzTransactionFilter.docNum | TzTransactionFilter.transactionTypeFID;
                // in dieses Schema gebracht: der Name des Mandanten ist clientName (personShortName ist die Partei)
                _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzTransactionFrnFilter.clientName | TzTransactionFrnFilter.fiscalYearName |
                    TzTransactionFrnFilter.invoiceNum | TzTransactionFrnFilter.personRoleFID;
                _sqlHelper.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.E, tranasctionID);

                error = _sqlHelper.dbSelect(out transaction);
                if (error != 0)
                    return error;

                if (transaction.Rows.Count > 0)
                {
                    if (transaction.Rows[0][TzTransactionFilter.transactionTypeFID].IntValue != (int)TzTransactionType.Invoice)
                    {
                        fiscalYearName = transaction.Rows[0][TzTransactionFrnFilter.fiscalYearName].StringTrimValue;
                        docNum = transaction.Rows[0][TzTransactionFilter.docNum].IntValue;
                    }
                    else
                    {
                        invoiceNum = transaction.Rows[0][TzTransactionFrnFilter.invoiceNum].IntValue;
                        personRole = (TzPersonRole)transaction.Rows[0][TzTransactionFrnFilter.personRoleFID].IntValue;
                    }

                    clientName = transaction.Rows[0][TzTransactionFrnFilter.clientName].StringTrimValue;
                }
            }

            // No transaction and no invoiceID gives e_6001; an invoiceID with no invoice row gives
            // e_6045.
            if (transaction == null || transaction.Rows.Count == 0)
            {
                if (invoiceID == Guid.Empty)
                    return TzCommandError.e_6001_TRANSACTION_NOT_FOUND;

                TzDataTable invoice = null;
                _sqlHelper.Table = TzTable.Invoice;
                _sqlHelper.SelFlt = _sqlHelper.SelFlt.Empty | TzInvoiceFilter.invoiceNum | TzInvoiceFilter.personRoleFID;
                // in dieses Schema gebracht: der Name des Mandanten ist clientName (personShortName ist die Partei)
                _sqlHelper.FrnFlt = _sqlHelper.FrnFlt.Empty | TzInvoiceFrnFilter.clientName;
                _sqlHelper.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.E, invoiceID);
                error = _sqlHelper.dbSelect(out invoice);

                if (error != 0)
                    return error;

                if (invoice.Rows.Count == 0)
                    return TzCommandError.e_6045_INVOICE_CANNOT_BE_FOUND;

                clientName = invoice.Rows[0][TzInvoiceFrnFilter.clientName].StringTrimValue;
                invoiceNum = invoice.Rows[0][TzInvoiceFilter.invoiceNum].IntValue;
                personRole = (TzPersonRole)invoice.Rows[0][TzInvoiceFilter.personRoleFID].IntValue;
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Converts the numbers to strings so that exactly one of docNum and invoiceNum is
        /// non-null; callers branch on invoiceNum == null.
        /// </summary>
        private static TzCommandError GetTransactionDocumentMetaData(TzNetClient TZ_CI,
            Guid tranasctionID, Guid invoiceID,
            out string clientName, out string fiscalYearName,
            out TzPersonRole personRole,
            out string docNum, out string invoiceNum)
        {
            docNum = null;
            invoiceNum = null;
            int _docNum;
            int _invoiceNum;

            TzCommandError error = GetTransactionInfo(TZ_CI, tranasctionID, invoiceID, out clientName,
                out fiscalYearName, out _docNum, out _invoiceNum, out personRole);
            if (error != 0)
                return error;

            // A docNum of -1 means the invoice path was taken. Example: an Invoice-type
            // transaction keeps docNum -1, so invoiceNum becomes the text of its invoice number.
            if (_docNum != -1)
                docNum = _docNum.ToString();
            else
                invoiceNum = _invoiceNum.ToString();

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Collects the GUIDs of all clients assigned to the login and returns the pending-document
        /// service's info for them as an output object.
        /// </summary>
        public static TzCommandError GetClientsPendings(TzNetClient TZ_CI)
        {
            var clientIds = TZ_CI.sqlHelper.FindUserClients(TZ_CI.Login).Select(c => c[TzUserClientFrnFilter.clientGUID].GuidValue).ToArray();

            var service = TZ_CI.ResolveService<IPendingDocumentService>();
            ClientPendingInfo[] result = service.GetInfos(clientIds);

            TZ_CI.AddOutObject(result);

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Copies the document of sourceId under a new file name and links it to targetId. Each ID
        /// is passed as both transaction and invoice ID. The download always goes through the
        /// transaction profile, and the link runs with addOutData false.
        /// </summary>
        public static TzCommandError CloneDocument(TzNetClient TZ_CI, Guid sourceId, Guid targetId)
        {
            TzCommandError err = GetTransactionDocumentMetaData(TZ_CI, sourceId, sourceId,
                out string clientName, out string journalNum, out TzPersonRole personRole,
                out string sourceTransactionNum, out string sourceInvoiceNum);

            if (err != TzCommandError.e_0_OK)
                return err;

            string sourcePath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());

            err = GetTransactionDocumentManager(TZ_CI, TZ_CI.ClientID, out DocumentManager sourceDocManager);
            if (err != TzCommandError.e_0_OK)
            {
                return err;
            }

            // The download result is not checked here; an empty folder is what yields e_7451
            // below.
            sourceDocManager.GetTransactionDocument(TZ_CI, sourcePath, null, clientName, journalNum, sourceTransactionNum);


            string[] files = Directory.GetFiles(sourcePath);
            if (files.Length == 0)
            {
                return TzCommandError.e_7451_DOCFILE_NOT_FOUND;
            }

            var filePath = files[0];
            var copyFilePath = GetCopyFileName(filePath);
            // The rename stays inside the temp folder, so the linked file name always differs from
            // the source's.
            File.Move(filePath, copyFilePath);

            err = LinkTransactionDocument(TZ_CI, targetId, targetId, false, null, copyFilePath, false);

            if (err != TzCommandError.e_0_OK)
            {
                return err;
            }

            return TzCommandError.e_0_OK;
        }

        /// <summary>
        /// Builds a unique sibling name. Example: /tmp/a/report.pdf becomes
        /// /tmp/a/report_copy_&lt;new GUID&gt;.pdf; a name with no directory part yields the bare
        /// new name.
        /// </summary>
        public static string GetCopyFileName(string originalPath)
        {
            if (string.IsNullOrWhiteSpace(originalPath))
                throw new ArgumentException("Path cannot be null or empty.", nameof(originalPath));

            string directory = Path.GetDirectoryName(originalPath);
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(originalPath);
            string extension = Path.GetExtension(originalPath);

            // A new GUID per call makes two copies of the same file get different names.
            string copyName = $"{fileNameWithoutExt}_copy_{Guid.NewGuid()}{extension}";

            return Path.Combine(directory ?? "", copyName);
        }

        /// <summary>
        /// Collects per-document results and reports progress for migrations and reconciliations.
        /// With sendToClient, items queue in an error protocol and leave with the next
        /// SyncDocumentsProgress notification; without it, each item is written to the server log
        /// and progress calls do nothing.
        /// </summary>
        public class DocumentsProcess
        {
            /// <summary>
            /// The connection the notifications are created on and sent through.
            /// </summary>
            private readonly TzNetClient TZ_CI;
            private int count;
            private int value;
            private readonly bool _sendToClient;
            /// <summary>
            /// Measures the time since the last notification sent by Progress(value, count).
            /// </summary>
            private readonly Stopwatch sw = new Stopwatch();
            /// <summary>
            /// The protocol is created for the Transaction table, while invoice rows are queued in
            /// it as well.
            /// </summary>
            private readonly TzErrorProtocol _errProtocol = new TzErrorProtocol(TzTable.Transaction);

            public DocumentsProcess(TzNetClient TZ_CI, int count, bool sendToClient)
            {
                this.TZ_CI = TZ_CI;
                _sendToClient = sendToClient;
                // The constructor sends a first notification when sendToClient is set, because the
                // stopwatch is not running yet.
                Progress(0, count);
            }

            /// <summary>
            /// Without sendToClient the item is logged under the name SyncDocuments, whether the
            /// caller is migrating or syncing.
            /// </summary>
            public void AddItem(TzErrorItem err)
            {
                if (_sendToClient)
                {
                    _errProtocol.Add(err);
                    return;
                }

                TzServer.LogMessage("SyncDocuments", err.ToString(), 1);
            }

            /// <summary>
            /// Stores value, and count unless it is 0. Example: Progress(5) after Progress(0, 20)
            /// stores 5 of 20 and is sent only if a second has passed; Progress(20, 0) makes value
            /// equal count and always goes out.
            /// </summary>
            public TzCommandError Progress(int value, int count = 0)
            {
                if (!_sendToClient)
                    return TzCommandError.e_0_OK;

                TzCommandError error = TzCommandError.e_0_OK;
                this.value = value;
                // count 0 keeps the previous total, which lets callers advance value alone.
                if (count != 0)
                    this.count = count;

                // report at most once per second, unless finished
                if (sw.IsRunning && sw.Elapsed.TotalSeconds < 1d && this.count != this.value)
                    return error;

                // Restarting before sending starts the next one-second window from this
                // notification.
                sw.Restart();
                using (TzQuery query = TZ_CI.CreateQuery(TzCommand.SyncDocumentsProgress))
                {
                    query.QueryType = TzQueryType.Notification;
                    query.Result = TzCommandError.e_0_OK;

                    DataTable dtInfo = query.DS.Tables.Add("Info");
                    dtInfo.Columns.Add("value", typeof(int));
                    dtInfo.Columns.Add("count", typeof(int));
                    DataRow infoRow = dtInfo.NewRow();
                    infoRow["value"] = this.value;
                    infoRow["count"] = this.count;
                    dtInfo.Rows.Add(infoRow);

                    // Queued items travel in the same notification and are cleared, so each is
                    // sent once.
                    if (_errProtocol.Count > 0)
                    {
                        DataTable dtErrors = _errProtocol.ToDataTable();
                        query.DS.Tables.Add(dtErrors);
                        _errProtocol.Clear();
                    }

                    if (!TZ_CI.SendQuery(query))
                        return TzCommandError.e_4_SEND_FAILED;
                }

                return error;
            }

            /// <summary>
            /// Sends only queued items, with no Info table and without touching the stopwatch, and
            /// only when something is queued.
            /// </summary>
            public TzCommandError Progress()
            {
                if (!_sendToClient || _errProtocol.Count == 0)
                    return TzCommandError.e_0_OK;

                TzCommandError error = TzCommandError.e_0_OK;
                using (TzQuery query = TZ_CI.CreateQuery(TzCommand.SyncDocumentsProgress))
                {
                    query.QueryType = TzQueryType.Notification;
                    query.Result = TzCommandError.e_0_OK;

                    DataTable dtErrors = _errProtocol.ToDataTable();
                    query.DS.Tables.Add(dtErrors);
                    _errProtocol.Clear();

                    if (!TZ_CI.SendQuery(query))
                        return TzCommandError.e_4_SEND_FAILED;
                }

                return error;
            }
        }
    }
}
