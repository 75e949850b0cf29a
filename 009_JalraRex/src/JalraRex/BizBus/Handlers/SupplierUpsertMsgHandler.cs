/*
 * Handles a supplier upsert command: SupplierMapper turns the supplier DTO into a DataSet, the
 * tenant init table is added to that same DataSet, and upsertParty is sent through
 * ServiceNetClient.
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

    public class SupplierUpsertMsgHandler : CommandHandlerBase<SupplierUpsertMsg, SupplierUpsertMsgDto, SupplierUpsertMsgDtoValidator> 
    {
        public SupplierUpsertMsgHandler(IMessageSender sender, ILogger<SupplierUpsertMsgHandler> logger) : base(sender, logger)
        {
        }

        protected override SupplierUpsertMsgDto GetDto(SupplierUpsertMsg message)
        {
            return message.UpsertMsgDto;
        }

        protected override async Task OnProcessMessage(SupplierUpsertMsgDto dto, ConfirmationMsg resultMessage)
        {
            var dataSet = SupplierMapper.ToDataSet(dto.Supplier);
            // The init table is added after mapping because the mapper creates the DataSet; the
            // command's reply is awaited but not used.
            DataTableHelper.AddInitTable(dataSet, dto.TenantGuid, true);
            await ServiceNetClient.ProcessQueryAsync(TzCommand.upsertParty,dataSet);
        }
    }
}
