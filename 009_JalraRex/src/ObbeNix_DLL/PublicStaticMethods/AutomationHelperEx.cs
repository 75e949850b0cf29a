/*
 * Adds name cleaning and builds the DataSet that reports are filled from. FillBaseDS appends the
 * current client's row as "CurrentClient" and today's date as "Current_Date". GeReportDSBulider
 * creates a fresh builder and runs FillBaseDS. For any reportCollectionID other than -1, it also
 * adds a one-row "Report" table holding the collection's view name and the description of the
 * client's fiscal year.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using RenvaVex;
using IxtaVik;

namespace JalraRex
{
    public class AutomationHelperEx : AutomationHelper
    {
        /// <summary>
        /// The character class contains '.' and every invalid file-name and path character, all
        /// escaped, so "my.report?" becomes "myreport".
        /// </summary>
        private static Regex _illegalRegexp = new Regex($"[{Regex.Escape("." + new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()))}]");

        public static string RemoveIllegalCharacters(string name)
        {
            // Trim runs after removal, so whitespace exposed at either end by the removed
            // characters is dropped as well.
            return _illegalRegexp.Replace(name, "").Trim();
        }

        internal static TzCommandError FillBaseDS(INetClient netClient, TzDSStringBuilder builder)
        {
            TzDBManager dbm = new TzDBManager(netClient, false, null);
            
            dbm.Table = TzTable.Clients;
            
            dbm.SelFlt = dbm.SelFlt.All;

            // in dieses Schema gebracht: die Mandantenzeile hat kein Fremdfeld BICPreferencesFrn
            dbm.FrnFlt = dbm.FrnFlt.Empty;

            // The select is limited to netClient.ClientID, and on an error it returns before
            // anything is added to builder.DS.
            dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.opEqual, netClient.ClientID);
            TzCommandError er = dbm.dbSelect(out DataTable dt);
            if (er != TzCommandError.NoError)
                return er;
            
            // The table is renamed before it is added, so consumers of the DataSet find it as
            // "CurrentClient".
            dt.TableName = "CurrentClient";
            builder.DS.Tables.Add(dt);

            DataTable table = new DataTable("Current_Date");
            table.Columns.Add("date", typeof(string));

            table.Rows.Add(table.NewRow());
            // The date is stored as text, formatted as the current culture's short date.
            table.Rows[0]["date"] = DateTime.Now.ToShortDateString();
            builder.DS.Tables.Add(table);

            return TzCommandError.NoError;
        }

        internal static TzCommandError GeReportDSBulider(INetClient netClient, int reportCollectionID, out TzReportDSStringBuilder builder)
        {
            builder = new TzReportDSStringBuilder();
            builder.DS = new DataSet();

            FillBaseDS(netClient, builder);

            // -1 means no report collection, and then the builder holds only the base tables.
            if (reportCollectionID != -1)
            {
                TzDBManager dbm = new TzDBManager(netClient);

                dbm.Table = TzTable.ReportCollection;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzReportCollectionFilter.ID, TzSQLOperator.opEqual, reportCollectionID);
                TzDataTable tview;
                TzCommandError er = dbm.dbSelect(out tview);
                if (er != TzCommandError.NoError)
                    return er;

                dbm.Table = TzTable.FiscalYears;
                // Only the Description column is selected, since it is the only fiscal-year value
                // this method reads.
                dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Description;
                dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.opEqual, netClient.FiscalYearID);
                TzDataTable FY;
                er = dbm.dbSelect(out FY);
                if (er != TzCommandError.NoError)
                    return er;

                DataTable table = new DataTable("Report");
                table.Columns.Add("jobName", typeof(string));
                table.Columns.Add("fiscalYearName", typeof(string));

                DataRow dr = table.NewRow();
                // Only row 0 of each result is used for the single Report row.
                dr["jobName"] = tview.Rows[0][TzReportCollectionFilter.ViewName].StringTrimValue;
                dr["fiscalYearName"] = FY.Rows[0][TzFiscalYearFilter.Description].StringTrimValue;
                table.Rows.Add(dr);

                builder.DS.Tables.Add(table);
            }

            return TzCommandError.NoError;
        }
    }
}
