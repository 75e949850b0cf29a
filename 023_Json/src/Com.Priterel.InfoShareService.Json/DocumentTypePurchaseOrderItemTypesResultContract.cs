/*
 * Result envelope holding the request outcome, an edited-entries flag and the array of item type
 * rows.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class DocumentTypePurchaseOrderItemTypesResultContract
	{
	
		public RequestResultContract RequestResult;
	
		public bool HasEditedEntries;
	
		public DocumentTypePurchaseOrderItemTypeContract[] DocumentTypePurchaseOrderItemTypes;
	}
}
