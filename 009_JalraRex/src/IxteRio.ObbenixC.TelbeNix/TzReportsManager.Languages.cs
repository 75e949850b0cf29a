namespace JalraRex
{
    /// <summary>
    /// Berichtssprachen, aus TzReportsManager.cs hierher geteilt: alle Berichtssprachen der Datenbank mit dem Standardsatz (-1)
    /// für die Druckaufgabe der Automatisierung (026 RenvaVex.PrintReportSetup, CMD_REPORT_LANGUAGE_GET_ALL); die aktuelle
    /// Berichtssprache des Benutzers für die Excel-Vorlagen (015 Extras ▸ Excel Online-Tool, CMD_REPORT_LANGUAGE_CURRENT_GET);
    /// die Berichtssprache des Benutzers im Mandanten setzen (024 ClientSAPIWrp SetRepLanguage, CMD_REPORT_LANGUAGE_SET_DEFAULT).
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

        internal static IxtaVik.TzCommandError bllSetCurrentReportLanguage(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(IxtaVik.TzAccessArea.Settings, IxtaVik.TzAccessMethod.Save))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }


            System.Data.DataSet ds_in = TZ_CI.ds_in;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            if ((er = JalraRex.SQLTransaction.CheckOnInputValues(ds_in, "Global", 1, new object[] {
                                                            "currRepLanguageFID", typeof(int)})) != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            int repLanguageID = (int)ds_in.Tables["Global"].Rows[0]["currRepLanguageFID"];
            System.Data.DataTable dt = null;

            dbm.Table = IxtaVik.TzTable.RepLanguage;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, repLanguageID, true);

            er = dbm.dbSelect(out dt);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (repLanguageID != (int)IxtaVik.TzTristate.Undefined)
            {
                if ((dt == null) || (dt.Rows.Count == 0))
                {
                    return IxtaVik.TzCommandError.IntegrityFailure;
                }
            }

            // Global (des Users) Current Report Language auf Client Basis, nicht mehr auf Datenbank Basis
            dbm.Table = IxtaVik.TzTable.IsDefault;
            dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzIsDefaultFilter.CurrRepLanguageFID;
            dbm.DataRow[IxtaVik.TzIsDefaultFilter.CurrRepLanguageFID].Value = repLanguageID;
            dbm.Criteria.Add(IxtaVik.TzIsDefaultFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);

            er = dbm.dbUpdate();
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dtClientUser = null;
            dbm.Table = IxtaVik.TzTable.UserClient;
            dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzUserClientFilter.CurrentRepLanguageFID;
            dbm.DataRow[IxtaVik.TzUserClientFilter.CurrentRepLanguageFID].Value = repLanguageID;
            dbm.Criteria.Add(IxtaVik.TzUserClientFilter.UserFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.UserID, true);
            dbm.Criteria.Add(IxtaVik.TzUserClientFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);

            er = dbm.dbUpdate(out dtClientUser);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            TZ_CI.RepLanguageID = repLanguageID;

            return er;
        }
    }
}
