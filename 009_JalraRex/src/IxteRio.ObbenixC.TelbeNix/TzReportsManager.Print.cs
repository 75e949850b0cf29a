namespace JalraRex
{
    /// <summary>
    /// Druck und Export der Berichte, aus TzReportsManager.cs hierher geteilt: ein Bericht mit seinen Daten
    /// (GetReportDataSet, CreateReportInstance), über List &amp; Label in eine Datei als Anhang der Antwort
    /// (ExportReportFile, PrintListReportInAttachment) und die eidgenössische MWST-Abrechnung als XML (GetVatReportXml).
    /// Der übrige Berichtsmanager braucht Spalten eines anderen Schemas und ist nicht im Build.
    /// </summary>
    partial class TzReportsManager : SQLTransaction
    {
        internal static IxtaVik.TzCommandError GetReport(TzNetClient TZ_CI)
        {
            TzReportBase report = null;
            IxtaVik.TzCommandError er = GetReportDataSet(TZ_CI, false, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (report != null)
            {
                JalraRex.TzServer.LogMessage("Get Report:", ("Report ID:" + report.ID.ToString()) + " Report Type: " + report.Type.ToString());
            }

            return er;
        }

        internal static IxtaVik.TzCommandError GetVatReportXml(TzNetClient TZ_CI)
        {
            TzReportBase report = null;
            IxtaVik.TzCommandError er = GetReportDataSet(TZ_CI, false, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (report != null)
            {
                JalraRex.TzServer.LogMessage("Get Report:", ("Report ID:" + report.ID.ToString()) + " Report Type: " + report.Type.ToString());
            }


            if (report == null || report.Type != IxtaVik.TzReportType.Declaration)
            {
                return IxtaVik.TzCommandError.IntegrityFailure;
            }

            System.Data.DataTable dtVatPeriod = null;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFilterFrnFilter.FilterBody;
            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, 59, true);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.FiscalYearID, true);

            er = dbm.dbSelect(out dtVatPeriod);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.DateTime dateFrom = System.DateTime.MinValue;
            System.DateTime dateUntil = System.DateTime.MinValue;

            er = JalraRex.SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            if ((bool)TZ_CI.ds_out.Tables["_Report_ReportFilter"].Rows[0]["isReconciliation"] == false)
            {
                foreach (System.Data.DataRow dr in dtVatPeriod.Rows)
                {
                    System.Data.DataTable resultValues = null;

                    er = JalraRex.TzReportsManager.GetTableFromBytes((byte[])dr["filterBody"], "ReportFilter", ref resultValues);
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;

                    if (resultValues.Columns.Contains("dateUntil") && (System.DateTime)resultValues.Rows[0]["dateUntil"] < (System.DateTime)TZ_CI.ds_out.Tables["_Report_VatGroup"].Rows[0]["dateUntil"])
                    {
                        dateFrom = ((System.DateTime)resultValues.Rows[0]["dateUntil"]).AddDays(1);
                    }
                }
            }

            TZ_CI.ds_out.Tables["_Report_VatGroup"].Rows[0]["dateFrom"] = dateFrom;
            TZ_CI.ds_out.Tables["_Report_VatGroup"].Rows[0]["date"] = System.DateTime.Now;

            IxtaVik.E_VAT.Transformation.DataSetVatSource vatSource = new IxtaVik.E_VAT.Transformation.DataSetVatSource(TZ_CI.ds_out);

            IxtaVik.E_VAT.Transformation.GenericVATDeclarationBuilder declarationBuilder = new IxtaVik.E_VAT.Transformation.GenericVATDeclarationBuilder();

            IxtaVik.E_VAT.Classes.VATDeclaration myDeclaration = declarationBuilder.CreateDeclaration(vatSource);


            FluentValidation.Results.ValidationResult vr = myDeclaration.Validate();
            if (!vr.IsValid)
            {
                JalraRex.TzServer.LogMessage("VATDeclaration", vr.ToString());
                TZ_CI.AddErrorMessage(vr.ToString(), null, null);
                return IxtaVik.TzCommandError.InternalError;
            }

            IxtaVik.E_VAT.XML.IVatDeclarationSerializer serializer = new IxtaVik.E_VAT.XML.VatDeclarationSerializer(new IxtaVik.E_VAT.XML.PropertiesProvider());

            string retXml = serializer.Serialize(myDeclaration);

            System.Data.DataTable dtXml = new System.Data.DataTable("ReportXml");
            dtXml.Columns.Add("xml", typeof(string));
            dtXml.Columns.Add("dateUntil", typeof(System.DateTime));

            dtXml.Rows.Add(new object[] { retXml, TZ_CI.ds_out.Tables["_Report_VatGroup"].Rows[0]["dateUntil"] });
            TZ_CI.ds_out.Tables.Clear();

            TZ_CI.AddOutTable(dtXml);

            return er;
        }

        #region Import/Export Report DataSet

        /// <summary>
        /// Gets a report for either viewing or editing (print or input parameters).
        /// Sends the table [_Report_Report] with the report it self as one row.
        /// For each  additional table of the report a table is sent.
        /// input tables:
        /// Report reportGuid
        /// </summary>
        private static IxtaVik.TzCommandError GetReportDataSet(TzNetClient TZ_CI, bool getForEdit, ref TzReportBase report)
        {
            IxtaVik.TzCommandError er = CreateReportInstance(TZ_CI, getForEdit, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (report == null)
                return IxtaVik.TzCommandError.ReportTypeUnknown;


            IxtaVik.TzAccessMethod accessMethod = getForEdit ? IxtaVik.TzAccessMethod.Save : IxtaVik.TzAccessMethod.List;
            if (!TZ_CI.Access(report.Type, accessMethod))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }

            switch (report.Group)
            {
                // Berichte ohne Lizenzgruppe (die Gruppen Basic und QuickRule hat dieses Programm nicht)
                case IxtaVik.TzReportGroup.NONE:
                case IxtaVik.TzReportGroup.ReportGroup:
                    {
                        if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, accessMethod))
                        {
                            return IxtaVik.TzCommandError.PermissionDenied;
                        }
                    }
                    break;
                default:
                    {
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
                            if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, accessMethod))
                            {
                                return IxtaVik.TzCommandError.PermissionDenied;
                            }
                        }
                    }
                    break;
            }

            bool saveFilter = false;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportSettings", 1, new object[] {

            "saveFilter", typeof(bool)
            }) == IxtaVik.TzCommandError.OK)
            {
                saveFilter = (bool)TZ_CI.ds_in.Tables["ReportSettings"].Rows[0]["saveFilter"];
            }

            bool useReportDataview = false;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportSettings", 1, new object[] {

            "useReportDataview", typeof(bool)
            }) == IxtaVik.TzCommandError.OK)
            {
                useReportDataview = (bool)TZ_CI.ds_in.Tables["ReportSettings"].Rows[0]["useReportDataview"];
            }


            System.Data.DataTable intReportFilter = null;
            if (TZ_CI.ds_in.Tables.Contains("ReportFilter"))
            {
                intReportFilter = TZ_CI.ds_in.Tables["ReportFilter"];

                if (intReportFilter.Rows.Count == 0 && intReportFilter.Columns.Count == 0)
                {
                    intReportFilter = null;
                }
                else
                {
                    if (saveFilter)
                    {
                        er = SaveReportFilter(TZ_CI, report);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }
                    }
                }
            }

            er = report.GetDataSet(TZ_CI, getForEdit, intReportFilter, useReportDataview);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }


            if (report.ReportFilterID != (int)IxtaVik.TzTristate.Undefined)
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                System.Data.DataTable dt = null;

                dbm.Table = IxtaVik.TzTable.ReportFilter;//to get CD flag
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilterFilter.FilterName | IxtaVik.TzReportFilterFilter.ReportFilterID |
                    IxtaVik.TzReportFilterFilter.ReportFID;
                // die Kennzeichen mandantenabhängig (IsClientDependentFilter) und intern (InternalFilter) hat der Filter in diesem Schema nicht
                dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFilterFrnFilter.ClientFID;
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, report.ReportFilterID, true);
                dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                if (dt.Rows.Count > 0)
                {
                    dt.TableName = "CurrentReportFilter";

                    TZ_CI.AddOutTable(dt);
                }
            }

            er = report.FinalyzeDataSet(TZ_CI);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            return IxtaVik.TzCommandError.OK;
        }
        #endregion

        #region Berichtssammlungen
        /// <summary>
        /// Die Berichtssammlungen des Mandanten in der Berichtssprache (024 TzClientManager.LoadReportJobs)
        /// </summary>
        internal static IxtaVik.TzCommandError GetReportCollections(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;
            System.Data.DataTable dtCollections = null;

            //get current language
            int repLanguageFID = TZ_CI.RepLanguageID;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {
                                                                       "repLanguageFID", typeof(int)
                                                                      }) == IxtaVik.TzCommandError.OK)
            {
                repLanguageFID = (int)TZ_CI.ds_in.Tables["Report"].Rows[0]["repLanguageFID"];
            }

            int clientFID = TZ_CI.ClientID;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {
                                                                       "clientName", typeof(string),-1
                                                                      }) == IxtaVik.TzCommandError.OK)
            {
                System.Guid clientGuid;
                er = TZ_CI.GetClientID((string)TZ_CI.ds_in.Tables["Report"].Rows[0]["clientName"], out clientGuid);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                er = TZ_CI.SetClient(clientGuid, null, false);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                clientFID = TZ_CI.sqlHelper.ClientCache.FindClient(clientGuid).ID;
            }

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            dbm.Table = IxtaVik.TzTable.ReportCollection;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.RepLanguageCodeFID, IxtaVik.TzSQLOperator.EQ, repLanguageFID, true);
            dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, clientFID, true);

            er = dbm.dbSelect(out dtCollections);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            TZ_CI.AddOutTable(dtCollections);
            return IxtaVik.TzCommandError.OK;
        }
        #endregion

        #region Report Filter lesen
        internal static IxtaVik.TzCommandError GetReportFilter(TzNetClient TZ_CI)
        {
            TzReportBase report = null;

            IxtaVik.TzCommandError er = CreateReportInstance(TZ_CI, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.List))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }

            switch (report.Group)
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
				IxtaVik.TzLicenseEnumAttribute attrLicenseEnum = IxtaVik.TzAttributProvider.GetAttribute(report.Group, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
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

            er = report.GetFilter(TZ_CI, null);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (report.ReportFilter == null)
            {
                return IxtaVik.TzCommandError.ReportInvalid;
            }


            TZ_CI.AddOutTable(report.ReportFilter);

            // We had to move this part out of the BReport.GetFilter() function due to problems with the "_Report_ReportFilter" Table
            if (report.ReportFilterID != -1)
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                IxtaVik.TzDataTable dt = null;
                dbm.Table = IxtaVik.TzTable.ReportFilter;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilterFilter.FilterName | IxtaVik.TzReportFilterFilter.ReportFilterID;
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, report.ReportFilterID, true);
                dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                if (dt.Rows.Count > 0)
                {
                    if (!report.ReportFilter.Columns.Contains("name"))
                    {
                        report.ReportFilter.Columns.Add("name", typeof(string));
                    }

                    if (!report.ReportFilter.Columns.Contains("reportFilterID"))
                    {
                        report.ReportFilter.Columns.Add("reportFilterID", typeof(int));
                    }
                    report.ReportFilter.Rows[0]["name"] = dt.Rows[0][IxtaVik.TzReportFilterFilter.FilterName].Value;
                    report.ReportFilter.Rows[0]["reportFilterID"] = dt.Rows[0][IxtaVik.TzReportFilterFilter.ReportFilterID].Value;
                }
            }
            ((IxtaVik.TzDataRow)report.DataRow)[IxtaVik.TzReportFrnFilter.ReportBody].Value = null;
            TZ_CI.AddOutTable(((IxtaVik.TzDataRow)report.DataRow).ExportToDataTable());

            return er;
        }
        #endregion

        #region Report Filter speichern
        internal static IxtaVik.TzCommandError SaveReportFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            TzReportBase reportInstance = null;
            er = CreateReportInstance(TZ_CI, ref reportInstance);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            return SaveReportFilter(TZ_CI, reportInstance);
        }

        internal static IxtaVik.TzCommandError SaveReportFilter(TzNetClient TZ_CI, TzReportBase report)
        {
            switch (report.Group)
            {
                // Berichte ohne Lizenzgruppe (die Gruppen Basic und QuickRule hat dieses Programm nicht)
                case IxtaVik.TzReportGroup.NONE:
                case IxtaVik.TzReportGroup.ReportGroup:
                    {
                        if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Edit))
                        {
                            return IxtaVik.TzCommandError.PermissionDenied;
                        }
                    }
                    break;
                default:
				IxtaVik.TzLicenseEnumAttribute attrLicenseEnum = IxtaVik.TzAttributProvider.GetAttribute(report.Group, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
				if (attrLicenseEnum != null)
				{
					if (!TZ_CI.Access(attrLicenseEnum.area, IxtaVik.TzAccessMethod.Edit))
					{
						return IxtaVik.TzCommandError.PermissionDenied;
					}
				}
				else
				{
					if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Edit))
					{
						return IxtaVik.TzCommandError.PermissionDenied;
					}
				}
				break;
            }

            System.Data.DataTable dtIn = null;
            string reportFilterName = null;
            int reportFilterID = -1;

            dtIn = TZ_CI.ds_in.Tables["ReportFilter"];
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportFilter", 1, new object[] {
                "filterName", typeof(string), 255, 1,
                "filterID", typeof(int) }) == IxtaVik.TzCommandError.OK)
            {
                reportFilterName = dtIn.Rows[0]["filterName"].ToString();
                reportFilterID = (int)dtIn.Rows[0]["filterID"];
                dtIn.Columns.Remove("filterName");
                dtIn.Columns.Remove("filterID");
            }

            return SaveReportFilter(TZ_CI, report, dtIn, reportFilterName, reportFilterID);
        }

        private static IxtaVik.TzCommandError SaveReportFilter(TzNetClient TZ_CI, TzReportBase report, System.Data.DataTable dtReportFilter, string reportFilterName, int reportFilterID)
        {
            if (TZ_CI.ds_in.Tables.Contains("ReportFilter"))
            {
                TZ_CI.ds_in.Tables.Remove("ReportFilter"); //to not interfere with the report reports
            }

            report.ReportFilter = dtReportFilter;
            report.ReportFilterID = reportFilterID;
            report.ReportFilterName = reportFilterName;

            return report.SaveReportFilter(TZ_CI);
        }
        #endregion

        #region Report Instance
        internal static IxtaVik.TzCommandError CreateReportInstance(TzNetClient TZ_CI, ref TzReportBase report)
        {
            return CreateReportInstance(TZ_CI, false, ref report);
        }

        internal static IxtaVik.TzCommandError CreateReportInstance(TzNetClient TZ_CI, bool getForEdit, ref TzReportBase report)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;
            bool typed = false;

            er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

						"reportID", typeof(System.Guid)
			});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            System.Guid reportID = (System.Guid)TZ_CI.ds_in.Tables["Report"].Rows[0]["reportID"];

            IxtaVik.TzReportType repType = IxtaVik.TzReportType.AllReports;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            System.Data.DataTable dt = null;

            int reportFilterID = (int)IxtaVik.TzTristate.Undefined;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {
                "reportFilterID", typeof(int) }) == IxtaVik.TzCommandError.OK)
            {
                reportFilterID = (int)TZ_CI.ds_in.Tables["Report"].Rows[0]["reportFilterID"];
            }

            if (reportID != System.Guid.Empty)
            {
                dbm.Reset();
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, reportID, true);

                dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.Or);
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzReportType.Declaration, true);
                dbm.Criteria.EndGroup();
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                if ((dt == null) || (dt.Rows.Count < 1))
                {
                    return IxtaVik.TzCommandError.ReportNotFound;
                }
                repType = (IxtaVik.TzReportType)(int)dt.Rows[0]["reportType"];
                typed = false;
            }
            else
            {
                er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

						"reportType", typeof(int)
				});
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                repType = (IxtaVik.TzReportType)(int)TZ_CI.ds_in.Tables["Report"].Rows[0]["reportType"];

                IxtaVik.TzReportType originalReportType = repType;

                if (repType == IxtaVik.TzReportType.UserDefinedReportDocumentation)
                {
                    repType = IxtaVik.TzReportType.AdditionalStatement;
                }

                dbm.Reset();
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.EQ, (int)repType, true);
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ClientFID, IxtaVik.TzSQLOperator.InList, new int[] { (int)IxtaVik.TzTristate.Undefined, TZ_CI.ClientID }, true);
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                dbm.Order.Add(IxtaVik.TzReportFilter.ClientFID, IxtaVik.SortOrder.Descending);
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                if (repType == IxtaVik.TzReportType.VATDeclaration)
                {
                    IxtaVik.TzDataTable dtVatPeriod = null;

                    dbm.Table = IxtaVik.TzTable.VATPeriod;
                    dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzVATPeriodFilter.ReportFID;
                    dbm.Criteria.Add(IxtaVik.TzVATPeriodFilter.ID, IxtaVik.TzSQLOperator.EQ, TZ_CI.VatPeriodID, true);
                    er = dbm.dbSelect(out dtVatPeriod);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    if (dtVatPeriod.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (((int)dt.Rows[i]["reportType"] == (int)IxtaVik.TzReportType.VATDeclaration) && ((System.Guid)dt.Rows[i]["reportID"] != dtVatPeriod.Rows[0][IxtaVik.TzVATPeriodFilter.ReportFID].GuidValue))
                            {
                                dt.Rows.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }

                repType = originalReportType;

                if (dt.Rows.Count > 0)
                {
                    dt.Rows[0]["reportType"] = repType;
                }
                else
                {
                    if (repType == IxtaVik.TzReportType.UserDefinedReportDocumentation)
                    {
                        return IxtaVik.TzCommandError.ReportTemplateNotFound;
                    }
                    else if (repType == IxtaVik.TzReportType.AdditionalStatement && !getForEdit)
                    {
                        return IxtaVik.TzCommandError.ReportTemplateNotFound;
                    }
                }

                typed = true;
            }
            report = GetReportByType(repType);

            if (dt.Rows.Count < 1)
            {
                report.SetClientBody(IxtaVik.TzReportUtils.GetEmptyReportBody()); //Empty Client Body (including Collapsed)
            }

            else
            {
                report.RefreshFromTable(dt);
                if (getForEdit && reportID == System.Guid.Empty)
                {
                    report.ID = System.Guid.Empty;
                }
            }
            report.IsTyped = typed;
            report.ReportFilterID = reportFilterID;
            return er;

        }

        internal static TzReportBase GetReportByType(IxtaVik.TzReportType reportType)
        {
            return IxtaVik.TzAttributProvider.GetAttribute((TzInternalReportTypes)reportType, typeof(TzReportBase)) as TzReportBase;
        }
        #endregion

        #region Weitere Funktionen

        /// <summary>
        /// Exports the reports of the list to the given export target and attaches the resulting file to the reply.
        /// </summary>
        internal static IxtaVik.TzCommandError PrintListReportInAttachment(TzNetClient TZ_CI,
            System.Collections.Generic.List<IxtaVik.TzDataRow> reportList,
            combit.Reporting.LlExportTarget exportTarget)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            // Once we are in attachment creation the reply will come from client
            // So we don't need to check replyWith for this function.

            string tempFilePath = IxtaVik.TzTypesSettings.GetTempFileName(false);

            System.Collections.Generic.List<System.Data.DataSet> reportSets = new System.Collections.Generic.List<System.Data.DataSet>();
            try
            {
                System.Data.DataTable reportFilter = null;
                if (TZ_CI.ds_in.Tables.Contains("ReportFilter"))
                    reportFilter = TZ_CI.ds_in.Tables["ReportFilter"].Copy();

                System.Data.DataTable reportSettings = null;
                if (TZ_CI.ds_in.Tables.Contains("ReportSettings"))
                    reportSettings = TZ_CI.ds_in.Tables["ReportSettings"].Copy();

                foreach (IxtaVik.TzDataRow rep in reportList)
                {
                    TZ_CI.ds_in.Tables.Clear();
                    System.Data.DataTable reportDataRow = TZ_CI.ds_in.Tables.Add("Report");

                    reportDataRow.Columns.Add("reportID", typeof(System.Guid));
                    reportDataRow.Columns.Add("reportFilterID", typeof(int));

                    System.Data.DataRow dr = reportDataRow.NewRow();
                    dr["reportID"] = rep[IxtaVik.TzReportFilterFilter.ReportFID].Value;
                    dr["reportFilterID"] = rep[IxtaVik.TzReportFilterFilter.ReportFilterID].Value;
                    reportDataRow.Rows.Add(dr);

                    if (reportSettings != null)
                    {
                        TZ_CI.ds_in.Tables.Add(reportSettings);
                    }

                    else
                    {
                        System.Data.DataTable intReportSettings = TZ_CI.ds_in.Tables.Add("ReportSettings");
                        dr = intReportSettings.NewRow();
                        intReportSettings.Columns.Add("saveFilter", typeof(bool));
                        intReportSettings.Columns.Add("useReportDataview", typeof(bool));
                        dr["saveFilter"] = false;
                        dr["useReportDataview"] = true;
                        intReportSettings.Rows.Add(dr);
                    }

                    if (reportFilter != null)
                    {
                        TZ_CI.ds_in.Tables.Add(reportFilter);
                    }

                    TzReportBase reportInstance = null;
                    er = GetReportDataSet(TZ_CI, false, ref reportInstance);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    reportSets.Add(TZ_CI.ds_out.Copy());
                }

                bool success = false;

                using (IxtaVik.TzReportManagerCore manCore = new IxtaVik.TzReportManagerCore(combit.Reporting.LlLanguage.Default, (TelbeNix.NLogger)null))
                {
                    string resultMsg;
                    if (reportSets.Count == 1)
                    {
                        success = manCore.Export(reportSets[0], tempFilePath, exportTarget, false, out resultMsg);
                    }
                    else
                    {
                        success = manCore.Export(reportSets, tempFilePath, exportTarget, out resultMsg);
                    }

                    if (!success)
                    {
                        resultMsg = "Report was not generated: " + resultMsg;
                        JalraRex.TzServer.LogMessage("TzNetClient.PrintListReportInAttachment", resultMsg);
                        TZ_CI.AddErrorMessage(resultMsg);
                        return IxtaVik.TzCommandError.InternalError;
                    }
                }
            }
            finally
            {
                while (reportSets.Count > 0)
                {
                    System.Data.DataSet ds = reportSets[0];
                    reportSets.RemoveAt(0);
                    if (ds != null)
                    {
                        ds.Dispose();
                    }
                }
                reportSets = null;
            }
            IxtaVik.TzQueryAttachment queryAttachment = new IxtaVik.TzQueryAttachment("report", tempFilePath, false, default(long))
            {
                removable = true
            };
            TZ_CI.sendQuery.Attachments.Add(queryAttachment);

            return er;
        }
        #endregion

        #region Export File paramenters report for making Export files in different target format

        internal static IxtaVik.TzCommandError ExportReportFile(TzNetClient TZ_CI)
        {

            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "ReportSettings", 1, new object[] {
                "exportTarget", typeof(int)
             });
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.Collections.Generic.List<IxtaVik.TzDataRow> reportList = new System.Collections.Generic.List<IxtaVik.TzDataRow>();

            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {
                "reportID", typeof(System.Guid) ,
                "reportFilterFID", typeof(int)
             }) == IxtaVik.TzCommandError.OK)
            {
                IxtaVik.TzDataRow repFilter = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportFilter);

                repFilter[IxtaVik.TzReportFilterFilter.ReportFID].Value = TZ_CI.ds_in.Tables["Report"].Rows[0]["reportID"];
                repFilter[IxtaVik.TzReportFilterFilter.ReportFilterID].Value = TZ_CI.ds_in.Tables["Report"].Rows[0]["reportFilterFID"];

                reportList.Add(repFilter);

            }

            else if (CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportCollection", 1, new object[] {
                "reportCollectionID", typeof(int)
             }) == IxtaVik.TzCommandError.OK)
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                IxtaVik.TzDataTable dtReportCollectionID;

                dbm.Table = IxtaVik.TzTable.ReportCollection;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ds_in.Tables["ReportCollection"].Rows[0]["reportCollectionID"], true);
                dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);

                er = dbm.dbSelect(out dtReportCollectionID);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
                if (dtReportCollectionID.Rows.Count == 0)
                {
                    return IxtaVik.TzCommandError.IntegrityFailure;
                }


                dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID, IxtaVik.TzSQLOperator.EQ, dtReportCollectionID.Rows[0].ID, true);
                IxtaVik.TzDataTable dtrepList;
                er = dbm.dbSelect(out dtrepList);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                foreach (IxtaVik.TzDataRow dr in dtrepList.Rows)
                {
                    IxtaVik.TzDataRow filterDr = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportFilter);
                    filterDr[IxtaVik.TzReportFilterFilter.ReportFID].Value = dr[IxtaVik.TzReportCollectionItemFilter.ReportFID].GuidValue;
                    filterDr[IxtaVik.TzReportFilterFilter.ReportFilterID].Value = dr[IxtaVik.TzReportCollectionItemFilter.ReportFilterFID].IntValue;
                    reportList.Add(filterDr);


                }

            }
            else
            {
                return IxtaVik.TzCommandError.IntegrityFailure;
            }
            int exportTarget = (int)TZ_CI.ds_in.Tables["ReportSettings"].Rows[0]["exportTarget"];


            return PrintListReportInAttachment(TZ_CI, reportList, (combit.Reporting.LlExportTarget)exportTarget);
        }



        #endregion
    }
}
