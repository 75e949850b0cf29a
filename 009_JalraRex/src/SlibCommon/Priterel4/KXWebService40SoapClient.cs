/*
 * Gives callers typed access to the operations of a remote SOAP document-management service
 * through the WCF ClientBase proxy, whose inner channel carries every call. Operations whose
 * messages are wrapped in request and response classes come in pairs: an explicit interface member
 * hands the wrapper straight to the channel, and a public overload builds that wrapper from plain
 * arguments and calls it through an interface cast. For the synchronous wrapped operations the
 * overload then unwraps the single result field. All other operations forward their plain
 * arguments directly to the channel. The class keeps no fields of its own, so session values such
 * as userGuid or connectionGuid must be carried by the caller from one call to the next.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.Threading.Tasks;
namespace JalraRex.Priterel4
{
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<KXWebService40Soap>, KXWebService40Soap
    {

        /// <summary>
        /// Explicit interface implementation for the wrapped token request: the attribute hides it
        /// from the editor's normal member list, and it sends the request object over the
        /// ClientBase channel as is, returning the whole response wrapper to its caller.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        CreateApplicationTokenResponse KXWebService40Soap.CreateApplicationToken(CreateApplicationTokenRequest request)
        {
            return base.Channel.CreateApplicationToken(request);
        }

        /// <summary>
        /// Copies all nine arguments one-for-one into a new request wrapper, with no checks, so
        /// null strings or a null hashValue are sent exactly as passed; the array itself is stored
        /// by reference, not copied. For example, serverPort 443 and tokenLifeTime 60 land
        /// unchanged in the request fields of the same names, and the call blocks until the service
        /// replies or the channel throws.
        /// </summary>
        public string CreateApplicationToken(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, byte[] hashValue, string applicationID, int tokenLifeTime)
        {
            CreateApplicationTokenRequest inValue = new CreateApplicationTokenRequest();
            inValue.serverName = serverName;
            inValue.serverPort = serverPort;
            inValue.tenantName = tenantName;
            inValue.userName = userName;
            inValue.userPassword = userPassword;
            inValue.domain = domain;
            inValue.hashValue = hashValue;
            inValue.applicationID = applicationID;
            inValue.tokenLifeTime = tokenLifeTime;
            // The cast is needed because the member that takes a request wrapper is implemented
            // explicitly and is reachable only through an interface-typed reference; no public
            // member of this class takes that wrapper type.
            CreateApplicationTokenResponse retVal = ((KXWebService40Soap)(this)).CreateApplicationToken(inValue);
            // Only the token string is handed back; any other content of the response wrapper is
            // dropped here.
            return retVal.CreateApplicationTokenResult;
        }

        /// <summary>
        /// Asynchronous counterpart of the explicit member above, returning the channel's task for
        /// the response wrapper without awaiting it.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateApplicationTokenResponse> KXWebService40Soap.CreateApplicationTokenAsync(CreateApplicationTokenRequest request)
        {
            return base.Channel.CreateApplicationTokenAsync(request);
        }

        /// <summary>
        /// Fills the same request fields as the synchronous overload, but the returned task yields
        /// the response wrapper rather than the token string, so callers read
        /// CreateApplicationTokenResult themselves after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<CreateApplicationTokenResponse> CreateApplicationTokenAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, byte[] hashValue, string applicationID, int tokenLifeTime)
        {
            CreateApplicationTokenRequest inValue = new CreateApplicationTokenRequest();
            inValue.serverName = serverName;
            inValue.serverPort = serverPort;
            inValue.tenantName = tenantName;
            inValue.userName = userName;
            inValue.userPassword = userPassword;
            inValue.domain = domain;
            inValue.hashValue = hashValue;
            inValue.applicationID = applicationID;
            inValue.tokenLifeTime = tokenLifeTime;
            return ((KXWebService40Soap)(this)).CreateApplicationTokenAsync(inValue);
        }

        /// <summary>
        /// The 2FA token variant sends only a userGuid plus hash, application id and lifetime,
        /// without server, tenant or password fields, and otherwise follows the same wrapper
        /// pattern as the token call above.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        CreateApplicationToken2FAResponse KXWebService40Soap.CreateApplicationToken2FA(CreateApplicationToken2FARequest request)
        {
            return base.Channel.CreateApplicationToken2FA(request);
        }

        /// <summary>
        /// Maps the four arguments into the request wrapper, sends it through the explicit
        /// interface member and unwraps the string result field.
        /// </summary>
        public string CreateApplicationToken2FA(string userGuid, byte[] hashValue, string applicationID, int tokenLifeTime)
        {
            CreateApplicationToken2FARequest inValue = new CreateApplicationToken2FARequest();
            inValue.userGuid = userGuid;
            inValue.hashValue = hashValue;
            inValue.applicationID = applicationID;
            inValue.tokenLifeTime = tokenLifeTime;
            CreateApplicationToken2FAResponse retVal = ((KXWebService40Soap)(this)).CreateApplicationToken2FA(inValue);
            return retVal.CreateApplicationToken2FAResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateApplicationToken2FAResponse> KXWebService40Soap.CreateApplicationToken2FAAsync(CreateApplicationToken2FARequest request)
        {
            return base.Channel.CreateApplicationToken2FAAsync(request);
        }

        /// <summary>
        /// Returns the task of the response wrapper, not the unwrapped string, mirroring the
        /// asynchronous token overload.
        /// </summary>
        public System.Threading.Tasks.Task<CreateApplicationToken2FAResponse> CreateApplicationToken2FAAsync(string userGuid, byte[] hashValue, string applicationID, int tokenLifeTime)
        {
            CreateApplicationToken2FARequest inValue = new CreateApplicationToken2FARequest();
            inValue.userGuid = userGuid;
            inValue.hashValue = hashValue;
            inValue.applicationID = applicationID;
            inValue.tokenLifeTime = tokenLifeTime;
            return ((KXWebService40Soap)(this)).CreateApplicationToken2FAAsync(inValue);
        }

        /// <summary>
        /// From here on, many operations take plain parameters without a wrapper class, so each
        /// method just forwards its arguments to the channel in the same order; the synchronous
        /// form blocks the calling thread while the Async form hands back the channel's task.
        /// </summary>
        public string LogonForApplicationWithToken(string tokenString, SProduct product, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonForApplicationWithToken(tokenString, product, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonForApplicationWithTokenAsync(string tokenString, SProduct product, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonForApplicationWithTokenAsync(tokenString, product, currentCulture, currentUICulture);
        }

        public string LogonWithToken(string tokenString, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithToken(tokenString, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonWithTokenAsync(string tokenString, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithTokenAsync(tokenString, currentCulture, currentUICulture);
        }

        public string LogonWithApplicationToken(string tokenString, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithApplicationToken(tokenString, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonWithApplicationTokenAsync(string tokenString, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithApplicationTokenAsync(tokenString, currentCulture, currentUICulture);
        }

        public string LogonWithSingleSignOn(string serverName, int serverPort, string tenantName, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithSingleSignOn(serverName, serverPort, tenantName, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonWithSingleSignOnAsync(string serverName, int serverPort, string tenantName, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonWithSingleSignOnAsync(serverName, serverPort, tenantName, currentCulture, currentUICulture);
        }

        public string LogonForApplicationWithSingleSignOn(string serverName, int serverPort, string tenantName, string currentCulture, string currentUICulture, SProduct product)
        {
            return base.Channel.LogonForApplicationWithSingleSignOn(serverName, serverPort, tenantName, currentCulture, currentUICulture, product);
        }

        public System.Threading.Tasks.Task<string> LogonForApplicationWithSingleSignOnAsync(string serverName, int serverPort, string tenantName, string currentCulture, string currentUICulture, SProduct product)
        {
            return base.Channel.LogonForApplicationWithSingleSignOnAsync(serverName, serverPort, tenantName, currentCulture, currentUICulture, product);
        }

        /// <summary>
        /// Begins a two-factor logon with server, tenant and user credentials and returns the
        /// service's STwoFactorAuthentication object; the later two-factor calls identify the
        /// pending logon only by a connectionGuid string, which this client does not store.
        /// </summary>
        public STwoFactorAuthentication LogonTwoFactorAuthenticationBegin(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonTwoFactorAuthenticationBegin(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<STwoFactorAuthentication> LogonTwoFactorAuthenticationBeginAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonTwoFactorAuthenticationBeginAsync(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }

        /// <summary>
        /// The email request returns nothing, while the SMS request below returns a string from the
        /// service; both take the same connectionGuid and culture pair.
        /// </summary>
        public void LogonTwoFactorAuthenticationSendEmail(string connectionGuid, string currentCulture, string currentUICulture)
        {
            base.Channel.LogonTwoFactorAuthenticationSendEmail(connectionGuid, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task LogonTwoFactorAuthenticationSendEmailAsync(string connectionGuid, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonTwoFactorAuthenticationSendEmailAsync(connectionGuid, currentCulture, currentUICulture);
        }

        public string LogonTwoFactorAuthenticationSendSMS(string connectionGuid, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonTwoFactorAuthenticationSendSMS(connectionGuid, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonTwoFactorAuthenticationSendSMSAsync(string connectionGuid, string currentCulture, string currentUICulture)
        {
            return base.Channel.LogonTwoFactorAuthenticationSendSMSAsync(connectionGuid, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Completes the two-factor sequence by sending the connectionGuid together with the
        /// verification code and returns the service's string result.
        /// </summary>
        public string LogonTwoFactorAuthenticationEnd(string connectionGuid, string verificationCode)
        {
            return base.Channel.LogonTwoFactorAuthenticationEnd(connectionGuid, verificationCode);
        }

        public System.Threading.Tasks.Task<string> LogonTwoFactorAuthenticationEndAsync(string connectionGuid, string verificationCode)
        {
            return base.Channel.LogonTwoFactorAuthenticationEndAsync(connectionGuid, verificationCode);
        }

        /// <summary>
        /// Sends the userGuid to end the session on the service; the client itself keeps no session
        /// state to clear.
        /// </summary>
        public void Logoff(string userGuid)
        {
            base.Channel.Logoff(userGuid);
        }

        public System.Threading.Tasks.Task LogoffAsync(string userGuid)
        {
            return base.Channel.LogoffAsync(userGuid);
        }

        /// <summary>
        /// Forwards editMode and forView untouched to the service, which builds the returned
        /// SDocument; this method adds no defaults.
        /// </summary>
        public SDocument GetProperties(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode, bool forView)
        {
            return base.Channel.GetProperties(userGuid, documentID, storeID, currentCulture, currentUICulture, editMode, forView);
        }

        public System.Threading.Tasks.Task<SDocument> GetPropertiesAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode, bool forView)
        {
            return base.Channel.GetPropertiesAsync(userGuid, documentID, storeID, currentCulture, currentUICulture, editMode, forView);
        }

        /// <summary>
        /// Same request as GetProperties with an extra versionID placed between storeID and the
        /// culture arguments, so argument order must match the channel signature exactly.
        /// </summary>
        public SDocument GetVersionProperties(string userGuid, string documentID, string storeID, string versionID, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode, bool forView)
        {
            return base.Channel.GetVersionProperties(userGuid, documentID, storeID, versionID, currentCulture, currentUICulture, editMode, forView);
        }

        public System.Threading.Tasks.Task<SDocument> GetVersionPropertiesAsync(string userGuid, string documentID, string storeID, string versionID, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode, bool forView)
        {
            return base.Channel.GetVersionPropertiesAsync(userGuid, documentID, storeID, versionID, currentCulture, currentUICulture, editMode, forView);
        }

        /// <summary>
        /// The document-level query returns a structured SActionsAllowed, whereas the process and
        /// folder queries below return plain string arrays.
        /// </summary>
        public SActionsAllowed GetDocumentActionsAllowed(string userGuid, string documentID, string storeID)
        {
            return base.Channel.GetDocumentActionsAllowed(userGuid, documentID, storeID);
        }

        public System.Threading.Tasks.Task<SActionsAllowed> GetDocumentActionsAllowedAsync(string userGuid, string documentID, string storeID)
        {
            return base.Channel.GetDocumentActionsAllowedAsync(userGuid, documentID, storeID);
        }

        public string[] GetProcessActionsAllowed(string userGuid, string processID)
        {
            return base.Channel.GetProcessActionsAllowed(userGuid, processID);
        }

        public System.Threading.Tasks.Task<string[]> GetProcessActionsAllowedAsync(string userGuid, string processID)
        {
            return base.Channel.GetProcessActionsAllowedAsync(userGuid, processID);
        }

        /// <summary>
        /// Folders are addressed by a path string and a schemaLanguage rather than by an id and a
        /// store.
        /// </summary>
        public string[] GetFolderActionsAllowed(string userGuid, string folderPath, string schemaLanguage)
        {
            return base.Channel.GetFolderActionsAllowed(userGuid, folderPath, schemaLanguage);
        }

        public System.Threading.Tasks.Task<string[]> GetFolderActionsAllowedAsync(string userGuid, string folderPath, string schemaLanguage)
        {
            return base.Channel.GetFolderActionsAllowedAsync(userGuid, folderPath, schemaLanguage);
        }

        /// <summary>
        /// Annotations come back as one string; the save method below takes annotationsAsXml, so
        /// the two travel in string form.
        /// </summary>
        public string GetDocumentAnnotations(string userGuid, string documentID, string storeID, string versionID)
        {
            return base.Channel.GetDocumentAnnotations(userGuid, documentID, storeID, versionID);
        }

        public System.Threading.Tasks.Task<string> GetDocumentAnnotationsAsync(string userGuid, string documentID, string storeID, string versionID)
        {
            return base.Channel.GetDocumentAnnotationsAsync(userGuid, documentID, storeID, versionID);
        }

        /// <summary>
        /// The service's boolean reply is returned directly; this method does not interpret it.
        /// </summary>
        public bool MoveDocumentToInfoStore(string userGuid, string documentID, string storeID, string targetStoreID)
        {
            return base.Channel.MoveDocumentToInfoStore(userGuid, documentID, storeID, targetStoreID);
        }

        public System.Threading.Tasks.Task<bool> MoveDocumentToInfoStoreAsync(string userGuid, string documentID, string storeID, string targetStoreID)
        {
            return base.Channel.MoveDocumentToInfoStoreAsync(userGuid, documentID, storeID, targetStoreID);
        }

        /// <summary>
        /// Returns the service's array of filing cabinet paths for the document in the given store.
        /// </summary>
        public string[] GetFilingCabinetPaths(string userGuid, string documentID, string storeID)
        {
            return base.Channel.GetFilingCabinetPaths(userGuid, documentID, storeID);
        }

        public System.Threading.Tasks.Task<string[]> GetFilingCabinetPathsAsync(string userGuid, string documentID, string storeID)
        {
            return base.Channel.GetFilingCabinetPathsAsync(userGuid, documentID, storeID);
        }

        /// <summary>
        /// Blog list retrieval uses the wrapped message pattern again; this explicit member passes
        /// the request wrapper to the channel and returns the response wrapper unchanged.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetBlogListResponse KXWebService40Soap.GetBlogList(GetBlogListRequest request)
        {
            return base.Channel.GetBlogList(request);
        }

        /// <summary>
        /// Builds the request wrapper from the five arguments and returns only the SBlogEntry array
        /// taken from the response.
        /// </summary>
        public SBlogEntry[] GetBlogList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            GetBlogListRequest inValue = new GetBlogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The interface cast routes the call through the explicit member above, since no
            // public member of this class accepts the request wrapper.
            GetBlogListResponse retVal = ((KXWebService40Soap)(this)).GetBlogList(inValue);
            return retVal.GetBlogListResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetBlogListResponse> KXWebService40Soap.GetBlogListAsync(GetBlogListRequest request)
        {
            return base.Channel.GetBlogListAsync(request);
        }

        /// <summary>
        /// The task yields the GetBlogListResponse wrapper, so callers read GetBlogListResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<GetBlogListResponse> GetBlogListAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            GetBlogListRequest inValue = new GetBlogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetBlogListAsync(inValue);
        }

        /// <summary>
        /// Unlike most calls here, the culture arguments are named formatCulture and schemaCulture;
        /// they are forwarded in that position without any mapping.
        /// </summary>
        public void AddBlog(string userGuid, string documentID, string storeID, string formatCulture, string schemaCulture, string blogText)
        {
            base.Channel.AddBlog(userGuid, documentID, storeID, formatCulture, schemaCulture, blogText);
        }

        public System.Threading.Tasks.Task AddBlogAsync(string userGuid, string documentID, string storeID, string formatCulture, string schemaCulture, string blogText)
        {
            return base.Channel.AddBlogAsync(userGuid, documentID, storeID, formatCulture, schemaCulture, blogText);
        }

        /// <summary>
        /// The checkInDocumentOnSuccess flag is passed through to the service, and its string reply
        /// is returned as received.
        /// </summary>
        public string SaveDocumentAnnotations(string userGuid, string documentID, string storeID, string annotationsAsXml, bool checkInDocumentOnSuccess)
        {
            return base.Channel.SaveDocumentAnnotations(userGuid, documentID, storeID, annotationsAsXml, checkInDocumentOnSuccess);
        }

        public System.Threading.Tasks.Task<string> SaveDocumentAnnotationsAsync(string userGuid, string documentID, string storeID, string annotationsAsXml, bool checkInDocumentOnSuccess)
        {
            return base.Channel.SaveDocumentAnnotationsAsync(userGuid, documentID, storeID, annotationsAsXml, checkInDocumentOnSuccess);
        }

        /// <summary>
        /// Takes no arguments and returns nothing; it only invokes the service operation of the
        /// same name through the channel.
        /// </summary>
        public void GarbageCollector()
        {
            base.Channel.GarbageCollector();
        }

        public System.Threading.Tasks.Task GarbageCollectorAsync()
        {
            return base.Channel.GarbageCollectorAsync();
        }

        /// <summary>
        /// The counters in this group carry no user or session argument and return the service's
        /// values directly.
        /// </summary>
        public int CurrentOpenConnections()
        {
            return base.Channel.CurrentOpenConnections();
        }

        public System.Threading.Tasks.Task<int> CurrentOpenConnectionsAsync()
        {
            return base.Channel.CurrentOpenConnectionsAsync();
        }

        /// <summary>
        /// This count is typed as a string, unlike its int-returning neighbours, so callers must
        /// parse it before any arithmetic.
        /// </summary>
        public string CurrentOpenIdleConnectionCount()
        {
            return base.Channel.CurrentOpenIdleConnectionCount();
        }

        public System.Threading.Tasks.Task<string> CurrentOpenIdleConnectionCountAsync()
        {
            return base.Channel.CurrentOpenIdleConnectionCountAsync();
        }

        public int CurrentStoredUsers()
        {
            return base.Channel.CurrentStoredUsers();
        }

        public System.Threading.Tasks.Task<int> CurrentStoredUsersAsync()
        {
            return base.Channel.CurrentStoredUsersAsync();
        }

        public int CurrentOpenActiveConnections()
        {
            return base.Channel.CurrentOpenActiveConnections();
        }

        public System.Threading.Tasks.Task<int> CurrentOpenActiveConnectionsAsync()
        {
            return base.Channel.CurrentOpenActiveConnectionsAsync();
        }

        public int CurrentPoolSize()
        {
            return base.Channel.CurrentPoolSize();
        }

        public System.Threading.Tasks.Task<int> CurrentPoolSizeAsync()
        {
            return base.Channel.CurrentPoolSizeAsync();
        }

        /// <summary>
        /// Returns the service's credential lifetime as an int, with no unit conversion on the
        /// client.
        /// </summary>
        public int GetUserCredentialLifetime()
        {
            return base.Channel.GetUserCredentialLifetime();
        }

        public System.Threading.Tasks.Task<int> GetUserCredentialLifetimeAsync()
        {
            return base.Channel.GetUserCredentialLifetimeAsync();
        }

        /// <summary>
        /// Both user info calls return SUserInfoExt; the Ext form adds formatLanguage and
        /// schemaLanguage arguments.
        /// </summary>
        public SUserInfoExt GetUserInfo(string userGuid)
        {
            return base.Channel.GetUserInfo(userGuid);
        }

        public System.Threading.Tasks.Task<SUserInfoExt> GetUserInfoAsync(string userGuid)
        {
            return base.Channel.GetUserInfoAsync(userGuid);
        }

        public SUserInfoExt GetUserInfoExt(string userGuid, string formatLanguage, string schemaLanguage)
        {
            return base.Channel.GetUserInfoExt(userGuid, formatLanguage, schemaLanguage);
        }

        public System.Threading.Tasks.Task<SUserInfoExt> GetUserInfoExtAsync(string userGuid, string formatLanguage, string schemaLanguage)
        {
            return base.Channel.GetUserInfoExtAsync(userGuid, formatLanguage, schemaLanguage);
        }

        /// <summary>
        /// Returns the service's SUserActionsAllowed for the session identified by userGuid.
        /// </summary>
        public SUserActionsAllowed GetUserActionsAllowed(string userGuid)
        {
            return base.Channel.GetUserActionsAllowed(userGuid);
        }

        public System.Threading.Tasks.Task<SUserActionsAllowed> GetUserActionsAllowedAsync(string userGuid)
        {
            return base.Channel.GetUserActionsAllowedAsync(userGuid);
        }

        /// <summary>
        /// Role listing uses the wrapped pattern: the explicit member sends the request wrapper and
        /// returns the response wrapper as is.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetAllRolesResponse KXWebService40Soap.GetAllRoles(GetAllRolesRequest request)
        {
            return base.Channel.GetAllRoles(request);
        }

        /// <summary>
        /// Builds the request wrapper from the three arguments and returns only the SRole array
        /// taken from the response.
        /// </summary>
        public SRole[] GetAllRoles(string userGuid, string currentCulture, string currentUICulture)
        {
            GetAllRolesRequest inValue = new GetAllRolesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The cast reaches the explicit member, since the request wrapper is accepted only
            // through the interface.
            GetAllRolesResponse retVal = ((KXWebService40Soap)(this)).GetAllRoles(inValue);
            return retVal.GetAllRolesResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllRolesResponse> KXWebService40Soap.GetAllRolesAsync(GetAllRolesRequest request)
        {
            return base.Channel.GetAllRolesAsync(request);
        }

        /// <summary>
        /// The task yields the GetAllRolesResponse wrapper, not the role array.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllRolesResponse> GetAllRolesAsync(string userGuid, string currentCulture, string currentUICulture)
        {
            GetAllRolesRequest inValue = new GetAllRolesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllRolesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for role creation; it passes the request wrapper to the channel
        /// unchanged.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        CreateRoleResponse KXWebService40Soap.CreateRole(CreateRoleRequest request)
        {
            return base.Channel.CreateRole(request);
        }

        /// <summary>
        /// The id arrays and accessOperationCategories are stored by reference in the request
        /// wrapper, so changing them before the call completes changes what gets sent; null arrays
        /// are passed through unchanged.
        /// </summary>
        public string CreateRole(string userGuid, string roleName, string[] groupIDs, string[] userIDs, string[] protectiondDomainIDs, SAccessOperationCategory[] accessOperationCategories, string currentCulture, string currentUICulture)
        {
            CreateRoleRequest inValue = new CreateRoleRequest();
            inValue.userGuid = userGuid;
            inValue.roleName = roleName;
            inValue.groupIDs = groupIDs;
            inValue.userIDs = userIDs;
            inValue.protectiondDomainIDs = protectiondDomainIDs;
            inValue.accessOperationCategories = accessOperationCategories;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            CreateRoleResponse retVal = ((KXWebService40Soap)(this)).CreateRole(inValue);
            return retVal.CreateRoleResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateRoleResponse> KXWebService40Soap.CreateRoleAsync(CreateRoleRequest request)
        {
            return base.Channel.CreateRoleAsync(request);
        }

        /// <summary>
        /// Fills the same eight fields as the synchronous overload and returns the task of the
        /// CreateRoleResponse wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<CreateRoleResponse> CreateRoleAsync(string userGuid, string roleName, string[] groupIDs, string[] userIDs, string[] protectiondDomainIDs, SAccessOperationCategory[] accessOperationCategories, string currentCulture, string currentUICulture)
        {
            CreateRoleRequest inValue = new CreateRoleRequest();
            inValue.userGuid = userGuid;
            inValue.roleName = roleName;
            inValue.groupIDs = groupIDs;
            inValue.userIDs = userIDs;
            inValue.protectiondDomainIDs = protectiondDomainIDs;
            inValue.accessOperationCategories = accessOperationCategories;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).CreateRoleAsync(inValue);
        }

        /// <summary>
        /// Explicit member for role editing; it sends the request wrapper and returns the
        /// EditRoleResponse.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        EditRoleResponse KXWebService40Soap.EditRole(EditRoleRequest request)
        {
            return base.Channel.EditRole(request);
        }

        /// <summary>
        /// Builds the request wrapper, including the new role name and the replacement id arrays,
        /// and sends it; the response wrapper is discarded, so the synchronous caller gets no
        /// result value, only exceptions from the channel.
        /// </summary>
        public void EditRole(string userGuid, string roleID, string newRoleName, string[] groupIDs, string[] userIDs, string[] protectiondDomainIDs, SAccessOperationCategory[] accessOperationCategories, string currentCulture, string currentUICulture)
        {
            EditRoleRequest inValue = new EditRoleRequest();
            inValue.userGuid = userGuid;
            inValue.roleID = roleID;
            inValue.newRoleName = newRoleName;
            inValue.groupIDs = groupIDs;
            inValue.userIDs = userIDs;
            inValue.protectiondDomainIDs = protectiondDomainIDs;
            inValue.accessOperationCategories = accessOperationCategories;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            ((KXWebService40Soap)(this)).EditRole(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EditRoleResponse> KXWebService40Soap.EditRoleAsync(EditRoleRequest request)
        {
            return base.Channel.EditRoleAsync(request);
        }

        /// <summary>
        /// The asynchronous form still yields the EditRoleResponse wrapper even though the
        /// synchronous form ignores it.
        /// </summary>
        public System.Threading.Tasks.Task<EditRoleResponse> EditRoleAsync(string userGuid, string roleID, string newRoleName, string[] groupIDs, string[] userIDs, string[] protectiondDomainIDs, SAccessOperationCategory[] accessOperationCategories, string currentCulture, string currentUICulture)
        {
            EditRoleRequest inValue = new EditRoleRequest();
            inValue.userGuid = userGuid;
            inValue.roleID = roleID;
            inValue.newRoleName = newRoleName;
            inValue.groupIDs = groupIDs;
            inValue.userIDs = userIDs;
            inValue.protectiondDomainIDs = protectiondDomainIDs;
            inValue.accessOperationCategories = accessOperationCategories;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).EditRoleAsync(inValue);
        }

        /// <summary>
        /// Copies an existing role under newRoleName and returns the service's string reply.
        /// </summary>
        public string CopyRole(string userGuid, string roleToCopyID, string newRoleName, string currentCulture, string currentUICulture)
        {
            return base.Channel.CopyRole(userGuid, roleToCopyID, newRoleName, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> CopyRoleAsync(string userGuid, string roleToCopyID, string newRoleName, string currentCulture, string currentUICulture)
        {
            return base.Channel.CopyRoleAsync(userGuid, roleToCopyID, newRoleName, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Deletes the role identified by roleToDelete; no reply value is returned.
        /// </summary>
        public void DeleteRole(string userGuid, string roleToDelete)
        {
            base.Channel.DeleteRole(userGuid, roleToDelete);
        }

        public System.Threading.Tasks.Task DeleteRoleAsync(string userGuid, string roleToDelete)
        {
            return base.Channel.DeleteRoleAsync(userGuid, roleToDelete);
        }

        /// <summary>
        /// The password travels as a separate argument beside the SUserInfoExt object, and the
        /// service's SUserInfoExt reply is returned as received.
        /// </summary>
        public SUserInfoExt CreateUser(string userGuid, SUserInfoExt newUser, string password, string currentCulture, string currentUICulture)
        {
            return base.Channel.CreateUser(userGuid, newUser, password, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<SUserInfoExt> CreateUserAsync(string userGuid, SUserInfoExt newUser, string password, string currentCulture, string currentUICulture)
        {
            return base.Channel.CreateUserAsync(userGuid, newUser, password, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Sends the edited SUserInfoExt and returns the object the service sends back, which may
        /// differ from the one passed in.
        /// </summary>
        public SUserInfoExt EditUser(string userGuid, SUserInfoExt user, string currentCulture, string currentUICulture)
        {
            return base.Channel.EditUser(userGuid, user, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<SUserInfoExt> EditUserAsync(string userGuid, SUserInfoExt user, string currentCulture, string currentUICulture)
        {
            return base.Channel.EditUserAsync(userGuid, user, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Sends the SSearchMaskOptions object with format and schema language arguments; nothing
        /// is returned.
        /// </summary>
        public void SetSearchMaskOptions(string userGuid, SSearchMaskOptions searchMaskOptions, string formatCulture, string schemaLanguage)
        {
            base.Channel.SetSearchMaskOptions(userGuid, searchMaskOptions, formatCulture, schemaLanguage);
        }

        public System.Threading.Tasks.Task SetSearchMaskOptionsAsync(string userGuid, SSearchMaskOptions searchMaskOptions, string formatCulture, string schemaLanguage)
        {
            return base.Channel.SetSearchMaskOptionsAsync(userGuid, searchMaskOptions, formatCulture, schemaLanguage);
        }

        /// <summary>
        /// Both userLogonName and userID are sent; this method does not choose between them, and it
        /// returns the SUserInfoExt the service replies with.
        /// </summary>
        public SUserInfoExt DeleteUser(string userGuid, string userLogonName, string userID, string currentCulture, string currentUICulture)
        {
            return base.Channel.DeleteUser(userGuid, userLogonName, userID, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<SUserInfoExt> DeleteUserAsync(string userGuid, string userLogonName, string userID, string currentCulture, string currentUICulture)
        {
            return base.Channel.DeleteUserAsync(userGuid, userLogonName, userID, currentCulture, currentUICulture);
        }

        /// <summary>
        /// User listing uses the wrapped pattern; this explicit member passes the request wrapper
        /// to the channel unchanged.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetAllUsersResponse KXWebService40Soap.GetAllUsers(GetAllUsersRequest request)
        {
            return base.Channel.GetAllUsers(request);
        }

        /// <summary>
        /// includeDeletedUsers is copied into the request wrapper, and only the SUserInfoExt array
        /// is returned from the response.
        /// </summary>
        public SUserInfoExt[] GetAllUsers(string userGuid, string currentCulture, string currentUICulture, bool includeDeletedUsers)
        {
            GetAllUsersRequest inValue = new GetAllUsersRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.includeDeletedUsers = includeDeletedUsers;
            GetAllUsersResponse retVal = ((KXWebService40Soap)(this)).GetAllUsers(inValue);
            return retVal.GetAllUsersResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllUsersResponse> KXWebService40Soap.GetAllUsersAsync(GetAllUsersRequest request)
        {
            return base.Channel.GetAllUsersAsync(request);
        }

        /// <summary>
        /// The task yields the GetAllUsersResponse wrapper rather than the user array.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllUsersResponse> GetAllUsersAsync(string userGuid, string currentCulture, string currentUICulture, bool includeDeletedUsers)
        {
            GetAllUsersRequest inValue = new GetAllUsersRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.includeDeletedUsers = includeDeletedUsers;
            return ((KXWebService40Soap)(this)).GetAllUsersAsync(inValue);
        }

        /// <summary>
        /// Explicit member for listing users filtered by rights; it passes the request wrapper to
        /// the channel unchanged.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetAllUsersWithRightsResponse KXWebService40Soap.GetAllUsersWithRights(GetAllUsersWithRightsRequest request)
        {
            return base.Channel.GetAllUsersWithRights(request);
        }

        /// <summary>
        /// Filters by protectionDomainName and an array of accessOperationIDs, which the request
        /// stores by reference; the filtering itself happens on the service, and only the result
        /// array is returned.
        /// </summary>
        public SUserInfoExt[] GetAllUsersWithRights(string userGuid, string schemaLanguage, bool includeDeletedUsers, string protectionDomainName, string[] accessOperationIDs)
        {
            GetAllUsersWithRightsRequest inValue = new GetAllUsersWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            inValue.includeDeletedUsers = includeDeletedUsers;
            inValue.protectionDomainName = protectionDomainName;
            inValue.accessOperationIDs = accessOperationIDs;
            GetAllUsersWithRightsResponse retVal = ((KXWebService40Soap)(this)).GetAllUsersWithRights(inValue);
            return retVal.GetAllUsersWithRightsResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllUsersWithRightsResponse> KXWebService40Soap.GetAllUsersWithRightsAsync(GetAllUsersWithRightsRequest request)
        {
            return base.Channel.GetAllUsersWithRightsAsync(request);
        }

        /// <summary>
        /// Fills the same five request fields and returns the task of the response wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllUsersWithRightsResponse> GetAllUsersWithRightsAsync(string userGuid, string schemaLanguage, bool includeDeletedUsers, string protectionDomainName, string[] accessOperationIDs)
        {
            GetAllUsersWithRightsRequest inValue = new GetAllUsersWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            inValue.includeDeletedUsers = includeDeletedUsers;
            inValue.protectionDomainName = protectionDomainName;
            inValue.accessOperationIDs = accessOperationIDs;
            return ((KXWebService40Soap)(this)).GetAllUsersWithRightsAsync(inValue);
        }

        /// <summary>
        /// Group listing follows the wrapped pattern; this explicit member hands the request
        /// wrapper straight to the channel.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetAllUserGroupsResponse KXWebService40Soap.GetAllUserGroups(GetAllUserGroupsRequest request)
        {
            return base.Channel.GetAllUserGroups(request);
        }

        /// <summary>
        /// Builds the request wrapper from the session and culture arguments and returns only the
        /// SUserGroup array.
        /// </summary>
        public SUserGroup[] GetAllUserGroups(string userGuid, string currentCulture, string currentUICulture)
        {
            GetAllUserGroupsRequest inValue = new GetAllUserGroupsRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllUserGroupsResponse retVal = ((KXWebService40Soap)(this)).GetAllUserGroups(inValue);
            return retVal.GetAllUserGroupsResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllUserGroupsResponse> KXWebService40Soap.GetAllUserGroupsAsync(GetAllUserGroupsRequest request)
        {
            return base.Channel.GetAllUserGroupsAsync(request);
        }

        /// <summary>
        /// The task yields the GetAllUserGroupsResponse wrapper, so callers unwrap the group array
        /// themselves.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllUserGroupsResponse> GetAllUserGroupsAsync(string userGuid, string currentCulture, string currentUICulture)
        {
            GetAllUserGroupsRequest inValue = new GetAllUserGroupsRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllUserGroupsAsync(inValue);
        }

        /// <summary>
        /// Group listing by rights is reached here only through this explicit member, so callers
        /// cast the client to the interface and pass a ready-built request wrapper.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetAllUserGroupsWithRightsResponse KXWebService40Soap.GetAllUserGroupsWithRights(GetAllUserGroupsWithRightsRequest request)
        {
            return base.Channel.GetAllUserGroupsWithRights(request);
        }
    }
}
