/*
 * Wraps one LastConnectionDateContract as GetLastConnectionDateResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetLastConnectionDateResultInternal
    {
         public  LastConnectionDateContract GetLastConnectionDateResult = default(LastConnectionDateContract);
    }
}
