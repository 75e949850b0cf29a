namespace JalraRex
{
    /// <summary>
    /// Berichtssprachen, aus TzReportsManager.cs hierher geteilt: alle Berichtssprachen der Datenbank mit dem Standardsatz (-1)
    /// für die Druckaufgabe der Automatisierung (026 RenvaVex.PrintReportSetup, CMD_REPORT_LANGUAGE_GET_ALL); die aktuelle
    /// Berichtssprache des Benutzers für die Excel-Vorlagen (015 Extras ▸ Excel Online-Tool, CMD_REPORT_LANGUAGE_CURRENT_GET).
    /// </summary>
    partial class TzReportsManager
    {
        internal static IxtaVik.TzCommandError GetReportLanguages(TzNetClient TZ_CI, System.Data.DataSet ds)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            IxtaVik.TzDataTable dtReplanguage = null;
            dbm.Table = IxtaVik.TzTable.RepLanguage;
            dbm.SelFlt = dbm.SelFlt.All;

            er = dbm.dbSelect(out dtReplanguage);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataTable dtDBInfo;
            dbm.Table = IxtaVik.TzTable.DBInfo;
            dbm.SelFlt = dbm.SelFlt.Empty |
                        IxtaVik.TzDBInfoFilter.ReportTreeConfig |
                        IxtaVik.TzDBInfoFilter.Version;
            er = dbm.dbSelect(out dtDBInfo);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataRow drLungDefault = dtReplanguage.NewRow();
            drLungDefault[IxtaVik.TzRepLanguageFilter.Version].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.Version].Value;
            drLungDefault[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.ReportTreeConfig].Value;
            // in dieses Schema gebracht: es hat keine Spalte "löschbar", sondern isSystem (löschbar = kein Systemsatz)
            drLungDefault[IxtaVik.TzRepLanguageFilter.isSystem].Value = false;
            drLungDefault[IxtaVik.TzRepLanguageFilter.Code].Value = TZ_CI.LocalizeString(532800, null);
            drLungDefault[IxtaVik.TzRepLanguageFilter.Name].Value = TZ_CI.LocalizeString(532801, null);
            drLungDefault[IxtaVik.TzRepLanguageFilter.ID].Value = -1;
            dtReplanguage.Rows.Insert(0, drLungDefault);

            ds.Tables.Add(dtReplanguage.Export());

            return er;
        }

        internal static IxtaVik.TzCommandError GetCurrentReportLanguage(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            System.Data.DataTable dtReplanguage = null;

            dbm.Table = IxtaVik.TzTable.RepLanguage;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            er = dbm.dbSelect(out dtReplanguage);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            TZ_CI.AddOutTable(dtReplanguage);

            return er;
        }
    }
}
