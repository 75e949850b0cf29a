/*
 * Writes the model's single fiscal year as one row. It holds the ID and name, then each of the two
 * date ranges split into from and until columns, then the result account's ID. The row is exported
 * to its own table in the DataSet.
 */
using System.Data;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class FiscalYearDataSetMapper : IDataSetMapper
    {
        public void Map(MappingContext mappingContext)
        {
            var fiscalYear = mappingContext.Model.FiscalYear;

            var ts = new TzDataRow(TzTable.FiscalYear);
            // NumRange rows point at this year with the same GetIntId call on the same object.
            ts[TzFiscalYearFilter.ID].Value = mappingContext.IdentityManager.GetIntId(fiscalYear);
            ts[TzFiscalYearFilter.Name].Value = fiscalYear.Name;
            ts[TzFiscalYearFilter.DateFrom].Value = fiscalYear.DateRange.DateFrom;
            ts[TzFiscalYearFilter.DateUntil].Value = fiscalYear.DateRange.DateUntil;
            ts[TzFiscalYearFilter.DocDateFrom].Value = fiscalYear.DocDateRange.DateFrom;
            ts[TzFiscalYearFilter.DocDateUntil].Value = fiscalYear.DocDateRange.DateUntil;
            ts[TzFiscalYearFilter.ResultAccID].Value = mappingContext.IdentityManager.GetIntId(fiscalYear.ResultAccount);

            // Adding throws if the DataSet already holds a table of this name.
            mappingContext.DataSet.Tables.Add(ts.ExportPrimaryToDataTable());
        }
    }
}
