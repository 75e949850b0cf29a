/*
 * Wraps an array of StatisticCounterDescriptionContract; the array is null, not empty, until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetStatisticCounterDescriptionResultInternal
    {
         public  StatisticCounterDescriptionContract[] GetStatisticCounterDescriptionResult = default(StatisticCounterDescriptionContract[]);
    }
}
