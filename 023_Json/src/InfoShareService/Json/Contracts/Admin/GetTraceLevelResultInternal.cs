/*
 * Holds the trace level as an int, which is 0 when never set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTraceLevelResultInternal
    {
         public  int GetTraceLevelResult = default(int);
    }
}
