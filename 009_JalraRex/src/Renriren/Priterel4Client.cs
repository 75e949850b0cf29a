/*
 * Wraps a SOAP document-service client: it logs on, caches the protection domains and property
 * types, turns them into list and field settings, and searches, uploads, downloads, deletes and
 * updates documents. CreateService must run first, because every other method relies on _service,
 * _connectionId and the two cached arrays it fills. Most operations find their target through the
 * private FindDocuments, which skips the search when the settings already hold a document-ID
 * field. OnDispose ends the session and closes the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using TelbeNix;
using JalraRex.Priterel4;

namespace RenvaVex
{
    public class Priterel4Client : PriterelBaseClient
    {
        /// <summary>
        /// Stays null until CreateService runs; OnDispose checks for that case.
        /// </summary>
        JalraRex.Priterel4.KXWebService40SoapClient _service = null;
        /// <summary>
        /// Stands in the category list for properties whose category is null, because the list
        /// entries are strings. GetFileSettings turns it back into null before filtering.
        /// </summary>
        readonly string Empty = "<null>";
        /// <summary>
        /// Both caches start empty rather than null, so lookups before a successful logon find
        /// nothing instead of throwing a null reference.
        /// </summary>
        private SProtectionDomain[] _domains = new SProtectionDomain[0];
        private SPropertyTypeExt[] _types = new SPropertyTypeExt[0];

        public override string CreateService(TelbeNix.PriterelLoginSettings settings)
        {
            _service = new KXWebService40SoapClient();
            _disposeObjects.Add(_service);
            Configure(_service.Endpoint, settings.Url);
            // A port that does not parse leaves port at 0, and Logon is still called with it. For
            // example, "abc" gives 0.
            int.TryParse(settings.Port, out int port);
            _connectionId = _service.Logon(settings.ServerName, port, settings.Client, settings.Login, settings.Password, settings.ProtectionDomain, settings.Language, settings.Language);
            // Domains and types are loaded only when logon returns a session ID. Otherwise the
            // caches stay empty, and FindDocuments later throws its "Protection domain not found"
            // error.
            if (!string.IsNullOrEmpty(_connectionId))
            {
                _domains = _service.GetAllProtectionDomains(_connectionId, useReadMode: true, language: settings.Language, logicalEntityLanguage: settings.Language);
                _types = _service.GetPropertyTypes(_connectionId, settings.Language, settings.Language, PropertyTypeEditEnum.ALL);
            }
            return _connectionId;
        }

        public override void OnDispose()
        {
            // Failures while logging off or closing are logged and swallowed, so base.OnDispose
            // still runs.
            try
            {
                if (_service != null)
                {
                    // Logoff is called only when a session was opened, but Close runs in either
                    // case.
                    if (!string.IsNullOrEmpty(_connectionId))
                        _service.Logoff(_connectionId);
                    _service.Close();
                }
            }
            catch(Exception ex)
            {
                IxtaVik.TzTypesSettings.LogException($"{nameof(Priterel4Client)}.{nameof(OnDispose)}", ex);
            }
            base.OnDispose();
        }

        /// <summary>
        /// Builds one settings entry per info store, and all entries share the same field list. As
        /// a side effect, it overwrites settings.ProtectionDomains with the names of the cached
        /// domains.
        /// </summary>
        public override List<IFileProxySettings> GetFileSettings(TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings, string categoryName)
        {
            string domainName = GetProtectionDomain(settings, fileSettings);
            settings.ProtectionDomains = _domains.Select(pd => pd.name).ToList();

            // Null categories become "<null>", then duplicates are removed and the names are
            // sorted. For example, categories B, null, A, B give three entries: A, B and "<null>".
            string[] categories = _types.Select(t => t.category == null ? Empty : t.category).Distinct().OrderBy(x => x).ToArray();
            SPropertyTypeExt[] types = _types;
            // Filtering happens only for a known category name; an empty or unknown name keeps
            // every type. Choosing "<null>" selects the types with no category, and the
            // ID_CATEGORY sub-item then carries null as its value.
            if (!string.IsNullOrEmpty(categoryName) && categories.Contains(categoryName))
            {
                if (categoryName == Empty)
                    categoryName = null;
                types = _types.Where(t => t.category == categoryName).ToArray();
            }
            // The modified-date column is always editable. Any other column is read-only if it is
            // inactive, not searchable, obsolete or a system property. new Guid throws if a typeID
            // is not in GUID format.
            List<FieldValue> fieldValues = types.Select(column => new FieldValue()
            {
                FieldName = column.name,
                FieldID = column.name,
                FieldType = GetFieldType(column.editFormatter),
                ReadOnly = new Guid(column.typeID) != modifiedColumnID && (!column.isActive || !column.isSearchable || column.isObsolete || column.isSystemProperty),
                DataType = column.editFormatter.ToString()
            }).ToList();
            return _service.GetAllInfoStores(userGuid: _connectionId, languageDependend: settings.Language, logicalEntityLanguage: settings.Language, useReadMode: true).Select(store => new TelbeNix.PriterelFilesProxySettings()
            { 
                ListID = store.guid, 
                ListName = store.name, 
                FieldValues = fieldValues,
                SubItems = new SubListItem[]
                {
                    new SubListItem() { Name = "ID_CATEGORY", Value = categoryName, Values = categories },
                    new SubListItem() { Name = "ID_PROTECTION_DOMAIN", Value = domainName, Values = settings.ProtectionDomains.ToArray() }
                }
            } as IFileProxySettings).ToList();
        }

        public override TelbeNix.IFileProxySettings[] FindDocuments(TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            var files = new List<TelbeNix.IFileProxySettings>();
            // Each found document becomes a settings object in the caller's list, carrying only
            // the first value of each property.
            foreach (SDocument file in FindDocuments(_service, _connectionId, settings, fileSettings))
            {
                var fsettings = new TelbeNix.PriterelFilesProxySettings();
                fsettings.ListName = fileSettings.ListName;
                fsettings.ListID = fileSettings.ListID;
                fsettings.FileName = file.fileName;
                fsettings.FileID = file.documentID;
                bool dateFound = false;
                foreach (var p in file.documentProperties ?? new SDocumentProperty[0])
                {
                    // Properties with an empty value array are skipped entirely.
                    if (p.propertyValues.Length > 0)
                    {
                        var fieldValue = new TelbeNix.FieldValue() { FieldName = p.name, Value = p.propertyValues[0] };
                        fsettings.FieldValues.Add(fieldValue);
                        // The modified date wins over the created date, whatever their order. If
                        // created comes first, it sets ModifyDate and modified then overwrites it.
                        // If modified comes first, dateFound blocks the created date.
                        if (new Guid(p.typeID) == modifiedColumnID && PriterelHelper.TryGetDate(settings, fieldValue.Value, out DateTime modifyDate))
                        {
                            dateFound = true;
                            fsettings.ModifyDate = modifyDate;
                        }
                        if (new Guid(p.typeID) == createdColumnID && !dateFound && PriterelHelper.TryGetDate(settings, fieldValue.Value, out modifyDate))
                        {
                            fsettings.ModifyDate = modifyDate;
                        }
                    }
                }
                // Adding the document ID as a field lets later calls on these settings go straight
                // to the document through the short-cut in FindDocuments.
                fsettings.FieldValues.Add(new TelbeNix.FieldValue() { FieldName = priterelDocumentIDColumnName, Value = file.documentID });
                files.Add(fsettings);
            }

            return files.ToArray();
        }

        public override bool UploadFile(string localFilePath, string targetFileName, TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            // Resolved here, outside FindDocuments, so the upload is tagged with the same domain
            // that later searches filter on.
            string domainName = GetProtectionDomain(settings, fileSettings);

            SDocument document = new SDocument();
            FillDocumentProperties(document, targetFileName, fileSettings);
            // The whole local file is read into memory. The method returns true whenever SaveFile
            // returns without throwing.
            string assignedGuid = _service.SaveFile(_connectionId, File.ReadAllBytes(localFilePath), Path.GetFileName(targetFileName), null, document, null, domainName, null, null, null, settings.Language, settings.Language, fileSettings.ListID, out string successful);
            // The assigned ID is written back both as FileID and as the document-ID field, so
            // later calls on the same fileSettings address this document directly.
            fileSettings.FileID = assignedGuid;
            fileSettings.FieldValues.Add(new TelbeNix.FieldValue() { FieldName = priterelDocumentIDColumnName, Value = assignedGuid });
            return true;
        }

        public override bool DownloadFile(string localFolderPath, TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            // Only the first match is downloaded. No match gives false, and nothing is written.
            SDocument[] foundDocUuids = FindDocuments(_service, _connectionId, settings, fileSettings);
            if (foundDocUuids.Length == 0)
                return false;

            byte[] r = _service.GetDocumentFile(_connectionId, settings.Language, settings.Language, foundDocUuids[0].documentID, null, CreateAnnotationSpecifiers(true), AccessTypesEnum.ContentExportForView, out SDocument documentInfo);
            // The name comes from the service's document info with any path removed. WriteAllBytes
            // replaces a file of that name in the folder.
            File.WriteAllBytes(Path.Combine(localFolderPath, Path.GetFileName(documentInfo.fileName)), r);

            return true;
        }

        public override bool DeleteDocument(TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            SDocument[] foundDocumentsUuids = FindDocuments(_service, _connectionId, settings, fileSettings);
            if (foundDocumentsUuids.Length == 0)
                return false;
            // Only the first match is deleted. The result is the service's own success flag.
            return _service.Delete(_connectionId, foundDocumentsUuids[0].documentID, null);
        }

        public override bool ChangeFile(string newFileName, TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings, TelbeNix.PriterelFilesProxySettings newFileSettings)
        {
            SDocument[] foundDocumentsUuids = FindDocuments(_service, _connectionId, settings, fileSettings);
            if (foundDocumentsUuids.Length == 0)
                return false;
            // Merges the new settings into the found document. If the document came from the ID
            // short-cut, it holds only its ID, so just the new properties are sent and the
            // protection domain is null.
            FillDocumentProperties(foundDocumentsUuids[0], newFileName, newFileSettings);
            List<SDocumentPropertyUpdate>  docProps = foundDocumentsUuids[0].documentProperties.Select(prop => new SDocumentPropertyUpdate() { propertyTypeName = prop.name, propertyValues = prop.propertyValues, updateAction = UpdateActions.UPDATE }).ToList();
            // Every property is sent as UPDATE, and the document is placed in
            // newFileSettings.ListID.
            _service.UpdateDocumentProperties(_connectionId, settings.Language, settings.Language, foundDocumentsUuids[0].documentID, newFileSettings.ListID, docProps.ToArray(), null, foundDocumentsUuids[0].protectionDomain, null, null);
            return true;
        }

        /// <summary>
        /// Maps a formatter to a .NET type name. For example, STD_NUMBER gives "System.Decimal",
        /// and any formatter not listed gives "System.String".
        /// </summary>
        private string GetFieldType(PropertyValueFormatterExt editFormatter)
        {
            switch (editFormatter)
            {
                case PropertyValueFormatterExt.SHORT_DATE:
                case PropertyValueFormatterExt.DETAIL_DATE:
                case PropertyValueFormatterExt.TIME_DATE:
                    return typeof(DateTime).FullName;
                case PropertyValueFormatterExt.KB_NUMBER:
                case PropertyValueFormatterExt.STD_NUMBER:
                    return typeof(decimal).FullName;
                default:
                    return typeof(string).FullName;
            }
        }

        /// <summary>
        /// Checks the domain and the security-domain property before the ID short-cut, so a missing
        /// domain throws even when the document ID is already known.
        /// </summary>
        private SDocument[] FindDocuments(KXWebService40SoapClient priterelService, string userGuid, TelbeNix.PriterelLoginSettings settings, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            string domainName = GetProtectionDomain(settings, fileSettings);
            SProtectionDomain domain = _domains.Where(pd => pd.name == domainName).FirstOrDefault();
            if (domain == null)
                throw new Exception($"Protection domain '{domainName}' not found");
            SPropertyTypeExt securityDomainPropertyTypeExt = _types.Where(t => t.typeID == securityDomainID.ToString()).FirstOrDefault();
            if (securityDomainPropertyTypeExt == null)
                throw new Exception($"Security domain property '{securityDomainID.ToString()}' not found");
            // SingleOrDefault throws if the settings hold more than one document-ID field.
            var priterelDocumentIDColumImpl = fileSettings.FieldValues.Where(fv => fv.FieldName == priterelDocumentIDColumnName).SingleOrDefault();
            if (priterelDocumentIDColumImpl != null)
                return new SDocument[] { new SDocument() { documentID = priterelDocumentIDColumImpl.Value } };

            // The first condition restricts results to the resolved domain through the
            // security-domain property. Every condition is joined with AND.
            List<SSearchCondition> conditions = new List<SSearchCondition>();
            SSearchCondition cond = new SSearchCondition();
            cond.propertyTypeName = securityDomainPropertyTypeExt.name;
            cond.relation = Relations.AND;
            cond.operation = GetOperation(FilterEnum.Equals);
            cond.propertyValueArray = new string[] { domain.name };
            conditions.Add(cond);

            // Blank values add no condition, but their fields are still requested as columns
            // below.
            foreach (TelbeNix.FieldValue fv in fileSettings.FieldValues.Where(i => !string.IsNullOrWhiteSpace(i.Value)))
            {
                cond = new SSearchCondition();
                cond.propertyTypeName = fv.FieldName;
                cond.relation = Relations.AND;
                // The "<IsNull>" marker becomes operation "UN" with an empty value, not a
                // comparison with the literal text.
                if (fv.Value == @"<IsNull>")
                {
                    cond.operation = "UN";
                    cond.propertyValueArray = new string[] { string.Empty };
                }
                else
                {
                    cond.operation = GetOperation(fv.FilterCondition);
                    cond.propertyValueArray = new string[] { fv.Value };
                }
                conditions.Add(cond);
            }

            List<string> columns = new List<string>();
            foreach (var fv in fileSettings.FieldValues)
                columns.Add(fv.FieldName);

            // The modified and created columns are always requested, so the public FindDocuments
            // can derive ModifyDate.
            columns.Add(modifiedColumnID.ToString());
            columns.Add(createdColumnID.ToString());

            string queryId = null;
            List<SDocument> docs = new List<SDocument>();
            bool moreResults = true;
            // Results come in pages of 100. queryId is passed by ref so the service can continue
            // the same query, and the loop ends when moreResults comes back false.
            while (moreResults)
            {
                SDocument[] d = priterelService.Search(userGuid, settings.Language, settings.Language, settings.Language, conditions.ToArray(),
                new SInfoStore[] { new SInfoStore() { guid = fileSettings.ListID } }, columns.ToArray(), null, FulltextWordRelations.AND, 100, false, ref queryId, out moreResults);
                docs.AddRange(d);
            }

            return docs.ToArray();
        }

        /// <summary>
        /// Filters not listed, like an unset one, fall back to "EQ".
        /// </summary>
        private string GetOperation(TelbeNix.FilterEnum flt)
        {
            switch (flt)
            {
                case FilterEnum.Equals:
                    return "EQ";
                case FilterEnum.MoreThanOrEqual:
                    return "GE";
                case FilterEnum.LessThanOrEqual:
                    return "LE";
                case FilterEnum.NotEquals:
                    return "NE";
                default:
                    return "EQ";
            }
        }

        private void FillDocumentProperties(SDocument document, string fileName, TelbeNix.PriterelFilesProxySettings fileSettings)
        {
            // A null fileName leaves the three name fields as they are. Otherwise any path is
            // removed, so "C:\a\b.pdf" gives "b.pdf".
            if (fileName != null)
            {
                var name = Path.GetFileName(fileName);
                document.fileName = name;
                document.name = name;
                document.originalFileName = name;
            }

            // The document-ID field is left out, because it only serves to look up the document.
            // "<IsNull>" is stored as an empty string.
            SDocumentProperty[] properties = fileSettings.FieldValues.Where(fv => fv.FieldName != priterelDocumentIDColumnName)
                .Select(fv => 
                {
                    string value = fv.Value == @"<IsNull>" ? string.Empty : fv.Value;
                    return new SDocumentProperty() { name = fv.FieldName, propertyValues = new string[] { value } };
                })
                .ToArray();

            if (document.documentProperties == null)
            {
                document.documentProperties = properties;
            }
            else
            {
                // Existing properties get their values replaced by name, and new names are
                // appended. The lookup checks the original array, so two new properties with the
                // same name are both appended.
                List<SDocumentProperty> arr = document.documentProperties.ToList();
                foreach (SDocumentProperty property in properties)
                {
                    SDocumentProperty existing = document.documentProperties.FirstOrDefault(p => p.name == property.name);
                    if (existing == null)
                        arr.Add(property);
                    else
                        existing.propertyValues = property.propertyValues;
                }
                document.documentProperties = arr.ToArray();
            }
        }

        /// <summary>
        /// All six annotation kinds are switched on or off together by the one flag.
        /// </summary>
        private SAnnotationSpecifier CreateAnnotationSpecifiers(bool includeAnnotations)
        {
            return new SAnnotationSpecifier()
            {
                Areas = includeAnnotations,
                CoveringAreas = includeAnnotations,
                Overlays = includeAnnotations,
                Stamps = includeAnnotations,
                StickyNotes = includeAnnotations,
                Texts = includeAnnotations
            };
        }
    }
}
