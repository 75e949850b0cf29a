/*
 * Reads the saved VAT report filters for the client's current fiscal year and turns each one into
 * a VatOfficialReport. Get selects the matching report rows with their serialized filter body. It
 * unpacks each body into a table and reads its first row. Each column prefixed "net_" becomes one
 * VAT group amount. GetDecimalValue maps database nulls to zero so that missing values count as
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT
{
    public class VatOffcialSavedReportSource : IVatOffcialSavedReportSource
    {
        private readonly TzNetClient _TZ_CI;
        public VatOffcialSavedReportSource(TzNetClient TZ_CI)
        {
            _TZ_CI = TZ_CI;
        }

        public IReadOnlyCollection<VatOfficialReport> Get()
        {
            DataTable dtReport = null;

            TzDBManager dbmSelect = new TzDBManager(_TZ_CI, false)
            {
                Table = TzTable.TZ_REPORT
            };

            dbmSelect.FrnFlt = dbmSelect.FrnFlt.Empty | TzReportFilterFrnFilter.RF_FILTER_BODY;
            dbmSelect.Criteria.Add(TzReportFilterFrnFilter.REPORT_ID, TzSQLOperator.Equal, 59, true);
            // Rows from other fiscal years are excluded.
            dbmSelect.Criteria.Add(TzReportFilterFrnFilter.FY_ID, TzSQLOperator.Equal, _TZ_CI.FiscalYearID, true);

            // A failed select throws here, so the loop never sees a partial result.
            dbmSelect.dbSelect(out dtReport)
                     .ThrowExceptionIfError();

            var vatReports = new List<VatOfficialReport>();
            foreach (DataRow drReport in dtReport.Rows)
            {
                var currencyCode = string.Empty;
                DataTable dtTableReportFilter = null;
                SQLTransaction.GetTableFromBytes((byte[])drReport["filterBody"], "ReportFilter", ref dtTableReportFilter);
                // Only the first row of the unpacked filter is used, and all group values are read
                // from it.
                var drSavedGroup = dtTableReportFilter.Rows[0];
                if (dtTableReportFilter.Columns.Contains("currencyCode"))
                {
                    // If the column is missing, the currency code stays empty.
                    currencyCode = drSavedGroup["currencyCode"] as string;
                }

                // alle Eigenschaften der DataTable holen mit denen man die netto Werte rausfinden will:
                var vatGroupIds = dtTableReportFilter.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith("net_")).Select(c => c.ColumnName.Substring(4)).ToList();
                var vatGrupAmounts = new List<VatGroupAmount>();
                foreach (var gId in vatGroupIds)
                {
                    var group = new VatGroup(gId);
                    // For a column "net_A", gId is "A", so this reads "net_A", "A" and "rate_A".
                    // The rate is paired with the constant 100.
                    var amount = new Amount(GetDecimalValue("net_" + gId, drSavedGroup),
                                            GetDecimalValue(gId, drSavedGroup),
                                            new Rate(GetDecimalValue("rate_" + gId, drSavedGroup),
                                                    new decimal(100.0)));
                    var vatAmount = new VatGroupAmount(group, amount);
                    vatGrupAmounts.Add(vatAmount);
                }

                // Every report gets currency id -1 with factor one, and null as its third
                // argument.
                vatReports.Add(new VatOfficialReport(new Currency(-1,
                                                                   currencyCode,
                                                                   decimal.One),
                                                     vatGrupAmounts.ToArray(), 
                                                     null));
            }

            return vatReports;
        }

        private decimal GetDecimalValue(string columndName, DataRow drSavedGroup)
        {
            if (drSavedGroup.IsNull(columndName))
            {
                return decimal.Zero;
            }

            // The direct cast needs the column to hold a decimal.
            return (decimal)drSavedGroup[columndName];
        }

    }
}
