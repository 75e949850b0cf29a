/*
 * Maps a remote document store onto the file-proxy model: each category becomes a list, and each
 * document becomes a file whose FileID is its document number. Every public operation casts the
 * settings to their concrete types and calls InitProxy, which loads the categories once per
 * instance and selects the current category and its caption-to-field map. Most operations then
 * build a field-ID filter with GetProperties before calling _client. Because _category and
 * _dictCategoryFields are overwritten on each call, every operation depends on InitProxy having
 * run earlier in the same call. Failures are logged under the method's name and rethrown through
 * ObbenixException.FromException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Web;
using Therefore;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
    public class ThereforeProxy : FilesProxy
    {
        private ThereforeClient _client;
        /// <summary>
        /// Filled by the first InitProxy call and kept for the life of the instance; it is not
        /// reloaded.
        /// </summary>
        private List<Category> _categories;
        private Category _category;
        /// <summary>
        /// Maps field captions to fields for the selected category; InitProxy rebuilds it, and
        /// FillFieldIDs uses it to turn field names into IDs.
        /// </summary>
        private Dictionary<string, CategoryField> _dictCategoryFields;


        public ThereforeProxy(ISettings generalSettings, INetClient netClient)
            : base(generalSettings)
        {
            _client = new ThereforeClient();
        }
        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            try
            {
                List<IFileProxySettings> fileProxies = new List<IFileProxySettings>();
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;

                // No proxy settings are passed, so InitProxy only loads the categories and selects
                // no category.
                InitProxy(thereforeLoginSettings);


                foreach (Category category in _categories)
                {
                    ThereforeProxySettings fileProxy = new ThereforeProxySettings();
                    fileProxy.ModifyDate = DateTime.Now;

                    // InitProxy later parses this GUID string to find the category again.
                    fileProxy.ListID = $"{category.Guid}";
                    fileProxy.ListName = category.Name;

                    var fieldValues = new List<FieldValue>();

                    fileProxy.FieldValues = fieldValues;

                    foreach (var field in category.CategoryFields)
                    {
                        // The caption becomes FieldName, which FillFieldIDs later matches back to
                        // the field; DataType and FieldType both receive the resolved type name.
                        var fieldValue = new FieldValue
                        {
                            FieldID = field.FieldID,
                            FieldName = field.Caption,
                            DataType = FieldTypeResolver.GetType(field.FieldType).Name,
                            FieldType = FieldTypeResolver.GetType(field.FieldType).Name
                        };

                        fieldValues.Add(fieldValue);
                    }

                    fileProxies.Add(fileProxy);
                }

                return fileProxies;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.GetFileSettings", e);
                throw ObbenixException.FromException(e);
            }
        }
        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;
                ThereforeProxySettings thereforeProxySettings = fileProxySettings as ThereforeProxySettings;

                InitProxy(thereforeLoginSettings, thereforeProxySettings);


                // Passing "EMPTY" sends fields whose value is "<IsNull>" with that value; the
                // other operations send an empty string for them instead.
                Dictionary<string, string> properties = GetProperties(thereforeProxySettings, "EMPTY");

                var docs = _client.FindDocuments(thereforeLoginSettings, _category.ID, properties);

                var proxies = new List<IFileProxySettings>();

                foreach (var doc in docs)
                {
                    // Makes one extra request per found document to get its file name and last
                    // change time; First throws when a document has no streams, and the catch
                    // wraps that exception.
                    GetDocumentResponse documentResponse = _client.GetDocument(thereforeLoginSettings, new GetDocumentParams { DocNo = doc.DocNo });

                    StreamsInfo pages = documentResponse.StreamsInfo.First();

                    // FileID holds the document number as text, so later download, change and
                    // delete calls can parse it and skip the search.
                    ThereforeProxySettings resultProxySettings = new ThereforeProxySettings()
                    {
                        FieldValues = doc.Fields.ToList(),
                        ListName = thereforeProxySettings.ListName,
                        ListID = thereforeProxySettings.ListID,
                        FileName = pages.FileName,
                        FileID = documentResponse.DocNo.ToString(),
                        ModifyDate = documentResponse.IndexData.LastChangeTime
                    };

                    proxies.Add(resultProxySettings);
                }

                return proxies.ToArray();
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.FindFiles", e);
                throw ObbenixException.FromException(e);
            }
        }
        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;
                ThereforeProxySettings thereforeProxySettings = fileProxySettings as ThereforeProxySettings;

                InitProxy(thereforeLoginSettings, thereforeProxySettings);


                Int32 docNo;
                // A FileID that does not parse as an integer, such as an empty one, falls back to
                // a search by field values; the first match is used, and the method returns false
                // when there is none.
                if (!Int32.TryParse(thereforeProxySettings.FileID, out docNo))
                {
                    Dictionary<string, string> properties = GetProperties(thereforeProxySettings);

                    var docs = _client.FindDocuments(thereforeLoginSettings, _category.ID, properties);

                    if (docs.Count == 0)
                    {
                        return false;
                    }

                    docNo = docs.First().DocNo;
                }

                GetDocumentStreamResponse documentStreamResponse = _client.GetDocumentStream(thereforeLoginSettings, new GetDocumentStreamParams { DocNo = docNo });
                
                // GetLocalFilePath rejects server file names that resolve outside localFolderPath;
                // WriteAllBytes overwrites any existing file at that path.
                System.IO.File.WriteAllBytes(GetLocalFilePath(localFolderPath, documentStreamResponse.FileName), documentStreamResponse.FileData);

                return true;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.DownloadFile", e);
                throw ObbenixException.FromException(e);
            }
        }
        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;
                ThereforeProxySettings thereforeProxySettings = fileProxySettings as ThereforeProxySettings;

                InitProxy(thereforeLoginSettings, thereforeProxySettings);


                Dictionary<string, string> properties = GetProperties(thereforeProxySettings);

                var oldDocNos = new List<Int32>();
                // An old document is replaced only when it matches the field filter and its first
                // stream's file name equals the local file's name; checking this costs one
                // GetDocument per match.
                if (withReplace)
                {
                    oldDocNos.AddRange(_client.FindDocuments(thereforeLoginSettings, _category.ID, properties).Select(d => d.DocNo)
                        .Where(n => _client.GetDocument(thereforeLoginSettings, new GetDocumentParams { DocNo = n }).StreamsInfo.First().FileName == System.IO.Path.GetFileName(localFilePath)));
                }

                var createDocumentParams = new CreateDocumentParams(_category, localFilePath, properties);

                // The new document is created before any old one is deleted, so a failed create
                // leaves the old documents in place, while a failed delete leaves both the new and
                // the old.
                _client.CreateDocument(thereforeLoginSettings, createDocumentParams);

                foreach (var oldDocNo in oldDocNos)
                {
                    _client.DeleteDocument(thereforeLoginSettings, new DeleteDocumentParams { DocNo = oldDocNo });
                }

                return true;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.UploadFile", e);
                throw ObbenixException.FromException(e);
            }
        }
        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            try
            {
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;
                ThereforeProxySettings thereforeProxySettings = fileProxySettings as ThereforeProxySettings;
                ThereforeProxySettings newThereforeProxySettings = newFileProxySettings as ThereforeProxySettings;

                InitProxy(thereforeLoginSettings, thereforeProxySettings);


                Int32 docNo;
                if (!Int32.TryParse(thereforeProxySettings.FileID, out docNo))
                {
                    Dictionary<string, string> properties = GetProperties(thereforeProxySettings);

                    var docs = _client.FindDocuments(thereforeLoginSettings, _category.ID, properties);

                    if (docs.Count == 0)
                    {
                        return false;
                    }

                    docNo = docs.First().DocNo;
                }

                // The current index data is read so that the update can be built from it together
                // with the new field values.
                GetDocumentResponse documentResponse = _client.GetDocument(thereforeLoginSettings, new GetDocumentParams { DocNo = docNo });



                // The new settings' field names are resolved against the category chosen from the
                // old settings, because InitProxy ran only for those.
                Dictionary<string, string> newProperties = GetProperties(newThereforeProxySettings);

                var updateDocumentParams = new UpdateDocumentParams(docNo, _category, newProperties, documentResponse.IndexData);

                _client.UpdateDocument(thereforeLoginSettings, updateDocumentParams);


                return true;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.ChangeFile", e);
                throw ObbenixException.FromException(e);
            }
        }
        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                ThereforeLoginSettings thereforeLoginSettings = generalSettings as ThereforeLoginSettings;
                ThereforeProxySettings thereforeProxySettings = fileProxySettings as ThereforeProxySettings;

                InitProxy(thereforeLoginSettings, thereforeProxySettings);


                // A numeric FileID is used as is; otherwise the first search match is used, as in
                // DownloadFile.
                Int32 docNo;
                if (!Int32.TryParse(thereforeProxySettings.FileID, out docNo))
                {
                    var properties = GetProperties(thereforeProxySettings);

                    var docs = _client.FindDocuments(thereforeLoginSettings, _category.ID, properties);

                    if (docs.Count == 0)
                    {
                        return false;
                    }

                    docNo = docs.First().DocNo;
                }

                _client.DeleteDocument(thereforeLoginSettings, new DeleteDocumentParams { DocNo = docNo });

                return true;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("ThereforeProxy.DeleteFile", e);
                throw ObbenixException.FromException(e);
            }
        }

        /// <summary>
        /// Categories are fetched only while _categories is null, but the category and field map
        /// are chosen again on every call that passes proxy settings. ListID must parse as a GUID
        /// and match a loaded category, or a plain Exception is thrown. ToDictionary throws
        /// ArgumentException when two fields share a caption.
        /// </summary>
        private void InitProxy(ThereforeLoginSettings loginSettigns, ThereforeProxySettings proxySettings = null)
        {
            if (_categories == null)
            {
                _categories = _client.GetCategories(loginSettigns);
            }

            if (proxySettings != null)
            {
                Guid categoryGuid;
                if (!Guid.TryParse(proxySettings.ListID, out categoryGuid))
                {
                    throw new Exception("Category is empty");
                }

                _category = _categories.Where(c => c.Guid == categoryGuid).FirstOrDefault();

                if (_category == null)
                {
                    throw new Exception("Category not found");
                }

                _dictCategoryFields = _category.CategoryFields.ToDictionary(c => c.Caption, c => c);

                FillFieldIDs(proxySettings);
            }
        }

        private static string GetLocalFilePath(string localFolderPath, string fileName)
        {
            // A null or empty folder resolves to the current directory.
            string basePath = System.IO.Path.GetFullPath(String.IsNullOrEmpty(localFolderPath) ? "." : localFolderPath);
            string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, fileName));
            // The trailing separator stops a sibling folder such as C:\data2 from passing as
            // inside C:\data, and the comparison ignores case. For example, folder out with file
            // name ..\a.txt resolves beside out and throws.
            string basePrefix = basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
                ? basePath
                : basePath + System.IO.Path.DirectorySeparatorChar;

            if (!filePath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("File name is outside of the local folder");
            }

            return filePath;
        }

        /// <summary>
        /// Matches each field by exact, case-sensitive name against the selected category's
        /// captions; a field with no match gets a null FieldID, so GetProperties leaves it out.
        /// </summary>
        private void FillFieldIDs(ThereforeProxySettings proxySettings)
        {
            foreach (var fieldValue in proxySettings.FieldValues)
            {
                if (_dictCategoryFields.ContainsKey(fieldValue.FieldName))
                {
                    fieldValue.FieldID = _dictCategoryFields[fieldValue.FieldName].FieldID;
                }
                else
                {
                    fieldValue.FieldID = null;
                }
            }
        }

        /// <summary>
        /// Builds the map from field ID to value that is sent to the client. Fields with no ID or
        /// an empty value are skipped, and "&lt;IsNull&gt;" becomes emptyValue or an empty string.
        /// For example, fields A="x", B="" and C="&lt;IsNull&gt;" give {A:"x", C:""} by default and
        /// {A:"x", C:"EMPTY"} from FindFiles. When two fields share an ID, the later value wins.
        /// </summary>
        private Dictionary<string, string> GetProperties(ThereforeProxySettings settings, string emptyValue = null)
        {
            FillFieldIDs(settings);


            var properties = new Dictionary<string, string>();

            foreach (var fieldValue in settings.FieldValues)
            {
                if (!String.IsNullOrEmpty(fieldValue.FieldID))
                {
                    if (fieldValue.Value == "<IsNull>")
                    {
                        properties[fieldValue.FieldID] = emptyValue ?? String.Empty;
                    }
                    else if (!String.IsNullOrEmpty(fieldValue.Value))
                    {
                        properties[fieldValue.FieldID] = fieldValue.Value;
                    }
                }
            }

            return properties;
        }
    }
}
