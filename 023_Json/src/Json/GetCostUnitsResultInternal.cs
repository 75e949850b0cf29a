/*
 * Holds one CostUnitsResultContract reference, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCostUnitsResultInternal
    {
        public CostUnitsResultContract GetCostUnitsResult;

    }
}
