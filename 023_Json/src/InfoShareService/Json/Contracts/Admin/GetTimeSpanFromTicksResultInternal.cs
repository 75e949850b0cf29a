/*
 * Holds an array of TimeSpanContract, where the time variant holds one value.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTimeSpanFromTicksResultInternal
    {
         public  TimeSpanContract[] GetTimeSpanFromTicksResult = default(TimeSpanContract[]);
    }
}
