namespace JalraRex.Priterel4 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using JalraRex; 
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSignatureFileResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSignatureFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetSignatureFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string sigFilePath;
        
        public GetSignatureFileResponse() {
        }
        
        public GetSignatureFileResponse(byte[] GetSignatureFileResult, string sigFilePath) {
            this.GetSignatureFileResult = GetSignatureFileResult;
            this.sigFilePath = sigFilePath;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSignatureReport", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSignatureReportRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string storeID;
        
        public GetSignatureReportRequest() {
        }
        
        public GetSignatureReportRequest(string userGuid, string documentID, string storeID) {
            this.userGuid = userGuid;
            this.documentID = documentID;
            this.storeID = storeID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSignatureReportResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSignatureReportResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetSignatureReportResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string sigReportFilePath;
        
        public GetSignatureReportResponse() {
        }
        
        public GetSignatureReportResponse(byte[] GetSignatureReportResult, string sigReportFilePath) {
            this.GetSignatureReportResult = GetSignatureReportResult;
            this.sigReportFilePath = sigReportFilePath;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFile", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public  SAnnotationSpecifier annotations;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public AccessTypesEnum accessType;
        
        public GetDocumentFileRequest() {
        }
        
        public GetDocumentFileRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SAnnotationSpecifier annotations, AccessTypesEnum accessType) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
            this.annotations = annotations;
            this.accessType = accessType;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetDocumentFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public SDocument docInformation;
        
        public GetDocumentFileResponse() {
        }
        
        public GetDocumentFileResponse(byte[] GetDocumentFileResult, SDocument docInformation) {
            this.GetDocumentFileResult = GetDocumentFileResult;
            this.docInformation = docInformation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileEncoded", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileEncodedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string encodingName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public AccessTypesEnum accessType;
        
        public GetDocumentFileEncodedRequest() {
        }
        
        public GetDocumentFileEncodedRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string encodingName, AccessTypesEnum accessType) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
            this.encodingName = encodingName;
            this.accessType = accessType;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileEncodedResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileEncodedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetDocumentFileEncodedResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public SDocument docInformation;
        
        public GetDocumentFileEncodedResponse() {
        }
        
        public GetDocumentFileEncodedResponse(byte[] GetDocumentFileEncodedResult, SDocument docInformation) {
            this.GetDocumentFileEncodedResult = GetDocumentFileEncodedResult;
            this.docInformation = docInformation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileConverted", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileConvertedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string profileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public bool includeAnnotations;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        public int pageNumber;
        
        public GetDocumentFileConvertedRequest() {
        }
        
        public GetDocumentFileConvertedRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string profileName, bool includeAnnotations, int pageNumber) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
            this.profileName = profileName;
            this.includeAnnotations = includeAnnotations;
            this.pageNumber = pageNumber;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileConvertedResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileConvertedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetDocumentFileConvertedResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public SDocument docInformation;
        
        public GetDocumentFileConvertedResponse() {
        }
        
        public GetDocumentFileConvertedResponse(byte[] GetDocumentFileConvertedResult, SDocument docInformation) {
            this.GetDocumentFileConvertedResult = GetDocumentFileConvertedResult;
            this.docInformation = docInformation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConvertFile", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConvertFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string fileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] fileAsBytes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string profileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public int pageNumber;
        
        public ConvertFileRequest() {
        }
        
        public ConvertFileRequest(string userGuid, string fileName, byte[] fileAsBytes, string profileName, int pageNumber) {
            this.userGuid = userGuid;
            this.fileName = fileName;
            this.fileAsBytes = fileAsBytes;
            this.profileName = profileName;
            this.pageNumber = pageNumber;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConvertFileResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConvertFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ConvertFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public int pageCount;
        
        public ConvertFileResponse() {
        }
        
        public ConvertFileResponse(byte[] ConvertFileResult, int pageCount) {
            this.ConvertFileResult = ConvertFileResult;
            this.pageCount = pageCount;
        }
    }

    //
    // Summary:
    //     The request body of the GetConverterProfiles service operation.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConverterProfiles", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetConverterProfilesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string inputExtension;
        
        public GetConverterProfilesRequest() {
        }
        
        public GetConverterProfilesRequest(string inputExtension) {
            this.inputExtension = inputExtension;
        }
    }
    
    //
    // Summary:
    //     The response body of the GetConverterProfiles service operation.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConverterProfilesResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetConverterProfilesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SProfile[] GetConverterProfilesResult;
        
        public GetConverterProfilesResponse() {
        }
        
        public GetConverterProfilesResponse(SProfile[] GetConverterProfilesResult) {
            this.GetConverterProfilesResult = GetConverterProfilesResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileWithTransaction", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileWithTransactionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        public GetDocumentFileWithTransactionRequest() {
        }
        
        public GetDocumentFileWithTransactionRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileWithTransactionResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileWithTransactionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string GetDocumentFileWithTransactionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public long fileSize;
        
        public GetDocumentFileWithTransactionResponse() {
        }
        
        public GetDocumentFileWithTransactionResponse(string GetDocumentFileWithTransactionResult, long fileSize) {
            this.GetDocumentFileWithTransactionResult = GetDocumentFileWithTransactionResult;
            this.fileSize = fileSize;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileVersionWithTransaction", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileVersionWithTransactionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string versionID;
        
        public GetDocumentFileVersionWithTransactionRequest() {
        }
        
        public GetDocumentFileVersionWithTransactionRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, string versionID) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
            this.versionID = versionID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentFileVersionWithTransactionResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDocumentFileVersionWithTransactionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string GetDocumentFileVersionWithTransactionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public long fileSize;
        
        public GetDocumentFileVersionWithTransactionResponse() {
        }
        
        public GetDocumentFileVersionWithTransactionResponse(string GetDocumentFileVersionWithTransactionResult, long fileSize) {
            this.GetDocumentFileVersionWithTransactionResult = GetDocumentFileVersionWithTransactionResult;
            this.fileSize = fileSize;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFileJSON", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SaveFileJSONRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string fileAsBase64String;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string fileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string importTemplateName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public SDocument document;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string[] folders;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public string protectionDomain;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        public string lifeCycle;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=8)]
        public string startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSignature[] signatures;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=10)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=11)]
        public string currentUICulture;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=12)]
        public string storeID;

        public SaveFileJSONRequest() {
        }

        public SaveFileJSONRequest(string userGuid, string fileAsBase64String, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            this.userGuid = userGuid;
            this.fileAsBase64String = fileAsBase64String;
            this.fileName = fileName;
            this.importTemplateName = importTemplateName;
            this.document = document;
            this.folders = folders;
            this.protectionDomain = protectionDomain;
            this.lifeCycle = lifeCycle;
            this.startDate = startDate;
            this.signatures = signatures;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.storeID = storeID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFileJSONResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SaveFileJSONResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public SDocument SaveFileJSONResult;
        
        public SaveFileJSONResponse() {
        }
        
        public SaveFileJSONResponse(SDocument SaveFileJSONResult) {
            this.SaveFileJSONResult = SaveFileJSONResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFile", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] fileAsByteArray;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string fileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string importTemplateName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public SDocument document;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string[] folders;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public string protectionDomain;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        public string lifeCycle;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=8)]
        public string startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSignature[] signatures;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=10)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=11)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=12)]
        public string storeID;
        
        public SaveFileRequest() {
        }
        
        public SaveFileRequest(string userGuid, byte[] fileAsByteArray, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            this.userGuid = userGuid;
            this.fileAsByteArray = fileAsByteArray;
            this.fileName = fileName;
            this.importTemplateName = importTemplateName;
            this.document = document;
            this.folders = folders;
            this.protectionDomain = protectionDomain;
            this.lifeCycle = lifeCycle;
            this.startDate = startDate;
            this.signatures = signatures;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.storeID = storeID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFileResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string SaveFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string newStoreID;
        
        public SaveFileResponse() {
        }
        
        public SaveFileResponse(string SaveFileResult, string newStoreID) {
            this.SaveFileResult = SaveFileResult;
            this.newStoreID = newStoreID;
        }
    }
    
    //
    // Summary:
    //     The request body of the SaveFileWithTransactionJSON service operation.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFileWithTransactionJSON", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SaveFileWithTransactionJSONRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string transactionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string importTemplateName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public SDocument document;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string[] folders;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        public string protectionDomain;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        public string lifeCycle;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        public string startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSignature[] signatures;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=9)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=10)]
        public string currentUICulture;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=11)]
        public string storeID;

        public SaveFileWithTransactionJSONRequest() {
        }

        public SaveFileWithTransactionJSONRequest(string userGuid, string transactionID, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID) {
            this.userGuid = userGuid;
            this.transactionID = transactionID;
            this.importTemplateName = importTemplateName;
            this.document = document;
            this.folders = folders;
            this.protectionDomain = protectionDomain;
            this.lifeCycle = lifeCycle;
            this.startDate = startDate;
            this.signatures = signatures;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.storeID = storeID;
        }
    }
}
