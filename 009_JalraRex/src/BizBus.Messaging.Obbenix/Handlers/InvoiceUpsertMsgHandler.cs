/*
 * Creates an invoice for a tenant: InvoiceMapper builds the DataSet from the DTO's invoice, the
 * tenant init table is added in send mode, and the set goes to ServiceNetClient under the
 * create-invoice command.
 */
using System.Threading.Tasks;
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using JalraRex;
using JalraRex.BizBus.Handlers;
using JalraRex.BizBus.Mappers;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{
	public class InvoiceUpsertMsgHandler : CommandHandlerBase<InvoiceUpsertMsg, InvoiceUpsertMsgDto, InvoiceUpsertMsgDtoValidator>
	{
		public InvoiceUpsertMsgHandler(IMessageSender sender, ILogger<InvoiceUpsertMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override InvoiceUpsertMsgDto GetDto(InvoiceUpsertMsg message)
		{
			return message.UpsertMsgDto;
		}

		protected override async Task OnProcessMessage(InvoiceUpsertMsgDto dto, ConfirmationMsg resultMessage)
		{
			var ds = InvoiceMapper.ToDataSet(dto.Invoice);
			
			// in send mode
			DataTableHelper.AddInitTable(ds, dto.TenantGuid, true);

			// The reply is awaited but not read, and nothing is written to the confirmation
			// message here.
			await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdCreateInvoice, ds);
		}
	}
}
