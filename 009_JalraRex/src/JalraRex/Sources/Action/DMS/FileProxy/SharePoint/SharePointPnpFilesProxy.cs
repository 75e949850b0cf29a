/*
 * Connects to a SharePoint site through PnP Core and treats its document libraries as a file
 * store. It can list libraries and their editable columns, find files by column values, and
 * upload, download, delete, rename or update column values. The constructor fetches one access
 * token from a token source chosen by the auth type and builds a single PnPContext that every
 * later call shares until OnDispose releases it. Column values travel as FieldValue entries keyed
 * by internal name and are converted to and from text, with "<IsNull>" marking an empty value.
 * Download, delete and change act on the first item returned by the three-argument FindFiles
 * overload.
 */
using PnP.Core.Auth;
using PnP.Core.Model.SharePoint;
using PnP.Core.QueryModel;
using PnP.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using IxtaVik;
using JalraRex.Action.DMS.FileProxy.SharePoint.Pnp.TokenSources;
using RenvaVex;
using TelbeNix;

namespace JalraRex.Action.DMS.FileProxy.SharePoint
{
    internal partial class SharePointPnpFilesProxy : FilesProxy
    {
        /// <summary>
        /// Created once in the constructor and used for every list, field and file call; disposed
        /// in OnDispose.
        /// </summary>
        private readonly PnPContext _pnpContext;

        /// <summary>
        /// Internal name of the Modified column; GetFileSettings forces its ReadOnly flag to false.
        /// </summary>
        private const string modifiedColumnName = "Modified";
        private const string fileNameColumnName = "FileLeafRef";

        /// <summary>
        /// Internal names that IsSystemField uses to keep columns out of GetFileSettings; static,
        /// so shared by all instances.
        /// </summary>
        private static HashSet<string> _systemFieldNames;
        /// <summary>
        /// Column kinds whose values FindFiles reports and FillFieldValues writes; IsSupported
        /// skips any other kind.
        /// </summary>
        private static FieldType[] _supportedTypes = new FieldType[]
            {
                FieldType.Boolean,
                FieldType.Currency,
                FieldType.Choice,
                FieldType.DateTime,
                FieldType.Lookup,
                FieldType.Note,
                FieldType.Number,
                FieldType.Text,
                FieldType.URL,
                FieldType.User
            };

        /// <summary>
        /// Used for dates read from items and for CAML date filters; the trailing Z is copied as a
        /// literal character, so the clock time is written as is, with no conversion to UTC.
        /// </summary>
        private const string _dateFormat = "yyyy-MM-ddTHH:mm:ssZ";


        /// <summary>
        /// Casts the settings to SharePointLoginSettings, picks a token source by AuthType, fetches
        /// one access token synchronously and hands it to a PnP context factory whose
        /// authentication provider returns that same token for every request.
        /// </summary>
        public SharePointPnpFilesProxy(ISettings generalSettings, INetClient netClient)
            : base(generalSettings)
        {
            SharePointLoginSettings setting = generalSettings as SharePointLoginSettings;
            ITokenSource tokenSource;

            switch (setting.AuthType)
            {
                case SharePointConnectionAuthType.OnPremiseWithAppProvider:
                    // OnPremiseWithAppProvider is rejected the same way as an unknown value.
                    throw new ObbenixException(string.Format("Unsupporte auth type {0}", setting.AuthType));
                case SharePointConnectionAuthType.InteractiveUser:
                    tokenSource = new UserCredentilasTokenSource(setting);
                    break;
                case SharePointConnectionAuthType.DeviceCode:
                    tokenSource = new DeviceCodeTokenSource(setting, netClient);
                    break;
                case SharePointConnectionAuthType.Certificate:
                    tokenSource = new CertificateTokenSource(setting);
                    break;
                case SharePointConnectionAuthType.AppAuth:
                    tokenSource = new InteractiveTokenSource(setting, netClient);
                    break;
                default:
                    throw new ObbenixException(string.Format("Unsupporte auth type {0}", setting.AuthType));
            }

            // Blocks until the token arrives; if fetching it throws, construction fails with that
            // exception.
            string token = tokenSource.GetAccessToken().GetAwaiter().GetResult();
            
            var serviceProvider = new ServiceCollection()

                .AddPnPContextFactory(options =>
                {
                    // GraphFirst lets PnP prefer the Microsoft Graph API over SharePoint REST
                    // where it can.
                    options.GraphFirst = setting.UseGraphApi;
                    // The lambda ignores both resource arguments and returns the token captured
                    // above.
                    options.DefaultAuthenticationProvider = new ExternalAuthenticationProvider((resource, resourcesUri) => { return token; });
                })

                .BuildServiceProvider();

            var pnpContextFactory = serviceProvider.GetRequiredService<IPnPContextFactory>();

            // The context is bound to the site URL in Server, and all lists are resolved against
            // its Web.
            _pnpContext = pnpContextFactory.Create(new Uri(setting.Server));
        }

        /// <summary>
        /// Builds one settings object per visible, non-catalog document library. Each lists every
        /// writable, visible, non-system column as a FieldValue with its display title, internal
        /// name and a .NET type name from GetFieldType.
        /// </summary>
        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            var selectedLists = _pnpContext.Web.Lists.Where(l => l.TemplateType == ListTemplateType.DocumentLibrary && l.Hidden == false && l.IsCatalog == false);

            List<IFileProxySettings> result = new List<IFileProxySettings>();

            foreach (var list in selectedLists)
            {
                // Loads only the column properties that the filter and FieldValue need, once per
                // library.
                var fields = list.Fields.QueryProperties(f => f.InternalName, f => f.Title, f => f.TypeAsString, f => f.Hidden, f => f.ReadOnlyField, f => f.FieldTypeKind).ToList();

                SharePointFilesProxySettings setting = new SharePointFilesProxySettings();
                result.Add(setting);

                setting.ListName = list.Title;
                setting.ListID = list.Id.ToString();

                foreach (var field in fields)
                {
                    if (!field.ReadOnlyField && !field.Hidden && !IsSystemField(field))
                    {
                        // The if above already excludes hidden and read-only columns, so ReadOnly
                        // comes out true only for Title and false for Modified and every other
                        // column that passes.
                        setting.FieldValues.Add(new FieldValue
                        {
                            FieldName = field.Title,
                            FieldID = field.InternalName,
                            FieldType = GetFieldType(field),
                            ReadOnly = field.InternalName == modifiedColumnName ? false : field.InternalName == "Title" ? true : field.Hidden || field.ReadOnlyField
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns one settings object per matching item. Each carries the list identity, file
        /// name, modified time, the item's values limited to the columns named in the incoming
        /// settings, and the item ID. An empty targetFileName falls back to the settings' FileName.
        /// </summary>
        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            List<IFileProxySettings> result = new List<IFileProxySettings>();

            SharePointFilesProxySettings settings = fileProxySettings as SharePointFilesProxySettings;
            // Keys are FieldID, or FieldName when FieldID is null, compared case-insensitively;
            // ToDictionary throws if two entries give the same key ignoring case.
            var fieldNames = settings.FieldValues
                                     .Select(x => x.FieldID ?? x.FieldName)
                                     .ToDictionary(x => x,
                                                   StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(targetFileName))
                targetFileName = settings.FileName;

            var files = FindFiles(targetFileName, settings, generalSettings as SharePointLoginSettings);

            foreach (var item in files)
            {
                SharePointFilesProxySettings rs = new SharePointFilesProxySettings();
                rs.ListName = settings.ListName;
                rs.ListID = settings.ListID;

                rs.FileName = item.File.Name;
                rs.ModifyDate = item.File.TimeLastModified;

                foreach (KeyValuePair<string, object> value in item.Values)
                {
                    object v = value.Value;
                    // Only values of requested columns are copied; IFieldValue wrappers of
                    // unsupported kinds are dropped, while plain values pass.
                    if (v != null && IsSupported(v) && fieldNames.ContainsKey(value.Key))
                    {
                        // Formatting with {0} yields the value's ToString text; blank text and the
                        // "<IsNull>" marker are not reported.
                        string s = string.Format("{0}", v);

                        if (!string.IsNullOrWhiteSpace(s) && s != "<IsNull>")
                        {
                            // Dates are rewritten with _dateFormat, so callers get a fixed text
                            // form instead of culture-dependent ToString output.
                            if (v.GetType().Equals(typeof(DateTime)))
                            {
                                var date = (DateTime)v;
                                s = date.ToString(_dateFormat);
                            }

                            // Only FieldName and Value are set, so the key is the item's internal
                            // column name.
                            rs.FieldValues.Add(new FieldValue
                            {
                                FieldName = value.Key,
                                Value = s
                            });
                        }
                    }
                }

                // ID is added after the column values so callers can address this item again;
                // IsMatch handles the key ID specially.
                rs.FieldValues.Add(new FieldValue("ID", item.Id.ToString()));
                result.Add(rs);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Values implementing IFieldValue are checked against _supportedTypes by their field's
        /// kind; any other non-null object, such as a string, number or DateTime, is accepted.
        /// </summary>
        private bool IsSupported(object v)
        {
            if (v is IFieldValue fieldValue)
            {
                return IsSupported(fieldValue.Field.FieldTypeKind);
            }
            return true;
        }

        private bool IsSupported(FieldType type) => _supportedTypes.Contains(type);

        /// <summary>
        /// Resolves the list by ListID, uploads the local file into its root folder, writes any
        /// supplied column values, then reads back the item ID. That ID is appended to the passed
        /// settings, so the caller's object is changed. Returns true unless something throws.
        /// </summary>
        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = fileProxySettings as SharePointFilesProxySettings;
            var sharepointList = GetList(settings);
            if (sharepointList == null)
            {
                var name = settings?.ListName ?? settings?.ListID ?? "(unknown)";
                throw new ObbenixException($"SharePoint list '{name}' was not found. Upload aborted.");
            }
            using (var stream = System.IO.File.OpenRead(localFilePath))
            {
                // Path.GetFileName drops any folder part, e.g. "docs/a.pdf" becomes "a.pdf", so
                // the file always lands in the root folder.
                var file = sharepointList.RootFolder.Files.Add(Path.GetFileName(targetFileName), stream);

                if (settings.FieldValues.Count > 0)
                {
                    // FillFieldValues only sets values on the item; Update then saves them.
                    FillFieldValues(file, settings);
                    file.ListItemAllFields.Update();
                }

                // Loads just Id so the ID entry holds the server-assigned item number.
                file.ListItemAllFields.Load(p => p.Id);
                settings.FieldValues.Add(new FieldValue("ID", file.ListItemAllFields.Id.ToString()));
            }
            return true;
        }

        /// <summary>
        /// Saves the first matching item into localFolderPath under its server file name, not
        /// targetFileName, overwriting a local file of that name. Returns false when nothing
        /// matches.
        /// </summary>
        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = fileProxySettings as SharePointFilesProxySettings;

            if (string.IsNullOrEmpty(targetFileName))
                targetFileName = settings.FileName;

            var listItems = FindFiles(targetFileName, settings, generalSettings as SharePointLoginSettings);

            if (listItems.Count == 0)
            {
                return false;
            }

            var item = listItems[0];

            using (var stream = System.IO.File.Create(Path.Combine(localFolderPath, item.File.Name)))
            {
                // GetContent returns the file body as a stream, which is copied into the local
                // file.
                item.File.GetContent().CopyTo(stream);
            }

            return true;
        }

        /// <summary>
        /// Deletes only the first matching item; unlike DownloadFile, an empty targetFileName is
        /// passed to the search unchanged.
        /// </summary>
        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = fileProxySettings as SharePointFilesProxySettings;

            var listItems = FindFiles(targetFileName, settings, generalSettings as SharePointLoginSettings);

            if (listItems.Count == 0)
            {
                return false;
            }

            listItems[0].Delete();

            return true;
        }

        /// <summary>
        /// Finds the file with the old settings, then applies column values from
        /// newFileProxySettings and a possible rename. Both are queued in the context's batch and
        /// sent together by Execute.
        /// </summary>
        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            var settings = fileProxySettings as SharePointFilesProxySettings;
            var newSettings = newFileProxySettings as SharePointFilesProxySettings;

            var listItems = FindFiles(targetFileName, settings, generalSettings as SharePointLoginSettings);

            if (listItems.Count == 0)
            {
                return false;
            }

            var item = listItems[0];

            // Update fields in batch to avoid N sequential round-trips.
            if (newSettings.FieldValues.Count > 0)
            {
                FillFieldValues(item.File, newSettings);
                item.File.ListItemAllFields.UpdateBatch();
            }

            // Renames only when the new name differs from the search name and from the current
            // server name; string.Compare here is culture-sensitive and case-sensitive.
            if (targetFileName != newFileName && string.Compare(item.File.Name, newFileName) != 0)
            {
                // Only queued; nothing moves until Execute runs.
                item.File.MoveToBatch(newFileName);
            }
            
            // Sends the queued field update and move in one batch.
            _pnpContext.Execute();
            return true;
        }

        /// <summary>
        /// Tests an item against every FieldValue with a non-blank Value, and all must match as
        /// trimmed, case-insensitive text; null or empty settings match any item. The key ID
        /// compares against item.Id, and other keys are looked up exactly, then case-insensitively.
        /// Lookup and user values are reduced to their display text, and URL values to their
        /// address.
        /// </summary>
        private bool IsMatch(IListItem item, SharePointFilesProxySettings settings)
        {
            if (settings.FieldValues == null || settings.FieldValues.Count == 0)
            {
                return true;
            }

            foreach (var fieldValue in settings.FieldValues)
            {
                if (!string.IsNullOrWhiteSpace(fieldValue.Value))
                {
                    var key = fieldValue.FieldID ?? fieldValue.FieldName;

                    object itemValue = null;
                    
                    if (string.Equals(key,"ID",StringComparison.OrdinalIgnoreCase))
                    {
                        itemValue =item.Id;
                    }
                    else
                    
                    if (item.Values.ContainsKey(key))
                    {
                        itemValue = item.Values[key];
                    }
                    else
                    {
                        // Fallback: look the key up case-insensitively
                        var matchKey = item.Values.Keys.FirstOrDefault(s => string.Equals(s, key, StringComparison.OrdinalIgnoreCase));
                        if (matchKey != null)
                        {
                            itemValue = item.Values[matchKey];
                        }
                    }

                    // Normalize lookup/user fields so they compare by their display value.
                    if (itemValue is IFieldLookupValue lookupValue)
                    {
                        itemValue = lookupValue.LookupValue;
                    }
                    else if (itemValue is IFieldUserValue userValue)
                    {
                        itemValue = userValue.LookupValue;
                    }
                    else if (itemValue is IFieldUrlValue urlValue)
                    {
                        itemValue = urlValue.Url;
                    }
                    // A missing or null column becomes "<IsNull>", so a filter value of "<IsNull>"
                    // matches it. Example: Status="draft" matches an item whose Status is " Draft
                    // ".
                    string value = itemValue == null ? "<IsNull>" : itemValue.ToString();

                    if (fieldValue.FieldType == typeof(DateTime).FullName && itemValue is DateTime compareValueDateTime)
                    {
                    }
                    else
                    
                    if (!string.Equals(value?.Trim(), fieldValue.Value?.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Produces a CAML view that searches all subfolders and returns up to ListPageSize rows by
        /// ascending ID. A positive lastId adds ID &gt; lastId so the next page starts after the
        /// last item seen; e.g. lastId 200 with filter F gives &lt;And&gt;F, Gt ID 200&lt;/And&gt;.
        /// With lastId 0 the Where holds queryFields alone, which may be empty.
        /// </summary>
        private string BuildCamlQueryWithPaging(string viewFields, string queryFields, int lastId, SharePointLoginSettings generalSettings)
        {
            string package = queryFields;

            if (lastId > 0)
            {
                string idFilter = $"<Gt><FieldRef Name='ID'/><Value Type='Counter'>{lastId}</Value></Gt>";
                if (!string.IsNullOrWhiteSpace(queryFields))
                {
                    package = $@"<And>
                      {queryFields}
                      {idFilter}
                    </And>";
                }
                else
                {
                    package = idFilter;
                }
            }
            return $@"<View Scope='RecursiveAll'>
                    <ViewFields>
                    {viewFields}
                    </ViewFields>
                    <Query>
                      <Where>
                      {package}
                      </Where>
                      <OrderBy>
                        <FieldRef Name='ID' Ascending='TRUE'/>
                      </OrderBy>
                    </Query>
                    <RowLimit>{generalSettings.ListPageSize}</RowLimit>
                  </View>";
        }

        /// <summary>
        /// One FieldRef per internal name, separated by newlines, for the ViewFields section; names
        /// are inserted without escaping.
        /// </summary>
        private string GetViewFileds(IEnumerable<string> fields)
        {
            return string.Join(Environment.NewLine, fields.Select(x => $"<FieldRef Name='{x}' />"));
        }
        /// <summary>
        /// Turns one FieldValue into a CAML comparison. Blank values and DateTime columns return an
        /// empty string, so they add no condition. The column is matched by internal name, and
        /// SingleOrDefault throws if two columns share it.
        /// </summary>
        private string GetCamlExpression(FieldValue fieldValue, IEnumerable<IField> fields)
        {
            if (string.IsNullOrWhiteSpace(fieldValue.Value))
            {
                return string.Empty;
            }

            string fieldName = fieldValue.FieldID == null ? fieldValue.FieldName : fieldValue.FieldID;

            var listField = fields.SingleOrDefault(x => x.InternalName == fieldName);

            string operation = GetOperation(fieldValue.FilterCondition);

            string valueType = GetValueType(fieldValue, listField);

            string stringValue = GetStringValue(fieldValue, listField);

            if(listField != null && listField.FieldTypeKind == FieldType.DateTime)
            {
                return string.Empty;
            }
            return GetCamlExpression(fieldName, stringValue, operation, valueType);
        }
        /// <summary>
        /// The "&lt;IsNull&gt;" marker becomes an IsNull test, and other values are XML-escaped.
        /// Example: Title, "A&amp;B", Eq, Type='Text' gives &lt;Eq&gt; &lt;FieldRef
        /// Name='Title'/&gt;&lt;Value Type='Text'&gt;A&amp;amp;B&lt;/Value&gt; &lt;/Eq&gt;.
        /// </summary>
        private string GetCamlExpression(string fieldName, string value, string operation, string valueTypeString)
        {
            if (value == "<IsNull>")
            {
                return @"<IsNull> <FieldRef Name='" + fieldName + @"'/></IsNull>" + Environment.NewLine;
            }

            return @"<" + operation + @"> <FieldRef Name='" + fieldName + @"'/><Value " + valueTypeString + @">" + System.Security.SecurityElement.Escape(value) + @"</Value> </" + operation + ">" + Environment.NewLine;
        }
        /// <summary>
        /// Copies each FieldValue into the file's list item, converting the text by column kind. It
        /// only sets values locally and leaves saving to the caller. A key that names no column
        /// leaves listField null, and reading its kind then throws.
        /// </summary>
        private void FillFieldValues(IFile file, SharePointFilesProxySettings fileSettings)
        {
            var sharepointList = GetList(fileSettings);
            if (sharepointList == null)
            {
                var name = fileSettings?.ListName ?? fileSettings?.ListID ?? "(unknown)";
                throw new ObbenixException($"SharePoint list '{name}' was not found. Field population aborted.");
            }
            var fields = sharepointList.Fields;

            var listFields = new List<IField>();

            foreach (var f in fields)
            {
                listFields.Add(f);
            }

            foreach (FieldValue fv in fileSettings.FieldValues)
            {
                var listField = listFields.Where(f => f.InternalName == (fv.FieldID ?? fv.FieldName)).SingleOrDefault();
                if (IsSupported(listField.FieldTypeKind))
                {
                    if (listField.FieldTypeKind == FieldType.Boolean)
                    {
                        if (!string.IsNullOrWhiteSpace(fv.Value))
                        {
                            // Text goes through ParseToBoolean; blank text leaves the column
                            // unchanged.
                            file.ListItemAllFields[listField.InternalName] = ParseToBoolean(fv.Value);
                        }
                    }
                    else if (listField.FieldTypeKind == FieldType.Currency)
                    {
                        double f;
                        // Blank or unparsable text leaves the column unchanged; double.TryParse
                        // uses the current culture.
                        if (!string.IsNullOrWhiteSpace(fv.Value) && double.TryParse(fv.Value, out f))
                        {
                            file.ListItemAllFields[listField.InternalName] = f;
                        }
                    }
                    else if (listField.FieldTypeKind == FieldType.Number)
                    {
                        // "<IsNull>" clears a number; blank or unparsable text leaves it
                        // unchanged.
                        if (fv.Value == "<IsNull>")
                        {
                            file.ListItemAllFields[listField.InternalName] = null;
                        }
                        else
                        {
                            double i;
                            if (!string.IsNullOrWhiteSpace(fv.Value) && double.TryParse(fv.Value, out i))
                            {
                                file.ListItemAllFields[listField.InternalName] = i;
                            }
                        }
                    }
                    else if (listField.FieldTypeKind == FieldType.DateTime)
                    {
                       
                        DateTime dt;
                        // DateTime.MinValue and TzDataColumn.SqlMinDateTime count as empty and are
                        // not written.
                        if (!string.IsNullOrWhiteSpace(fv.Value) && DateTime.TryParse(fv.Value, out dt)
                            && dt != DateTime.MinValue && dt != TzDataColumn.SqlMinDateTime)
                        {
                            file.ListItemAllFields[listField.InternalName] = dt;
                        }
                    }
                    else if (listField.FieldTypeKind == FieldType.URL)
                    {
                        // URL and text-like columns get an empty string for "<IsNull>" and the raw
                        // text otherwise, including blank text.
                        file.ListItemAllFields[listField.InternalName] = fv.Value == "<IsNull>" ? string.Empty : fv.Value;
                    }
                    else
                    {
                        file.ListItemAllFields[listField.InternalName] = fv.Value == "<IsNull>" ? string.Empty : fv.Value;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares value text for a CAML filter. Dates are reformatted with _dateFormat and
        /// booleans become 1 or 0; everything else, "&lt;IsNull&gt;" included, passes through
        /// unchanged. DateTime.Parse throws on text it cannot read.
        /// </summary>
        private string GetStringValue(FieldValue fv, IField listField)
        {
            if (listField == null)
            {
                return fv.Value == "<IsNull>" ? "<IsNull>" : fv.Value;
            }

            if (listField != null && listField.FieldTypeKind == FieldType.DateTime && fv.Value != "<IsNull>")
            {
                return DateTime.Parse(fv.Value).ToString(_dateFormat);
            }

            if (listField != null && listField.FieldTypeKind == FieldType.Boolean)
            {
                return ParseToBoolean(fv.Value) ? "1" : "0";
            }

            
                return fv.Value == "<IsNull>" ? "<IsNull>" : fv.Value;
        }
        /// <summary>
        /// Accepts true or false in any case, plus 1; blank text, 0 and anything else give false.
        /// Example: " TRUE " gives true, "yes" gives false.
        /// </summary>
        public static bool ParseToBoolean(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            input = input.Trim().ToLower();

            if (Boolean.TryParse(input, out var result))
            {
                return result;
            }

            // Checks "1" && "0"
            if (input == "1")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Maps a column kind to the .NET type name kept in FieldValue.FieldType: Boolean,
        /// DateTime, and decimal for Integer, Number and Currency. Every other kind falls through
        /// to System.String.
        /// </summary>
        private string GetFieldType(IField field)
        {
            switch (field.FieldTypeKind)
            {
                case FieldType.Invalid:
                    break;
                case FieldType.Boolean:
                    {
                        return typeof(System.Boolean).FullName;
                    }
                case FieldType.DateTime:
                    {
                        return typeof(DateTime).FullName;
                    }
                case FieldType.Integer:
                case FieldType.Number:
                case FieldType.Currency:
                    {
                        return typeof(decimal).FullName;
                    }
                case FieldType.Text:
                case FieldType.Note:
                case FieldType.MultiChoice:
                case FieldType.Choice:
                    break;
                case FieldType.Lookup:
                    break;
                case FieldType.URL:
                    break;
                case FieldType.Calculated:
                    break;
                case FieldType.File:
                    break;
                case FieldType.Attachments:
                    break;
                case FieldType.User:
                    break;
                case FieldType.Recurrence:
                    break;
                case FieldType.CrossProjectLink:
                    break;
                case FieldType.ModStat:
                    break;
                case FieldType.Error:
                    break;
                case FieldType.ContentTypeId:
                    break;
                case FieldType.PageSeparator:
                    break;
                case FieldType.ThreadIndex:
                    break;
                case FieldType.WorkflowStatus:
                    break;
                case FieldType.AllDayEvent:
                    break;
                case FieldType.WorkflowEventType:
                    break;
                case FieldType.Geolocation:
                    break;
                default:
                    break;
            }
            return typeof(System.String).FullName;
        }
        /// <summary>
        /// Maps the filter condition to a CAML operator element; anything other than eq, ge, le and
        /// ne becomes Eq.
        /// </summary>
        private string GetOperation(FilterEnum flt)
        {
            switch (flt)
            {
                case FilterEnum.eq:
                    return "Eq";
                case FilterEnum.ge:
                    return "Geq";
                case FilterEnum.le:
                    return "Leq";
                case FilterEnum.ne:
                    return "Neq";
                default:
                    break;
            }
            return "Eq";
        }
        /// <summary>
        /// Builds the Type attribute of a CAML Value from the FieldValue alone, for when the list
        /// has no matching column. It gives Text when no type is set, and a date-only DateTime
        /// compared in storage time zone. Decimal gives Number, bool gives Boolean, and anything
        /// else gives Text.
        /// </summary>
        private string GetValueType(FieldValue field)
        {
            if (field.FieldType == null)
            {
                return "Type='Text'";
            }

            if (field.Type.Equals(typeof(DateTime)))
            {
                return "Type='DateTime' IncludeTimeValue='FALSE' StorageTZ='TRUE'";
            }

            if (field.Type.Equals(typeof(decimal)))
            {
                return "Type='Number'";
            }

            if (field.Type.Equals(typeof(bool)))
            {
                return "Type='Boolean'";
            }

            return "Type='Text'";
        }

        /// <summary>
        /// With a known column, the attribute comes from its TypeAsString, e.g. a Number column
        /// gives Type='Number'; DateTime columns compare dates only.
        /// </summary>
        private string GetValueType(FieldValue field, IField listField)
        {
            if (listField == null)
            {
                return GetValueType(field);
            }

            if (listField.TypeAsString == "DateTime")
            {
                return "Type='DateTime' IncludeTimeValue='FALSE'";
            }

            return $"Type='{listField.TypeAsString}'";
        }

        private bool IsSystemField(IField field)
        {
            return _systemFieldNames.Contains(field.InternalName);
        }


        /// <summary>
        /// Releases the shared context before the base cleanup runs.
        /// </summary>
        protected override void OnDispose()
        {
            _pnpContext.Dispose();

            base.OnDispose();
        }

        /// <summary>
        /// Resolves by ListID only; ListName appears only in error messages.
        /// </summary>
        private IList GetList(SharePointFilesProxySettings settings) => GetList(settings.ListID);

        /// <summary>
        /// A GUID string selects the list by ID, and any other text selects it by title.
        /// </summary>
        private IList GetList(string nameOrId)
        {
            if (Guid.TryParse(nameOrId, out var id))
            {
                return _pnpContext.Web.Lists.GetById(id);
            }

            return _pnpContext.Web.Lists.GetByTitle(nameOrId);
        }
    }
}
