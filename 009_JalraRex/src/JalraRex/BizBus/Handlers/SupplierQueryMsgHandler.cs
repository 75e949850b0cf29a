/*
 * Answers a supplier query by sending getParty with the tenant init table and a one-row Settings
 * table that asks for vendor-role parties. The reply is mapped into supplier DTOs that are placed
 * on the result message. Apart from the tenant GUID, nothing from the query DTO goes into the
 * request, so the settings row carries the only selection.
 */
using System.Data;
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

    public class SupplierQueryMsgHandler : QueryHandlerBase<SupplierQueryMsg, SupplierQueryMsgDto, SupplierMsgDto, SupplierQueryResultMsg, SupplierQueryMsgDtoValidator> 
    {
        public SupplierQueryMsgHandler(IMessageSender sender, ILogger<SupplierQueryMsgHandler> logger) : base(sender, logger)
        {
        }

        protected override SupplierQueryMsgDto GetDto(SupplierQueryMsg message)
        {
            return message.QueryMsgDto;
        }

        protected override async Task<SupplierMsgDto[]> GetQueryResult(SupplierQueryMsgDto dto)
        {
            var ds = new DataSet();
            DataTableHelper.AddInitTable(ds, dto.TenantGuid);
            var settings = ds.Tables.Add("Settings");
            settings.Columns.Add("personRoleFID", typeof(int));
            settings.Columns.Add("withPayMethods", typeof(bool));
            settings.Columns.Add("withPayterms", typeof(bool));
            settings.Columns.Add("withPerson", typeof(bool));
            settings.Columns.Add("withDebtorCreditor", typeof(bool));

            // Values are positional and must follow the column order above: the vendor role cast
            // to int for personRoleFID, then true for withPayMethods, withPayterms, withPerson and
            // withDebtorCreditor. Adding or reordering a column means changing this call to match.
            settings.Rows.Add((int)TzPartyRoles.vendor, true, true, true, true);
            var result = SupplierMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getParty, ds),dto.TenantGuid);
            return result.ToArray();
        }

        protected override void OnAssignResult(SupplierQueryResultMsg resultMessage, SupplierMsgDto[] result)
        {
            resultMessage.SupplierResults = result;
        }
    }
}
