/*
 * Holds an array of CultureInfoContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSystemCulturesResultInternal
    {
         public  CultureInfoContract[] GetSystemCulturesResult = default(CultureInfoContract[]);
    }
}
