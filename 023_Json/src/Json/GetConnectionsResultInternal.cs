/*
 * Holds one RemoteConnectionContract array; the field is null before assignment.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetConnectionsResultInternal
    {
        public RemoteConnectionContract[] GetConnectionsResult;

    }
}
