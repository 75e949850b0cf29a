/*
 * Answers a payment-term query: the handler takes the query DTO from the incoming message and
 * sends the tenant-scoped getPaymentTerm command through ServiceNetClient. It then maps the
 * returned DataSet into payment-term DTOs and stores them on the result message. Only the tenant
 * init table is sent; no filter table is added.
 */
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

    public class PaymentTermQueryMsgHandler : QueryHandlerBase<PaymentTermQueryMsg, PaymentTermQueryMsgDto, PaymentTermMsgDto, PaymentTermQueryResultMsg, PaymentTermQueryMsgDtoValidator>
    {
        public PaymentTermQueryMsgHandler(IMessageSender sender, ILogger<PaymentTermQueryMsgHandler> logger) : base(sender, logger)
        {
        }


        protected override PaymentTermQueryMsgDto GetDto(PaymentTermQueryMsg message)
        {
            return message.QueryMsg;
        }

        protected override async Task<PaymentTermMsgDto[]> GetQueryResult(PaymentTermQueryMsgDto dto)
        {
            var ds = new System.Data.DataSet();
            DataTableHelper.AddInitTable(ds, dto.TenantGuid);

            // The reply is awaited before mapping, and the mapper gets the same tenant GUID that
            // was put in the init table.
            var result = PaymentTermMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getPaymentTerm, ds),dto.TenantGuid);
            return result.ToArray();
        }

        protected override void OnAssignResult(PaymentTermQueryResultMsg resultMessage, PaymentTermMsgDto[] result)
        {
            resultMessage.PaymentTermResults = result;
        }
    }


}
