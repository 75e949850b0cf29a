/*
 * Speed link to a report, which can also point to one of its saved report filters for a given
 * client. It can be built from a report info, from a report filter row, or from the pipe-separated
 * fields that StringValue writes, and it has no child links and no parent. Go asks the server,
 * through a ReportInfoLast query, for the report's stored type and show-properties flag, then
 * passes the IDs to the report manager to print.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using PelvaTor.Properties;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    //there are links for user: this one and direct TzReportInfo stored in DB as link
    public class TzReportLink : ISpeedLink
    {
        public readonly string Caption = "Report";
        public readonly Guid ReportID = Guid.Empty;
        /// <summary>
        /// -1 means no filter. The report-info constructor leaves it at -1, and Image uses it to
        /// choose the icon.
        /// </summary>
        public readonly int ReportFilterID = -1;
        public readonly int ClientID = -1;

        public TzReportLink(TzReportInfo reportInfo)
        {
            // Pipes become underscores because StringValue separates fields with '|'. A caption
            // such as "A|B" would otherwise shift every later field when the string is split
            // again.
            Caption = reportInfo.ToString().Replace('|', '_');
            ReportID = reportInfo.ID.GuidValue;
            ClientID = reportInfo["clientFID"].IntValue;
        }

        public TzReportLink(TzReportFilterDataRow dr)
        {
            Caption = dr[TzReportFilterFilter.Designation].StringTrimValue.Replace('|', '_');
            ReportID = dr[TzReportFilterFilter.reportFID].GuidValue;
            ReportFilterID = dr.ID;
            ClientID = dr[TzReportFilterFilter.clientFID].IntValue;
        }

        /// <summary>
        /// Element 0 is the action field written by StringValue and is skipped here. Fields missing
        /// from the end keep their defaults. For example, "ReportLink|Sales|&lt;guid&gt;|-1|5"
        /// gives caption Sales, no filter and client 5. A non-numeric ID leaves 0, because TryParse
        /// writes 0 when it fails.
        /// </summary>
        public TzReportLink(string[] strings)
        {
            int len = strings.Length;
            if (len > 1) Caption = strings[1];
            if (len > 2) ReportID = new Guid(strings[2]);
            if (len > 3) int.TryParse(strings[3], out ReportFilterID);
            if (len > 4) int.TryParse(strings[4], out ClientID);
        }

        public string StringValue
        {
            get
            {
                return string.Empty
                    + ActionEnum?.ToString()
                    + "|" + Caption
                    + "|" + ReportID.ToString()
                    + "|" + ReportFilterID.ToString()
                    + "|" + ClientID.ToString();
            }
        }

        public List<PelriDor.ISpeedLink> Links
        {
            get { return new List<ISpeedLink>(); }
        }

        public ISpeedLink ParentLink
        {
            get { return null; }
        }

        public string Text
        { 
            get { return Caption;  }
        }

        public int TextID
        { 
            get { return -1; }
        }

        public Image Image
        {
            get
            {
                if (ReportFilterID == -1)
                    return Resources.ReportFrames.ToBitmap();
                else
                    return Resources.ReportFilter.ToBitmap();
            }
        }

        public Enum ActionEnum
        {
            get { return ModeActionEnum.ReportLink; }
        }

        public bool Go()
        {
            using (TzQuery qs = new TzQuery(TzCommand.ReportInfoLast))
            {
                // A one-row "Report" table carries the report and filter IDs to the server as the
                // query input.
                DataTable reportTable = qs.DS.Tables.Add("Report");
                reportTable.Columns.Add("reportID", typeof(Guid));
                reportTable.Columns.Add("reportFilterID", typeof(int));
                DataRow drNew = reportTable.NewRow();
                drNew["reportID"] = ReportID;
                drNew["reportFilterID"] = ReportFilterID;
                reportTable.Rows.Add(drNew);

                using (TzQuery qr = TzClient.Manager.ProcessQuery(qs))
                {
                    // Any server error ends the call with false, and nothing is printed.
                    if (qr.Result != TzCommandError.NoError)
                        return false;

                    // The reply reuses the "Report" table, and its first row holds the stored
                    // report type and show-properties flag.
                    DataRow dr = qr.DS.Tables["Report"].Rows[0];

                    TzReportType reportType = (TzReportType)(int)dr["reportType"];
                    bool isShowProperties = (bool)dr["isShowProperties"];

                    TzClient.ReportManager.PrintReport(ReportID, ReportFilterID, null, null, false, null, null, false, isShowProperties, reportType, TzReportPrintFromSource.ReportLink);
                    return true;
                }
            }
        }
    }
}
