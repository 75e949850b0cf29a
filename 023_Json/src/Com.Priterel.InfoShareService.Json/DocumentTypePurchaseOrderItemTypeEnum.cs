/*
 * Purchase-order item kinds; the default is IncomingDeliveryNoteItem (0), and Invalid is 4.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum DocumentTypePurchaseOrderItemTypeEnum
	{
		IncomingDeliveryNoteItem = 0,
		PurchaseOrderItem = 1,
		ContractItem = 2,
		TransportationOrderItem = 3,
		Invalid = 4,
	}
}
