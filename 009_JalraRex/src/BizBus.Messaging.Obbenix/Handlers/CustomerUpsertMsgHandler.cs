/*
 * Creates or updates a customer: CustomerMapper builds the DataSet from the DTO's customer, the
 * tenant init table is added in send mode, and the set is sent under the set-customer-contact-data
 * command.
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
	public class CustomerUpsertMsgHandler : CommandHandlerBase<CustomerUpsertMsg, CustomerUpsertMsgDto, CustomerUpsertMsgDtoValidator>
	{
		public CustomerUpsertMsgHandler(IMessageSender sender, ILogger<CustomerUpsertMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override CustomerUpsertMsgDto GetDto(CustomerUpsertMsg message)
		{
			return message.UpsertMsgDto;
		}

		protected override async Task OnProcessMessage(CustomerUpsertMsgDto dto, ConfirmationMsg resultMessage)
		{
			var ds = CustomerMapper.ToDataSet(dto.CustomerMsg);
			
			// in send mode
			DataTableHelper.AddInitTable(ds, dto.TenantGuid, true);

			// The reply is awaited but never read, and this method writes nothing to the
			// confirmation message.
			await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdSetCustomerContactData, ds);
		}
	}
}
