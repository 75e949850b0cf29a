/*
 * Turns calls to a remote document, workflow and protection-domain service into ordinary C#
 * methods, each forwarding to the channel that ClientBase holds, so one method call is one request
 * and reply. Two call shapes sit side by side: some operations pass plain arguments straight to
 * the channel, while others travel in request and response wrapper objects. For a wrapped
 * operation, a public overload copies its arguments into a new request, calls the explicit
 * interface member, and unwraps the result field. Synchronous members block until the reply
 * arrives, and their Task-returning twins hand back the pending call. Exceptions raised by the
 * channel are not caught anywhere here and reach the caller unchanged.
 */
namespace JalraRex.Priterel4 {
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<JalraRex.Priterel4.KXWebService40Soap>, JalraRex.Priterel4.KXWebService40Soap {
        
        /// <summary>
        /// Passes all five strings straight to the channel without any wrapper, and returns
        /// whatever lifecycle object the reply deserializes into; nothing is validated or defaulted
        /// on the client side.
        /// </summary>
        public JalraRex.Priterel4.SLifeCycle GetLifeCycle(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            return base.Channel.GetLifeCycle(userGuid, documentID, storeID, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Task-returning twin of GetLifeCycle: it returns the channel's pending call at once, and
        /// the SLifeCycle is only available once that task completes.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SLifeCycle> GetLifeCycleAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            return base.Channel.GetLifeCycleAsync(userGuid, documentID, storeID, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Explicit interface member, hidden from IntelliSense listings by the Advanced browsable
        /// state; it is where every wrapped GetSuccessorLifeCycleStates request reaches the
        /// channel, whether it comes from the plain overload below or from a caller holding the
        /// interface type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetSuccessorLifeCycleStatesResponse JalraRex.Priterel4.KXWebService40Soap.GetSuccessorLifeCycleStates(JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest request) {
            return base.Channel.GetSuccessorLifeCycleStates(request);
        }
        
        /// <summary>
        /// Plain-argument overload that hides the wrapper: it packs the five arguments into a
        /// request, makes one synchronous round trip, and returns only the state array, so any
        /// other members of the response are dropped.
        /// </summary>
        public JalraRex.Priterel4.SLifeCycleState[] GetSuccessorLifeCycleStates(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            // A fresh request object is built on every call, so two calls made at the same time
            // never share or overwrite each other's fields.
            JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest inValue = new JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The cast is required because an explicitly implemented member can only be reached
            // through the interface type; without it the request-taking overload is not visible on
            // the class at all.
            JalraRex.Priterel4.GetSuccessorLifeCycleStatesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSuccessorLifeCycleStates(inValue);
            // Only the result field is handed back; the wrapper itself is discarded once the array
            // has been read.
            return retVal.GetSuccessorLifeCycleStatesResult;
        }
        
        /// <summary>
        /// Explicit async member that passes the wrapper to the channel and returns its pending
        /// task unchanged; the plain-argument async overload below ends up here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetSuccessorLifeCycleStatesResponse> JalraRex.Priterel4.KXWebService40Soap.GetSuccessorLifeCycleStatesAsync(JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest request) {
            return base.Channel.GetSuccessorLifeCycleStatesAsync(request);
        }
        
        /// <summary>
        /// Unlike the synchronous overload, this returns a task of the whole response wrapper, so
        /// callers must read GetSuccessorLifeCycleStatesResult themselves after the task completes.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetSuccessorLifeCycleStatesResponse> GetSuccessorLifeCycleStatesAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture) {
            // Same packing as the synchronous overload; the request is filled completely before
            // the channel sees it.
            JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest inValue = new JalraRex.Priterel4.GetSuccessorLifeCycleStatesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // Routes through the explicit async member by way of the interface cast, the only way
            // to reach it.
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSuccessorLifeCycleStatesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member carrying the wrapped GetAllProtectionDomains request to the channel; the
        /// public four-argument overload calls it through the interface.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAllProtectionDomainsResponse JalraRex.Priterel4.KXWebService40Soap.GetAllProtectionDomains(JalraRex.Priterel4.GetAllProtectionDomainsRequest request) {
            return base.Channel.GetAllProtectionDomains(request);
        }
        
        /// <summary>
        /// Packs the user, the forImport flag and both culture strings into a request, then returns
        /// just the protection-domain array from the reply. forImport is sent exactly as given;
        /// nothing on the client side changes its meaning.
        /// </summary>
        public JalraRex.Priterel4.SProtectionDomain[] GetAllProtectionDomains(string userGuid, bool forImport, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetAllProtectionDomainsRequest inValue = new JalraRex.Priterel4.GetAllProtectionDomainsRequest();
            inValue.userGuid = userGuid;
            inValue.forImport = forImport;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // One blocking round trip; a fault from the service surfaces here as an exception, and
            // the result field below is never read.
            JalraRex.Priterel4.GetAllProtectionDomainsResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProtectionDomains(inValue);
            return retVal.GetAllProtectionDomainsResult;
        }

        /// <summary>
        /// Explicit async member for the wrapped request; it returns the channel's task without
        /// awaiting it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProtectionDomainsResponse> JalraRex.Priterel4.KXWebService40Soap.GetAllProtectionDomainsAsync(JalraRex.Priterel4.GetAllProtectionDomainsRequest request) {
            return base.Channel.GetAllProtectionDomainsAsync(request);
        }
        
        /// <summary>
        /// Returns the pending response wrapper instead of the array, so the caller unwraps
        /// GetAllProtectionDomainsResult once the task has finished.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProtectionDomainsResponse> GetAllProtectionDomainsAsync(string userGuid, bool forImport, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetAllProtectionDomainsRequest inValue = new JalraRex.Priterel4.GetAllProtectionDomainsRequest();
            inValue.userGuid = userGuid;
            inValue.forImport = forImport;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProtectionDomainsAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member through which the wrapped rights query reaches the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAllProtectionDomainsWithRightsResponse JalraRex.Priterel4.KXWebService40Soap.GetAllProtectionDomainsWithRights(JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest request) {
            return base.Channel.GetAllProtectionDomainsWithRights(request);
        }
        
        /// <summary>
        /// Sends the user, the schema language and a list of access operation IDs in a single
        /// request, and returns the protection domains from the reply. The array is serialized when
        /// the call is sent, so changing it after this synchronous method returns cannot alter the
        /// request already made.
        /// </summary>
        public JalraRex.Priterel4.SProtectionDomain[] GetAllProtectionDomainsWithRights(string userGuid, string schemaLanguage, string[] accessOperationIDs) {
            JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest inValue = new JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            // The caller's array reference is stored as is; no copy, filtering or null check
            // happens here.
            inValue.accessOperationIDs = accessOperationIDs;
            JalraRex.Priterel4.GetAllProtectionDomainsWithRightsResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProtectionDomainsWithRights(inValue);
            return retVal.GetAllProtectionDomainsWithRightsResult;
        }

        /// <summary>
        /// Explicit async member for the rights query, returning the channel's task directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProtectionDomainsWithRightsResponse> JalraRex.Priterel4.KXWebService40Soap.GetAllProtectionDomainsWithRightsAsync(JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest request) {
            return base.Channel.GetAllProtectionDomainsWithRightsAsync(request);
        }
        
        /// <summary>
        /// Async counterpart that yields the whole response wrapper;
        /// GetAllProtectionDomainsWithRightsResult has to be read from it after completion.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProtectionDomainsWithRightsResponse> GetAllProtectionDomainsWithRightsAsync(string userGuid, string schemaLanguage, string[] accessOperationIDs) {
            JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest inValue = new JalraRex.Priterel4.GetAllProtectionDomainsWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            inValue.accessOperationIDs = accessOperationIDs;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProtectionDomainsWithRightsAsync(inValue);
        }
        
        /// <summary>
        /// Unwrapped operation: the three identifiers go straight to the channel and the version
        /// number comes back as a string, exactly as the service formats it.
        /// </summary>
        public string GetNextVersionNumber(string userGuid, string documentID, string storeID) {
            return base.Channel.GetNextVersionNumber(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Task-returning twin; the version string is available only when the task completes.
        /// </summary>
        public System.Threading.Tasks.Task<string> GetNextVersionNumberAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.GetNextVersionNumberAsync(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Explicit member for the wrapped overlay request; it is reached only through the
        /// interface cast in the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetOverlayDocumentResponse JalraRex.Priterel4.KXWebService40Soap.GetOverlayDocument(JalraRex.Priterel4.GetOverlayDocumentRequest request) {
            return base.Channel.GetOverlayDocument(request);
        }
        
        /// <summary>
        /// One round trip yields two things from the same response: the document bytes as the
        /// return value and the overlay description through the out parameter.
        /// </summary>
        public byte[] GetOverlayDocument(string userGuid, string documentID, string storeID, out JalraRex.Priterel4.OverlayDocument overlayInfo) {
            JalraRex.Priterel4.GetOverlayDocumentRequest inValue = new JalraRex.Priterel4.GetOverlayDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            JalraRex.Priterel4.GetOverlayDocumentResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetOverlayDocument(inValue);
            // overlayInfo is assigned only after the reply arrives; if the channel throws, the
            // method leaves before this line and the caller receives no value.
            overlayInfo = retVal.overlayInfo;
            return retVal.GetOverlayDocumentResult;
        }
        
        /// <summary>
        /// Takes the wrapper directly, with no plain-argument form, because a Task-returning method
        /// cannot fill an out parameter after it has returned. The caller builds
        /// GetOverlayDocumentRequest and reads both GetOverlayDocumentResult and overlayInfo from
        /// the completed response.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetOverlayDocumentResponse> GetOverlayDocumentAsync(JalraRex.Priterel4.GetOverlayDocumentRequest request) {
            return base.Channel.GetOverlayDocumentAsync(request);
        }
        
        /// <summary>
        /// Explicit member for the wrapped converted-overlay request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetOverlayDocumentConvertedResponse JalraRex.Priterel4.KXWebService40Soap.GetOverlayDocumentConverted(JalraRex.Priterel4.GetOverlayDocumentConvertedRequest request) {
            return base.Channel.GetOverlayDocumentConverted(request);
        }
        
        /// <summary>
        /// Same shape as GetOverlayDocument plus a profileName sent with the request; the converted
        /// bytes are returned and the overlay description comes back through the out parameter,
        /// both taken from one reply.
        /// </summary>
        public byte[] GetOverlayDocumentConverted(string userGuid, string documentID, string storeID, string profileName, out JalraRex.Priterel4.OverlayDocument overlayInfo) {
            JalraRex.Priterel4.GetOverlayDocumentConvertedRequest inValue = new JalraRex.Priterel4.GetOverlayDocumentConvertedRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.profileName = profileName;
            JalraRex.Priterel4.GetOverlayDocumentConvertedResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetOverlayDocumentConverted(inValue);
            // Assigned from the same response object as the returned bytes, so the two always
            // describe one reply.
            overlayInfo = retVal.overlayInfo;
            return retVal.GetOverlayDocumentConvertedResult;
        }
        
        /// <summary>
        /// Request-in, response-out form for the same reason as GetOverlayDocumentAsync: the out
        /// value can only be read from the completed response wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetOverlayDocumentConvertedResponse> GetOverlayDocumentConvertedAsync(JalraRex.Priterel4.GetOverlayDocumentConvertedRequest request) {
            return base.Channel.GetOverlayDocumentConvertedAsync(request);
        }
        
        /// <summary>
        /// Explicit member for the wrapped template listing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAllProcessTemplatesResponse JalraRex.Priterel4.KXWebService40Soap.GetAllProcessTemplates(JalraRex.Priterel4.GetAllProcessTemplatesRequest request) {
            return base.Channel.GetAllProcessTemplates(request);
        }
        
        /// <summary>
        /// Copies the user, the two flags and three separate culture strings (format, schema, UI)
        /// into a request, and returns only the template array. Each flag and culture is sent
        /// exactly as given.
        /// </summary>
        public JalraRex.Priterel4.SProcessTemplateExt[] GetAllProcessTemplates(string userGuid, bool forCreation, bool includeExpired, string formatCulture, string schemaCulture, string uiCulture) {
            JalraRex.Priterel4.GetAllProcessTemplatesRequest inValue = new JalraRex.Priterel4.GetAllProcessTemplatesRequest();
            inValue.userGuid = userGuid;
            inValue.forCreation = forCreation;
            inValue.includeExpired = includeExpired;
            inValue.formatCulture = formatCulture;
            inValue.schemaCulture = schemaCulture;
            inValue.uiCulture = uiCulture;
            JalraRex.Priterel4.GetAllProcessTemplatesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProcessTemplates(inValue);
            return retVal.GetAllProcessTemplatesResult;
        }
        
        /// <summary>
        /// Explicit async member for the template listing, returning the channel's task untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProcessTemplatesResponse> JalraRex.Priterel4.KXWebService40Soap.GetAllProcessTemplatesAsync(JalraRex.Priterel4.GetAllProcessTemplatesRequest request) {
            return base.Channel.GetAllProcessTemplatesAsync(request);
        }
        
        /// <summary>
        /// Returns a task of the response wrapper; GetAllProcessTemplatesResult must be read after
        /// completion.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllProcessTemplatesResponse> GetAllProcessTemplatesAsync(string userGuid, bool forCreation, bool includeExpired, string formatCulture, string schemaCulture, string uiCulture) {
            JalraRex.Priterel4.GetAllProcessTemplatesRequest inValue = new JalraRex.Priterel4.GetAllProcessTemplatesRequest();
            inValue.userGuid = userGuid;
            inValue.forCreation = forCreation;
            inValue.includeExpired = includeExpired;
            inValue.formatCulture = formatCulture;
            inValue.schemaCulture = schemaCulture;
            inValue.uiCulture = uiCulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllProcessTemplatesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the wrapped CreateProcess request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CreateProcessResponse JalraRex.Priterel4.KXWebService40Soap.CreateProcess(JalraRex.Priterel4.CreateProcessRequest request) {
            return base.Channel.CreateProcess(request);
        }
        
        /// <summary>
        /// Copies all twelve arguments into one request and returns the string result from the
        /// reply. daysDue, the priority enum and every array are sent exactly as given; nothing on
        /// the client side checks ranges, nulls or duplicate user IDs.
        /// </summary>
        public string CreateProcess(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SProcessTemplateExt processTemplate, string name, int daysDue, JalraRex.Priterel4.SComment[] comments, JalraRex.Priterel4.PriorityEnum priority, string[] userIDsForFirstTask, bool editingByAll, JalraRex.Priterel4.SDocumentProperty[] properties, string protectionDomainID) {
            JalraRex.Priterel4.CreateProcessRequest inValue = new JalraRex.Priterel4.CreateProcessRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.processTemplate = processTemplate;
            inValue.name = name;
            inValue.daysDue = daysDue;
            inValue.comments = comments;
            inValue.priority = priority;
            inValue.userIDsForFirstTask = userIDsForFirstTask;
            inValue.editingByAll = editingByAll;
            inValue.properties = properties;
            inValue.protectionDomainID = protectionDomainID;
            // A single blocking round trip; if it throws, no result string is returned.
            JalraRex.Priterel4.CreateProcessResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProcess(inValue);
            return retVal.CreateProcessResult;
        }
        
        /// <summary>
        /// Explicit async member for process creation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProcessResponse> JalraRex.Priterel4.KXWebService40Soap.CreateProcessAsync(JalraRex.Priterel4.CreateProcessRequest request) {
            return base.Channel.CreateProcessAsync(request);
        }
        
        /// <summary>
        /// Async form of CreateProcess that fills the same twelve fields but returns the response
        /// wrapper, so CreateProcessResult is read from the task's result.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProcessResponse> CreateProcessAsync(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SProcessTemplateExt processTemplate, string name, int daysDue, JalraRex.Priterel4.SComment[] comments, JalraRex.Priterel4.PriorityEnum priority, string[] userIDsForFirstTask, bool editingByAll, JalraRex.Priterel4.SDocumentProperty[] properties, string protectionDomainID) {
            JalraRex.Priterel4.CreateProcessRequest inValue = new JalraRex.Priterel4.CreateProcessRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.processTemplate = processTemplate;
            inValue.name = name;
            inValue.daysDue = daysDue;
            inValue.comments = comments;
            inValue.priority = priority;
            inValue.userIDsForFirstTask = userIDsForFirstTask;
            inValue.editingByAll = editingByAll;
            inValue.properties = properties;
            inValue.protectionDomainID = protectionDomainID;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProcessAsync(inValue);
        }
        
        /// <summary>
        /// Unwrapped operation: the category object and the three strings go straight to the
        /// channel, and the service's string reply is returned as is.
        /// </summary>
        public string CreatePropertyCategory(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SPropertyCategory propertyCategory) {
            return base.Channel.CreatePropertyCategory(userGuid, currentCulture, currentUICulture, propertyCategory);
        }
        
        /// <summary>
        /// Task-returning twin; the string is available once the task completes.
        /// </summary>
        public System.Threading.Tasks.Task<string> CreatePropertyCategoryAsync(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SPropertyCategory propertyCategory) {
            return base.Channel.CreatePropertyCategoryAsync(userGuid, currentCulture, currentUICulture, propertyCategory);
        }
        
        /// <summary>
        /// Void operation: returns when the reply arrives, with no result to inspect, so failure
        /// shows up only as an exception from the channel.
        /// </summary>
        public void StartProcessTasks(string userGuid, string processID, string[] userIDsForFirstTask, bool editingByAll) {
            base.Channel.StartProcessTasks(userGuid, processID, userIDsForFirstTask, editingByAll);
        }
        
        /// <summary>
        /// Returns a plain Task that completes when the reply arrives; a fault is seen when the
        /// task is awaited.
        /// </summary>
        public System.Threading.Tasks.Task StartProcessTasksAsync(string userGuid, string processID, string[] userIDsForFirstTask, bool editingByAll) {
            return base.Channel.StartProcessTasksAsync(userGuid, processID, userIDsForFirstTask, editingByAll);
        }
        
        /// <summary>
        /// Explicit member for the wrapped CreateProcessWithoutTasks request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CreateProcessWithoutTasksResponse JalraRex.Priterel4.KXWebService40Soap.CreateProcessWithoutTasks(JalraRex.Priterel4.CreateProcessWithoutTasksRequest request) {
            return base.Channel.CreateProcessWithoutTasks(request);
        }
        
        /// <summary>
        /// Takes the CreateProcess arguments minus userIDsForFirstTask and editingByAll, which
        /// StartProcessTasks accepts together with a processID; the string result is unwrapped and
        /// returned.
        /// </summary>
        public string CreateProcessWithoutTasks(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SProcessTemplateExt processTemplate, string name, int daysDue, JalraRex.Priterel4.SComment[] comments, JalraRex.Priterel4.PriorityEnum priority, JalraRex.Priterel4.SDocumentProperty[] properties, string protectionDomainID) {
            JalraRex.Priterel4.CreateProcessWithoutTasksRequest inValue = new JalraRex.Priterel4.CreateProcessWithoutTasksRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.processTemplate = processTemplate;
            inValue.name = name;
            inValue.daysDue = daysDue;
            inValue.comments = comments;
            inValue.priority = priority;
            inValue.properties = properties;
            inValue.protectionDomainID = protectionDomainID;
            JalraRex.Priterel4.CreateProcessWithoutTasksResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProcessWithoutTasks(inValue);
            return retVal.CreateProcessWithoutTasksResult;
        }
        
        /// <summary>
        /// Explicit async member for creating a process without tasks.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProcessWithoutTasksResponse> JalraRex.Priterel4.KXWebService40Soap.CreateProcessWithoutTasksAsync(JalraRex.Priterel4.CreateProcessWithoutTasksRequest request) {
            return base.Channel.CreateProcessWithoutTasksAsync(request);
        }
        
        /// <summary>
        /// Returns the response wrapper rather than the string; read
        /// CreateProcessWithoutTasksResult after completion.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProcessWithoutTasksResponse> CreateProcessWithoutTasksAsync(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SProcessTemplateExt processTemplate, string name, int daysDue, JalraRex.Priterel4.SComment[] comments, JalraRex.Priterel4.PriorityEnum priority, JalraRex.Priterel4.SDocumentProperty[] properties, string protectionDomainID) {
            JalraRex.Priterel4.CreateProcessWithoutTasksRequest inValue = new JalraRex.Priterel4.CreateProcessWithoutTasksRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.processTemplate = processTemplate;
            inValue.name = name;
            inValue.daysDue = daysDue;
            inValue.comments = comments;
            inValue.priority = priority;
            inValue.properties = properties;
            inValue.protectionDomainID = protectionDomainID;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProcessWithoutTasksAsync(inValue);
        }
        
        /// <summary>
        /// Void pass-through of the user and process identifiers; no result comes back, so success
        /// can only be judged by the absence of an exception.
        /// </summary>
        public void AssumeAssignedTask(string userGuid, string processID) {
            base.Channel.AssumeAssignedTask(userGuid, processID);
        }
        
        public System.Threading.Tasks.Task AssumeAssignedTaskAsync(string userGuid, string processID) {
            return base.Channel.AssumeAssignedTaskAsync(userGuid, processID);
        }
        
        /// <summary>
        /// Forwards the resumeAll flag and the user ID array unchanged; both go to the service
        /// without any local check.
        /// </summary>
        public void TakeActiveAction(string userGuid, string processID, bool resumeAll, string[] userIDs) {
            base.Channel.TakeActiveAction(userGuid, processID, resumeAll, userIDs);
        }
        
        public System.Threading.Tasks.Task TakeActiveActionAsync(string userGuid, string processID, bool resumeAll, string[] userIDs) {
            return base.Channel.TakeActiveActionAsync(userGuid, processID, resumeAll, userIDs);
        }
        
        /// <summary>
        /// Unwrapped query: the process ID and the format and schema cultures are sent, and the
        /// SProcess from the reply is returned.
        /// </summary>
        public JalraRex.Priterel4.SProcess GetProcess(string userGuid, string processID, string formatCulture, string schemaCulture) {
            return base.Channel.GetProcess(userGuid, processID, formatCulture, schemaCulture);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SProcess> GetProcessAsync(string userGuid, string processID, string formatCulture, string schemaCulture) {
            return base.Channel.GetProcessAsync(userGuid, processID, formatCulture, schemaCulture);
        }
        
        /// <summary>
        /// Returns the service's bool as is; the two comment strings are sent separately and not
        /// combined here.
        /// </summary>
        public bool CompleteCurrentTask(string userGuid, string processID, string taskComment, string processComment) {
            return base.Channel.CompleteCurrentTask(userGuid, processID, taskComment, processComment);
        }
        
        public System.Threading.Tasks.Task<bool> CompleteCurrentTaskAsync(string userGuid, string processID, string taskComment, string processComment) {
            return base.Channel.CompleteCurrentTaskAsync(userGuid, processID, taskComment, processComment);
        }
        
        /// <summary>
        /// Void pass-through: the process ID and comment go to the service and no result returns.
        /// </summary>
        public void CompleteProcess(string userGuid, string processID, string comment) {
            base.Channel.CompleteProcess(userGuid, processID, comment);
        }
        
        public System.Threading.Tasks.Task CompleteProcessAsync(string userGuid, string processID, string comment) {
            return base.Channel.CompleteProcessAsync(userGuid, processID, comment);
        }
        
        /// <summary>
        /// Same argument list as CompleteProcess but a separate service operation; it is forwarded
        /// the same way.
        /// </summary>
        public void CompleteOngoingProcess(string userGuid, string processID, string comment) {
            base.Channel.CompleteOngoingProcess(userGuid, processID, comment);
        }
        
        public System.Threading.Tasks.Task CompleteOngoingProcessAsync(string userGuid, string processID, string comment) {
            return base.Channel.CompleteOngoingProcessAsync(userGuid, processID, comment);
        }
        
        /// <summary>
        /// dueDate is passed as a string and is not parsed or validated here; formatCulture is sent
        /// alongside it. The three flags and the ID array travel unchanged.
        /// </summary>
        public void AssignTask(string userGuid, string processID, string dueDate, string[] userAndGroupIDs, string description, bool editionByAll, bool removeCurrentUsers, bool assignedUsersOnly, string formatCulture) {
            base.Channel.AssignTask(userGuid, processID, dueDate, userAndGroupIDs, description, editionByAll, removeCurrentUsers, assignedUsersOnly, formatCulture);
        }
        
        public System.Threading.Tasks.Task AssignTaskAsync(string userGuid, string processID, string dueDate, string[] userAndGroupIDs, string description, bool editionByAll, bool removeCurrentUsers, bool assignedUsersOnly, string formatCulture) {
            return base.Channel.AssignTaskAsync(userGuid, processID, dueDate, userAndGroupIDs, description, editionByAll, removeCurrentUsers, assignedUsersOnly, formatCulture);
        }
        
        /// <summary>
        /// Sends the document ID array and the process ID together in one call and returns the
        /// service's bool.
        /// </summary>
        public bool AddDocumentsToProcess(string userGuid, string formatCulture, string schemaCulture, string[] documentIDs, string processID) {
            return base.Channel.AddDocumentsToProcess(userGuid, formatCulture, schemaCulture, documentIDs, processID);
        }
        
        public System.Threading.Tasks.Task<bool> AddDocumentsToProcessAsync(string userGuid, string formatCulture, string schemaCulture, string[] documentIDs, string processID) {
            return base.Channel.AddDocumentsToProcessAsync(userGuid, formatCulture, schemaCulture, documentIDs, processID);
        }
        
        /// <summary>
        /// Explicit member for the wrapped document listing of a process.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetDocumentsFromProcessResponse JalraRex.Priterel4.KXWebService40Soap.GetDocumentsFromProcess(JalraRex.Priterel4.GetDocumentsFromProcessRequest request) {
            return base.Channel.GetDocumentsFromProcess(request);
        }
        
        /// <summary>
        /// The document array is returned and the search-folder column layout comes back through
        /// the out parameter; both come from one response.
        /// </summary>
        public JalraRex.Priterel4.SDocument[] GetDocumentsFromProcess(string userGuid, string formatCulture, string schemaCulture, string processID, out JalraRex.Priterel4.SSearchFolderColumnsConfig searchFolderConfig) {
            JalraRex.Priterel4.GetDocumentsFromProcessRequest inValue = new JalraRex.Priterel4.GetDocumentsFromProcessRequest();
            inValue.userGuid = userGuid;
            inValue.formatCulture = formatCulture;
            inValue.schemaCulture = schemaCulture;
            inValue.processID = processID;
            JalraRex.Priterel4.GetDocumentsFromProcessResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetDocumentsFromProcess(inValue);
            // Set only after a successful reply; if the channel throws, the out value never
            // reaches the caller.
            searchFolderConfig = retVal.searchFolderConfig;
            return retVal.GetDocumentsFromProcessResult;
        }
        
        /// <summary>
        /// Request and response wrapper form, since the out value cannot be delivered through a
        /// Task; read both GetDocumentsFromProcessResult and searchFolderConfig from the completed
        /// response.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetDocumentsFromProcessResponse> GetDocumentsFromProcessAsync(JalraRex.Priterel4.GetDocumentsFromProcessRequest request) {
            return base.Channel.GetDocumentsFromProcessAsync(request);
        }
        
        /// <summary>
        /// Returns the service's bool for removing one document from one process; no ID checking
        /// happens locally.
        /// </summary>
        public bool RemoveDocumentFromProcess(string userGuid, string currentCulture, string currentUICulture, string documentID, string processID) {
            return base.Channel.RemoveDocumentFromProcess(userGuid, currentCulture, currentUICulture, documentID, processID);
        }
        
        public System.Threading.Tasks.Task<bool> RemoveDocumentFromProcessAsync(string userGuid, string currentCulture, string currentUICulture, string documentID, string processID) {
            return base.Channel.RemoveDocumentFromProcessAsync(userGuid, currentCulture, currentUICulture, documentID, processID);
        }
        
        /// <summary>
        /// Source and target paths are sent as strings, and the bool reply is returned unchanged.
        /// </summary>
        public bool MoveDocument(string userGuid, string currentCulture, string currentUICulture, string sourcePath, string targetPath) {
            return base.Channel.MoveDocument(userGuid, currentCulture, currentUICulture, sourcePath, targetPath);
        }
        
        public System.Threading.Tasks.Task<bool> MoveDocumentAsync(string userGuid, string currentCulture, string currentUICulture, string sourcePath, string targetPath) {
            return base.Channel.MoveDocumentAsync(userGuid, currentCulture, currentUICulture, sourcePath, targetPath);
        }
        
        /// <summary>
        /// Void call: the document IDs, the two inclusion flags and the mail item go to the service
        /// in one request.
        /// </summary>
        public void SendDocumentsByEmail(string userGuid, string culture, string uiCulture, string[] documentIDs, bool includeAnnotations, bool includeSignatures, JalraRex.Priterel4.SMailItem mailItem) {
            base.Channel.SendDocumentsByEmail(userGuid, culture, uiCulture, documentIDs, includeAnnotations, includeSignatures, mailItem);
        }
        
        public System.Threading.Tasks.Task SendDocumentsByEmailAsync(string userGuid, string culture, string uiCulture, string[] documentIDs, bool includeAnnotations, bool includeSignatures, JalraRex.Priterel4.SMailItem mailItem) {
            return base.Channel.SendDocumentsByEmailAsync(userGuid, culture, uiCulture, documentIDs, includeAnnotations, includeSignatures, mailItem);
        }
        
        /// <summary>
        /// Unlike SendDocumentsByEmail this returns the service's bool, and it takes only the mail
        /// item.
        /// </summary>
        public bool SendEmail(string userGuid, string culture, string uiCulture, JalraRex.Priterel4.SMailItem mailItem) {
            return base.Channel.SendEmail(userGuid, culture, uiCulture, mailItem);
        }
        
        public System.Threading.Tasks.Task<bool> SendEmailAsync(string userGuid, string culture, string uiCulture, JalraRex.Priterel4.SMailItem mailItem) {
            return base.Channel.SendEmailAsync(userGuid, culture, uiCulture, mailItem);
        }
        
        /// <summary>
        /// Void pass-through; accessType is sent as a free-form string, unchecked here.
        /// </summary>
        public void AddAccessLogEntry(string userGuid, string documentID, string storeID, string accessType) {
            base.Channel.AddAccessLogEntry(userGuid, documentID, storeID, accessType);
        }
        
        public System.Threading.Tasks.Task AddAccessLogEntryAsync(string userGuid, string documentID, string storeID, string accessType) {
            return base.Channel.AddAccessLogEntryAsync(userGuid, documentID, storeID, accessType);
        }
        
        /// <summary>
        /// Forwards the subscription object for the given document and store; no result comes back.
        /// </summary>
        public void AddSubscription(string userGuid, string documentID, string storeID, JalraRex.Priterel4.SSubscription subscription) {
            base.Channel.AddSubscription(userGuid, documentID, storeID, subscription);
        }
        
        public System.Threading.Tasks.Task AddSubscriptionAsync(string userGuid, string documentID, string storeID, JalraRex.Priterel4.SSubscription subscription) {
            return base.Channel.AddSubscriptionAsync(userGuid, documentID, storeID, subscription);
        }
        
        /// <summary>
        /// The subscription to remove is identified by userID together with the document and store
        /// IDs.
        /// </summary>
        public void RemoveSubscription(string userGuid, string documentID, string storeID, string userID) {
            base.Channel.RemoveSubscription(userGuid, documentID, storeID, userID);
        }
        
        public System.Threading.Tasks.Task RemoveSubscriptionAsync(string userGuid, string documentID, string storeID, string userID) {
            return base.Channel.RemoveSubscriptionAsync(userGuid, documentID, storeID, userID);
        }
        
        /// <summary>
        /// Explicit member for the wrapped template-based document creation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CreateDocumentFromTemplateResponse JalraRex.Priterel4.KXWebService40Soap.CreateDocumentFromTemplate(JalraRex.Priterel4.CreateDocumentFromTemplateRequest request) {
            return base.Channel.CreateDocumentFromTemplate(request);
        }
        
        /// <summary>
        /// Copies all eight inputs into a request, returns the created content as bytes and hands
        /// back the document's description through docInformation, both from one reply.
        /// urlRiaClient and the module array are sent exactly as given.
        /// </summary>
        public byte[] CreateDocumentFromTemplate(string userGuid, string currentCulture, string currentUICulture, bool isDossierFile, string documentID, string urlRiaClient, JalraRex.Priterel4.SDocument template, JalraRex.Priterel4.SDocument[] module, out JalraRex.Priterel4.SDocument docInformation) {
            JalraRex.Priterel4.CreateDocumentFromTemplateRequest inValue = new JalraRex.Priterel4.CreateDocumentFromTemplateRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.isDossierFile = isDossierFile;
            inValue.documentID = documentID;
            inValue.urlRiaClient = urlRiaClient;
            inValue.template = template;
            inValue.module = module;
            JalraRex.Priterel4.CreateDocumentFromTemplateResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateDocumentFromTemplate(inValue);
            // Assigned only once the reply has arrived, so a thrown call leaves no value for the
            // caller.
            docInformation = retVal.docInformation;
            return retVal.CreateDocumentFromTemplateResult;
        }
        
        /// <summary>
        /// Request-in, response-out form: the caller reads CreateDocumentFromTemplateResult and
        /// docInformation from the completed response, because an out parameter cannot be filled by
        /// a Task-returning call.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CreateDocumentFromTemplateResponse> CreateDocumentFromTemplateAsync(JalraRex.Priterel4.CreateDocumentFromTemplateRequest request) {
            return base.Channel.CreateDocumentFromTemplateAsync(request);
        }
        
        /// <summary>
        /// Returns the service's string for the given user with no local handling.
        /// </summary>
        public string GetLicensedApplicationIntegrationUser(string userGuid) {
            return base.Channel.GetLicensedApplicationIntegrationUser(userGuid);
        }
        
        public System.Threading.Tasks.Task<string> GetLicensedApplicationIntegrationUserAsync(string userGuid) {
            return base.Channel.GetLicensedApplicationIntegrationUserAsync(userGuid);
        }
        
        /// <summary>
        /// Same pattern as the application-integration query; the string reply is returned
        /// unchanged.
        /// </summary>
        public string GetLicensedNamedUser(string userGuid) {
            return base.Channel.GetLicensedNamedUser(userGuid);
        }
        
        public System.Threading.Tasks.Task<string> GetLicensedNamedUserAsync(string userGuid) {
            return base.Channel.GetLicensedNamedUserAsync(userGuid);
        }
        
        /// <summary>
        /// The getter is keyed by the two culture strings, while its setter below takes a
        /// schemaLanguage instead; each is sent exactly as given.
        /// </summary>
        public string GetTemplateFolderPath(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetTemplateFolderPath(userGuid, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<string> GetTemplateFolderPathAsync(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetTemplateFolderPathAsync(userGuid, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Void setter: the folder path is sent without any local check on its format.
        /// </summary>
        public void SetTemplateFolderPath(string userGuid, string folderPath, string schemaLanguage) {
            base.Channel.SetTemplateFolderPath(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task SetTemplateFolderPathAsync(string userGuid, string folderPath, string schemaLanguage) {
            return base.Channel.SetTemplateFolderPathAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// Mirrors the template-folder getter with the same culture arguments.
        /// </summary>
        public string GetModuleFolderPath(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetModuleFolderPath(userGuid, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<string> GetModuleFolderPathAsync(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetModuleFolderPathAsync(userGuid, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Mirrors SetTemplateFolderPath with the same arguments.
        /// </summary>
        public void SetModuleFolderPath(string userGuid, string folderPath, string schemaLanguage) {
            base.Channel.SetModuleFolderPath(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task SetModuleFolderPathAsync(string userGuid, string folderPath, string schemaLanguage) {
            return base.Channel.SetModuleFolderPathAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// Takes only the schema language besides the user, unlike the template and module getters.
        /// </summary>
        public string GetLastSelectedFolderPath(string userGuid, string schemaLanguage) {
            return base.Channel.GetLastSelectedFolderPath(userGuid, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task<string> GetLastSelectedFolderPathAsync(string userGuid, string schemaLanguage) {
            return base.Channel.GetLastSelectedFolderPathAsync(userGuid, schemaLanguage);
        }
        
        /// <summary>
        /// Void setter that pairs with GetLastSelectedFolderPath.
        /// </summary>
        public void SetLastSelectedFolderPath(string userGuid, string folderPath, string schemaLanguage) {
            base.Channel.SetLastSelectedFolderPath(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task SetLastSelectedFolderPathAsync(string userGuid, string folderPath, string schemaLanguage) {
            return base.Channel.SetLastSelectedFolderPathAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// Returns the settings object from the reply as is; nothing is cached, so each call is a
        /// fresh round trip.
        /// </summary>
        public JalraRex.Priterel4.SClientSettings GetClientSettings(string userGuid) {
            return base.Channel.GetClientSettings(userGuid);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SClientSettings> GetClientSettingsAsync(string userGuid) {
            return base.Channel.GetClientSettingsAsync(userGuid);
        }
        
        /// <summary>
        /// Explicit member for the wrapped protection-domain creation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CreateProtectionDomainResponse JalraRex.Priterel4.KXWebService40Soap.CreateProtectionDomain(JalraRex.Priterel4.CreateProtectionDomainRequest request) {
            return base.Channel.CreateProtectionDomain(request);
        }
        
        /// <summary>
        /// Packs the name, the role array and both cultures into a request and returns the string
        /// result from the reply.
        /// </summary>
        public string CreateProtectionDomain(string userGuid, string protectionDomainName, JalraRex.Priterel4.SRole[] roles, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CreateProtectionDomainRequest inValue = new JalraRex.Priterel4.CreateProtectionDomainRequest();
            inValue.userGuid = userGuid;
            inValue.protectionDomainName = protectionDomainName;
            inValue.roles = roles;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            JalraRex.Priterel4.CreateProtectionDomainResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProtectionDomain(inValue);
            return retVal.CreateProtectionDomainResult;
        }
        
        /// <summary>
        /// Explicit async member for protection-domain creation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProtectionDomainResponse> JalraRex.Priterel4.KXWebService40Soap.CreateProtectionDomainAsync(JalraRex.Priterel4.CreateProtectionDomainRequest request) {
            return base.Channel.CreateProtectionDomainAsync(request);
        }
        
        /// <summary>
        /// Returns the response wrapper; CreateProtectionDomainResult is read once the task
        /// completes.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CreateProtectionDomainResponse> CreateProtectionDomainAsync(string userGuid, string protectionDomainName, JalraRex.Priterel4.SRole[] roles, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CreateProtectionDomainRequest inValue = new JalraRex.Priterel4.CreateProtectionDomainRequest();
            inValue.userGuid = userGuid;
            inValue.protectionDomainName = protectionDomainName;
            inValue.roles = roles;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateProtectionDomainAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the wrapped edit; its response wrapper is returned to interface
        /// callers even though the public overload ignores it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.EditProtectionDomainResponse JalraRex.Priterel4.KXWebService40Soap.EditProtectionDomain(JalraRex.Priterel4.EditProtectionDomainRequest request) {
            return base.Channel.EditProtectionDomain(request);
        }
        
        /// <summary>
        /// Replaces the domain's name and roles in one request; the method is void, so the response
        /// from the explicit call is dropped and only an exception signals failure.
        /// </summary>
        public void EditProtectionDomain(string userGuid, string protectionDomainID, string newProtectionDomainName, JalraRex.Priterel4.SRole[] newRoles, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.EditProtectionDomainRequest inValue = new JalraRex.Priterel4.EditProtectionDomainRequest();
            inValue.userGuid = userGuid;
            inValue.protectionDomainID = protectionDomainID;
            inValue.newProtectionDomainName = newProtectionDomainName;
            inValue.newRoles = newRoles;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            ((JalraRex.Priterel4.KXWebService40Soap)(this)).EditProtectionDomain(inValue);
        }
        
        /// <summary>
        /// Reachable only through a KXWebService40Soap-typed reference, so an asynchronous caller
        /// casts the client, builds EditProtectionDomainRequest itself and awaits the response
        /// wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.EditProtectionDomainResponse> JalraRex.Priterel4.KXWebService40Soap.EditProtectionDomainAsync(JalraRex.Priterel4.EditProtectionDomainRequest request) {
            return base.Channel.EditProtectionDomainAsync(request);
        }
    }
}
