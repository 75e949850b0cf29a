/*
 * Fetches invoices with contact data for a tenant within a date period. The request holds the
 * tenant init table and a one-row InvoiceFilter table, and ServiceNetClient runs the
 * get-invoice-contact-data command on it. InvoiceMapper turns the reply into the DTO array stored
 * on the result message.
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
	public class InvoiceQueryMsgHandler : QueryHandlerBase<InvoiceQueryMsg, InvoiceQueryMsgDto, InvoiceMsgDto, InvoiceQueryResultMsg, InvoiceQueryMsgDtoValidator>
	{
		public InvoiceQueryMsgHandler(IMessageSender sender, ILogger<InvoiceQueryMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override InvoiceQueryMsgDto GetDto(InvoiceQueryMsg message)
		{
			return message.QueryMsgDto;
		}

		protected override async Task<InvoiceMsgDto[]> GetQueryResult(InvoiceQueryMsgDto dto)
		{
			var ds = new DataSet();

			DataTableHelper.AddInitTable(ds, dto.TenantGuid);

			var settings = ds.Tables.Add("InvoiceFilter");

			settings.Columns.Add("withPostings", typeof(bool));
			settings.Columns.Add("dateFrom", typeof(System.DateTime));
			settings.Columns.Add("dateUntil", typeof(System.DateTime));
			settings.Columns.Add("personRoleFID", typeof(int));

			// Values follow the column order withPostings, dateFrom, dateUntil, personRoleFID.
			// DateHelper.ToDateTime converts the DTO's period start and end, and postings are
			// always requested.
			settings.Rows.Add(true, DateHelper.ToDateTime(dto.InvoicePeriodStartDate), DateHelper.ToDateTime(dto.InvoicePeriodEndDate), 2);

			var result = await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdGetInvoiceContactData, ds);

			return InvoiceMapper.FromDataSet(result, dto.TenantGuid).ToArray();
		}

		protected override void OnAssignResult(InvoiceQueryResultMsg resultMessage, InvoiceMsgDto[] result)
		{
			resultMessage.InvoiceResults = result;
		}
	}
}
