/*
 * Reports the balance, reminder level and payments for a list of invoice numbers. GetQueryResult
 * sends one Invoice row per requested number under the invoice-payments command, then reads back
 * an Invoice table and a Posting table. Postings are first grouped by the invoice GUID they
 * reference. Each returned invoice row then picks up its group by its own GUID, so each table is
 * walked once instead of in nested scans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using IxtaVik;

namespace JalraRex.BizBus.Handlers
{
	public class InvoicePaymentsQueryMsgHandler : QueryHandlerBase<
		InvoicePaymentsQueryMsg,
		InvoicePaymentsQueryMsgDto,
		InvoicePaymentsMsgDto,
		InvoicePaymentsQueryResultMsg,
		InvoicePaymentsQueryMsgDtoValidator>
	{
		public InvoicePaymentsQueryMsgHandler(IMessageSender sender,
			ILogger<InvoicePaymentsQueryMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override InvoicePaymentsQueryMsgDto GetDto(InvoicePaymentsQueryMsg message)
		{
			return message.QueryMsgDto;
		}

		protected override async Task<InvoicePaymentsMsgDto[]> GetQueryResult(InvoicePaymentsQueryMsgDto message)
		{
			var ds = new DataSet();

			DataTableHelper.AddInitTable(ds, message.TenantGuid);

			// Mapping of requested InvoiceMsgDTO Types into OBBENIX DataSet / DataTable representation
			var tableInvoice = ds.Tables.Add("Invoice");
			tableInvoice.Columns.Add("freeInvoiceNum", typeof(string));

			// Fill DataTable/-set with content from DTO objects
			foreach (var invnr in message.InvoiceNumbers)
			{
				var row = tableInvoice.NewRow();
				row["freeInvoiceNum"] = invnr;
				tableInvoice.Rows.Add(row);
			}

			var result = await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdInvoicePayments, ds);

			var resTableInvoice = new TzDataTable(result.Tables["Invoice"]);
			var resTablePostings = new TzDataTable(result.Tables["Posting"]);
			var postings = new Dictionary<Guid, IList<TzDataRow>>();

			foreach (var row in resTablePostings.Rows)
			{
				IList<TzDataRow> curr;

				// The lists are built as needed: the first posting for an invoice creates its
				// list, and later postings append to it.
				if (!postings.TryGetValue(row[TzPostingFilter.InvoiceGuid].GuidValue, out curr))
				{
					curr = new List<TzDataRow>();
					postings.Add(row[TzPostingFilter.InvoiceGuid].GuidValue, curr);
				}

				curr.Add(row);
			}

			// map to result dto
			var query = new List<InvoicePaymentsMsgDto>();

			foreach (var row in resTableInvoice.Rows)
			{
				// StateInformationDate comes from the local clock at mapping time, not from the
				// service, so it shows when this reply was built.
				var invoicePayment = new InvoicePaymentsMsgDto
				{
					InvoiceBalance = row[TzInvoiceFrnFilter.InvoiceBalance].DecimalValue,
					InvoiceNumber = row[TzInvoiceFilter.InvoiceNumber].StringTrimValue,
					ReminderLevel = row[TzInvoiceFrnFilter.ReminderLevel].IntValue,
					TenantGuid = message.TenantGuid,
					StateInformationDate = DateHelper.ToUnixEpoch(DateTime.Now),
				};

				// PaymentDetail is left unassigned for an invoice that has no postings.
				if (postings.TryGetValue(row.Guid, out var postingsList))
				{
					// Credit postings are negated: TransactionAmount 150 with CreditPosting true
					// gives PaymentAmount -150, while a debit of 150 stays 150.
					invoicePayment.PaymentDetail = postingsList.Select(p => new PaymentDetailMsgDto
					{
						PaymentAccount = p[TzPostingFrnFilter.CustomerAccount].StringTrimValue,
						PaymentAmount = p[TzPostingFilter.CreditPosting].BooleanValue ? -p[TzPostingFilter.TransactionAmount].DecimalValue : p[TzPostingFilter.TransactionAmount].DecimalValue,
						PaymentDate = DateHelper.ToUnixEpoch(p[TzPostingFrnFilter.Date].DateValue)
					}).ToArray();
				}

				query.Add(invoicePayment);
			}

			return query.ToArray();
		}

		protected override void OnAssignResult(InvoicePaymentsQueryResultMsg resultMessage,
			InvoicePaymentsMsgDto[] result)
		{
			resultMessage.InvoicePayments = result;
		}
	}
}
