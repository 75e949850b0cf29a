/*
 * Logs on to a remote document service through JSON service clients, caches its security, schema
 * and info-store data, and answers find, download, upload, change and delete requests against it.
 * CreateService must run first, because every other method uses the connection id, the service
 * clients and the mappings it sets up. Most operations locate their target through
 * FindDocumentsCore, which turns the caller's field values into search conditions and pages
 * through the results. _fieldMapping is shared state: it maps localized property names to property
 * ids, and CheckFields adds reverse entries from id back to the caller's name, which FindDocuments
 * reads when it turns returned properties into field values. OnDispose logs the connection off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Com.Priterel.InfoShareService.Json;
using Newtonsoft.Json;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
    internal class PriterelJsonClient : PriterelBaseClient
    {
        #region Members

        /// <summary>
        /// Key added to _categoryMapping with a null id, so GetFileSettings called with this name
        /// keeps only the properties whose category id is null.
        /// </summary>
        private readonly string Empty = "<null>";
        /// <summary>
        /// While true, UploadFile sends the file through BufferUploadFileBytes in chunks of
        /// _bufferSize bytes instead of reading it whole into one call.
        /// </summary>
        private static readonly bool _useBuffer = true;
        private static readonly int _bufferSize = 1024 * 1024; // 1 MB
        /// <summary>
        /// Both maps compare keys case-insensitively, so a caller may write a field or category
        /// name in any case.
        /// </summary>
        private readonly Dictionary<string, string> _categoryMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds localized property name to property id, each of the three fixed column ids mapped
        /// to itself, and the id-to-caller-name entries that CheckFields adds.
        /// </summary>
        private readonly Dictionary<string, string> _fieldMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private AuthenticationServiceInf _authService;
        private FileServiceInf _fileService;
        private DocumentServiceInf _documentService;
        private CommonServiceInf _commonService;
        private SearchServiceInf _searchService;

        /// <summary>
        /// These four arrays are filled once by CreateService and read by later calls without
        /// asking the service again.
        /// </summary>
        private ProtectionDomainContract[] _protectionDomainContracts;
        private InfoStoreContract[] _infoStores;
        private PropertyTypeContract[] _properties;
        private PropertyTypeCategoryContract[] _propertyTypeCategories;

        #endregion

        #region public methods

        /// <summary>
        /// Hashes the password, logs on, keeps the connection id, creates the other service
        /// clients, loads the stores and builds both name maps; returns the connection id.
        /// </summary>
        public override string CreateService(PriterelLoginSettings settings)
        {
            _authService = new AuthenticationServiceInf(settings.Url);
            LogonResultContract logonResult;
            SecurityStoreContract securityStore;
            SchemaStoreContract schemaStore;
            string hash;

            try
            {
                // The password goes to Logon only as the Base64 text of its SHA-512 digest.
                hash = EncodeStringToBase64SHA512(settings.Password);
                logonResult = _authService.Logon(null, settings.Login, hash, null, 0);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("PriterelJsonClient.AuthService", ex);
                // A serialization failure at the root is replaced by a plain exception; any other
                // failure is rethrown as ObbenixException with the original kept as inner
                // exception.
                if (ex.GetBaseException() is SerializationException)
                {
                    throw new Exception("Json serialization exception");
                }
                else
                {
                    throw new ObbenixException(ex.Message, ex);
                }
            }

            _connectionId = logonResult.ConnectionId;

            _fileService = new FileServiceInf(settings.Url);
            _documentService = new DocumentServiceInf(settings.Url);
            _commonService = new CommonServiceInf(settings.Url);
            _searchService = new SearchServiceInf(settings.Url);

            UserStoreContract userStore = _commonService.GetUserStore(_connectionId);

            securityStore = _commonService.GetSecurityStore(_connectionId);
            _protectionDomainContracts = securityStore.ProtectionDomains;

            schemaStore = _commonService.GetSchemaStore(_connectionId);
            _properties = schemaStore.PropertyTypes;
            _propertyTypeCategories = schemaStore.PropertyTypeCategories;

            _infoStores = _commonService.GetInfoStores(_connectionId);

            // _categoryMapping is not cleared before these Adds, so a second CreateService on the
            // same instance, or two categories with the same localized name, make Add throw.
            _categoryMapping.Add(Empty, null);
            foreach (var item in _propertyTypeCategories)
            {
                string itemName = GetNameByLocale(item.Name, settings.Language, true);
                // A category is listed only if it has a localized name and at least one property
                // points at it.
                if (!string.IsNullOrEmpty(itemName) && _properties.Where(p => p.PropertyTypeCategoryId == item.Id).Count() > 0)
                {
                    _categoryMapping.Add(itemName, item.Id);
                }
            }

            _fieldMapping.Clear();
            foreach (var item in _properties)
            {
                var name = GetNameByLocale(item.Name, settings.Language, true);
                if (name != null)
                {
                    // With properties A (obsolete) and B (active) both named "Title", the name
                    // ends on B whichever comes first; with both active or both obsolete the first
                    // one seen is kept.
                    if (_fieldMapping.ContainsKey(name))
                    {
                        // for duplicate names prefer a not-obsolete property
                        if (_properties.Where(p => p.Id == _fieldMapping[name]).First().Obsolete && !item.Obsolete)
                        {
                            _fieldMapping[name] = item.Id;
                        }
                    }
                    else
                    {
                        _fieldMapping.Add(name, item.Id);
                    }
                }
            }
            // The fixed columns are keyed by their own id text so _fieldMapping lookups by id, as
            // in FindDocumentsCore, resolve to the same id.
            _fieldMapping.Add(modifiedColumnID.ToString(), modifiedColumnID.ToString());
            _fieldMapping.Add(createdColumnID.ToString(), createdColumnID.ToString());
            _fieldMapping.Add(securityDomainID.ToString(), securityDomainID.ToString());

            return _connectionId;
        }

        /// <summary>
        /// Null or empty input is returned unchanged; otherwise the UTF-8 bytes give a 64-byte
        /// digest, which Base64 turns into 88 characters.
        /// </summary>
        public string EncodeStringToBase64SHA512(string password)
        {
            if (password == null || password.Length == 0)
                return password;

            using (var sha512 = new SHA512Managed())
            {
                var bytes = Encoding.UTF8.GetBytes(password);
                return Convert.ToBase64String(sha512.ComputeHash(bytes));
            }
        }

        /// <summary>
        /// Logs off only when a connection was made; any error is logged and swallowed so
        /// base.OnDispose always runs.
        /// </summary>
        public override void OnDispose()
        {
            try
            {
                if (_authService != null && !string.IsNullOrEmpty(_connectionId))
                {
                    _authService.Logoff(_connectionId);
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("PriterelJsonClient.OnDispose", ex);
            }

            base.OnDispose();
        }

        /// <summary>
        /// Only the first match is deleted; false means no document matched.
        /// </summary>
        public override bool DeleteDocument(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            var documents = FindDocumentsCore(settings, fileSettings);

            if (documents.Length == 0)
            {
                return false;
            }

            _documentService.DeleteDocument(_connectionId, documents[0].Id, false, false);

            return true;
        }

        /// <summary>
        /// Finds the document by the old settings, overwrites its properties from newFileSettings,
        /// renames it when newFileName is not null, and checks it in with the reservation released.
        /// </summary>
        public override bool ChangeFile(string newFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, PriterelFilesProxySettings newFileSettings)
        {
            var documents = FindDocumentsCore(settings, fileSettings);
            if (documents.Length == 0)
            {
                return false;
            }

            var document = _documentService.GetDocument(_connectionId, documents[0].Id);
            // Only the old settings are checked here; a name in newFileSettings missing from
            // _fieldMapping makes GetPropertyFrom throw KeyNotFoundException.
            CheckFields(fileSettings);
            FillDocumentProperties(document, newFileName, newFileSettings);
            var parameter = new CheckInParameterContract()
            {
                ReleaseReservation = true
            };
            _documentService.UpdateDocument(_connectionId, document, null, parameter);
            return true;
        }

        /// <summary>
        /// Writes only the first match into localFolderPath under the file-name part of the
        /// document name, overwriting a file of that name; false means no match.
        /// </summary>
        public override bool DownloadFile(string localFolderPath, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            var documents = FindDocumentsCore(settings, fileSettings);

            if (documents.Length == 0)
            {
                return false;
            }

            DocumentContract document = _documentService.GetDocument(_connectionId, documents[0].Id);
            byte[] data;

            // The extension is lowered first, so ".PDF" also takes the converting download with
            // annotations and overlay.
            if (Path.GetExtension(document.Name).ToLower() == ".pdf")
                // if the source format is PDF, we neeed to take the annotations and overlay into account
                data = _fileService.DownloadFileConvertedBytes(_connectionId, documents[0].Id, null, null, null, null, new ConvertingOptionsContract() { AddAnnotatins = true, AddOverlay = true }, -1, -1);
            else // we should use the classical download method
                data = _fileService.DownloadFileBytes(_connectionId, documents[0].Id, null, null, null, null, -1L, -1, false);

            string localFileName = Path.GetFileName(document.Name);
            File.WriteAllBytes(Path.Combine(localFolderPath, localFileName), data);

            return true;
        }

        /// <summary>
        /// Returns one settings object per found document, carrying its name, id, returned property
        /// values and a modify date.
        /// </summary>
        public override IFileProxySettings[] FindDocuments(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            List<IFileProxySettings> fileList = new List<IFileProxySettings>();

            var documents = FindDocumentsCore(settings, fileSettings);

            foreach (var document in documents)
            {
                var resultFileSettings = new PriterelFilesProxySettings();
                resultFileSettings.ListName = fileSettings.ListName;
                resultFileSettings.ListID = fileSettings.ListID;
                resultFileSettings.FileName = document.Name;
                resultFileSettings.FileID = document.Id;
                bool modifyFound = false;
                // Documents from the id shortcut in FindDocumentsCore carry only an Id, so their
                // Properties are null and only the id field is added below.
                if (document.Properties != null)
                foreach (var docProp in document.Properties)
                {
                    if (docProp.Values != null && docProp.Values.Length > 0)
                    {
                        // The property id is turned back into a field name through the reverse
                        // entries from CheckFields or the self-mapped fixed columns; an id with no
                        // entry throws KeyNotFoundException.
                        var x = new FieldValue() { FieldName = _fieldMapping[docProp.PropertyTypeId], Value = docProp.Values[0] };

                        resultFileSettings.FieldValues.Add(x);

                        // we should take the date of modification into account
                        if (new Guid(docProp.PropertyTypeId) == modifiedColumnID && PriterelHelper.TryGetDate(settings, x.Value, out DateTime tryResult))
                        {
                            modifyFound = true;
                            resultFileSettings.ModifyDate = tryResult;
                        }

                        // as a second option it is the date of creation
                        if (new Guid(docProp.PropertyTypeId) == createdColumnID && !modifyFound && PriterelHelper.TryGetDate(settings, x.Value, out tryResult))
                            resultFileSettings.ModifyDate = tryResult;
                    }
                }

                // Adding the document id lets later calls with these settings skip the search in
                // FindDocumentsCore.
                resultFileSettings.FieldValues.Add(new FieldValue() { FieldName = priterelDocumentIDColumnName, Value = document.Id });
                fileList.Add(resultFileSettings);
            }

            return fileList.ToArray();
        }

        /// <summary>
        /// Also writes the localized protection domain names into settings.ProtectionDomains, and
        /// returns one entry per info store with a localized name.
        /// </summary>
        public override List<IFileProxySettings> GetFileSettings(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, string categoryName)
        {
            string domainName = GetProtectionDomain(settings, fileSettings);

            settings.ProtectionDomains = _protectionDomainContracts.Select(pd => GetNameByLocale(pd.Name, settings.Language, true)).Where(i => i != null).ToList();

            var properties = _properties;
            // Sorted category names, including the "<null>" entry, offered as choices in the
            // ID_CATEGORY sub item.
            string[] categories = _categoryMapping.Keys.OrderBy(x => x).ToArray();
            // A known category limits the properties to that category; an empty or unknown name
            // keeps all of them.
            if (!string.IsNullOrEmpty(categoryName) && _categoryMapping.ContainsKey(categoryName))
            {
                string categoryID = _categoryMapping[categoryName];
                properties = _properties.Where(p => p.PropertyTypeCategoryId == categoryID).ToArray();
            }
            List<FieldValue> fieldValues = properties.Select(f =>
            {
                string fieldName = GetNameByLocale(f.Name, settings.Language, true);
                if (fieldName == null)
                {
                    return null;
                }
                else
                {
                    return new FieldValue()
                    {
                        FieldName = fieldName,
                        FieldID = fieldName,
                        FieldType = PriterelHelper.GetFieldType(f.PropertyTypePluginTypeEnum),
                        ReadOnly = new Guid(f.Id) != modifiedColumnID && (!f.Active || !f.Searchable || f.Obsolete || f.SystemProperty),
                        DataType = f.PropertyTypePluginTypeEnum
                    };
                }
            }).Where(i => i != null).ToList();

            return _infoStores.Select(s =>
            {
                string id = GetNameByLocale(s.Name, settings.Language, true);
                if (id == null)
                {
                    return null;
                }
                else
                {
                    return new PriterelFilesProxySettings()
                    {
                        ListID = s.Id,
                        ListName = id,
                        FieldValues = fieldValues,
                        SubItems = new SubListItem[] {
                            new SubListItem() { Name = "ID_CATEGORY", Value = categoryName, Values = categories },
                            new SubListItem() { Name = "ID_PROTECTION_DOMAIN", Value = domainName, Values = settings.ProtectionDomains.ToArray() }
                        }
                    };
                }
            }).Where(i => i != null).ToList<IFileProxySettings>();
        }

        /// <summary>
        /// Uploads the bytes first to get a file id, then creates the document referencing it, and
        /// records the new id on the caller's fileSettings.
        /// </summary>
        public override bool UploadFile(string localFilePath, string targetFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            string domainName = GetProtectionDomain(settings, fileSettings);
            string fileIdFromUpload = null;
            if (_useBuffer)
            {
                fileIdFromUpload = BufferUploadFileBytes(_fileService, localFilePath);
            }
            else
            {
                fileIdFromUpload = _fileService.UploadFileBytes(_connectionId, null, File.ReadAllBytes(localFilePath), 0);
            }
            DocumentContract documentContract = new DocumentContract();

            CheckFields(fileSettings);
            FillDocumentProperties(documentContract, targetFileName, fileSettings);
            // A domain matches if any of its culture texts equals domainName; no match leaves the
            // id null, and two matches make SingleOrDefault throw.
            documentContract.ProtectionDomainId = _protectionDomainContracts.Where(pd => pd.Name.Values.Any(v => v.Text == domainName)).
                Select(pd => pd.Id).SingleOrDefault();
            documentContract.InfoStoreId = fileSettings.ListID;

            documentContract = _documentService.CreateDocument(_connectionId, documentContract, fileIdFromUpload, null);
            fileSettings.FileID = documentContract.Id;
            fileSettings.FieldValues.Add(new FieldValue() { FieldName = priterelDocumentIDColumnName, Value = documentContract.Id });
            return true;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Skips the document-id column and names that parse as a GUID; any other name must be in
        /// _fieldMapping or an exception is thrown.
        /// </summary>
        private void CheckFields(PriterelFilesProxySettings fileSettings)
        {
            foreach (var item in fileSettings.FieldValues)
            {
                if (item.FieldName != priterelDocumentIDColumnName)
                {
                    if (!Guid.TryParse(item.FieldName, out var _))
                    {
                        if (!_fieldMapping.ContainsKey(item.FieldName))
                        {
                            throw new Exception("Unknown DMS property: " + item.FieldName);
                        }
                        var validPropName = _fieldMapping[item.FieldName];
                        // Adds the reverse entry, so after checking "Title" mapped to id X,
                        // _fieldMapping[X] gives "Title" for FindDocuments to use.
                        _fieldMapping[validPropName] = item.FieldName;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the protection domain, then either returns the known document id directly or
        /// searches with the field values as conditions, collecting every result page.
        /// </summary>
        private DocumentSimpleContract[] FindDocumentsCore(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            string domainName = GetProtectionDomain(settings, fileSettings);

            var protectionDomain = _protectionDomainContracts.Where(
                                pd => GetNameByLocale(pd.Name, settings.Language, true) == domainName).FirstOrDefault();
            if (protectionDomain == null)
            {
                // The domain is matched by its localized name, so the same domainName can fail
                // under another settings.Language.
                throw new Exception($"Protection domain '{domainName}' not found");
            }
            // An id field short-circuits the search and returns a stub holding only Id; more than
            // one id field makes SingleOrDefault throw.
            var idValue = fileSettings.FieldValues.Where(fv => fv.FieldName == priterelDocumentIDColumnName).SingleOrDefault();
            if (idValue != null)
            {
                return new DocumentSimpleContract[] { new DocumentSimpleContract() { Id = idValue.Value } };
            }

            CheckFields(fileSettings);

            SearchDefinitionContract search = new SearchDefinitionContract();
            List<SearchConditionContract> conditions = new List<SearchConditionContract>();

            //Add domain condition
            SearchConditionContract condition = new SearchConditionContract();
            // The domain condition always comes first; every condition uses the relation "And", so
            // documents must satisfy all of them.
            condition.PropertyTypeId = _fieldMapping[securityDomainID.ToString()];
            condition.ComparisonEnum = PriterelHelper.GetOperation(TelbeNix.FilterEnum.Equals);
            condition.Values = new string[] { protectionDomain.Id };
            condition.RelationEnum = "And";
            conditions.Add(condition);
            // Fields with blank values add no condition, but they are still requested as output
            // properties below.
            foreach (var item in fileSettings.FieldValues.Where(i => !string.IsNullOrWhiteSpace(i.Value)))
            {
                condition = new SearchConditionContract();
                condition.PropertyTypeId = _fieldMapping[item.FieldName];
                condition.RelationEnum = "And";
                // "<IsNull>" searches for documents where the property has no value, sending one
                // empty string as the value.
                if (item.Value == "<IsNull>")
                {
                    condition.ComparisonEnum = "EqualsUndefined";
                    condition.Values = new string[] { string.Empty };
                }
                else
                {
                    condition.ComparisonEnum = PriterelHelper.GetOperation(item.FilterCondition);
                    condition.Values = GetPropertyFrom(item).Values;
                }
                conditions.Add(condition);
            }

            search.Conditions = conditions.ToArray();

            List<string> outputProperties = new List<string>();
            //Add files properties to return value
            var fileProperties = fileSettings.FieldValues;
            foreach (var item in fileProperties)
            {
                // Every field name here, including GUID names, must be a key in _fieldMapping, or
                // the indexer throws.
                outputProperties.Add(_fieldMapping[item.FieldName]);
            }
            outputProperties.Add(modifiedColumnID.ToString());
            outputProperties.Add(createdColumnID.ToString());

            var documentSimpleContracts = new List<DocumentSimpleContract>();
            string resumePoint = null;
            bool hasMore = true;
            // Each page's ResumePoint is passed to the next call; the loop ends when HasMore is
            // false or a page comes back empty.
            while (hasMore)
            {
                SearchResultContract result = _searchService.Search(_connectionId, search, outputProperties.ToArray(), resumePoint, null);
                if (result.Documents.Length == 0)
                {
                    break;
                }
                documentSimpleContracts.AddRange(result.Documents);
                resumePoint = result.ResumePoint;
                hasMore = result.HasMore;
            }
            return documentSimpleContracts.ToArray();
        }

        /// <summary>
        /// Sends the file in chunks; the first call passes a null key and each later call passes
        /// the key returned by the one before.
        /// </summary>
        private string BufferUploadFileBytes(FileServiceInf fileClient, string fileName)
        {
            string uploadObjectKey = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer = new byte[_bufferSize];
                int offset = 0;
                int read = 0;
                // A 2.5 MB file gives three calls at offsets 0, 1048576 and 2097152 with sizes
                // 1048576, 1048576 and 524288; an empty file makes no call and returns null.
                while ((read = fs.Read(buffer, 0, _bufferSize)) > 0)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ms.Write(buffer, 0, read);
                        // Copying through the MemoryStream gives an array of exactly read bytes,
                        // so the last, shorter chunk is not padded with stale buffer data.
                        byte[] fileData = ms.ToArray();
                        uploadObjectKey = fileClient.UploadFileBytes(_connectionId, uploadObjectKey, fileData, offset);
                        offset = offset + read;
                    }
                }
            }
            return uploadObjectKey;
        }

        /// <summary>
        /// Sets the name to the file-name part of fileName unless it is null, then merges one
        /// property per field other than the id column into the document.
        /// </summary>
        private void FillDocumentProperties(DocumentContract document, string fileName, PriterelFilesProxySettings fileSettings)
        {
            if (fileName != null)
            {
                string validFileName = Path.GetFileName(fileName);
                document.Name = validFileName;
            }
            PropertyContract[] properties = fileSettings.FieldValues.Where(fv => (fv.FieldName != priterelDocumentIDColumnName)).
                Select(fv => GetPropertyFrom(fv)).ToArray();
            if (document.Properties == null)
            {
                document.Properties = properties;
            }
            else
            {
                List<PropertyContract> typedProperties = document.Properties.ToList();
                foreach (PropertyContract property in properties)
                {
                    // A property with the same type id gets its values replaced; new ones are
                    // appended, and existing properties with no matching field are kept.
                    PropertyContract existProperty = typedProperties.FirstOrDefault(p => p.PropertyTypeId == property.PropertyTypeId);
                    if (existProperty == null)
                    {
                        typedProperties.Add(property);
                    }
                    else
                    {
                        existProperty.Values = property.Values;
                    }
                }
                document.Properties = typedProperties.ToArray();
            }
        }

        /// <summary>
        /// Builds a single-value property for a field, resolving its id through _fieldMapping and
        /// its type through _properties.
        /// </summary>
        private PropertyContract GetPropertyFrom(FieldValue field)
        {
            string value = field.Value;

            // An unknown field name throws KeyNotFoundException here before the null check below
            // is reached.
            var propertyTypeId = _fieldMapping[field.FieldName];
            var propertyTypeContract = _properties.Where(p => p.Id == propertyTypeId).FirstOrDefault();
            if (propertyTypeContract == null)
            {
                throw new Exception("Unknown DMS property: " + field.FieldName);
            }
            // Date and DateTime values that parse under the current culture are rewritten as
            // yyyy-MM-dd or yyyy-MM-ddTHH:mm:ss; unparsable text is sent unchanged.
            if (propertyTypeContract.PropertyTypePluginTypeEnum == "DateTime" || propertyTypeContract.PropertyTypePluginTypeEnum == "Date")
            {
                DateTime tryResult;
                if (DateTime.TryParse(value, out tryResult))
                {
                    if (propertyTypeContract.PropertyTypePluginTypeEnum == "DateTime")
                    {
                        value = tryResult.ToString("yyyy-MM-ddTHH:mm:ss");
                    }
                    else
                    {
                        value = tryResult.ToString("yyyy-MM-dd");
                    }
                }
            }
            else if (field.Value == "<IsNull>")
            {
                value = string.Empty;
            }

            PropertyContract result = new PropertyContract();
            result.PropertyTypeId = propertyTypeId;
            result.Values = new string[] { value };
            return result;
        }

        /// <summary>
        /// Returns the text for locale, or null if there are no values or none match and
        /// firstIfNotFound is false.
        /// </summary>
        private static string GetNameByLocale(StringGlobalContract obj, string locale, bool firstIfNotFound = false)
        {
            if (obj.Values.Length == 0)
            {
                return null;
            }

            // An exact culture match is tried first, then a culture for which
            // locale.ContainsIgnoreCase is true; more than one match at either step makes
            // SingleOrDefault throw.
            string name = obj.Values.Where(i => i.Culture == locale).SingleOrDefault()?.Text;
            if (name == null)
            {
                name = obj.Values.Where(i => locale.ContainsIgnoreCase(i.Culture)).SingleOrDefault()?.Text;
            }
            // With the flag set, the first stored text stands in when no culture matched.
            if (name == null && firstIfNotFound)
            {
                return obj.Values.First().Text;
            }
            return name;
        }
        #endregion private methods
    }
}
