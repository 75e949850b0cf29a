/*
 * Holds the configurable options of a data export as a template-settings subclass, with a lazily
 * built shared default. Most properties follow one pattern: the setter passes the old value, the
 * new value and the property name to the inherited CheckEvent, and stores the value only when that
 * returns true. Attributes mark these properties as config items, copy properties and members of a
 * category. IsAutoDependentTables stores its value without CheckEvent. WithCompression has no
 * field and is derived from ZipLevel.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using PelvaTor;
using TelbeNix.Core.Data;
using ObbenixLic;
using IxtaVik;
using Obbenix.Core.Messaging;
using Obbenix.Core.Data;
using Obbenix.Core.Messages.Data;

namespace TelbeNix
{
  /// <summary>
  /// Class TzExportSettings
  /// </summary>
  public class TzExportSettings : TzTemplateSettings
  {
    /// <summary>
    /// Backing field of Default. It is public, so code can read or replace it directly, and setting
    /// it to null makes the next Default read build a new instance.
    /// </summary>
    public static TzExportSettings _default;
    /// <summary>
    /// Hides the base Default. Only the first read, while the field is null, creates the instance:
    /// it gets an empty GUID and a localized name and description copied from the instance's own
    /// default-text properties. Later reads return that same object, including any changes made to
    /// it.
    /// </summary>
    public static new TzExportSettings Default
    {
      get
      {
        if (_default == null)
        {
          _default = new TzExportSettings();
          _default.GUID = Guid.Empty;  // Standard-Template
          _default.LocalizeName = _default.LocalizeDefaultName;
          _default.LocalizeDescription = _default.LocalizeDefaultDescription;
        }
        return _default;
      }
    }



    /// <summary>
    /// Export Target
    /// </summary>
    [TzConfigItem]
    [Description("Export Target")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty] 
    public TzExportTarget ExportTarget
    {
      get
      {
        return exportTarget;
      }
      set
      {
        // CheckEvent decides whether the change is applied. When it returns false the field keeps
        // its old value, and the same holds for every setter below that calls it.
        if (CheckEvent(exportTarget, value, "ExportTarget"))
        {
          exportTarget = value;
        }
      }
    }
    private TzExportTarget exportTarget;

    /// <summary>
    /// Kind of export
    /// </summary>
    [TzConfigItem]
    [Description("ExportKind")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public TzExportKind ExportKind
    {
      get
      {
        return exportKind;
      }
      set
      {
        if (CheckEvent(exportKind, value, "ExportKind"))
        {
          exportKind = value;
        }
      }
    }
    /// <summary>
    /// New settings start with OnlyData.
    /// </summary>
    private TzExportKind exportKind = TzExportKind.OnlyData;

    /// <summary>
    /// Table filter
    /// </summary>
    [TzConfigItem]
    [Description("Table Filter")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] 
    public TzFilter TableFilter
    {
      get
      {
        return tableFilter;
      }
      set
      {
        if (CheckEvent(tableFilter, value, "TableFilter"))
        {
          tableFilter = value;
        }
      }
    }
    /// <summary>
    /// Initialized from TzTypesSettings.DefaultTableFilter when the instance is created.
    /// </summary>
    private TzFilter tableFilter = TzTypesSettings.DefaultTableFilter;

    /// <summary>
    /// Stat of systemdata
    /// </summary>
    [TzConfigItem]
    [Description("System Data State")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public CheckState SystemDataState
    {
      get
      {
        return systemDataState;
      }
      set
      {
        if (CheckEvent(systemDataState, value, "SystemDataState"))
        {
          systemDataState = value;
        }
      }
    }
    /// <summary>
    /// CheckState is the WinForms three-state value, so besides Checked and Unchecked this can also
    /// hold Indeterminate. It defaults to Checked.
    /// </summary>
    private CheckState systemDataState = CheckState.Checked;

    /// <summary>
    /// Zip compression level
    /// </summary>
    [TzConfigItem]
    [Description("Zip Compression")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public TzZipLevel ZipLevel
    {
      get
      {
        return zipLevel;
      }
      set
      {
        if (CheckEvent(zipLevel, value, "ZipLevel"))
        {
          zipLevel = value;
        }
      }
    }
    /// <summary>
    /// Defaults to no compression, which also makes WithCompression false until ZipLevel changes.
    /// </summary>
    private TzZipLevel zipLevel = TzZipLevel.NoCompression;

    /// <summary>
    /// Path to Data(File or Folder)
    /// </summary>
    [TzConfigItem]
    [Description("Path to data file/folder")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public String DataPath
    {
      get
      {
        return dataPath;
      }
      set
      {
        if (CheckEvent(dataPath, value, "DataPath"))
        {
          dataPath = value;
        }
      }
    }
    /// <summary>
    /// Empty rather than null by default, and the same string may name either a file or a folder.
    /// </summary>
    private String dataPath = String.Empty;

    /// <summary>
    /// Should export user data
    /// </summary>
    [TzConfigItem]
    [Description("WithUserData")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public Boolean WithUserData
    {
      get
      {
        return withUserData;
      }
      set
      {
        if (CheckEvent(withUserData, value, "WithUserData"))
        {
          withUserData = value;
        }
      }
    }
    /// <summary>
    /// Starts true.
    /// </summary>
    private Boolean withUserData = true;

    [Description("WithCompression")]
    [System.ComponentModel.Category("Export Settings")]
    public Boolean WithCompression
    {
      get
      {
        // True for any level other than NoCompression, so the default settings give false. It has
        // no setter; change ZipLevel to change it.
        return ZipLevel != TzZipLevel.NoCompression;
      }
    }

    /// <summary>
    /// Gets a value indicating whether is auto set dependent tables.
    /// </summary>
    /// <value>
    /// <c>true</c> if is auto set dependent tables; otherwise, <c>false</c>.
    /// </value>
    [TzConfigItem]
    [Description("Is Auto Set Dependents Tables")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public bool IsAutoDependentTables
    {
      get
      {
        return isAutoDependentTables;
      }
      set
      {
        // Unlike the other setters, this one bypasses CheckEvent, so every assigned value is
        // stored.
        isAutoDependentTables = value;
      }
    }
    private bool isAutoDependentTables = false;


    /// <summary>
    /// Generate File Name flag
    /// </summary>
    [TzConfigItem]
    [Description("Generate File Name flag")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public bool IsAutoFileName
    {
      get
      {
        return isAutoFileName;
      }
      set
      {
        if (CheckEvent(isAutoFileName, value, "IsAutoFileName"))
        {
          isAutoFileName = value;
        }
      }
    }
    /// <summary>
    /// Starts true.
    /// </summary>
    private bool isAutoFileName = true;


    /// <summary>
    /// Gets or sets a value indicating whether data is anonymized.
    /// </summary>
    /// <value><c>true</c> if data is anonymized; otherwise, <c>false</c>.</value>
    [TzConfigItem]
    [Description("Is anonymized data flag")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public bool IsAnonymized
    {
      get
      {
        return isAnonymized;
      }
      set
      {
        if (CheckEvent(isAnonymized, value, "IsAnonymized"))
        {
          isAnonymized = value;
        }
      }
    }
    /// <summary>
    /// Starts false.
    /// </summary>
    private bool isAnonymized = false;
    

    /// <summary>
    /// Export/Import Docs flags
    /// </summary>
    [TzConfigItem]
    [Description("Export docs flag")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public bool IsExportDocs
    {
      get
      {
        return false;
      }
      set
      {
      }
    }
    private bool isExportDocs;
    

    /// <summary>
    /// MANDALINK select date filter
    /// </summary>
    [TzConfigItem]
    [Description("MandalinkDocDate")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public DateTime MandalinkDocDate
    {
      get
      {
        return mandalinkDocDate;
      }
      set
      {
        if (CheckEvent(mandalinkDocDate, value, "MandalinkDocDate"))
        {
          mandalinkDocDate = value;
        }
      }
    }
    /// <summary>
    /// Starts at TzDataColumn.SqlMinDateTime rather than DateTime.MinValue.
    /// </summary>
    private DateTime mandalinkDocDate = TzDataColumn.SqlMinDateTime;


    /// <summary>
    /// MANDALINK modify date filter
    /// </summary>
    [TzConfigItem]
    [Description("MandalinkModifyDate")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public DateTime MandalinkModifyDate
    {
      get
      {
        return mandalinkModifyDate;
      }
      set
      {
        if (CheckEvent(mandalinkModifyDate, value, "MandalinkModifyDate"))
        {
          mandalinkModifyDate = value;
        }
      }
    }
    /// <summary>
    /// Same starting value as MandalinkDocDate, and set through the same CheckEvent guard.
    /// </summary>
    private DateTime mandalinkModifyDate = TzDataColumn.SqlMinDateTime;


    /// <summary>
    /// Ask user to select VAT table.
    /// </summary>
    [TzConfigItem]
    [Description("Ask User to VAT Convert")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public bool IsVATConvert
    {
      get
      {
        return isVATConvert;
      }
      set
      {
        if (CheckEvent(isVATConvert, value, "IsVATConvert"))
        {
          isVATConvert = value;
        }
      }
    }
    /// <summary>
    /// Starts true.
    /// </summary>
    private bool isVATConvert = true;


    /// <summary>
    /// Select vat convert to use.
    /// </summary>
    [TzConfigItem]
    [Description("Use Default Vat Convert")]
    [System.ComponentModel.Category("Export Settings")]
    [TzCopyProperty]
    public TzImportVatConversionKind ExportVatConversionKind
    {
      // The value is stored in importVatConversionKind, and the name passed to CheckEvent is
      // ExportVatConversionKind. It starts as ShouldAskUser.
      get
      {
        return importVatConversionKind;
      }
      set
      {
        if (CheckEvent(importVatConversionKind, value, "ExportVatConversionKind"))
        {
          importVatConversionKind = value;
        }
      }
    }
    private TzImportVatConversionKind importVatConversionKind = TzImportVatConversionKind.ShouldAskUser;


    /// <summary>
    /// Vat convert file path by default.
    /// </summary>
    [TzConfigItem]
    [Description("Path to VAT Convert file")]
    [System.ComponentModel.Category("Import Settings")]
    [TzCopyProperty]
    public String VatConvertPath
    {
      get
      {
        return vatConvertPath;
      }
      set
      {
        if (CheckEvent(vatConvertPath, value, "VatConvertPath"))
        {
          vatConvertPath = value;
        }
      }
    }
    /// <summary>
    /// Empty by default. This property's category attribute is Import Settings rather than Export
    /// Settings, so a property grid lists it under a separate group.
    /// </summary>
    private String vatConvertPath = String.Empty;

    /// <summary>
    /// These two public fields sit outside the CheckEvent pattern: assignments take effect
    /// directly, and they carry no config or copy attributes.
    /// </summary>
    public bool isMigration = false;
    public bool isRestore = false;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public TzExportSettings () : base ()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="name">Name of object</param>
    /// <param name="description">Description of object</param>
    public TzExportSettings (string name, string description) : base (name, description)
    {
    }

  }
}
