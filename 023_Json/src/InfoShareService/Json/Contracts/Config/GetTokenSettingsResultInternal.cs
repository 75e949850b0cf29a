/*
 * Holds an array of TokenLoginSettingsContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTokenSettingsResultInternal
    {
         public  TokenLoginSettingsContract[] GetTokenSettingsResult = default(TokenLoginSettingsContract[]);
    }
}
