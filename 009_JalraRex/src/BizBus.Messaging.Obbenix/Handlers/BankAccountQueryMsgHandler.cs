/*
 * Answers a bank account query for one tenant by sending ServiceNetClient a DataSet that holds
 * only the tenant init table, under the get-bank-accounts command. BankAccountMapper then turns
 * the reply into an array of bank account DTOs. The three overrides are the QueryHandlerBase hooks
 * that take the query DTO out of the message, run the query and store the array on the result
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
	public class BankAccountQueryMsgHandler : QueryHandlerBase<BankAccountQueryMsg, BankAccountQueryMsgDto, BankAccountMsgDto, BankAccountQueryResultMsg, BankAccountQueryMsgDtoValidator>
	{
		public BankAccountQueryMsgHandler(IMessageSender sender, ILogger<BankAccountQueryMsgHandler> logger) : base(sender, logger)
		{
		}

		protected override BankAccountQueryMsgDto GetDto(BankAccountQueryMsg message)
		{
			return message.QueryMsg;
		}

		protected override async Task<BankAccountMsgDto[]> GetQueryResult(BankAccountQueryMsgDto dto)
		{
			var ds = new DataSet();

			// No send-mode flag is passed here, unlike the delete and upsert handlers, which pass
			// true.
			DataTableHelper.AddInitTable(ds, dto.TenantGuid);

			var result = await ServiceNetClient.ProcessQueryAsync(TzCommand.CmdGetBankAccounts, ds);

			return BankAccountMapper.FromDataSet(result, dto.TenantGuid).ToArray();
		}

		protected override void OnAssignResult(BankAccountQueryResultMsg resultMessage, BankAccountMsgDto[] result)
		{
			resultMessage.BankAccountResults = result;
		}
	}
}
