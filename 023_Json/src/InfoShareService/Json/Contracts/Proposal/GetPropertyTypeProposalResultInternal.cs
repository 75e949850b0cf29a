/*
 * Holds property type proposals as a string array, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetPropertyTypeProposalResultInternal
    {
         public  string[] GetPropertyTypeProposalResult = default(string[]);
    }
}
