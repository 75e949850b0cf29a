/*
 * Holds global configuration as public fields. Each initialized field starts at null, 0 or false,
 * and the three FolderPathContract fields start at their type's default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GlobalSettingsContract
    {
         /// <summary>
         /// The three DataProviderFor* ints are independent of each other; nothing here ties them
         /// to DataProviderURL or limits their range.
         /// </summary>
         public  int DataProviderForImport = default(int);
         public  int DataProviderForPropertyEdit = default(int);
         public  int DataProviderForSearch = default(int);
         public  string DataProviderURL = default(string);
         public  int DataProviderTimeout = default(int);
         public  bool UsePasswordProtectionForZip = default(bool);
         public  bool CADIntegrationActive = default(bool);
         public  bool ProcessRespectProtectionDomainForUsers = default(bool);
         public  int PageCountForStreamingUsers = default(int);
         public  string CADIntegrationExtensions = default(string);
         public  FolderPathContract TextModuleFolder;
         public  FolderPathContract TemplateFolder;
         public  FolderPathContract ProcessStoreSearches;
         public  string CADIntegrationWebserviceURL = default(string);
         public  string EmailSendTimeMode = default(string);
         public  string UrlLink = default(string);
         public  string UrlPlaceholderDocId = default(string);
         public  string UrlPlaceholderStoreId = default(string);
         public  int DefaultImportTemplateChangeActionKey = default(int);
         public  bool ShowTemplateChangeOptionsDialogKey = default(bool);
         /// <summary>
         /// This is stored as a long, unlike the int settings, so values past the int range fit.
         /// </summary>
         public  long DocumentReminderInterval = default(long);
         public  string PaperBinProtectionDomainId = default(string);
         /// <summary>
         /// MaxValueForProposal and MinValueForProposal both start at 0, and this type does not
         /// check that Min is not above Max.
         /// </summary>
         public  int MaxValueForProposal = default(int);
         public  int MinValueForProposal = default(int);
         public  bool RespectImportTemplateInEditProperties = default(bool);
         /// <summary>
         /// The three *MailTemplateId fields are plain id strings and are not checked against
         /// anything here.
         /// </summary>
         public  string VerificationCodeMailTemplateId = default(string);
         public  string ResetUserPasswordMailTemplateId = default(string);
         public  bool ShowPropertyEditAfterCheckIn = default(bool);
         public  bool ShowExtendedMessagesInProcessManagement = default(bool);
         /// <summary>
         /// SessionCount is a long here, matching InfoStoreContract.SessionCount.
         /// </summary>
         public  long SessionCount = default(long);
         public  string DocumentShareMailTemplateId = default(string);
    }
}
