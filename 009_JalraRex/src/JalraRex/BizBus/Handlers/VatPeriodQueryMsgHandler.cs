/*
 * Answers a VAT period query: a DataSet holding only the tenant init table is sent as
 * getVATPeriods through ServiceNetClient. The reply is mapped, with the same tenant GUID, into VAT
 * period DTOs placed on the result message.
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

    public class VatPeriodQueryMsgHandler : QueryHandlerBase<VatPeriodQueryMsg,VatPeriodQueryMsgDto,VatPeriodMsgDto,VatPeriodQueryResultMsg,VatPeriodQueryMsgDtoValidator>
    {
        public VatPeriodQueryMsgHandler(IMessageSender sender, ILogger<VatPeriodQueryMsgHandler> logger) : base(sender, logger)
        {
        }
        
        protected override VatPeriodQueryMsgDto GetDto(VatPeriodQueryMsg message)
        {
            return message.QueryDto;
        }

        /// <summary>
        /// The parameter is named message but holds the query DTO returned by GetDto, and only its
        /// TenantGuid is read.
        /// </summary>
        protected override async Task<VatPeriodMsgDto[]> GetQueryResult(VatPeriodQueryMsgDto message)
        {
            var ds = new DataSet();
            DataTableHelper.AddInitTable(ds, message.TenantGuid);
            var result = VatPeriodMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getVATPeriods,ds), message.TenantGuid);
            return result.ToArray();
        }

        protected override void OnAssignResult(VatPeriodQueryResultMsg resultMessage, VatPeriodMsgDto[] result)
        {
            resultMessage.VatPeriodResults = result;
        }
    }
}
