/*
 * Holds IndexFragmentationContract rows as an array, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetIndexFragmentationResultInternal
    {
         public  IndexFragmentationContract[] GetIndexFragmentationResult = default(IndexFragmentationContract[]);
    }
}
