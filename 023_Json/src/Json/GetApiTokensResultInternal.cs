/*
 * Holds one ApiTokenOptionsContract array, null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetApiTokensResultInternal
    {
        public ApiTokenOptionsContract[] GetApiTokensResult;

    }
}
