/*
 * Wraps one TermsOfPaymentsResultContract as GetTermsOfPaymentsResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTermsOfPaymentsResultInternal
    {
         public  TermsOfPaymentsResultContract GetTermsOfPaymentsResult = default(TermsOfPaymentsResultContract);
    }
}
