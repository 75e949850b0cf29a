/*
 * Holds the configurable settings templates for data import and export, plus helper types for
 * list-based document-management storage. TzImportSettings and TzExportSettings derive from
 * TzTemplateSettings. Most of their setters pass the old value, the new value and the property
 * name to the inherited CheckEvent, and they store the value only when it returns true. Several
 * read-only properties (IsNewClient, IsClientDependent, IsDir, WithCompression) are derived from
 * those stored fields rather than kept on their own. Static Default and Beam properties build one
 * shared template lazily, giving it a fixed GUID and localization delegates. The DMS types map a
 * proxy settings type to its DMSType, describe a mandatory field through expression trees, and
 * create one settings object per business area, all bound to the same proxy settings type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using IxtaVik;
using TelneZa;

namespace TelbeNix
{
    /// <summary>
    /// Import template whose properties carry TzConfigItem, Category, Description and
    /// TzCopyProperty attributes, so attribute-driven code can find, group, describe and copy them.
    /// A few public fields further down carry none of these attributes.
    /// </summary>
    public class TzImportSettings : TzTemplateSettings
    {
        #region fields

        /// <summary>
        /// The template starts as an XML import of a whole client. IsNewClient and
        /// IsClientDependent both branch on importKind, so a different default changes what they
        /// report for a new template.
        /// </summary>
        private TzImportSource importSource = TzImportSource.XML;
        private TzImportKind importKind = TzImportKind.FULL_CLIENT;
        /// <summary>
        /// No initializer is given, so this holds the enum's zero value until DocHandlingKind is
        /// set.
        /// </summary>
        private TzDocHandlingKind docHandlingKind;
        /// <summary>
        /// The starting filter is whatever TzTypesSettings.DefaultTableFilter holds when the
        /// instance is created. IsNewClient reads this filter when the import kind is CUSTOM.
        /// </summary>
        private TzFilter tableFilter = TzTypesSettings.DefaultTableFilter;
        /// <summary>
        /// CheckState is the three-state WinForms enum, so system data can be included, excluded or
        /// left indeterminate, not just toggled. It starts as Checked.
        /// </summary>
        private CheckState systemDataState = CheckState.Checked;

        /// <summary>
        /// Public, static and writable, and shared by every import template. Its value comes from
        /// the user's Personal (Documents) folder when the class is first used. Instances do not
        /// copy it into dataPath, which starts empty.
        /// </summary>
        public static string DefaultDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// An empty path makes IsDir false, because IsDir first requires a non-empty DataPath.
        /// </summary>
        private string dataPath = String.Empty;
        private string parsingFolder = String.Empty;
        private string vatConvertPath = String.Empty;
        private string currencyConvertPath = String.Empty;
        /// <summary>
        /// Default text for AbacusSignOption, kept as a plain string with no validation here.
        /// </summary>
        private string abacusSignOption = "KMU";
        private bool isFileSource = true;
        private bool isGLImport;
        private bool isSaveParsingFiles;
        /// <summary>
        /// These two VAT flags start true, so a fresh template creates a new VAT period and asks
        /// about VAT conversion unless they are cleared.
        /// </summary>
        private bool isCreateNewVATPeriod = true;
        private bool isVATConvert = true;
        private bool isCurrencyConvert;
        private bool isCommaSeparator = true;
        private bool isRenameFileToBAK = true;
        private bool withUserData = true;
        private bool useDefaultEncoding = true;
        private bool useCustomStartNumbers;
        private bool isBeam;
        private bool replaceBookingText;
        private bool isAutoSetContraAccount = true;

        private TzImportVatConversionKind importVatConversionKind = TzImportVatConversionKind.Default;
        private bool useDefaultCurrencyConvert = true;
        private bool useFibuDatum;
        private string templateClient = string.Empty;
        private Guid templateClientGuid = Guid.Empty;
        /// <summary>
        /// Starts at -1, unlike the three start numbers below, which start at 1.
        /// </summary>
        private int updateNumRangeFID = -1;
        private int addressNum = 1;
        private int receivablesNum = 1;
        private int payablesNum = 1;
        /// <summary>
        /// Read from Encoding.Default when each instance is built, so the default code page depends
        /// on the machine and runtime the settings are created on.
        /// </summary>
        private int codePage = Encoding.Default.CodePage;
        private bool vatSimplified;
        /// <summary>
        /// A .NET culture name, stored as text and not checked here against the available cultures.
        /// </summary>
        private string cultureName = "de-CH";

        private string importClient = string.Empty;
        /// <summary>
        /// Public mutable fields rather than properties. Assigning them skips CheckEvent, and none
        /// of them carries the config or copy attributes.
        /// </summary>
        public string parserName = "Parsing";

        public bool csvFolder = false;
        public bool withConfirmation;
        public bool ignoreErrors;
        public bool isMigration=false;
        public bool isRestore = false;
        /// <summary>
        /// The only private field in this group. It is reached through DBStorage, which goes
        /// through CheckEvent.
        /// </summary>
        private string dbStorage = string.Empty;

        /// <summary>
        /// Public backing field for Default. Setting it to null makes the next read of Default
        /// build a fresh instance.
        /// </summary>
        public static TzImportSettings _default = null;
        /// <summary>
        /// Lazily creates one shared template with an empty GUID and the inherited default
        /// localization handlers. Every later read returns that same object, so changes made
        /// through it are visible to every caller.
        /// </summary>
        public static TzImportSettings Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new TzImportSettings();
                    _default.GUID = Guid.Empty;
                    // The handlers are bound to the instance itself, so the name and description
                    // are produced when they are asked for rather than fixed at creation.
                    _default.LocalizeName = new TzTemplateSettingsNameEventHandler(_default.LocalizeDefaultName);
                    _default.LocalizeDescription = new TzTemplateSettingsNameEventHandler(_default.LocalizeDefaultDescription);

                }
                return _default;
            }
        }
        public static TzImportSettings _beam = null;
        /// <summary>
        /// Built the same way as Default, but with TzTypesSettings.BeamGUID and the
        /// monitor-specific localization methods defined at the bottom of this class. Its other
        /// settings keep the field defaults.
        /// </summary>
        public static TzImportSettings Beam
        {
            get
            {
                if (_beam == null)
                {
                    _beam = new TzImportSettings();
                    _beam.GUID = TzTypesSettings.BeamGUID;
                    _beam.LocalizeName = new TzTemplateSettingsNameEventHandler(_beam.LocalizeBeamName);
                    _beam.LocalizeDescription = new TzTemplateSettingsNameEventHandler(_beam.LocalizeBeamDescription);
                }
                return _beam;
            }
        }
        #endregion

        /// <summary>
        /// Hidden from property grids because the value is derived and has no setter. FULL_CLIENT
        /// always counts as a new client, and any kind other than FULL_CLIENT or CUSTOM never does.
        /// For CUSTOM, the answer depends on the table filter: a filter containing TzTable.Client
        /// gives true, and one without it gives false.
        /// </summary>
        [Browsable(false)]
        public bool IsNewClient
        {
            get
            {
                switch (importKind)
                {
                    case (TzImportKind.FULL_CLIENT):
                        return true;

                    case (TzImportKind.CUSTOM):
                        {
                            return tableFilter.Contains(TzTable.Client);
                        }
                    default:
                        return false;
                }
            }
        }


        #region properties

        /// <summary>
        /// Each property in this region follows the same pattern. The getter returns the backing
        /// field, and the setter stores the value only when CheckEvent accepts the change for that
        /// property name. A rejected value leaves the old one in place.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Import Source")]
        [TzCopyProperty()]
        public TzImportSource ImportSource
        {
            get
            {
                return this.importSource;
            }
            set
            {
                // nameof keeps the name passed to CheckEvent in step with the property if it is
                // renamed. Any handling keyed on the text "ImportSource" depends on that name.
                if (this.CheckEvent(this.importSource, value, nameof(ImportSource)))
                    this.importSource = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("ImportKind")]
        [TzCopyProperty()]
        public TzImportKind ImportKind
        {
            get
            {
                return this.importKind;
            }
            set
            {
                if (this.CheckEvent(this.importKind, value, nameof(ImportKind)))
                    this.importKind = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Doc# Handling Kind")]
        [TzCopyProperty()]
        public TzDocHandlingKind DocHandlingKind
        {
            get
            {
                return this.docHandlingKind;
            }
            set
            {
                if (this.CheckEvent(this.docHandlingKind, value, nameof(DocHandlingKind)))
                    this.docHandlingKind = value;
            }
        }

        /// <summary>
        /// DesignerSerializationVisibility.Content tells designer serialization to write out the
        /// filter's own contents rather than treat it as a single value. The setter still replaces
        /// the whole filter object when CheckEvent allows it.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Table Filter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TzCopyProperty()]
        public TzFilter TableFilter
        {
            get
            {
                return this.tableFilter;
            }
            set
            {
                if (this.CheckEvent(tableFilter, value, nameof(TableFilter)))
                    this.tableFilter = value;
            }

        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("System Data State")]
        [TzCopyProperty()]
        public CheckState SystemDataState
        {
            get
            {
                return this.systemDataState;
            }
            set
            {
                if (this.CheckEvent(this.systemDataState, value, nameof(SystemDataState)))
                    this.systemDataState = value;
            }
        }

        /// <summary>
        /// IsDir is computed from this value. A path with no extension is treated as a folder, and
        /// any path with an extension is treated as a file.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Path to data file/folder")]
        [TzCopyProperty()]
        public string DataPath
        {
            get
            {
                return this.dataPath;
            }
            set
            {
                if (this.CheckEvent(dataPath, value, nameof(DataPath)))
                {
                    this.dataPath = value;
                }
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Folder for parsing files")]
        [TzCopyProperty()]
        public string ParsingFolder
        {
            get
            {
                return this.parsingFolder;
            }
            set
            {
                if (this.CheckEvent(parsingFolder, value, nameof(ParsingFolder)))
                    this.parsingFolder = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Path to VAT Convert file")]
        [TzCopyProperty()]
        public string VatConvertPath
        {
            get
            {
                return this.vatConvertPath;
            }
            set
            {
                if (this.CheckEvent(vatConvertPath, value, nameof(VatConvertPath)))
                    this.vatConvertPath = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Path to VAT Convert file")]
        [TzCopyProperty()]
        public string CurrencyConvertPath
        {
            get
            {
                return this.currencyConvertPath;
            }
            set
            {
                if (this.CheckEvent(currencyConvertPath, value, nameof(CurrencyConvertPath)))
                    this.currencyConvertPath = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Abacus Sign in Reporting Option")]
        [TzCopyProperty()]
        public string AbacusSignOption
        {
            get
            {
                return this.abacusSignOption;
            }
            set
            {
                if (this.CheckEvent(abacusSignOption, value, nameof(AbacusSignOption)))
                    this.abacusSignOption = value;
            }
        }

        /// <summary>
        /// A stored flag that is set on its own. It is not computed from DataPath the way IsDir is.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("File or Folder source flag")]
        [TzCopyProperty()]
        public bool IsFileSource
        {
            get
            {
                return this.isFileSource;
            }
            set
            {
                if (this.CheckEvent(this.isFileSource, value, nameof(IsFileSource)))
                    this.isFileSource = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("GL Import flag")]
        [TzCopyProperty()]
        public bool IsGLImport
        {
            get
            {
                return this.isGLImport;
            }
            set
            {
                if (this.CheckEvent(this.isGLImport, value, nameof(IsGLImport)))
                    this.isGLImport = value;
            }
        }

        /// <summary>
        /// Stored as a flag next to ParsingFolder. Nothing in this class ties the two together.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("IsSaveParsingFiles")]
        [TzCopyProperty()]
        public bool IsSaveParsingFiles
        {
            get
            {
                return this.isSaveParsingFiles;
            }
            set
            {
                if (this.CheckEvent(this.isSaveParsingFiles, value, nameof(IsSaveParsingFiles)))
                    this.isSaveParsingFiles = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Create New VAT Period")]
        [TzCopyProperty()]
        public bool IsCreateNewVATPeriod
        {
            get
            {
                return this.isCreateNewVATPeriod;
            }
            set
            {
                if (this.CheckEvent(this.isCreateNewVATPeriod, value, nameof(IsCreateNewVATPeriod)))
                    this.isCreateNewVATPeriod = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Ask User to VAT Convert")]
        [TzCopyProperty()]
        public bool IsVATConvert
        {
            get
            {
                return this.isVATConvert;
            }
            set
            {
                if (this.CheckEvent(this.isVATConvert, value, nameof(IsVATConvert)))
                    this.isVATConvert = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Ask User to Currency Convert")]
        [TzCopyProperty()]
        public bool IsCurrencyConvert
        {
            get
            {
                return this.isCurrencyConvert;
            }
            set
            {
                if (this.CheckEvent(this.isCurrencyConvert, value, nameof(IsCurrencyConvert)))
                    this.isCurrencyConvert = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("VATSimplified")]
        [TzCopyProperty()]
        public bool VATSimplified
        {
            get
            {
                return this.vatSimplified;
            }
            set
            {
                if (this.CheckEvent(this.vatSimplified, value, nameof(VATSimplified)))
                    this.vatSimplified = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("IsCommaSeparator")]
        [TzCopyProperty()]
        public bool IsCommaSeparator
        {
            get
            {
                return this.isCommaSeparator;
            }
            set
            {
                if (this.CheckEvent(this.isCommaSeparator, value, nameof(IsCommaSeparator)))
                    this.isCommaSeparator = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Is Rename file to '*.BAK'")]
        [TzCopyProperty()]
        public bool IsRenameFileToBAK
        {
            get
            {
                return this.isRenameFileToBAK;
            }
            set
            {
                if (this.CheckEvent(this.isRenameFileToBAK, value, nameof(IsRenameFileToBAK)))
                    this.isRenameFileToBAK = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("WithUserData")]
        [TzCopyProperty()]
        public bool WithUserData
        {
            get
            {
                return this.withUserData;
            }
            set
            {
                if (this.CheckEvent(this.withUserData, value, nameof(WithUserData)))
                    this.withUserData = value;
            }
        }

        /// <summary>
        /// Holds a TzImportVatConversionKind and starts at its Default member. The property name
        /// differs from the Description text shown in property grids.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use Default Vat Convert")]
        [TzCopyProperty()]
        public TzImportVatConversionKind ImportVatConversionKind
        {
            get
            {
                return this.importVatConversionKind;
            }
            set
            {
                if (this.CheckEvent(this.importVatConversionKind, value, nameof(ImportVatConversionKind)))
                    this.importVatConversionKind = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use Default Currency Convert")]
        [TzCopyProperty()]
        public bool UseDefaultCurrencyConvert
        {
            get
            {
                return this.useDefaultCurrencyConvert;
            }
            set
            {
                if (this.CheckEvent(this.useDefaultCurrencyConvert, value, nameof(UseDefaultCurrencyConvert)))
                    this.useDefaultCurrencyConvert = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use Custom Start Numbers")]
        [TzCopyProperty()]
        public bool UseCustomStartNumbers
        {
            get
            {
                return this.useCustomStartNumbers;
            }
            set
            {
                if (this.CheckEvent(this.useCustomStartNumbers, value, nameof(UseCustomStartNumbers)))
                    this.useCustomStartNumbers = value;
            }
        }
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use Default Encoding")]
        [TzCopyProperty()]
        public bool UseDefaultEncoding
        {
            get
            {
                return this.useDefaultEncoding;
            }
            set
            {
                if (this.CheckEvent(this.useDefaultEncoding, value, nameof(UseDefaultEncoding)))
                    this.useDefaultEncoding = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use Fibu Datum as Invoice Date in TAF/Sesam")]
        [TzCopyProperty()]
        public bool UseFibuDatum
        {
            get
            {
                return this.useFibuDatum;
            }
            set
            {
                if (this.CheckEvent(this.useFibuDatum, value, nameof(UseFibuDatum)))
                    this.useFibuDatum = value;
            }
        }
        /// <summary>
        /// Overrides the base template's IsBeam with a stored field behind CheckEvent. The Beam
        /// singleton above does not assign it, so it starts false there as well.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Use In Monitoring")]
        [TzCopyProperty()]
        public override bool IsBeam
        {
            get
            {
                return this.isBeam;
            }
            set
            {
                if (this.CheckEvent(this.isBeam, value, nameof(IsBeam)))
                    this.isBeam = value;
            }
        }
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Replace booking text")]
        [TzCopyProperty()]
        public bool ReplaceBookingText
        {
            get
            {
                return this.replaceBookingText;
            }
            set
            {
                if (this.CheckEvent(this.replaceBookingText, value, nameof(ReplaceBookingText)))
                    this.replaceBookingText = value;
            }
        }

        /// <summary>
        /// This setter assigns directly and does not call CheckEvent, unlike the neighbouring
        /// properties. A new GUID is stored even when no check would have approved it.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Template Client Guid")]
        [TzCopyProperty()]
        public Guid TemplateClientGuid
        {
            get
            {
                return this.templateClientGuid;
            }
            set
            {
                this.templateClientGuid = value;
            }
        }

        /// <summary>
        /// Defaults to -1 through its field. The setter has no range check, so any int is accepted
        /// once CheckEvent approves it.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Number Range FID")]
        [TzCopyProperty()]
        public int UpdateNumRangeFID
        {
            get
            {
                return this.updateNumRangeFID;
            }
            set
            {
                if (this.CheckEvent(this.updateNumRangeFID, value, nameof(UpdateNumRangeFID)))
                    this.updateNumRangeFID = value;
            }
        }

        /// <summary>
        /// Starts at 1. AddressNum, ReceivablesNum and PayablesNum are separate start numbers, each
        /// behind its own CheckEvent call, and none is bounds-checked here.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Start Address Num#")]
        [TzCopyProperty()]
        public int AddressNum
        {
            get
            {
                return this.addressNum;
            }
            set
            {
                if (this.CheckEvent(this.addressNum, value, nameof(AddressNum)))
                    this.addressNum = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Start Receivables Num#")]
        [TzCopyProperty()]
        public int ReceivablesNum
        {
            get
            {
                return this.receivablesNum;
            }
            set
            {
                if (this.CheckEvent(this.receivablesNum, value, nameof(ReceivablesNum)))
                    this.receivablesNum = value;
            }
        }

        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Start Payables Num#")]
        [TzCopyProperty()]
        public int PayablesNum
        {
            get
            {
                return this.payablesNum;
            }
            set
            {
                if (this.CheckEvent(this.payablesNum, value, nameof(PayablesNum)))
                    this.payablesNum = value;
            }
        }

        /// <summary>
        /// Holds a code page number rather than an Encoding object, so the setting can be stored as
        /// a plain integer. It is kept next to UseDefaultEncoding but not linked to it in this
        /// class.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("File Encoding CodePage")]
        [TzCopyProperty()]
        public int CodePage
        {
            get
            {
                return this.codePage;
                
            }
            set
            {
                if (this.CheckEvent(this.codePage, value, nameof(CodePage)))
                    this.codePage = value;
            }
        }

        /// <summary>
        /// Starts as "de-CH". The value is accepted as any string, so an unknown culture name is
        /// not caught here.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Thread Culture Name")]
        [TzCopyProperty()]
        public string CultureName
        {
            get
            {
                return this.cultureName;
            }
            set
            {
                if (this.CheckEvent(cultureName, value, nameof(CultureName)))
                    this.cultureName = value;
            }
        }

        /// <summary>
        /// The template client is held twice, as this name and as TemplateClientGuid. The two
        /// properties are set independently and are not kept consistent by this class.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Template Client Name")]
        [TzCopyProperty()]
        public string TemplateClient
        {
            get
            {
                return this.templateClient;
            }
            set
            {
                if (this.CheckEvent(templateClient, value, nameof(TemplateClient)))
                    this.templateClient = value;
            }
        }


        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Import Client Name")]
        [TzCopyProperty()]
        public string ImportClient
        {
            get
            {
                return this.importClient;
            }
            set
            {
                if (this.CheckEvent(importClient, value, nameof(ImportClient)))
                    this.importClient = value;
            }
        }
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Database storage")]
        [TzCopyProperty()]
        public string DBStorage
        {
            get
            {
                return this.dbStorage;
            }
            set
            {
                if (this.CheckEvent(dbStorage, value, nameof(DBStorage)))
                    this.dbStorage = value;
            }
        }
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Automatically recalculate contra account")]
        [TzCopyProperty()]
        public bool IsAutoSetContraAccount
        {
            get
            {
                return this.isAutoSetContraAccount;
            }
            set
            {
                if (this.CheckEvent(this.isAutoSetContraAccount, value, nameof(IsAutoSetContraAccount)))
                    this.isAutoSetContraAccount = value;
            }
        }

        #endregion


        #region ctors
        /// <summary>
        /// Leaves every setting at its field default. The static Default and Beam properties use
        /// this constructor before adding their GUID and localization delegates.
        /// </summary>
        public TzImportSettings()
        {
        }

        /// <summary>
        /// Passes the template's name and description to the TzTemplateSettings constructor. All
        /// import-specific fields still start at their defaults.
        /// </summary>
        public TzImportSettings(string name, string description)
            : base(name, description)
        {
        }

        #endregion
        /// <summary>
        /// The negation of an equality test: every import kind except FULL_CLIENT is
        /// client-dependent. For example, CUSTOM gives true even when its filter contains
        /// TzTable.Client.
        /// </summary>
        public override bool IsClientDependent()
        {
            return !(importKind == TzImportKind.FULL_CLIENT);
        }

        /// <summary>
        /// Decides only from the text of DataPath and does not touch the file system.
        /// "C:\Data\Import" gives true, "C:\Data\a.xml" gives false, and an empty or null path
        /// gives false. A folder name containing a dot, such as "C:\v1.2", counts as having the
        /// extension ".2" and gives false.
        /// </summary>
        public bool IsDir
        {
            get
            {
                return (!string.IsNullOrEmpty(this.DataPath) && string.IsNullOrEmpty(Path.GetExtension(this.DataPath)));
            }
        }

        #region Localize

        /// <summary>
        /// Wraps the localized text in angle brackets with spaces, so the text "Monitor" becomes
        /// "&lt; Monitor &gt;". The Beam singleton uses it as its name handler. The settings
        /// argument is not read.
        /// </summary>
        string LocalizeBeamName(TzTemplateSettings settings)
        {
            return string.Format("< {0} >",
                TzLocalization.CreateText(298625, "Monitor"));
        }

        /// <summary>
        /// Uses the same localization id as the name but asks for tooltip text, with its own
        /// fallback string. The settings argument is not read.
        /// </summary>
        string LocalizeBeamDescription(TzTemplateSettings settings)
        {
            return TzLocalization.CreateToolTipText(298625, "Template for Import Monitor");
        }
        #endregion
    }

    /// <summary>
    /// Export counterpart of TzImportSettings. It follows the same CheckEvent setter pattern and
    /// attribute set, plus compression and date options, and has no Beam template.
    /// </summary>
    public class TzExportSettings : TzTemplateSettings
    {
        #region fields

        /// <summary>
        /// A fresh export template writes a whole client to XML, matching the import defaults.
        /// </summary>
        private TzExportKind exportKind = TzExportKind.FULL_CLIENT;
        private TzExportTarget exportTarget = TzExportTarget.XML;
        private TzFilter tableFilter = TzTypesSettings.DefaultTableFilter;
        private CheckState systemDataState = CheckState.Checked;
        /// <summary>
        /// Starts with no compression, so WithCompression is false until ZipLevel is changed.
        /// </summary>
        private TzZipLevel zipLevel = TzZipLevel.Nothing;
        private bool isAutoDependentTables;
        private bool isAnonymized;
        private bool isExportDocs;

        /// <summary>
        /// A separate static from the import class's DefaultDataPath, set from the same Personal
        /// folder. Changing one does not affect the other.
        /// </summary>
        public static string DefaultDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        private string dataPath = String.Empty;
        private bool withUserData = true;
        private bool isAutoFileName = true;
        /// <summary>
        /// Public fields like the import class's isMigration and isRestore. Writes to them bypass
        /// CheckEvent, and they carry no config or copy attributes.
        /// </summary>
        public bool isMigration = false;
        public bool isRestore = false;
        /// <summary>
        /// Both dates start at TzDataColumn.SqlMinDateTime rather than at DateTime.MinValue, so
        /// they begin at that shared column constant.
        /// </summary>
        private DateTime mandalinkDocDate = TzDataColumn.SqlMinDateTime;
        private DateTime mandalinkModifyDate = TzDataColumn.SqlMinDateTime;
        private bool isVATConvert = true;
        private TzImportVatConversionKind importVatConversionKind = TzImportVatConversionKind.Default;
        private string vatConvertPath = string.Empty;

        /// <summary>
        /// Public backing field, rebuilt lazily by Default whenever it is null.
        /// </summary>
        public static TzExportSettings _default = null;
        /// <summary>
        /// Shares one export template the same way TzImportSettings.Default does: an empty GUID
        /// plus the inherited default name and description handlers.
        /// </summary>
        public static TzExportSettings Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new TzExportSettings();
                    _default.GUID = Guid.Empty;
                    _default.LocalizeName = new TzTemplateSettingsNameEventHandler(_default.LocalizeDefaultName);
                    _default.LocalizeDescription = new TzTemplateSettingsNameEventHandler(_default.LocalizeDefaultDescription);
                 }
                return _default;
            }
        }
        #endregion

        #region properties

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Export Target")]
        [TzCopyProperty()]
        public TzExportTarget ExportTarget
        {
            get
            {
                return this.exportTarget;
            }
            set
            {
                if (this.CheckEvent(this.exportTarget, value, nameof(ExportTarget)))
                    this.exportTarget = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("ExportKind")]
        [TzCopyProperty()]
        public TzExportKind ExportKind
        {
            get
            {
                return this.exportKind;
            }
            set
            {
                if (this.CheckEvent(this.exportKind, value, nameof(ExportKind)))
                    this.exportKind = value;
            }
        }

        /// <summary>
        /// Designer serialization writes the filter's contents, as with the import TableFilter. The
        /// initial filter is read from TzTypesSettings.DefaultTableFilter.
        /// </summary>
        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Table Filter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TzCopyProperty()]
        public TzFilter TableFilter
        {
            get
            {
                return this.tableFilter;
            }
            set
            {
                if (this.CheckEvent(tableFilter, value, nameof(TableFilter)))
                    this.tableFilter = value;
            }

        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("System Data State")]
        [TzCopyProperty()]
        public CheckState SystemDataState
        {
            get
            {
                return this.systemDataState;
            }
            set
            {
                if (this.CheckEvent(this.systemDataState, value, nameof(SystemDataState)))
                    this.systemDataState = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Zip Compression")]
        [TzCopyProperty()]
        public TzZipLevel ZipLevel
        {
            get
            {
                return this.zipLevel;
            }
            set
            {
                if (this.CheckEvent(this.zipLevel, value, nameof(ZipLevel)))
                    this.zipLevel = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Path to data file/folder")]
        [TzCopyProperty()]
        public string DataPath
        {
            get
            {
                return this.dataPath;
            }
            set
            {
                if (this.CheckEvent(dataPath, value, nameof(DataPath)))
                {
                    this.dataPath = value;
                }
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("WithUserData")]
        [TzCopyProperty()]
        public bool WithUserData
        {
            get
            {
                return this.withUserData;
            }
            set
            {
                if (this.CheckEvent(this.withUserData, value, nameof(WithUserData)))
                    this.withUserData = value;
            }
        }

        /// <summary>
        /// Computed from ZipLevel and has no setter, so it lacks the config and copy attributes.
        /// Any level other than Nothing reports true.
        /// </summary>
        [Category("Export Settings")]
        [Description("WithCompression")]
        public bool WithCompression
        {
            get
            {
                return this.zipLevel != TzZipLevel.Nothing;
            }
        }

        /// <summary>
        /// Assigns directly without calling CheckEvent, so changes to this flag are never checked
        /// or rejected.
        /// </summary>
        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Is Auto Set Dependents Tables")]
        [TzCopyProperty()]
        public bool IsAutoDependentTables
        {
            get
            {
                return this.isAutoDependentTables;
            }
            set
            {
                this.isAutoDependentTables = value;
            }
        }

        /// <summary>
        /// Stored independently of DataPath. Nothing in this class changes DataPath when the flag
        /// is set.
        /// </summary>
        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Generate File Name flag")]
        [TzCopyProperty()]
        public bool IsAutoFileName
        {
            get
            {
                return this.isAutoFileName;
            }
            set
            {
                if (this.CheckEvent(this.isAutoFileName, value, nameof(IsAutoFileName)))
                    this.isAutoFileName = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Is anonymized data flag")]
        [TzCopyProperty()]
        public bool IsAnonymized
        {
            get
            {
                return this.isAnonymized;
            }
            set
            {
                if (this.CheckEvent(this.isAnonymized, value, nameof(IsAnonymized)))
                    this.isAnonymized = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Export docs flag")]
        [TzCopyProperty()]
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

        /// <summary>
        /// Reads and writes through CheckEvent like the other properties, starting from the SQL
        /// minimum date constant. No check against that minimum happens here.
        /// </summary>
        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("MandalinkDocDate")]
        [TzCopyProperty()]
        public DateTime MandalinkDocDate
        {
            get
            {
                return this.mandalinkDocDate;
            }
            set
            {
                if (this.CheckEvent(this.mandalinkDocDate, value, nameof(MandalinkDocDate)))
                    this.mandalinkDocDate = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("MandalinkModifyDate")]
        [TzCopyProperty()]
        public DateTime MandalinkModifyDate
        {
            get
            {
                return this.mandalinkModifyDate;
            }
            set
            {
                if (this.CheckEvent(this.mandalinkModifyDate, value, nameof(MandalinkModifyDate)))
                    this.mandalinkModifyDate = value;
            }
        }

        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Ask User to VAT Convert")]
        [TzCopyProperty()]
        public bool IsVATConvert
        {
            get
            {
                return this.isVATConvert;
            }
            set
            {
                if (this.CheckEvent(this.isVATConvert, value, nameof(IsVATConvert)))
                    this.isVATConvert = value;
            }
        }

        /// <summary>
        /// Stored in the field named importVatConversionKind but exposed under this name. The
        /// property name, not the field name, is what reaches CheckEvent.
        /// </summary>
        [TzConfigItem()]
        [Category("Export Settings")]
        [Description("Use Default Vat Convert")]
        [TzCopyProperty()]
        public TzImportVatConversionKind ExportVatConversionKind
        {
            get
            {
                return this.importVatConversionKind;
            }
            set
            {
                if (this.CheckEvent(this.importVatConversionKind, value, nameof(ExportVatConversionKind)))
                    this.importVatConversionKind = value;
            }
        }


        /// <summary>
        /// Starts as an empty string. No existence or format check is made on the path here.
        /// </summary>
        [TzConfigItem()]
        [Category("Import Settings")]
        [Description("Path to VAT Convert file")]
        [TzCopyProperty()]
        public string VatConvertPath
        {
            get
            {
                return this.vatConvertPath;
            }
            set
            {
                if (this.CheckEvent(vatConvertPath, value, nameof(VatConvertPath)))
                    this.vatConvertPath = value;
            }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Leaves every export setting at its field default. Default builds its shared instance
        /// with this constructor.
        /// </summary>
        public TzExportSettings()
        {
        }

        /// <summary>
        /// Forwards the name and description to TzTemplateSettings and sets nothing else.
        /// </summary>
        public TzExportSettings(string name, string description)
            : base(name, description)
        {
        }

        #endregion
    }

    /// <summary>
    /// Base DMS Provider item for list of files storage
    /// </summary>
    /// <typeparam name="TFilePoxySettings"></typeparam>
    public abstract class BaseListDMSProviderItem<TFilePoxySettings> : DMSProviderItem
        where TFilePoxySettings : class, IBaseListFileProxySettings, new()
    {
    }

    /// <summary>
    /// Groups a caption with two optional value slots: a main property and a secondary value
    /// property. Each slot has a default and a new value. The properties are captured as expression
    /// trees rather than delegates, so the member a lambda such as () =&gt; obj.Name refers to can
    /// be read from the tree as well as evaluated.
    /// </summary>
    public class BaseListMandatoryField
    {
        #region auto properties

        /// <summary>
        /// Field caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Field default value
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Field new value to save to
        /// </summary>
        public string NewValue { get; set; }


        /// <summary>
        /// Field property to enter new value
        /// </summary>
        public Expression<Func<string>> Property { get; set; }

        /// <summary>
        /// Field property containing value
        /// </summary>
        public Expression<Func<string>> PropertyValueProperty { get; set; }

        /// <summary>
        /// Field default value for value property
        /// </summary>
        public string PropertyValueDefaultValue { get; set; }

        /// <summary>
        /// Field new value to save to for value property
        /// </summary>
        public string PropertyValueNewValue { get; set; }

        #endregion

        #region ctors

        /// <summary>
        /// Fills only the main slot. PropertyValueProperty, PropertyValueDefaultValue and both
        /// NewValue properties stay null until assigned.
        /// </summary>
        public BaseListMandatoryField(string caption, string defaultValue, Expression<Func<string>> property)
        {
            Caption = caption;
            DefaultValue = defaultValue;
            Property = property;
        }

        /// <summary>
        /// Fills both slots. The default for the value property comes before its expression,
        /// mirroring the defaultValue, property order of the main slot. NewValue and
        /// PropertyValueNewValue stay null.
        /// </summary>
        public BaseListMandatoryField(string caption, string defaultValue, Expression<Func<string>> property, string propertyValueDefaultValue, Expression<Func<string>> propertyValueProperty)
        {
            Caption = caption;
            DefaultValue = defaultValue;
            Property = property;
            PropertyValueProperty = propertyValueProperty;
            PropertyValueDefaultValue = propertyValueDefaultValue;
        }

        #endregion
    }


    /// <summary>
    /// Specifies Type of DMS file proxy storage
    /// </summary>
    public class FileProxySettingsTypeAttribute : System.Attribute
    {
        /// <summary>
        /// Type of DMS file proxy storage
        /// </summary>
        public DMSType Type { get; private set; }


        /// <summary>
        /// Cnstructor
        /// </summary>
        /// <param name="dmsType"></param>
        public FileProxySettingsTypeAttribute(DMSType dmsType)
        {
            // The private setter makes the DMS type fixed once the attribute is constructed.
            Type = dmsType;
        }


        /// <summary>
        /// Get Type of DMS file proxy storage for specific type
        /// </summary>
        /// <param name="type">Type of file proxy storage</param>
        /// <returns>Type of DMS file proxy storage</returns>
        public static DMSType GetType(Type type)
        {
            // A static method with a Type parameter. It is distinct from the instance GetType()
            // every object has, so calls must pass the type to inspect. It reads the attribute's
            // Type through the GetAttributeValue extension with a selector lambda.
            return type.GetAttributeValue((FileProxySettingsTypeAttribute attr) => attr.Type);
        }
    }

    /// <summary>
    /// Sublist items defining values, taken from casette content
    /// </summary>
    [Serializable]
    public class SubListItem
    {
        /// <summary>
        /// Item name, be default equal to property name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value to saven at runtime
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Possible sublist values
        /// </summary>
        public string[] Values { get; set; }
    }

    /// <summary>
    /// Base class for DMS profile Storage
    /// </summary>
    /// <typeparam name="TFileProxySettings">File proxy that supports storage in list</typeparam>
    public abstract class BaseListDMSSettings<TFileProxySettings> : DMSProfileSettings
        where TFileProxySettings : class, IBaseListFileProxySettings, new()
    {
        /// <summary>
        /// Create Transaction settings instance
        /// </summary>
        protected override IDMSTransactionFileSettings OnCreateTransactionSettings()
        {
            // Each factory in this class returns a new object each time it is called, closed over
            // the same TFileProxySettings as the profile.
            return new BaseListTransactionDMSSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Create Receivables settings instance
        /// </summary>
        protected override IDMSInvoiceFileSettings OnCreateReceivablesSettings()
        {
            // Receivables and payables both get BaseListInvoiceDMSSettings of the same proxy type.
            // They are separate instances, so each area keeps its own settings.
            return new BaseListInvoiceDMSSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Create Payables settings instance
        /// </summary>
        protected override IDMSInvoiceFileSettings OnCreatePayablesSettings()
        {
            // The same type as the receivables factory, but a separate object.
            return new BaseListInvoiceDMSSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Create Report settings instance
        /// </summary>
        protected override IDMSReportFileSettings OnCreateReportSettings()
        {
            // Returns BaseListReportDMSSettings bound to the profile's proxy type.
            return new BaseListReportDMSSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Create Client settings instance
        /// </summary>
        protected override IDMSClientFileSettings OnCreateClientSettings()
        {
            // Returns BaseListDMSClientFileSettings bound to the profile's proxy type.
            return new BaseListDMSClientFileSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Create Contact settings instance
        /// </summary>
        protected override IDMSFileSettings OnCreateFileSettings()
        {
            // The generic file settings are built the same way, so every area of a list-based
            // profile shares one proxy settings type.
            return new BaseListDMSFileSettings<TFileProxySettings>();
        }
    }
}
