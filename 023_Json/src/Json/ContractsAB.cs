// Die Verträge mit A und B; Felder nur, soweit Aufrufer und Nachbarverträge sie nennen
// (AuditConfigurationContract wie der WCF-Vertrag in 009 JalraRex.Priterel5).
namespace Com.Priterel.InfoShareService.Json
{
	public class AbonnementContract
	{
	}

	public class AccessLogItemContract
	{
	}

	public class AccessOperationCategoryContract
	{
	}

	public class AccessOperationContract
	{
	}

	public class AccountingPeriodUpdateContract
	{
		public string Update;
		public string CompanyNumber;
		public string AccountingPeriodNumber;
	}

	public class AccountingPeriodsResultContract
	{
		public RequestResultContract RequestResult;
		public bool HasEditedEntries;
	}

	public class AdvancedProcessStoreContract
	{
	}

	public class AdvancedSchemaStoreContract
	{
	}

	public class AdvancedSecurityStoreContract
	{
	}

	public class AnalyzerDocumentCountContract
	{
	}

	public class AnnotationManagerContract
	{
	}

	public class AnnotationSettingsContract
	{
	}

	public class ApiTokenOptionsContract
	{
	}

	public class ApplicationExecutionInfoContract
	{
	}

	public class AssemblyInfoContract
	{
	}

	public class AttachmentInfoContract
	{
	}

	public class AuditAdministrationContract
	{
	}

	public class AuditConfigurationContract
	{
		public bool LogAdministrativeChanges;
		public string LogAdministrativeChangesActivationDateTime;
		public bool LogAuthentication;
		public string LogAuthenticationActivationDateTime;
		public bool LogDocumentOperations;
		public string LogDocumentOperationsActivationDateTime;
		public bool ProtectFromDelete;
		public string ProtectFromDeleteActivationDateTime;
	}

	public class AuditDocumentContract
	{
	}

	public class AuditDocumentPropertyContract
	{
	}

	public class AuditLogonContract
	{
	}

	public class BlobContract
	{
	}

	public class BlobSettingsStoreContract
	{
	}

	public class BlobStoreProviderContract
	{
	}

	public class BlogContract
	{
	}
}
