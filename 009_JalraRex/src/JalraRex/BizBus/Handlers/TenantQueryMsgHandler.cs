/*
 * Answers a tenant query by sending getTenants through ServiceNetClient and mapping the reply into
 * tenant DTOs that are placed on the result message.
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

    public class TenantQueryMsgHandler : QueryHandlerBase<TenantQueryMsg, TenantQueryMsgDto, TenantMsgDto, TenantQueryResultMsg, TenantQueryMsgDtoValidator>
    {
        public TenantQueryMsgHandler(IMessageSender sender, ILogger<TenantQueryMsgHandler> logger) : base(sender, logger)
        {
        }


        protected override TenantQueryMsgDto GetDto(TenantQueryMsg message)
        {
            return message.QueryMsg;
        }

        protected override async Task<TenantMsgDto[]> GetQueryResult(TenantQueryMsgDto dto)
        {
            // The request DataSet stays empty, with no init table and no tenant GUID, and the
            // mapper gets no tenant GUID either, unlike the other handlers here; no field of the
            // incoming query DTO is read.
            var query = new DataSet();
            var result = TenantMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getTenants,query));
            return result.ToArray();
        }

        protected override void OnAssignResult(TenantQueryResultMsg resultMessage, TenantMsgDto[] result)
        {
            resultMessage.TenantResults = result;
        }
    }
}
