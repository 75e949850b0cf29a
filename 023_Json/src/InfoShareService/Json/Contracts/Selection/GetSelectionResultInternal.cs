/*
 * Wraps one SelectionContract as GetSelectionResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSelectionResultInternal
    {
         public  SelectionContract GetSelectionResult = default(SelectionContract);
    }
}
