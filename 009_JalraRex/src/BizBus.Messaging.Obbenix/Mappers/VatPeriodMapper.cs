/*
 * Turns the VatPeriod table of a service reply into DTOs, one per row. Each carries only the
 * period's start date, converted to a Unix epoch value by DateHelper, and the tenant GUID.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
	public static class VatPeriodMapper
	{
		public static List<VatPeriodMsgDto> FromDataSet(DataSet ds, string tenantGuid)
		{
			var result = new List<VatPeriodMsgDto>();

			var tab = new TzDataTable(ds.Tables["VatPeriod"]);
			foreach (var dr in tab.Rows)
			{
				result.Add(new VatPeriodMsgDto
				{
					VatPeriodStart = DateHelper.ToUnixEpoch(dr[TzVATPeriodFilter.DateFrom].DateValue),
					TenantGuid = tenantGuid,
				});
			}

			return result;
		}
	}
}
