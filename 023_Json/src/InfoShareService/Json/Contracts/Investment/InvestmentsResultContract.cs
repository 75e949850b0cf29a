/*
 * Returns an Investments array, which starts null, together with a RequestResult and a
 * HasEditedEntries flag.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InvestmentsResultContract
    {
         public  RequestResultContract RequestResult;
         public  bool HasEditedEntries = default(bool);
         public  InvestContract[] Investments = default(InvestContract[]);
    }
}
