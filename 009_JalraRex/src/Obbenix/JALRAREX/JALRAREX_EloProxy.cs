/*
 * Adapts an ELO document store to the generic FilesProxy operations, sending every server call
 * through one EloClient instance. GetFileSettings builds one settings entry per mask, listing its
 * fields and a folder picker, and rebuilds the cascade of folder pickers from the newest cached
 * settings. Upload, change, delete, download and find all turn the settings' field values into a
 * name-to-value dictionary via GetPropertyValues, and several resolve a single server file through
 * FindFile. InitData must run before _masks is read: it loads the masks once per instance and
 * fills in the folder path and parent id on settings that lack one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelbeNix;
using IxtaVik;


namespace RenvaVex
{
    public class EloProxy : FilesProxy
    {
        /// <summary>
        /// Sent for a field whose value is "&lt;IsNull&gt;" in GetPropertyValues, and recognised
        /// again in CreateSettings to drop such fields from nullable results.
        /// </summary>
        const string EMPTY_VALUE = "0";
        EloClient _client;
        /// <summary>
        /// Filled lazily by InitData on first use and kept for the life of this instance; it is
        /// null until then, so any member that reads it must call InitData first.
        /// </summary>
        List<EloMask> _masks;


        public EloProxy(ISettings generalSettings, INetClient netClient) : base(generalSettings)
        {
            _client = new EloClient();
        }

        /// <summary>
        /// Builds one settings entry per mask with its fields and a root folder picker. When cached
        /// settings exist, the entry whose ListName matches the newest cached entry gets its picker
        /// list replaced by a cascade rebuilt from the cached folder choices.
        /// </summary>
        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            try
            {
                List<IFileProxySettings> result = new List<IFileProxySettings>();
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                InitData(settings, null);

                // Cast requires every cached item to be EloProxySettings; the most recently
                // modified one serves as the template for restoring folder selections.
                EloProxySettings lastSettings = cachedSettings == null ? null : cachedSettings.Cast<EloProxySettings>().OrderByDescending(i => i.ModifyDate).FirstOrDefault();

                foreach (EloMask mask in _masks)
                {
                    EloProxySettings eloSettings = new EloProxySettings();
                    eloSettings.ModifyDate = DateTime.Now;

                    eloSettings.ListID = EloMaskHelper.GetSafeId(mask);
                    eloSettings.ListName = mask.OriginalName;
                    List<FieldValue> fieldValues = new List<FieldValue>();
                    eloSettings.FieldValues = fieldValues;
                    foreach (EloField field in mask.Fields)
                    {
                        // DataType keeps the ELO field type name, while FieldType is fixed to
                        // "string" for every field.
                        FieldValue fieldValue = new FieldValue
                        {
                            FieldID = field.Key,
                            FieldName = field.Label,
                            DataType = field.Type.ToString(),
                            FieldType = "string"
                        };

                        fieldValues.Add(fieldValue);
                    }

                    // Every mask gets the same root-level folder list, with an empty Value so no
                    // folder is preselected; if the root cannot be read this is null and the array
                    // holds a null element.
                    SubListItem filesItem = GetFilesStructure(settings, "/");
                    eloSettings.SubItems = new SubListItem[] { filesItem };

                    result.Add(eloSettings);
                }

                #region Clone value from lastSettings
                // to prevent all file structure recreation
                if (lastSettings != null)
                {
                    EloProxySettings resultFirst = result.Cast<EloProxySettings>().Where(i => i.ListName == lastSettings.ListName).FirstOrDefault();
                    if (resultFirst != null && lastSettings.SubItems != null && lastSettings.SubItems.Length > 0)
                    {
                        // Only the first cached picker's Value is checked; without a chosen first
                        // folder the fresh root picker is kept unchanged.
                        string splitStr = lastSettings.SubItems[0].Value;
                        if (!string.IsNullOrEmpty(splitStr))
                        {
                            List<SubListItem> resultCascadeItems = new List<SubListItem>();
                            string path = "/";
                            int i = 0;
                            // Collects cached folder choices up to the first empty one, so values
                            // A, B, "", C give [A, B] and choices after a gap are ignored.
                            List<string> resultCascadeItemValues = lastSettings.SubItems.TakeWhile(s => !string.IsNullOrEmpty(s.Value)).Select(s => s.Value).ToList();

                            // last settings has correct values, get structure based on this values
                            while (true)
                            {
                                // when i out of bound pass string.Empty
                                //  this will add new empty SubItem and array search will be stopped
                                splitStr = i < resultCascadeItemValues.Count ? resultCascadeItemValues[i] : string.Empty; 
                                // Each pass lists the subfolders of the path built so far. Example
                                // with choices [A, B]: it reads "/", "/A", then "/A/B"; there
                                // splitStr is empty, which matches no folder name unless a folder
                                // has an empty name, so that last picker is added unselected and
                                // the loop stops.
                                SubListItem cascadeItem = GetFilesStructure(settings, path);  
                                if (cascadeItem == null)
                                    break; // path does not exist
                                // A folder without subfolders adds no picker, so the cascade ends
                                // with the last folder that still has children.
                                if (cascadeItem.Values.Length == 0)
                                    break; // there is no more items in this path
                                resultCascadeItems.Add(cascadeItem);
                                // When the cached choice is no longer among the server folders,
                                // the picker is still added but keeps an empty Value, and later
                                // cached choices are dropped.
                                if (!cascadeItem.Values.Contains(splitStr))
                                    break; // cascade item does not contain current lastSettigns item value
                                cascadeItem.Value = splitStr;
                                // Avoids a double slash after the root: "/" plus "A" gives "/A",
                                // then "/A" plus "/" plus "B" gives "/A/B".
                                path = path + (path.EndsWith("/") ? "" : "/") + splitStr;
                                i++;
                            }
                            // Only the matching entry is updated; if even the root could not be
                            // read, the cascade is empty and this entry ends up with no pickers at
                            // all.
                            resultFirst.SubItems = resultCascadeItems.ToArray();
                        }
                    }
                }
                #endregion

                return result;
            }
            catch (Exception ex)
            {
                // Each overridden operation logs under its own tag and rethrows through
                // ObbenixException.FromException, so a failure is both recorded and passed on to
                // the caller.
                TzTypesSettings.LogException("MFilesProxy.GetFileSettings", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        /// <summary>
        /// Uploads into the folder resolved by InitData (fileSettings.ParentId) under the mask
        /// named by ListName, then stores the server id back on the settings as text so later calls
        /// can match it.
        /// </summary>
        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                EloProxySettings fileSettings = fileProxySettings as EloProxySettings;
                var value = System.IO.Path.GetFileNameWithoutExtension(targetFileName);
                Dictionary<string, string> fields = GetPropertyValues(fileSettings);
                InitData(settings, fileSettings);

                // SingleOrDefault throws if two masks share the name; a missing mask is reported
                // as an ArgumentNullException.
                EloMask mask = _masks.SingleOrDefault(m => m.OriginalName == fileSettings.ListName);
                if (mask == null)
                {
                    throw new ArgumentNullException("Mask");
                }

                EloFile file = _client.UploadFile(settings, localFilePath, fields, mask, fileSettings.ParentId);
                fileProxySettings.FileID = string.Format("{0}", file.Id);

                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("MFilesProxy.UploadFile", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            try
            {
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                EloProxySettings fileSettings = fileProxySettings as EloProxySettings;

                // A numeric FileID is used directly; otherwise the file is looked up and its id is
                // cached on the settings. For example, an empty FileID makes FindFile filter by
                // FileName instead.
                if (!int.TryParse(fileProxySettings.FileID, out int fileId))
                {
                    // fileprovider, which saved these settings to database, does not save fileId
                    // so, find mentioned file id by name
                    EloFile file = FindFile(settings, fileSettings);

                    // No match returns false instead of throwing; more than one match throws
                    // inside FindFile.
                    if (file == null)
                        return false;

                    fileId = file.Id;
                    fileProxySettings.FileID = string.Format("{0}", file.Id);
                }

                // Passing null only loads the masks; no path or parent id is resolved for a
                // metadata update.
                InitData(settings, null);
                EloMask mask = _masks.SingleOrDefault(m => m.OriginalName == fileSettings.ListName);
                if (mask == null)
                {
                    throw new ArgumentNullException("Mask");
                }

                EloProxySettings newFileSettings = newFileProxySettings as EloProxySettings;
                // The metadata comes from the new settings, while the file and mask were located
                // through the old ones.
                Dictionary<string, string> metadataDictionary = GetPropertyValues(newFileSettings);

                _client.UpdateMetadata(metadataDictionary, fileId, mask);

                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("MFilesProxy.ChangeFile", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        /// <summary>
        /// Deletes the single file that FindFile matches, and returns false when none matches.
        /// </summary>
        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                EloProxySettings fileSettings = fileProxySettings as EloProxySettings;

                EloFile file = FindFile(settings, fileSettings);
                if (file == null)
                    return false;

                _client.DeleteFile(settings, file.Id);

                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("MFilesProxy.DeleteFile", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                EloProxySettings fileSettings = fileProxySettings as EloProxySettings;

                EloFile file = FindFile(settings, fileSettings);
                if (file == null)
                    return false;

                // The stored ELO_FNAME metadata takes precedence over the server file name and
                // replaces the caller's targetFileName; for example, ELO_FNAME "report.pdf" is
                // saved as report.pdf inside localFolderPath.
                targetFileName = file.Metadata.Fields.ContainsKey("ELO_FNAME") ? file.Metadata.Fields["ELO_FNAME"] : file.Name;
                // The name comes from the server, so it is checked to stay inside localFolderPath
                // before anything is written.
                var localFilePath = CombineWithinFolder(localFolderPath, targetFileName);
                _client.DownloadFile(settings, localFilePath, file.Id);

                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("MFilesProxy.DownloadFile", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        /// <summary>
        /// Searches by the settings' non-empty field values and maps each hit to new settings that
        /// carry the same list identity and the file's own metadata.
        /// </summary>
        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            try
            {
                EloLoginSettings settings = generalSettings as EloLoginSettings;
                EloProxySettings fileSettings = fileProxySettings as EloProxySettings;
                InitData(settings, fileSettings);

                Dictionary<string, string> fileProperties = GetPropertyValues(fileSettings);
                return _client.FindFiles(settings, fileProperties).Select(f => CreateSettings(f, fileSettings)).ToArray();
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("MFilesProxy.FindFiles", ex);
                throw ObbenixException.FromException(ex);
            }
        }

        /// <summary>
        /// Joins folder and file name and returns the joined path, but throws if its full form does
        /// not start with the folder's full path plus a separator; the comparison ignores case.
        /// Example: folder "C:\out" with name "..\x.txt" resolves to "C:\x.txt", which lacks the
        /// prefix "C:\out\" and is rejected. A rooted file name makes Combine return it unchanged,
        /// so it passes only if it lies inside the folder. An empty folder resolves against the
        /// current directory.
        /// </summary>
        private static string CombineWithinFolder(string folderPath, string fileName)
        {
            string combined = System.IO.Path.Combine(folderPath, fileName);
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            // The trailing separator stops a sibling such as "C:\output" from counting as inside
            // "C:\out".
            string prefix = baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? baseFull : baseFull + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(combined);
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("File name points outside of the target folder: " + fileName);
            return combined;
        }

        /// <summary>
        /// Masks are loaded only on the first call, and later calls with other login settings reuse
        /// them.
        /// </summary>
        void InitData(EloLoginSettings settings, EloProxySettings fileSettings)
        {
            if (_masks == null)
            {
                _masks = _client.GetFileSettings(settings);
            }

            // Resolves the folder once per settings object, with a ParentId of 0 meaning
            // unresolved. The path is built from all non-empty picker values, skipping gaps, so A,
            // "", B gives "/A/B"; with no values it stays "".
            if (fileSettings != null && fileSettings.ParentId == 0)
            {
                string path = "";
                foreach (SubListItem item in fileSettings.SubItems)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        path += "/" + item.Value;
                    }
                }

                EloFilesStructure structure = _client.GetFilesStructure(settings, path, true);

                fileSettings.Path = path;
                // If the client returns no structure or no info, ParentId stays 0, so the lookup
                // repeats on the next call.
                fileSettings.ParentId = structure?.Info?.Id ?? 0;
            }
        }

        /// <summary>
        /// Searches by field values, then narrows the hits by FileID if it is set, otherwise by
        /// FileName if that is set; with neither, all hits count. Returns null on no match and
        /// throws on several, so callers act on at most one file.
        /// </summary>
        EloFile FindFile(EloLoginSettings settings, EloProxySettings fileSettings)
        {
            Dictionary<string, string> fileProperties = GetPropertyValues(fileSettings);
            List<EloFile> files = _client.FindFiles(settings, fileProperties);

            if (!string.IsNullOrEmpty(fileSettings.FileID))
                // cross fingers fileIds are always equal to server fileIds
                files = files.Where(f => f.Id.ToString() == fileSettings.FileID).ToList();
            else if (!string.IsNullOrEmpty(fileSettings.FileName))
                // not sure at all, that we want to search by filename
                files = files.Where(f => f.Name == fileSettings.FileName).ToList();

            if (files.Count == 0)
                return null;
            else if (files.Count > 1)
                throw new Exception("Found more than one file");
            else
                return files.First();
        }

        /// <summary>
        /// Returns a picker listing only the directory children of path with an empty selection, or
        /// null whenever the client throws. The Name uses the last path segment, so "/A/B" gives
        /// "Folder B" and "/" gives "Folder " with nothing after it.
        /// </summary>
        SubListItem GetFilesStructure(EloLoginSettings settings, string path)
        {
            try // while getting folders tree can throw exception if target path does not exist, and it happens
            {
                EloFilesStructure filesStructure = _client.GetFilesStructure(settings, path, true);
                string[] subfolders = filesStructure.Children.Where(c => c.IsDir).Select(c => c.Name).ToArray();
                SubListItem filesItem = new SubListItem()
                {
                    Name = "Folder " + System.IO.Path.GetFileName(path),
                    Value = string.Empty,
                    Values = subfolders,
                };
                return filesItem;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Keys the dictionary by FieldName, not FieldID. "&lt;IsNull&gt;" becomes EMPTY_VALUE,
        /// null or empty values are left out, and anything else is copied; two fields with the same
        /// FieldName make Add throw.
        /// </summary>
        Dictionary<string, string> GetPropertyValues(EloProxySettings fileSettings)
        {
            Dictionary<string, string> metadataDictionary = new Dictionary<string, string>();
            foreach (FieldValue val in fileSettings.FieldValues)
            {
                if (val.Value == "<IsNull>")
                {
                    // blank ListQuery value by default. Otherwise empty string must be provided
                    // see guide: https://def.elo.com/Communication/EloServer/2014/09/business-solutions-how-to-use-masks/

                    metadataDictionary.Add(val.FieldName, EMPTY_VALUE);
                    continue;
                }

                if (!string.IsNullOrEmpty(val.Value))
                {
                    metadataDictionary.Add(val.FieldName, val.Value);
                }
            }

            return metadataDictionary;
        }

        /// <summary>
        /// Builds result settings from a server file. The list identity comes from the query
        /// settings, the file name from ELO_FNAME if present, and the field values only from server
        /// metadata keys that also appear, ignoring case, among the query's FieldNames.
        /// </summary>
        EloProxySettings CreateSettings(EloFile eloFile, EloProxySettings fileSettings)
        {
            EloProxySettings proxySettings = new EloProxySettings()
            {
                ListName = fileSettings.ListName,
                ListID = fileSettings.ListID,
                FileName = eloFile.Name,
                FileID = string.Format("{0}", eloFile.Id)
            };

            if (eloFile.Metadata.Fields.ContainsKey("ELO_FNAME"))
            {
                proxySettings.FileName = eloFile.Metadata.Fields["ELO_FNAME"];
            }

            // With case-insensitive keys, server key "Title" matches query field "TITLE"; if two
            // query fields share a name, the later one overwrites the earlier.
            Dictionary<string, FieldValue> fieldValuesDictionary = new Dictionary<string, FieldValue>(StringComparer.OrdinalIgnoreCase);
            foreach (FieldValue v in fileSettings.FieldValues)
            {
                fieldValuesDictionary[v.FieldName] = v;
            }

            List<FieldValue> metadata = new List<FieldValue>();
            foreach (KeyValuePair<string, string> pair in eloFile.Metadata.Fields)
            {
                FieldValue fieldValue = new FieldValue()
                {
                    FieldName = pair.Key,
                    FieldType = "string",
                    Value = pair.Value
                };

                if (fieldValuesDictionary.TryGetValue(pair.Key, out FieldValue currentFV))
                {
                    // A nullable field holding EMPTY_VALUE is dropped, undoing the "<IsNull>"
                    // mapping done in GetPropertyValues.
                    if (currentFV.Nullable && pair.Value == EMPTY_VALUE)
                    {
                        // this value is empty with EMPTY_VALUE flag and we not need it in result
                    }
                    else
                    {
                        metadata.Add(fieldValue);
                    }
                }
            }

            // A file without a server modification date gets DateTime.MinValue, so it sorts as
            // oldest.
            proxySettings.ModifyDate = eloFile.DateModified.HasValue ? eloFile.DateModified.Value : DateTime.MinValue;
            proxySettings.FieldValues = metadata;
            return proxySettings;
        }
    }
}
