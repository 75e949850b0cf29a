/*
 * Client proxy for a SOAP service, built on WCF's ClientBase, which forwards each operation to the
 * channel that the base class creates for the KXWebService40Soap contract. Operations take one of
 * two shapes. Some pass their flat parameters straight to base.Channel. Others copy the parameters
 * into a generated request object, send it through the interface's request-taking member, and
 * unpack fields of the response object, including ref and out paging values for thumbnails and
 * search. Most operations have a blocking form and a Task-returning form, and the flat async forms
 * hand back the whole response object rather than its result field. None of these members
 * validates, copies or caches the arguments.
 */
namespace JalraRex.Priterel4 {
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<KXWebService40Soap>, KXWebService40Soap {
        
        /// <summary>
        /// Copies all six arguments into an EditProtectionDomainRequest and sends it through the
        /// interface member on this instance. The task yields the full
        /// EditProtectionDomainResponse, so the caller reads whatever fields it needs from that
        /// object. The newRoles array is assigned by reference, not cloned.
        /// </summary>
        public System.Threading.Tasks.Task<EditProtectionDomainResponse> EditProtectionDomainAsync(string userGuid, string protectionDomainID, string newProtectionDomainName, SRole[] newRoles, string currentCulture, string currentUICulture) {
            EditProtectionDomainRequest inValue = new EditProtectionDomainRequest();
            inValue.userGuid = userGuid;
            inValue.protectionDomainID = protectionDomainID;
            inValue.newProtectionDomainName = newProtectionDomainName;
            inValue.newRoles = newRoles;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The cast to the interface selects the request-taking overload instead of this flat
            // one.
            return ((KXWebService40Soap)(this)).EditProtectionDomainAsync(inValue);
        }
        
        /// <summary>
        /// Needs no request wrapper: both strings go straight to the channel. The method returns
        /// nothing, so an exception thrown by the channel is the only way a failure can reach the
        /// caller.
        /// </summary>
        public void DeleteProtectionDomain(string userGuid, string protectionDomainID) {
            base.Channel.DeleteProtectionDomain(userGuid, protectionDomainID);
        }
        
        /// <summary>
        /// Returns the channel's Task as is, without await, so this method adds no continuation.
        /// Completion and faults are observed only through that Task.
        /// </summary>
        public System.Threading.Tasks.Task DeleteProtectionDomainAsync(string userGuid, string protectionDomainID) {
            return base.Channel.DeleteProtectionDomainAsync(userGuid, protectionDomainID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDocumentReminderResponse KXWebService40Soap.CreateDocumentReminder(CreateDocumentReminderRequest request) {
            return base.Channel.CreateDocumentReminder(request);
        }
        
        /// <summary>
        /// Packs the document list, cultures and reminder into a CreateDocumentReminderRequest,
        /// sends it through the explicit member above, and unwraps the boolean result. Null
        /// arguments are placed in the request unchanged.
        /// </summary>
        public bool CreateDocumentReminder(string userGuid, SDocument[] documentList, string currentCulture, string currentUICulture, SReminder reminder) {
            CreateDocumentReminderRequest inValue = new CreateDocumentReminderRequest();
            inValue.userGuid = userGuid;
            inValue.documentList = documentList;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.reminder = reminder;
            // The cast is required: the explicit implementation is not visible on the class type
            // itself, so only an interface reference can reach the request-taking
            // CreateDocumentReminder.
            CreateDocumentReminderResponse retVal = ((KXWebService40Soap)(this)).CreateDocumentReminder(inValue);
            // Only the result flag is returned; the rest of the response object is discarded.
            return retVal.CreateDocumentReminderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateDocumentReminderResponse> KXWebService40Soap.CreateDocumentReminderAsync(CreateDocumentReminderRequest request) {
            return base.Channel.CreateDocumentReminderAsync(request);
        }
        
        /// <summary>
        /// Builds the same request as the blocking form. Unlike that form, the returned task yields
        /// the response object, so the caller reads CreateDocumentReminderResult itself.
        /// </summary>
        public System.Threading.Tasks.Task<CreateDocumentReminderResponse> CreateDocumentReminderAsync(string userGuid, SDocument[] documentList, string currentCulture, string currentUICulture, SReminder reminder) {
            CreateDocumentReminderRequest inValue = new CreateDocumentReminderRequest();
            inValue.userGuid = userGuid;
            inValue.documentList = documentList;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.reminder = reminder;
            return ((KXWebService40Soap)(this)).CreateDocumentReminderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetThumbnailListResponse KXWebService40Soap.GetThumbnailList(GetThumbnailListRequest request) {
            return base.Channel.GetThumbnailList(request);
        }
        
        /// <summary>
        /// Requests a window of thumbnails around documentList[selectedDocumentIndex], bounded by
        /// firstThumbnail and lastThumbnail. The two ref counters are sent in and replaced by the
        /// service's values. For example, a caller passing previousThumbnails = 5 and
        /// nextThumbnails = 5 sends 5 and 5; if the response holds 3 and 5, the caller's variables
        /// become 3 and 5. The two out flags are copied from the response.
        /// </summary>
        public SThumbnail[] GetThumbnailList(string userGuid, SDocument[] documentList, int selectedDocumentIndex, SThumbnail firstThumbnail, SThumbnail lastThumbnail, ref int previousThumbnails, ref int nextThumbnails, out bool hasMorePreviousThumbnails, out bool hasMoreNextThumbnails) {
            GetThumbnailListRequest inValue = new GetThumbnailListRequest();
            inValue.userGuid = userGuid;
            inValue.documentList = documentList;
            inValue.selectedDocumentIndex = selectedDocumentIndex;
            inValue.firstThumbnail = firstThumbnail;
            inValue.lastThumbnail = lastThumbnail;
            // The current values of the ref counters are what the service receives as input.
            inValue.previousThumbnails = previousThumbnails;
            inValue.nextThumbnails = nextThumbnails;
            GetThumbnailListResponse retVal = ((KXWebService40Soap)(this)).GetThumbnailList(inValue);
            // The counters are reassigned only after the call returns, so if the call throws, the
            // caller's variables keep the values they had before.
            previousThumbnails = retVal.previousThumbnails;
            nextThumbnails = retVal.nextThumbnails;
            // Both out parameters are assigned from the response on every successful return, as C#
            // requires before the method exits.
            hasMorePreviousThumbnails = retVal.hasMorePreviousThumbnails;
            hasMoreNextThumbnails = retVal.hasMoreNextThumbnails;
            return retVal.GetThumbnailListResult;
        }
        
        /// <summary>
        /// Async methods cannot take ref or out parameters. Here the paging counters therefore
        /// travel only inside the objects: set previousThumbnails and nextThumbnails on the
        /// request, then read them and the two hasMore flags from the response.
        /// </summary>
        public System.Threading.Tasks.Task<GetThumbnailListResponse> GetThumbnailListAsync(GetThumbnailListRequest request) {
            return base.Channel.GetThumbnailListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateRemindersForDocumentResponse KXWebService40Soap.UpdateRemindersForDocument(UpdateRemindersForDocumentRequest request) {
            return base.Channel.UpdateRemindersForDocument(request);
        }
        
        /// <summary>
        /// Sends the whole reminders array for one documentID in a single request and returns the
        /// service's boolean verdict.
        /// </summary>
        public bool UpdateRemindersForDocument(string userGuid, string documentID, string currentCulture, string currentUICulture, SReminder[] reminders) {
            UpdateRemindersForDocumentRequest inValue = new UpdateRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.reminders = reminders;
            // Goes through the interface so the explicit member above performs the channel call.
            UpdateRemindersForDocumentResponse retVal = ((KXWebService40Soap)(this)).UpdateRemindersForDocument(inValue);
            return retVal.UpdateRemindersForDocumentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateRemindersForDocumentResponse> KXWebService40Soap.UpdateRemindersForDocumentAsync(UpdateRemindersForDocumentRequest request) {
            return base.Channel.UpdateRemindersForDocumentAsync(request);
        }
        
        /// <summary>
        /// Same packing as the blocking form, but the task's result is the response object, so the
        /// caller reads UpdateRemindersForDocumentResult from it.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateRemindersForDocumentResponse> UpdateRemindersForDocumentAsync(string userGuid, string documentID, string currentCulture, string currentUICulture, SReminder[] reminders) {
            UpdateRemindersForDocumentRequest inValue = new UpdateRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.reminders = reminders;
            return ((KXWebService40Soap)(this)).UpdateRemindersForDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllRemindersForDocumentResponse KXWebService40Soap.GetAllRemindersForDocument(GetAllRemindersForDocumentRequest request) {
            return base.Channel.GetAllRemindersForDocument(request);
        }
        
        /// <summary>
        /// Wraps documentID and the two cultures in a request and returns the reminder array from
        /// the response. Whatever array the response carries, including null, is returned as is.
        /// </summary>
        public SReminder[] GetAllRemindersForDocument(string userGuid, string documentID, string currentCulture, string currentUICulture) {
            GetAllRemindersForDocumentRequest inValue = new GetAllRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllRemindersForDocumentResponse retVal = ((KXWebService40Soap)(this)).GetAllRemindersForDocument(inValue);
            // Only the reminders array leaves this method; the response object itself is not
            // exposed.
            return retVal.GetAllRemindersForDocumentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllRemindersForDocumentResponse> KXWebService40Soap.GetAllRemindersForDocumentAsync(GetAllRemindersForDocumentRequest request) {
            return base.Channel.GetAllRemindersForDocumentAsync(request);
        }
        
        /// <summary>
        /// Unlike the blocking overload, the caller reads GetAllRemindersForDocumentResult from the
        /// completed response.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllRemindersForDocumentResponse> GetAllRemindersForDocumentAsync(string userGuid, string documentID, string currentCulture, string currentUICulture) {
            GetAllRemindersForDocumentRequest inValue = new GetAllRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllRemindersForDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteRemindersForDocumentResponse KXWebService40Soap.DeleteRemindersForDocument(DeleteRemindersForDocumentRequest request) {
            return base.Channel.DeleteRemindersForDocument(request);
        }
        
        /// <summary>
        /// Unlike the update and get calls, this request carries no culture fields: only userGuid,
        /// documentID and the reminders to remove. The method returns the service's boolean result.
        /// </summary>
        public bool DeleteRemindersForDocument(string userGuid, string documentID, SReminder[] reminders) {
            DeleteRemindersForDocumentRequest inValue = new DeleteRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.reminders = reminders;
            DeleteRemindersForDocumentResponse retVal = ((KXWebService40Soap)(this)).DeleteRemindersForDocument(inValue);
            // The boolean comes straight from the response field; this method does not check it or
            // act on it.
            return retVal.DeleteRemindersForDocumentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteRemindersForDocumentResponse> KXWebService40Soap.DeleteRemindersForDocumentAsync(DeleteRemindersForDocumentRequest request) {
            return base.Channel.DeleteRemindersForDocumentAsync(request);
        }
        
        /// <summary>
        /// Packs the same three values; the caller reads DeleteRemindersForDocumentResult from the
        /// response that the task yields.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteRemindersForDocumentResponse> DeleteRemindersForDocumentAsync(string userGuid, string documentID, SReminder[] reminders) {
            DeleteRemindersForDocumentRequest inValue = new DeleteRemindersForDocumentRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.reminders = reminders;
            return ((KXWebService40Soap)(this)).DeleteRemindersForDocumentAsync(inValue);
        }
        
        /// <summary>
        /// Takes all twelve arguments flat and passes them straight to the channel, with no request
        /// object. startDate and endDate are strings and are not parsed or format-checked here; the
        /// ID arrays are passed by reference.
        /// </summary>
        public bool CreateTemporaryReleasedDossierFiles(string userGuid, string[] documentIDs, string dossierGuid, string dossierPictureGuid, string dossierID, string dossierExtension, string startDate, string endDate, string[] userIDs, string[] groupIDs, string currentCulture, string currentUICulture) {
            return base.Channel.CreateTemporaryReleasedDossierFiles(userGuid, documentIDs, dossierGuid, dossierPictureGuid, dossierID, dossierExtension, startDate, endDate, userIDs, groupIDs, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// This async form yields the bool itself, not a response wrapper, because the underlying
        /// contract member is flat.
        /// </summary>
        public System.Threading.Tasks.Task<bool> CreateTemporaryReleasedDossierFilesAsync(string userGuid, string[] documentIDs, string dossierGuid, string dossierPictureGuid, string dossierID, string dossierExtension, string startDate, string endDate, string[] userIDs, string[] groupIDs, string currentCulture, string currentUICulture) {
            return base.Channel.CreateTemporaryReleasedDossierFilesAsync(userGuid, documentIDs, dossierGuid, dossierPictureGuid, dossierID, dossierExtension, startDate, endDate, userIDs, groupIDs, currentCulture, currentUICulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReleaseHandlersForDossierResponse KXWebService40Soap.GetReleaseHandlersForDossier(GetReleaseHandlersForDossierRequest request) {
            return base.Channel.GetReleaseHandlersForDossier(request);
        }
        
        /// <summary>
        /// Identifies the dossier by both dossierID and dossierExtension, adds the two cultures,
        /// and returns the handler array from the response.
        /// </summary>
        public SReleaseHandler[] GetReleaseHandlersForDossier(string userGuid, string dossierID, string dossierExtension, string currentCulture, string currentUICulture) {
            GetReleaseHandlersForDossierRequest inValue = new GetReleaseHandlersForDossierRequest();
            inValue.userGuid = userGuid;
            inValue.dossierID = dossierID;
            inValue.dossierExtension = dossierExtension;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetReleaseHandlersForDossierResponse retVal = ((KXWebService40Soap)(this)).GetReleaseHandlersForDossier(inValue);
            // The response's array is returned without copying or filtering.
            return retVal.GetReleaseHandlersForDossierResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReleaseHandlersForDossierResponse> KXWebService40Soap.GetReleaseHandlersForDossierAsync(GetReleaseHandlersForDossierRequest request) {
            return base.Channel.GetReleaseHandlersForDossierAsync(request);
        }
        
        /// <summary>
        /// Same request packing as the blocking form; the caller reads
        /// GetReleaseHandlersForDossierResult from the response.
        /// </summary>
        public System.Threading.Tasks.Task<GetReleaseHandlersForDossierResponse> GetReleaseHandlersForDossierAsync(string userGuid, string dossierID, string dossierExtension, string currentCulture, string currentUICulture) {
            GetReleaseHandlersForDossierRequest inValue = new GetReleaseHandlersForDossierRequest();
            inValue.userGuid = userGuid;
            inValue.dossierID = dossierID;
            inValue.dossierExtension = dossierExtension;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetReleaseHandlersForDossierAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteReleaseHandlersResponse KXWebService40Soap.DeleteReleaseHandlers(DeleteReleaseHandlersRequest request) {
            return base.Channel.DeleteReleaseHandlers(request);
        }
        
        /// <summary>
        /// Copies the handler array and the IsDossier flag into the request as given. The flag is
        /// not interpreted here, only transmitted, and the service's boolean comes back as the
        /// result.
        /// </summary>
        public bool DeleteReleaseHandlers(string userGuid, SReleaseHandler[] releaseHandlers, bool IsDossier) {
            DeleteReleaseHandlersRequest inValue = new DeleteReleaseHandlersRequest();
            inValue.userGuid = userGuid;
            inValue.releaseHandlers = releaseHandlers;
            inValue.IsDossier = IsDossier;
            DeleteReleaseHandlersResponse retVal = ((KXWebService40Soap)(this)).DeleteReleaseHandlers(inValue);
            // The boolean is returned directly from the response field.
            return retVal.DeleteReleaseHandlersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteReleaseHandlersResponse> KXWebService40Soap.DeleteReleaseHandlersAsync(DeleteReleaseHandlersRequest request) {
            return base.Channel.DeleteReleaseHandlersAsync(request);
        }
        
        /// <summary>
        /// The task yields the response object, so DeleteReleaseHandlersResult must be read by the
        /// caller.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteReleaseHandlersResponse> DeleteReleaseHandlersAsync(string userGuid, SReleaseHandler[] releaseHandlers, bool IsDossier) {
            DeleteReleaseHandlersRequest inValue = new DeleteReleaseHandlersRequest();
            inValue.userGuid = userGuid;
            inValue.releaseHandlers = releaseHandlers;
            inValue.IsDossier = IsDossier;
            return ((KXWebService40Soap)(this)).DeleteReleaseHandlersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateReleaseHandlersResponse KXWebService40Soap.UpdateReleaseHandlers(UpdateReleaseHandlersRequest request) {
            return base.Channel.UpdateReleaseHandlers(request);
        }
        
        /// <summary>
        /// Same parameter shape as DeleteReleaseHandlers but builds an
        /// UpdateReleaseHandlersRequest, so the two operations are distinguished only by the
        /// request type they send.
        /// </summary>
        public bool UpdateReleaseHandlers(string userGuid, SReleaseHandler[] releaseHandlers, bool IsDossier) {
            UpdateReleaseHandlersRequest inValue = new UpdateReleaseHandlersRequest();
            inValue.userGuid = userGuid;
            inValue.releaseHandlers = releaseHandlers;
            inValue.IsDossier = IsDossier;
            UpdateReleaseHandlersResponse retVal = ((KXWebService40Soap)(this)).UpdateReleaseHandlers(inValue);
            // Returns the service's boolean unchanged.
            return retVal.UpdateReleaseHandlersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateReleaseHandlersResponse> KXWebService40Soap.UpdateReleaseHandlersAsync(UpdateReleaseHandlersRequest request) {
            return base.Channel.UpdateReleaseHandlersAsync(request);
        }
        
        /// <summary>
        /// Packs the same values; the caller reads UpdateReleaseHandlersResult from the response.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateReleaseHandlersResponse> UpdateReleaseHandlersAsync(string userGuid, SReleaseHandler[] releaseHandlers, bool IsDossier) {
            UpdateReleaseHandlersRequest inValue = new UpdateReleaseHandlersRequest();
            inValue.userGuid = userGuid;
            inValue.releaseHandlers = releaseHandlers;
            inValue.IsDossier = IsDossier;
            return ((KXWebService40Soap)(this)).UpdateReleaseHandlersAsync(inValue);
        }
        
        /// <summary>
        /// Passes the url and cultures straight to the channel. It returns nothing, so an exception
        /// is the only way the result can surface to the caller.
        /// </summary>
        public void TestURL(string url, string currentCulture, string currentUICulture) {
            base.Channel.TestURL(url, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Returns the channel's non-generic Task directly.
        /// </summary>
        public System.Threading.Tasks.Task TestURLAsync(string url, string currentCulture, string currentUICulture) {
            return base.Channel.TestURLAsync(url, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Sends an SProcessTemplateExt object as a single flat argument and returns the string the
        /// service produces.
        /// </summary>
        public string CreateProcessTemplate(string userGuid, SProcessTemplateExt newProcessTemplate, string currentCulture, string currentUICulture) {
            return base.Channel.CreateProcessTemplate(userGuid, newProcessTemplate, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// The async form yields the same string, since no response wrapper is involved.
        /// </summary>
        public System.Threading.Tasks.Task<string> CreateProcessTemplateAsync(string userGuid, SProcessTemplateExt newProcessTemplate, string currentCulture, string currentUICulture) {
            return base.Channel.CreateProcessTemplateAsync(userGuid, newProcessTemplate, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Same flat shape as CreateProcessTemplate, passing the existing template object to the
        /// edit operation and returning its string result.
        /// </summary>
        public string EditProcessTemplate(string userGuid, SProcessTemplateExt processTemplate, string currentCulture, string currentUICulture) {
            return base.Channel.EditProcessTemplate(userGuid, processTemplate, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Returns the channel's Task&lt;string&gt; unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<string> EditProcessTemplateAsync(string userGuid, SProcessTemplateExt processTemplate, string currentCulture, string currentUICulture) {
            return base.Channel.EditProcessTemplateAsync(userGuid, processTemplate, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Looks up a document by documentID within storeID and returns the service's
        /// CheckOutStateEnum value directly.
        /// </summary>
        public CheckOutStateEnum GetCheckOutState(string userGuid, string documentID, string storeID) {
            return base.Channel.GetCheckOutState(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Async form that yields the enum value itself.
        /// </summary>
        public System.Threading.Tasks.Task<CheckOutStateEnum> GetCheckOutStateAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.GetCheckOutStateAsync(userGuid, documentID, storeID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckPropertiesResponse KXWebService40Soap.CheckProperties(CheckPropertiesRequest request) {
            return base.Channel.CheckProperties(request);
        }
        
        /// <summary>
        /// Sends the properties to check with the two cultures and returns one
        /// SDocumentPropertyChecked array from the response. Nothing here relates the output
        /// entries to the input entries.
        /// </summary>
        public SDocumentPropertyChecked[] CheckProperties(string userGuid, SDocumentProperty[] docPropertiesToCheck, string currentCulture, string currentUICulture) {
            CheckPropertiesRequest inValue = new CheckPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.docPropertiesToCheck = docPropertiesToCheck;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            CheckPropertiesResponse retVal = ((KXWebService40Soap)(this)).CheckProperties(inValue);
            // Only the checked-property array is returned.
            return retVal.CheckPropertiesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckPropertiesResponse> KXWebService40Soap.CheckPropertiesAsync(CheckPropertiesRequest request) {
            return base.Channel.CheckPropertiesAsync(request);
        }
        
        /// <summary>
        /// The caller reads CheckPropertiesResult from the completed response.
        /// </summary>
        public System.Threading.Tasks.Task<CheckPropertiesResponse> CheckPropertiesAsync(string userGuid, SDocumentProperty[] docPropertiesToCheck, string currentCulture, string currentUICulture) {
            CheckPropertiesRequest inValue = new CheckPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.docPropertiesToCheck = docPropertiesToCheck;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).CheckPropertiesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchJSONResponse KXWebService40Soap.SearchJSON(SearchJSONRequest request) {
            return base.Channel.SearchJSON(request);
        }
        
        /// <summary>
        /// Takes the same twelve inputs as Search, but resumePoint is a plain input and there is no
        /// hasMore output. The single SSearchResult from the response is all the caller gets back.
        /// </summary>
        public SSearchResult SearchJSON(string userGuid, string formatLanguage, string schemaLanguage, string uiLanguage, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string[] listProperties, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, int pageSize, bool useWildCard, string resumePoint) {
            SearchJSONRequest inValue = new SearchJSONRequest();
            inValue.userGuid = userGuid;
            inValue.formatLanguage = formatLanguage;
            inValue.schemaLanguage = schemaLanguage;
            inValue.uiLanguage = uiLanguage;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.listProperties = listProperties;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.pageSize = pageSize;
            inValue.useWildCard = useWildCard;
            inValue.resumePoint = resumePoint;
            // The call goes through the interface to the explicit SearchJSON above.
            SearchJSONResponse retVal = ((KXWebService40Soap)(this)).SearchJSON(inValue);
            return retVal.SearchJSONResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SearchJSONResponse> KXWebService40Soap.SearchJSONAsync(SearchJSONRequest request) {
            return base.Channel.SearchJSONAsync(request);
        }
        
        /// <summary>
        /// Mirrors the blocking packing; the task yields SearchJSONResponse, and the caller reads
        /// SearchJSONResult from it.
        /// </summary>
        public System.Threading.Tasks.Task<SearchJSONResponse> SearchJSONAsync(string userGuid, string formatLanguage, string schemaLanguage, string uiLanguage, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string[] listProperties, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, int pageSize, bool useWildCard, string resumePoint) {
            SearchJSONRequest inValue = new SearchJSONRequest();
            inValue.userGuid = userGuid;
            inValue.formatLanguage = formatLanguage;
            inValue.schemaLanguage = schemaLanguage;
            inValue.uiLanguage = uiLanguage;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.listProperties = listProperties;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.pageSize = pageSize;
            inValue.useWildCard = useWildCard;
            inValue.resumePoint = resumePoint;
            return ((KXWebService40Soap)(this)).SearchJSONAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResponse KXWebService40Soap.Search(SearchRequest request) {
            return base.Channel.Search(request);
        }
        
        /// <summary>
        /// Runs one page of a search limited by pageSize. resumePoint is sent in and replaced by
        /// the value the response returns, and hasMore is copied out. A loop that keeps calling
        /// Search with the same resumePoint variable therefore sends back the value from the
        /// previous response.
        /// </summary>
        public SDocument[] Search(string userGuid, string formatLanguage, string schemaLanguage, string uiLanguage, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string[] listProperties, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, int pageSize, bool useWildCard, ref string resumePoint, out bool hasMore) {
            SearchRequest inValue = new SearchRequest();
            inValue.userGuid = userGuid;
            inValue.formatLanguage = formatLanguage;
            inValue.schemaLanguage = schemaLanguage;
            inValue.uiLanguage = uiLanguage;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.listProperties = listProperties;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.pageSize = pageSize;
            inValue.useWildCard = useWildCard;
            // The caller's current resumePoint is what the service receives, so whatever the
            // variable holds on the first call is sent as is.
            inValue.resumePoint = resumePoint;
            SearchResponse retVal = ((KXWebService40Soap)(this)).Search(inValue);
            // resumePoint is overwritten only after a successful call; if the call throws, the
            // caller's variable is left unchanged.
            resumePoint = retVal.resumePoint;
            // hasMore is taken from the response and is not derived locally from the page size or
            // the result count.
            hasMore = retVal.hasMore;
            return retVal.SearchResult;
        }
        
        /// <summary>
        /// Public request-taking async form with no flat overload. The caller builds the
        /// SearchRequest, including resumePoint, and reads resumePoint and hasMore from the
        /// SearchResponse.
        /// </summary>
        public System.Threading.Tasks.Task<SearchResponse> SearchAsync(SearchRequest request) {
            return base.Channel.SearchAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAutoSuggestResponse KXWebService40Soap.GetAutoSuggest(GetAutoSuggestRequest request) {
            return base.Channel.GetAutoSuggest(request);
        }
        
        /// <summary>
        /// Uses the search filters without any paging or list properties and returns the string
        /// array from the response.
        /// </summary>
        public string[] GetAutoSuggest(string userGuid, string currentCulture, string currentUICulture, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, bool useWildCard) {
            GetAutoSuggestRequest inValue = new GetAutoSuggestRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.useWildCard = useWildCard;
            GetAutoSuggestResponse retVal = ((KXWebService40Soap)(this)).GetAutoSuggest(inValue);
            // Returns the suggestion array as the response holds it.
            return retVal.GetAutoSuggestResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAutoSuggestResponse> KXWebService40Soap.GetAutoSuggestAsync(GetAutoSuggestRequest request) {
            return base.Channel.GetAutoSuggestAsync(request);
        }
        
        /// <summary>
        /// The caller reads GetAutoSuggestResult from the completed response.
        /// </summary>
        public System.Threading.Tasks.Task<GetAutoSuggestResponse> GetAutoSuggestAsync(string userGuid, string currentCulture, string currentUICulture, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, bool useWildCard) {
            GetAutoSuggestRequest inValue = new GetAutoSuggestRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.useWildCard = useWildCard;
            return ((KXWebService40Soap)(this)).GetAutoSuggestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchCountResponse KXWebService40Soap.SearchCount(SearchCountRequest request) {
            return base.Channel.SearchCount(request);
        }
        
        /// <summary>
        /// Accepts the same filters as Search but has no listProperties, pageSize or resumePoint.
        /// It returns only the int count from the response.
        /// </summary>
        public int SearchCount(string userGuid, string formatLanguage, string schemaLanguage, string uiLanguage, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, bool useWildCard) {
            SearchCountRequest inValue = new SearchCountRequest();
            inValue.userGuid = userGuid;
            inValue.formatLanguage = formatLanguage;
            inValue.schemaLanguage = schemaLanguage;
            inValue.uiLanguage = uiLanguage;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.useWildCard = useWildCard;
            SearchCountResponse retVal = ((KXWebService40Soap)(this)).SearchCount(inValue);
            // The count is returned directly; no range check is applied.
            return retVal.SearchCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SearchCountResponse> KXWebService40Soap.SearchCountAsync(SearchCountRequest request) {
            return base.Channel.SearchCountAsync(request);
        }
        
        /// <summary>
        /// The task yields SearchCountResponse, and the caller reads SearchCountResult from it.
        /// </summary>
        public System.Threading.Tasks.Task<SearchCountResponse> SearchCountAsync(string userGuid, string formatLanguage, string schemaLanguage, string uiLanguage, SSearchCondition[] searchConditions, SInfoStore[] searchStores, string fullTextSearchWords, FulltextWordRelations fullTextSearchWordRelation, bool useWildCard) {
            SearchCountRequest inValue = new SearchCountRequest();
            inValue.userGuid = userGuid;
            inValue.formatLanguage = formatLanguage;
            inValue.schemaLanguage = schemaLanguage;
            inValue.uiLanguage = uiLanguage;
            inValue.searchConditions = searchConditions;
            inValue.searchStores = searchStores;
            inValue.fullTextSearchWords = fullTextSearchWords;
            inValue.fullTextSearchWordRelation = fullTextSearchWordRelation;
            inValue.useWildCard = useWildCard;
            return ((KXWebService40Soap)(this)).SearchCountAsync(inValue);
        }
        
        /// <summary>
        /// Passes folderPath and the cultures flat to the channel and returns its SFolderData.
        /// </summary>
        public SFolderData GetFolderData(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            return base.Channel.GetFolderData(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Async form yielding SFolderData directly.
        /// </summary>
        public System.Threading.Tasks.Task<SFolderData> GetFolderDataAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            return base.Channel.GetFolderDataAsync(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Forwards pathToTranslate with a sourceCulture and a targetCulture and returns the
        /// translated string from the channel.
        /// </summary>
        public string TranslateFolderPath(string userGuid, string pathToTranslate, string sourceCulture, string targetCulture) {
            return base.Channel.TranslateFolderPath(userGuid, pathToTranslate, sourceCulture, targetCulture);
        }
        
        /// <summary>
        /// Returns the channel's Task&lt;string&gt; unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<string> TranslateFolderPathAsync(string userGuid, string pathToTranslate, string sourceCulture, string targetCulture) {
            return base.Channel.TranslateFolderPathAsync(userGuid, pathToTranslate, sourceCulture, targetCulture);
        }
        
        /// <summary>
        /// Forwards the new number flat. The method is void, so a failure surfaces only as an
        /// exception.
        /// </summary>
        public void ChangeMobileNumber(string userGuid, string mobileNumber) {
            base.Channel.ChangeMobileNumber(userGuid, mobileNumber);
        }
        
        /// <summary>
        /// Returns the channel's Task directly.
        /// </summary>
        public System.Threading.Tasks.Task ChangeMobileNumberAsync(string userGuid, string mobileNumber) {
            return base.Channel.ChangeMobileNumberAsync(userGuid, mobileNumber);
        }
        
        /// <summary>
        /// Passes oldPassword and newPassword to the channel unchanged and returns its boolean
        /// directly.
        /// </summary>
        public bool ChangePassword(string userGuid, string oldPassword, string newPassword) {
            return base.Channel.ChangePassword(userGuid, oldPassword, newPassword);
        }
        
        /// <summary>
        /// Async form yielding that boolean.
        /// </summary>
        public System.Threading.Tasks.Task<bool> ChangePasswordAsync(string userGuid, string oldPassword, string newPassword) {
            return base.Channel.ChangePasswordAsync(userGuid, oldPassword, newPassword);
        }
        
        /// <summary>
        /// Takes both the caller's userGuid and a separate userID, plus cultures, and returns the
        /// channel's boolean.
        /// </summary>
        public bool ChangePasswordForUserID(string userGuid, string userID, string newPassword, string currentCulture, string currentUICulture) {
            return base.Channel.ChangePasswordForUserID(userGuid, userID, newPassword, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Async form returning Task&lt;bool&gt; from the channel.
        /// </summary>
        public System.Threading.Tasks.Task<bool> ChangePasswordForUserIDAsync(string userGuid, string userID, string newPassword, string currentCulture, string currentUICulture) {
            return base.Channel.ChangePasswordForUserIDAsync(userGuid, userID, newPassword, currentCulture, currentUICulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllSearchFolderDataResponse KXWebService40Soap.GetAllSearchFolderData(GetAllSearchFolderDataRequest request) {
            return base.Channel.GetAllSearchFolderData(request);
        }
        
        /// <summary>
        /// Wraps folderPath and the cultures in a request and returns the SSearchFolderData array
        /// from the response.
        /// </summary>
        public SSearchFolderData[] GetAllSearchFolderData(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            GetAllSearchFolderDataRequest inValue = new GetAllSearchFolderDataRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllSearchFolderDataResponse retVal = ((KXWebService40Soap)(this)).GetAllSearchFolderData(inValue);
            return retVal.GetAllSearchFolderDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSearchFolderDataResponse> KXWebService40Soap.GetAllSearchFolderDataAsync(GetAllSearchFolderDataRequest request) {
            return base.Channel.GetAllSearchFolderDataAsync(request);
        }
        
        /// <summary>
        /// The caller reads GetAllSearchFolderDataResult from the completed response.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllSearchFolderDataResponse> GetAllSearchFolderDataAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            GetAllSearchFolderDataRequest inValue = new GetAllSearchFolderDataRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllSearchFolderDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllFolderInfoResponse KXWebService40Soap.GetAllFolderInfo(GetAllFolderInfoRequest request) {
            return base.Channel.GetAllFolderInfo(request);
        }
    }
}
