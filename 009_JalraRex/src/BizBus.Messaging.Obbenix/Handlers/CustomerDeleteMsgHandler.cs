/*
 * Deletes a customer for a tenant by building a DataSet with the init table in send mode plus a
 * one-row Party table that holds the customer number, and passing it to ServiceNetClient under the
 * customer-delete command.
 */
using System.Data;
using System.Threading.Tasks;
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using JalraRex;
using JalraRex.BizBus.Handlers;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{
	public class CustomerDeleteMsgHandler : CommandHandlerBase<CustomerDeleteMsg, CustomerDeleteMsgDto, CustomerDeleteMsgDtoValidator>
	{
		public CustomerDeleteMsgHandler(IMessageSender sender, ILogger<CustomerDeleteMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override CustomerDeleteMsgDto GetDto(CustomerDeleteMsg message)
		{
			return message.DeleteMsgDto;
		}

		protected override async Task OnProcessMessage(CustomerDeleteMsgDto dto, ConfirmationMsg resultMessage)
		{
			var ds = new DataSet();
			
			// in send mode
			DataTableHelper.AddInitTable(ds, dto.TenantGuid, true);

			// Add Owner
			var tableParty = new DataTable("Party");
			// The table has a single string column and gets one row, so each message names exactly
			// one customer. The returned DataSet is discarded, and nothing is written to the
			// confirmation message.
			tableParty.Columns.Add("freePartyNum", typeof(string));
			tableParty.Rows.Add(dto.CustomerNumber);

			ds.Tables.Add(tableParty);

			await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdCustomerDelete, ds);
		}
	}
}
