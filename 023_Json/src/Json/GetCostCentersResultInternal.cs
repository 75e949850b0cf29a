/*
 * Holds one CostCentersResultContract reference, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCostCentersResultInternal
    {
        public CostCentersResultContract GetCostCentersResult;

    }
}
