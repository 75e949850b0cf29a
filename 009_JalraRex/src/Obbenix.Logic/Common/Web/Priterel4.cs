/*
 * Gives the rest of the program a SOAP service as ordinary synchronous and Task-based methods, by
 * deriving from WCF's ClientBase and implementing the KXWebService40Soap contract. Most members
 * hand their arguments straight to base.Channel, the proxy that ClientBase builds from its
 * endpoint, so each call is one round trip and any transport error or SOAP fault reaches the
 * caller as an exception from that channel. Operations whose messages are wrapped in request and
 * response classes take two steps. A public overload copies its parameters into a new request
 * object and calls the hidden explicit interface member through a cast of this, which forwards the
 * request to the channel. The overload then copies output fields from the response into out
 * parameters and returns the result field. The shown members keep no fields, so any order between
 * calls, such as the upload and download steps that share a transactionID, is enforced by the
 * service and not here.
 */
namespace JalraRex.Priterel4
{
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<KXWebService40Soap>, KXWebService40Soap {

        /// <summary>
        /// Wraps the three strings into a CheckOutRequest, sends it, and reads only CheckOutResult
        /// from the response, so the caller gets the bytes and nothing else the response carries.
        /// </summary>
        public byte[] CheckOut(string userGuid, string documentID, string storeID) {
            // A fresh request object is built on every call, so two callers on different threads
            // never write into the same request.
            CheckOutRequest inValue = new CheckOutRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            // The cast is needed because the request-taking CheckOut is implemented explicitly on
            // the interface; without it the name would resolve only to this public three-string
            // overload and the call would not compile.
            CheckOutResponse retVal = ((KXWebService40Soap)(this)).CheckOut(inValue);
            return retVal.CheckOutResult;
        }

        /// <summary>
        /// Explicit implementation, reachable only through a KXWebService40Soap reference and
        /// marked Advanced so editors can hide it from completion lists; it passes the request to
        /// the channel untouched and returns the channel's task as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckOutResponse> KXWebService40Soap.CheckOutAsync(CheckOutRequest request) {
            return base.Channel.CheckOutAsync(request);
        }

        /// <summary>
        /// Async form of CheckOut that builds the same request but returns the whole
        /// CheckOutResponse task, so after awaiting, the caller reads CheckOutResult itself.
        /// </summary>
        public System.Threading.Tasks.Task<CheckOutResponse> CheckOutAsync(string userGuid, string documentID, string storeID) {
            CheckOutRequest inValue = new CheckOutRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            // The cast routes to the explicit member above; the task is returned without being
            // awaited here, so completion and the response are observed by the caller.
            return ((KXWebService40Soap)(this)).CheckOutAsync(inValue);
        }

        /// <summary>
        /// CheckOutOnly is not wrapped in message classes, so the three strings go straight to the
        /// channel and its bool comes back exactly as received.
        /// </summary>
        public bool CheckOutOnly(string userGuid, string documentID, string storeID) {
            return base.Channel.CheckOutOnly(userGuid, documentID, storeID);
        }

        /// <summary>
        /// Returns the channel's Task&lt;bool&gt; unchanged; awaiting it yields the same value the
        /// synchronous form returns.
        /// </summary>
        public System.Threading.Tasks.Task<bool> CheckOutOnlyAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.CheckOutOnlyAsync(userGuid, documentID, storeID);
        }

        /// <summary>
        /// Straight pass-through: no lookup or check is made on this side before or after the call,
        /// so the bool is whatever the service sends back.
        /// </summary>
        public bool Delete(string userGuid, string documentID, string storeID) {
            return base.Channel.Delete(userGuid, documentID, storeID);
        }

        public System.Threading.Tasks.Task<bool> DeleteAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.DeleteAsync(userGuid, documentID, storeID);
        }

        /// <summary>
        /// Needs no userGuid or any other argument, unlike most operations in this class; the
        /// version string is returned unparsed.
        /// </summary>
        public string GetWebServiceVersion() {
            return base.Channel.GetWebServiceVersion();
        }

        public System.Threading.Tasks.Task<string> GetWebServiceVersionAsync() {
            return base.Channel.GetWebServiceVersionAsync();
        }

        /// <summary>
        /// Explicit member for the wrapped page-count operation, used by the public overload below
        /// through an interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentPageCountResponse KXWebService40Soap.GetDocumentPageCount(GetDocumentPageCountRequest request) {
            return base.Channel.GetDocumentPageCount(request);
        }

        /// <summary>
        /// Returns the count as the string held in GetDocumentPageCountResult, not as a number, so
        /// a caller that needs arithmetic must parse it. documentInfo is filled from the same
        /// response, so one round trip yields both the count and the document metadata.
        /// </summary>
        public string GetDocumentPageCount(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string profileName, bool includeAnnotations, out SDocument documentInfo) {
            // Each parameter except the out one maps to a request field of the same name; the
            // culture strings are sent as given rather than taken from the current thread.
            GetDocumentPageCountRequest inValue = new GetDocumentPageCountRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.profileName = profileName;
            inValue.includeAnnotations = includeAnnotations;
            GetDocumentPageCountResponse retVal = ((KXWebService40Soap)(this)).GetDocumentPageCount(inValue);
            // The out value is assigned before the return, as C# requires on every normal exit; if
            // the channel call throws, the caller gets neither value.
            documentInfo = retVal.documentInfo;
            return retVal.GetDocumentPageCountResult;
        }

        /// <summary>
        /// This operation has only a request-object async form here, because a Task cannot deliver
        /// an out value: the caller fills GetDocumentPageCountRequest and, after awaiting, reads
        /// both GetDocumentPageCountResult and documentInfo from the response.
        /// </summary>
        public System.Threading.Tasks.Task<GetDocumentPageCountResponse> GetDocumentPageCountAsync(GetDocumentPageCountRequest request) {
            return base.Channel.GetDocumentPageCountAsync(request);
        }

        /// <summary>
        /// Explicit member for the converted-version download, reached only through the cast in the
        /// overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileVersionConvertedResponse KXWebService40Soap.GetDocumentFileVersionConverted(GetDocumentFileVersionConvertedRequest request) {
            return base.Channel.GetDocumentFileVersionConverted(request);
        }

        /// <summary>
        /// Same wrap-and-unpack steps as GetDocumentFileVersion, with profileName and pageNumber
        /// added. pageNumber is an int passed through unchecked, so whether pages count from zero
        /// or one, and what an out-of-range page does, is up to the service.
        /// </summary>
        public byte[] GetDocumentFileVersionConverted(string userGuid, string documentID, string storeID, string versionID, string profileName, bool includeAnnotations, int pageNumber, out SDocument documentInfo) {
            GetDocumentFileVersionConvertedRequest inValue = new GetDocumentFileVersionConvertedRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            inValue.profileName = profileName;
            inValue.includeAnnotations = includeAnnotations;
            inValue.pageNumber = pageNumber;
            GetDocumentFileVersionConvertedResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileVersionConverted(inValue);
            // documentInfo comes from the same response as the bytes, so both describe one reply.
            documentInfo = retVal.documentInfo;
            return retVal.GetDocumentFileVersionConvertedResult;
        }

        /// <summary>
        /// Request-object async form only; the caller reads GetDocumentFileVersionConvertedResult
        /// and documentInfo from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<GetDocumentFileVersionConvertedResponse> GetDocumentFileVersionConvertedAsync(GetDocumentFileVersionConvertedRequest request) {
            return base.Channel.GetDocumentFileVersionConvertedAsync(request);
        }

        /// <summary>
        /// Explicit member for the version download; the public overload below reaches it through a
        /// cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileVersionResponse KXWebService40Soap.GetDocumentFileVersion(GetDocumentFileVersionRequest request) {
            return base.Channel.GetDocumentFileVersion(request);
        }

        /// <summary>
        /// Returns the version's bytes from GetDocumentFileVersionResult in a single response,
        /// alongside documentInfo; this differs from the DownloadChunk path further down, where the
        /// caller pulls bytes piece by piece.
        /// </summary>
        public byte[] GetDocumentFileVersion(string userGuid, string documentID, string storeID, string versionID, bool includeAnnotations, out SDocument documentInfo) {
            GetDocumentFileVersionRequest inValue = new GetDocumentFileVersionRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            inValue.includeAnnotations = includeAnnotations;
            // The call blocks until the whole response has arrived, since the synchronous channel
            // method returns only the finished response.
            GetDocumentFileVersionResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileVersion(inValue);
            documentInfo = retVal.documentInfo;
            return retVal.GetDocumentFileVersionResult;
        }

        /// <summary>
        /// Async form takes the prepared request and returns the full response task, leaving the
        /// caller to pick out the bytes and documentInfo.
        /// </summary>
        public System.Threading.Tasks.Task<GetDocumentFileVersionResponse> GetDocumentFileVersionAsync(GetDocumentFileVersionRequest request) {
            return base.Channel.GetDocumentFileVersionAsync(request);
        }

        /// <summary>
        /// Explicit member for the version page count, used through a cast by the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileVersionPageCountResponse KXWebService40Soap.GetDocumentFileVersionPageCount(GetDocumentFileVersionPageCountRequest request) {
            return base.Channel.GetDocumentFileVersionPageCount(request);
        }

        /// <summary>
        /// Like GetDocumentPageCount but for one stored version: the count again comes back as a
        /// string, with the version's metadata in documentInfo.
        /// </summary>
        public string GetDocumentFileVersionPageCount(string userGuid, string documentID, string storeID, string versionID, string profileName, bool includeAnnotations, out SDocument documentInfo) {
            GetDocumentFileVersionPageCountRequest inValue = new GetDocumentFileVersionPageCountRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            inValue.profileName = profileName;
            inValue.includeAnnotations = includeAnnotations;
            GetDocumentFileVersionPageCountResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileVersionPageCount(inValue);
            documentInfo = retVal.documentInfo;
            return retVal.GetDocumentFileVersionPageCountResult;
        }

        /// <summary>
        /// Request-object async form; both the count string and documentInfo are read from the
        /// awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<GetDocumentFileVersionPageCountResponse> GetDocumentFileVersionPageCountAsync(GetDocumentFileVersionPageCountRequest request) {
            return base.Channel.GetDocumentFileVersionPageCountAsync(request);
        }

        /// <summary>
        /// Sends the user and culture strings as they are and returns the settings object the
        /// channel deserializes; nothing is cached, so each call is a new round trip.
        /// </summary>
        public SWebDataProviderSettings GetWebDataProviderSettings(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetWebDataProviderSettings(userGuid, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<SWebDataProviderSettings> GetWebDataProviderSettingsAsync(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetWebDataProviderSettingsAsync(userGuid, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Explicit member for the version list, reached through the cast in the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVersionListResponse KXWebService40Soap.GetVersionList(GetVersionListRequest request) {
            return base.Channel.GetVersionList(request);
        }

        /// <summary>
        /// Example: pageSize 20 is copied into the request; the response's hasMore flag is copied
        /// to the out parameter and the SDocumentVersion array is returned. The request has no
        /// start index, unlike GetUserLogList, so this method cannot by itself ask for a later
        /// page.
        /// </summary>
        public SDocumentVersion[] GetVersionList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture, int pageSize, out bool hasMore) {
            GetVersionListRequest inValue = new GetVersionListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.pageSize = pageSize;
            GetVersionListResponse retVal = ((KXWebService40Soap)(this)).GetVersionList(inValue);
            hasMore = retVal.hasMore;
            return retVal.GetVersionListResult;
        }

        /// <summary>
        /// Request-object async form; the caller reads GetVersionListResult and hasMore from the
        /// awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<GetVersionListResponse> GetVersionListAsync(GetVersionListRequest request) {
            return base.Channel.GetVersionListAsync(request);
        }

        /// <summary>
        /// Explicit member for the user log query, reached through a cast from the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUserLogListResponse KXWebService40Soap.GetUserLogList(GetUserLogListRequest request) {
            return base.Channel.GetUserLogList(request);
        }

        /// <summary>
        /// Paging is by startIndex and count: for example startIndex 40 and count 20 go into the
        /// request as given, and the SUserLog array plus the hasMore flag come back. Neither number
        /// is checked or adjusted here, so zero or negative values reach the service unchanged.
        /// </summary>
        public SUserLog[] GetUserLogList(string userGuid, string userID, string currentCulture, string currentUICulture, int startIndex, int count, out bool hasMore) {
            GetUserLogListRequest inValue = new GetUserLogListRequest();
            inValue.userGuid = userGuid;
            inValue.userID = userID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.startIndex = startIndex;
            inValue.count = count;
            GetUserLogListResponse retVal = ((KXWebService40Soap)(this)).GetUserLogList(inValue);
            hasMore = retVal.hasMore;
            return retVal.GetUserLogListResult;
        }

        /// <summary>
        /// Request-object async form; GetUserLogListResult and hasMore are both on the awaited
        /// response.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserLogListResponse> GetUserLogListAsync(GetUserLogListRequest request) {
            return base.Channel.GetUserLogListAsync(request);
        }

        /// <summary>
        /// Explicit member for log removal, used through a cast by the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveUserLogEntriesResponse KXWebService40Soap.RemoveUserLogEntries(RemoveUserLogEntriesRequest request) {
            return base.Channel.RemoveUserLogEntries(request);
        }

        /// <summary>
        /// Takes the same startIndex and count pair as GetUserLogList. Example: startIndex 0 and
        /// count 50 are sent as is; the bool comes from RemoveUserLogEntriesResult and
        /// remainingEntries from the response's field of that name, both taken from one reply.
        /// </summary>
        public bool RemoveUserLogEntries(string userGuid, string userID, int startIndex, int count, out int remainingEntries) {
            RemoveUserLogEntriesRequest inValue = new RemoveUserLogEntriesRequest();
            inValue.userGuid = userGuid;
            inValue.userID = userID;
            inValue.startIndex = startIndex;
            inValue.count = count;
            RemoveUserLogEntriesResponse retVal = ((KXWebService40Soap)(this)).RemoveUserLogEntries(inValue);
            remainingEntries = retVal.remainingEntries;
            return retVal.RemoveUserLogEntriesResult;
        }

        /// <summary>
        /// Request-object async form; the caller reads the bool result and remainingEntries from
        /// the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<RemoveUserLogEntriesResponse> RemoveUserLogEntriesAsync(RemoveUserLogEntriesRequest request) {
            return base.Channel.RemoveUserLogEntriesAsync(request);
        }

        /// <summary>
        /// All target IDs travel as one array in a single call, and the int result is returned
        /// unchanged; duplicates or an empty array are not filtered on this side.
        /// </summary>
        public int AddDocumentLinks(string userGuid, string sourceDocumentID, string[] targetDocumentIDs) {
            return base.Channel.AddDocumentLinks(userGuid, sourceDocumentID, targetDocumentIDs);
        }

        /// <summary>
        /// Returns the channel's Task&lt;int&gt; without awaiting it.
        /// </summary>
        public System.Threading.Tasks.Task<int> AddDocumentLinksAsync(string userGuid, string sourceDocumentID, string[] targetDocumentIDs) {
            return base.Channel.AddDocumentLinksAsync(userGuid, sourceDocumentID, targetDocumentIDs);
        }

        /// <summary>
        /// The CSV text is sent whole as one string together with its delimiter; nothing here
        /// splits, escapes or validates it, and overwrite is forwarded as given. The int result is
        /// returned unchanged.
        /// </summary>
        public int UserDefinedTableImportData(string userGuid, string tableName, string csvString, string delimiter, bool overwrite) {
            return base.Channel.UserDefinedTableImportData(userGuid, tableName, csvString, delimiter, overwrite);
        }

        public System.Threading.Tasks.Task<int> UserDefinedTableImportDataAsync(string userGuid, string tableName, string csvString, string delimiter, bool overwrite) {
            return base.Channel.UserDefinedTableImportDataAsync(userGuid, tableName, csvString, delimiter, overwrite);
        }

        /// <summary>
        /// The table contents come back as a single delimited string built by the service; this
        /// client does not parse it.
        /// </summary>
        public string UserDefinedTableExportData(string userGuid, string tableName, string delimiter) {
            return base.Channel.UserDefinedTableExportData(userGuid, tableName, delimiter);
        }

        public System.Threading.Tasks.Task<string> UserDefinedTableExportDataAsync(string userGuid, string tableName, string delimiter) {
            return base.Channel.UserDefinedTableExportDataAsync(userGuid, tableName, delimiter);
        }

        /// <summary>
        /// whereClause and orderByClause are forwarded as raw strings; this client neither builds,
        /// quotes nor checks them, and returns the delimited result text unchanged.
        /// </summary>
        public string UserDefinedTableGetRecords(string userGuid, string tableName, string delimiter, string whereClause, string orderByClause) {
            return base.Channel.UserDefinedTableGetRecords(userGuid, tableName, delimiter, whereClause, orderByClause);
        }

        public System.Threading.Tasks.Task<string> UserDefinedTableGetRecordsAsync(string userGuid, string tableName, string delimiter, string whereClause, string orderByClause) {
            return base.Channel.UserDefinedTableGetRecordsAsync(userGuid, tableName, delimiter, whereClause, orderByClause);
        }

        /// <summary>
        /// Returns the service's count directly as an int, unlike the page-count operations, which
        /// return strings.
        /// </summary>
        public int UserDefinedTableGetRowCount(string userGuid, string tableName) {
            return base.Channel.UserDefinedTableGetRowCount(userGuid, tableName);
        }

        public System.Threading.Tasks.Task<int> UserDefinedTableGetRowCountAsync(string userGuid, string tableName) {
            return base.Channel.UserDefinedTableGetRowCountAsync(userGuid, tableName);
        }

        /// <summary>
        /// The values array is sent as one record in one call; its length and order are not
        /// compared against the table's columns here.
        /// </summary>
        public bool UserDefinedTableInsertRecord(string userGuid, string tableName, string[] values) {
            return base.Channel.UserDefinedTableInsertRecord(userGuid, tableName, values);
        }

        public System.Threading.Tasks.Task<bool> UserDefinedTableInsertRecordAsync(string userGuid, string tableName, string[] values) {
            return base.Channel.UserDefinedTableInsertRecordAsync(userGuid, tableName, values);
        }

        /// <summary>
        /// The where clause is forwarded as a raw string, like in UserDefinedTableGetRecords, and
        /// the bool result is returned as received.
        /// </summary>
        public bool UserDefinedTableDeleteRecords(string userGuid, string tableName, string whereClause) {
            return base.Channel.UserDefinedTableDeleteRecords(userGuid, tableName, whereClause);
        }

        public System.Threading.Tasks.Task<bool> UserDefinedTableDeleteRecordsAsync(string userGuid, string tableName, string whereClause) {
            return base.Channel.UserDefinedTableDeleteRecordsAsync(userGuid, tableName, whereClause);
        }

        /// <summary>
        /// Takes the same arguments as AddDocumentLinks and passes the target array through in one
        /// call.
        /// </summary>
        public int DeleteDocumentLinks(string userGuid, string sourceDocumentID, string[] targetDocumentIDs) {
            return base.Channel.DeleteDocumentLinks(userGuid, sourceDocumentID, targetDocumentIDs);
        }

        public System.Threading.Tasks.Task<int> DeleteDocumentLinksAsync(string userGuid, string sourceDocumentID, string[] targetDocumentIDs) {
            return base.Channel.DeleteDocumentLinksAsync(userGuid, sourceDocumentID, targetDocumentIDs);
        }

        /// <summary>
        /// Explicit member for the document link query; the public overload below reaches it
        /// through a cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllDocumentLinksResponse KXWebService40Soap.GetAllDocumentLinks(GetAllDocumentLinksRequest request) {
            return base.Channel.GetAllDocumentLinks(request);
        }

        /// <summary>
        /// A wrapped operation without out values: only GetAllDocumentLinksResult is read, and the
        /// synchronous and async public forms build identical requests.
        /// </summary>
        public SDocument[] GetAllDocumentLinks(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            GetAllDocumentLinksRequest inValue = new GetAllDocumentLinksRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllDocumentLinksResponse retVal = ((KXWebService40Soap)(this)).GetAllDocumentLinks(inValue);
            return retVal.GetAllDocumentLinksResult;
        }

        /// <summary>
        /// Explicit async member; it returns the channel's task, which the string overload below
        /// hands straight to its caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllDocumentLinksResponse> KXWebService40Soap.GetAllDocumentLinksAsync(GetAllDocumentLinksRequest request) {
            return base.Channel.GetAllDocumentLinksAsync(request);
        }

        /// <summary>
        /// Unlike the page-count and version operations, this one has a convenience async overload,
        /// which fills the request exactly as the synchronous form does.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllDocumentLinksResponse> GetAllDocumentLinksAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            GetAllDocumentLinksRequest inValue = new GetAllDocumentLinksRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllDocumentLinksAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the child link query, reached through a cast from the overload
        /// below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllDocumentChildLinksResponse KXWebService40Soap.GetAllDocumentChildLinks(GetAllDocumentChildLinksRequest request) {
            return base.Channel.GetAllDocumentChildLinks(request);
        }

        /// <summary>
        /// Same steps as GetAllDocumentLinks, only against the child link operation; just the
        /// SDocument array is read from the response.
        /// </summary>
        public SDocument[] GetAllDocumentChildLinks(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            GetAllDocumentChildLinksRequest inValue = new GetAllDocumentChildLinksRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllDocumentChildLinksResponse retVal = ((KXWebService40Soap)(this)).GetAllDocumentChildLinks(inValue);
            return retVal.GetAllDocumentChildLinksResult;
        }

        /// <summary>
        /// Explicit async member whose task is returned unchanged by the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllDocumentChildLinksResponse> KXWebService40Soap.GetAllDocumentChildLinksAsync(GetAllDocumentChildLinksRequest request) {
            return base.Channel.GetAllDocumentChildLinksAsync(request);
        }

        /// <summary>
        /// Builds the same request as the synchronous form and returns the whole response task for
        /// the caller to await.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllDocumentChildLinksResponse> GetAllDocumentChildLinksAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            GetAllDocumentChildLinksRequest inValue = new GetAllDocumentChildLinksRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllDocumentChildLinksAsync(inValue);
        }

        /// <summary>
        /// The layout is exchanged as an opaque string that this client neither parses nor stores.
        /// </summary>
        public string GetRiaClientDockingLayout(string userGuid, string rubricName, string logonName) {
            return base.Channel.GetRiaClientDockingLayout(userGuid, rubricName, logonName);
        }

        public System.Threading.Tasks.Task<string> GetRiaClientDockingLayoutAsync(string userGuid, string rubricName, string logonName) {
            return base.Channel.GetRiaClientDockingLayoutAsync(userGuid, rubricName, logonName);
        }

        /// <summary>
        /// Returns nothing, so the only sign of failure is an exception from the channel;
        /// DeleteRiaClientDockingLayoutExt below is the form that also returns a bool.
        /// </summary>
        public void DeleteRiaClientDockingLayout(string userGuid, string rubricName, string logonName) {
            base.Channel.DeleteRiaClientDockingLayout(userGuid, rubricName, logonName);
        }

        public System.Threading.Tasks.Task DeleteRiaClientDockingLayoutAsync(string userGuid, string rubricName, string logonName) {
            return base.Channel.DeleteRiaClientDockingLayoutAsync(userGuid, rubricName, logonName);
        }

        /// <summary>
        /// Same arguments as the void delete, but passes the service's bool result back to the
        /// caller.
        /// </summary>
        public bool DeleteRiaClientDockingLayoutExt(string userGuid, string rubricName, string logonName) {
            return base.Channel.DeleteRiaClientDockingLayoutExt(userGuid, rubricName, logonName);
        }

        public System.Threading.Tasks.Task<bool> DeleteRiaClientDockingLayoutExtAsync(string userGuid, string rubricName, string logonName) {
            return base.Channel.DeleteRiaClientDockingLayoutExtAsync(userGuid, rubricName, logonName);
        }

        /// <summary>
        /// Returns the template names as the array sent by the service; no sorting or filtering is
        /// done here.
        /// </summary>
        public string[] GetAllRiaClientUrlIntegrationDockingLayoutTemplateNames(string userGuid, string rubricName) {
            return base.Channel.GetAllRiaClientUrlIntegrationDockingLayoutTemplateNames(userGuid, rubricName);
        }

        public System.Threading.Tasks.Task<string[]> GetAllRiaClientUrlIntegrationDockingLayoutTemplateNamesAsync(string userGuid, string rubricName) {
            return base.Channel.GetAllRiaClientUrlIntegrationDockingLayoutTemplateNamesAsync(userGuid, rubricName);
        }

        /// <summary>
        /// throwExceptions is forwarded to the service, which decides what it does with it; on this
        /// side the bool result and any channel exception both reach the caller unchanged.
        /// </summary>
        public bool SetRiaClientDockingLayout(string userGuid, string rubricName, string logonName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientDockingLayout(userGuid, rubricName, logonName, dockingLayout, throwExceptions);
        }

        public System.Threading.Tasks.Task<bool> SetRiaClientDockingLayoutAsync(string userGuid, string rubricName, string logonName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientDockingLayoutAsync(userGuid, rubricName, logonName, dockingLayout, throwExceptions);
        }

        /// <summary>
        /// Same pass-through as SetRiaClientDockingLayout but without a logonName argument.
        /// </summary>
        public bool SetRiaClientUserDockingLayoutTemplate(string userGuid, string rubricName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientUserDockingLayoutTemplate(userGuid, rubricName, dockingLayout, throwExceptions);
        }

        public System.Threading.Tasks.Task<bool> SetRiaClientUserDockingLayoutTemplateAsync(string userGuid, string rubricName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientUserDockingLayoutTemplateAsync(userGuid, rubricName, dockingLayout, throwExceptions);
        }

        /// <summary>
        /// Adds templateName to the arguments of SetRiaClientUserDockingLayoutTemplate;
        /// throwExceptions is forwarded in the same way.
        /// </summary>
        public bool SetRiaClientUrlIntegrationDockingLayoutTemplate(string userGuid, string rubricName, string templateName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientUrlIntegrationDockingLayoutTemplate(userGuid, rubricName, templateName, dockingLayout, throwExceptions);
        }

        public System.Threading.Tasks.Task<bool> SetRiaClientUrlIntegrationDockingLayoutTemplateAsync(string userGuid, string rubricName, string templateName, string dockingLayout, bool throwExceptions) {
            return base.Channel.SetRiaClientUrlIntegrationDockingLayoutTemplateAsync(userGuid, rubricName, templateName, dockingLayout, throwExceptions);
        }

        /// <summary>
        /// Reads back a template by rubricName and templateName and returns its layout string
        /// unchanged.
        /// </summary>
        public string GetRiaClientUrlIntegrationDockingLayoutTemplate(string userGuid, string rubricName, string templateName) {
            return base.Channel.GetRiaClientUrlIntegrationDockingLayoutTemplate(userGuid, rubricName, templateName);
        }

        public System.Threading.Tasks.Task<string> GetRiaClientUrlIntegrationDockingLayoutTemplateAsync(string userGuid, string rubricName, string templateName) {
            return base.Channel.GetRiaClientUrlIntegrationDockingLayoutTemplateAsync(userGuid, rubricName, templateName);
        }

        /// <summary>
        /// Reads the user template for one rubricName; no other argument narrows the lookup.
        /// </summary>
        public string GetRiaClientUserDockingLayoutTemplate(string userGuid, string rubricName) {
            return base.Channel.GetRiaClientUserDockingLayoutTemplate(userGuid, rubricName);
        }

        public System.Threading.Tasks.Task<string> GetRiaClientUserDockingLayoutTemplateAsync(string userGuid, string rubricName) {
            return base.Channel.GetRiaClientUserDockingLayoutTemplateAsync(userGuid, rubricName);
        }

        /// <summary>
        /// Sends the file name and total size and returns the service's string. The upload methods
        /// below each take a transactionID string, and this client keeps none of these values
        /// between calls, so the caller must hold and pass them.
        /// </summary>
        public string StartUpload(string userGuid, string fileName, long totalFileSize) {
            return base.Channel.StartUpload(userGuid, fileName, totalFileSize);
        }

        public System.Threading.Tasks.Task<string> StartUploadAsync(string userGuid, string fileName, long totalFileSize) {
            return base.Channel.StartUploadAsync(userGuid, fileName, totalFileSize);
        }

        /// <summary>
        /// Explicit member for the chunk upload, reached through the casts in both overloads below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadChunkResponse KXWebService40Soap.UploadChunk(UploadChunkRequest request) {
            return base.Channel.UploadChunk(request);
        }

        /// <summary>
        /// Sends one buffer with the offset it belongs at and returns the long from
        /// UploadChunkResult. Example: a 3,000,000-byte file sent in 1,000,000-byte buffers goes at
        /// offsets 0, 1,000,000 and 2,000,000; this method computes none of them, so the caller
        /// does that arithmetic.
        /// </summary>
        public long UploadChunk(string userGuid, string transactionID, byte[] buffer, long offset) {
            UploadChunkRequest inValue = new UploadChunkRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            // The request holds the caller's array itself, not a copy.
            inValue.buffer = buffer;
            inValue.offset = offset;
            UploadChunkResponse retVal = ((KXWebService40Soap)(this)).UploadChunk(inValue);
            return retVal.UploadChunkResult;
        }

        /// <summary>
        /// Explicit async member; it returns the channel's task for the overload below to pass on.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadChunkResponse> KXWebService40Soap.UploadChunkAsync(UploadChunkRequest request) {
            return base.Channel.UploadChunkAsync(request);
        }

        /// <summary>
        /// Builds the same request as the synchronous form and returns the whole
        /// UploadChunkResponse task, so the long result is read from UploadChunkResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<UploadChunkResponse> UploadChunkAsync(string userGuid, string transactionID, byte[] buffer, long offset) {
            UploadChunkRequest inValue = new UploadChunkRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            inValue.buffer = buffer;
            inValue.offset = offset;
            return ((KXWebService40Soap)(this)).UploadChunkAsync(inValue);
        }

        /// <summary>
        /// Fetches the transaction as an STransaction object for the given transactionID; nothing
        /// is cached, so each call asks the service again.
        /// </summary>
        public STransaction GetTransaction(string userGuid, string transactionID) {
            return base.Channel.GetTransaction(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<STransaction> GetTransactionAsync(string userGuid, string transactionID) {
            return base.Channel.GetTransactionAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Returns just the TransactionState enum value for the transaction, a smaller answer than
        /// GetTransaction.
        /// </summary>
        public TransactionState GetTransactionState(string userGuid, string transactionID) {
            return base.Channel.GetTransactionState(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<TransactionState> GetTransactionStateAsync(string userGuid, string transactionID) {
            return base.Channel.GetTransactionStateAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Closes the upload for this transactionID and returns the service's bool; no local state
        /// is touched.
        /// </summary>
        public bool EndUpload(string userGuid, string transactionID) {
            return base.Channel.EndUpload(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<bool> EndUploadAsync(string userGuid, string transactionID) {
            return base.Channel.EndUploadAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Forwards the removal of the transaction and returns the bool unchanged.
        /// </summary>
        public bool DeleteTransaction(string userGuid, string transactionID) {
            return base.Channel.DeleteTransaction(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<bool> DeleteTransactionAsync(string userGuid, string transactionID) {
            return base.Channel.DeleteTransactionAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Forwards the cancel request and returns the service's bool; it does not stop any upload
        /// call already in progress on this client.
        /// </summary>
        public bool CancelUpload(string userGuid, string transactionID) {
            return base.Channel.CancelUpload(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<bool> CancelUploadAsync(string userGuid, string transactionID) {
            return base.Channel.CancelUploadAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Takes no arguments and returns the service's long unchanged.
        /// </summary>
        public long GetMaxRequestLength() {
            return base.Channel.GetMaxRequestLength();
        }

        public System.Threading.Tasks.Task<long> GetMaxRequestLengthAsync() {
            return base.Channel.GetMaxRequestLengthAsync();
        }

        /// <summary>
        /// Asks the service for its current offset of the upload named by transactionID; this
        /// client keeps no offset of its own.
        /// </summary>
        public long GetCurrentUploadOffset(string userGuid, string transactionID) {
            return base.Channel.GetCurrentUploadOffset(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<long> GetCurrentUploadOffsetAsync(string userGuid, string transactionID) {
            return base.Channel.GetCurrentUploadOffsetAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Explicit member for the chunk download, reached through a cast from the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadChunkResponse KXWebService40Soap.DownloadChunk(DownloadChunkRequest request) {
            return base.Channel.DownloadChunk(request);
        }

        /// <summary>
        /// Example: offset 0 and chunkSize 65536 are sent as given; the response's nextOffset is
        /// copied to the out parameter and DownloadChunkResult is returned, so a caller's loop can
        /// feed each nextOffset back in as the next offset. Neither value is computed or checked
        /// here.
        /// </summary>
        public byte[] DownloadChunk(string userGuid, string transactionID, long offset, long chunkSize, out long nextOffset) {
            DownloadChunkRequest inValue = new DownloadChunkRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            inValue.offset = offset;
            inValue.chunkSize = chunkSize;
            DownloadChunkResponse retVal = ((KXWebService40Soap)(this)).DownloadChunk(inValue);
            nextOffset = retVal.nextOffset;
            return retVal.DownloadChunkResult;
        }

        /// <summary>
        /// Request-object async form only, since nextOffset cannot come back through an out
        /// parameter on a Task; the caller reads it from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<DownloadChunkResponse> DownloadChunkAsync(DownloadChunkRequest request) {
            return base.Channel.DownloadChunkAsync(request);
        }

        /// <summary>
        /// Closes the download for this transactionID and returns the service's bool.
        /// </summary>
        public bool EndDownload(string userGuid, string transactionID) {
            return base.Channel.EndDownload(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<bool> EndDownloadAsync(string userGuid, string transactionID) {
            return base.Channel.EndDownloadAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Forwards the cancel request and returns the bool as received.
        /// </summary>
        public bool CancelDownload(string userGuid, string transactionID) {
            return base.Channel.CancelDownload(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<bool> CancelDownloadAsync(string userGuid, string transactionID) {
            return base.Channel.CancelDownloadAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Returns the service's current offset for the download; as with uploads, this client
        /// tracks none itself.
        /// </summary>
        public long GetCurrentDownloadOffset(string userGuid, string transactionID) {
            return base.Channel.GetCurrentDownloadOffset(userGuid, transactionID);
        }

        public System.Threading.Tasks.Task<long> GetCurrentDownloadOffsetAsync(string userGuid, string transactionID) {
            return base.Channel.GetCurrentDownloadOffsetAsync(userGuid, transactionID);
        }

        /// <summary>
        /// Sends server, tenant, account and culture details in one call and returns the service's
        /// string. That string is not stored here, and every other operation in this class takes
        /// its user value as an explicit userGuid argument.
        /// </summary>
        public string Logon(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture) {
            return base.Channel.Logon(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> LogonAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture) {
            return base.Channel.LogonAsync(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Same as Logon plus an SProduct argument, forwarded unchanged.
        /// </summary>
        public string LogonForApplication(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture, SProduct product) {
            return base.Channel.LogonForApplication(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture, product);
        }

        public System.Threading.Tasks.Task<string> LogonForApplicationAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture, SProduct product) {
            return base.Channel.LogonForApplicationAsync(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture, product);
        }

        /// <summary>
        /// tokenLifeTime is an int forwarded unchecked; its unit and any limits are set by the
        /// service, and the token string is returned unchanged.
        /// </summary>
        public string CreateLogonToken(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, int tokenLifeTime, string currentCulture, string currentUICulture) {
            return base.Channel.CreateLogonToken(serverName, serverPort, tenantName, userName, userPassword, domain, tokenLifeTime, currentCulture, currentUICulture);
        }

        public System.Threading.Tasks.Task<string> CreateLogonTokenAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, int tokenLifeTime, string currentCulture, string currentUICulture) {
            return base.Channel.CreateLogonTokenAsync(serverName, serverPort, tenantName, userName, userPassword, domain, tokenLifeTime, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Explicit member for the wrapped token operation, reached through a cast from the
        /// overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateADFSTokenResponse KXWebService40Soap.CreateADFSToken(CreateADFSTokenRequest request) {
            return base.Channel.CreateADFSToken(request);
        }

        /// <summary>
        /// Unlike the other logon calls, this one takes no password or culture strings but a
        /// hashValue byte array; the fields are copied into the request one by one, and only
        /// CreateADFSTokenResult is read back.
        /// </summary>
        public string CreateADFSToken(string serverName, int serverPort, string tenantName, string userName, string domain, byte[] hashValue, int tokenLifeTime) {
            CreateADFSTokenRequest inValue = new CreateADFSTokenRequest();
            inValue.serverName = serverName;
            inValue.serverPort = serverPort;
            inValue.tenantName = tenantName;
            inValue.userName = userName;
            inValue.domain = domain;
            // The request holds the caller's hashValue array itself, not a copy.
            inValue.hashValue = hashValue;
            inValue.tokenLifeTime = tokenLifeTime;
            CreateADFSTokenResponse retVal = ((KXWebService40Soap)(this)).CreateADFSToken(inValue);
            return retVal.CreateADFSTokenResult;
        }

        /// <summary>
        /// Explicit async member whose task the overload below returns unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateADFSTokenResponse> KXWebService40Soap.CreateADFSTokenAsync(CreateADFSTokenRequest request) {
            return base.Channel.CreateADFSTokenAsync(request);
        }

        /// <summary>
        /// Fills the same request as the synchronous form and returns the whole response task; the
        /// token string is on CreateADFSTokenResult once awaited.
        /// </summary>
        public System.Threading.Tasks.Task<CreateADFSTokenResponse> CreateADFSTokenAsync(string serverName, int serverPort, string tenantName, string userName, string domain, byte[] hashValue, int tokenLifeTime) {
            CreateADFSTokenRequest inValue = new CreateADFSTokenRequest();
            inValue.serverName = serverName;
            inValue.serverPort = serverPort;
            inValue.tenantName = tenantName;
            inValue.userName = userName;
            inValue.domain = domain;
            inValue.hashValue = hashValue;
            inValue.tokenLifeTime = tokenLifeTime;
            return ((KXWebService40Soap)(this)).CreateADFSTokenAsync(inValue);
        }
    }
}
