/*
 * Share record made of public fields only: an id, a definition name, a subject id and its security
 * handler entries.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentShareContract
	{
	
		public String Id;
	
		public String TempAccessDefinitionName;
	
		public String SubjectId;
	
		public SecurityHandlerDocumentContract[] SecurityHandlerDocuments;
	}
}
