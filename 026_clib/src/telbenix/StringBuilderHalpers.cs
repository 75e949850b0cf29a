/*
 * Builds a DataSet of three single-row tables (report filter, current client, today's date) from a
 * client row, a fiscal year row and a report name, and hands it to a new
 * TzAutomationDSStringBuilder through its DS property. Each value read from the rows is taken as
 * its trimmed string.
 */
using System;
using IxtaVik;
using System.Data;


namespace RenvaVex
{
    public class StringBuilderHalper
    {
        
        public static TzAutomationDSStringBuilder CreateBuilder(TzDataRow clientRow, TzDataRow fiscalYearRow, string reportName)
        {
            var tzAutomationDSStringBuilder = new TzAutomationDSStringBuilder();
            var ds = new DataSet();
            var dtReportFilter = ds.Tables.Add("ReportFilter");
            dtReportFilter.Columns.Add("reportName", typeof(string));
            dtReportFilter.Columns.Add("fiscalYearName", typeof(string));

            // Values go in column order: reportName first, then the fiscal year name.
            dtReportFilter.Rows.Add(reportName, fiscalYearRow[TzFiscalYearFilter.Name].StringTrimValue);

            var dtClient = ds.Tables.Add("CurrentClient");
            dtClient.Columns.Add("code", typeof(string));
            dtClient.Columns.Add("name", typeof(string));
            dtClient.Columns.Add("street", typeof(string));
            dtClient.Columns.Add("zip", typeof(string));
            dtClient.Columns.Add("city", typeof(string));
            dtClient.Columns.Add("currency", typeof(string));

            // Six values match the six columns above in order; the currency is read through
            // TzClientFrnFilter, not TzClientFilter.
            dtClient.Rows.Add(clientRow[TzClientFilter.Code].StringTrimValue, clientRow[TzClientFilter.Name].StringTrimValue, clientRow[TzClientFilter.Street].StringTrimValue,
                clientRow[TzClientFilter.PostalCode].StringTrimValue, clientRow[TzClientFilter.City].StringTrimValue, clientRow[TzClientFrnFilter.Currency].StringTrimValue);

            var dtDate = ds.Tables.Add("Current_Date");

            dtDate.Columns.Add("date", typeof(string));
            // Stored as text in the current culture's short date format, so its form depends on
            // the machine's culture settings.
            dtDate.Rows.Add(DateTime.Today.ToShortDateString());


            tzAutomationDSStringBuilder.DS = ds;
            return tzAutomationDSStringBuilder;
        }
    }
}
