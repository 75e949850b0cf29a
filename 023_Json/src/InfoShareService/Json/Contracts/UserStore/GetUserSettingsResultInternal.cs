/*
 * Wraps one UserSettingsContract as GetUserSettingsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserSettingsResultInternal
    {
         public  UserSettingsContract GetUserSettingsResult = default(UserSettingsContract);
    }
}
