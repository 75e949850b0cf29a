/*
 * Wraps one GlobalSettingsContract as GetGlobalSettingsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetGlobalSettingsResultInternal
    {
         public  GlobalSettingsContract GetGlobalSettingsResult = default(GlobalSettingsContract);
    }
}
