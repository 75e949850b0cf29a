/*
 * Turns the Vat table of a service reply into VAT DTOs, one per row, each tagged with the given
 * tenant GUID.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
	public static class VatMapper
	{
		public static List<VatMsgDto> FromDataSet(DataSet ds, string tenantGuid)
		{
			var result = new List<VatMsgDto>();

			var tab = new TzDataTable(ds.Tables["Vat"]);
			foreach (var dr in tab.Rows)
			{
				// Quote and Rate are divided by 100 to give fractions, so a Rate of 8.1 becomes
				// 0.081.
				result.Add(new VatMsgDto
				{
					Code = dr[TzVATFilter.Code].StringTrimValue,
					Description = dr[TzVATFilter.Description].StringTrimValue,
					IsInclusive = dr[TzVATFilter.Inclusive].BooleanValue,
					IsInputTax = dr[TzVATFrnFilter.InputTax].BooleanValue,
					Quote = (dr[TzVATFrnFilter.Quote].DecimalValue / 100),
					Rate = (dr[TzVATFrnFilter.Rate].DecimalValue / 100),
					TenantGuid = tenantGuid,
				});
			}

			return result;
		}
	}
}
