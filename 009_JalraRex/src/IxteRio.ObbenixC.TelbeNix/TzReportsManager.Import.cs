namespace JalraRex
{
    /// <summary>
    /// Import einer Berichtsliste in eine Berichtssprache (die Berichtssammlungen beim Prüfen der Datenbank, CheckDatabase über
    /// TzNetClient.UpdateReports), aus TzReportsManager.cs hierher geteilt, an dieses Schema angepasst: ReportBody hat keine Spalte
    /// isClientReport, ReportFilter keine internalFilter, RepLanguage statt "löschbar" isSystem.
    /// </summary>
    partial class TzReportsManager
    {
        internal static IxtaVik.TzCommandError ImportReportList(TzNetClient TZ_CI, IxtaVik.IDBInfo dbInfo, System.Data.DataSet ds_in, int currentRepLanguage, int currentFiscalYear, int currentClient)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            System.Data.DataTable intReports = null;
            er = CheckOnOptionalInputValues(ds_in, "Report", -1, new object[] {

                   "reportID", typeof(System.Guid),
                   "reportType", typeof(int),
                   "name", typeof(string), 255,
                   "repLanguageFID", typeof(int)
                   });
            if (er == IxtaVik.TzCommandError.OK)
            {
                intReports = ds_in.Tables["Report"];
            }

            er = IxtaVik.TzCommandError.OK;

            er = CheckOnOptionalInputValues(ds_in, "ImportItem", -1, new object[] {

                   "sourceReportFID", typeof(System.Guid),
                   "sourceRepLanguageFID", typeof(int),
                   "targetReportFID", typeof(System.Guid),
                   "targetRepLanguageFID", typeof(int)
                   });
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable intImportItem = ds_in.Tables["ImportItem"];


            er = CheckOnInputValues(ds_in, "RepLanguage", 1, new object[] {

                   "repLanguageID", typeof(int),
                   "code", typeof(string), 10,
                   "name", typeof(string), 32,
				   "reportTreeConfig", typeof(string), -1,
                   "version", typeof(string), 128

				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataTable intRepLanguage = new IxtaVik.TzDataTable(ds_in.Tables["RepLanguage"]);

            er = SaveReportLanguage(dbInfo, ref intRepLanguage);

            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable intReportStrings = null;

            if (CheckOnOptionalInputValues(ds_in, "ReportString", -1, new object[] {

						"reportFID", typeof(System.Guid),
						"stringName", typeof(string), 128,
						"stringValue", typeof(string), -1
						}) == IxtaVik.TzCommandError.OK)
            {
                intReportStrings = ds_in.Tables["ReportString"];
            }


            System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<System.Data.DataRow>> reportStrings = new System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<System.Data.DataRow>>();
            if (intReportStrings != null)
            {
                foreach (System.Data.DataRow dr in intReportStrings.Rows)
                {
                    System.Guid repID = (System.Guid)dr["reportFID"];

                    System.Collections.Generic.List<System.Data.DataRow> list = null;
                    if (reportStrings.ContainsKey(repID))
                    {
                        list = reportStrings[repID];
                    }
                    else
                    {
                        reportStrings.Add(repID, list = new System.Collections.Generic.List<System.Data.DataRow>());
                    }

                    list.Add(dr);
                }
            }

            bool overwriteStrings = false;

            er = CheckOnOptionalInputValues(ds_in, "ReportImportSettings", 1, new object[] {
                "overwriteStrings", typeof(bool)
            });
            if (er == IxtaVik.TzCommandError.OK)
            {
                overwriteStrings = (bool)ds_in.Tables["ReportImportSettings"].Rows[0]["overwriteStrings"];
            }


            foreach (System.Data.DataRow dr in intImportItem.Rows)
            {
                System.Guid sourceReportID = (System.Guid)dr["sourceReportFID"];
                IxtaVik.TzDataRow targetReport;

                er = GetSourceRow(dbInfo, sourceReportID, (int)dr["sourceRepLanguageFID"], intReports, out targetReport);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                targetReport.Guid = (System.Guid)dr["targetReportFID"];
                targetReport[IxtaVik.TzReportFrnFilter.RepLanguageFID].Value = intRepLanguage.Rows[0].PKey.IntValue;

                System.Collections.Generic.List<System.Data.DataRow> reportStringList = null;

                if (reportStrings.Count > 0 && reportStrings.ContainsKey(sourceReportID))
                {
                    reportStringList = reportStrings[sourceReportID];
                    foreach (System.Data.DataRow drString in reportStringList)
                    {
                        drString["reportFID"] = targetReport.Guid;
                    }
                }

                TzReportBase importedReport = null;
                er = SaveReportItem(TZ_CI, dbInfo, targetReport.ExportToFullDataTable(), reportStringList, overwriteStrings, false, currentRepLanguage, currentFiscalYear, currentClient, (System.Guid)dr["sourceReportFID"], ref importedReport);

                if (er != IxtaVik.TzCommandError.OK)
                {
                    if (importedReport != null && importedReport.Type != IxtaVik.TzReportType.Declaration)
                    {
                        return er;
                    }
                }
            }
            return er;
        }

        private static IxtaVik.TzCommandError GetSourceRow(IxtaVik.IDBInfo dbInfo, System.Guid sourceRepID, int sourceLangID, System.Data.DataTable dtReport, out IxtaVik.TzDataRow retRow)
        {
            retRow = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportView);
            IxtaVik.TzDataRow dr = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportView);
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(dbInfo);
            System.Data.DataTable dtRep = null;

            if (dtReport == null)
            {
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, sourceLangID, true);
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, sourceRepID, true);
                er = dbm.dbSelect(out dtRep);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }
            else
            {
                foreach (System.Data.DataRow dtR in dtReport.Rows)
                {
                    if ((System.Guid)dtR["reportID"] == sourceRepID && (int)dtR[IxtaVik.TzAttributProvider.GetShortName(IxtaVik.TzReportFrnFilter.RepLanguageFID)] == sourceLangID)
                    {
                        dtRep = dtReport.Clone();
                        dtRep.ImportRow(dtR);
                        TzReportBase.ConvertToServerBody(dtRep.Rows[0]);
                        break;
                    }
                }
            }
            if (dtRep == null || dtRep.Rows.Count == 0)
            {
                return IxtaVik.TzCommandError.SourceReportNotFound;
            }
            dr.Import(dtRep.Rows[0], false);

            retRow.Import(dr);
            return er;
        }

        private static IxtaVik.TzCommandError SaveReportItem(TzNetClient TZ_CI, IxtaVik.IDBInfo dbInfo, System.Data.DataTable dtReport, System.Collections.Generic.List<System.Data.DataRow> reportStrings, bool overwirteString, bool getCurrentLanguage, int currentRepLanguage, int currentFiscalYear, int currentClient, System.Guid sourceReportID, ref TzReportBase report)
        {

            System.Data.DataTable intReportStrings = new IxtaVik.TzDataTable(IxtaVik.TzTable.ReportString).Export();
            if (reportStrings != null)
            {
                foreach (System.Data.DataRow dr in reportStrings)
                {
                    intReportStrings.ImportRow(dr);
                }
            }
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            report = null;
            report = IxtaVik.TzAttributProvider.GetAttribute((TzInternalReportTypes)((int)dtReport.Rows[0][IxtaVik.TzAttributProvider.GetShortName(IxtaVik.TzReportFilter.ReportType)]), typeof(TzReportBase)) as TzReportBase;

            if (report == null)
            {
                return IxtaVik.TzCommandError.ReportTypeUnknown;
            }
            er = report.PrepareToSave(TZ_CI, dbInfo, dtReport);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable intReportReportBody = null;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(dbInfo);

            if (getCurrentLanguage)
            {
                ((IxtaVik.TzDataRow)report.DataRow)[IxtaVik.TzReportFrnFilter.RepLanguageFID].Value = currentRepLanguage;
            }

            bool createReport = true;

            if (report.ID == System.Guid.Empty && sourceReportID != System.Guid.Empty)
            {
                report.ID = sourceReportID;
            }

            if (report.ID == System.Guid.Empty)
            {
                report.ID = System.Guid.NewGuid();
            }
            else
            {
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
                int cnt_Rep = 0;
                er = dbm.dbCount(out cnt_Rep);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                if (cnt_Rep > 0)
                {
                    createReport = false;
                }
            }
            if (createReport)
            {
                if (TZ_CI != null && !TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Import))
                {
                    IxtaVik.TzAccessMethod accessMethod = IxtaVik.TzAccessMethod.Import;
                    if (!TZ_CI.Access(report.Type, accessMethod))
                    {
                        return IxtaVik.TzCommandError.PermissionDenied;
                    }

                    IxtaVik.TzLicenseEnumAttribute attrLicenseEnum = IxtaVik.TzAttributProvider.GetAttribute(report.Group, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
                    if (attrLicenseEnum != null)
                    {
                        if (!TZ_CI.Access(attrLicenseEnum.area, accessMethod))
                        {
                            return IxtaVik.TzCommandError.PermissionDenied;
                        }
                    }
                    else
                    {
                        return IxtaVik.TzCommandError.PermissionDenied;
                    }
                }

                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.DataRow = report.DataRow;
                dbm.SelFlt = dbm.SelFlt.All;
                er = dbm.dbInsertWithID(out dtReport);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                report.RefreshFromTable(dtReport);

                if (report.FilteredSource)
                {
                    report.RefreshFromTable(dtReport);

                    System.Data.DataTable resultValues = report.ReportFilter.Copy();

                    System.Data.DataSet ds = new System.Data.DataSet("ReportFilter");
                    ds.Tables.Add(resultValues);

                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    ds.WriteXml(ms, System.Data.XmlWriteMode.WriteSchema); // wir speichern hier den XML-Stream in einem byte Array
                    byte[] mem_arr = ms.ToArray();

                    dbm.Table = IxtaVik.TzTable.ReportFilter;
                    dbm.SelFlt = dbm.SelFlt | IxtaVik.TzReportFilterFilter.ReportFilterID;
                    // (das Kennzeichen "interner Filter" hat ReportFilter in diesem Schema nicht)
                    dbm.DataRow[IxtaVik.TzReportFilterFilter.ClientFID].Value = currentClient;

                    dbm.DataRow[IxtaVik.TzReportFilterFilter.ReportFID].Value = report.ID;
                    er = dbm.dbInsert(out resultValues);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    dbm.DataRow = new IxtaVik.TzReportFilterBodyDataRow();
                    dbm.DataRow[IxtaVik.TzReportFilterBodyFilter.FiscalYearFID].Value = report.IsFiscalYearDependentFilter ? currentFiscalYear : (int)IxtaVik.TzTristate.Undefined;
                    dbm.DataRow[IxtaVik.TzReportFilterBodyFilter.FilterBody].Value = mem_arr;
                    dbm.DataRow[IxtaVik.TzReportFilterBodyFilter.ReportFilterFID].Value = resultValues.Rows[0]["reportFilterID"];
                    er = dbm.dbInsert();
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }
                }
                int columnCount = 0;

                dbm.Table = IxtaVik.TzTable.ReportBody;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
                dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, report.RepLanguageFID, true);
                er = dbm.dbCount(out columnCount);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                dbm.Table = IxtaVik.TzTable.ReportBody;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Hash].Value = TzReportHashCalculator.CalcHash((byte[])report.Body);
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Body].Value = report.Body;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.ReportFID].Value = report.ID;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.RepLanguageFID].Value = report.RepLanguageFID;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Name].Value = report.Name;
                // (das Kennzeichen "Bericht des Mandanten" hat ReportBody in diesem Schema nicht)

                if (columnCount == 0)
                {
                    er = dbm.dbInsert(out intReportReportBody);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }
                }
                else
                {
                    dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzReportBodyFilter.Body | IxtaVik.TzReportBodyFilter.Name | IxtaVik.TzReportBodyFilter.Hash;
                    dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
                    dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, report.RepLanguageFID, true);

                    er = dbm.dbUpdate(out intReportReportBody);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                }
            }
            else
            {
                if (TZ_CI != null && !TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Save))
                {
                    IxtaVik.TzAccessMethod accessMethod = IxtaVik.TzAccessMethod.Save;
                    if (!TZ_CI.Access(report.Type, accessMethod))
                    {
                        return IxtaVik.TzCommandError.PermissionDenied;
                    }

                    IxtaVik.TzLicenseEnumAttribute attrLicenseEnum = IxtaVik.TzAttributProvider.GetAttribute(report.Group, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
                    if (attrLicenseEnum != null)
                    {
                        if (!TZ_CI.Access(attrLicenseEnum.area, accessMethod))
                        {
                            return IxtaVik.TzCommandError.PermissionDenied;
                        }
                    }
                    else
                    {
                        return IxtaVik.TzCommandError.PermissionDenied;
                    }
                }

                int columnCount = 0;
                dbm.Table = IxtaVik.TzTable.ReportBody;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportBodyFilter.ReportBodyID;
                dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, report.RepLanguageFID, true);
                dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
                er = dbm.dbCount(out columnCount);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                dbm.Table = IxtaVik.TzTable.ReportBody;

                string hash = TzReportHashCalculator.CalcHash((byte[])report.Body);

                dbm.DataRow[IxtaVik.TzReportBodyFilter.Hash].Value = hash;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Body].Value = report.Body;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.ReportFID].Value = report.ID;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.RepLanguageFID].Value = report.RepLanguageFID;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Name].Value = report.Name;
                // (ein Zusatzbericht wäre "Bericht des Mandanten": die Spalte isClientReport hat ReportBody in diesem Schema nicht)
                if (columnCount > 0)
                {
                    dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzReportBodyFilter.Body | IxtaVik.TzReportBodyFilter.Name | IxtaVik.TzReportBodyFilter.Hash;
                    dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, report.RepLanguageFID, true);
                    dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);

                    er = dbm.dbUpdate(out intReportReportBody);

                }
                else
                {
                    er = dbm.dbInsert(out intReportReportBody);
                }

                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }
            if (intReportStrings.Rows.Count > 0)
            {
                er = report.SaveStrings(dbm, intReportStrings, overwirteString, (int)IxtaVik.TzTristate.Undefined, (int)IxtaVik.TzTristate.Undefined, report.RepLanguageFID);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }
            return IxtaVik.TzCommandError.OK;
        }

        internal static IxtaVik.TzCommandError SaveReportLanguage(IxtaVik.IDBInfo dbInfo, ref IxtaVik.TzDataTable dtRepLanguage)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(dbInfo);
            IxtaVik.TzDataRow drRepLang = dtRepLanguage.Rows[0];
            if (drRepLang[IxtaVik.TzRepLanguageFilter.Name].StringTrimValue != string.Empty)
            {
                int id = dtRepLanguage.Rows[0].ID;
                dbm.Table = IxtaVik.TzTable.RepLanguage;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, id, true);
                er = dbm.dbSelect(out dtRepLanguage);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
                if (dtRepLanguage.Rows.Count > 0)
                {
                    dbm.DataRow = drRepLang;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.UpdFlt = dbm.UpdFlt.Empty |
                               IxtaVik.TzRepLanguageFilter.Name |
                        IxtaVik.TzRepLanguageFilter.Code |
                        IxtaVik.TzRepLanguageFilter.ReportTreeConfig |
                        IxtaVik.TzRepLanguageFilter.Version;
                    dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, id, true);
                    er = dbm.dbUpdate(out dtRepLanguage);
                    return er;
                }
                else
                {
                    // nicht löschbar: in diesem Schema eine Systemsprache
                    drRepLang[IxtaVik.TzRepLanguageFilter.isSystem].Value = true;
                    dbm.DataRow = drRepLang;
                    dbm.SelFlt = dbm.SelFlt.All;
                    er = dbm.dbInsert(out dtRepLanguage);
                    return er;
                }
            }
            else
            {
                dbm.Table = IxtaVik.TzTable.DBInfo;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzDBInfoFilter.Version | IxtaVik.TzDBInfoFilter.ReportTreeConfig;
                // die Version immer (ihr Wert wird gleich gesetzt; ohne sie bliebe eine Sammlung ohne Baumkonfiguration bei jeder
                // Prüfung "neuer" und würde wieder importiert), die Baumkonfiguration nur, wenn die Sprache eine hat
                dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzDBInfoFilter.Version;

                dbm.DataRow[IxtaVik.TzDBInfoFilter.Version].Value = drRepLang[IxtaVik.TzRepLanguageFilter.Version].Value;
                if (drRepLang[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].StringTrimValue != string.Empty)
                {
                    dbm.DataRow[IxtaVik.TzDBInfoFilter.ReportTreeConfig].Value = drRepLang[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].Value;
                    dbm.UpdFlt = dbm.UpdFlt | IxtaVik.TzDBInfoFilter.ReportTreeConfig | IxtaVik.TzDBInfoFilter.Version;
                }
                IxtaVik.TzDataTable dtDBInfo;
                er = dbm.dbUpdate(out dtDBInfo);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                drRepLang[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.ReportTreeConfig].Value;
                drRepLang[IxtaVik.TzRepLanguageFilter.Version].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.Version].Value;



                drRepLang.ID = -1;
            }

            return er;
        }
    }
}
