/*
 * Links a document type number to a purchase order item type for one company, with a sequential id
 * and an edit flag.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentTypePurchaseOrderItemTypeContract
	{
	
		public int SequentialId;
	
		public bool IsEdited;
	
		public String CompanyNumber;
	
		public String DocumentTypeNumber;
	
		public String DocumentTypePurchaseOrderItemType;
	
		public String ExternalSystemId;
	}
}
