/*
 * Answers a VAT query for a reference date. The request holds the tenant init table and a Settings
 * table with a single date, and getVATSystemDataList is sent through ServiceNetClient. The reply
 * is mapped into VAT DTOs placed on the result message.
 */
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Infastructure;
using BizBusMessagingAPI.Validators;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Threading.Tasks;
using JalraRex.BizBus.Mappers;
using IxtaVik;
using BizBusMessagingAPI.Handlers;

namespace JalraRex.BizBus.Handlers
{

    public class VatQueryMsgHandler : QueryHandlerBase<VatQueryMsg, VatQueryMsgDto, VatMsgDto, VatQueryResultMsg, VatQueryMsgDtoValidator> 
    {
        public VatQueryMsgHandler(IMessageSender sender, ILogger<VatQueryMsgHandler> logger) : base(sender, logger)
        {
        }

        protected override VatQueryMsgDto GetDto(VatQueryMsg message)
        {
            return message.QueryDto;
        }

        protected override async Task<VatMsgDto[]> GetQueryResult(VatQueryMsgDto dto)
        {
            
            var ds = new DataSet();
            DataTableHelper.AddInitTable(ds, dto.TenantGuid);
            var settings = ds.Tables.Add("Settings");
            settings.Columns.Add("date", typeof(DateTime));
            // ReferenceDate is converted with ToDateTime so that it fits the DateTime column; the
            // settings table carries exactly this one row.
            settings.Rows.Add(dto.ReferenceDate.ToDateTime());

            var result = VatMapper.FromDataSet(await ServiceNetClient.ProcessQueryAsync(TzCommand.getVATSystemDataList, ds), dto.TenantGuid);
            return result.ToArray();
        }

        protected override void OnAssignResult(VatQueryResultMsg resultMessage, VatMsgDto[] result)
        {
            resultMessage.VatResults = result;
        }
    }
}
