namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Result envelope holding the request outcome, an edited-entries flag and the document type
	/// rows.
	/// </summary>
	public class DocumentTypesResultContract
	{
	
		public RequestResultContract RequestResult;
	
		public bool HasEditedEntries;
	
		public DocumentTypeContract[] DocumentTypes;
	}
}
