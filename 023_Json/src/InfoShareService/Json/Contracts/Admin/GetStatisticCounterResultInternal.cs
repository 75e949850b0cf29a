/*
 * Holds an array of StatisticCounterItemContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetStatisticCounterResultInternal
    {
         public  StatisticCounterItemContract[] GetStatisticCounterResult = default(StatisticCounterItemContract[]);
    }
}
