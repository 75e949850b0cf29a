/*
 * Answers a posting-account query. The request DataSet carries the tenant init table plus an
 * Account table listing the requested account types. The getAccounts command is sent through
 * ServiceNetClient, and the reply is mapped into posting-account DTOs that are attached to the
 * result message.
 */
using System.Data;
using System.Threading.Tasks;
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using JalraRex.BizBus.Mappers;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{

    public class PostingAccountQueryMsgHandler : QueryHandlerBase<PostingAccountQueryMsg, PostingAccountQueryMsgDto, PostingAccountMsgDto, PostingAccountQueryResultMsg, PostingAccountQueryMsgDtoValidator> 
    {
        public PostingAccountQueryMsgHandler(IMessageSender sender, ILogger<PostingAccountQueryMsgHandler> logger) : base(sender, logger)
        {
        }

        protected override PostingAccountQueryMsgDto GetDto(PostingAccountQueryMsg message)
        {
            return message.QueryDto;
        }

        protected override async Task<PostingAccountMsgDto[]> GetQueryResult(PostingAccountQueryMsgDto dto)
        {
            var ds = new DataSet();
            DataTableHelper.AddInitTable(ds, dto.TenantGuid);

            // Each requested account type becomes one row in the single int column accountType, so
            // types 1 and 4 give two rows. An empty AccountTypes list still sends the table, just
            // with no rows.
            var tableAccounts = ds.Tables.Add("Account");
            tableAccounts.Columns.Add("accountType", typeof(int));
            foreach (var accountType in dto.AccountTypes)
            {
                tableAccounts.Rows.Add(accountType);
            }

            var result = PostingAccountMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getAccounts, ds),dto.TenantGuid);
            return result.ToArray();
        }

        protected override void OnAssignResult(PostingAccountQueryResultMsg resultMessage, PostingAccountMsgDto[] result)
        {
            resultMessage.PostingAccountResults = result;
        }
    }
}
