/*
 * Handles a supplier delete command by building a DataSet with the tenant init table and a Party
 * table holding the supplier number, then sending deletePartyFreePartyNum through
 * ServiceNetClient. Nothing is written to the confirmation message here, and the call's reply is
 * awaited but discarded.
 */
using System.Data;
using System.Threading.Tasks;
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{

    public class SupplierDeleteMsgHandler : CommandHandlerBase<SupplierDeleteMsg, SupplierDeleteMsgDto, SupplierDeleteMsgDtoValidator>
    {
        public SupplierDeleteMsgHandler(IMessageSender sender, ILogger<SupplierDeleteMsgHandler> logger) : base(sender, logger)
        {
        }

        protected override SupplierDeleteMsgDto GetDto(SupplierDeleteMsg message)
        {
            return message.DeleteMsgDto;
        }

        protected override async Task OnProcessMessage(SupplierDeleteMsgDto dto, ConfirmationMsg resultMessage)
        {
            var dataSet = new DataSet();
            // Unlike the query handlers, this passes true as the third AddInitTable argument, as
            // the upsert handler also does.
            DataTableHelper.AddInitTable(dataSet, dto.TenantGuid,true);

            var table = new System.Data.DataTable("Party");
            table.Columns.Add("freePartyNum", typeof(string));
            table.Rows.Add(dto.SupplierNumber);

            dataSet.Tables.Add(table);

            await ServiceNetClient.ProcessQueryAsync(TzCommand.deletePartyFreePartyNum,dataSet);
        }
    }
}
