namespace JalraRex
{
    /// <summary>
    /// Eigenschaften eines Berichts, aus TzReportsManager.cs hierher geteilt: Typ des Berichts und ob sein Filter vor dem
    /// Druck gezeigt wird (isShowProperties, beim Filter reportFilterID dessen Wert); 015 TzReportLink.Go, der Knopf eines
    /// Berichts in der Schnellstartleiste, druckt damit (ReportInfoLast = CMD_REPORT_ATTRIBUTES_GET).
    /// </summary>
    partial class TzReportsManager
    {
        internal static IxtaVik.TzCommandError GetReportAttributes(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "Report", -1, new object[] {
                "reportID", typeof(System.Guid),
                "reportFilterID", typeof(int)
            });

            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dtIn = TZ_CI.ds_in.Tables["Report"];
            System.Guid reportID = (System.Guid)dtIn.Rows[0]["reportID"];
            int reportFilterID = (int)dtIn.Rows[0]["reportFilterID"];

            IxtaVik.TzDataTable dtOut = null;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI, IxtaVik.TzTable.ReportView);

            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportType;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.IsClientDependentFilter;//select IsClientDependentFilter that is based on reportFilter not on report
            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, reportID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            er = dbm.dbSelect(out dtOut);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (dtOut.Rows.Count == 0)
            {
                return IxtaVik.TzCommandError.ReportNotFound;
            }

            if (reportFilterID != (int)IxtaVik.TzTristate.Undefined)
            {
                IxtaVik.TzDataTable filterDatas = null;
                dbm.Table = IxtaVik.TzTable.ReportFilter;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, reportFilterID, true);
                er = dbm.dbSelect(out filterDatas);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                if (dtOut.Rows.Count > 0 && filterDatas.Rows.Count > 0)
                {
                    dtOut.Rows[0][IxtaVik.TzReportFrnFilter.IsClientDependentFilter].Value = filterDatas.Rows[0][IxtaVik.TzReportFilterFilter.IsClientDependentFilter].Value;
                }
            }
            TZ_CI.AddOutTable(dtOut);
            return er;
        }
    }
}
