/*
 * Declares the request and response data classes for a remote service's JSON interface, plus two
 * client classes, RemoteFolderServiceInf and SearchServiceInf, that call it. The data classes hold
 * only public fields and an empty constructor, so a caller builds a request by creating one and
 * setting fields; contracts nest through single references and arrays to form the request and
 * response trees. Both client classes inherit ServiceBase, and each constructor forwards the base
 * URL and any authentication flags to SetBaseURL before fixing interfaceName. Every client method
 * packs its arguments by name into a MethodParameter, then passes it either to
 * CallServiceWithAnswer<T>, with T set to the method's return type, or, for void methods, to
 * CallServiceRaw with the method name and GetJsonInput().
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Com.Priterel.InfoShareService.Json 
{   

    /// <summary>
    /// Response shape that pairs a RequestResultContract status block with a project list;
    /// HasEditedEntries is a separate flag, and nothing in this class derives it from Projects.
    /// </summary>
    public class ProjectsResultContract
    {
        /// <summary>
        /// Carries Result, Error, ErrorMessages and DataLinesValidStates as defined in
        /// RequestResultContract further down.
        /// </summary>
        public RequestResultContract RequestResult;
                    
        public bool HasEditedEntries;
                    
        /// <summary>
        /// The constructor leaves this null, so a reader must handle a missing list as well as an
        /// empty array.
        /// </summary>
        public ProjectContract[] Projects;
    
        public ProjectsResultContract() {}
    }

    /// <summary>
    /// Update payload in which each optional field has a bool partner named field plus "Specified".
    /// The partners are plain fields that the constructor leaves false, so a caller must set both
    /// the value and its flag. Update and CreationPoint are the only fields without a partner.
    /// </summary>
    public class ProjectUpdateContract
    {
        /// <summary>
        /// No Specified partner exists for this field, unlike CompanyNumber through Field9.
        /// </summary>
        public string Update;
                    
        public string CompanyNumber;
                    
        public string ProjectNumber;
                    
        public string Description;
                    
        public string PersonInCharge;
                    
        /// <summary>
        /// Being a bool, IsActive cannot be null, so its default false looks the same as an
        /// explicit false; IsActiveSpecified is the only field here that separates the two cases.
        /// </summary>
        public bool IsActive;
                    
        public string ExternalSystemId;
                    
        public string CreationPoint;
                    
        public string Field1;
                    
        public string Field2;
                    
        public string Field3;
                    
        public string Field4;
                    
        public string Field5;
                    
        public string Field6;
                    
        public string Field7;
                    
        public string Field8;
                    
        public string Field9;
                    
        /// <summary>
        /// The flags start here, one for each of CompanyNumber, ProjectNumber, Description,
        /// PersonInCharge, IsActive, ExternalSystemId and Field1 to Field9, fifteen in all, matched
        /// to their field by name only.
        /// </summary>
        public bool CompanyNumberSpecified;
                    
        public bool ProjectNumberSpecified;
                    
        public bool DescriptionSpecified;
                    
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
    
        public ProjectUpdateContract() {}
    }

    /// <summary>
    /// A property value keyed by PropertyTypeId, held either as plain strings in Values or as
    /// StringGlobalContract entries in GlobalValues; nothing here ties the lengths of the two
    /// arrays together.
    /// </summary>
    public class PropertyContract
    {
        /// <summary>
        /// A string id, the same type as the Id field of PropertyTypeContract and of the other
        /// id-carrying contracts in this file.
        /// </summary>
        public string PropertyTypeId;
                    
        public string[] Values;
                    
        public StringGlobalContract[] GlobalValues;
    
        public PropertyContract() {}
    }

    /// <summary>
    /// Names its plugin only through the string PropertyFillerPluginId rather than holding a
    /// PropertyFillerPluginContract object, while its roles are embedded as full objects.
    /// </summary>
    public class PropertyFillerContract
    {
        public string Id;
                    
        public string Name;
                    
        public string PropertyFillerPluginId;
                    
        public PropertyFillerRoleContract[] PropertyFillerRoles;
    
        public PropertyFillerContract() {}
    }

    public class PropertyFillerPluginContract
    {
        public string Id;
                    
        public string Name;
    
        public PropertyFillerPluginContract() {}
    }

    /// <summary>
    /// Id and PropertyId are plain strings, but Name is a StringGlobalContract, so reading the
    /// display name means going through that type.
    /// </summary>
    public class PropertyFillerRoleContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
                    
        public string PropertyId;
    
        public PropertyFillerRoleContract() {}
    }

    /// <summary>
    /// Groups an ordered array of PropertyTemplateContract entries under an id and a
    /// StringGlobalContract name.
    /// </summary>
    public class PropertyPageTemplateContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
                    
        public PropertyTemplateContract[] PropertyTemplates;
    
        public PropertyPageTemplateContract() {}
    }

    /// <summary>
    /// The bools Required, CanEditDefaultValue and Visible all start false in a fresh instance, so
    /// a template built in code is hidden and optional until they are set.
    /// </summary>
    public class PropertyTemplateContract
    {
        public string PropertyTypeId;
                    
        public bool Required;
                    
        public string DefaultValue;
                    
        public bool CanEditDefaultValue;
                    
        public bool Visible;
                    
        public string Placeholder;
    
        public PropertyTemplateContract() {}
    }

    public class PropertyTypeCategoryContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
    
        public PropertyTypeCategoryContract() {}
    }

    /// <summary>
    /// Settings grouped by name prefix: String*, Number*, DateTime* and EnumConfiguration. The int
    /// fields start at 0 in a new instance, and each Number* limit has a separate *Internal field
    /// of the same type.
    /// </summary>
    public class PropertyTypeConfigurationContract
    {
        public int StringMaximumLength;
                    
        public string StringForbiddenChars;
                    
        public bool StringCaseSensitive;
                    
        public bool StringAllowPhoneticSearch;
                    
        public int NumberMaximumDecimals;
                    
        public int NumberMaximumDecimalsInternal;
                    
        public int NumberMaximumDigits;
                    
        public int NumberMaximumDigitsInternal;
                    
        public string DateTimeFormat;
                    
        public EnumConfigurationContract[] EnumConfiguration;
    
        public PropertyTypeConfigurationContract() {}
    }

    /// <summary>
    /// Describes one property type. The plugin and category are linked by string ids,
    /// PropertyTypeCategoryId pointing to the string Id type used by PropertyTypeCategoryContract,
    /// and the type-specific limits sit in the nested Configuration object.
    /// </summary>
    public class PropertyTypeContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
                    
        public string PropertyTypePluginId;
                    
        /// <summary>
        /// Despite its name this is a string, so no enum check happens on the client side.
        /// </summary>
        public string PropertyTypePluginTypeEnum;
                    
        public string PropertyTypeCategoryId;
                    
        public StringGlobalContract Description;
                    
        public bool Multikey;
                    
        public bool Searchable;
                    
        public bool Active;
                    
        public bool Obsolete;
                    
        public bool SystemProperty;
                    
        public bool FreeSelectable;
                    
        public bool FreeEditable;
                    
        /// <summary>
        /// An array of strings, not an enum type, so any value is accepted until the receiving side
        /// reads it.
        /// </summary>
        public string[] ComparisonEnum;
                    
        public string ViewFormatterId;
                    
        public string EditFormatterId;
                    
        /// <summary>
        /// Null after construction; only set when a configuration is attached.
        /// </summary>
        public PropertyTypeConfigurationContract Configuration;
                    
        public string DatabaseTableName;
    
        public PropertyTypeContract() {}
    }

    /// <summary>
    /// Element type of the array returned by SearchServiceInf.SearchProposalGlobal; each proposal
    /// pairs an id with a StringGlobalContract of values.
    /// </summary>
    public class ProposalResultContract
    {
        public string Id;
                    
        public StringGlobalContract Values;
    
        public ProposalResultContract() {}
    }

    /// <summary>
    /// Lists its roles by string id in RoleIds; RoleContract.Id is the matching string field.
    /// </summary>
    public class ProtectionDomainContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
                    
        public string[] RoleIds;
    
        public ProtectionDomainContract() {}
    }

    /// <summary>
    /// An annotation placed by PageNumber, X, Y, Width and Height, all ints. Colour is held twice,
    /// as the int Color and as the string ColorHexCode, and this class does not keep the two in
    /// step; the dates are strings.
    /// </summary>
    public class RectangleAnnotationContract
    {
        public string Id;
                    
        public int PageNumber;
                    
        public int X;
                    
        public int Y;
                    
        public bool Selectable;
                    
        public string SecurityLevelEnum;
                    
        public string CreatorId;
                    
        public string CreatedDate;
                    
        public int Color;
                    
        public int Height;
                    
        public int Width;
                    
        public bool Transparent;
                    
        public string ColorHexCode;
                    
        public string ModifiedDate;
    
        public RectangleAnnotationContract() {}
    }

    public class ReferenceObjectContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
    
        public ReferenceObjectContract() {}
    }

    /// <summary>
    /// Wrapper with a single field named after an operation plus "Result", the same shape as the
    /// other *ResultInternal classes in this file.
    /// </summary>
    public class RegenerateApiTokenResultInternal
    {
        public string RegenerateApiTokenResult;
    
        public RegenerateApiTokenResultInternal() {}
    }

    /// <summary>
    /// SubjectIds is a string array of ids; ReminderDate is a string rather than a DateTime, so its
    /// format is set by whatever fills it.
    /// </summary>
    public class ReminderContract
    {
        public string ReminderId;
                    
        public string ReminderDate;
                    
        public string ProcessTemplateId;
                    
        public bool UseUserFromProcessTemplate;
                    
        public int Interval;
                    
        public string Description;
                    
        public string[] SubjectIds;
    
        public ReminderContract() {}
    }

    /// <summary>
    /// Describes one connection; both dates and the IP are plain strings.
    /// </summary>
    public class RemoteConnectionContract
    {
        public string Id;
                    
        public string UserId;
                    
        public string IP;
                    
        public string ClientId;
                    
        public string TenantName;
                    
        public string LastActionDate;
                    
        public string CreateDate;
    
        public RemoteConnectionContract() {}
    }

    /// <summary>
    /// A folder together with its direct contents. SubFolders holds RemoteSubFolderContract
    /// entries, which carry only Id, Name and Path and no children of their own, so the tree goes
    /// one level deep per instance; Documents holds DocumentSimpleContract entries.
    /// </summary>
    public class RemoteFolderContract
    {
        public string Id;
                    
        public string Name;
                    
        /// <summary>
        /// A string, the same type that GetRemoteFolder and the other methods of
        /// RemoteFolderServiceInf accept as a folder path.
        /// </summary>
        public string Path;
                    
        public ColumnConfigurationContract ColumnConfiguration;
                    
        public string ProtectionDomainId;
                    
        public PropertyContract[] Properties;
                    
        public string ImportTemplateId;
                    
        public string[] AccessRightsEnum;
                    
        public RemoteSubFolderContract[] SubFolders;
                    
        public DocumentSimpleContract[] Documents;
                    
        public FolderPathContract FolderPath;
    
        public RemoteFolderContract() {}
    }

    /// <summary>
    /// Client for the operations grouped under the interface name "RemoteFolder"; all of its
    /// methods take a connectionId as their first argument.
    /// </summary>
    public class RemoteFolderServiceInf : ServiceBase
    {

        /// <summary>
        /// Uses the single-argument SetBaseURL overload, then fixes interfaceName, so every
        /// instance targets the same interface whichever constructor built it.
        /// </summary>
        public RemoteFolderServiceInf(string baseURL)
        {
            SetBaseURL(baseURL);
            interfaceName = "RemoteFolder";
        }

        /// <summary>
        /// Same as the one-argument constructor, but passes windowsAuthentication on to SetBaseURL
        /// unchanged.
        /// </summary>
        public RemoteFolderServiceInf(string baseURL, bool windowsAuthentication)
        {
            SetBaseURL(baseURL, windowsAuthentication);
            interfaceName = "RemoteFolder";
        }

        /// <summary>
        /// Passes both windowsAuthentication and useNtlm on to SetBaseURL unchanged.
        /// </summary>
        public RemoteFolderServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
        {
            SetBaseURL(baseURL, windowsAuthentication, useNtlm);
            interfaceName = "RemoteFolder";
        }    

        /// <summary>
        /// documentProperties is added as a string array alongside the path; the typed result comes
        /// straight from CallServiceWithAnswer&lt;RemoteFolderContract&gt;.
        /// </summary>
        public RemoteFolderContract GetRemoteFolder(string connectionId,string remoteFolderPath,string[] documentProperties)
        {
            // GetCurrentMethod returns the MethodBase of GetRemoteFolder itself, so
            // MethodParameter receives this method's reflection data rather than a name typed by
            // hand.
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            // The parameter names are string literals, so renaming a C# parameter leaves them
            // unchanged; they have to be edited by hand to stay in step.
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            methodParameter.AddParameter("documentProperties", documentProperties);
            // The type argument has to match the declared return type, since the result is
            // returned without a cast.
            return CallServiceWithAnswer<RemoteFolderContract>(methodParameter);
        }

        /// <summary>
        /// Sends the whole RemoteFolderContract as one named parameter and returns the contract
        /// that CallServiceWithAnswer produces.
        /// </summary>
        public RemoteFolderContract CreateRemoteFolder(string connectionId,RemoteFolderContract remoteFolder)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolder", remoteFolder);
            return CallServiceWithAnswer<RemoteFolderContract>(methodParameter);
        }

        /// <summary>
        /// A void method, so it goes through CallServiceRaw and not CallServiceWithAnswer, and
        /// nothing from the call is returned to the caller.
        /// </summary>
        public void DeleteRemoteFolder(string connectionId,string remoteFolderPath)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            // The operation name is passed again as a literal here, on top of the reflected
            // method, so renaming the method also means editing this string.
            CallServiceRaw("DeleteRemoteFolder", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// The folder argument is added under the name "folder", unlike CreateRemoteFolder, which
        /// uses "remoteFolder".
        /// </summary>
        public RemoteFolderContract UpdateRemoteFolder(string connectionId,RemoteFolderContract folder, string[] documentProperties)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("folder", folder);
            methodParameter.AddParameter("documentProperties", documentProperties);
            return CallServiceWithAnswer<RemoteFolderContract>(methodParameter);
        }

        /// <summary>
        /// Void like DeleteRemoteFolder; it sends the source element path and the target folder
        /// path as two separate named strings.
        /// </summary>
        public void MoveRemoteFolderElement(string connectionId,string sourceRemoteFolderElementPath,string targetRemoteFolderPath)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("sourceRemoteFolderElementPath", sourceRemoteFolderElementPath);
            methodParameter.AddParameter("targetRemoteFolderPath", targetRemoteFolderPath);
            CallServiceRaw("MoveRemoteFolderElement", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Returns a single string produced by CallServiceWithAnswer&lt;string&gt;.
        /// </summary>
        public string AddDocumentToRemoteFolder(string connectionId,string remoteFolderPath,string documentId)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            methodParameter.AddParameter("documentId", documentId);
            return CallServiceWithAnswer<string>(methodParameter);
        }

        /// <summary>
        /// The batch form of AddDocumentToRemoteFolder: a string array goes in under "documentIds"
        /// and a string array comes back.
        /// </summary>
        public string[] AddDocumentListToRemoteFolder(string connectionId,string remoteFolderPath,string[] documentIds)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            methodParameter.AddParameter("documentIds", documentIds);
            return CallServiceWithAnswer<string[]>(methodParameter);
        }

        /// <summary>
        /// Void; sends one element path. RemoveElementsFromRemoteFolder below is the array form.
        /// </summary>
        public void RemoveElementFromRemoteFolder(string connectionId,string remoteFolderElementPath)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderElementPath", remoteFolderElementPath);
            CallServiceRaw("RemoveElementFromRemoteFolder", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Sends every path in one request as a single array parameter, not one call for each path.
        /// </summary>
        public void RemoveElementsFromRemoteFolder(string connectionId,string[] remoteFolderElementPaths)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderElementPaths", remoteFolderElementPaths);
            CallServiceRaw("RemoveElementsFromRemoteFolder", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Returns a string; RenameRemoteFolderElementResultInternal, further down, wraps a field
        /// of the same name and type.
        /// </summary>
        public string RenameRemoteFolderElement(string connectionId,string remoteFolderElementPath,string newName)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderElementPath", remoteFolderElementPath);
            methodParameter.AddParameter("newName", newName);
            return CallServiceWithAnswer<string>(methodParameter);
        }

        /// <summary>
        /// Returns a string array from CallServiceWithAnswer&lt;string[]&gt;, given only a
        /// connectionId and searchString.
        /// </summary>
        public string[] FindRemoteFolders(string connectionId,string searchString)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchString", searchString);
            return CallServiceWithAnswer<string[]>(methodParameter);
        }

        /// <summary>
        /// setAsMasterConfiguration is added as a bool value beside the
        /// ColumnConfigurationContract; the call is void and goes through CallServiceRaw.
        /// </summary>
        public void SetRemoteFolderColumnConfiguration(string connectionId,string remoteFolderPath,ColumnConfigurationContract columnConfiguration,bool setAsMasterConfiguration)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            methodParameter.AddParameter("columnConfiguration", columnConfiguration);
            methodParameter.AddParameter("setAsMasterConfiguration", setAsMasterConfiguration);
            CallServiceRaw("SetRemoteFolderColumnConfiguration", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Void; identical in shape to ResetRemoteFolderColumnConfigurationForUserId except that it
        /// sends no userId.
        /// </summary>
        public void ResetRemoteFolderColumnConfiguration(string connectionId,string remoteFolderPath)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            CallServiceRaw("ResetRemoteFolderColumnConfiguration", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Adds userId as a third named string before the raw call.
        /// </summary>
        public void ResetRemoteFolderColumnConfigurationForUserId(string connectionId,string remoteFolderPath,string userId)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("remoteFolderPath", remoteFolderPath);
            methodParameter.AddParameter("userId", userId);
            CallServiceRaw("ResetRemoteFolderColumnConfigurationForUserId", methodParameter.GetJsonInput());           
        }

        /// <summary>
        /// Takes a documentId instead of a folder path and returns a string array.
        /// </summary>
        public string[] GetAllRemoteFolders(string connectionId,string documentId)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("documentId", documentId);
            return CallServiceWithAnswer<string[]>(methodParameter);
        }
    }

    /// <summary>
    /// Unlike RemoteFolderContract, Description here is a StringGlobalContract while Name stays a
    /// plain string; Hidden starts false.
    /// </summary>
    public class RemoteFolderSystemContract
    {
        public string Id;
                    
        public string Name;
                    
        public StringGlobalContract Description;
                    
        public string ProtectionDomainId;
                    
        public bool Hidden;
                    
        public string ImportTemplateId;
                    
        public string[] AccessRightsEnum;
    
        public RemoteFolderSystemContract() {}
    }

    /// <summary>
    /// A leaf entry holding only Id, Name and Path; it has no SubFolders or Documents fields of its
    /// own.
    /// </summary>
    public class RemoteSubFolderContract
    {
        public string Id;
                    
        public string Name;
                    
        public string Path;
    
        public RemoteSubFolderContract() {}
    }

    public class RenameRemoteFolderElementResultInternal
    {
        public string RenameRemoteFolderElementResult;
    
        public RenameRemoteFolderElementResultInternal() {}
    }

    /// <summary>
    /// One rendition of a document: its files as BlobContract entries, a page count, an extension,
    /// a raw HashValue byte array and content protections.
    /// </summary>
    public class RenditionContract
    {
        public string Id;
                    
        /// <summary>
        /// A long, so sizes above int's limit of 2,147,483,647 bytes still fit.
        /// </summary>
        public long Size;
                    
        public BlobContract[] Files;
                    
        public int PageCount;
                    
        public string Extension;
                    
        public byte[] HashValue;
                    
        public ContentProtectionContract[] ContentProtections;
    
        public RenditionContract() {}
    }

    /// <summary>
    /// Element type of SAPConfigContract.RepositoriesConfigurations, linking a Repository string to
    /// an ImportTemplateId.
    /// </summary>
    public class RepositoryConfigurationContract
    {
        public string Id;
                    
        public string Repository;
                    
        public string ImportTemplateId;
    
        public RepositoryConfigurationContract() {}
    }

    /// <summary>
    /// Status block used by responses such as ProjectsResultContract: Result and Error are strings,
    /// ErrorMessages and DataLinesValidStates are arrays left null by the constructor.
    /// </summary>
    public class RequestResultContract
    {
        public string Result;
                    
        public CultureStringPackContract[] ErrorMessages;
                    
        public string Error;
                    
        public DataLineValidStateContract[] DataLinesValidStates;
    
        public RequestResultContract() {}
    }

    /// <summary>
    /// Has no fields, so every instance carries no data.
    /// </summary>
    public class RequestSettingsContract
    {
    
        public RequestSettingsContract() {}
    }

    /// <summary>
    /// Wrapper around a single bool, which reads false on a fresh instance.
    /// </summary>
    public class ResetUserPasswordResultInternal
    {
        public bool ResetUserPasswordResult;
    
        public ResetUserPasswordResultInternal() {}
    }

    /// <summary>
    /// Members are listed by string ids in UserIds and GroupIds, and permissions by string ids in
    /// AllowedActionIds; nothing here resolves them to objects.
    /// </summary>
    public class RoleContract
    {
        public string Id;
                    
        public string Name;
                    
        public string[] UserIds;
                    
        public string[] GroupIds;
                    
        public string[] AllowedActionIds;
    
        public RoleContract() {}
    }

    /// <summary>
    /// Aggregates the SAP* settings: four property id strings, mime type mappings, index download
    /// configs and repository configs. The bool switches MimeTypeMappingMustExist,
    /// ExtensionMustExist, AddOverlays and AddAnnotations all start false.
    /// </summary>
    public class SAPConfigContract
    {
        public string SAPDocumentPropertyId;
                    
        public string SAPRepositoryPropertyId;
                    
        public string SAPBarcodeSyncPropertyId;
                    
        public string SAPBarcodePropertyId;
                    
        public string ImportTemplateId;
                    
        public string Culture;
                    
        public bool MimeTypeMappingMustExist;
                    
        public bool ExtensionMustExist;
                    
        public MimeTypeMappingEntryContract[] MimeTypeMappings;
                    
        public SAPIndexDownloadContract[] IndexDownloadConfigs;
                    
        public bool AddOverlays;
                    
        public bool AddAnnotations;
                    
        public RepositoryConfigurationContract[] RepositoriesConfigurations;
    
        public SAPConfigContract() {}
    }

    /// <summary>
    /// One index download setup per RepositoryName, with its own PropertyMappings array and an
    /// EnableIndexDownload switch that starts false.
    /// </summary>
    public class SAPIndexDownloadContract
    {
        public string Id;
                    
        public string RepositoryName;
                    
        public string IndexDownloadPlugin;
                    
        public bool EnableIndexDownload;
                    
        public SAPPropertyMappingContract[] PropertyMappings;
    
        public SAPIndexDownloadContract() {}
    }

    /// <summary>
    /// Maps SAPPropertyName to InfoSharePropertyName; the three Delete* bools are independent of
    /// one another and all start false.
    /// </summary>
    public class SAPPropertyMappingContract
    {
        public string Id;
                    
        public string SAPPropertyName;
                    
        public string InfoSharePropertyName;
                    
        public bool DeleteLeadingSpaces;
                    
        public bool DeleteLeadingZeros;
                    
        public bool DeleteTerminatingSpaces;
    
        public SAPPropertyMappingContract() {}
    }

    /// <summary>
    /// Snapshot of the schema-side configuration in one object: arrays of categories, types,
    /// templates, lifecycle data, mail templates and property fillers, plus single settings
    /// objects. Every reference field is null after construction.
    /// </summary>
    public class SchemaStoreContract
    {
        public PropertyTypeCategoryContract[] PropertyTypeCategories;
                    
        public PropertyTypeContract[] PropertyTypes;
                    
        public PropertyPageTemplateContract[] PropertyPageTemplates;
                    
        public ImportTemplateContract[] ImportTemplates;
                    
        public ProcessTemplateContract[] ProcessTemplates;
                    
        public SigningProfileContract[] SigningProfiles;
                    
        public LanguageCodeContract[] LanguageCodes;
                    
        public LifeCycleStateContract[] LifeCycleStates;
                    
        public LifeCycleStartContract[] LifeCycles;
                    
        public MailTemplateContract[] MailTemplates;
                    
        public string AbonnementMailTemplateId;
                    
        public ProcessSettingsContract ProcessSettings;
                    
        public GlobalImportSettingsContract GlobalImportSettings;
                    
        public SearchSettingsContract SearchSettings;
                    
        public PropertyFillerPluginContract[] PropertyFillerPlugins;
                    
        public PropertyFillerContract[] PropertyFillers;
                    
        /// <summary>
        /// A long count; SecurityStoreContract has a field of the same name and type.
        /// </summary>
        public long SessionCount;
    
        public SchemaStoreContract() {}
    }

    public class ScopeOptionsContract
    {
        public bool LoginAsUser;
    
        public ScopeOptionsContract() {}
    }

    /// <summary>
    /// Identifies an object by three strings, ObjectId, StoreId and ObjectTypeId, plus its own Id;
    /// SecurityHandlerObjectContract has the same three fields without the Id.
    /// </summary>
    public class SearchableObjectIdContract
    {
        public string Id;
                    
        public string ObjectId;
                    
        public string StoreId;
                    
        public string ObjectTypeId;
    
        public SearchableObjectIdContract() {}
    }

    /// <summary>
    /// TimeOutSeconds is an int that starts at 0; the three bools start false.
    /// </summary>
    public class SearchablePDFCreatorSettingsContract
    {
        public bool Active;
                    
        public int TimeOutSeconds;
                    
        public bool CreateNewDocumentVersion;
                    
        public bool UseMultiThreading;
    
        public SearchablePDFCreatorSettingsContract() {}
    }

    /// <summary>
    /// Wraps a string array of the same type that SearchServiceInf.SearchAutoSuggest returns.
    /// </summary>
    public class SearchAutoSuggestResultInternal
    {
        public string[] SearchAutoSuggestResult;
    
        public SearchAutoSuggestResultInternal() {}
    }

    /// <summary>
    /// Display settings for a search condition, keyed by the same PropertyTypeId string used in
    /// SearchConditionContract.
    /// </summary>
    public class SearchConditionConfigurationContract
    {
        public string PropertyTypeId;
                    
        public StringGlobalContract DisplayText;
                    
        public bool Visible;
                    
        public bool Editable;
                    
        public string PlaceHolder;
    
        public SearchConditionConfigurationContract() {}
    }

    /// <summary>
    /// One search criterion. ComparisonEnum and RelationEnum are plain strings, and values come
    /// either as Values strings or as GlobalValues entries.
    /// </summary>
    public class SearchConditionContract
    {
        public string PropertyTypeId;
                    
        public string ComparisonEnum;
                    
        public string RelationEnum;
                    
        public string[] Values;
                    
        public string PlaceHolder;
                    
        public string Id;
                    
        public StringGlobalContract[] GlobalValues;
    
        public SearchConditionContract() {}
    }

    /// <summary>
    /// Wraps a long, the same type SearchServiceInf.SearchCount returns.
    /// </summary>
    public class SearchCountResultInternal
    {
        public long SearchCountResult;
    
        public SearchCountResultInternal() {}
    }

    /// <summary>
    /// Wraps a long, the same type SearchServiceInf.SearchCountUser returns.
    /// </summary>
    public class SearchCountUserResultInternal
    {
        public long SearchCountUserResult;
    
        public SearchCountUserResultInternal() {}
    }

    /// <summary>
    /// The query passed to every SearchServiceInf method. PageSize is an int left at 0 by the
    /// constructor, SearchStores holds store ids as strings, and Conditions holds
    /// SearchConditionContract entries.
    /// </summary>
    public class SearchDefinitionContract
    {
        public string FulltextWords;
                    
        public string FulltextWordRelation;
                    
        public int PageSize;
                    
        public string[] SearchStores;
                    
        public bool UseWildCard;
                    
        public SearchConditionContract[] Conditions;
    
        public SearchDefinitionContract() {}
    }

    /// <summary>
    /// Holds two ColumnConfigurationContract fields, ColumnConfiguration and
    /// ColumnConfigurationResolved, which are set independently; its query is a nested
    /// SearchDefinitionContract.
    /// </summary>
    public class SearchFolderContract
    {
        public string Id;
                    
        public StringGlobalContract Name;
                    
        public StringGlobalContract Description;
                    
        public FolderPathContract Path;
                    
        public ColumnConfigurationContract ColumnConfiguration;
                    
        public string ProtectionDomainId;
                    
        public string[] AccessRightsEnum;
                    
        public SearchDefinitionContract SearchDefinition;
                    
        public SearchConditionConfigurationContract[] SearchConditionConfiguration;
                    
        public bool StoreSelectionVisible;
                    
        public bool FulltextSearchVisible;
                    
        public ColumnConfigurationContract ColumnConfigurationResolved;
                    
        public bool IsSimpleSearch;
    
        public SearchFolderContract() {}
    }

    /// <summary>
    /// Wraps a SearchResultIdsContract, the type SearchServiceInf.SearchIds returns.
    /// </summary>
    public class SearchIdsResultInternal
    {
        public SearchResultIdsContract SearchIdsResult;
    
        public SearchIdsResultInternal() {}
    }

    /// <summary>
    /// Wraps a ProposalResultContract array, the type SearchProposalGlobal returns.
    /// </summary>
    public class SearchProposalGlobalResultInternal
    {
        public ProposalResultContract[] SearchProposalGlobalResult;
    
        public SearchProposalGlobalResultInternal() {}
    }

    /// <summary>
    /// Wraps a string array, the type SearchProposal returns.
    /// </summary>
    public class SearchProposalResultInternal
    {
        public string[] SearchProposalResult;
    
        public SearchProposalResultInternal() {}
    }

    /// <summary>
    /// One page of search hits. ResumePoint is a string, the same type Search accepts as
    /// resumePoint, and HasMore is a bool that starts false; FoundFileLength is a long.
    /// </summary>
    public class SearchResultContract
    {
        public string ResumePoint;
                    
        public bool HasMore;
                    
        public DocumentSimpleContract[] Documents;
                    
        public ProcessSimpleContract[] Processes;
                    
        public string[] AccessRightsEnumList;
                    
        public long FoundFileLength;
    
        public SearchResultContract() {}
    }

    /// <summary>
    /// The id-only counterpart of SearchResultContract, carrying the same ResumePoint and HasMore
    /// pair but string Ids in place of document and process objects.
    /// </summary>
    public class SearchResultIdsContract
    {
        public string ResumePoint;
                    
        public bool HasMore;
                    
        public string[] Ids;
    
        public SearchResultIdsContract() {}
    }

    /// <summary>
    /// Wraps a SearchResultContract, the type SearchServiceInf.Search returns.
    /// </summary>
    public class SearchResultInternal
    {
        public SearchResultContract SearchResult;
    
        public SearchResultInternal() {}
    }

    /// <summary>
    /// Client for the operations grouped under the interface name "Search". Every method here
    /// returns a value, so all of them go through CallServiceWithAnswer and none use
    /// CallServiceRaw.
    /// </summary>
    public class SearchServiceInf : ServiceBase
    {

        /// <summary>
        /// Like RemoteFolderServiceInf, it calls the matching SetBaseURL overload first and then
        /// fixes interfaceName to "Search".
        /// </summary>
        public SearchServiceInf(string baseURL)
        {
            SetBaseURL(baseURL);
            interfaceName = "Search";
        }

        public SearchServiceInf(string baseURL, bool windowsAuthentication)
        {
            SetBaseURL(baseURL, windowsAuthentication);
            interfaceName = "Search";
        }

        public SearchServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
        {
            SetBaseURL(baseURL, windowsAuthentication, useNtlm);
            interfaceName = "Search";
        }    

        /// <summary>
        /// Sends five named parameters: the connection, the query, the requested result properties,
        /// the resume point string and customSecurityToken, which is added as given, even when
        /// null.
        /// </summary>
        public SearchResultContract Search(string connectionId,SearchDefinitionContract searchDefinition,string[] resultProperties,string resumePoint,string customSecurityToken)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            methodParameter.AddParameter("resultProperties", resultProperties);
            methodParameter.AddParameter("resumePoint", resumePoint);
            methodParameter.AddParameter("customSecurityToken", customSecurityToken);
            return CallServiceWithAnswer<SearchResultContract>(methodParameter);
        }

        /// <summary>
        /// The same request as Search without resultProperties or customSecurityToken; it returns a
        /// SearchResultIdsContract.
        /// </summary>
        public SearchResultIdsContract SearchIds(string connectionId,SearchDefinitionContract searchDefinition,string resumePoint)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            methodParameter.AddParameter("resumePoint", resumePoint);
            return CallServiceWithAnswer<SearchResultIdsContract>(methodParameter);
        }

        /// <summary>
        /// Adds inputValue next to the query and returns a string array.
        /// </summary>
        public string[] SearchAutoSuggest(string connectionId,SearchDefinitionContract searchDefinition,string inputValue)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            methodParameter.AddParameter("inputValue", inputValue);
            return CallServiceWithAnswer<string[]>(methodParameter);
        }

        /// <summary>
        /// Returns a long from CallServiceWithAnswer&lt;long&gt;; its body matches SearchCountUser
        /// line for line, so the two calls differ only in the method that MethodParameter reflects.
        /// </summary>
        public long SearchCount(string connectionId,SearchDefinitionContract searchDefinition)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            return CallServiceWithAnswer<long>(methodParameter);
        }

        public long SearchCountUser(string connectionId,SearchDefinitionContract searchDefinition)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            return CallServiceWithAnswer<long>(methodParameter);
        }

        /// <summary>
        /// maxCount is an int added by value after propertyTypeId and inputValue.
        /// </summary>
        public string[] SearchProposal(string connectionId,SearchDefinitionContract searchDefinition,string propertyTypeId,string inputValue,int maxCount)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            methodParameter.AddParameter("propertyTypeId", propertyTypeId);
            methodParameter.AddParameter("inputValue", inputValue);
            methodParameter.AddParameter("maxCount", maxCount);
            return CallServiceWithAnswer<string[]>(methodParameter);
        }

        /// <summary>
        /// Same as SearchProposal plus searchCulture; it returns ProposalResultContract entries in
        /// place of plain strings.
        /// </summary>
        public ProposalResultContract[] SearchProposalGlobal(string connectionId,SearchDefinitionContract searchDefinition,string propertyTypeId,string inputValue,int maxCount,string searchCulture)
        {
            MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodInfo.GetCurrentMethod());
            methodParameter.AddParameter("connectionId", connectionId);
            methodParameter.AddParameter("searchDefinition", searchDefinition);
            methodParameter.AddParameter("propertyTypeId", propertyTypeId);
            methodParameter.AddParameter("inputValue", inputValue);
            methodParameter.AddParameter("maxCount", maxCount);
            methodParameter.AddParameter("searchCulture", searchCulture);
            return CallServiceWithAnswer<ProposalResultContract[]>(methodParameter);
        }
    }

    /// <summary>
    /// Held by SchemaStoreContract.SearchSettings; its single bool starts false.
    /// </summary>
    public class SearchSettingsContract
    {
        public bool CopySearchCriterionValues;
    
        public SearchSettingsContract() {}
    }

    /// <summary>
    /// Ties a SubjectId string to an array of SecurityHandlerConfigContract entries.
    /// </summary>
    public class SecurityConfigDefinitionContract
    {
        public string Id;
                    
        public string SubjectId;
                    
        public string Name;
                    
        public SecurityHandlerConfigContract[] SecurityHandlers;
    
        public SecurityConfigDefinitionContract() {}
    }

    /// <summary>
    /// StartDate and EndDate are strings; allowed and denied operations are two separate string
    /// arrays, and HandledObjects lists targets as SecurityHandlerObjectContract entries.
    /// </summary>
    public class SecurityHandlerConfigContract
    {
        public string Id;
                    
        public string Name;
                    
        public bool RespectProtectionDomain;
                    
        public string StartDate;
                    
        public string EndDate;
                    
        public SecurityHandlerObjectContract[] HandledObjects;
                    
        public string[] AllowedAccessOperations;
                    
        public string[] DeniedAccessOperations;
    
        public SecurityHandlerConfigContract() {}
    }

    /// <summary>
    /// Unlike SecurityHandlerConfigContract, it lists targets as SearchableObjectIdContract entries
    /// and has only an allowed-operations array; all four dates and user fields are strings.
    /// </summary>
    public class SecurityHandlerDocumentContract
    {
        public string Id;
                    
        public string Name;
                    
        public string StartDate;
                    
        public string EndDate;
                    
        public SearchableObjectIdContract[] SearchableObjects;
                    
        public string[] AllowedAccessOperations;
                    
        public string CreatorUser;
                    
        public string LastChangeUser;
                    
        public string LastChangeDate;
                    
        public string CreateDate;
    
        public SecurityHandlerDocumentContract() {}
    }

    public class SecurityHandlerObjectContract
    {
        public string ObjectId;
                    
        public string StoreId;
                    
        public string ObjectTypeId;
    
        public SecurityHandlerObjectContract() {}
    }

    /// <summary>
    /// Type of ServerInfoContract.SecuritPluginInfo; Version is a string and DefaultPlugin starts
    /// false.
    /// </summary>
    public class SecurityPluginInfoContract
    {
        public string AssemblyName;
                    
        public string ClassName;
                    
        public string Version;
                    
        public bool DefaultPlugin;
    
        public SecurityPluginInfoContract() {}
    }

    /// <summary>
    /// Security-side counterpart of SchemaStoreContract: arrays of domains, roles and access
    /// operations, one PasswordConfigurationContract and a long SessionCount.
    /// </summary>
    public class SecurityStoreContract
    {
        public ProtectionDomainContract[] ProtectionDomains;
                    
        public RoleContract[] Roles;
                    
        public PasswordConfigurationContract PasswordConfiguration;
                    
        public AccessOperationContract[] AccessOperations;
                    
        public AccessOperationCategoryContract[] AccessOperationCategories;
                    
        public long SessionCount;
    
        public SecurityStoreContract() {}
    }

    /// <summary>
    /// ParentObjectId is a single reference, while ObjectIds and AllObjectIds are separate arrays
    /// of the same type, and this class does not require one to be a subset of the other.
    /// </summary>
    public class SelectionContract
    {
        public string Id;
                    
        public ObjectIdContract ParentObjectId;
                    
        public ObjectIdContract[] ObjectIds;
                    
        public ObjectIdContract[] AllObjectIds;
    
        public SelectionContract() {}
    }

    /// <summary>
    /// Has no fields, so every instance carries no data.
    /// </summary>
    public class SelectionSettingsContract
    {
    
        public SelectionSettingsContract() {}
    }

    /// <summary>
    /// Carries the SMTP server, user and password inside the contract itself, with one Recipients
    /// array; SendMailSimpleParameterContract instead splits recipients into To, Cc and Bcc.
    /// </summary>
    public class SendMailParameterContract
    {
        public string SmtpServer;
                    
        public string SmtpUser;
                    
        public string SmtpPassword;
                    
        public string SenderMail;
                    
        public string SenderName;
                    
        public string Subject;
                    
        public string Body;
                    
        public bool BodyIsHTML;
                    
        public string[] Recipients;
                    
        public MailAttachmentParameterContract[] MailAttachments;
    
        public SendMailParameterContract() {}
    }

    /// <summary>
    /// Has no SMTP fields, unlike SendMailParameterContract; Priority is a string rather than an
    /// enum.
    /// </summary>
    public class SendMailSimpleParameterContract
    {
        public string[] To;
                    
        public string[] Bcc;
                    
        public string[] Cc;
                    
        public string Body;
                    
        public bool BodyIsHTML;
                    
        public MailAttachmentParameterContract[] MailAttachments;
                    
        public string Subject;
                    
        public string Priority;
    
        public SendMailSimpleParameterContract() {}
    }

    /// <summary>
    /// Server status snapshot. The memory fields are longs, IP is a string array, ProcessorCores
    /// and ServerDate are strings, and the plugin lists are arrays that stay null until filled.
    /// </summary>
    public class ServerInfoContract
    {
        public string ServerName;
                    
        public string Version;
                    
        public string FrameworkVersion;
                    
        public string[] IP;
                    
        public TenantInfoContract[] TenantInfos;
                    
        public WCFEndpointContract[] WCFEndpoints;
                    
        public long UsedMemory;
                    
        public long AvailableSystemMemory;
                    
        public long InstalledMemory;
                    
        public bool Is64BitProcess;
                    
        public bool Is64BitSystem;
                    
        public string OperatingSystem;
                    
        public string ServerDomain;
                    
        public string ApplicationUser;
                    
        public SecurityPluginInfoContract SecuritPluginInfo;
                    
        public string ProcessorName;
                    
        public string ProcessorCores;
                    
        public string Culture;
                    
        public string UICulture;
                    
        public string TimeZoneDisplayName;
                    
        /// <summary>
        /// A signed int, so offsets on either side of UTC fit, for example -300 or 60.
        /// </summary>
        public int TimeZoneUtcOffsetMinutes;
                    
        public AssemblyInfoContract[] StatisticPlugins;
                    
        public string ServerDate;
                    
        public string CacheFolderPath;
    
        public ServerInfoContract() {}
    }

}
