/*
 * Connects the FilesProxy contract to a DocuWare server, so files can be uploaded, downloaded,
 * deleted, re-indexed and searched in a file cabinet. The constructor opens one ServiceConnection,
 * and every later call reuses it. Each call finds its cabinet through GetFileCabinet, which caches
 * the last cabinet whose Id matched the settings' ListID. Documents are found by the private
 * FindFiles: a field value under the hidden document-ID name fetches one document directly, and
 * otherwise the remaining field values become an AND query through the cabinet's first search
 * dialog. FillValues turns field values into typed index fields for UploadFile and ChangeFile, and
 * GetFileSettings lists cabinets and their fields.
 */
using DocuWare.Platform.ServerClient;
using DocuWare.Services.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using JalraRex;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
    public class DocuwareFilesProxy : FilesProxy
    {
        /// <summary>
        /// Hidden field name made unique by a fixed GUID suffix. The public FindFiles stores each
        /// document's Id under it, the private FindFiles uses it to skip searching, and FillValues
        /// leaves it out so it is never written as an index field.
        /// </summary>
        private static string docuwareDocumentIDColumnName = $"docuwareID_{new Guid("4FACFBED-AD04-44D0-B2E9-071E9551C74C")}";
        /// <summary>
        /// Set once in the constructor to the connection returned by the DocuwareConnection
        /// wrapper, then shared by every operation.
        /// </summary>
        private ServiceConnection _connection = null;
        private static char[] _invalidChars = Path.GetInvalidFileNameChars();
        /// <summary>
        /// Cache of the last cabinet resolved by GetFileCabinet; it is kept across calls while the
        /// requested ListID stays the same.
        /// </summary>
        private FileCabinet _fileCabinet = null;
        /// <summary>
        /// Database name of the modify-date system field; GetFileSettings marks every system-scope
        /// field read-only except this one.
        /// </summary>
        private static string modifyDateFieldName = "DWMODDATETIME";

        public DocuwareFilesProxy(ISettings generalSettings, INetClient netClient)
            : base(generalSettings)
        {
            // The cast uses 'as', so settings of another type give null here and the next property
            // access throws.
            var settings = generalSettings as DocuwareLoginSettings;
            var handler = new WebRequestHandler();
            handler.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.Default);
            // Windows authentication passes no organization; the credential path passes
            // settings.Organization.
            if (settings.WithWindowsAuthentication)
                this._connection = ServiceConnection.CreateWithWindowsAuthentication(
                    new Uri(settings.Url), settings.User, settings.Password, null, null, null, handler);
            else
                this._connection = ServiceConnection.Create(
                    new Uri(settings.Url), settings.User, settings.Password, settings.Organization,
                    null, handler);
            // The raw connection is replaced by the Connection exposed by DocuwareConnection, and
            // that wrapped connection is the one the class uses from here on.
            this._connection = new DocuwareConnection(this._connection).Connection;
        }

        #region IFilesProxy Members

        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var fileSettings = fileProxySettings as DocuwareFilesProxySettings;
            var fileCabinet = this.GetFileCabinet(generalSettings as DocuwareLoginSettings, fileSettings, this._connection);
            // A new temporary directory per call, named by a fresh GUID, lets the copy below take
            // targetFileName without clashing with other uploads.
            var parentDir = Path.Combine(TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString()));
            var newFile = Path.Combine(parentDir, targetFileName);
            // The upload takes its name from the file, so the source is copied under
            // targetFileName first; doc.Title below uses that name too.
            File.Copy(localFilePath, newFile);
            try
            {
                var doc = new Document();
                doc.Fields = this.FillValues(fileCabinet, fileSettings);
                doc.Title = Path.GetFileName(newFile);
                // Index values go with the upload only when FillValues produced some; otherwise
                // the plain overload uploads the file alone.
                if (doc.Fields != null && doc.Fields.Count > 0)
                    doc = fileCabinet.UploadDocument(doc, new IFileUploadInfo[] { FileInfoWrapper.Create(new FileInfo(newFile)) });
                else
                    doc = fileCabinet.UploadDocument(new IFileUploadInfo[] { FileInfoWrapper.Create(new FileInfo(newFile)) });
                // The new document Id is written back into the caller's settings object, so later
                // calls with the same settings can find it.
                if (doc != null) fileSettings.FileID = doc.Id.ToString();
                return doc != null;
            }
            finally
            {
                // Runs even when the upload throws, so the temporary copy and its directory are
                // always removed.
                Directory.Delete(parentDir, true);
            }
        }

        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var fileSettings = fileProxySettings as DocuwareFilesProxySettings;
            try
            {
                // Cabinet lookup and search sit inside the try, so any failure, including a
                // missing cabinet, is logged and returns false.
                var fileCabinet = this.GetFileCabinet(generalSettings as DocuwareLoginSettings, fileSettings, this._connection);

                var documents = this.FindFiles(this._connection, fileSettings, fileCabinet);

                if (documents != null && documents.Count > 0)
                {
                    // Only the first match is downloaded, even when the search returns several
                    // documents.
                    var doc = documents[0];
                    // Search results may arrive without a download link; reloading the document
                    // through its self relation fills it in.
                    if (doc.FileDownloadRelationLink == null)
                        doc = doc.GetDocumentFromSelfRelation();

                    var document = doc;

                    var fileDownload = new FileDownload
                    {
                        TargetFileType = FileDownloadType.PDF,
                        KeepAnnotations = true,
                        DirectDownload = true,
                    };

                    // Blocks on the async call with .Result, so the method stays synchronous.
                    var downloadResponse = document.PostToFileDownloadRelationForStreamAsync(fileDownload).Result;

                    var fileHeaders = downloadResponse.ContentHeaders;

                    // Fallback name when the response has none. The encoded FileNameStar is
                    // preferred over the plain FileName.
                    var fileName = $"{Guid.NewGuid().ToString()}.pdf";
                    if (!String.IsNullOrWhiteSpace(fileHeaders.ContentDisposition.FileNameStar))
                    {
                        fileName = fileHeaders.ContentDisposition.FileNameStar;
                    }
                    else if (!String.IsNullOrWhiteSpace(fileHeaders.ContentDisposition.FileName))
                    {
                        fileName = fileHeaders.ContentDisposition.FileName;
                    }

                    // Removes characters not allowed in file names; on Windows "a:b.pdf" becomes
                    // "ab.pdf".
                    fileName = this.CleanFileName(fileName);

                    // File.Create overwrites a file of the same name already in localFolderPath.
                    using (var outputStream = File.Create(Path.Combine(localFolderPath, fileName)))
                    {
                        using (var downloadStream = downloadResponse.Content)
                        {
                            downloadStream.CopyTo(outputStream);
                        }
                    }

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                TzServer.LogMessage($"Docuware file '{fileSettings?.FileName}' downloading error");
                TzServer.LogException(null, ex, false);
                return false;
            }
        }

        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = generalSettings as DocuwareLoginSettings;
            var fileSettings = fileProxySettings as DocuwareFilesProxySettings;
            var fileCabinet = this.GetFileCabinet(settings, fileSettings, this._connection);
            var documents = this.FindFiles(this._connection, fileSettings, fileCabinet);

            // Deletes only when exactly one document matches, and success is recognised only by
            // the literal response "OK".
            if (documents.Count == 1)
            {
                var message = documents[0].DeleteSelfRelation();
                if (message == "OK")
                    return true;

                TzServer.LogMessage($"Docuware file '{fileSettings?.FileName}': Error response '{message}'");
                return false;
            }
            else if (documents.Count > 1)
            {
                // Several matches are not deleted; the count is logged and the call fails.
                TzServer.LogMessage($"Docuware file '{fileSettings?.FileName}': count files '{documents.Count}'");
                return false;
            }
            // With no match the file counts as already gone, so the call reports success.
            TzServer.LogMessage($"Docuware file '{fileSettings?.FileName}': file not found");
            return true;
        }

        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings mewFileProxySettings, INetClient netClient)
        {
            var settings = generalSettings as DocuwareLoginSettings;
            var fileSettings = fileProxySettings as DocuwareFilesProxySettings;
            var fileCabinet = this.GetFileCabinet(settings, fileSettings, this._connection);
            var documents = this.FindFiles(this._connection, fileSettings, fileCabinet);

            // The document is found with the old settings, and its index values are then taken
            // from mewFileProxySettings.
            if (documents.Count == 0 || documents[0] == null)
                return false;

            var document = documents[0];
            var doscIndexFields = new DocumentIndexFields();
            // FillValues drops the hidden ID field, unknown fields and system fields, and turns
            // null or "<IsNull>" values into empty strings.
            doscIndexFields.Field = FillValues(fileCabinet, mewFileProxySettings as DocuwareFilesProxySettings);
            document.PutToFieldsRelationForDocumentIndexFields(doscIndexFields);

            return true;
        }

        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var result = new List<IFileProxySettings>();
            var settings = generalSettings as DocuwareLoginSettings;
            var fileSettings = fileProxySettings as DocuwareFilesProxySettings;
            var fileCabinet = this.GetFileCabinet(settings, fileSettings, this._connection);
            var documents = this.FindFiles(this._connection, fileSettings, fileCabinet);
            // Each found document becomes its own settings object with the caller's ListName and
            // ListID.
            foreach (var doc in documents)
            {
                var fileFieldSettins = new DocuwareFilesProxySettings();
                fileFieldSettins.ListName = fileSettings.ListName;
                fileFieldSettins.ListID = fileSettings.ListID;
                fileFieldSettins.FileID = doc.Id.ToString();
                // The ".pdf" suffix matches the PDF format that DownloadFile requests.
                fileFieldSettins.FileName = $"{doc.Title}.pdf";
                fileFieldSettins.ModifyDate = doc.LastModified;
                // Recording the Id under the hidden name lets a later call with this settings
                // object fetch the document directly.
                fileFieldSettins.FieldValues.Add(new TelbeNix.FieldValue { FieldName = DocuwareFilesProxy.docuwareDocumentIDColumnName, Value = doc.Id.ToString() });
                foreach (var fld in doc.Fields)
                {
                    // Null fields are left out; other values go in as text through ToString.
                    if (!fld.IsNull)
                        fileFieldSettins.FieldValues.Add(new TelbeNix.FieldValue { FieldName = fld.FieldName, Value = fld.Item.ToString() });
                }
                result.Add(fileFieldSettins);
            }
            return result.ToArray();
        }

        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> fileProxySettings, INetClient netClient)
        {
            var settings = generalSettings as DocuwareLoginSettings;
            // The most recently modified entry supplies the scope filter from its first sub-item;
            // an empty list or no sub-items means no filter.
            var fileSettings = fileProxySettings.Cast<DocuwareFilesProxySettings>()
                .OrderByDescending(i => i.ModifyDate).FirstOrDefault();
            var scopName = fileSettings== null || fileSettings.SubItems == null || fileSettings.SubItems.Length == 0 ?
                string.Empty : fileSettings.SubItems[0].Value;
            var result = new List<IFileProxySettings>();

            // The organization list is written back to the settings, and when no organization is
            // chosen the first one becomes the default.
            settings.Organizations = this._connection.Organizations.Select(i => i.Name).ToList();
            if (string.IsNullOrWhiteSpace(settings.Organization))
                settings.Organization = this._connection.Organizations[0].Name;

            // Single throws when no organization, or more than one, has that name.
            var org = this._connection.Organizations.Where(o => o.Name == settings.Organization).Single();
            // Baskets are left out, so only real file cabinets are listed.
            var filecabinets = org.GetFileCabinetsFromFilecabinetsRelation().FileCabinet.Where(fc => !fc.IsBasket).ToArray();
            foreach (var fileCabinet in filecabinets)
            {
                var cab = fileCabinet.GetFileCabinetFromSelfRelation();
                // Every distinct scope in the cabinet is offered through the ID_SCOPE sub-item,
                // with the current filter as its Value.
                var ids_Scope = cab.Fields.Select(f => $"{f.Scope}").Distinct().ToArray();
                var fileFiledSettings = new DocuwareFilesProxySettings();
                fileFiledSettings.ListID = fileCabinet.Id;
                fileFiledSettings.ListName = fileCabinet.Name;
                fileFiledSettings.SubItems = new TelbeNix.SubListItem[] { new TelbeNix.SubListItem {
                    Name = "ID_SCOPE", Value = scopName, Values = ids_Scope } };
                var fields = cab.Fields;
                // With a scope set, only fields whose scope matches it under
                // TzIxtaVikHelper.EqualNoCase are listed.
                if (!String.IsNullOrEmpty(scopName))
                    fields = fields.Where(f => TzIxtaVikHelper.EqualNoCase($"{f.Scope}", scopName, false)).ToList();
                foreach (var f in fields)
                {
                    // FieldName holds the display name and FieldID the database name; FindFiles
                    // searches by FieldID when it is set.
                    fileFiledSettings.FieldValues.Add(new TelbeNix.FieldValue
                    {
                        FieldName = f.DisplayName,
                        FieldID = f.DBFieldName,
                        FieldType = this.GetFieldType(f),
                        ReadOnly = f.DBFieldName != modifyDateFieldName && f.Scope == FileCabinetFieldScope.System,
                        DataType = $"{f.DWFieldType}"
                    });
                }
                result.Add(fileFiledSettings);
            }
            return result;
        }

        private string CleanFileName(string fileName)
        {
            return new string(fileName.Where(x => !_invalidChars.Contains(x)).ToArray());
        }

        private Dictionary<string, FileCabinetField> GetCabinetFields(FileCabinet fileCabinet)
        {
            // Keys ignore case, and when two fields share a database name the later one wins.
            var dictFields = new Dictionary<string, FileCabinetField>(StringComparer.OrdinalIgnoreCase);
            foreach (var f in fileCabinet.GetFileCabinetFromSelfRelation().Fields)
                dictFields[f.DBFieldName] = f;
            return dictFields;
        }

        #endregion IFilesProxy Members

        #region Private Members
        private FileCabinet GetFileCabinet(DocuwareLoginSettings settings, DocuwareFilesProxySettings fileSettings, ServiceConnection conn)
        {
            // The cache is keyed only by ListID. A miss reloads the cabinet, and First throws when
            // the organization has no cabinet with that Id.
            if (this._fileCabinet == null || this._fileCabinet.Id != fileSettings.ListID)
            {
                var org = conn.Organizations.Where(o => o.Name == settings.Organization).Single();
                this._fileCabinet = org.GetFileCabinetsFromFilecabinetsRelation().FileCabinet
                   .Where(f => f.Id == fileSettings.ListID).First();
            }
            return this._fileCabinet;
        }

        private List<DocumentIndexField> FillValues(FileCabinet fileCabinet, DocuwareFilesProxySettings fileSettings)
        {
            // The cabinet is reloaded through its self relation so that its full field list is
            // available.
            var cab = fileCabinet.GetFileCabinetFromSelfRelation();
            var values = new List<DocumentIndexField>();
            foreach (var fieldValue in fileSettings.FieldValues)
            {
                if (fieldValue.FieldName == DocuwareFilesProxy.docuwareDocumentIDColumnName) continue;
                // The null marker is handled before the field lookup, so an empty value is sent
                // even for a name the cabinet doesn't know.
                if (fieldValue.Value == null || fieldValue.Value == "<IsNull>")
                {
                    values.Add(DocumentIndexField.Create(fieldValue.FieldName, string.Empty));
                    continue;
                }
                // The match here is exact on DBFieldName, and SingleOrDefault throws if two fields
                // match.
                var field = cab.Fields.Where(f => f.DBFieldName == fieldValue.FieldName).SingleOrDefault();
                // Unknown fields and system-scope fields are left out, since DocuWare maintains
                // the system fields itself.
                if (field == null || field.Scope == FileCabinetFieldScope.System) continue;
                var dataType = field.DWFieldType;
                switch (dataType)
                {
                    case DWFieldType.Numeric:
                        // Parsed with the current culture; text that isn't a number, such as
                        // "abc", throws and stops the whole call.
                        values.Add(DocumentIndexField.Create(fieldValue.FieldName, Decimal.Parse(fieldValue.Value)));
                        break;

                    case DWFieldType.Date:
                        if (String.IsNullOrEmpty(fieldValue.Value)) continue;
                        DateTime date;
                        // Dates that don't parse, or that parse to DateTime.MinValue, are left out
                        // without any error.
                        if (DateTime.TryParse(fieldValue.Value, out date) && date != DateTime.MinValue)
                            values.Add(DocumentIndexField.CreateDate(fieldValue.FieldName, date));
                        break;

                    default:
                        values.Add(DocumentIndexField.Create(fieldValue.FieldName, fieldValue.Value));
                        break;
                }
            }
            return values;
        }

        //Documents
        private List<Document> FindFiles(ServiceConnection connection, DocuwareFilesProxySettings fileSettings, FileCabinet fileCabinet)
        {
            // More than one entry under the hidden ID name makes SingleOrDefault throw.
            var fieldValue = fileSettings.FieldValues.Where(fv => fv.FieldName == DocuwareFilesProxy.docuwareDocumentIDColumnName).SingleOrDefault();
            if (fieldValue != null)
            {
                // The direct path parses the stored Id as an integer and returns a one-element
                // list with that document.
                return new List<Document> { connection.GetFromDocumentForDocumentAsync(Int32.Parse(fieldValue.Value), fileCabinet.Id).Result };
            }
            else
            {
                var dictFields = this.GetCabinetFields(fileCabinet);
                // The search uses the cabinet's first search dialog.
                var dialog = fileCabinet.GetDialogInfosFromSearchesRelation().Dialog[0].GetDialogFromSelfRelation();
                var dialogExpression = new DialogExpression
                {
                    Condition = new List<DialogExpressionCondition>(),
                    Operation = DialogExpressionOperation.And
                };
                foreach (var fieldValue1 in fileSettings.FieldValues)
                {
                    // Blank values add no condition, so an empty filter list returns every
                    // document the dialog finds.
                    if (String.IsNullOrWhiteSpace(fieldValue1.Value)) continue;
                    // FieldID is preferred as the database name, and FieldName is used when
                    // FieldID is null.
                    var fieldID = fieldValue1.FieldID == null ? fieldValue1.FieldName : fieldValue1.FieldID;
                    var value = this.GetStringValue(fieldValue1);
                    var condition = new DialogExpressionCondition
                    {
                        DBName = fieldID,
                    };
                    // Equal and Like both send one value. To sends [null, value], a range with no
                    // lower bound, and From sends [value, null]. Any other condition leaves Value
                    // unset.
                    if (fieldValue1.FilterCondition == TelbeNix.FilterEnum.Equal)
                        condition.Value = new List<string> { value };
                    else if (fieldValue1.FilterCondition == TelbeNix.FilterEnum.Like)
                        condition.Value = new List<string> { value };
                    else if (fieldValue1.FilterCondition == TelbeNix.FilterEnum.To)
                        condition.Value = new List<string> { null, value };
                    else if (fieldValue1.FilterCondition == TelbeNix.FilterEnum.From)
                        condition.Value = new List<string> { value, null };
                    dialogExpression.Condition.Add(condition);
                }
                // Asks for the caller's field values back in the results, but only for fields
                // known to the cabinet and not of Memo type.
                dialogExpression.AdditionalResultFields = fileSettings.FieldValues.Where(f =>
                    dictFields.ContainsKey(f.FieldName) &&
                    dictFields[f.FieldName].DWFieldType != DWFieldType.Memo)
                    .Select(f => f.FieldName).ToList();
                var documents = new List<Document>();
                // Reads the results page by page, stopping at an empty page or a page without a
                // next link.
                for (var result = dialog.Query.PostToDialogExpressionRelationForDocumentsQueryResult(dialogExpression); result.Items.Count > 0; result = result.GetDocumentsQueryResultFromNextRelation())
                {
                    // A FileID other than null or "-1" keeps only the document with that Id,
                    // across all pages.
                    if (fileSettings.FileID != null && fileSettings.FileID != "-1")
                        documents.AddRange(result.Items.Where(d => d.Id.ToString() == fileSettings.FileID));
                    else
                        documents.AddRange(result.Items);
                    if (result.NextRelationLink == null)
                        break;
                }
                return documents;
            }
        }

        /// <summary>
        /// Maps a DocuWare field type to a .NET type name: Date gives "System.DateTime", Numeric
        /// gives "System.Decimal", and every other type gives "System.String".
        /// </summary>
        private string GetFieldType(FileCabinetField field)
        {
            switch (field.DWFieldType)
            {
                case DWFieldType.Date:
                    return typeof(DateTime).FullName;

                case DWFieldType.Numeric:
                    return typeof(Decimal).FullName;

                default:
                    return typeof(String).FullName;
            }
        }

        private String GetStringValue(TelbeNix.FieldValue fv)
        {
            // The null marker becomes a null search value. Without a FieldType the text is sent
            // unchanged.
            if (fv.Value == "<IsNull>") return null;
            if (fv.FieldType == null) return fv.Value;
            // Date values are parsed and sent as yyyy-MM-dd, and DateTime.MinValue becomes null.
            if (fv.Type.Equals(typeof(DateTime)))
            {
                var date = DateTime.Parse(fv.Value);
                if (date == DateTime.MinValue) return null;
                return date.ToString("yyyy-MM-dd");
            }
            return fv.Value;
        }
        #endregion Private Members
    }
}
