/*
 * Wraps a single DatabaseInfoContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDatabaseInfoResultInternal
    {
        public DatabaseInfoContract GetDatabaseInfoResult;

    }
}
