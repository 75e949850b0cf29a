/*
 * Holds one DocumentTypePurchaseOrderItemTypesResultContract reference, which is null until it is
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentTypePurchaseOrderItemTypesResultInternal
    {
        public DocumentTypePurchaseOrderItemTypesResultContract GetDocumentTypePurchaseOrderItemTypesResult;

    }
}
