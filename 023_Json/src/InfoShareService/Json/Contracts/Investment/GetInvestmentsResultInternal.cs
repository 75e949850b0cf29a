/*
 * Wraps one InvestmentsResultContract as GetInvestmentsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetInvestmentsResultInternal
    {
         public  InvestmentsResultContract GetInvestmentsResult = default(InvestmentsResultContract);
    }
}
