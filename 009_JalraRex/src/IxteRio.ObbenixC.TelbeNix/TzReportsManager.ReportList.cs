namespace JalraRex
{
    /// <summary>
    /// Berichtsliste eines Mandanten, aus TzReportsManager.cs hierher geteilt: die Datenansichten
    /// (TzDBDataViewManager.FillSchema) brauchen sie; GetReportList dazu.
    /// </summary>
    partial class TzReportsManager
    {
        /// <summary>
        /// Die Berichte einer Gruppe und eines Typs (024 TzClientManager.LoadReports), mit den Filtern, den Sprachen und dem
        /// Datum der letzten offiziellen MWST-Abrechnung; aus TzReportsManager.cs hierher geteilt
        /// </summary>
        internal static IxtaVik.TzCommandError GetReportList(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;


            if ((er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

				"reportType", typeof(int),
                "reportGroup", typeof(int)
				})) != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dt = TZ_CI.ds_in.Tables["Report"];


            IxtaVik.TzReportType repType = (IxtaVik.TzReportType)(int)dt.Rows[0]["reportType"];
            IxtaVik.TzReportGroup repGroup = (IxtaVik.TzReportGroup)(int)dt.Rows[0]["reportGroup"];
            int repLanguageID = TZ_CI.RepLanguageID;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

                       "repLanguageFID", typeof(int)
                       }) == IxtaVik.TzCommandError.OK)
            {
                repLanguageID = (int)dt.Rows[0]["repLanguageFID"];
            }

            switch (repGroup)
            {
                // Berichte ohne Lizenzgruppe (die Gruppen Basic und QuickRule hat dieses Programm nicht)
                case IxtaVik.TzReportGroup.NONE:
                case IxtaVik.TzReportGroup.ReportGroup:
                    {
                        if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.List))
                        {
                            return IxtaVik.TzCommandError.PermissionDenied;
                        }
                    }
                    break;
                default:
				IxtaVik.TzLicenseEnumAttribute attrLicenseEnum =IxtaVik.TzAttributProvider.GetAttribute(repGroup, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
				if (attrLicenseEnum != null)
				{
					if (!TZ_CI.Access(attrLicenseEnum.area, IxtaVik.TzAccessMethod.List))
					{
						return IxtaVik.TzCommandError.PermissionDenied;
					}
				}
				else
				{
					if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.List))
					{
						return IxtaVik.TzCommandError.PermissionDenied;
					}
				}
			break;
            }

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            er = SelectReportList(TZ_CI, true, dbm, repGroup, new IxtaVik.TzReportType[] { repType }, TZ_CI.ClientID, repLanguageID == 0 ? -1 : TZ_CI.FiscalYearID, repLanguageID == 0 ? -1 : TZ_CI.VatPeriodID, repLanguageID, TzReportHelper.GetNotAllowedGroups(TZ_CI), TzReportHelper.GetNotAllowedTypes(TZ_CI), ref dt, false);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            TZ_CI.AddOutTable(dt);

            #region Fuellt Table FullReportList (alle Reports, unabhängig von Gruppe und Report Typen)

            System.Data.DataTable dtOutFullRL = null;

            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType | IxtaVik.TzReportFilter.ClientFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguageFID | IxtaVik.TzReportFrnFilter.RepLanguage | IxtaVik.TzReportFrnFilter.ReportBodyFID | IxtaVik.TzReportFrnFilter.IsClientDependentFilter;

            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.NE, (int)IxtaVik.TzReportType.Declaration, true);

            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            er = dbm.dbSelect(out dtOutFullRL);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            dtOutFullRL.TableName = "FullReportList";
            TZ_CI.AddOutTable(dtOutFullRL);
            #endregion
            #region Original FilterData

            System.Collections.Generic.List<System.Guid> clientDepReports = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> clientIndepReports = new System.Collections.Generic.List<System.Guid>();

            foreach (System.Data.DataRow drRL in dt.Rows)
            {
                if (IxtaVik.TzAttributProvider.GetAttribute<IxtaVik.TzReportAttribute>((IxtaVik.TzReportType)(int)drRL["reportType"]).ShowCustomFilterOverFY)
                {
                    clientDepReports.Add((System.Guid)drRL["reportID"]);
                }
                else
                {
                    clientIndepReports.Add((System.Guid)drRL["reportID"]);
                }
            }

            System.Data.DataTable dtCDFD = null;

            //Client Dependent Filter Data
            // (die Kennzeichen mandantenabhängig und intern hat der Filter in diesem Schema nicht)
            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilterFilter.FilterName | IxtaVik.TzReportFilterFilter.ReportFID | IxtaVik.TzReportFilterFilter.ReportFilterID |
                            IxtaVik.TzReportFilterFilter.ClientFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFilterFrnFilter.ClientFID;
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFID, IxtaVik.TzSQLOperator.InList, clientDepReports, true);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbm.Order.Add(IxtaVik.TzReportFilterFilter.ReportFID);
            dbm.Order.Add(IxtaVik.TzReportFilterFilter.FilterName);

            er = dbm.dbSelect(out dtCDFD);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dtCDFDFY = null;
            //Client Dependent Filter Data
            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilterFilter.FilterName | IxtaVik.TzReportFilterFilter.ReportFID | IxtaVik.TzReportFilterFilter.ReportFilterID |
                           IxtaVik.TzReportFilterFilter.ClientFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFilterFrnFilter.ClientFID;
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFID, IxtaVik.TzSQLOperator.InList, clientIndepReports, true);
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.FiscalYearID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbm.Order.Add(IxtaVik.TzReportFilterFilter.ReportFID);
            dbm.Order.Add(IxtaVik.TzReportFilterFilter.FilterName);

            er = dbm.dbSelect(out dtCDFDFY);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            foreach(System.Data.DataRow dr in dtCDFDFY.Rows)
            {
                dtCDFD.ImportRow(dr);
            }

            TZ_CI.AddOutTable(dtCDFD);

            #endregion

            #region VAT Official Date

            System.Data.DataTable dtVatOfficialDate = null;

            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFilterFrnFilter.FilterBody;

            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, 32, true);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.FiscalYearID, true);
            er = dbm.dbSelect(out dtVatOfficialDate);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            if (dtVatOfficialDate.Rows.Count > 0)
            {
                System.Data.DataTable resultValues = null;
                er = JalraRex.TzReportsManager.GetTableFromBytes ((byte[])dtVatOfficialDate.Rows[0]["filterBody"], "ReportFilter", ref resultValues);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                if (resultValues.Columns.Contains("dateUntil"))
                {
                    System.Data.DataTable filterDateOut = new System.Data.DataTable("VATOfficialDate");
                    filterDateOut.Columns.Add("date", typeof(System.DateTime));
                    filterDateOut.Rows.Add(filterDateOut.NewRow());
                    filterDateOut.Rows[0]["date"] = resultValues.Rows[0]["dateUntil"];
                    TZ_CI.AddOutTable(filterDateOut);

                }
            }
            #endregion

            dbm.Table = IxtaVik.TzTable.RepLanguage;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Order.Add(IxtaVik.TzRepLanguageFilter.Name);

            IxtaVik.TzDataTable dtrl;
            er = dbm.dbSelect(out dtrl);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            dbm.Table = IxtaVik.TzTable.DBInfo;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzDBInfoFilter.ReportTreeConfig | IxtaVik.TzDBInfoFilter.Version;

            IxtaVik.TzDataTable dtDBInfo;
            er = dbm.dbSelect(out dtDBInfo);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataRow drrl = dtrl.NewRow();
            drrl[IxtaVik.TzRepLanguageFilter.Version].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.Version].Value;
            drrl[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.ReportTreeConfig].Value;
            // (löschbar: die Sprachen haben hier nur isSystem, die leere Sprache ist keine Systemsprache)
            drrl[IxtaVik.TzRepLanguageFilter.isSystem].Value = false;
            drrl[IxtaVik.TzRepLanguageFilter.Name].Value = string.Empty;
            drrl[IxtaVik.TzRepLanguageFilter.ID].Value = -1;
            dtrl.Rows.Insert(0, drrl);

            TZ_CI.AddOutTable(dtrl);

            return IxtaVik.TzCommandError.OK;
        }

        internal static IxtaVik.TzCommandError SelectReportList(TzNetClient TZ_CI, bool checkLicense, IxtaVik.TzDBManager dbm,
            IxtaVik.TzReportGroup reportGroup, IxtaVik.TzReportType[] reportTypes, int intClientFID, int intFiscalYearFID,
            int vatPeriodFID, int intRepLanguageFID, System.Collections.Generic.List<IxtaVik.TzReportGroup> notAllowedGroups,
            System.Collections.Generic.List<IxtaVik.TzReportType> notAllowedTypes, ref System.Data.DataTable dtReport, bool withReportBody = false, System.Guid[] reportIDs = null)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            bool esrFlag;
            er = JalraRex.SQLTransaction.IsEsrSupported(TZ_CI, intFiscalYearFID, out esrFlag);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            if (!esrFlag)
                notAllowedTypes.Add (IxtaVik.TzReportType.Esr);

            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType | IxtaVik.TzReportFilter.ClientFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguageFID | IxtaVik.TzReportFrnFilter.VatPeriodFID | IxtaVik.TzReportFrnFilter.RepLanguage |
                         IxtaVik.TzReportFrnFilter.ReportBodyFID | IxtaVik.TzReportFrnFilter.ReportTypeFID | IxtaVik.TzReportFrnFilter.IsClientDependentFilter;

            if (withReportBody)
            {
                dbm.FrnFlt = dbm.FrnFlt | IxtaVik.TzReportFrnFilter.ReportBody;
            }

            if (reportIDs != null)
            {
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.InList, reportIDs, true);
            }
            else
            {
                dbm.Criteria = IxtaVik.TzCriteria.Empty + "(((" +
                    new IxtaVik.TzCriteriaItem(IxtaVik.TzReportFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined) +
                    IxtaVik.TzSQLGroupOperator.Or +
                    new IxtaVik.TzCriteriaItem(IxtaVik.TzReportFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, intClientFID) + ")"
                    + IxtaVik.TzSQLGroupOperator.And + "(" +
                    new IxtaVik.TzCriteriaItem(IxtaVik.TzReportFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined) +
                    IxtaVik.TzSQLGroupOperator.Or +
                    new IxtaVik.TzCriteriaItem(IxtaVik.TzReportFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, intFiscalYearFID) + ")))";
            }
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);

            System.Collections.Generic.IList<IxtaVik.TzReportType> reportTypeList = new System.Collections.Generic.List<IxtaVik.TzReportType>();
            System.Collections.Generic.IList<IxtaVik.TzReportType> allowedReportTypes = new System.Collections.Generic.List<IxtaVik.TzReportType>();

            if (reportTypes.Length == 1 && reportTypes[0] == IxtaVik.TzReportType.AllReports)
            {
                reportTypeList = System.Linq.Enumerable.ToList<IxtaVik.TzReportType>(System.Linq.Enumerable.Cast<IxtaVik.TzReportType>(System.Enum.GetValues(typeof(IxtaVik.TzReportType))));
            }
            else
            {
                reportTypeList = new System.Collections.Generic.List<IxtaVik.TzReportType>(reportTypes);
            }

            System.Collections.ArrayList reportGroupList = null;
            if (reportGroup != IxtaVik.TzReportGroup.ReportGroup)
            {
                reportGroupList = new System.Collections.ArrayList();
                reportGroupList.Add(reportGroup);
            }
            else
            {
                reportGroupList = new System.Collections.ArrayList(System.Enum.GetValues(typeof(IxtaVik.TzReportGroup)));
            }

            foreach (IxtaVik.TzReportType reportType in reportTypeList)
            {
                if (notAllowedTypes == null || !notAllowedTypes.Contains(reportType))
                {
                    IxtaVik.TzReportGroup currGroup = IxtaVik.TzReportUtils.GetReportGroup(reportType);

                    if (!allowedReportTypes.Contains(reportType) && reportGroupList.Contains(currGroup))
                    {

                        if (notAllowedGroups == null || !notAllowedGroups.Contains(currGroup))
                        {
                            switch (reportType)
                            {
                                case IxtaVik.TzReportType.None:
                                case IxtaVik.TzReportType.AllReports:
                                    continue;
                            }

                            if (!checkLicense || IxtaVik.TzLicenseManager.IsLicensed(IxtaVik.TzAttributProvider.GetLicenseItemType(reportType), dbm.DBInfo.Login))
                            {
                                allowedReportTypes.Add(reportType);
                            }
                        }
                    }
                }
            }


            if (allowedReportTypes.Count > 0)
            {
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.InList, allowedReportTypes, true);
            }
            else if (reportTypes.Length != 0)
            {
                // if there aren't any matching types we add an artificial type that will not
                // bring up any result
                // this is necessary because of the use of a null criteria to mark an absent criteria
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.InList, new System.Collections.ArrayList(new object[] { IxtaVik.TzReportType.None }), true);
            }

            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);

            //Report Language Criteria (with Flags for At & Zensus)
            if (intRepLanguageFID != 0)
            {
                dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, intRepLanguageFID, true);
                if (allowedReportTypes.Contains(IxtaVik.TzReportType.Declaration))
                {
                    dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.Or);
                    dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzReportType.Declaration, true);
                }
                else
                    allowedReportTypes.Remove(IxtaVik.TzReportType.Declaration);
                dbm.Criteria.EndGroup();
            }

            dbm.Order.Add(IxtaVik.TzReportFrnFilter.Name);


            er = dbm.dbSelect(out dtReport);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if ((vatPeriodFID != -1) && (allowedReportTypes.Contains(IxtaVik.TzReportType.VATDeclaration)))
            {
                IxtaVik.TzDataTable dtVatPeriod = null;
                dbm.Table = IxtaVik.TzTable.VATPeriod;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzVATPeriodFilter.ReportFID;
                dbm.Criteria.Add(IxtaVik.TzVATPeriodFilter.ID, IxtaVik.TzSQLOperator.EQ, vatPeriodFID, true);
                er = dbm.dbSelect(out dtVatPeriod);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                if (dtVatPeriod.Rows.Count > 0)
                {
                    for (int i = 0; i < dtReport.Rows.Count; i++)
                    {
                        if (((int)dtReport.Rows[i]["reportType"] == (int)IxtaVik.TzReportType.VATDeclaration) && ((System.Guid)dtReport.Rows[i]["reportID"] != dtVatPeriod.Rows[0][IxtaVik.TzVATPeriodFilter.ReportFID].GuidValue))
                        {
                            dtReport.Rows.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }


            for (int i = 0; i < dtReport.Rows.Count; i++)
            {
                if ((int)dtReport.Rows[i]["reportType"] == (int)IxtaVik.TzReportType.AdditionalStatement)
                {
                    dtReport.Rows[i]["isShowProperties"] = true;
                }
            }

            return er;
        }
    }
}
