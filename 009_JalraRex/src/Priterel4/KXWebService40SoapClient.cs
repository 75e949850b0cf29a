using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using JalraRex.Priterel4;

namespace JalraRex.Priterel4
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<JalraRex.Priterel4.KXWebService40Soap>, JalraRex.Priterel4.KXWebService40Soap
    {

        public KXWebService40SoapClient()
        {
        }

        public KXWebService40SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public KXWebService40SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public KXWebService40SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public KXWebService40SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Deletes the process templates.
        /// </summary>
        /// <param name="userGuid">The user unique identifier.</param>
        /// <param name="processTemplateIDs">The process template I ds.</param>
        public void DeleteProcessTemplates(string userGuid, string[] processTemplateIDs)
        {
            base.Channel.DeleteProcessTemplates(userGuid, processTemplateIDs);
        }
        
        /// <summary>
        /// Deletes the process templates.
        /// </summary>
        /// <param name="userGuid">The user unique identifier.</param>
        /// <param name="processTemplateIDs">The process template I ds.</param>
        public System.Threading.Tasks.Task DeleteProcessTemplatesAsync(string userGuid, string[] processTemplateIDs)
        {
            return base.Channel.DeleteProcessTemplatesAsync(userGuid, processTemplateIDs);
        }
        
        /// <summary>
        /// Tests the licence feature.
        /// </summary>
        /// <param name="userGuid">The user unique identifier.</param>
        /// <param name="licenseFeatureName">Name of the license feature.</param>
        public bool TestLicenceFeature(string userGuid, string licenseFeatureName)
        {
            return base.Channel.TestLicenceFeature(userGuid, licenseFeatureName);
        }
        
        /// <summary>
        /// Tests the licence feature.
        /// </summary>
        /// <param name="userGuid">The user unique identifier.</param>
        /// <param name="licenseFeatureName">Name of the license feature.</param>
        public System.Threading.Tasks.Task<bool> TestLicenceFeatureAsync(string userGuid, string licenseFeatureName)
        {
            return base.Channel.TestLicenceFeatureAsync(userGuid, licenseFeatureName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetDocumentsZippedResponse JalraRex.Priterel4.KXWebService40Soap.GetDocumentsZipped(JalraRex.Priterel4.GetDocumentsZippedRequest request)
        {
            return base.Channel.GetDocumentsZipped(request);
        }
        
        /// <summary>
        /// Get documents 
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>culture - Information about the ISO 639-1 two-letter code for the culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        ///                 <para>uiCulture - Information about the ISO 639-1 two-letter code for the UI culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        ///                 <para>documentIDs - IDs of documents</para>
        ///                 <para>includeAnnotations - Include annotations in the download</para>
        ///                 <para>includeSignatures - Include signatures in the download</para>
        ///                 <para>zipFilePassword - Password to unpack the download</para>
        ///                 <para>docInformation - Information about the documents</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="culture"/>
        /// <param name="uiCulture"/>
        /// <param name="documentIDs"/>
        /// <param name="includeAnnotations"/>
        /// <param name="includeSignatures"/>
        /// <param name="zipFilePassword"/>
        /// <param name="docInformation"/>
        public byte[] GetDocumentsZipped(string userGuid, string culture, string uiCulture, string[] documentIDs, bool includeAnnotations, bool includeSignatures, string zipFilePassword, out JalraRex.Priterel4.SDocument docInformation)
        {
            JalraRex.Priterel4.GetDocumentsZippedRequest inValue = new JalraRex.Priterel4.GetDocumentsZippedRequest();
            inValue.userGuid = userGuid;
            inValue.culture = culture;
            inValue.uiCulture = uiCulture;
            inValue.documentIDs = documentIDs;
            inValue.includeAnnotations = includeAnnotations;
            inValue.includeSignatures = includeSignatures;
            inValue.zipFilePassword = zipFilePassword;
            JalraRex.Priterel4.GetDocumentsZippedResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetDocumentsZipped(inValue);
            docInformation = retVal.docInformation;
            return retVal.GetDocumentsZippedResult;
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetDocumentsZippedResponse> GetDocumentsZippedAsync(JalraRex.Priterel4.GetDocumentsZippedRequest request)
        {
            return base.Channel.GetDocumentsZippedAsync(request);
        }
        
        /// <summary>
        /// RemoveLatestVersion
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="storeID"/>
        public bool RemoveLatestVersion(string userGuid, string documentID, string storeID)
        {
            return base.Channel.RemoveLatestVersion(userGuid, documentID, storeID);
        }
        
        public System.Threading.Tasks.Task<bool> RemoveLatestVersionAsync(string userGuid, string documentID, string storeID)
        {
            return base.Channel.RemoveLatestVersionAsync(userGuid, documentID, storeID);
        }
        
        /// <summary>
        /// Rename
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="storeID"/>
        /// <param name="newName"/>
        public bool Rename(string userGuid, string documentID, string storeID, string newName)
        {
            return base.Channel.Rename(userGuid, documentID, storeID, newName);
        }
        
        public System.Threading.Tasks.Task<bool> RenameAsync(string userGuid, string documentID, string storeID, string newName)
        {
            return base.Channel.RenameAsync(userGuid, documentID, storeID, newName);
        }
        
        /// <summary>
        /// Method for printing all document pages or selected pages from a document
        /// </summary>
        /// <param name="userGuid">
        /// User Id in Priterel
        /// </param>
        /// <param name="documentID">
        /// Id of the document
        /// </param>
        /// <param name="storeID">
        /// StoreId - file cabinet ID
        /// </param>
        /// <param name="printerName">
        /// Printer name, if null the default printer is used 
        /// </param>
        /// <param name="pageRangeOrSelection">
        /// Pages range or selection
        /// Page range I.E. 1-3
        /// SELECTION - for printing page selection (i.e active Word or Excel sheet). 
        /// </param>
        /// <param name="numberOfCopies">
        /// <value>
        /// Number of copies
        /// </value>
        /// </param>
        /// <param name="collate">
        /// <value>true/false</value>
        /// Only valid if used when printing with printer documents, otherwise ignored
        /// If true multiply prints will be collated, otherwise they will not be
        /// </param>
        /// <param name="scaleToFitInFullPage">
        /// <value>true/false</value>
        /// Should the image(s) be scaled to fit in full page
        /// </param>
        /// <param name="printAlignmentCenter">
        /// <value>true/false</value>
        /// Should see the image be printed center or left
        /// </param>
        /// <param name="printLandscape">
        /// <value>true/false</value>
        /// Should the image be printed landscape or portrait
        /// </param>
        public bool Print(string userGuid, string documentID, string storeID, string printerName, string pageRangeOrSelection, short numberOfCopies, bool collate, bool scaleToFitInFullPage, bool printAlignmentCenter, bool printLandscape)
        {
            return base.Channel.Print(userGuid, documentID, storeID, printerName, pageRangeOrSelection, numberOfCopies, collate, scaleToFitInFullPage, printAlignmentCenter, printLandscape);
        }
        
        public System.Threading.Tasks.Task<bool> PrintAsync(string userGuid, string documentID, string storeID, string printerName, string pageRangeOrSelection, short numberOfCopies, bool collate, bool scaleToFitInFullPage, bool printAlignmentCenter, bool printLandscape)
        {
            return base.Channel.PrintAsync(userGuid, documentID, storeID, printerName, pageRangeOrSelection, numberOfCopies, collate, scaleToFitInFullPage, printAlignmentCenter, printLandscape);
        }
        
        /// <summary>
        /// Gets installed printers on client machine
        /// </summary>
        /// <param name="userGuid">
        /// User Id in Priterel
        /// </param>
        public string[] GetPrinterList(string userGuid)
        {
            return base.Channel.GetPrinterList(userGuid);
        }
        
        /// <summary>
        /// Gets installed printers on client machine
        /// </summary>
        /// <param name="userGuid">
        /// User Id in Priterel
        /// </param>
        public System.Threading.Tasks.Task<string[]> GetPrinterListAsync(string userGuid)
        {
            return base.Channel.GetPrinterListAsync(userGuid);
        }
        
        /// <summary>
        /// RemoveVersion
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="storeID"/>
        /// <param name="versionID"/>
        public bool RemoveVersion(string userGuid, string documentID, string storeID, string versionID)
        {
            return base.Channel.RemoveVersion(userGuid, documentID, storeID, versionID);
        }
        
        public System.Threading.Tasks.Task<bool> RemoveVersionAsync(string userGuid, string documentID, string storeID, string versionID)
        {
            return base.Channel.RemoveVersionAsync(userGuid, documentID, storeID, versionID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetCommonDefinitionsResponse JalraRex.Priterel4.KXWebService40Soap.GetCommonDefinitions(JalraRex.Priterel4.GetCommonDefinitionsRequest request)
        {
            return base.Channel.GetCommonDefinitions(request);
        }
        
        /// <summary>
        /// GetCommonDefinitions
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="definitions"/>
        public JalraRex.Priterel4.SPair[] GetCommonDefinitions(string userGuid, string[] definitions)
        {
            JalraRex.Priterel4.GetCommonDefinitionsRequest inValue = new JalraRex.Priterel4.GetCommonDefinitionsRequest();
            inValue.userGuid = userGuid;
            inValue.definitions = definitions;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetCommonDefinitions(inValue).GetCommonDefinitionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetCommonDefinitionsResponse> JalraRex.Priterel4.KXWebService40Soap.GetCommonDefinitionsAsync(JalraRex.Priterel4.GetCommonDefinitionsRequest request)
        {
            return base.Channel.GetCommonDefinitionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetCommonDefinitionsResponse> GetCommonDefinitionsAsync(string userGuid, string[] definitions)
        {
            JalraRex.Priterel4.GetCommonDefinitionsRequest inValue = new JalraRex.Priterel4.GetCommonDefinitionsRequest();
            inValue.userGuid = userGuid;
            inValue.definitions = definitions;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetCommonDefinitionsAsync(inValue);
        }
        
        /// <summary>
        /// Check if the user is allowed to edit schema information
        /// </summary>
        /// <param name="userGuid">
        /// User Id in the Priterel system
        /// </param>
        public bool CanEditSchemaInfo(string userGuid)
        {
            return base.Channel.CanEditSchemaInfo(userGuid);
        }
        
        /// <summary>
        /// Check if the user is allowed to edit schema information
        /// </summary>
        /// <param name="userGuid">
        /// User Id in the Priterel system
        /// </param>
        public System.Threading.Tasks.Task<bool> CanEditSchemaInfoAsync(string userGuid)
        {
            return base.Channel.CanEditSchemaInfoAsync(userGuid);
        }
        
        /// <summary>
        /// Check if the currently logged user is allowed to edit users and/or roles
        /// </summary>
        public bool CanEditUserInfo(string userGuid)
        {
            return base.Channel.CanEditUserInfo(userGuid);
        }
        
        /// <summary>
        /// Check if the currently logged user is allowed to edit users and/or roles
        /// </summary>
        public System.Threading.Tasks.Task<bool> CanEditUserInfoAsync(string userGuid)
        {
            return base.Channel.CanEditUserInfoAsync(userGuid);
        }
        
        /// <summary>
        /// <para>Operation that enables automatically logon a user in Priterel history</para>
        /// <para>serverName - Name of the server to log on to</para>
        /// <para>serverPort - Application server port number in case of Application server login (optional for Client/Server)</para>
        /// <para>tenantName - Name of the tenant to log in to</para>
        /// <para>userName - User name</para>
        /// <para>userPassword - Password</para>
        /// <para>domain - Domain name (optional)</para>
        /// <para>currentCulture - Information about the ISO 639-1 two-letter code for the culture (<see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>)</para>
        /// <para>currentUICulture - Information about the ISO 639-1 two-letter code for the UI culture (<see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>)</para>
        /// </summary>
        /// <param name="serverName"/>
        /// <param name="serverPort"/>
        /// <param name="tenantName"/>
        /// <param name="userName"/>
        /// <param name="userPassword"/>
        /// <param name="domain"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public bool PreLoad(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture)
        {
            return base.Channel.PreLoad(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<bool> PreLoadAsync(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture)
        {
            return base.Channel.PreLoadAsync(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsResponse JalraRex.Priterel4.KXWebService40Soap.CreateUrlIntegrationLinksForDocuments(JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest request)
        {
            return base.Channel.CreateUrlIntegrationLinksForDocuments(request);
        }
        
        /// <summary>
        /// Create Url integration links for documents
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>documentList - Array of SDocument objects</para>
        ///                 <para>currentCulture - Information about the ISO 639-1 two-letter code for the culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        ///                 <para>currentUICulture - Information about the ISO 639-1 two-letter code for the UI culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentList"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public string[] CreateUrlIntegrationLinksForDocuments(string userGuid, JalraRex.Priterel4.SDocument[] documentList, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest inValue = new JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest();
            inValue.userGuid = userGuid;
            inValue.documentList = documentList;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateUrlIntegrationLinksForDocuments(inValue).CreateUrlIntegrationLinksForDocumentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsResponse> JalraRex.Priterel4.KXWebService40Soap.CreateUrlIntegrationLinksForDocumentsAsync(JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest request)
        {
            return base.Channel.CreateUrlIntegrationLinksForDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsResponse> CreateUrlIntegrationLinksForDocumentsAsync(string userGuid, JalraRex.Priterel4.SDocument[] documentList, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest inValue = new JalraRex.Priterel4.CreateUrlIntegrationLinksForDocumentsRequest();
            inValue.userGuid = userGuid;
            inValue.documentList = documentList;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CreateUrlIntegrationLinksForDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionResponse JalraRex.Priterel4.KXWebService40Soap.GetTemporaryReleasedDossiersForExtension(JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest request)
        {
            return base.Channel.GetTemporaryReleasedDossiersForExtension(request);
        }
        
        /// <summary>
        /// Get Temporary Released Dossiers For Extension
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>dossierExtension - File extension of dossier</para>
        ///                 <para>propertyTypes - Array of property types to return</para>
        ///                 <para>currentCulture - Information about the ISO 639-1 two-letter code for the culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        ///                 <para>currentUICulture - Information about the ISO 639-1 two-letter code for the UI culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="dossierExtension"/>
        /// <param name="propertyTypes"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public JalraRex.Priterel4.SReleasedDossier[] GetTemporaryReleasedDossiersForExtension(string userGuid, string dossierExtension, string[] propertyTypes, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest inValue = new JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest();
            inValue.userGuid = userGuid;
            inValue.dossierExtension = dossierExtension;
            inValue.propertyTypes = propertyTypes;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetTemporaryReleasedDossiersForExtension(inValue).GetTemporaryReleasedDossiersForExtensionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionResponse> JalraRex.Priterel4.KXWebService40Soap.GetTemporaryReleasedDossiersForExtensionAsync(JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest request)
        {
            return base.Channel.GetTemporaryReleasedDossiersForExtensionAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionResponse> GetTemporaryReleasedDossiersForExtensionAsync(string userGuid, string dossierExtension, string[] propertyTypes, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest inValue = new JalraRex.Priterel4.GetTemporaryReleasedDossiersForExtensionRequest();
            inValue.userGuid = userGuid;
            inValue.dossierExtension = dossierExtension;
            inValue.propertyTypes = propertyTypes;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetTemporaryReleasedDossiersForExtensionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetTemporaryReleasedDossierFilesResponse JalraRex.Priterel4.KXWebService40Soap.GetTemporaryReleasedDossierFiles(JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest request)
        {
            return base.Channel.GetTemporaryReleasedDossierFiles(request);
        }
        
        /// <summary>
        /// Gets temporary released dossier files
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>dossierID - Dossier ID</para>
        ///                 <para>propertyTypes - Array of property types to return</para>
        ///                 <para>currentCulture - Information about the ISO 639-1 two-letter code for the culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        ///                 <para>currentUICulture - Information about the ISO 639-1 two-letter code for the UI culture (
        /// <see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>
        /// )</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="dossierID"/>
        /// <param name="propertyTypes"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public JalraRex.Priterel4.SReleasedDossierFile[] GetTemporaryReleasedDossierFiles(string userGuid, string dossierID, string[] propertyTypes, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest inValue = new JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest();
            inValue.userGuid = userGuid;
            inValue.dossierID = dossierID;
            inValue.propertyTypes = propertyTypes;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetTemporaryReleasedDossierFiles(inValue).GetTemporaryReleasedDossierFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetTemporaryReleasedDossierFilesResponse> JalraRex.Priterel4.KXWebService40Soap.GetTemporaryReleasedDossierFilesAsync(JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest request)
        {
            return base.Channel.GetTemporaryReleasedDossierFilesAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetTemporaryReleasedDossierFilesResponse> GetTemporaryReleasedDossierFilesAsync(string userGuid, string dossierID, string[] propertyTypes, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest inValue = new JalraRex.Priterel4.GetTemporaryReleasedDossierFilesRequest();
            inValue.userGuid = userGuid;
            inValue.dossierID = dossierID;
            inValue.propertyTypes = propertyTypes;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetTemporaryReleasedDossierFilesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAccessLogListResponse JalraRex.Priterel4.KXWebService40Soap.GetAccessLogList(JalraRex.Priterel4.GetAccessLogListRequest request)
        {
            return base.Channel.GetAccessLogList(request);
        }
        
        public JalraRex.Priterel4.SDocumentAccessLog[] GetAccessLogList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetAccessLogListRequest inValue = new JalraRex.Priterel4.GetAccessLogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAccessLogList(inValue).GetAccessLogListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetAccessLogListResponse> JalraRex.Priterel4.KXWebService40Soap.GetAccessLogListAsync(JalraRex.Priterel4.GetAccessLogListRequest request)
        {
            return base.Channel.GetAccessLogListAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAccessLogListResponse> GetAccessLogListAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetAccessLogListRequest inValue = new JalraRex.Priterel4.GetAccessLogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAccessLogListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetHistoryLogListResponse JalraRex.Priterel4.KXWebService40Soap.GetHistoryLogList(JalraRex.Priterel4.GetHistoryLogListRequest request)
        {
            return base.Channel.GetHistoryLogList(request);
        }
        
        public JalraRex.Priterel4.SDocumentHistoryLog[] GetHistoryLogList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture, int pageSize, out bool hasMore)
        {
            JalraRex.Priterel4.GetHistoryLogListRequest inValue = new JalraRex.Priterel4.GetHistoryLogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.pageSize = pageSize;
            JalraRex.Priterel4.GetHistoryLogListResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetHistoryLogList(inValue);
            hasMore = retVal.hasMore;
            return retVal.GetHistoryLogListResult;
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetHistoryLogListResponse> GetHistoryLogListAsync(JalraRex.Priterel4.GetHistoryLogListRequest request)
        {
            return base.Channel.GetHistoryLogListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetFullTextDiffResponse JalraRex.Priterel4.KXWebService40Soap.GetFullTextDiff(JalraRex.Priterel4.GetFullTextDiffRequest request)
        {
            return base.Channel.GetFullTextDiff(request);
        }
        
        /// <summary>
        /// GetFullTextDiff
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="storeID"/>
        /// <param name="firstVersionID"/>
        /// <param name="secondVersionID"/>
        /// <param name="firstVersion"/>
        /// <param name="secondVersion"/>
        public string GetFullTextDiff(string userGuid, string documentID, string storeID, string firstVersionID, string secondVersionID, out string firstVersion, out string secondVersion)
        {
            JalraRex.Priterel4.GetFullTextDiffRequest inValue = new JalraRex.Priterel4.GetFullTextDiffRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.firstVersionID = firstVersionID;
            inValue.secondVersionID = secondVersionID;
            JalraRex.Priterel4.GetFullTextDiffResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetFullTextDiff(inValue);
            firstVersion = retVal.firstVersion;
            secondVersion = retVal.secondVersion;
            return retVal.GetFullTextDiffResult;
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetFullTextDiffResponse> GetFullTextDiffAsync(JalraRex.Priterel4.GetFullTextDiffRequest request)
        {
            return base.Channel.GetFullTextDiffAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetSubscriptionListResponse JalraRex.Priterel4.KXWebService40Soap.GetSubscriptionList(JalraRex.Priterel4.GetSubscriptionListRequest request)
        {
            return base.Channel.GetSubscriptionList(request);
        }
        
        public JalraRex.Priterel4.SSubscription[] GetSubscriptionList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetSubscriptionListRequest inValue = new JalraRex.Priterel4.GetSubscriptionListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSubscriptionList(inValue).GetSubscriptionListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetSubscriptionListResponse> JalraRex.Priterel4.KXWebService40Soap.GetSubscriptionListAsync(JalraRex.Priterel4.GetSubscriptionListRequest request)
        {
            return base.Channel.GetSubscriptionListAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetSubscriptionListResponse> GetSubscriptionListAsync(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetSubscriptionListRequest inValue = new JalraRex.Priterel4.GetSubscriptionListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetSubscriptionListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetChangeLogListResponse JalraRex.Priterel4.KXWebService40Soap.GetChangeLogList(JalraRex.Priterel4.GetChangeLogListRequest request)
        {
            return base.Channel.GetChangeLogList(request);
        }
        
        public JalraRex.Priterel4.SDocumentHistoryLog[] GetChangeLogList(string userGuid, string documentID, string storeID, string currentCulture, string currentUICulture, int pageSize, out bool hasMore)
        {
            JalraRex.Priterel4.GetChangeLogListRequest inValue = new JalraRex.Priterel4.GetChangeLogListRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.pageSize = pageSize;
            JalraRex.Priterel4.GetChangeLogListResponse retVal = ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetChangeLogList(inValue);
            hasMore = retVal.hasMore;
            return retVal.GetChangeLogListResult;
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetChangeLogListResponse> GetChangeLogListAsync(JalraRex.Priterel4.GetChangeLogListRequest request)
        {
            return base.Channel.GetChangeLogListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.CheckSignaturesResponse JalraRex.Priterel4.KXWebService40Soap.CheckSignatures(JalraRex.Priterel4.CheckSignaturesRequest request)
        {
            return base.Channel.CheckSignatures(request);
        }
        
        /// <summary>
        /// CheckSignatures
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="storeID"/>
        /// <param name="versionID"/>
        public JalraRex.Priterel4.SSignatureCheck[] CheckSignatures(string userGuid, string documentID, string storeID, string versionID)
        {
            JalraRex.Priterel4.CheckSignaturesRequest inValue = new JalraRex.Priterel4.CheckSignaturesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckSignatures(inValue).CheckSignaturesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.CheckSignaturesResponse> JalraRex.Priterel4.KXWebService40Soap.CheckSignaturesAsync(JalraRex.Priterel4.CheckSignaturesRequest request)
        {
            return base.Channel.CheckSignaturesAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.CheckSignaturesResponse> CheckSignaturesAsync(string userGuid, string documentID, string storeID, string versionID)
        {
            JalraRex.Priterel4.CheckSignaturesRequest inValue = new JalraRex.Priterel4.CheckSignaturesRequest();
            inValue.userGuid = userGuid;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.versionID = versionID;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).CheckSignaturesAsync(inValue);
        }
        
        /// <summary>
        /// RenameFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderName"/>
        /// <param name="folderPath"/>
        /// <param name="schemaLanguage"/>
        public JalraRex.Priterel4.SFolderInfo RenameFolder(string userGuid, string folderName, string folderPath, string schemaLanguage)
        {
            return base.Channel.RenameFolder(userGuid, folderName, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SFolderInfo> RenameFolderAsync(string userGuid, string folderName, string folderPath, string schemaLanguage)
        {
            return base.Channel.RenameFolderAsync(userGuid, folderName, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// RenameDocumentInFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="documentID"/>
        /// <param name="newName"/>
        /// <param name="parentFolderPath"/>
        /// <param name="schemaLanguage"/>
        public void RenameDocumentInFolder(string userGuid, string documentID, string newName, string parentFolderPath, string schemaLanguage)
        {
            base.Channel.RenameDocumentInFolder(userGuid, documentID, newName, parentFolderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task RenameDocumentInFolderAsync(string userGuid, string documentID, string newName, string parentFolderPath, string schemaLanguage)
        {
            return base.Channel.RenameDocumentInFolderAsync(userGuid, documentID, newName, parentFolderPath, schemaLanguage);
        }
        
        /// <summary>
        /// SetSearchFolderColumns
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="searchFolderColumnsConfig"/>
        /// <param name="schemaLanguage"/>
        public void SetSearchFolderColumns(string userGuid, string folderPath, JalraRex.Priterel4.SSearchFolderColumnsConfig searchFolderColumnsConfig, string schemaLanguage)
        {
            base.Channel.SetSearchFolderColumns(userGuid, folderPath, searchFolderColumnsConfig, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task SetSearchFolderColumnsAsync(string userGuid, string folderPath, JalraRex.Priterel4.SSearchFolderColumnsConfig searchFolderColumnsConfig, string schemaLanguage)
        {
            return base.Channel.SetSearchFolderColumnsAsync(userGuid, folderPath, searchFolderColumnsConfig, schemaLanguage);
        }
        
        /// <summary>
        /// EditSearchFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="searchFolder"/>
        /// <param name="schemaLanguage"/>
        /// <param name="uiLanguage"/>
        public void EditSearchFolder(string userGuid, JalraRex.Priterel4.SSearchFolderData searchFolder, string schemaLanguage, string uiLanguage)
        {
            base.Channel.EditSearchFolder(userGuid, searchFolder, schemaLanguage, uiLanguage);
        }
        
        public System.Threading.Tasks.Task EditSearchFolderAsync(string userGuid, JalraRex.Priterel4.SSearchFolderData searchFolder, string schemaLanguage, string uiLanguage)
        {
            return base.Channel.EditSearchFolderAsync(userGuid, searchFolder, schemaLanguage, uiLanguage);
        }
        
        /// <summary>
        /// EditFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folder"/>
        /// <param name="schemaLanguage"/>
        /// <param name="uiLanguage"/>
        public JalraRex.Priterel4.SFolderInfo EditFolder(string userGuid, JalraRex.Priterel4.SFolderData folder, string schemaLanguage, string uiLanguage)
        {
            return base.Channel.EditFolder(userGuid, folder, schemaLanguage, uiLanguage);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SFolderInfo> EditFolderAsync(string userGuid, JalraRex.Priterel4.SFolderData folder, string schemaLanguage, string uiLanguage)
        {
            return base.Channel.EditFolderAsync(userGuid, folder, schemaLanguage, uiLanguage);
        }
        
        /// <summary>
        /// CreateSearchFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="searchFolder"/>
        /// <param name="schemaLanguage"/>
        /// <param name="uiLanguage"/>
        public void CreateSearchFolder(string userGuid, JalraRex.Priterel4.SSearchFolderData searchFolder, string schemaLanguage, string uiLanguage)
        {
            base.Channel.CreateSearchFolder(userGuid, searchFolder, schemaLanguage, uiLanguage);
        }
        
        public System.Threading.Tasks.Task CreateSearchFolderAsync(string userGuid, JalraRex.Priterel4.SSearchFolderData searchFolder, string schemaLanguage, string uiLanguage)
        {
            return base.Channel.CreateSearchFolderAsync(userGuid, searchFolder, schemaLanguage, uiLanguage);
        }
        
        /// <summary>
        /// CreateSearchFolderSimple
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="folderName"/>
        /// <param name="schemaLanguage"/>
        public JalraRex.Priterel4.SFolderInfo CreateSearchFolderSimple(string userGuid, string folderPath, string folderName, string schemaLanguage)
        {
            return base.Channel.CreateSearchFolderSimple(userGuid, folderPath, folderName, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SFolderInfo> CreateSearchFolderSimpleAsync(string userGuid, string folderPath, string folderName, string schemaLanguage)
        {
            return base.Channel.CreateSearchFolderSimpleAsync(userGuid, folderPath, folderName, schemaLanguage);
        }
        
        /// <summary>
        /// CreateFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="folderName"/>
        /// <param name="schemaLanguage"/>
        public JalraRex.Priterel4.SFolderInfo CreateFolder(string userGuid, string folderPath, string folderName, string schemaLanguage)
        {
            return base.Channel.CreateFolder(userGuid, folderPath, folderName, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.SFolderInfo> CreateFolderAsync(string userGuid, string folderPath, string folderName, string schemaLanguage)
        {
            return base.Channel.CreateFolderAsync(userGuid, folderPath, folderName, schemaLanguage);
        }
        
        /// <summary>
        /// DeleteSearchFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="schemaLanguage"/>
        public void DeleteSearchFolder(string userGuid, string folderPath, string schemaLanguage)
        {
            base.Channel.DeleteSearchFolder(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task DeleteSearchFolderAsync(string userGuid, string folderPath, string schemaLanguage)
        {
            return base.Channel.DeleteSearchFolderAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// DeleteFolder
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="schemaLanguage"/>
        public void DeleteFolder(string userGuid, string folderPath, string schemaLanguage)
        {
            base.Channel.DeleteFolder(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task DeleteFolderAsync(string userGuid, string folderPath, string schemaLanguage)
        {
            return base.Channel.DeleteFolderAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// DeleteFolderReference
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="schemaLanguage"/>
        public void DeleteFolderReference(string userGuid, string folderPath, string schemaLanguage)
        {
            base.Channel.DeleteFolderReference(userGuid, folderPath, schemaLanguage);
        }
        
        public System.Threading.Tasks.Task DeleteFolderReferenceAsync(string userGuid, string folderPath, string schemaLanguage)
        {
            return base.Channel.DeleteFolderReferenceAsync(userGuid, folderPath, schemaLanguage);
        }
        
        /// <summary>
        /// SetFolderProperties
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>folderPath - Full folder path (folder and tray)</para>
        ///                 <para>properties - Properties (delimiter is ';', add '-' prefix to exclude especific property from access, add '+' for including a propert into action) e.g. read;write;-delete;+download;-archive</para>
        ///                 <para>includeSubFolders - (optional) Include sub folders</para>
        ///                 <para>inheritFromParent - (optional) Inherit from parent, uses properties argument</para>
        ///                 <para>currentUICulture - (optional) Information about the ISO 639-1 two-letter code for the UI culture (<see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>)</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="properties"/>
        /// <param name="includeSubFolders"/>
        /// <param name="inheritFromParent"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public bool SetFolderProperties(string userGuid, string folderPath, string[] properties, bool includeSubFolders, bool inheritFromParent, string currentCulture, string currentUICulture)
        {
            return base.Channel.SetFolderProperties(userGuid, folderPath, properties, includeSubFolders, inheritFromParent, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<bool> SetFolderPropertiesAsync(string userGuid, string folderPath, string[] properties, bool includeSubFolders, bool inheritFromParent, string currentCulture, string currentUICulture)
        {
            return base.Channel.SetFolderPropertiesAsync(userGuid, folderPath, properties, includeSubFolders, inheritFromParent, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// ResetFolderProperties
        ///                 <para>userGuid - Identification number of the user</para>
        ///                 <para>folderPath - Full folder path (folder and tray)</para>
        ///                 <para>currentCulture - Information about the ISO 639-1 two-letter code for the culture (<see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>)</para>
        ///                 <para>currentUICulture - Information about the ISO 639-1 two-letter code for the UI culture (<see href="https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx"/>)</para>
        /// </summary>
        /// <param name="userGuid"/>
        /// <param name="folderPath"/>
        /// <param name="currentCulture"/>
        /// <param name="currentUICulture"/>
        public bool ResetFolderProperties(string userGuid, string folderPath, string currentCulture, string currentUICulture)
        {
            return base.Channel.ResetFolderProperties(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        public System.Threading.Tasks.Task<bool> ResetFolderPropertiesAsync(string userGuid, string folderPath, string currentCulture, string currentUICulture)
        {
            return base.Channel.ResetFolderPropertiesAsync(userGuid, folderPath, currentCulture, currentUICulture);
        }
        
        /// <summary>
        /// Decrypt URL
        ///                 <para>url - The URL to decrypt</para>
        /// </summary>
        /// <param name="url"/>
        public string DecryptURL(string url)
        {
            return base.Channel.DecryptURL(url);
        }
        
        /// <summary>
        /// Decrypt URL
        ///                 <para>url - The URL to decrypt</para>
        /// </summary>
        /// <param name="url"/>
        public System.Threading.Tasks.Task<string> DecryptURLAsync(string url)
        {
            return base.Channel.DecryptURLAsync(url);
        }
        
        /// <summary>
        /// Encrypt URL
        ///                 <para>url - The URL to encrypt</para>
        ///                 <para>lifetime - The url's lifetime in hours</para>
        /// </summary>
        /// <param name="url"/>
        /// <param name="lifetime"/>
        public string EncryptURL(string url, int lifetime)
        {
            return base.Channel.EncryptURL(url, lifetime);
        }
        
        /// <summary>
        /// Encrypt URL
        ///                 <para>url - The URL to encrypt</para>
        ///                 <para>lifetime - The url's lifetime in hours</para>
        /// </summary>
        /// <param name="url"/>
        /// <param name="lifetime"/>
        public System.Threading.Tasks.Task<string> EncryptURLAsync(string url, int lifetime)
        {
            return base.Channel.EncryptURLAsync(url, lifetime);
        }
        
        public bool ModifyAnnotationStamp(string userGuid, string stamp, JalraRex.Priterel4.StampModifier stampModifier)
        {
            return base.Channel.ModifyAnnotationStamp(userGuid, stamp, stampModifier);
        }
        
        public System.Threading.Tasks.Task<bool> ModifyAnnotationStampAsync(string userGuid, string stamp, JalraRex.Priterel4.StampModifier stampModifier)
        {
            return base.Channel.ModifyAnnotationStampAsync(userGuid, stamp, stampModifier);
        }
        
        public string[] GetAllAnnotationStamps(string userGuid, JalraRex.Priterel4.StampValidity stampValidity)
        {
            return base.Channel.GetAllAnnotationStamps(userGuid, stampValidity);
        }
        
        public System.Threading.Tasks.Task<string[]> GetAllAnnotationStampsAsync(string userGuid, JalraRex.Priterel4.StampValidity stampValidity)
        {
            return base.Channel.GetAllAnnotationStampsAsync(userGuid, stampValidity);
        }
        
        public void SaveDefaultRectangleAnnotation(string userGuid, bool isTransparent, int colorARGB, string securityLevel)
        {
            base.Channel.SaveDefaultRectangleAnnotation(userGuid, isTransparent, colorARGB, securityLevel);
        }
        
        public System.Threading.Tasks.Task SaveDefaultRectangleAnnotationAsync(string userGuid, bool isTransparent, int colorARGB, string securityLevel)
        {
            return base.Channel.SaveDefaultRectangleAnnotationAsync(userGuid, isTransparent, colorARGB, securityLevel);
        }
        
        public string GetDefaultRectangleAnnotation(string userGuid, bool isTransparent)
        {
            return base.Channel.GetDefaultRectangleAnnotation(userGuid, isTransparent);
        }
        
        public System.Threading.Tasks.Task<string> GetDefaultRectangleAnnotationAsync(string userGuid, bool isTransparent)
        {
            return base.Channel.GetDefaultRectangleAnnotationAsync(userGuid, isTransparent);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalraRex.Priterel4.GetAllLifeCyclesResponse JalraRex.Priterel4.KXWebService40Soap.GetAllLifeCycles(JalraRex.Priterel4.GetAllLifeCyclesRequest request)
        {
            return base.Channel.GetAllLifeCycles(request);
        }
        
        public JalraRex.Priterel4.SLifeCycle[] GetAllLifeCycles(string userGuid, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetAllLifeCyclesRequest inValue = new JalraRex.Priterel4.GetAllLifeCyclesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllLifeCycles(inValue).GetAllLifeCyclesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllLifeCyclesResponse> JalraRex.Priterel4.KXWebService40Soap.GetAllLifeCyclesAsync(JalraRex.Priterel4.GetAllLifeCyclesRequest request)
        {
            return base.Channel.GetAllLifeCyclesAsync(request);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel4.GetAllLifeCyclesResponse> GetAllLifeCyclesAsync(string userGuid, string currentCulture, string currentUICulture)
        {
            JalraRex.Priterel4.GetAllLifeCyclesRequest inValue = new JalraRex.Priterel4.GetAllLifeCyclesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((JalraRex.Priterel4.KXWebService40Soap)(this)).GetAllLifeCyclesAsync(inValue);
        }
    }
}
