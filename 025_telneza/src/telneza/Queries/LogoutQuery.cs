/*
 * Sends the global logout command and then disconnects; the disconnect runs whatever result the
 * server returns, but not when the send itself throws. A successful answer yields true.
 */
namespace TelneZa.Queries
{
    using System.Data;
    using System.Threading.Tasks;

    using QueryType = IxtaVik.QueryType;

    internal class LogoutQuery : ObbenixQuery<bool>, ILogoutQuery, IResultQuery<bool>
    {
        public LogoutQuery(IQueryManager queryManager)
            : base(queryManager, TzCommand.CMD_GLOBAL_LOGOUT, QueryType.Data)
        {
        }

        protected override bool ResultFrom(DataSet ds) => true;

        protected override Task OnAfterGetResultAsync() => this._queryManager.DisconnectAsync();

        protected override void OnAfterGetResult() => this._queryManager.Disconnect();
    }
}
