namespace JalraRex.Priterel4 {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<KXWebService40Soap>, KXWebService40Soap {
        public SFolderInfo[] GetAllFolderInfo(string userGuid, string folderPath, string currentCulture, string currentUICulture, bool includeSearchFolders, bool includePrivateFolders) {
            GetAllFolderInfoRequest inValue = new GetAllFolderInfoRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.includeSearchFolders = includeSearchFolders;
            inValue.includePrivateFolders = includePrivateFolders;
            GetAllFolderInfoResponse retVal = ((KXWebService40Soap)(this)).GetAllFolderInfo(inValue);
            return retVal.GetAllFolderInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllFolderInfoResponse> KXWebService40Soap.GetAllFolderInfoAsync(GetAllFolderInfoRequest request) {
            return base.Channel.GetAllFolderInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllFolderInfoResponse> GetAllFolderInfoAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture, bool includeSearchFolders, bool includePrivateFolders) {
            GetAllFolderInfoRequest inValue = new GetAllFolderInfoRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.includeSearchFolders = includeSearchFolders;
            inValue.includePrivateFolders = includePrivateFolders;
            return ((KXWebService40Soap)(this)).GetAllFolderInfoAsync(inValue);
        }
        
        public void RemoveDocumentsFromFolder(string userGuid, string currentUICulture, string[] documentIDs, string folderPath) {
            base.Channel.RemoveDocumentsFromFolder(userGuid, currentUICulture, documentIDs, folderPath);
        }
        
        public System.Threading.Tasks.Task RemoveDocumentsFromFolderAsync(string userGuid, string currentUICulture, string[] documentIDs, string folderPath) {
            return base.Channel.RemoveDocumentsFromFolderAsync(userGuid, currentUICulture, documentIDs, folderPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllSearchFolderInfoFromFolderResponse KXWebService40Soap.GetAllSearchFolderInfoFromFolder(GetAllSearchFolderInfoFromFolderRequest request) {
            return base.Channel.GetAllSearchFolderInfoFromFolder(request);
        }
        
        public SFolderInfo[] GetAllSearchFolderInfoFromFolder(string userGuid, string folderPath, string schemaLanguage, bool simpleSearchOnly) {
            GetAllSearchFolderInfoFromFolderRequest inValue = new GetAllSearchFolderInfoFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.schemaLanguage = schemaLanguage;
            inValue.simpleSearchOnly = simpleSearchOnly;
            GetAllSearchFolderInfoFromFolderResponse retVal = ((KXWebService40Soap)(this)).GetAllSearchFolderInfoFromFolder(inValue);
            return retVal.GetAllSearchFolderInfoFromFolderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSearchFolderInfoFromFolderResponse> KXWebService40Soap.GetAllSearchFolderInfoFromFolderAsync(GetAllSearchFolderInfoFromFolderRequest request) {
            return base.Channel.GetAllSearchFolderInfoFromFolderAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllSearchFolderInfoFromFolderResponse> GetAllSearchFolderInfoFromFolderAsync(string userGuid, string folderPath, string schemaLanguage, bool simpleSearchOnly) {
            GetAllSearchFolderInfoFromFolderRequest inValue = new GetAllSearchFolderInfoFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.schemaLanguage = schemaLanguage;
            inValue.simpleSearchOnly = simpleSearchOnly;
            return ((KXWebService40Soap)(this)).GetAllSearchFolderInfoFromFolderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllFolderInfoFromFolderResponse KXWebService40Soap.GetAllFolderInfoFromFolder(GetAllFolderInfoFromFolderRequest request) {
            return base.Channel.GetAllFolderInfoFromFolder(request);
        }
        
        public SFolderInfo[] GetAllFolderInfoFromFolder(string userGuid, string folderPath, string schemaLanguage, bool includeSearchFolder, bool includeFolder, bool includePrivate, bool simpleSearchOnly) {
            GetAllFolderInfoFromFolderRequest inValue = new GetAllFolderInfoFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.schemaLanguage = schemaLanguage;
            inValue.includeSearchFolder = includeSearchFolder;
            inValue.includeFolder = includeFolder;
            inValue.includePrivate = includePrivate;
            inValue.simpleSearchOnly = simpleSearchOnly;
            GetAllFolderInfoFromFolderResponse retVal = ((KXWebService40Soap)(this)).GetAllFolderInfoFromFolder(inValue);
            return retVal.GetAllFolderInfoFromFolderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllFolderInfoFromFolderResponse> KXWebService40Soap.GetAllFolderInfoFromFolderAsync(GetAllFolderInfoFromFolderRequest request) {
            return base.Channel.GetAllFolderInfoFromFolderAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllFolderInfoFromFolderResponse> GetAllFolderInfoFromFolderAsync(string userGuid, string folderPath, string schemaLanguage, bool includeSearchFolder, bool includeFolder, bool includePrivate, bool simpleSearchOnly) {
            GetAllFolderInfoFromFolderRequest inValue = new GetAllFolderInfoFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.schemaLanguage = schemaLanguage;
            inValue.includeSearchFolder = includeSearchFolder;
            inValue.includeFolder = includeFolder;
            inValue.includePrivate = includePrivate;
            inValue.simpleSearchOnly = simpleSearchOnly;
            return ((KXWebService40Soap)(this)).GetAllFolderInfoFromFolderAsync(inValue);
        }
        
        public SFolderInfo GetAllFolderInfoAlongFolderPath(string userGuid, string folderPath, string schemaLanguage) {
            return base.Channel.GetAllFolderInfoAlongFolderPath(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task<SFolderInfo> GetAllFolderInfoAlongFolderPathAsync(string userGuid, string folderPath, string schemaLanguage) {
            return base.Channel.GetAllFolderInfoAlongFolderPathAsync(userGuid, folderPath, schemaLanguage);
        }
        
        public string FindNextFolder(string userGuid, string startFolderPath, string schemaLanguage, string searchString, bool includeSearchFolder, bool includeFolder, bool includePrivate, bool simpleSearchOnly) {
            return base.Channel.FindNextFolder(userGuid, startFolderPath, schemaLanguage, searchString, includeSearchFolder, includeFolder, includePrivate, simpleSearchOnly);
        }
        
        public System.Threading.Tasks.Task<string> FindNextFolderAsync(string userGuid, string startFolderPath, string schemaLanguage, string searchString, bool includeSearchFolder, bool includeFolder, bool includePrivate, bool simpleSearchOnly) {
            return base.Channel.FindNextFolderAsync(userGuid, startFolderPath, schemaLanguage, searchString, includeSearchFolder, includeFolder, includePrivate, simpleSearchOnly);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllSearchFolderDataFromFolderResponse KXWebService40Soap.GetAllSearchFolderDataFromFolder(GetAllSearchFolderDataFromFolderRequest request) {
            return base.Channel.GetAllSearchFolderDataFromFolder(request);
        }
        
        public SSearchFolderData[] GetAllSearchFolderDataFromFolder(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            GetAllSearchFolderDataFromFolderRequest inValue = new GetAllSearchFolderDataFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetAllSearchFolderDataFromFolderResponse retVal = ((KXWebService40Soap)(this)).GetAllSearchFolderDataFromFolder(inValue);
            return retVal.GetAllSearchFolderDataFromFolderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSearchFolderDataFromFolderResponse> KXWebService40Soap.GetAllSearchFolderDataFromFolderAsync(GetAllSearchFolderDataFromFolderRequest request) {
            return base.Channel.GetAllSearchFolderDataFromFolderAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllSearchFolderDataFromFolderResponse> GetAllSearchFolderDataFromFolderAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            GetAllSearchFolderDataFromFolderRequest inValue = new GetAllSearchFolderDataFromFolderRequest();
            inValue.userGuid = userGuid;
            inValue.folderPath = folderPath;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetAllSearchFolderDataFromFolderAsync(inValue);
        }
        
        public SSearchFolderData GetSearchFolderData(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            return base.Channel.GetSearchFolderData(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<SSearchFolderData> GetSearchFolderDataAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture) {
            return base.Channel.GetSearchFolderDataAsync(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        public SSearchFolderData GetDefaultSearchFolderData(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetDefaultSearchFolderData(userGuid, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<SSearchFolderData> GetDefaultSearchFolderDataAsync(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetDefaultSearchFolderDataAsync(userGuid, currentCulture, currentUICulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllInfoStoresResponse KXWebService40Soap.GetAllInfoStores(GetAllInfoStoresRequest request) {
            return base.Channel.GetAllInfoStores(request);
        }
        
        public SInfoStore[] GetAllInfoStores(string userGuid, string currentCulture, string currentUICulture, bool forImport) {
            GetAllInfoStoresRequest inValue = new GetAllInfoStoresRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.forImport = forImport;
            GetAllInfoStoresResponse retVal = ((KXWebService40Soap)(this)).GetAllInfoStores(inValue);
            return retVal.GetAllInfoStoresResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllInfoStoresResponse> KXWebService40Soap.GetAllInfoStoresAsync(GetAllInfoStoresRequest request) {
            return base.Channel.GetAllInfoStoresAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllInfoStoresResponse> GetAllInfoStoresAsync(string userGuid, string currentCulture, string currentUICulture, bool forImport) {
            GetAllInfoStoresRequest inValue = new GetAllInfoStoresRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.forImport = forImport;
            return ((KXWebService40Soap)(this)).GetAllInfoStoresAsync(inValue);
        }
        
        public SInfoStore GetProcessStore(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetProcessStore(userGuid, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<SInfoStore> GetProcessStoreAsync(string userGuid, string currentCulture, string currentUICulture) {
            return base.Channel.GetProcessStoreAsync(userGuid, currentCulture, currentUICulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSignatureFileResponse KXWebService40Soap.GetSignatureFile(GetSignatureFileRequest request) {
            return base.Channel.GetSignatureFile(request);
        }
        
        public byte[] GetSignatureFile(string userGuid, string documentID, string storeID, out string sigFilePath) {
            GetSignatureFileRequest inValue = new GetSignatureFileRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            GetSignatureFileResponse retVal = ((KXWebService40Soap)(this)).GetSignatureFile(inValue);
            sigFilePath = retVal.sigFilePath;
            return retVal.GetSignatureFileResult;
        }
        
        public System.Threading.Tasks.Task<GetSignatureFileResponse> GetSignatureFileAsync(GetSignatureFileRequest request) {
            return base.Channel.GetSignatureFileAsync(request);
        }
        
        public bool HasSignatureReport(string userGuid, string documentID, string storeID) {
            return base.Channel.HasSignatureReport(userGuid, documentID, storeID);
        }
        
        public System.Threading.Tasks.Task<bool> HasSignatureReportAsync(string userGuid, string documentID, string storeID) {
            return base.Channel.HasSignatureReportAsync(userGuid, documentID, storeID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSignatureReportResponse KXWebService40Soap.GetSignatureReport(GetSignatureReportRequest request) {
            return base.Channel.GetSignatureReport(request);
        }
        
        public byte[] GetSignatureReport(string userGuid, string documentID, string storeID, out string sigReportFilePath) {
            GetSignatureReportRequest inValue = new GetSignatureReportRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            GetSignatureReportResponse retVal = ((KXWebService40Soap)(this)).GetSignatureReport(inValue);
            sigReportFilePath = retVal.sigReportFilePath;
            return retVal.GetSignatureReportResult;
        }
        
        public System.Threading.Tasks.Task<GetSignatureReportResponse> GetSignatureReportAsync(GetSignatureReportRequest request) {
            return base.Channel.GetSignatureReportAsync(request);
        }
        
        public string GetSignatures(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string versionID) {
            return base.Channel.GetSignatures(userGuid, currentCulture, currentUICulture, documentID, storeID, versionID);
        }
        
        public System.Threading.Tasks.Task<string> GetSignaturesAsync(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string versionID) {
            return base.Channel.GetSignaturesAsync(userGuid, currentCulture, currentUICulture, documentID, storeID, versionID);
        }
        
        public SDocumentResult GetDocumentFileJSON(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SAnnotationSpecifier annotations, AccessTypesEnum accessType) {
            return base.Channel.GetDocumentFileJSON(userGuid, currentCulture, currentUICulture, documentID, storeID, annotations, accessType);
        }
        
        public System.Threading.Tasks.Task<SDocumentResult> GetDocumentFileJSONAsync(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SAnnotationSpecifier annotations, AccessTypesEnum accessType) {
            return base.Channel.GetDocumentFileJSONAsync(userGuid, currentCulture, currentUICulture, documentID, storeID, annotations, accessType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileResponse KXWebService40Soap.GetDocumentFile(GetDocumentFileRequest request) {
            return base.Channel.GetDocumentFile(request);
        }
        
        public byte[] GetDocumentFile(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SAnnotationSpecifier annotations, AccessTypesEnum accessType, out SDocument docInformation) {
            GetDocumentFileRequest inValue = new GetDocumentFileRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.annotations = annotations;
            inValue.accessType = accessType;
            GetDocumentFileResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFile(inValue);
            docInformation = retVal.docInformation;
            return retVal.GetDocumentFileResult;
        }
        
        public System.Threading.Tasks.Task<GetDocumentFileResponse> GetDocumentFileAsync(GetDocumentFileRequest request) {
            return base.Channel.GetDocumentFileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileEncodedResponse KXWebService40Soap.GetDocumentFileEncoded(GetDocumentFileEncodedRequest request) {
            return base.Channel.GetDocumentFileEncoded(request);
        }
        
        public byte[] GetDocumentFileEncoded(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string encodingName, AccessTypesEnum accessType, out SDocument docInformation) {
            GetDocumentFileEncodedRequest inValue = new GetDocumentFileEncodedRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.encodingName = encodingName;
            inValue.accessType = accessType;
            GetDocumentFileEncodedResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileEncoded(inValue);
            docInformation = retVal.docInformation;
            return retVal.GetDocumentFileEncodedResult;
        }
        
        public System.Threading.Tasks.Task<GetDocumentFileEncodedResponse> GetDocumentFileEncodedAsync(GetDocumentFileEncodedRequest request) {
            return base.Channel.GetDocumentFileEncodedAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileConvertedResponse KXWebService40Soap.GetDocumentFileConverted(GetDocumentFileConvertedRequest request) {
            return base.Channel.GetDocumentFileConverted(request);
        }
        
        public byte[] GetDocumentFileConverted(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string profileName, bool includeAnnotations, int pageNumber, out SDocument docInformation) {
            GetDocumentFileConvertedRequest inValue = new GetDocumentFileConvertedRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.profileName = profileName;
            inValue.includeAnnotations = includeAnnotations;
            inValue.pageNumber = pageNumber;
            GetDocumentFileConvertedResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileConverted(inValue);
            docInformation = retVal.docInformation;
            return retVal.GetDocumentFileConvertedResult;
        }
        
        public System.Threading.Tasks.Task<GetDocumentFileConvertedResponse> GetDocumentFileConvertedAsync(GetDocumentFileConvertedRequest request) {
            return base.Channel.GetDocumentFileConvertedAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConvertFileResponse KXWebService40Soap.ConvertFile(ConvertFileRequest request) {
            return base.Channel.ConvertFile(request);
        }
        
        public byte[] ConvertFile(string userGuid, string fileName, byte[] fileAsBytes, string profileName, int pageNumber, out int pageCount) {
            ConvertFileRequest inValue = new ConvertFileRequest();
            inValue.userGuid = userGuid;
            inValue.fileName = fileName;
            inValue.fileAsBytes = fileAsBytes;
            inValue.profileName = profileName;
            inValue.pageNumber = pageNumber;
            ConvertFileResponse retVal = ((KXWebService40Soap)(this)).ConvertFile(inValue);
            pageCount = retVal.pageCount;
            return retVal.ConvertFileResult;
        }
        
        public System.Threading.Tasks.Task<ConvertFileResponse> ConvertFileAsync(ConvertFileRequest request) {
            return base.Channel.ConvertFileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetConverterProfilesResponse KXWebService40Soap.GetConverterProfiles(GetConverterProfilesRequest request) {
            return base.Channel.GetConverterProfiles(request);
        }
        
        public SProfile[] GetConverterProfiles(string inputExtension) {
            GetConverterProfilesRequest inValue = new GetConverterProfilesRequest();
            inValue.inputExtension = inputExtension;
            GetConverterProfilesResponse retVal = ((KXWebService40Soap)(this)).GetConverterProfiles(inValue);
            return retVal.GetConverterProfilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetConverterProfilesResponse> KXWebService40Soap.GetConverterProfilesAsync(GetConverterProfilesRequest request) {
            return base.Channel.GetConverterProfilesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetConverterProfilesResponse> GetConverterProfilesAsync(string inputExtension) {
            GetConverterProfilesRequest inValue = new GetConverterProfilesRequest();
            inValue.inputExtension = inputExtension;
            return ((KXWebService40Soap)(this)).GetConverterProfilesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileWithTransactionResponse KXWebService40Soap.GetDocumentFileWithTransaction(GetDocumentFileWithTransactionRequest request) {
            return base.Channel.GetDocumentFileWithTransaction(request);
        }
        
        public string GetDocumentFileWithTransaction(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, out long fileSize) {
            GetDocumentFileWithTransactionRequest inValue = new GetDocumentFileWithTransactionRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            GetDocumentFileWithTransactionResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileWithTransaction(inValue);
            fileSize = retVal.fileSize;
            return retVal.GetDocumentFileWithTransactionResult;
        }
        
        public System.Threading.Tasks.Task<GetDocumentFileWithTransactionResponse> GetDocumentFileWithTransactionAsync(GetDocumentFileWithTransactionRequest request) {
            return base.Channel.GetDocumentFileWithTransactionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileVersionWithTransactionResponse KXWebService40Soap.GetDocumentFileVersionWithTransaction(GetDocumentFileVersionWithTransactionRequest request) {
            return base.Channel.GetDocumentFileVersionWithTransaction(request);
        }
        
        public string GetDocumentFileVersionWithTransaction(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string versionID, out long fileSize) {
            GetDocumentFileVersionWithTransactionRequest inValue = new GetDocumentFileVersionWithTransactionRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            GetDocumentFileVersionWithTransactionResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFileVersionWithTransaction(inValue);
            fileSize = retVal.fileSize;
            return retVal.GetDocumentFileVersionWithTransactionResult;
        }
        
        public System.Threading.Tasks.Task<GetDocumentFileVersionWithTransactionResponse> GetDocumentFileVersionWithTransactionAsync(GetDocumentFileVersionWithTransactionRequest request) {
            return base.Channel.GetDocumentFileVersionWithTransactionAsync(request);
        }
        
        public string GetDocumentFileSimpleWithSession(string userGuid, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimpleWithSession(userGuid, documentID, storeID, exportPath, exportFileName);
        }
        
        public System.Threading.Tasks.Task<string> GetDocumentFileSimpleWithSessionAsync(string userGuid, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimpleWithSessionAsync(userGuid, documentID, storeID, exportPath, exportFileName);
        }
        
        public string GetDocumentFileSimple(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimple(serverName, serverPort, tenantName, userName, userPassword, domain, documentID, storeID, exportPath, exportFileName);
        }
        
        public System.Threading.Tasks.Task<string> GetDocumentFileSimpleAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimpleAsync(serverName, serverPort, tenantName, userName, userPassword, domain, documentID, storeID, exportPath, exportFileName);
        }
        
        public string GetDocumentFileSimpleWithSingleSignOn(string serverName, int serverPort, string tenantName, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimpleWithSingleSignOn(serverName, serverPort, tenantName, documentID, storeID, exportPath, exportFileName);
        }
        
        public System.Threading.Tasks.Task<string> GetDocumentFileSimpleWithSingleSignOnAsync(string serverName, int serverPort, string tenantName, string documentID, string storeID, string exportPath, string exportFileName) {
            return base.Channel.GetDocumentFileSimpleWithSingleSignOnAsync(serverName, serverPort, tenantName, documentID, storeID, exportPath, exportFileName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFileJSONResponse KXWebService40Soap.SaveFileJSON(SaveFileJSONRequest request) {
            return base.Channel.SaveFileJSON(request);
        }
        
        public SDocument SaveFileJSON(string userGuid, string fileAsBase64String, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            SaveFileJSONRequest inValue = new SaveFileJSONRequest();
            inValue.userGuid = userGuid;
            inValue.fileAsBase64String = fileAsBase64String;
            inValue.fileName = fileName;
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
            SaveFileJSONResponse retVal = ((KXWebService40Soap)(this)).SaveFileJSON(inValue);
            return retVal.SaveFileJSONResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveFileJSONResponse> KXWebService40Soap.SaveFileJSONAsync(SaveFileJSONRequest request) {
            return base.Channel.SaveFileJSONAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveFileJSONResponse> SaveFileJSONAsync(string userGuid, string fileAsBase64String, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            SaveFileJSONRequest inValue = new SaveFileJSONRequest();
            inValue.userGuid = userGuid;
            inValue.fileAsBase64String = fileAsBase64String;
            inValue.fileName = fileName;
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
            return ((KXWebService40Soap)(this)).SaveFileJSONAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFileResponse KXWebService40Soap.SaveFile(SaveFileRequest request) {
            return base.Channel.SaveFile(request);
        }
        
        public string SaveFile(string userGuid, byte[] fileAsByteArray, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID, out string newStoreID) {
            SaveFileRequest inValue = new SaveFileRequest();
            inValue.userGuid = userGuid;
            inValue.fileAsByteArray = fileAsByteArray;
            inValue.fileName = fileName;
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
            SaveFileResponse retVal = ((KXWebService40Soap)(this)).SaveFile(inValue);
            newStoreID = retVal.newStoreID;
            return retVal.SaveFileResult;
        }
        
        public System.Threading.Tasks.Task<SaveFileResponse> SaveFileAsync(SaveFileRequest request) {
            return base.Channel.SaveFileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFileWithTransactionJSONResponse KXWebService40Soap.SaveFileWithTransactionJSON(SaveFileWithTransactionJSONRequest request) {
            return base.Channel.SaveFileWithTransactionJSON(request);
        }
        
        public SDocument SaveFileWithTransactionJSON(string userGuid, string transactionID, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            SaveFileWithTransactionJSONRequest inValue = new SaveFileWithTransactionJSONRequest();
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
            SaveFileWithTransactionJSONResponse retVal = ((KXWebService40Soap)(this)).SaveFileWithTransactionJSON(inValue);
            return retVal.SaveFileWithTransactionJSONResult;
        }
    }
}
