/*
 * Connects the generic FilesProxy operations (find, upload, download, change, delete and listing
 * settings) to an M-Files vault through an MFWSClientEx REST client. Each public operation first
 * calls InitClient with the settings for that call, and InitClient loads the vault's property
 * definitions into this instance once. FindFiles turns the settings' FieldValues into search
 * conditions and caches every object version it returns in _dictObjects under its GUID.
 * ChangeFile, DeleteFile and DownloadFile use that cache when FileID hits it; otherwise they
 * search again and require exactly one match. Errors are logged and rethrown through
 * ObbenixException.FromException.
 */
using MFaaP.MFWSClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
  public class MFilesProxy : FilesProxy
  {
    /// <summary>
    /// Marker values stored in FieldValue.FieldType for lookup properties. GetFieldType produces
    /// them and GetCondition compares against them, so they must stay equal in both places.
    /// </summary>
    public const String LOOKUP_TYPE_NAME = "Lookup";
    public const String MULTI_SELECT_LOOKUP_TYPE_NAME = "MultiSelectLookup";
    /// <summary>
    /// Data types offered by GetFieldSettings outside debug mode. It is filled once in the static
    /// constructor and only read afterwards.
    /// </summary>
    private static readonly HashSet<MFDataType> _work_Types = new HashSet<MFDataType>();

    /// <summary>
    /// Runs once, when the type is first used. It deletes any existing ObbenixMFiles.log in the log
    /// directory and then fills _work_Types.
    /// </summary>
    static MFilesProxy()
    {
      var path = Path.Combine(TzTypesSettings.LogDirectory, "ObbenixMFiles.log");
      if (File.Exists(path))
      {
        TzUtils.DeleteFile(path, false);
      }

      _work_Types.Add(MFDataType.MFDatatypeText);
      _work_Types.Add(MFDataType.MFDatatypeMultiSelectLookup);
      _work_Types.Add(MFDataType.MFDatatypeBoolean);
      _work_Types.Add(MFDataType.MFDatatypeDate);
      _work_Types.Add(MFDataType.MFDatatypeTime);
      _work_Types.Add(MFDataType.MFDatatypeTimestamp);
      _work_Types.Add(MFDataType.MFDatatypeFloating);
      _work_Types.Add(MFDataType.MFDatatypeInteger);
      _work_Types.Add(MFDataType.MFDatatypeInteger64);
      _work_Types.Add(MFDataType.MFDatatypeLookup);
      _work_Types.Add(MFDataType.MFDatatypeMultiLineText);
    }

    /// <summary>
    /// Every operation calls this on entry and again in its finally block, so each call produces a
    /// matching pair of entries, including when it fails.
    /// </summary>
    public static void Log(String text)
    {
      TzTypesSettings.LogMessage("MFILES", text, 3);
    }

    private MFWSClientEx _client;
    /// <summary>
    /// Property definitions of the vault, loaded lazily by the first InitClient and never refreshed
    /// for the lifetime of this instance.
    /// </summary>
    private List<MFaaP.MFWSClient.PropertyDef> _properties;
    /// <summary>
    /// Maps a property ID, as a decimal string, to the property name. FillFieldIds uses it to
    /// recognise a FieldName that actually holds an ID.
    /// </summary>
    private Dictionary<string, string> _dictProperties;
    /// <summary>
    /// Object versions found by FindFiles, keyed by ObjectGUID and compared case-insensitively, so
    /// later calls can reuse them by FileID without searching again.
    /// </summary>
    private Dictionary<string, MFaaP.MFWSClient.ObjectVersion> _dictObjects = new Dictionary<string, MFaaP.MFWSClient.ObjectVersion>(StringComparer.OrdinalIgnoreCase);

    public MFilesProxy(ISettings generalSettings, INetClient netClient) : base(generalSettings)
    {
      this.EnableLogging = TzTypesSettings.isDebugMode;

      // The cast uses 'as', so settings of any other type reach the client as null.
      _client = new MFWSClientEx(generalSettings as MFilesLoginSettings);
    }

    /// <summary>
    /// Finds the target object, then writes property values from newFileProxySettings onto it.
    /// Returns false when nothing matches and throws when several objects match.
    /// </summary>
    public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
    {
      try
      {
        Log("ChangeFile - fileName: " + (targetFileName ?? newFileName));

        var sourceSettings = fileProxySettings as MFilesProxySettings;
        InitClient(sourceSettings);

        ObjectVersion targetObject;
        // An empty FileID, or one FindFiles never returned, falls back to a fresh search with the
        // same settings.
        if (String.IsNullOrEmpty(sourceSettings.FileID) || !_dictObjects.TryGetValue(sourceSettings.FileID, out targetObject))
        {
          var targetFiles = this.FindFiles(targetFileName, generalSettings, fileProxySettings, netClient);
          if (!string.IsNullOrEmpty(fileProxySettings.FileName))
          {
            // Exact, case-sensitive match against the FileName that FindFiles builds, which is
            // name.extension or the object title.
            targetFiles = targetFiles.Where(f => f.FileName == fileProxySettings.FileName).ToArray();
          }
          if (targetFiles.Length == 0)
          {
            return false;
          }
          else if (targetFiles.Length > 1)
          {
            // Ambiguity is an error rather than a silent choice, so the wrong object is never
            // modified. The catch below wraps this exception.
            throw new Exception("Found more than one file");
          }
          targetObject = (targetFiles[0] as MFilesProxyObjectSettings).ObjectVersion;
        }

        var newSettings = newFileProxySettings as MFilesProxySettings;
        // Only fields of the new settings with a resolvable FieldID are sent. Unknown IDs or
        // invalid lookup names throw inside GetPropertyValues.
        var properties = GetPropertyValues(newSettings);
        _client.ObjectPropertyOperations.SetProperties(targetObject.ObjVer, properties.ToArray());

        return true;
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.ChangeFile", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("ChangeFile");
      }
    }

    /// <summary>
    /// Resolves the target object the same way ChangeFile does, then calls DestroyObject on it.
    /// </summary>
    public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      try
      {
        Log("DeleteFile - ");

        var sourceSettings = fileProxySettings as MFilesProxySettings;
        InitClient(sourceSettings);

        ObjectVersion targetObject;
        if (String.IsNullOrEmpty(sourceSettings.FileID) || !_dictObjects.TryGetValue(sourceSettings.FileID, out targetObject))
        {
          var targetFiles = this.FindFiles(targetFileName, generalSettings, fileProxySettings, netClient);
          if (!string.IsNullOrEmpty(fileProxySettings.FileName))
          {
            targetFiles = targetFiles.Where(f => f.FileName == fileProxySettings.FileName).ToArray();
          }
          if (targetFiles.Length == 0)
          {
            return false;
          }
          else if (targetFiles.Length > 1)
          {
            throw new Exception("Found more than one file");
          }
          targetObject = (targetFiles[0] as MFilesProxyObjectSettings).ObjectVersion;
        }

        _client.ObjectOperations.DestroyObject(targetObject.ObjVer, true);
        return true;
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.DeleteFile", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("DeleteFile");
      }
    }

    /// <summary>
    /// Resolves the target object the same way ChangeFile does and downloads its first file into
    /// localFolderPath.
    /// </summary>
    public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      try
      {
        Log("DownloadFile - ");

        var sourceSettings = fileProxySettings as MFilesProxySettings;
        InitClient(sourceSettings);

        ObjectVersion targetObject;
        if (String.IsNullOrEmpty(sourceSettings.FileID) || !_dictObjects.TryGetValue(sourceSettings.FileID, out targetObject))
        {
          var targetFiles = this.FindFiles(targetFileName, generalSettings, fileProxySettings, netClient);
          if (!string.IsNullOrEmpty(fileProxySettings.FileName))
          {
            targetFiles = targetFiles.Where(f => f.FileName == fileProxySettings.FileName).ToArray();
          }
          if (targetFiles.Length == 0)
          {
            return false;
          }
          else if (targetFiles.Length > 1)
          {
            throw new Exception("Found more than one file");
          }
          targetObject = (targetFiles[0] as MFilesProxyObjectSettings).ObjectVersion;
        }

        // Only the first file is taken. An object with no files raises an error instead of
        // returning false.
        var file = targetObject.Files.FirstOrDefault();
        if (file == null)
        {
          throw new Exception("Document has no file");
        }

        // The incoming targetFileName is replaced by the stored name; for example, name "Report"
        // and extension "pdf" give "Report.pdf" inside localFolderPath.
        targetFileName = file.Name + "." + file.Extension;
        var fileNamePath = Path.Combine(localFolderPath, targetFileName);
        _client.ObjectFileOperations.DownloadFile(targetObject.ObjVer, file.AsFileVer(), fileNamePath);
        return true;
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.DownloadFile", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("DownloadFile");
      }
    }

    /// <summary>
    /// Searches the current class using the non-empty FieldValues as filters. It returns one
    /// MFilesProxyObjectSettings per hit, carrying the requested field values and a modification
    /// date.
    /// </summary>
    public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      try
      {
        Log("FindFiles");
        List<IFileProxySettings> files = new List<IFileProxySettings>();

        var sourceSettings = fileProxySettings as MFilesProxySettings;
        InitClient(sourceSettings);

        // This must run before the loop below, so that entries carrying a property ID in FieldName
        // gain a FieldID that can be matched.
        FillFieldIds(sourceSettings.FieldValues);

        var conditions = new List<ISearchCondition>();

        //Class
        conditions.Add(new LookupPropertyValueSearchCondition(
          (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass,
          SearchConditionOperators.ConditionTypeEqual,
          false,
          new int[] { _client.CurrentVault.CurrentClass.ID }));

        // The class's name property is never used as a filter, even when a value is supplied for
        // it. The namePropId > 0 check means classes without a name property skip nothing.
        var namePropId = _client.CurrentVault.CurrentClass.NamePropertyDef;

        //Other properties
        foreach (var fv in sourceSettings.FieldValues)
        {
          if (namePropId > 0 && fv.FieldID == namePropId.ToString())
            continue;

          var prop = _properties
            .Where(p => p.ID.ToString() == fv.FieldID).FirstOrDefault();

          // This test runs before the empty-value check. An unknown property leaves prop null
          // here, so such fields fall through to the checks below.
          if (prop?.DataType == MFDataType.MFDatatypeMultiLineText)
            continue;   //not possible to find multiline strings

          // Blank filters add no condition, so settings with only empty values return every object
          // of the class.
          if (string.IsNullOrEmpty(fv.FieldID)
            || string.IsNullOrWhiteSpace(fv.Value))
            continue;

          // A filter naming an unknown property gives an empty result instead of a search that
          // ignores the filter.
          if (prop == null)
          {
            return new IFileProxySettings[0];
          }

          var cond = GetCondition(fv, prop);
          // A null condition means the lookup name was not found in the value list, so no object
          // can match.
          if (cond == null)
          {
            return new IFileProxySettings[0];
          }
          conditions.Add(cond);
        }

        var docs = _client.ObjectSearchOperations.SearchForObjectsByConditions(conditions.ToArray());

        if (docs.Length > 0)
        {
          // All properties are fetched in one batch. The results are read by position (ii), which
          // relies on them coming back in the same order as docs.
          var properties = _client.ObjectPropertyOperations.GetPropertiesOfMultipleObjects(docs.Select(o => o.ObjVer).ToArray());
          int ii = 0;
          foreach (var d in docs)
          {
            // Fills the cache that Change, Delete and Download consult by FileID.
            _dictObjects[d.ObjectGUID] = d;

            var dd = properties[ii++];

            var settings = new MFilesProxyObjectSettings();
            settings.ListName = sourceSettings.ListName;
            settings.ListID = sourceSettings.ListID;
            settings.ObjectVersion = d;
            settings.FileID = d.ObjectGUID;

            var listSubItems = new List<SubListItem>();
            // Object type name at index 0 and class name at index 1. GetFileSettings reads them
            // back in this order from cached settings.
            listSubItems.Add(new SubListItem() { Value = _client.CurrentVault.CurrentObjType.Name });
            listSubItems.Add(new SubListItem() { Value = _client.CurrentVault.CurrentClass.Name });

            var file = d.Files.FirstOrDefault();
            settings.FileName = file != null ?
              file.Name + "." + file.Extension :
              d.Title;
            settings.SubItems = listSubItems.ToArray();

            foreach (var fv in sourceSettings.FieldValues)
            {
              // Copied values use the property ID in FieldName. Entries whose FieldID could not be
              // resolved find no match and are left out.
              var prop = dd.FirstOrDefault(p => p.PropertyDef.ToString() == fv.FieldID);
              if (prop != null)
              {
                settings.FieldValues.Add(new FieldValue()
                {
                  FieldName = fv.FieldID,
                  Value = GetTypedValue(prop.TypedValue)
                });
              }
            }

            //ModifyDate
            bool found = false;
            // ModifyDate is taken from the last-modified property when it parses, otherwise from
            // the created property. If neither parses, the default value remains.
            var modif = dd.Where(p => p.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefLastModified).FirstOrDefault();
            if (modif != null && TryGetDate(modif.TypedValue?.Value.ToString(), out var date))
            {
              found = true;
              settings.ModifyDate = date;
            }
            if (!found)
            {
              modif = dd.Where(p => p.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefCreated).FirstOrDefault();
              if (modif != null && TryGetDate(modif.TypedValue?.Value.ToString(), out var date2))
              {
                settings.ModifyDate = date2;
              }
            }

            files.Add(settings);
          }
        }

        return files.ToArray();
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.FindFiles", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("FindFiles");
      }
    }

    /// <summary>
    /// Builds one settings template per vault the client knows. Each template offers the object
    /// types, the classes and the editable field list, and preselects the object type and class
    /// remembered in the cached settings.
    /// </summary>
    public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
    {
      try
      {
        Log("GetFileSettings - ");

        List<IFileProxySettings> settings = new List<IFileProxySettings>();

        // The newest cached settings of any vault initialise the client, with checkSettings turned
        // off.
        var data = cachedSettings.Cast<MFilesProxySettings>()
          .OrderByDescending(i => i.ModifyDate)
          .FirstOrDefault();

        InitClient(data, checkSettings: false);

        foreach (var vault in _client.Vaults)
        {
          //change to new Authorization
          _client.AuthenticationToken = vault.Vault.Authentication;

          // Only cached settings from this vault (ListID equals the vault GUID) supply the
          // preselection; for example, SubItems ["Document", "Invoice"] give object type
          // "Document" and class "Invoice". Missing entries leave the names empty.
          data = cachedSettings.Cast<MFilesProxySettings>()
            .Where(i => i.ListID == vault.Vault.GUID)
            .OrderByDescending(i => i.ModifyDate)
            .FirstOrDefault();
          string objectTypeName = data == null || data.SubItems == null || data.SubItems.Length == 0 ? String.Empty : data.SubItems[0].Value;
          string className = data == null || data.SubItems == null || data.SubItems.Length <= 1 ? String.Empty : data.SubItems[1].Value;

          var mf = new MFilesProxySettings();
          mf.ModifyDate = DateTime.Now;
          mf.ListID = vault.Vault.GUID;
          mf.ListName = vault.Vault.Name;

          var listSubItems = new List<SubListItem>();
          var subItem = new SubListItem() { Name = "ID_OBJECT_TYPE", Value = objectTypeName, Values = vault.ObjTypes.Select(o => o.Name).ToArray() };
          listSubItems.Add(subItem);

          var objectType = string.IsNullOrEmpty(objectTypeName) ? null : vault.ObjTypes.Where(o => o.Name.EqualNoCase(objectTypeName)).FirstOrDefault();

          // With a known object type, only its classes are offered; otherwise every class in the
          // vault is offered.
          var classes = objectType == null ? vault.Classes : _client.ClassOperations.GetObjectClasses(objectType.ID);
          subItem = new SubListItem() { Name = "ID_CLASS", Value = className, Values = classes.Select(c => c.Name).ToArray() };
          listSubItems.Add(subItem);
          // The chosen class is looked up in all vault classes, not only in the filtered list
          // above, and is matched with EqualNoCase.
          var keyClass = string.IsNullOrEmpty(className) ? null : vault.Classes.Where(c => c.Name.EqualNoCase(className)).FirstOrDefault();

          mf.SubItems = listSubItems.ToArray();

          var properties = new List<PropertyDef>(_client.PropertyDefOperations.GetPropertyDefs());

          // Debug mode lists every property definition; otherwise only the data types in
          // _work_Types are listed.
          if (!TzTypesSettings.isDebugMode)
          {
            //template settings for customer
            properties = properties.Where(p => _work_Types.Contains(p.DataType)).ToList();
          }

          if (keyClass != null)
          {
            // When a class is selected, the list shrinks to the properties that class associates
            // with itself.
            var used_ids = keyClass.AssociatedPropertyDefs.Select(a => a.PropertyDef).Distinct().Where(id => id != 0).ToHashSet(); //0 -> MFBuiltInPropertyDefNameOrTitle
            properties = properties.Where(p => used_ids.Contains(p.ID)).ToList();
          }

          foreach (var property in properties)
          {
            // ReadOnly reflects the edit permission, and DataType keeps the enum name as text.
            mf.FieldValues.Add(new FieldValue() { FieldName = property.Name, FieldID = property.ID.ToString(), FieldType = GetFieldType(property.DataType), ReadOnly = !property.Permissions.CanEdit, DataType = $"{property.DataType}" });
          }
          settings.Add(mf);
        }

        return settings;
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.GetFileSettings", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("GetFileSettings");
      }
    }

    /// <summary>
    /// Uploads the local file, then creates an object of the current object type and class from it.
    /// The new object's GUID is written back into the settings.
    /// </summary>
    public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      try
      {
        Log("UploadFile - ");

        var settings = fileProxySettings as MFilesProxySettings;
        InitClient(settings);

        // The title is the target name without its extension; for example, "Report.pdf" gives
        // "Report".
        var name = Path.GetFileNameWithoutExtension(targetFileName);

        // User values come first and the built-in values (title, single-file flag, created time,
        // class) are then prepended. Single-file is true only when the current object type is
        // Document.
        var mfProps = GetPropertyValues(settings);
        //class and object type is already set by the session
        //see http://developer.m-files.com/APIs/REST-API/Examples/UploadFilesAndCreateObjects/
        mfProps.InsertRange(0, new PropertyValue[]{
          new PropertyValue(){ PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefNameOrTitle,
            TypedValue = new TypedValue{
              DataType = MFDataType.MFDatatypeText,
              Value = name,
              DisplayValue = name,
              HasValue = true } },
          new PropertyValue(){ PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefSingleFileObject,
            TypedValue = new TypedValue{
              DataType = MFDataType.MFDatatypeBoolean,
              Value = _client.CurrentVault.CurrentObjType.ID == (int)MFBuiltInObjectType.MFBuiltInObjectTypeDocument } },
          new PropertyValue(){ PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefCreated,
            TypedValue = new TypedValue{
              DataType = MFDataType.MFDatatypeTimestamp,
              Value = DateTime.Now } },
          new PropertyValue(){ PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass,
            TypedValue = new TypedValue{
              DataType = MFDataType.MFDatatypeLookup,
              Lookup = new Lookup()
              {
                Item = _client.CurrentVault.CurrentClass.ID,
              }
            }
          }
        });

        //NameProperty
        var namePropId = _client.CurrentVault.CurrentClass.NamePropertyDef;
        // When the class defines a name property, its value is forced to the file name without
        // extension, overriding any value from the settings.
        if (namePropId > 0)
        {
          var nameProp = mfProps.Where(p => p.PropertyDef == namePropId).FirstOrDefault();
          if (nameProp == null)
          {
            nameProp = new PropertyValue();
            mfProps.Insert(0, nameProp);
          }
          nameProp.TypedValue = new TypedValue
          {
            DataType = MFDataType.MFDatatypeText,
            Value = name,
            DisplayValue = name, // Optional
            HasValue = true // Required if using the above DisplayValue.
          };
        }

        var fileInfo = new FileInfo(localFilePath);

        // The upload has to finish before the object is created, because ObjectCreationInfo refers
        // to the returned UploadInfo.
        var uploadInfo = _client.ObjectFileOperations.UploadFiles(new FileInfo[] { fileInfo }).First();

        var objectCreationInfo = new ObjectCreationInfo();
        objectCreationInfo.PropertyValues = mfProps.ToArray();
        objectCreationInfo.Files = new UploadInfo[] { uploadInfo };

        var info = _client.ObjectOperations.CreateNewObject(_client.CurrentVault.CurrentObjType.ID, objectCreationInfo);
        // FileID is set here but _dictObjects is not updated, so later calls with this FileID
        // still search.
        settings.FileID = info.ObjectGUID;

        return true;
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException("MFilesProxy.UploadFile", ex);
        throw ObbenixException.FromException(ex);
      }
      finally
      {
        Log("UploadFile");
      }
    }

    /// <summary>
    /// Every public operation calls this before any vault access. The property cache is filled only
    /// on the first call and is reused by FillFieldIds, FindFiles and GetPropertyValues.
    /// </summary>
    void InitClient(MFilesProxySettings fileProxySettings, bool checkSettings = true)
    {
      Log("InitClient...");
      _client.InitBySettings(fileProxySettings, checkSettings);

      if (_properties == null)
      {
        _properties = _client.PropertyDefOperations.GetPropertyDefs();
        _dictProperties = _properties.ToDictionary(p => p.ID.ToString(), p => p.Name);
      }
      Log("InitClient");
    }

    /// <summary>
    /// Tries the current culture first and then the invariant culture. A parsed value keeps its
    /// clock time and is only labelled UTC, with no conversion.
    /// </summary>
    bool TryGetDate(String value, out DateTime date)
    {
      if (DateTime.TryParse(value, out date))
      {
        date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
        return true;
      }
      try
      {
        if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
          return false;
        date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Rewrites the entries in place. When FieldID is empty and FieldName is a known property ID
    /// such as "1020", that ID moves to FieldID and FieldName becomes the property's name. It then
    /// sets FieldType from the property's data type, so InitClient must have run first.
    /// </summary>
    void FillFieldIds(List<FieldValue> fields)
    {
      Log("FillFieldIds...");
      foreach (var fv in fields)
      {
        if (String.IsNullOrEmpty(fv.FieldID) && !String.IsNullOrEmpty(fv.FieldName)
          && _dictProperties.TryGetValue(fv.FieldName, out var name))
        {
          fv.FieldID = fv.FieldName;
          fv.FieldName = name;
        }

        var prop = _properties.Where(p => p.ID.ToString() == fv.FieldID).FirstOrDefault();
        if (prop != null)
        {
          fv.FieldType = GetFieldType(prop.DataType);
        }
      }
      Log("FillFieldIds");
    }

    /// <summary>
    /// Turns settings fields into M-Files property values. Fields without an ID are skipped,
    /// unknown IDs throw, and lookup names are replaced by value-list item IDs.
    /// </summary>
    List<PropertyValue> GetPropertyValues(MFilesProxySettings fileSettings)
    {
      Log("GetPropertyValues...");
      List<PropertyValue> properties = new List<PropertyValue>();

      FillFieldIds(fileSettings.FieldValues);

      foreach (var fv in fileSettings.FieldValues)
      {
        if (String.IsNullOrEmpty(fv.FieldID))
          continue;

        // The literal "<IsNull>" is sent as an empty string.
        object value = fv.Value == "<IsNull>" ? String.Empty : fv.Value; //hack for security problem

        // Empty date and boolean values are skipped entirely, so this path cannot clear those
        // properties.
        if (fv.FieldType != null)
        {
          if (fv.Type == typeof(DateTime))
          {
            if (String.IsNullOrEmpty(fv.Value))
              continue;
            // An unparsable date becomes DateTime.MinValue labelled UTC rather than an error.
            value = ParseDate(fv.Value);
          }
          else if (fv.Type == typeof(bool))
          {
            //M-Files: null not supported
            if (String.IsNullOrEmpty(fv.Value))
              continue;
            value = ParseBool(fv, fv.Value);
          }
        }

        var prop = _properties
          .Where(p =>
            p.ID.ToString() == fv.FieldID
          ).FirstOrDefault();

        if (prop == null)
        {
          throw new Exception("M-Files property '" + fv.FieldName + "' [id = '" + fv.FieldID + "'] not found");
        }

        var typedValue = new TypedValue()
        {
          HasValue = true,
          DataType = prop.DataType,
          Value = value,
        };

        //Lookups
        if (prop.DataType == MFDataType.MFDatatypeLookup)
        {
          // The name must match one item exactly and case-sensitively. No match throws, and
          // SingleOrDefault also throws when two items share the name.
          var vlItem = _client.ValueListItemOperations.GetValueListItems(prop.ValueList).Items.Where(i => i.Name == (typedValue.Value?.ToString() ?? String.Empty)).SingleOrDefault();
          if (vlItem == null)
          {
            throw new Exception($"Invalid lookup value: '{typedValue.Value}', Property: {prop.Name}");
          }
          typedValue.Lookup = new Lookup { Item = vlItem.ID };
        }
        else if (prop.DataType == MFDataType.MFDatatypeMultiSelectLookup)
        {
          var vlItem = _client.ValueListItemOperations.GetValueListItems(prop.ValueList).Items.Where(i => i.Name == (typedValue.Value?.ToString() ?? String.Empty)).SingleOrDefault();
          if (vlItem == null)
          {
            throw new Exception($"Invalid multi select lookup value: '{typedValue.Value}', Property: {prop.Name}");
          }
          // The whole value is matched as a single item name, so the multi-select value always
          // holds exactly one lookup.
          typedValue.Lookups = new List<Lookup> { new Lookup { Item = vlItem.ID } };
        }

        //set value
        properties.Add(new PropertyValue
        {
          PropertyDef = prop.ID,
          TypedValue = typedValue
        });
      }
      Log("GetPropertyValues");
      return properties;
    }

    /// <summary>
    /// Maps M-Files data types to CLR type names, or to the lookup markers. Text, multi-line text
    /// and any other type map to System.String.
    /// </summary>
    string GetFieldType(MFDataType type)
    {
      switch (type)
      {
        case MFDataType.MFDatatypeDate:
        case MFDataType.MFDatatypeTime:
        case MFDataType.MFDatatypeTimestamp:
          return typeof(DateTime).FullName;
        case MFDataType.MFDatatypeFloating:
          return typeof(decimal).FullName;
        case MFDataType.MFDatatypeBoolean:
          return typeof(bool).FullName;
        case MFDataType.MFDatatypeInteger:
          return typeof(int).FullName;
        case MFDataType.MFDatatypeInteger64:
          return typeof(long).FullName;
        case MFDataType.MFDatatypeLookup:
          return LOOKUP_TYPE_NAME;
        case MFDataType.MFDatatypeMultiSelectLookup:
          return MULTI_SELECT_LOOKUP_TYPE_NAME;
      }

      return typeof(string).FullName;
    }

    /// <summary>
    /// NOT_EQUAL and any unlisted filter map to Equal; combined with IsInverted, NOT_EQUAL becomes
    /// an inverted equality test.
    /// </summary>
    SearchConditionOperators GetSearchCondition(FilterEnum filterEnum)
    {
      switch (filterEnum)
      {
        case FilterEnum.EQUALS: return SearchConditionOperators.ConditionTypeEqual;
        case FilterEnum.CONTAINS: return SearchConditionOperators.ConditionTypeContains;
        case FilterEnum.BEGINS_WITH: return SearchConditionOperators.ConditionTypeStartsWith;
        default: return SearchConditionOperators.ConditionTypeEqual;
      }
    }

    Boolean IsInverted(FilterEnum filterEnum)
    {
      return filterEnum == FilterEnum.NOT_EQUAL;
    }

    /// <summary>
    /// Multi-select values yield only the first lookup's display name. Otherwise the raw value is
    /// used, then DisplayValue when the value is null.
    /// </summary>
    String GetTypedValue(TypedValue typedValue)
    {
      //lookups
      if (typedValue.Lookups != null && typedValue.Lookups.Count > 0)
      {
        return typedValue.Lookups[0].DisplayValue;
      }
      return typedValue.Value?.ToString() ?? typedValue.DisplayValue;
    }

    DateTime ParseDate(string value)
    {
      if (TryGetDate(value, out var date))
      {
        return date;
      }

      return DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
    }

    /// <summary>
    /// Accepts "true"/"false" through bool.TryParse, plus "0" and "1"; an empty value gives false.
    /// Anything else reaches Boolean.Parse, and its exception is rethrown with the property name,
    /// ID and value.
    /// </summary>
    bool ParseBool(FieldValue fv, string value)
    {
      try
      {
        if (String.IsNullOrEmpty(value))
          return false;

        if (bool.TryParse(value, out var result))
          return result;

        if (value == "0")
          return false;

        if (value == "1")
          return true;

        return Boolean.Parse(value);
      }
      catch
      {
        throw new Exception("M-Files property '" + fv.FieldName + "' [id = '" + fv.FieldID + "'] has invalid boolean value " + fv.Value);
      }
    }

    /// <summary>
    /// Builds one search condition from a filter field. It returns null only when a lookup name is
    /// missing from the value list. A non-numeric FieldID, or a date DateTime.Parse rejects, throws
    /// instead.
    /// </summary>
    ISearchCondition GetCondition(FieldValue field, PropertyDef prop)
    {
      Log("GetCondition - FieldName: " + field.FieldName + ", FieldID: " + field.FieldID + ", prop.Name: " + prop.Name);
      try
      {
        if (field.FieldType != null)
        {
          if (field.Type == typeof(DateTime))
          {
            return new DatePropertyValueSearchCondition(int.Parse(field.FieldID), DateTime.Parse(field.Value), GetSearchCondition(field.FilterCondition), IsInverted(field.FilterCondition));
          }
          else if (field.Type == typeof(bool))
          {
            return new BooleanPropertyValueSearchCondition(int.Parse(field.FieldID), ParseBool(field, field.Value), GetSearchCondition(field.FilterCondition), IsInverted(field.FilterCondition));
          }
        }

        // Lookup fields are recognised by the marker that FillFieldIds copied from GetFieldType.
        // Their condition holds the single item ID matching the name exactly.
        if (field.FieldType == LOOKUP_TYPE_NAME)
        {
          var vlItem = _client.ValueListItemOperations.GetValueListItems(prop.ValueList).Items.Where(i => i.Name == field.Value).SingleOrDefault();
          if (vlItem == null)
          {
            TzTypesSettings.LogMessage("MFilesProxy", "Invalid lookup value: " + field.Value);
            return null;
          }

          return new LookupPropertyValueSearchCondition(int.Parse(field.FieldID), GetSearchCondition(field.FilterCondition), IsInverted(field.FilterCondition), new int[] { vlItem.ID });
        }
        else if (field.FieldType == MULTI_SELECT_LOOKUP_TYPE_NAME)
        {
          var vlItem = _client.ValueListItemOperations.GetValueListItems(prop.ValueList).Items.Where(i => i.Name == field.Value).SingleOrDefault();
          if (vlItem == null)
          {
            TzTypesSettings.LogMessage("MFilesProxy", "Invalid multi select lookup value: " + field.Value);
            return null;
          }

          return new MultiSelectLookupPropertyValueSearchCondition(int.Parse(field.FieldID), GetSearchCondition(field.FilterCondition), IsInverted(field.FilterCondition), new int[] { vlItem.ID });
        }

        //hack for security problem
        var val = field.Value == "<IsNull>" ? String.Empty : field.Value;
        // Every remaining type, including numbers, is searched as text, with "<IsNull>" searched
        // as an empty string.
        return new TextPropertyValueSearchCondition(int.Parse(field.FieldID), val, GetSearchCondition(field.FilterCondition), IsInverted(field.FilterCondition));
      }
      finally
      {
        Log("GetCondition");
      }
    }
  }
}
