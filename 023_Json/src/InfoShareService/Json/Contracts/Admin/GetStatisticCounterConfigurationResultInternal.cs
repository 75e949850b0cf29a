/*
 * Wraps an array of StatisticCounterConfigurationContract; the array is null, not empty, until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetStatisticCounterConfigurationResultInternal
    {
         public  StatisticCounterConfigurationContract[] GetStatisticCounterConfigurationResult = default(StatisticCounterConfigurationContract[]);
    }
}
