/*
 * Holds a single TimeSpanContract, where the ticks variant holds an array.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTimeSpanFromTimeResultInternal
    {
         public  TimeSpanContract GetTimeSpanFromTimeResult = default(TimeSpanContract);
    }
}
