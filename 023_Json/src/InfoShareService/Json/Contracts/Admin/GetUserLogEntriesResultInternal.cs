/*
 * Wraps an array of UserLogEntryContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserLogEntriesResultInternal
    {
         public  UserLogEntryContract[] GetUserLogEntriesResult = default(UserLogEntryContract[]);
    }
}
