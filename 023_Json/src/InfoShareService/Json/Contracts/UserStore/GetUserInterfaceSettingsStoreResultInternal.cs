/*
 * Wraps one UserInterfaceSettingsStoreContract as GetUserInterfaceSettingsStoreResult; the field
 * is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserInterfaceSettingsStoreResultInternal
    {
         public  UserInterfaceSettingsStoreContract GetUserInterfaceSettingsStoreResult = default(UserInterfaceSettingsStoreContract);
    }
}
