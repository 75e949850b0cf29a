/*
 * Fetches customer contact data for a tenant. The request DataSet carries the tenant init table
 * and a one-row Settings table, and ServiceNetClient runs the get-customer-contact-data command on
 * it. CustomerMapper turns the reply into the DTO array that OnAssignResult puts on the result
 * message.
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
using JalraRex.BizBus.Mappers;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{
	public class CustomerQueryMsgHandler : QueryHandlerBase<CustomerQueryMsg, CustomerQueryMsgDto, CustomerMsgDto, CustomerQueryResultMsg, CustomerQueryMsgDtoValidator>
	{
		public CustomerQueryMsgHandler(IMessageSender sender, ILogger<CustomerQueryMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override CustomerQueryMsgDto GetDto(CustomerQueryMsg message)
		{
			return message.QueryMsgDto;
		}

		protected override async Task<CustomerMsgDto[]> GetQueryResult(CustomerQueryMsgDto dto)
		{
			var ds = new DataSet();

			DataTableHelper.AddInitTable(ds, dto.TenantGuid);

			var settings = ds.Tables.Add("Settings");

			settings.Columns.Add("personRoleFID", typeof(int));
			settings.Columns.Add("withPayMethods", typeof(bool));
			settings.Columns.Add("withPayterms", typeof(bool));
			settings.Columns.Add("withPerson", typeof(bool));
			settings.Columns.Add("withDebtorCreditor", typeof(bool));

			// Values match columns by position, so this row must keep the order personRoleFID,
			// withPayMethods, withPayterms, withPerson, withDebtorCreditor. All four flags are
			// true, so every optional section is requested each time.
			settings.Rows.Add(2, true, true, true, true);
			var result = await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdGetCustomerContactData, ds);

			return CustomerMapper.FromDataSet(result, dto.TenantGuid).ToArray();
		}

		protected override void OnAssignResult(CustomerQueryResultMsg resultMessage, CustomerMsgDto[] result)
		{
			resultMessage.CustomerResults = result;
		}
	}
}
