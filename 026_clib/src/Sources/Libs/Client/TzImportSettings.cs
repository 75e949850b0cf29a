/*
 * Holds the settings of one import template: where the data comes from (file, SFB ini, TAF or
 * CSV), what kind of import runs, conversion options, start numbers and encoding. Each setting is
 * a property whose setter first calls the inherited CheckEvent and keeps the old value when that
 * call returns false. Two shared instances, Default and Beam, are built on first use and differ in
 * GUID and in the delegates that produce their localized name and description. GetFiles lists the
 * files in a directory that match the current ImportSource, and GetContent uses it to turn
 * DataPath into an ordered list of import entries. For CSV sources, GetAnotherCSVFiles separates
 * the fixed set of standard sfb*.csv names from any other CSV files, so the standard ones form a
 * single pipe-joined entry while the others stay separate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ATM;

namespace TelbeNix
{
    /// <summary>
    /// Takes naming, GUID, the localization delegates and CheckEvent from TzTemplateSettings, and
    /// overrides the base members IsBeam and IsClientDependent.
    /// </summary>
    public class TzImportSettings : TzTemplateSettings
    {
        /// <summary>
        /// Backing field of Default. It is public, so assigning null or another instance here
        /// changes what the next read of Default returns.
        /// </summary>
        public static TzImportSettings _default;
        /// <summary>
        /// Backing field of Beam, with the same public exposure as _default.
        /// </summary>
        public static TzImportSettings _beam;
        private IxtaVik.TzImportSource importSource = IxtaVik.TzImportSource.File;
        private IxtaVik.TzImportKind importKind = IxtaVik.TzImportKind.NewClient;
        private IxtaVik.TzDocHandlingKind docHandlingKind;
        /// <summary>
        /// IsNewClient reads this filter: for a Restore import, whether it holds the Client table
        /// decides if the import counts as a new client.
        /// </summary>
        private IxtaVik.TzFilter tableFilter = IxtaVik.TzTypesSettings.DefaultTableFilter;
        private CheckState systemDataState = CheckState.Checked;
        private string dataPath = string.Empty;
        private string parsingFolder = string.Empty;
        private string vatConvertPath = string.Empty;
        private string currencyConvertPath = string.Empty;
        private string abacusSignOption = "KMU";
        private bool isFileSource = true;
        private bool isGLImport;
        private bool isSaveParsingFiles;
        private bool isCreateNewVATPeriod = true;
        private bool isVATConvert = true;
        private bool isCurrencyConvert;
        /// <summary>
        /// Starting guess for CSV table detection when GetContent sorts extra CSV files. Detection
        /// works on a local copy, so sorting never changes this field.
        /// </summary>
        private bool isCommaSeparator = true;
        private bool isRenameFileToBAK = true;
        private bool withUserData = true;
        private bool useDefaultEncoding = true;
        private bool isAutoSetContraAccount = true;
        private IxtaVik.TzImportVatConversionKind importVatConversionKind = IxtaVik.TzImportVatConversionKind.Netto;
        private bool useDefaultCurrencyConvert = true;
        private string templateClient = string.Empty;
        private System.Guid templateClientGuid = System.Guid.Empty;
        private int updateNumRangeFID = -1;
        private bool useCustomStartNumbers;
        /// <summary>
        /// Start numbers for addresses, receivables and payables, each 1 by default. They are
        /// stored here apart from the UseCustomStartNumbers flag.
        /// </summary>
        private int addressNum = 1;
        private int receivablesNum = 1;
        private int payablesNum = 1;
        /// <summary>
        /// Read from Encoding.Default when each instance is constructed, so it holds the machine's
        /// default code page at that moment rather than a fixed number.
        /// </summary>
        private int codePage = System.Text.Encoding.Default.CodePage;
        private string cultureName = "de-CH";
        private string importClient = string.Empty;
        /// <summary>
        /// Public field, so writes to it skip CheckEvent, and it has none of the attributes the
        /// properties carry.
        /// </summary>
        public string parserName = "Parsing";
        private bool isBeam;
        private bool replaceBookingText;
        private bool useFibuDatum;
        private bool vatSimplified;
        private string dbStorage = string.Empty;
        /// <summary>
        /// These five public flags, like parserName, are written directly with no CheckEvent call
        /// and no TzCopyProperty attribute.
        /// </summary>
        public bool csvFolder;
        public bool withConfirmation;
        public bool ignoreErrors;
        public bool isMigration;
        public bool isRestore;

        /// <summary>
        /// On first read this creates the instance, gives it an empty GUID and attaches the default
        /// name and description localizers. Every later read returns that same object.
        /// </summary>
        public static TzImportSettings Default
        {
            get
            {
                if (TzImportSettings._default == null)
                {
                    TzImportSettings._default = new TzImportSettings();
                    TzImportSettings._default.GUID = System.Guid.Empty;
                    TzImportSettings._default.LocalizeName = new TzTemplateSettingsNameEventHandler(TzImportSettings._default.LocalizeDefaultName);
                    TzImportSettings._default.LocalizeDescription = new TzTemplateSettingsNameEventHandler(TzImportSettings._default.LocalizeDefaultDescription);
                }
                return TzImportSettings._default;
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as Default, but takes its GUID from
        /// TzTypesSettings.BeamGUID and its name and description from LocalizeBeamName and
        /// LocalizeBeamDescription below.
        /// </summary>
        public static TzImportSettings Beam
        {
            get
            {
                if (TzImportSettings._beam == null)
                {
                    TzImportSettings._beam = new TzImportSettings();
                    TzImportSettings._beam.GUID = IxtaVik.TzTypesSettings.BeamGUID;
                    TzImportSettings._beam.LocalizeName = new TzTemplateSettingsNameEventHandler(TzImportSettings._beam.LocalizeBeamName);
                    TzImportSettings._beam.LocalizeDescription = new TzTemplateSettingsNameEventHandler(TzImportSettings._beam.LocalizeBeamDescription);
                }
                return TzImportSettings._beam;
            }
        }

        /// <summary>
        /// Hidden from property grids, because it has no setter and is derived from ImportKind and
        /// TableFilter.
        /// </summary>
        [Browsable(false)]
        public bool IsNewClient
        {
            get
            {
                // NewClient always gives true. Restore gives true only when TableFilter contains
                // the Client table, so a restore whose filter lacks Client gives false. Every
                // other kind gives false.
                switch (this.importKind)
                {
                    case IxtaVik.TzImportKind.NewClient:
                        return true;
                    case IxtaVik.TzImportKind.Restore:
                        return this.tableFilter.Contains(IxtaVik.TzTable.Client);
                    default:
                        return false;
                }
            }
        }

        public TzImportSettings()
        {
        }

        /// <summary>
        /// Passes name and description to the base constructor; the field initializers above still
        /// supply every import default.
        /// </summary>
        public TzImportSettings(string name, string description)
          : base(name, description)
        {
        }

        /// <summary>
        /// True for every kind except NewClient, so a Restore is client dependent here even when
        /// IsNewClient also reports true for it.
        /// </summary>
        public override bool IsClientDependent() => this.importKind != IxtaVik.TzImportKind.NewClient;

        [IxtaVik.TzConfigItemAttribute]
        [Description("Import Source")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public IxtaVik.TzImportSource ImportSource
        {
            get => this.importSource;
            set
            {
                // CheckEvent receives the old value, the new value and the property name. When it
                // returns false the assignment is skipped and the field keeps its current value;
                // every CheckEvent-guarded setter below follows this pattern.
                if (!this.CheckEvent((object)this.importSource, (object)value, nameof(ImportSource)))
                    return;
                this.importSource = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("ImportKind")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public IxtaVik.TzImportKind ImportKind
        {
            get => this.importKind;
            set
            {
                if (!this.CheckEvent((object)this.importKind, (object)value, nameof(ImportKind)))
                    return;
                this.importKind = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Doc# Handling Kind")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public IxtaVik.TzDocHandlingKind DocHandlingKind
        {
            get => this.docHandlingKind;
            set
            {
                if (!this.CheckEvent((object)this.docHandlingKind, (object)value, nameof(DocHandlingKind)))
                    return;
                this.docHandlingKind = value;
            }
        }

        /// <summary>
        /// Content serialization visibility makes designers write out the filter's contents instead
        /// of treating the property as a single value.
        /// </summary>
        [IxtaVik.TzConfigItemAttribute]
        [Description("Table Filter")]
        [Category("Import Settings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TzCopyProperty]
        public IxtaVik.TzFilter TableFilter
        {
            get => this.tableFilter;
            set
            {
                if (!this.CheckEvent(this.tableFilter, value, nameof(TableFilter)))
                    return;
                this.tableFilter = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("System Data State")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public CheckState SystemDataState
        {
            get => this.systemDataState;
            set
            {
                if (!this.CheckEvent((object)this.systemDataState, (object)value, nameof(SystemDataState)))
                    return;
                this.systemDataState = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Path to data file/folder")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string DataPath
        {
            get => this.dataPath;
            set
            {
                if (!this.CheckEvent(this.dataPath, value, nameof(DataPath)))
                    return;
                this.dataPath = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Folder for parsing files")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string ParsingFolder
        {
            get => this.parsingFolder;
            set
            {
                if (!this.CheckEvent(this.parsingFolder, value, nameof(ParsingFolder)))
                    return;
                this.parsingFolder = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Path to VAT Convert file")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string VatConvertPath
        {
            get => this.vatConvertPath;
            set
            {
                if (!this.CheckEvent(this.vatConvertPath, value, nameof(VatConvertPath)))
                    return;
                this.vatConvertPath = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Path to VAT Convert file")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string CurrencyConvertPath
        {
            get => this.currencyConvertPath;
            set
            {
                if (!this.CheckEvent(this.currencyConvertPath, value, nameof(CurrencyConvertPath)))
                    return;
                this.currencyConvertPath = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Abacus Sign in Reporting Option")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string AbacusSignOption
        {
            get => this.abacusSignOption;
            set
            {
                if (!this.CheckEvent(this.abacusSignOption, value, nameof(AbacusSignOption)))
                    return;
                this.abacusSignOption = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("File or Folder source flag")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsFileSource
        {
            get => this.isFileSource;
            set
            {
                if (!this.CheckEvent((object)this.isFileSource, (object)value, nameof(IsFileSource)))
                    return;
                this.isFileSource = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("GL Import flag")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsGLImport
        {
            get => this.isGLImport;
            set
            {
                if (!this.CheckEvent((object)this.isGLImport, (object)value, nameof(IsGLImport)))
                    return;
                this.isGLImport = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("IsSaveParsingFiles")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsSaveParsingFiles
        {
            get => this.isSaveParsingFiles;
            set
            {
                if (!this.CheckEvent((object)this.isSaveParsingFiles, (object)value, nameof(IsSaveParsingFiles)))
                    return;
                this.isSaveParsingFiles = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Create New VAT Period")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsCreateNewVATPeriod
        {
            get => this.isCreateNewVATPeriod;
            set
            {
                if (!this.CheckEvent((object)this.isCreateNewVATPeriod, (object)value, nameof(IsCreateNewVATPeriod)))
                    return;
                this.isCreateNewVATPeriod = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Ask User to VAT Convert")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsVATConvert
        {
            get => this.isVATConvert;
            set
            {
                if (!this.CheckEvent((object)this.isVATConvert, (object)value, nameof(IsVATConvert)))
                    return;
                this.isVATConvert = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Ask User to Currency Convert")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsCurrencyConvert
        {
            get => this.isCurrencyConvert;
            set
            {
                if (!this.CheckEvent((object)this.isCurrencyConvert, (object)value, nameof(IsCurrencyConvert)))
                    return;
                this.isCurrencyConvert = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("VATSimplified")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool VATSimplified
        {
            get => this.vatSimplified;
            set
            {
                if (!this.CheckEvent((object)this.vatSimplified, (object)value, nameof(VATSimplified)))
                    return;
                this.vatSimplified = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("IsCommaSeparator")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsCommaSeparator
        {
            get => this.isCommaSeparator;
            set
            {
                if (!this.CheckEvent((object)this.isCommaSeparator, (object)value, nameof(IsCommaSeparator)))
                    return;
                this.isCommaSeparator = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Is Rename file to '*.BAK'")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsRenameFileToBAK
        {
            get => this.isRenameFileToBAK;
            set
            {
                if (!this.CheckEvent((object)this.isRenameFileToBAK, (object)value, nameof(IsRenameFileToBAK)))
                    return;
                this.isRenameFileToBAK = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("WithUserData")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool WithUserData
        {
            get => this.withUserData;
            set
            {
                if (!this.CheckEvent((object)this.withUserData, (object)value, nameof(WithUserData)))
                    return;
                this.withUserData = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use Default Vat Convert")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public IxtaVik.TzImportVatConversionKind ImportVatConversionKind
        {
            get => this.importVatConversionKind;
            set
            {
                if (!this.CheckEvent((object)this.importVatConversionKind, (object)value, nameof(ImportVatConversionKind)))
                    return;
                this.importVatConversionKind = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use Default Currency Convert")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool UseDefaultCurrencyConvert
        {
            get => this.useDefaultCurrencyConvert;
            set
            {
                if (!this.CheckEvent((object)this.useDefaultCurrencyConvert, (object)value, nameof(UseDefaultCurrencyConvert)))
                    return;
                this.useDefaultCurrencyConvert = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use Custom Start Numbers")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool UseCustomStartNumbers
        {
            get => this.useCustomStartNumbers;
            set
            {
                if (!this.CheckEvent((object)this.useCustomStartNumbers, (object)value, nameof(UseCustomStartNumbers)))
                    return;
                this.useCustomStartNumbers = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use Default Encoding")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool UseDefaultEncoding
        {
            get => this.useDefaultEncoding;
            set
            {
                if (!this.CheckEvent((object)this.useDefaultEncoding, (object)value, nameof(UseDefaultEncoding)))
                    return;
                this.useDefaultEncoding = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use Fibu Datum as Invoice Date in TAF/Sesam")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool UseFibuDatum
        {
            get => this.useFibuDatum;
            set
            {
                if (!this.CheckEvent((object)this.useFibuDatum, (object)value, nameof(UseFibuDatum)))
                    return;
                this.useFibuDatum = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Use In Monitoring")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public override bool IsBeam
        {
            // Overrides the base IsBeam with its own backing field, guarded by CheckEvent like the
            // other settings.
            get => this.isBeam;
            set
            {
                if (!this.CheckEvent((object)this.isBeam, (object)value, nameof(IsBeam)))
                    return;
                this.isBeam = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Replace booking text")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool ReplaceBookingText
        {
            get => this.replaceBookingText;
            set
            {
                if (!this.CheckEvent((object)this.replaceBookingText, (object)value, nameof(ReplaceBookingText)))
                    return;
                this.replaceBookingText = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Template Client Guid")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public System.Guid TemplateClientGuid
        {
            get => this.templateClientGuid;
            // Unlike the other settings, this setter assigns directly without calling CheckEvent,
            // so no CheckEvent veto can stop the change.
            set => this.templateClientGuid = value;
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Number Range FID")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public int UpdateNumRangeFID
        {
            get => this.updateNumRangeFID;
            set
            {
                if (!this.CheckEvent((object)this.updateNumRangeFID, (object)value, nameof(UpdateNumRangeFID)))
                    return;
                this.updateNumRangeFID = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Start Address Num#")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public int AddressNum
        {
            get => this.addressNum;
            set
            {
                if (!this.CheckEvent((object)this.addressNum, (object)value, nameof(AddressNum)))
                    return;
                this.addressNum = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Start Receivables Num#")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public int ReceivablesNum
        {
            get => this.receivablesNum;
            set
            {
                if (!this.CheckEvent((object)this.receivablesNum, (object)value, nameof(ReceivablesNum)))
                    return;
                this.receivablesNum = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Start Payables Num#")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public int PayablesNum
        {
            get => this.payablesNum;
            set
            {
                if (!this.CheckEvent((object)this.payablesNum, (object)value, nameof(PayablesNum)))
                    return;
                this.payablesNum = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("File Encoding CodePage")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public int CodePage
        {
            get => this.codePage;
            set
            {
                if (!this.CheckEvent((object)this.codePage, (object)value, nameof(CodePage)))
                    return;
                this.codePage = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Thread Culture Name")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string CultureName
        {
            get => this.cultureName;
            set
            {
                if (!this.CheckEvent(this.cultureName, value, nameof(CultureName)))
                    return;
                this.cultureName = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Template Client Name")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string TemplateClient
        {
            get => this.templateClient;
            set
            {
                if (!this.CheckEvent(this.templateClient, value, nameof(TemplateClient)))
                    return;
                this.templateClient = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Import Client Name")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string ImportClient
        {
            get => this.importClient;
            set
            {
                if (!this.CheckEvent(this.importClient, value, nameof(ImportClient)))
                    return;
                this.importClient = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Database storage")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public string DBStorage
        {
            get => this.dbStorage;
            set
            {
                if (!this.CheckEvent(this.dbStorage, value, nameof(DBStorage)))
                    return;
                this.dbStorage = value;
            }
        }

        [IxtaVik.TzConfigItemAttribute]
        [Description("Automatically recalculate contra account")]
        [Category("Import Settings")]
        [TzCopyProperty]
        public bool IsAutoSetContraAccount
        {
            get => this.isAutoSetContraAccount;
            set
            {
                if (!this.CheckEvent((object)this.isAutoSetContraAccount, (object)value, nameof(IsAutoSetContraAccount)))
                    return;
                this.isAutoSetContraAccount = value;
            }
        }

        /// <summary>
        /// A non-empty path with no extension counts as a directory. For example, D:\imp is a
        /// directory and D:\imp\data.xml is not, and a folder whose name contains a dot counts as a
        /// file.
        /// </summary>
        public bool IsDir => !string.IsNullOrEmpty(this.DataPath) && string.IsNullOrEmpty(Path.GetExtension(this.DataPath));

        /// <summary>
        /// Returns the full paths of the files directly inside dir that fit ImportSource. It
        /// returns an empty list when the directory is missing, when the source has no pattern, or
        /// when listing fails.
        /// </summary>
        public List<string> GetFiles(string dir)
        {
            var list1 = new List<string>();
            try
            {
                var di = new DirectoryInfo(dir);
                // A missing directory returns the empty list early, without raising or showing an
                // error.
                if (!di.Exists)
                    return list1;
                var list2 = new List<FileInfo>();
                switch (ImportSource)
                {
                    case IxtaVik.TzImportSource.File:
                        // XML files are added before ZIP files, so within the result every .xml
                        // match comes ahead of every .zip match.
                        list2.AddRange(di.GetFiles("*.xml"));
                        list2.AddRange(di.GetFiles("*.zip"));                        
                        break;
                    case IxtaVik.TzImportSource.SFBIni:
                        // The SFB ini source matches only the one exact file name, not a wildcard
                        // pattern.
                        list2.AddRange(di.GetFiles("sfbini.dat"));
                        break;
                    case IxtaVik.TzImportSource.TAF:
                        list2.AddRange(di.GetFiles("*.taf"));
                        break;
                    case IxtaVik.TzImportSource.CSV:
                    // CSV and CSVOnly share the same pattern here; GetContent treats the two
                    // differently afterwards.
                    case IxtaVik.TzImportSource.CSVOnly:
                        list2.AddRange(di.GetFiles("*.csv"));
                        break;
                    // Any other source returns the empty list without listing the directory.
                    default:
                        return list1;
                }

                foreach (var fileInfo in list2)
                    list1.Add(fileInfo.FullName);
            }
            catch (ThreadAbortException)
            {
                // Rethrown before the general handler, so an aborting thread is not reported
                // through the error dialog below.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are shown to the user and then swallowed. The method still
                // returns list1, which is empty when the failure happens while listing, because
                // paths are copied only after the switch succeeds.
                IxtaVik.TzFormException.ShowException(ex, null, null);
            }

            return list1;
        }
        /// <summary>
        /// Builds the ordered entries for DataPath: a pipe-joined multi-file selection, subfolders
        /// that contain matching files, the folder itself, or single files. When contentOnly is
        /// false, the base folder is also placed first and DataPath itself last.
        /// </summary>
        public List<string> GetContent(bool contentOnly)
        {
            var stringList = new List<string>();
            // An empty DataPath returns an empty list even when contentOnly is false, so no folder
            // entry is added.
            if (string.IsNullOrEmpty(this.dataPath))
                return stringList;
            string path;
            // A pipe in DataPath marks a selection of several files. The whole string stays one
            // entry, and the base folder is taken from the first file TzImportFile resolves from
            // it.
            if (this.dataPath.Contains("|"))
            {
                path = Path.GetDirectoryName(new TzImportFile()
                {
                    path = this.dataPath
                }.GetFiles()[0]);
                stringList.Add(this.dataPath);
            }
            else
            {
                path = this.dataPath;
                // For an existing directory, each immediate subfolder is kept only if GetFiles
                // finds files in it for the current source, so subfolders are checked one level
                // deep.
                if (Directory.Exists(this.dataPath))
                {
                    var directoryInfo = new DirectoryInfo(this.dataPath);
                    foreach (var directory in directoryInfo.GetDirectories())
                    {
                        if (!(directory.FullName == this.dataPath) && this.GetFiles(directory.FullName).Count > 0)
                            stringList.Add(directory.FullName);
                    }
                }
                else
                    path = Path.GetDirectoryName(this.dataPath);
                // At this point path is DataPath when DataPath is an existing directory, and
                // otherwise its parent folder; for example, D:\imp\a.taf gives D:\imp.
                var files = GetFiles(path);
                if (files.Count > 0)
                {
                    // Only the CSV source splits standard from other CSV files. CSVOnly falls to
                    // the else branch, so each of its files becomes its own entry.
                    if (this.importSource == IxtaVik.TzImportSource.CSV)
                    {
                        // Separates the files whose names are not in the standard sfb*.csv set.
                        var anotherCsvFiles = GetAnotherCSVFiles(files);
                        if (anotherCsvFiles.Count == 0)
                        {
                            // With no extra CSV files, the folder alone is the entry, and its
                            // files are not listed one by one.
                            stringList.Add(path);
                        }
                        else
                        {
                            // The standard files are joined with '|' into one entry. For example,
                            // D:\imp holding sfbadr.csv, sfbkto.csv and extra.csv gives one joined
                            // entry for the two sfb files and a separate entry for extra.csv.
                            var list = files.Where(x => !anotherCsvFiles.Contains(x)).ToList();
                            var str1 = "";
                            if (list.Count > 0)
                            {
                                foreach (var str2 in list)
                                    str1 = str1 + (!string.IsNullOrEmpty(str1) ? "|" : "") + str2;
                                stringList.Add(str1);
                            }

                            // Extra CSV files are ordered by the TAF table that CSVHelper detects
                            // in each. Detection runs twice per comparison, once for each file.
                            anotherCsvFiles.Sort((x, y) =>
                            {
                                // Each comparison starts from the IsCommaSeparator setting in a
                                // local variable. The second detection receives whatever the first
                                // one left in it, and the setting itself is not changed.
                                var detectCommaSeparator = IsCommaSeparator;
                                var taFtable1 = CSVHelper.DetectTAFTable(x, null, ref detectCommaSeparator);
                                var taFtable2 = CSVHelper.DetectTAFTable(y, null, ref detectCommaSeparator);
                                return taFtable1.CompareTo(taFtable2);
                            });
                            // Subfolders and the joined standard entry are sorted alphabetically,
                            // and the detected-table order of the extra files is kept by appending
                            // them afterwards.
                            stringList.Sort();
                            stringList.AddRange(anotherCsvFiles.ToArray());
                        }
                    }
                    else
                    {
                        // For non-CSV sources, subfolder entries are sorted alphabetically and the
                        // matching files follow in the order GetFiles returned them.
                        stringList.Sort();
                        stringList.AddRange(files.ToArray());
                    }
                }
            }

            // Without contentOnly the list is framed by the base folder at the front and DataPath
            // at the end. Each is added only if not already present, so when DataPath is the
            // folder itself it appears once, at the front.
            if (!contentOnly)
            {
                if (!stringList.Contains(path))
                    stringList.Insert(0, path);
                if (!stringList.Contains(this.dataPath))
                    stringList.Add(this.dataPath);
            }

            return stringList;
        }

        /// <summary>
        /// Returns the CSV paths whose file name is not one of the fifteen standard names below,
        /// keeping their input order. An empty input returns a new empty list at once.
        /// </summary>
        public List<string> GetAnotherCSVFiles(List<string> csvFiles)
        {
            var list = new List<string>();
            if (csvFiles.Count == 0)
                return list;
            // Standard names are lower case. Matching uses only the file name, so the folder part
            // of a path never affects the result.
            var hashSet = new HashSet<string>
            {
                "sfbadr.csv",
                "sfbans.csv",
                "sfbbank.csv",
                "sfbbuch.csv",
                "sfbfw.csv",
                "sfbkont.csv",
                "sfbkpl00.csv",
                "sfbkto.csv",
                "sfbopd.csv",
                "sfbopk.csv",
                "sfbpkd.csv",
                "sfbpkk.csv",
                "sfbtax.csv",
                "sfbtext.csv",
                "sfbzab.csv"
            };
            // The comparer makes the check case-insensitive, so D:\imp\SFBADR.CSV is treated as
            // standard and dropped, while D:\imp\extra.csv is kept.
            return csvFiles.Where(x => !hashSet.Contains(Path.GetFileName(x), StringComparer.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Lists the folder through GetFiles first, so the result depends on ImportSource: it holds
        /// CSV files only when the source is CSV or CSVOnly.
        /// </summary>
        public List<string> GetAnotherCSVFiles(string folder)
        {
            var files = this.GetFiles(folder);
            return this.GetAnotherCSVFiles(files);
        }

        /// <summary>
        /// Wraps the localized text in angle brackets, giving "&lt; Monitor &gt;" when the fallback
        /// text is used. It is attached to the Beam instance as its name delegate.
        /// </summary>
        private string LocalizeBeamName(TzTemplateSettings settings) => string.Format("< {0} >", (object)IxtaVik.TzLocalization.CreateText(298625, "Monitor"));

        /// <summary>
        /// Uses the same text id as LocalizeBeamName, but the tooltip variant, with its own
        /// fallback text.
        /// </summary>
        private string LocalizeBeamDescription(TzTemplateSettings settings) => IxtaVik.TzLocalization.CreateToolTipText(298625, "Template for Import Monitor");
    }
}
