namespace JalraRex
{
    /// <summary>
    /// Berichtsliste eines Mandanten, aus TzReportsManager.cs hierher geteilt: die Datenansichten
    /// (TzDBDataViewManager.FillSchema) brauchen sie; der übrige Berichtsmanager braucht List &amp; Label und ist nicht im Build.
    /// </summary>
    partial class TzReportsManager
    {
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
