/*
 * Declares plain data classes that have only public fields and no behaviour. The classes fall into
 * a few families. Entity records cover companies, cost centers, cost units, countries and
 * currencies, and each has a result class that pairs a RequestResultContract and a
 * HasEditedEntries flag with an array of records. Update records give most value fields a bool
 * partner with the same name plus Specified. One-field ResultInternal wrappers name their field
 * after an operation plus Result. Option, settings and document-structure types nest one another.
 * Many values that look numeric, boolean or date-like are typed as string.
 */
namespace Com.Priterel.InfoShareService.Json {
    
    
        /// <summary>
        /// Result shape shared by the company, cost center, cost unit, country and currency lists:
        /// RequestResult, a HasEditedEntries bool, then the record array, which stays null on a
        /// fresh instance.
        /// </summary>
        public class CompaniesResultContract {

        public RequestResultContract RequestResult;

        public bool HasEditedEntries;

        public CompanyContract[] Companies;
    }

        /// <summary>
        /// One company record. Only SequentialId and IsEdited have non-string types; values such as
        /// StartFiscalYear, Active and CreateDate are strings, so this type enforces no format or
        /// range on them.
        /// </summary>
        public class CompanyContract {

        public int SequentialId;

        public bool IsEdited;

        public string CompanyNumber;

        public string Description;

        public string Street;

        public string CountryCode;

        public string PostalCode;

        public string City;

        public string VAT;

        public string PhoneNumber;

        public string FaxNumber;

        public string StartFiscalYear;

        public string CurrencyCode;

        public string Active;

        public string Language;

        public string BankName;

        public string BankNumber;

        public string BankAccountNumber;

        public string Swift;

        public string IBAN;

        public string AccountLineUnique;

        public string CreateDate;

        public string ExternalReference;

        public string ExternalSystemId;
    }

        /// <summary>
        /// Update form of a company record, without SequentialId and IsEdited. Every value field
        /// except Update has a bool partner named with a Specified suffix. A bool field starts
        /// false, so on a fresh instance every flag is off and has to be set alongside any value
        /// meant to count.
        /// </summary>
        public class CompanyUpdateContract {

        /// <summary>
        /// Update has no Specified partner, unlike the value fields that follow it.
        /// </summary>
        public string Update;

        public string CompanyNumber;

        public string Description;

        public string Street;

        public string CountryCode;

        public string PostalCode;

        public string City;

        public string VAT;

        public string PhoneNumber;

        public string FaxNumber;

        public string StartFiscalYear;

        public string CurrencyCode;

        public string Active;

        public string Language;

        public string BankName;

        public string BankNumber;

        public string BankAccountNumber;

        public string Swift;

        public string IBAN;

        public string AccountLineUnique;

        public string CreateDate;

        public string ExternalReference;

        public string ExternalSystemId;

        /// <summary>
        /// The Specified flags follow the value fields above in the same order; when adding a value
        /// field, add its flag here in step.
        /// </summary>
        public bool CompanyNumberSpecified;

        public bool DescriptionSpecified;

        public bool StreetSpecified;

        public bool CountryCodeSpecified;

        public bool PostalCodeSpecified;

        public bool CitySpecified;

        public bool VATSpecified;

        public bool PhoneNumberSpecified;

        public bool FaxNumberSpecified;

        public bool StartFiscalYearSpecified;

        public bool CurrencyCodeSpecified;

        public bool ActiveSpecified;

        public bool LanguageSpecified;

        public bool BankNameSpecified;

        public bool BankNumberSpecified;

        public bool BankAccountNumberSpecified;

        public bool SwiftSpecified;

        public bool IBANSpecified;

        public bool AccountLineUniqueSpecified;

        public bool CreateDateSpecified;

        public bool ExternalReferenceSpecified;

        public bool ExternalSystemIdSpecified;
    }

        /// <summary>
        /// Its one field has the name and string type that match CompressDocuments in
        /// DocumentProcessingServiceInf; the other ResultInternal classes follow the same
        /// operation-name-plus-Result pattern.
        /// </summary>
        public class CompressDocumentsResultInternal {

        public string CompressDocumentsResult;
    }

        /// <summary>
        /// Options for CompressDocuments. Documents lists what to include, each entry addressed by
        /// the four ids of DocumentIdContract, and the two bools are false unless set.
        /// </summary>
        public class CompressionOptionsContract {

        public string Password;

        public DocumentIdContract[] Documents;

        public bool AddOverlay;

        public bool AddAnnotations;
    }

        /// <summary>
        /// Groups file blobs, report blobs and signing infos under one Id and Name; the three
        /// arrays are independent, and nothing here ties their lengths or order together.
        /// </summary>
        public class ContentProtectionContract {

        public string Id;

        public string Name;

        public string ReportName;

        public BlobContract[] Files;

        public BlobContract[] ReportFiles;

        public SigningInfoContract[] SigningInfos;
    }

        /// <summary>
        /// Matches ConvertFile, which also returns a string.
        /// </summary>
        public class ConvertFileResultInternal {

        public string ConvertFileResult;
    }

        /// <summary>
        /// StartPage and EndPage are ints that are 0 on a fresh instance, and this type checks no
        /// range or ordering between them.
        /// </summary>
        public class ConvertingOptionsContract {

        public string TargetFormat;

        public int StartPage;

        public int EndPage;

        /// <summary>
        /// Spelled AddAnnotatins here but AddAnnotations in CompressionOptionsContract, so code
        /// that reads either field by name must use the exact spelling.
        /// </summary>
        public bool AddAnnotatins;

        public bool AddOverlay;

        public bool PreferImageRendering;
    }

        /// <summary>
        /// Holds the extension mappings as an array of DocumentConvertingContract, plus a long
        /// SessionCount as DocumentContract also has.
        /// </summary>
        public class ConvertingSettingsContract {

        public DocumentConvertingContract[] DocumentConvertings;

        public long SessionCount;
    }

        /// <summary>
        /// TimeOutSeconds is an int count of seconds; the template id and recipient are plain
        /// strings with no format applied here.
        /// </summary>
        public class ConvertToPDFASettingsContract {

        public bool Active;

        public int TimeOutSeconds;

        public string MailTemplateId;

        public string Recipient;
    }

        /// <summary>
        /// Cost center record. Field1 to Field9 are nine generic string slots whose meaning this
        /// type does not fix, and Blocked and BlockedFrom are strings rather than bool and date.
        /// </summary>
        public class CostCenterContract {

        public int SequentialId;

        public bool IsEdited;

        public string CompanyNumber;

        public string CostCenterNumber;

        public string FiscalYear;

        public string Description;

        public string ShortDescription;

        public string Blocked;

        public string BlockedFrom;

        public string PersonInCharge;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;
    }

        public class CostCentersResultContract {

        public RequestResultContract RequestResult;

        public bool HasEditedEntries;

        public CostCenterContract[] CostCenters;
    }

        /// <summary>
        /// Update form of CostCenterContract without SequentialId and IsEdited. Every value field
        /// except Update and CreationPoint has a matching Specified flag.
        /// </summary>
        public class CostCenterUpdateContract {

        public string Update;

        public string CompanyNumber;

        public string CostCenterNumber;

        public string FiscalYear;

        public string Description;

        public string ShortDescription;

        public string Blocked;

        public string BlockedFrom;

        public string PersonInCharge;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;

        public bool CompanyNumberSpecified;

        public bool CostCenterNumberSpecified;

        public bool FiscalYearSpecified;

        public bool DescriptionSpecified;

        public bool ShortDescriptionSpecified;

        public bool BlockedSpecified;

        public bool BlockedFromSpecified;

        public bool PersonInChargeSpecified;

        public bool ExternalSystemIdSpecified;

        public bool Field1Specified;

        public bool Field2Specified;

        public bool Field3Specified;

        public bool Field4Specified;

        public bool Field5Specified;

        public bool Field6Specified;

        public bool Field7Specified;

        public bool Field8Specified;

        public bool Field9Specified;
    }

        /// <summary>
        /// Cost unit record shaped like the cost center one, but with IsActive in place of the
        /// blocking fields and no FiscalYear.
        /// </summary>
        public class CostUnitContract {

        public int SequentialId;

        public bool IsEdited;

        public string CompanyNumber;

        public string CostUnitNumber;

        public string Description;

        public string ShortDescription;

        public string PersonInCharge;

        public string IsActive;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;
    }

        public class CostUnitsResultContract {

        public RequestResultContract RequestResult;

        public bool HasEditedEntries;

        public CostUnitContract[] CostUnits;
    }

        /// <summary>
        /// Has no CreationPoint field, so every value field except Update has a Specified partner,
        /// unlike CostCenterUpdateContract.
        /// </summary>
        public class CostUnitUpdateContract {

        public string Update;

        public string CompanyNumber;

        public string CostUnitNumber;

        public string Description;

        public string ShortDescription;

        public string PersonInCharge;

        public string IsActive;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;

        public bool CompanyNumberSpecified;

        public bool CostUnitNumberSpecified;

        public bool DescriptionSpecified;

        public bool ShortDescriptionSpecified;

        public bool PersonInChargeSpecified;

        public bool IsActiveSpecified;

        public bool ExternalSystemIdSpecified;

        public bool Field1Specified;

        public bool Field2Specified;

        public bool Field3Specified;

        public bool Field4Specified;

        public bool Field5Specified;

        public bool Field6Specified;

        public bool Field7Specified;

        public bool Field8Specified;

        public bool Field9Specified;
    }

        public class CountriesResultContract {

        public RequestResultContract RequestResult;

        public bool HasEditedEntries;

        public CountryContract[] Countries;
    }

        /// <summary>
        /// Country record holding both CountryCode and CountryIso as separate strings; nothing here
        /// keeps the two consistent.
        /// </summary>
        public class CountryContract {

        public int SequentialId;

        public bool IsEdited;

        public string CompanyNumber;

        public string CountryCode;

        public string CountryIso;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;
    }

        /// <summary>
        /// Every value field except Update has a matching Specified flag listed below.
        /// </summary>
        public class CountryUpdateContract {

        public string Update;

        public string CompanyNumber;

        public string CountryCode;

        public string CountryIso;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;

        public bool CompanyNumberSpecified;

        public bool CountryCodeSpecified;

        public bool CountryIsoSpecified;

        public bool ExternalSystemIdSpecified;

        public bool Field1Specified;

        public bool Field2Specified;

        public bool Field3Specified;

        public bool Field4Specified;

        public bool Field5Specified;

        public bool Field6Specified;

        public bool Field7Specified;

        public bool Field8Specified;

        public bool Field9Specified;
    }

        /// <summary>
        /// The one-field ResultInternal wrappers begin here. Their field type varies from a plain
        /// string to a full contract such as DocumentContract or FolderContract, so each wrapper's
        /// type belongs to its own operation.
        /// </summary>
        public class CreateApiTokenResultInternal {

        public string CreateApiTokenResult;
    }

        public class CreateCloudDocumentTypeResultInternal {

        public string CreateCloudDocumentTypeResult;
    }

        public class CreateCustomButtonResultInternal {

        public CustomButtonContract CreateCustomButtonResult;
    }

        /// <summary>
        /// Carries a whole DocumentContract rather than just an id, the same as
        /// CreateDocumentResultInternal.
        /// </summary>
        public class CreateDocumentComplexResultInternal {

        public DocumentContract CreateDocumentComplexResult;
    }

        /// <summary>
        /// Document creation options: two bool switches, a version string and comment, and a nested
        /// VerifyOptionsContract that stays null unless assigned.
        /// </summary>
        public class CreateDocumentOptionsContract {

        public bool MergePropertiesIntoDocument;

        public bool CreateAsSAPDocument;

        public string Version;

        public string Comment;

        public VerifyOptionsContract VerifyOptions;
    }

        public class CreateDocumentResultInternal {

        public DocumentContract CreateDocumentResult;
    }

        public class CreateDocumentShareResultInternal {

        public DocumentShareContract CreateDocumentShareResult;
    }

        /// <summary>
        /// Unlike the list results, this pairs RequestResult with a single TranslationId string
        /// instead of an array.
        /// </summary>
        public class CreatedTranslationIdResultContract {

        public RequestResultContract RequestResult;

        public string TranslationId;
    }

        /// <summary>
        /// Byte-array wrapper matching CreateFileFromTemplateBytes, which also returns byte[].
        /// </summary>
        public class CreateFileFromTemplateBytesResultInternal {

        public byte[] CreateFileFromTemplateBytesResult;
    }

        public class CreateFolderResultInternal {

        public FolderContract CreateFolderResult;
    }

        public class CreateFolderSystemResultInternal {

        public string CreateFolderSystemResult;
    }

        public class CreateGroupResultInternal {

        public string CreateGroupResult;
    }

        public class CreateImportTemplateResultInternal {

        public string CreateImportTemplateResult;
    }

        public class CreateInfoStoreResultInternal {

        public string CreateInfoStoreResult;
    }

        public class CreateLanguageCodeResultInternal {

        public string CreateLanguageCodeResult;
    }

        public class CreateLifeCycleStartResultInternal {

        public string CreateLifeCycleStartResult;
    }

        public class CreateLifeCycleStateResultInternal {

        public string CreateLifeCycleStateResult;
    }

        public class CreateMailTemplateResultInternal {

        public string CreateMailTemplateResult;
    }

        public class CreateProcessResultInternal {

        public ProcessContract CreateProcessResult;
    }

        public class CreateProcessTemplateResultInternal {

        public string CreateProcessTemplateResult;
    }

        public class CreatePropertyFillerResultInternal {

        public string CreatePropertyFillerResult;
    }

        public class CreatePropertyPageTemplateResultInternal {

        public string CreatePropertyPageTemplateResult;
    }

        public class CreatePropertyTypeCategoryResultInternal {

        public string CreatePropertyTypeCategoryResult;
    }

        public class CreatePropertyTypeResultInternal {

        public string CreatePropertyTypeResult;
    }

        public class CreateProtectionDomainResultInternal {

        public string CreateProtectionDomainResult;
    }

        public class CreateRemoteFolderResultInternal {

        public RemoteFolderContract CreateRemoteFolderResult;
    }

        public class CreateRemoteFolderSystemResultInternal {

        public string CreateRemoteFolderSystemResult;
    }

        public class CreateRoleResultInternal {

        public string CreateRoleResult;
    }

        public class CreateSearchFolderResultInternal {

        public SearchFolderContract CreateSearchFolderResult;
    }

        public class CreateSecurityConfigDefinitionResultInternal {

        public string CreateSecurityConfigDefinitionResult;
    }

        public class CreateSelectionResultInternal {

        public SelectionContract CreateSelectionResult;
    }

        public class CreateSigningProfileResultInternal {

        public string CreateSigningProfileResult;
    }

        /// <summary>
        /// Wraps a full result contract, so the outcome sits two levels down: this wrapper, then
        /// RequestResult inside CreatedTranslationIdResultContract.
        /// </summary>
        public class CreateTranslationIdResultInternal {

        public CreatedTranslationIdResultContract CreateTranslationIdResult;
    }

        public class CreateUserResultInternal {

        public string CreateUserResult;
    }

        public class CreateWatchListResultInternal {

        public WatchListContract CreateWatchListResult;
    }

        public class CultureInfoContract {

        public string Name;

        public string DisplayName;
    }

        /// <summary>
        /// One localized Text together with its Culture and an Id.
        /// </summary>
        public class CultureStringPackContract {

        public string Id;

        public string Culture;

        public string Text;
    }

        public class CurrenciesResultContract {

        public RequestResultContract RequestResult;

        public bool HasEditedEntries;

        public CurrencyContract[] Currencies;
    }

        /// <summary>
        /// Currency record; unlike the other entity records it has IsEdited but no SequentialId.
        /// </summary>
        public class CurrencyContract {

        public bool IsEdited;

        public string CompanyNumber;

        public string CurrencyCode;

        public string IsoCode;

        public string Description;

        public string CountryCode;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;
    }

        /// <summary>
        /// As in CostCenterUpdateContract, CreationPoint and Update have no Specified flag, while
        /// the other value fields do.
        /// </summary>
        public class CurrencyUpdateContract {

        public string Update;

        public string CompanyNumber;

        public string CurrencyCode;

        public string IsoCode;

        public string Description;

        public string CountryCode;

        public string CreationPoint;

        public string ExternalSystemId;

        public string Field1;

        public string Field2;

        public string Field3;

        public string Field4;

        public string Field5;

        public string Field6;

        public string Field7;

        public string Field8;

        public string Field9;

        public bool CompanyNumberSpecified;

        public bool CurrencyCodeSpecified;

        public bool IsoCodeSpecified;

        public bool DescriptionSpecified;

        public bool CountryCodeSpecified;

        public bool ExternalSystemIdSpecified;

        public bool Field1Specified;

        public bool Field2Specified;

        public bool Field3Specified;

        public bool Field4Specified;

        public bool Field5Specified;

        public bool Field6Specified;

        public bool Field7Specified;

        public bool Field8Specified;

        public bool Field9Specified;
    }

        /// <summary>
        /// Button definition. Name is a StringGlobalContract rather than a string, and the three
        /// filter arrays for object types, user roles and search conditions are null until
        /// assigned.
        /// </summary>
        public class CustomButtonContract {

        public string Id;

        public string ParentButtonId;

        public StringGlobalContract Name;

        public bool MultiselectAllowed;

        public string Target;

        /// <summary>
        /// The field has the same name as its type, PopUpSettingsContract, which C# permits.
        /// </summary>
        public PopUpSettingsContract PopUpSettingsContract;

        public string[] ObjectTypeFilter;

        public string[] UserRoleFilter;

        public SearchConditionContract[] QueryFilter;

        public string URL;

        public string Command;

        public bool ShowAlways;
    }

        /// <summary>
        /// CustomPropertyTypeEnum carries an enumeration value as text, so the compiler does not
        /// check which values are valid.
        /// </summary>
        public class CustomPropertyContract {

        public string Name;

        public string Value;

        public string CustomPropertyTypeEnum;
    }

        /// <summary>
        /// DataTableResult is a jagged array of rows of string cells, and the rows need not share a
        /// length. ScalarResult, ReturnValue and RowsAffected are strings too, so callers must
        /// parse them to get numbers.
        /// </summary>
        public class CustomStoredProcedureResultContract {

        public string[][] DataTableResult;

        public string ScalarResult;

        public OutputParameterResultContract[] OutputParameterResult;

        public string ReturnValue;

        public string RowsAffected;
    }

        /// <summary>
        /// TotalSize and LogSize are long, while CreatedDate and LastBackupDate are strings.
        /// </summary>
        public class DatabaseInfoContract {

        public string Name;

        public string ProviderType;

        public string ConnectionUser;

        public long TotalSize;

        public long LogSize;

        public string CreatedDate;

        public string Owner;

        public string Version;

        public string Edition;

        public string LastBackupDate;

        public string RowIdentType;
    }

        /// <summary>
        /// SequentialId has the same name and int type as on the entity records; it comes with a
        /// ValidState string and an array of localized messages.
        /// </summary>
        public class DataLineValidStateContract {

        public int SequentialId;

        public string ValidState;

        public CultureStringPackContract[] Messages;
    }

        /// <summary>
        /// A Key string with an array of KeyValuePairContract values under it.
        /// </summary>
        public class DataTableContract {

        public string Key;

        public KeyValuePairContract[] Values;
    }

        /// <summary>
        /// Describes one database parameter. Direction, DataType and Size are strings, while
        /// Precision and Scale are ints that default to 0.
        /// </summary>
        public class DBParameterContract {

        public string Name;

        public string Value;

        public string Direction;

        public string DataType;

        public string Size;

        public int Precision;

        public int Scale;
    }

        public class DecryptStringResultInternal {

        public string DecryptStringResult;
    }

        /// <summary>
        /// Returns an array of strings rather than a single one, as DeleteProcessesResultInternal
        /// does.
        /// </summary>
        public class DeleteDocumentsResultInternal {

        public string[] DeleteDocumentsResult;
    }

        public class DeleteProcessesResultInternal {

        public string[] DeleteProcessesResult;
    }

        /// <summary>
        /// StartItemId and EndItemId are plain strings named like DiagramItemContract.Id, each with
        /// a thumb string for its end.
        /// </summary>
        public class DiagramConnectionItemContract {

        public string Id;

        public string Caption;

        public string StartItemId;

        public string StartItemThumb;

        public string EndItemId;

        public string EndItemThumb;
    }

        /// <summary>
        /// Keeps items and connections in two separate arrays; nothing here checks that a
        /// connection's end ids name items in Items.
        /// </summary>
        public class DiagramDataContract {

        public DiagramItemContract[] Items;

        public DiagramConnectionItemContract[] ConnectionItems;
    }

        /// <summary>
        /// X and Y are int coordinates that default to 0; Name and Description are
        /// StringGlobalContract values rather than plain strings.
        /// </summary>
        public class DiagramItemContract {

        public string Id;

        public string ItemType;

        public int X;

        public int Y;

        public StringGlobalContract Name;

        public StringGlobalContract Description;
    }

        /// <summary>
        /// IndexTaskSleepMS and DocumentAnalyzerWaitSeconds use different units by name,
        /// milliseconds and seconds, so take care when comparing or converting them.
        /// </summary>
        public class DocumentAnalyzerSettingsContract {

        public bool Active;

        public int IndexTaskSleepMS;

        public int DocumentAnalyzerWaitSeconds;

        public bool UseFiltDumpForPDF;

        public string FulltextReplacementChars;

        public bool MailAttributeExtractionActive;

        public string[] FulltextAnalyzerCultures;

        public string[] OCRLanguages;
    }

        /// <summary>
        /// Document record. Fields ending in Enum or EnumList carry enumeration values as strings.
        /// The Has bools and counts such as PageCount and MainFileLength sit beside the Blogs,
        /// Reminders and other arrays, and nothing here keeps the flags and arrays in agreement.
        /// </summary>
        public class DocumentContract {

        public string Name;

        public string Id;

        public string VersionId;

        public string ProtectionDomainId;

        public string InfoStoreId;

        public string CheckOutStateEnum;

        public string CheckOutUserId;

        public PropertyContract[] Properties;

        public string ImportTemplateId;

        public BlogContract[] Blogs;

        public string[] AccessRightsEnumList;

        public ReminderContract[] Reminders;

        public int PageCount;

        public long MainFileLength;

        public AbonnementContract[] Abonnements;

        public AnnotationManagerContract AnnotationManager;

        /// <summary>
        /// Each DocumentDataContract entry holds its own Renditions, forming a document, document
        /// data and rendition hierarchy whose id names match those in DocumentIdContract.
        /// </summary>
        public DocumentDataContract[] DocumentData;

        public string SigningProfileId;

        public LifeCycleManagerContract LifeCycleManager;

        public bool HasOverlay;

        public long SessionCount;

        public bool HasSignature;

        public bool HasBlog;

        public bool HasAnnotation;

        public bool HasTempAccess;

        public bool HasReminders;
    }

        /// <summary>
        /// Maps a source extension, together with a base extension, to a target extension under its
        /// own Id.
        /// </summary>
        public class DocumentConvertingContract {

        public string SourceExtension;

        public string SourceBaseExtension;

        public string TargetExtension;

        public string Id;
    }

        public class DocumentDataContract {

        public string Id;

        public string Name;

        public RenditionContract[] Renditions;
    }

        /// <summary>
        /// Parameter-side counterpart of DocumentDataContract: Files replace Renditions, and
        /// UpdateActionEnum carries an action as a string.
        /// </summary>
        public class DocumentDataParameterContract {

        public string Id;

        public string Name;

        public string UpdateActionEnum;

        public FileParameterContract[] Files;
    }

        public class DocumentFileParameterContract {

        public DocumentDataParameterContract[] DocumentData;
    }

        /// <summary>
        /// Four ids that together address one document part; the same four appear as separate
        /// parameters in GetMailInfos and GetZIPInfos.
        /// </summary>
        public class DocumentIdContract {

        public string DocumentId;

        public string DocumentDataId;

        public string RenditionId;

        public string VersionId;
    }
}
