/*
 * Wraps calls to a SOAP document service in a WCF ClientBase client. Each operation is reachable
 * as a thin pass-through to base.Channel, and many also have a public overload that takes loose
 * arguments. Those overloads build a request message object field by field, call the matching
 * explicit interface member through a cast of this to KXWebService40Soap, and then unwrap the
 * result and any out values from the response message. The explicit members are hidden from editor
 * completion by EditorBrowsableState.Advanced, and the channel is the one piece of state every
 * call shares. Operations without request messages pass plain parameters straight to the channel.
 */
namespace JalraRex.Priterel4 {
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<JalraRex.Priterel4.KXWebService40Soap>, JalraRex.Priterel4.KXWebService40Soap {

        /// <summary>
        /// Explicit interface member for the JSON save. It hands the request message unchanged to
        /// base.Channel and returns the channel's pending Task. It is reached through the interface
        /// cast in the overload below, not by name on the client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.SaveFileWithTransactionJSONResponse> JalraRex.Priterel4.KXWebService40Soap.SaveFileWithTransactionJSONAsync(JalraRex.Priterel4.SaveFileWithTransactionJSONRequest request) {
            return base.Channel.SaveFileWithTransactionJSONAsync(request);
        }
        
        /// <summary>
        /// Copies each of the twelve arguments into a new SaveFileWithTransactionJSONRequest and
        /// returns the Task of the whole response message, so callers read results from the awaited
        /// response object. No synchronous counterpart is offered in this class. Values are
        /// assigned as given: null or empty strings are not checked before sending.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SaveFileWithTransactionJSONResponse> SaveFileWithTransactionJSONAsync(string userGuid, string transactionID, string importTemplateName, JalraRex.Priterel4.SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, JalraRex.Priterel4.SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            // A fresh request object per call means no message state is carried between calls on
            // the same client.
            JalraRex.Priterel4.SaveFileWithTransactionJSONRequest inValue = new JalraRex.Priterel4.SaveFileWithTransactionJSONRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            inValue.importTemplateName = importTemplateName;
            inValue.document = document;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            inValue.signatures = signatures;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.storeID = storeID;
            // The cast is what reaches the explicit implementation above. The class has no public
            // member taking this request type, so an uncast call with inValue would not bind to
            // it.
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).SaveFileWithTransactionJSONAsync(inValue);
        }
        
        /// <summary>
        /// Explicit synchronous member. It forwards the request message to the channel and waits
        /// for the response message. Faults and communication errors from the channel reach the
        /// caller as exceptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredResponse JalraRex.Priterel4.KXWebService40Soap.SaveFileWithTransactionIgnoreIsRequired(JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredRequest request) {
            return base.Channel.SaveFileWithTransactionIgnoreIsRequired(request);
        }
        
        /// <summary>
        /// Packs the same fields as SaveFileWithTransaction plus the ignoreIsRequired flag, which
        /// this client sends unchanged and does nothing else with. It returns the operation's
        /// string result and hands back the service-supplied newStoreID through the out parameter.
        /// </summary>
        public string SaveFileWithTransactionIgnoreIsRequired(string userGuid, string transactionID, string importTemplateName, bool ignoreIsRequired, JalraRex.Priterel4.SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, JalraRex.Priterel4.SSignature[] signatures, string currentCulture, string currentUICulture, string storeID, out string newStoreID) {
            JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredRequest inValue = new JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            inValue.importTemplateName = importTemplateName;
            inValue.ignoreIsRequired = ignoreIsRequired;
            inValue.document = document;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            inValue.signatures = signatures;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.storeID = storeID;
            // Dispatch goes through the interface cast to the explicit member, which is the only
            // path from this overload to the channel.
            JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).SaveFileWithTransactionIgnoreIsRequired(inValue);
            // The out value is assigned only after the call returns. If the channel throws, the
            // exception leaves the method before newStoreID is reached.
            newStoreID = retVal.newStoreID;
            return retVal.SaveFileWithTransactionIgnoreIsRequiredResult;
        }
        
        /// <summary>
        /// The async form takes a prepared request message. The Task completes with the full
        /// response, from which the caller reads both SaveFileWithTransactionIgnoreIsRequiredResult
        /// and newStoreID.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredResponse> SaveFileWithTransactionIgnoreIsRequiredAsync(JalraRex.Priterel4.SaveFileWithTransactionIgnoreIsRequiredRequest request) {
            return base.Channel.SaveFileWithTransactionIgnoreIsRequiredAsync(request);
        }
        
        /// <summary>
        /// Explicit synchronous save. It passes the request to base.Channel and returns the
        /// response message as received.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.SaveFileWithTransactionResponse JalraRex.Priterel4.KXWebService40Soap.SaveFileWithTransaction(JalraRex.Priterel4.SaveFileWithTransactionRequest request) {
            return base.Channel.SaveFileWithTransaction(request);
        }
        
        /// <summary>
        /// Builds a SaveFileWithTransactionRequest from the same twelve fields as the JSON variant
        /// and sends it. It then splits the response into the string result, which is returned, and
        /// newStoreID, which goes to the out parameter. For example, a caller passing storeID "A"
        /// gets back whatever store identifier the response holds; this method does not compare it
        /// with "A".
        /// </summary>
        public string SaveFileWithTransaction(string userGuid, string transactionID, string importTemplateName, JalraRex.Priterel4.SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, JalraRex.Priterel4.SSignature[] signatures, string currentCulture, string currentUICulture, string storeID, out string newStoreID) {
            JalraRex.Priterel4.SaveFileWithTransactionRequest inValue = new JalraRex.Priterel4.SaveFileWithTransactionRequest();
            inValue.userGuid = userGuid;
            inValue.transactionID = transactionID;
            inValue.importTemplateName = importTemplateName;
            inValue.document = document;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            inValue.signatures = signatures;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.storeID = storeID;
            // Calls the explicit member through the interface; without the cast the request-typed
            // call would not resolve on this class.
            JalraRex.Priterel4.SaveFileWithTransactionResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).SaveFileWithTransaction(inValue);
            newStoreID = retVal.newStoreID;
            return retVal.SaveFileWithTransactionResult;
        }
        
        /// <summary>
        /// Async save taking the prepared request. The awaited response carries both
        /// SaveFileWithTransactionResult and newStoreID, since neither is unwrapped here.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SaveFileWithTransactionResponse> SaveFileWithTransactionAsync(JalraRex.Priterel4.SaveFileWithTransactionRequest request) {
            return base.Channel.SaveFileWithTransactionAsync(request);
        }
        
        /// <summary>
        /// Operation without a request message: the three arguments go straight to the channel and
        /// nothing comes back. An error can surface only as an exception.
        /// </summary>
        public void SaveLastImportTemplateForUser(string userGuid, string importTemplate, string schemaCulture) {
            base.Channel.SaveLastImportTemplateForUser(userGuid, importTemplate, schemaCulture);
        }
        
        /// <summary>
        /// Task-based twin of the method above. The Task carries no value and completes when the
        /// channel call finishes or faults.
        /// </summary>
        public System.Threading.Tasks.Task SaveLastImportTemplateForUserAsync(string userGuid, string importTemplate, string schemaCulture) {
            return base.Channel.SaveLastImportTemplateForUserAsync(userGuid, importTemplate, schemaCulture);
        }
        
        /// <summary>
        /// Explicit member for the property type template lookup. It forwards the request message
        /// untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetPropertyTypeTemplatesResponse JalraRex.Priterel4.KXWebService40Soap.GetPropertyTypeTemplates(JalraRex.Priterel4.GetPropertyTypeTemplatesRequest request) {
            return base.Channel.GetPropertyTypeTemplates(request);
        }
        
        /// <summary>
        /// Wraps the user and culture arguments into a request and calls the explicit member. It
        /// returns only the GetPropertyTypeTemplatesResult array from the response; whether that
        /// array is null or empty depends on what the channel deserializes.
        /// </summary>
        public JalraRex.Priterel4.SPropertyTypeTemplate[] GetPropertyTypeTemplates(string userGuid, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetPropertyTypeTemplatesRequest inValue = new JalraRex.Priterel4.GetPropertyTypeTemplatesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The response object is kept in retVal so the single result field can be read from it
            // on the next line.
            JalraRex.Priterel4.GetPropertyTypeTemplatesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetPropertyTypeTemplates(inValue);
            return retVal.GetPropertyTypeTemplatesResult;
        }
        
        /// <summary>
        /// Explicit async member. It returns the channel's Task without awaiting it, so nothing
        /// runs on this side after the call is issued.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetPropertyTypeTemplatesResponse> JalraRex.Priterel4.KXWebService40Soap.GetPropertyTypeTemplatesAsync(JalraRex.Priterel4.GetPropertyTypeTemplatesRequest request) {
            return base.Channel.GetPropertyTypeTemplatesAsync(request);
        }
        
        /// <summary>
        /// Builds the same three-field request as the synchronous overload but returns the Task of
        /// the response message. Unwrapping the template array is left to the caller.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetPropertyTypeTemplatesResponse> GetPropertyTypeTemplatesAsync(string userGuid, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetPropertyTypeTemplatesRequest inValue = new JalraRex.Priterel4.GetPropertyTypeTemplatesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetPropertyTypeTemplatesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the signature profile lookup; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetSignatureProfilesResponse JalraRex.Priterel4.KXWebService40Soap.GetSignatureProfiles(JalraRex.Priterel4.GetSignatureProfilesRequest request) {
            return base.Channel.GetSignatureProfiles(request);
        }
        
        /// <summary>
        /// Packs the user, both cultures and the SignatureProfileDomain value into the request and
        /// returns the profile array taken from the response. The enum value is sent unchanged.
        /// </summary>
        public JalraRex.Priterel4.SSignatureProfile[] GetSignatureProfiles(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SignatureProfileDomain signatureProfileDomain) {
            JalraRex.Priterel4.GetSignatureProfilesRequest inValue = new JalraRex.Priterel4.GetSignatureProfilesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.signatureProfileDomain = signatureProfileDomain;
            JalraRex.Priterel4.GetSignatureProfilesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSignatureProfiles(inValue);
            return retVal.GetSignatureProfilesResult;
        }
        
        /// <summary>
        /// Explicit async form. It returns the channel Task directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetSignatureProfilesResponse> JalraRex.Priterel4.KXWebService40Soap.GetSignatureProfilesAsync(JalraRex.Priterel4.GetSignatureProfilesRequest request) {
            return base.Channel.GetSignatureProfilesAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of the overload above, with identical field assignments. It returns
        /// the Task of the response message instead of the array.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetSignatureProfilesResponse> GetSignatureProfilesAsync(string userGuid, string currentCulture, string currentUICulture, JalraRex.Priterel4.SignatureProfileDomain signatureProfileDomain) {
            JalraRex.Priterel4.GetSignatureProfilesRequest inValue = new JalraRex.Priterel4.GetSignatureProfilesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.signatureProfileDomain = signatureProfileDomain;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSignatureProfilesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit synchronous import template lookup; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAllImportTemplatesResponse JalraRex.Priterel4.KXWebService40Soap.GetAllImportTemplates(JalraRex.Priterel4.GetAllImportTemplatesRequest request) {
            return base.Channel.GetAllImportTemplates(request);
        }
        
        /// <summary>
        /// Sends the forImport flag with the user and culture values. It returns the template array
        /// and reports importTemplateRequired through the out parameter; both come from the same
        /// response object, so they describe one reply.
        /// </summary>
        public JalraRex.Priterel4.SImportTemplate[] GetAllImportTemplates(string userGuid, string currentCulture, string currentUICulture, bool forImport, out bool importTemplateRequired) {
            JalraRex.Priterel4.GetAllImportTemplatesRequest inValue = new JalraRex.Priterel4.GetAllImportTemplatesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.forImport = forImport;
            JalraRex.Priterel4.GetAllImportTemplatesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllImportTemplates(inValue);
            // Assigned from retVal before the return. A channel exception therefore leaves
            // importTemplateRequired unassigned for the caller along with the array.
            importTemplateRequired = retVal.importTemplateRequired;
            return retVal.GetAllImportTemplatesResult;
        }
        
        /// <summary>
        /// Async variant offered only with the request message. The array and
        /// importTemplateRequired are both read from the response that the Task yields.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllImportTemplatesResponse> GetAllImportTemplatesAsync(JalraRex.Priterel4.GetAllImportTemplatesRequest request) {
            return base.Channel.GetAllImportTemplatesAsync(request);
        }
        
        /// <summary>
        /// Operation without a request message: userGuid goes directly to the channel, and the
        /// SImportSettings it produces is returned as-is.
        /// </summary>
        public JalraRex.Priterel4.SImportSettings GetImportSettings(string userGuid) {
            return base.Channel.GetImportSettings(userGuid);
        }
        
        /// <summary>
        /// Task form of GetImportSettings. It completes with the settings object the channel
        /// produces.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SImportSettings> GetImportSettingsAsync(string userGuid) {
            return base.Channel.GetImportSettingsAsync(userGuid);
        }
        
        /// <summary>
        /// Passes the settings object and schemaCulture straight through and returns nothing. The
        /// settings reference is handed to the channel for serialization.
        /// </summary>
        public void SaveProcessSettings(string userGuid, JalraRex.Priterel4.SProcessSettings settings, string schemaCulture) {
            base.Channel.SaveProcessSettings(userGuid, settings, schemaCulture);
        }
        
        /// <summary>
        /// Task-based twin of SaveProcessSettings, with the same arguments in the same order.
        /// </summary>
        public System.Threading.Tasks.Task SaveProcessSettingsAsync(string userGuid, JalraRex.Priterel4.SProcessSettings settings, string schemaCulture) {
            return base.Channel.SaveProcessSettingsAsync(userGuid, settings, schemaCulture);
        }
        
        /// <summary>
        /// Reads process settings for a user directly from the channel. The save call names its
        /// culture argument schemaCulture, while this one uses schemaLanguage; both are plain
        /// strings passed unchanged.
        /// </summary>
        public JalraRex.Priterel4.SProcessSettings GetProcessSettings(string userGuid, string schemaLanguage) {
            return base.Channel.GetProcessSettings(userGuid, schemaLanguage);
        }
        
        /// <summary>
        /// Task-based twin of GetProcessSettings.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SProcessSettings> GetProcessSettingsAsync(string userGuid, string schemaLanguage) {
            return base.Channel.GetProcessSettingsAsync(userGuid, schemaLanguage);
        }
        
        /// <summary>
        /// Explicit member for the limited possible-values lookup; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetPossibleValuesLimitedResponse JalraRex.Priterel4.KXWebService40Soap.GetPossibleValuesLimited(JalraRex.Priterel4.GetPossibleValuesLimitedRequest request) {
            return base.Channel.GetPossibleValuesLimited(request);
        }
        
        /// <summary>
        /// Copies the search term and maxReturnValues into the request along with the property and
        /// culture values, then returns the filler array from the response. The limit is sent as
        /// given, with no check on this side, so for example 0 or -5 reaches the service unchanged.
        /// </summary>
        public JalraRex.Priterel4.SPropertyFiller[] GetPossibleValuesLimited(string userGuid, string propertyID, string searchValue, int maxReturnValues, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetPossibleValuesLimitedRequest inValue = new JalraRex.Priterel4.GetPossibleValuesLimitedRequest();
            inValue.userGuid = userGuid;
            inValue.propertyID = propertyID;
            inValue.searchValue = searchValue;
            inValue.maxReturnValues = maxReturnValues;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // The result array is taken from the response object, not returned by the channel
            // directly.
            JalraRex.Priterel4.GetPossibleValuesLimitedResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetPossibleValuesLimited(inValue);
            return retVal.GetPossibleValuesLimitedResult;
        }
        
        /// <summary>
        /// Explicit async member returning the channel Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetPossibleValuesLimitedResponse> JalraRex.Priterel4.KXWebService40Soap.GetPossibleValuesLimitedAsync(JalraRex.Priterel4.GetPossibleValuesLimitedRequest request) {
            return base.Channel.GetPossibleValuesLimitedAsync(request);
        }
        
        /// <summary>
        /// Same six-field request as the synchronous overload. It returns the Task of the response
        /// message.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetPossibleValuesLimitedResponse> GetPossibleValuesLimitedAsync(string userGuid, string propertyID, string searchValue, int maxReturnValues, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.GetPossibleValuesLimitedRequest inValue = new JalraRex.Priterel4.GetPossibleValuesLimitedRequest();
            inValue.userGuid = userGuid;
            inValue.propertyID = propertyID;
            inValue.searchValue = searchValue;
            inValue.maxReturnValues = maxReturnValues;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetPossibleValuesLimitedAsync(inValue);
        }
        
        /// <summary>
        /// Operation without a request message: all seven arguments, including maxReturnValues, are
        /// forwarded positionally to the channel. The string array it returns is passed back
        /// unchanged.
        /// </summary>
        public string[] GetValueProposals(string userGuid, string propertyID, string propertyName, string searchValue, int maxReturnValues, string currentCulture, string currentUICulture) {
            return base.Channel.GetValueProposals(userGuid, propertyID, propertyName, searchValue, maxReturnValues, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Task-based form of GetValueProposals with the same argument order, so a swap of
        /// propertyID and propertyName here would go unnoticed by the compiler.
        /// </summary>
        public System.Threading.Tasks.Task<string[]> GetValueProposalsAsync(string userGuid, string propertyID, string propertyName, string searchValue, int maxReturnValues, string currentCulture, string currentUICulture) {
            return base.Channel.GetValueProposalsAsync(userGuid, propertyID, propertyName, searchValue, maxReturnValues, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Explicit member for the process update. It forwards the request and returns the response
        /// message, which the public overload below discards.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.UpdateProcessResponse JalraRex.Priterel4.KXWebService40Soap.UpdateProcess(JalraRex.Priterel4.UpdateProcessRequest request) {
            return base.Channel.UpdateProcess(request);
        }
        
        /// <summary>
        /// Fills an UpdateProcessRequest with thirteen values, from recipient IDs and comments to
        /// the raw pluginStream bytes, and sends it. The response carries nothing this overload
        /// uses, so success shows only as the absence of an exception. Arrays and the byte buffer
        /// go into the request by reference, so the request holds the caller's own arrays, not
        /// copies.
        /// </summary>
        public void UpdateProcess(string userGuid, string processID, string protectionDomainID, string[] recipientIDs, JalraRex.Priterel4.SComment[] processComments, string processDueDate, string priority, string taskReminder, string taskDueDate, JalraRex.Priterel4.SComment[] taskComments, JalraRex.Priterel4.SDocumentProperty[] properties, JalraRex.Priterel4.SCustomProperty[] customProperties, byte[] pluginStream) {
            JalraRex.Priterel4.UpdateProcessRequest inValue = new JalraRex.Priterel4.UpdateProcessRequest();
            inValue.userGuid = userGuid;
            inValue.processID = processID;
            inValue.protectionDomainID = protectionDomainID;
            inValue.recipientIDs = recipientIDs;
            inValue.processComments = processComments;
            inValue.processDueDate = processDueDate;
            inValue.priority = priority;
            inValue.taskReminder = taskReminder;
            inValue.taskDueDate = taskDueDate;
            inValue.taskComments = taskComments;
            inValue.properties = properties;
            inValue.customProperties = customProperties;
            inValue.pluginStream = pluginStream;
            ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateProcess(inValue);
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateProcessResponse> JalraRex.Priterel4.KXWebService40Soap.UpdateProcessAsync(JalraRex.Priterel4.UpdateProcessRequest request) {
            return base.Channel.UpdateProcessAsync(request);
        }
        
        /// <summary>
        /// Async counterpart with the same thirteen assignments. It returns the Task of the
        /// response message so the caller can await completion or observe a fault.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateProcessResponse> UpdateProcessAsync(string userGuid, string processID, string protectionDomainID, string[] recipientIDs, JalraRex.Priterel4.SComment[] processComments, string processDueDate, string priority, string taskReminder, string taskDueDate, JalraRex.Priterel4.SComment[] taskComments, JalraRex.Priterel4.SDocumentProperty[] properties, JalraRex.Priterel4.SCustomProperty[] customProperties, byte[] pluginStream) {
            JalraRex.Priterel4.UpdateProcessRequest inValue = new JalraRex.Priterel4.UpdateProcessRequest();
            inValue.userGuid = userGuid;
            inValue.processID = processID;
            inValue.protectionDomainID = protectionDomainID;
            inValue.recipientIDs = recipientIDs;
            inValue.processComments = processComments;
            inValue.processDueDate = processDueDate;
            inValue.priority = priority;
            inValue.taskReminder = taskReminder;
            inValue.taskDueDate = taskDueDate;
            inValue.taskComments = taskComments;
            inValue.properties = properties;
            inValue.customProperties = customProperties;
            inValue.pluginStream = pluginStream;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateProcessAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the extended process update; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.UpdateProcessExtResponse JalraRex.Priterel4.KXWebService40Soap.UpdateProcessExt(JalraRex.Priterel4.UpdateProcessExtRequest request) {
            return base.Channel.UpdateProcessExt(request);
        }
        
        /// <summary>
        /// Same as UpdateProcess plus formatCulture and schemaCulture, fifteen fields in all; those
        /// two strings are the only difference in what is sent. Like UpdateProcess, it discards the
        /// response and returns nothing.
        /// </summary>
        public void UpdateProcessExt(string userGuid, string processID, string protectionDomainID, string[] recipientIDs, JalraRex.Priterel4.SComment[] processComments, string processDueDate, string priority, string taskReminder, string taskDueDate, JalraRex.Priterel4.SComment[] taskComments, JalraRex.Priterel4.SDocumentProperty[] properties, JalraRex.Priterel4.SCustomProperty[] customProperties, byte[] pluginStream, string formatCulture, string schemaCulture) {
            JalraRex.Priterel4.UpdateProcessExtRequest inValue = new JalraRex.Priterel4.UpdateProcessExtRequest();
            inValue.userGuid = userGuid;
            inValue.processID = processID;
            inValue.protectionDomainID = protectionDomainID;
            inValue.recipientIDs = recipientIDs;
            inValue.processComments = processComments;
            inValue.processDueDate = processDueDate;
            inValue.priority = priority;
            inValue.taskReminder = taskReminder;
            inValue.taskDueDate = taskDueDate;
            inValue.taskComments = taskComments;
            inValue.properties = properties;
            inValue.customProperties = customProperties;
            inValue.pluginStream = pluginStream;
            inValue.formatCulture = formatCulture;
            inValue.schemaCulture = schemaCulture;
            ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateProcessExt(inValue);
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateProcessExtResponse> JalraRex.Priterel4.KXWebService40Soap.UpdateProcessExtAsync(JalraRex.Priterel4.UpdateProcessExtRequest request) {
            return base.Channel.UpdateProcessExtAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of UpdateProcessExt with the same fifteen assignments.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateProcessExtResponse> UpdateProcessExtAsync(string userGuid, string processID, string protectionDomainID, string[] recipientIDs, JalraRex.Priterel4.SComment[] processComments, string processDueDate, string priority, string taskReminder, string taskDueDate, JalraRex.Priterel4.SComment[] taskComments, JalraRex.Priterel4.SDocumentProperty[] properties, JalraRex.Priterel4.SCustomProperty[] customProperties, byte[] pluginStream, string formatCulture, string schemaCulture) {
            JalraRex.Priterel4.UpdateProcessExtRequest inValue = new JalraRex.Priterel4.UpdateProcessExtRequest();
            inValue.userGuid = userGuid;
            inValue.processID = processID;
            inValue.protectionDomainID = protectionDomainID;
            inValue.recipientIDs = recipientIDs;
            inValue.processComments = processComments;
            inValue.processDueDate = processDueDate;
            inValue.priority = priority;
            inValue.taskReminder = taskReminder;
            inValue.taskDueDate = taskDueDate;
            inValue.taskComments = taskComments;
            inValue.properties = properties;
            inValue.customProperties = customProperties;
            inValue.pluginStream = pluginStream;
            inValue.formatCulture = formatCulture;
            inValue.schemaCulture = schemaCulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateProcessExtAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for document property updates; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.UpdateDocumentPropertiesResponse JalraRex.Priterel4.KXWebService40Soap.UpdateDocumentProperties(JalraRex.Priterel4.UpdateDocumentPropertiesRequest request) {
            return base.Channel.UpdateDocumentProperties(request);
        }
        
        /// <summary>
        /// Sends the property updates, with folders, protection domain, life cycle and start date,
        /// for one document in one store. It returns the bool from the response; a false result
        /// comes back as a value and is not turned into an exception here.
        /// </summary>
        public bool UpdateDocumentProperties(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, JalraRex.Priterel4.SDocumentPropertyUpdate[] docProperties, string[] folders, string protectionDomain, string lifeCycle, string startDate) {
            JalraRex.Priterel4.UpdateDocumentPropertiesRequest inValue = new JalraRex.Priterel4.UpdateDocumentPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.docProperties = docProperties;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            // The cast routes the call through the explicit member, which is where the channel is
            // invoked.
            JalraRex.Priterel4.UpdateDocumentPropertiesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateDocumentProperties(inValue);
            return retVal.UpdateDocumentPropertiesResult;
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateDocumentPropertiesResponse> JalraRex.Priterel4.KXWebService40Soap.UpdateDocumentPropertiesAsync(JalraRex.Priterel4.UpdateDocumentPropertiesRequest request) {
            return base.Channel.UpdateDocumentPropertiesAsync(request);
        }
        
        /// <summary>
        /// Same ten-field request as the synchronous overload. It returns the response Task, whose
        /// UpdateDocumentPropertiesResult holds the bool.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.UpdateDocumentPropertiesResponse> UpdateDocumentPropertiesAsync(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, JalraRex.Priterel4.SDocumentPropertyUpdate[] docProperties, string[] folders, string protectionDomain, string lifeCycle, string startDate) {
            JalraRex.Priterel4.UpdateDocumentPropertiesRequest inValue = new JalraRex.Priterel4.UpdateDocumentPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.docProperties = docProperties;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).UpdateDocumentPropertiesAsync(inValue);
        }
        
        /// <summary>
        /// Operation without a request message that takes only a culture string, with no user
        /// identifier. It returns the relation array from the channel.
        /// </summary>
        public JalraRex.Priterel4.RelationObject[] GetAllRelations(string currentCulture) {
            return base.Channel.GetAllRelations(currentCulture);
        }
        
        /// <summary>
        /// Task form of GetAllRelations.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.RelationObject[]> GetAllRelationsAsync(string currentCulture) {
            return base.Channel.GetAllRelationsAsync(currentCulture);
        }
        
        /// <summary>
        /// Same shape as GetAllRelations but returns OperationObjectExt records.
        /// </summary>
        public JalraRex.Priterel4.OperationObjectExt[] GetAllOperations(string currentCulture) {
            return base.Channel.GetAllOperations(currentCulture);
        }
        
        /// <summary>
        /// Task form of GetAllOperations.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.OperationObjectExt[]> GetAllOperationsAsync(string currentCulture) {
            return base.Channel.GetAllOperationsAsync(currentCulture);
        }
        
        /// <summary>
        /// Parameterless call. It returns whatever string the channel yields.
        /// </summary>
        public string GetConnectionPoolConfiguration() {
            return base.Channel.GetConnectionPoolConfiguration();
        }
        
        /// <summary>
        /// Task form of GetConnectionPoolConfiguration.
        /// </summary>
        public System.Threading.Tasks.Task<string> GetConnectionPoolConfigurationAsync() {
            return base.Channel.GetConnectionPoolConfigurationAsync();
        }
        
        /// <summary>
        /// Explicit check-in member; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckInResponse JalraRex.Priterel4.KXWebService40Soap.CheckIn(JalraRex.Priterel4.CheckInRequest request) {
            return base.Channel.CheckIn(request);
        }
        
        /// <summary>
        /// Uploads the data bytes for an existing document and store, with comment, version number,
        /// overwrite flag, file name, signatures and next life-cycle state. It returns the bool
        /// from CheckInResult, and the byte array is placed whole into the request.
        /// </summary>
        public bool CheckIn(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInRequest inValue = new JalraRex.Priterel4.CheckInRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            // Only CheckInResult is read from the response; any other content it carries is not
            // surfaced by this overload.
            JalraRex.Priterel4.CheckInResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckIn(inValue);
            return retVal.CheckInResult;
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInResponse> JalraRex.Priterel4.KXWebService40Soap.CheckInAsync(JalraRex.Priterel4.CheckInRequest request) {
            return base.Channel.CheckInAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of CheckIn with the same twelve assignments. It returns the response
        /// Task rather than the bool.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInResponse> CheckInAsync(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInRequest inValue = new JalraRex.Priterel4.CheckInRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for check-in by life-cycle name; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckInWithLifeCycleResponse JalraRex.Priterel4.KXWebService40Soap.CheckInWithLifeCycle(JalraRex.Priterel4.CheckInWithLifeCycleRequest request) {
            return base.Channel.CheckInWithLifeCycle(request);
        }
        
        /// <summary>
        /// Differs from CheckIn only in naming the life cycle by the lifeCycleName string instead
        /// of passing an SLifeCycleState object. The other eleven fields are copied the same way,
        /// and the bool result is unwrapped.
        /// </summary>
        public bool CheckInWithLifeCycle(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, string lifeCycleName, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithLifeCycleRequest inValue = new JalraRex.Priterel4.CheckInWithLifeCycleRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.lifeCycleName = lifeCycleName;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            JalraRex.Priterel4.CheckInWithLifeCycleResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithLifeCycle(inValue);
            return retVal.CheckInWithLifeCycleResult;
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithLifeCycleResponse> JalraRex.Priterel4.KXWebService40Soap.CheckInWithLifeCycleAsync(JalraRex.Priterel4.CheckInWithLifeCycleRequest request) {
            return base.Channel.CheckInWithLifeCycleAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of CheckInWithLifeCycle with identical assignments.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithLifeCycleResponse> CheckInWithLifeCycleAsync(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, string lifeCycleName, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithLifeCycleRequest inValue = new JalraRex.Priterel4.CheckInWithLifeCycleRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.lifeCycleName = lifeCycleName;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithLifeCycleAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for check-in with properties; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckInWithPropertiesResponse JalraRex.Priterel4.KXWebService40Soap.CheckInWithProperties(JalraRex.Priterel4.CheckInWithPropertiesRequest request) {
            return base.Channel.CheckInWithProperties(request);
        }
        
        /// <summary>
        /// CheckIn plus a docProperties array, so new content and property updates travel in one
        /// request. It fills thirteen fields and unwraps the bool from CheckInWithPropertiesResult.
        /// </summary>
        public bool CheckInWithProperties(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, JalraRex.Priterel4.SDocumentPropertyUpdate[] docProperties, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithPropertiesRequest inValue = new JalraRex.Priterel4.CheckInWithPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.docProperties = docProperties;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            JalraRex.Priterel4.CheckInWithPropertiesResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithProperties(inValue);
            return retVal.CheckInWithPropertiesResult;
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithPropertiesResponse> JalraRex.Priterel4.KXWebService40Soap.CheckInWithPropertiesAsync(JalraRex.Priterel4.CheckInWithPropertiesRequest request) {
            return base.Channel.CheckInWithPropertiesAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of CheckInWithProperties with the same thirteen assignments.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithPropertiesResponse> CheckInWithPropertiesAsync(string userGuid, string documentID, string storeID, byte[] data, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, JalraRex.Priterel4.SDocumentPropertyUpdate[] docProperties, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithPropertiesRequest inValue = new JalraRex.Priterel4.CheckInWithPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.data = data;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.docProperties = docProperties;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithPropertiesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for transactional check-in; a pass-through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckInWithTransactionResponse JalraRex.Priterel4.KXWebService40Soap.CheckInWithTransaction(JalraRex.Priterel4.CheckInWithTransactionRequest request) {
            return base.Channel.CheckInWithTransaction(request);
        }
        
        /// <summary>
        /// Replaces CheckIn's data bytes with a transactionID string, so no file content is sent in
        /// this request. The other fields and the bool result match CheckIn.
        /// </summary>
        public bool CheckInWithTransaction(string userGuid, string documentID, string storeID, string transactionID, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithTransactionRequest inValue = new JalraRex.Priterel4.CheckInWithTransactionRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.transactionID = transactionID;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            JalraRex.Priterel4.CheckInWithTransactionResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithTransaction(inValue);
            return retVal.CheckInWithTransactionResult;
        }
        
        /// <summary>
        /// Explicit async member; a pass-through Task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithTransactionResponse> JalraRex.Priterel4.KXWebService40Soap.CheckInWithTransactionAsync(JalraRex.Priterel4.CheckInWithTransactionRequest request) {
            return base.Channel.CheckInWithTransactionAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of CheckInWithTransaction. It returns the Task of the response
        /// message.
        /// </summary>
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CheckInWithTransactionResponse> CheckInWithTransactionAsync(string userGuid, string documentID, string storeID, string transactionID, string comment, string versionNumber, bool overwrite, string fileName, JalraRex.Priterel4.SSignature[] signatures, JalraRex.Priterel4.SLifeCycleState nextLifeCycleState, string currentCulture, string currentUICulture) {
            JalraRex.Priterel4.CheckInWithTransactionRequest inValue = new JalraRex.Priterel4.CheckInWithTransactionRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.transactionID = transactionID;
            inValue.comment = comment;
            inValue.versionNumber = versionNumber;
            inValue.overwrite = overwrite;
            inValue.fileName = fileName;
            inValue.signatures = signatures;
            inValue.nextLifeCycleState = nextLifeCycleState;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckInWithTransactionAsync(inValue);
        }
        
        /// <summary>
        /// Operation without a request message: the three identifiers go straight to the channel,
        /// and the bool it returns is passed back.
        /// </summary>
        public bool UndoCheckout(string userGuid, string documentID, string storeID) {
            return base.Channel.UndoCheckout(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Task form of UndoCheckout, completing with the channel's bool.
        /// </summary>
        public System.Threading.Tasks.Task<bool> UndoCheckoutAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.UndoCheckoutAsync(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Explicit check-out member. It hands the CheckOutRequest to the channel and returns its
        /// CheckOutResponse as received.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckOutResponse JalraRex.Priterel4.KXWebService40Soap.CheckOut(JalraRex.Priterel4.CheckOutRequest request) {
            return base.Channel.CheckOut(request);
        }
    }
}
