/*
 * Line-item verification modes; Yes is 0, so unset fields read Yes.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum DocumentTypeVerifyLineItemsEnum
	{
		Yes = 0,
		No = 1,
		Totals = 2,
	}
}
