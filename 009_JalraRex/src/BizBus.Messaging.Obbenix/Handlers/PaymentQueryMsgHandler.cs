/*
 * Fetches payments for a tenant within a date range and can narrow them to one invoice. The
 * request carries the tenant init table and a one-row Payment table, and ServiceNetClient runs the
 * payment-data command on it. PaymentMapper's output is filtered before it reaches the result
 * message.
 */
using System.Data;
using System.Linq;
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
	public class PaymentQueryMsgHandler : QueryHandlerBase<PaymentQueryMsg, PaymentQueryMsgDto, PaymentMsgDto, PaymentQueryResultMsg, PaymentQueryMsgDtoValidator>
	{
		public PaymentQueryMsgHandler(IMessageSender sender, ILogger<PaymentQueryMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override PaymentQueryMsgDto GetDto(PaymentQueryMsg message)
		{
			return message.QueryDto;
		}

		protected override async Task<PaymentMsgDto[]> GetQueryResult(PaymentQueryMsgDto dto)
		{
			var ds = new System.Data.DataSet();

			DataTableHelper.AddInitTable(ds, dto.TenantGuid);

			var settings = ds.Tables.Add("Payment");

			settings.Columns.Add("personRoleFID", typeof(int));
			settings.Columns.Add("withFiscalYear", typeof(bool));
			settings.Columns.Add("dateFrom", typeof(System.DateTime));
			settings.Columns.Add("dateUntil", typeof(System.DateTime));
			settings.Columns.Add("withPostings", typeof(bool));

			// Positional values for personRoleFID, withFiscalYear, dateFrom, dateUntil and
			// withPostings: fiscal year data is off and postings are on.
			settings.Rows.Add(2, false, DateHelper.ToDateTime(dto.PaymentDateStart), DateHelper.ToDateTime(dto.PaymentDateEnd), true);

			var result = await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdGetPaymentData2, ds);

			// The invoice filter runs locally, after the whole date range has been fetched. A null
			// or empty InvoiceNumber keeps every payment; otherwise only exact, case-sensitive
			// matches remain, so "r-100" does not match "R-100".
			return PaymentMapper.FromDataSet(result, dto.TenantGuid).Where(p => string.IsNullOrEmpty(dto.InvoiceNumber) || p.InvoiceNumber == dto.InvoiceNumber).ToArray();
		}

		protected override void OnAssignResult(PaymentQueryResultMsg resultMessage, PaymentMsgDto[] result)
		{
			resultMessage.PaymentResults = result;
		}
	}
}
