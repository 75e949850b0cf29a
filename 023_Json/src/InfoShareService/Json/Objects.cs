namespace Com.Priterel.InfoShareService.Json
{
    /// <summary>
    /// Plain data holder with public fields and no logic; Date is kept as a string, so this type
    /// neither parses nor checks any date format.
    /// </summary>
    public class ChangeLogItemContract
    {
        public string Id;

        public string Date;

        public string User;

        public int ModificationCount;

        public string Version;

        public string Comment;

        /// <summary>
        /// Though named like an enum, this field is a plain string, so this type accepts any text.
        /// </summary>
        public string VersionModificationTypeEnum;
    }

    /// <summary>
    /// Each bool flag here defaults to false unless it is set.
    /// </summary>
    public class CheckInParameterContract
    {
        public string Version;

        public string Comment;

        public bool OverwriteVersion;

        public bool ReleaseReservation;

        public bool MergePropertiesIntoDocument;

        public bool UpdateToSAPDocument;

        /// <summary>
        /// A nested reference that stays null unless it is assigned.
        /// </summary>
        public VerifyOptionsContract VerifyOptions;
    }

    /// <summary>
    /// Wraps one boolean in a field named like the class without its Internal suffix.
    /// </summary>
    public class CheckWebServiceUrlResultInternal
    {
        public bool CheckWebServiceUrlResult;
    }

    /// <summary>
    /// Declares no members, so its instances carry no data.
    /// </summary>
    public class ChunkMetaDataContract
    {
    }

    public class ClientLicenceInfoContract
    {
        public string WindowsUser;

        public string UserName;

        public string UserId;

        public string IP;

        public string ClientId;
    }

    /// <summary>
    /// Holds a ProcessContract, the same type that CloseTaskResultInternal wraps.
    /// </summary>
    public class CloseProcessResultInternal
    {
        public ProcessContract CloseProcessResult;
    }

    public class CloseTaskResultInternal
    {
        public ProcessContract CloseTaskResult;
    }

    public class CloudDocumentTypeContract
    {
        public string Id;

        public StringGlobalContract Name;

        public string ImportTemplateId;

        public FolderPathContract SearchFolderPath;

        /// <summary>
        /// Array fields default to null, not to an empty array, when they are not assigned.
        /// </summary>
        public FriendlyNameContract[] FriendlyNames;

        public string ReadRoleId;

        public string WriteRoleId;

        public string DeleteRoleId;

        public string AdminRoleId;
    }

    public class CloudSchemaStoreContract
    {
        public CloudDocumentTypeContract[] CloudDocumentTypes;

        /// <summary>
        /// A 64-bit count kept alongside the document type array.
        /// </summary>
        public long SessionCount;
    }

    public class ColumnConfigurationContract
    {
        public bool ShowColumnFilters;

        public bool ShowGroupsExpanded;

        public bool ShowAggregateFunctions;

        public ColumnInformationContract[] Columns;

        /// <summary>
        /// Plain string ids; nothing in this type ties them to entries in Columns.
        /// </summary>
        public string[] GroupedColumnIds;

        public SortColumnContract[] SortedColumns;

        public bool InheritProperties;
    }

    public class ColumnInformationContract
    {
        public string PropertyTypeId;

        /// <summary>
        /// An int with no range check; it defaults to 0.
        /// </summary>
        public int Width;
    }

    public class CommentContract
    {
        public string Id;

        /// <summary>
        /// The date is stored as a string, as in ChangeLogItemContract.
        /// </summary>
        public string Date;

        public string UserId;

        public string Text;
    }
}
