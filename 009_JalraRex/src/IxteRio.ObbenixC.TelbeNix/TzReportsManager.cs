/*
 * Server-side report commands. Each handler takes the client context TZ_CI, checks the input
 * tables in TZ_CI.ds_in, and reads and writes report data through an IxtaVik.TzDBManager. It adds
 * result tables with AddOutTable and returns a TzCommandError, stopping at the first step that
 * does not return OK. A TzDBManager is driven by setting Table, the select, foreign and update
 * filters and Criteria, then calling dbSelect, dbInsert, dbUpdate, dbDelete or dbCount. Handlers
 * that keep several databases in step (deleting and saving reports, shared strings, languages)
 * loop over sqlHelper.GetDatabases and call InitSQL before touching each one. Reports, bodies,
 * filters, strings and collections are linked by report and language ids, so deletes and copies
 * walk those links in a fixed order.
 */
using System.IO;

namespace JalraRex
{
    partial class TzReportsManager : SQLTransaction
    {
        /// <summary>
        /// Builds an export package. For each input row it loads one report in the requested
        /// language. It returns the matching language rows and, for rows with exportString set, the
        /// report strings. Output tables are added in this order: strings (only when some were
        /// requested), then reports, then languages.
        /// </summary>
        internal static IxtaVik.TzCommandError GetExportSource(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            // The row count argument is -1 here and in the other handlers that loop over every
            // input row; handlers that read only Rows[0] pass 1.
            if ((er = CheckOnInputValues(TZ_CI.ds_in, "Report", -1, new object[] {

				"reportID", typeof(System.Guid),
				"repLanguageFID", typeof(int),
                "exportString", typeof(bool)
				})) != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dtIn = TZ_CI.ds_in.Tables["Report"];

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            // repSelFlt picks columns of the report itself and repFrnFlt picks the per-language
            // foreign columns (name, body, language). The per-row select and the schema of dtRep
            // use the same pair, so ImportRow finds matching columns.
            IxtaVik.TzFilter repSelFlt = IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType;
            IxtaVik.TzFilter repFrnFlt = IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.ReportBody | IxtaVik.TzReportFrnFilter.RepLanguageFID;
            // The schema comes from an empty TzDataRow of ReportView, so dtRep has the right
            // columns even when no input row finds a report.
            IxtaVik.TzDataRow dhRep = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportView);//Dummy DataRow to get Structure of Table
            System.Data.DataTable dtRep = dhRep.CreateTableSchema(IxtaVik.TzFilter.EmptyFilter | repSelFlt | repFrnFlt);
            // The body column is dropped and added again as a string column, which also moves it
            // to the end. Rows imported below carry the body after ConvertToClientBody has
            // rewritten it.
            dtRep.Columns.Remove(IxtaVik.TzReportFrnFilter.ReportBody.ToString());
            dtRep.Columns.Add(IxtaVik.TzReportFrnFilter.ReportBody.ToString(), typeof(string));

            System.Data.DataTable dtReport = null;

            IxtaVik.TzFilter repLangSelFlt = IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzRepLanguageFilter.RepLanguageID | IxtaVik.TzRepLanguageFilter.Code | IxtaVik.TzRepLanguageFilter.Name;
            IxtaVik.TzDataRow dhRepLang = new IxtaVik.TzDataRow(IxtaVik.TzTable.RepLanguage);//Dummy DataRow to get Structure of Table
            dhRepLang.CreateTableSchema(IxtaVik.TzFilter.EmptyFilter | repLangSelFlt);

            // Holds the distinct language ids of the reports actually found. It later drives the
            // RepLanguage query, so a language is exported only if at least one report in it was
            // found.
            System.Collections.ArrayList reportLanguages = new System.Collections.ArrayList();
            // Holds the ids of reports whose strings are to be exported; a report named in several
            // flagged input rows is added once per row.
            System.Collections.ArrayList exportReportString = new System.Collections.ArrayList();

            foreach (System.Data.DataRow dr in dtIn.Rows)
            {
                // Table and filters are set again on every pass because the same manager is reused
                // for the whole method.
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = repSelFlt;
                dbm.FrnFlt = repFrnFlt;
                // Each input row names one report in one language; only Rows[0] of the result is
                // used below.
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)dr["reportID"], true);
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, (int)dr["repLanguageFID"], true);
                er = dbm.dbSelect(out dtReport);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                // An input row with no matching report is skipped silently: it adds nothing to
                // dtRep, to the language list or to the string export list.
                if (dtReport.Rows.Count > 0)
                {
                    if ((bool)dr["exportString"])
                    {
                        exportReportString.Add((System.Guid)dr["reportID"]);
                    }
                    TzReportBase.ConvertToClientBody(dtReport.Rows[0]);
                    dtRep.ImportRow(dtReport.Rows[0]);

                    // ArrayList.Contains compares the boxed ints with Equals, so each language id
                    // is kept once.
                    if (!reportLanguages.Contains((int)dtReport.Rows[0][IxtaVik.TzReportFrnFilter.RepLanguageFID.ToString()]))
                    {
                        reportLanguages.Add((int)dtReport.Rows[0][IxtaVik.TzReportFrnFilter.RepLanguageFID.ToString()]);
                    }
                }
            }
            IxtaVik.TzDataTable dtrl;

            #region Fuellt Table RepLanguage


            // DBInfo is read whatever the languages are. Its version and report tree configuration
            // are used only for the synthetic language row below, and that row needs Rows[0] to
            // exist.
            dbm.Table = IxtaVik.TzTable.DBInfo;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzDBInfoFilter.Version | IxtaVik.TzDBInfoFilter.ReportTreeConfig;

            IxtaVik.TzDataTable dtDBInfo;
            er = dbm.dbSelect(out dtDBInfo);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            dbm.Table = IxtaVik.TzTable.RepLanguage;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzRepLanguageFilter.Name | IxtaVik.TzRepLanguageFilter.Code | IxtaVik.TzRepLanguageFilter.ReportTreeConfig | IxtaVik.TzRepLanguageFilter.Version
                | IxtaVik.TzRepLanguageFilter.RepLanguageID;

            // Only languages used by the exported reports are selected, using the distinct ids
            // gathered above.
            dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.InList, reportLanguages, true);
            er = dbm.dbSelect(out dtrl);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            // A language id of -1 gets a row built from DBInfo rather than from the RepLanguage
            // table. Version and tree configuration come from DBInfo, the name is empty and the
            // row is marked deletable. It is inserted at index 0 so it comes first in the output.
            if (reportLanguages.Contains(-1))
            {
                IxtaVik.TzDataRow drrl = dtrl.NewRow();
                drrl[IxtaVik.TzRepLanguageFilter.Version].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.Version].Value;
                drrl[IxtaVik.TzRepLanguageFilter.ReportTreeConfig].Value = dtDBInfo.Rows[0][IxtaVik.TzDBInfoFilter.ReportTreeConfig].Value;
                drrl[IxtaVik.TzRepLanguageFilter.Deletable].Value = true;
                drrl[IxtaVik.TzRepLanguageFilter.Name].Value = string.Empty;
                drrl[IxtaVik.TzRepLanguageFilter.ID].Value = -1;
                dtrl.Rows.Insert(0, drrl);
            }

            #endregion
            #region SelectStrings

            if (exportReportString.Count > 0)
            {
                // The language ids are taken from dtrl, so they include -1 whenever the synthetic
                // row was added.
                System.Collections.IList translatedRepLanguageIds = TableColumnToArray(dtrl.Export(), IxtaVik.TzRepLanguageFilter.RepLanguageID);
                System.Data.DataTable dtReportstrings = null;
                dbm.Table = IxtaVik.TzTable.ReportString;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportStringFilter.ReportFID | IxtaVik.TzReportStringFilter.ReportStringName | IxtaVik.TzReportStringFilter.ItemFID;
                // The two InList criteria combine as a cross product. For input rows (A, language
                // 1, export) and (B, language 2, no export), the query returns strings of report A
                // in both language 1 and language 2, because language 2 is in dtrl through report
                // B.
                dbm.Criteria.Add(IxtaVik.TzReportStringFilter.ReportFID, IxtaVik.TzSQLOperator.InList, exportReportString, true);
                dbm.Criteria.Add(IxtaVik.TzReportStringFilter.RepLanguageFID, IxtaVik.TzSQLOperator.InList, translatedRepLanguageIds, true);
                er = dbm.dbSelect(out dtReportstrings);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                TZ_CI.AddOutTable(dtReportstrings);
            }

            #endregion

            TZ_CI.AddOutTable(dtRep);
            TZ_CI.AddOutTable(dtrl);

            return er;
        }

        #region Bearbeiten
        /// <summary>
        /// Prepares a report for the designer. After the ReportDesigner Edit check,
        /// GetReportDataSet loads the report into ds_out, and the data member rows and the report's
        /// tables are cleared. Columns that the report names for removal are then stripped from the
        /// output tables.
        /// </summary>
        internal static IxtaVik.TzCommandError EditReport(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(IxtaVik.TzAccessArea.ReportDesigner, IxtaVik.TzAccessMethod.Edit))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }
            TzReportBase report = null;
            IxtaVik.TzCommandError er = GetReportDataSet(TZ_CI, true, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            // Rows of the data member are dropped; its columns stay.
            report.DataMember.Rows.Clear();

            er = report.ClearTables(TZ_CI);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            // Column names are matched by suffix: a name ending in any entry of colRemove is
            // removed.
            string[] colRemove = report.GetColumnsForRemove();
            foreach (System.Data.DataTable table in TZ_CI.ds_out.Tables)
            {
                // These tables keep all their columns; every other table in ds_out is filtered.
                if (table.TableName == "_Report_Report" || table.TableName == "INFO"||table.TableName=="DataView" || table.TableName == "DataViewInfo"|| table.TableName == "SelectField"||
                    table.TableName == "CriteriaField" || table.TableName == "OrderField")
                {
                    continue;
                }
                // After a removal the next column slides into index i, so i is stepped back and
                // the inner loop is left. For columns [aX, b, cX] and suffix X: aX is removed at i
                // = 0, b is then checked at i = 0, and cX is removed at i = 1.
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    foreach (string col in colRemove)
                    {
                        if (table.Columns[i].ColumnName.EndsWith(col))
                        {
                            table.Columns.Remove(table.Columns[i]);
                            i--;
                            break;
                        }
                    }
                }

            }
            return er;
        }
        #endregion

        /// <summary>
        /// In every database, deletes the body of each input report in the current report language,
        /// and deletes the whole report with its filters, collection items and strings once no body
        /// is left. Access is checked first for the designer. It is then checked per report for its
        /// type and for the area in the TzLicenseEnumAttribute of its report group, or the general
        /// Report area when the group has none.
        /// </summary>
        internal static IxtaVik.TzCommandError DeleteReport(TzNetClient TZ_CI)
        {
            if (!TZ_CI.Access(IxtaVik.TzAccessArea.ReportDesigner, IxtaVik.TzAccessMethod.Delete))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }

            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "Report", -1, new object[] {

				"reportID", typeof(System.Guid)
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            // One scope spans all databases and supplies the report language id after each
            // InitSQL.
            using (IxtaVik.TzDbScope scope = new IxtaVik.TzDbScope(TZ_CI.sqlHelper))
            {
                foreach (IxtaVik.DradeRen db in TZ_CI.sqlHelper.GetDatabases())
                {
                    er = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    IxtaVik.TzDBManager dbm = TZ_CI.sqlHelper.DBM;

                    // The language id is read from the scope after InitSQL for each database, and
                    // the body and string criteria below use this per-database value.
                    TZ_CI.RepLanguageID = scope.GetRepLanguageID();

                    foreach (System.Data.DataRow dr in TZ_CI.ds_in.Tables["Report"].Rows)
                    {
                        System.Guid repID = (System.Guid)dr["reportID"];

                        System.Data.DataTable dtReport = null;

                        dbm.Table = IxtaVik.TzTable.ReportView;
                        dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportType;
                        dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);

                        er = dbm.dbSelect(out dtReport);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }

                        // If the report is not found in this database, the type stays None and the
                        // per-report access checks are skipped. The link, body and string deletes
                        // still run and find whatever rows exist for repID.
                        IxtaVik.TzReportType repType = IxtaVik.TzReportType.None;
                        IxtaVik.TzReportGroup repGroup = IxtaVik.TzReportGroup.Basic;
                        if (dtReport.Rows.Count > 0)
                        {
                            // The type is read as int and cast to the enum; the report group
                            // derived from it decides which licence area is checked.
                            repType = (IxtaVik.TzReportType)(int)dtReport.Rows[0][IxtaVik.TzReportFilter.ReportType.ToString()];

                            repGroup = IxtaVik.TzReportUtils.GetReportGroup(repType);

                            IxtaVik.TzAccessMethod accessMethod = IxtaVik.TzAccessMethod.Delete;

                            if (!TZ_CI.Access(repType, accessMethod))
                            {
                                return IxtaVik.TzCommandError.PermissionDenied;
                            }

                            IxtaVik.TzLicenseEnumAttribute attrLicenseEnum = IxtaVik.TzAttributProvider.GetAttribute(repGroup, typeof(IxtaVik.TzLicenseEnumAttribute)) as IxtaVik.TzLicenseEnumAttribute;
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



                        IxtaVik.TzDataTable dtTransaction = null;

                        dbm.Table = IxtaVik.TzTable.ReportTransaction;
                        dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportTransactionFilter.TransactionFID;
                        dbm.Criteria.Add(IxtaVik.TzReportTransactionFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);

                        er = dbm.dbSelect(out dtTransaction);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }

                        // A linked transaction is either deleted as a whole, when the optional
                        // deleteTransaction flag is set on this row, or only unlinked from the
                        // report. Without a deleteTransaction column the flag counts as false.
                        if (dtTransaction.Rows.Count > 0)
                        {
                            bool deleteTransaction = false;

                            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", -1, new object[] {

                            "deleteTransaction", typeof(bool)
                            }) == IxtaVik.TzCommandError.OK)
                            {
                                deleteTransaction = (bool)dr["deleteTransaction"];
                            }

                            if (deleteTransaction)
                            {
                                // Only the transaction of the first link row is passed on.
                                er = OnAT.DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, dtTransaction.Rows[0][IxtaVik.TzReportTransactionFilter.TransactionFID].GuidValue, false);
                                if (er != IxtaVik.TzCommandError.OK)
                                {
                                    return er;
                                }
                            }
                            else
                            {
                                // Removes the link rows for this report, leaving the transactions
                                // themselves.
                                dbm.Table = IxtaVik.TzTable.ReportTransaction;
                                dbm.Criteria.Add(IxtaVik.TzReportTransactionFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);

                                er = dbm.dbDelete();
                                if (er != IxtaVik.TzCommandError.OK)
                                {
                                    return er;
                                }
                            }
                        }



                        int intReportBodyFID = -1;

                        System.Data.DataTable dtReportBody = null;

                        dbm.Table = IxtaVik.TzTable.ReportBody;
                        dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportBodyFilter.ReportBodyID;
                        dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                        // Declaration reports are matched without a language criterion, so Rows[0]
                        // is whichever body the query returns first. Other types delete only the
                        // body of the current language.
                        if (repType != IxtaVik.TzReportType.Declaration)
                        {
                            dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                        }
                        er = dbm.dbSelect(out dtReportBody);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }
                        // With no body in this language, nothing more is done for this report in
                        // this database: its links, filters and strings stay.
                        if (dtReportBody.Rows.Count == 0)
                        {
                            continue;
                        }

                        intReportBodyFID = (int)dtReportBody.Rows[0]["reportBodyID"];

                        // Data view links refer to the body id, so they are removed before the
                        // body row itself.
                        dbm.Table = IxtaVik.TzTable.DataViewReportLink;
                        dbm.Criteria.Add(IxtaVik.TzDataViewReportFilter.ReportBodyFID, IxtaVik.TzSQLOperator.EQ, intReportBodyFID, true);

                        er = dbm.dbDelete();
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }

                        dbm.Table = IxtaVik.TzTable.ReportBody;
                        dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportBodyID, IxtaVik.TzSQLOperator.EQ, intReportBodyFID, true);

                        er = dbm.dbDelete();
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }

                        int cntBodies = 0;


                        // Reset clears the manager before the count so nothing from the earlier
                        // steps narrows it; the count covers bodies of every language.
                        dbm.Reset();

                        dbm.Table = IxtaVik.TzTable.ReportBody;
                        dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                        er = dbm.dbCount(out cntBodies);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }

                        // With no body left, the report row goes first, then filter bodies,
                        // filters, collection items and strings, all keyed by repID. When other
                        // languages still have bodies, only the strings of the current language
                        // are removed.
                        if (cntBodies == 0)
                        {
                            dbm.Table = IxtaVik.TzTable.ReportView;
                            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }

                            dbm.Table = IxtaVik.TzTable.ReportFilterBody;
                            dbm.Criteria.Add(IxtaVik.TzReportFilterBodyFrnFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }

                            dbm.Table = IxtaVik.TzTable.ReportFilter;
                            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }

                            dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }

                            dbm.Table = IxtaVik.TzTable.ReportString;
                            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }
                        }

                        else
                        {
                            dbm.Table = IxtaVik.TzTable.ReportString;
                            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }
                        }


                    }
                }
            }

            // The output echoes a copy of the input table, including ids of reports that were not
            // found.
            TZ_CI.AddOutTable(TZ_CI.ds_in.Tables["Report"].Copy());

            return er;
        }

        /// <summary>
        /// Deletes each listed report filter together with the collection items and filter bodies
        /// that refer to it, in the current database only, and echoes a copy of the input table.
        /// </summary>
        internal static IxtaVik.TzCommandError DeleteReportFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "ReportFilter", -1, new object[] {

				"reportFilterID", typeof(int)
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            foreach (System.Data.DataRow dr in TZ_CI.ds_in.Tables["ReportFilter"].Rows)
            {
                int repFilterID = (int)dr["reportFilterID"];

                // Order per filter: the filter row, then collection items pointing at it by
                // ReportFilterFID, then its filter bodies.
                dbm.Table = IxtaVik.TzTable.ReportFilter;
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, repFilterID, true);
                er = dbm.dbDelete();
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportFilterFID, IxtaVik.TzSQLOperator.EQ, repFilterID, true);
                er = dbm.dbDelete();
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                dbm.Table = IxtaVik.TzTable.ReportFilterBody;
                dbm.Criteria.Add(IxtaVik.TzReportFilterBodyFilter.ReportFilterFID, IxtaVik.TzSQLOperator.EQ, repFilterID, true);
                er = dbm.dbDelete();
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }

            TZ_CI.AddOutTable(TZ_CI.ds_in.Tables["ReportFilter"].Copy());

            return er;
        }

        /// <summary>
        /// Renames one report filter. The update filter holds only FilterName, so no other column
        /// is written, and the select filter All returns the whole updated row in dtOut.
        /// </summary>
        internal static IxtaVik.TzCommandError RenameReportFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "ReportFilter", 1, new object[] {

				"reportFilterID", typeof(int),
				"name", typeof(string), 255, 1
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataRow drIn = new IxtaVik.TzDataRow(TZ_CI.ds_in.Tables["ReportFilter"].Rows[0]);

            System.Data.DataTable dtOut = null;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            dbm.DataRow = drIn;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzReportFilterFilter.FilterName;
            // drIn.ID is the key read from the wrapped input row and picks the filter to update.
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, drIn.ID, true);
            er = dbm.dbUpdate(out dtOut);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            TZ_CI.AddOutTable(dtOut);

            return er;
        }

        /// <summary>
        /// Saves one report in one of two modes. When the input has name and reportType, it is a
        /// full save through SaveReportItem that needs ReportDesigner Edit. Otherwise only body
        /// properties are updated through UpdateReportBody, which needs Report Save. A
        /// client-dependent report is written to the current database only, any other to every
        /// database, and the saved row is returned in the current language.
        /// </summary>
        internal static IxtaVik.TzCommandError SaveReport(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

				"reportID", typeof(System.Guid)
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            System.Data.DataTable dtIn = TZ_CI.ds_in.Tables["Report"];
            System.Guid repID = (System.Guid)dtIn.Rows[0]["reportID"];

            // One collection id is created per call and passed to SaveReportItem for every
            // database the loop visits.
            System.Guid reportCollectionId = System.Guid.NewGuid();

            IxtaVik.TzReportType repType = IxtaVik.TzReportType.None;
            bool reportTypeSave = false;

            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

            "name", typeof(string), 255,
            "reportType", typeof(int)
            }) == IxtaVik.TzCommandError.OK)
            {
                repType = (IxtaVik.TzReportType)dtIn.Rows[0]["reportType"];
                reportTypeSave = true;
            }

            bool clientDepReport = false;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            // An existing report is looked up in the current language to learn whether it is
            // client dependent and, if the input gave none, its type. An empty guid skips this,
            // leaving clientDepReport false and the type as given.
            if (repID != System.Guid.Empty)
            {
                dbm.Table = IxtaVik.TzTable.ReportView;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ClientFID | IxtaVik.TzReportFilter.ReportType | IxtaVik.TzReportFilter.FiscalYearFID;
                dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
                dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

                System.Data.DataTable dtReport;
                er = dbm.dbSelect(out dtReport);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                if (dtReport.Rows.Count > 0)
                {
                    clientDepReport = IsClientDependentReport(dtReport.Rows[0]);
                    if (repType == IxtaVik.TzReportType.None)
                        repType = (IxtaVik.TzReportType)dtReport.Rows[0]["reportType"];
                }
            }

            if (reportTypeSave)
            {
                if (!TZ_CI.Access(IxtaVik.TzAccessArea.ReportDesigner, IxtaVik.TzAccessMethod.Edit))
                {
                    return IxtaVik.TzCommandError.PermissionDenied;
                }

                // For a full save, client dependence is taken from the input row instead, and
                // Declaration reports always count as client dependent.
                clientDepReport = IsClientDependentReport(dtIn.Rows[0]) || repType == IxtaVik.TzReportType.Declaration;
            }
            else
            {
                if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Save))
                {
                    return IxtaVik.TzCommandError.PermissionDenied;
                }
            }

            using (IxtaVik.TzDbScope scope = new IxtaVik.TzDbScope(TZ_CI.sqlHelper))
            {
                // The cast to IEnumerable gives both branches of the conditional a common type: a
                // one-element array with the current database, or every database.
                foreach (IxtaVik.DradeRen db in clientDepReport ? (System.Collections.Generic.IEnumerable<IxtaVik.DradeRen>)new IxtaVik.DradeRen[] { TZ_CI.sqlHelper.DB } : TZ_CI.sqlHelper.GetDatabases())
                {
                    er = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    dbm = TZ_CI.sqlHelper.DBM;

                    // As in DeleteReport, the language id comes from the scope after each InitSQL.
                    TZ_CI.RepLanguageID = scope.GetRepLanguageID();
                    if (reportTypeSave)
                    {
                        TzReportBase repClass = null;
                        er = SaveReportItem(TZ_CI, TZ_CI, dtIn, null, true, true, TZ_CI.RepLanguageID, TZ_CI.FiscalYearID, TZ_CI.ClientID, reportCollectionId, ref repClass);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }
                        // repID takes the id of the saved report, so the final select finds a
                        // report that came in with an empty guid; with several databases, the last
                        // iteration's id is kept.
                        repID = repClass.ID;
                    }
                    else
                    {
                        er = UpdateReportBody(TZ_CI, dbm, dtIn);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }
                    }
                }
            }

            // A fresh manager runs the final select of the saved report with name, language,
            // client-dependence filter and type.
            dbm = new IxtaVik.TzDBManager(TZ_CI);

            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType | IxtaVik.TzReportFilter.ClientFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguage | IxtaVik.TzReportFrnFilter.IsClientDependentFilter | IxtaVik.TzReportFrnFilter.ReportTypeFID;

            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            System.Data.DataTable dtOut;
            er = dbm.dbSelect(out dtOut);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            TZ_CI.AddOutTable(dtOut);
            return IxtaVik.TzCommandError.OK;
        }

        /// <summary>
        /// Writes only the body properties present in the input row to the body of the report in
        /// the current language. When the row also names a filter, it copies isShowProperties into
        /// that filter's IsClientDependentFilter. The caller passes the manager for the database it
        /// has just initialised.
        /// </summary>
        private static IxtaVik.TzCommandError UpdateReportBody(TzNetClient TZ_CI, IxtaVik.TzDBManager dbm, System.Data.DataTable dtReport)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;
            IxtaVik.TzDataTable reportType = null;

            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportType;
            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)dtReport.Rows[0]["reportID"], true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            er = dbm.dbSelect(out reportType);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            //AdditionalStatement
            if (reportType.Rows.Count > 0 && reportType.Rows[0][IxtaVik.TzReportFilter.ReportType].IntValue == (int)IxtaVik.TzReportType.AdditionalStatement)
            {
                // For AdditionalStatement reports, isShowProperties is overwritten with true in
                // the input row, so the body and filter updates below write true whatever the
                // client sent.
                dtReport.Rows[0]["isShowProperties"] = true;
            }

            dbm.Reset();
            dbm.Table = IxtaVik.TzTable.ReportBody;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportBodyFilter.ReportFID;
            // The update filter starts empty and gains one column per optional input column found,
            // so a missing column leaves the stored value alone.
            dbm.UpdFlt = dbm.UpdFlt.Empty;
            dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)dtReport.Rows[0]["reportID"], true);
            dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);

            //Wenn ein neuer name übergeben wird, so updaten wir im Body den Namen
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

                       "name", typeof(string), 255
                       }) == IxtaVik.TzCommandError.OK)
            {
                dbm.UpdFlt = dbm.UpdFlt | IxtaVik.TzReportBodyFilter.Name;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.Name].Value = (string)dtReport.Rows[0]["name"];
            }
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

				"isWithoutFrames", typeof(bool)
				}) == IxtaVik.TzCommandError.OK)
            {
                dbm.UpdFlt = dbm.UpdFlt | IxtaVik.TzReportBodyFilter.IsWithoutFrames;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.IsWithoutFrames].Value = (bool)dtReport.Rows[0]["isWithoutFrames"];
            }
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

				"isShowProperties", typeof(bool)
				}) == IxtaVik.TzCommandError.OK)
            {
                // isShowProperties is stored in the body's IsClientReport column.
                dbm.UpdFlt = dbm.UpdFlt | IxtaVik.TzReportBodyFilter.IsClientReport;
                dbm.DataRow[IxtaVik.TzReportBodyFilter.IsClientReport].Value = (bool)dtReport.Rows[0]["isShowProperties"];
            }
            // When no optional column was present, no update is issued.
            if (dbm.UpdFlt != dbm.UpdFlt.Empty)
            {
                IxtaVik.TzDataTable dtReportBodyValues;
                er = dbm.dbUpdate(out dtReportBodyValues);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }

            // Both reportFilterFID and isShowProperties must be present. The filter row is matched
            // by report id and filter id, and this update's result is the return value.
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Report", 1, new object[] {

			"reportFilterFID", typeof(int),
			"isShowProperties", typeof(bool)
			}) == IxtaVik.TzCommandError.OK)
            {
                System.Data.DataTable dtOut = null;
                dbm.Reset();
                dbm.Table = IxtaVik.TzTable.ReportFilter;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzReportFilterFilter.IsClientDependentFilter;
                dbm.DataRow[IxtaVik.TzReportFilterFilter.IsClientDependentFilter].Value = (bool)dtReport.Rows[0]["isShowProperties"];
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)dtReport.Rows[0]["reportID"], true);
                dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFilterID, IxtaVik.TzSQLOperator.EQ, (int)dtReport.Rows[0]["reportFilterFID"], true);
                er = dbm.dbUpdate(out dtOut);
                return er;
            }
            return er;
        }

        /// <summary>
        /// True when the row has a clientFID or fiscalYearFID column whose value is not
        /// TzTristate.Undefined; a missing column counts as not dependent. For example, clientFID
        /// Undefined with fiscalYearFID set to another value gives true.
        /// </summary>
        private static bool IsClientDependentReport(System.Data.DataRow dr)
        {
            return (dr.Table.Columns.Contains("clientFID") && ((int)dr["clientFID"] != (int)IxtaVik.TzTristate.Undefined)) ||
                (dr.Table.Columns.Contains("fiscalYearFID") && ((int)dr["fiscalYearFID"] != (int)IxtaVik.TzTristate.Undefined));
        }

        #region Dokumentation erstellen
        /// <summary>
        /// Creates a documentation report named from the input by copying an AdditionalStatement
        /// template of the current language. The copy is saved with type
        /// UserDefinedReportDocumentation, the template's strings are copied to it, and any
        /// ReportFilter table in ds_in is saved for it.
        /// </summary>
        internal static IxtaVik.TzCommandError CreateDocumentReport(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {
			    "name", typeof(string), 255
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            System.Data.DataTable documentationReport = null;
            string documentationReportName = TZ_CI.ds_in.Tables["Report"].Rows[0]["name"].ToString();
            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguage | IxtaVik.TzReportFrnFilter.ReportBody;

            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportType, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzReportType.AdditionalStatement, true);
            // Candidates are the shared template (ClientFID Undefined) and the current client's
            // own; descending ClientFID order decides which of them is Rows[0] when both exist.
            dbm.Criteria.Add(IxtaVik.TzReportFilter.ClientFID, IxtaVik.TzSQLOperator.InList, new int[] { (int)IxtaVik.TzTristate.Undefined, TZ_CI.ClientID }, true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            dbm.Order.Add(IxtaVik.TzReportFilter.ClientFID, IxtaVik.SortOrder.Descending);

            er = dbm.dbSelect(out documentationReport);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            // Without a template, the command fails with ReportTemplateNotFound before anything is
            // written.
            if (documentationReport.Rows.Count == 0)
            {
                return IxtaVik.TzCommandError.ReportTemplateNotFound;
            }

            // The template id is kept in repID for copying its strings. The row's id is cleared to
            // Guid.Empty before SaveReportItem, and that empty guid is also what is passed as the
            // collection id; the stored id comes back through report.ID.
            System.Guid repID = (System.Guid)documentationReport.Rows[0]["reportID"];
            documentationReport.Rows[0]["reportID"] = System.Guid.Empty;
            documentationReport.Rows[0]["name"] = documentationReportName;
            documentationReport.Rows[0]["reportType"] = (int)IxtaVik.TzReportType.UserDefinedReportDocumentation;
            TzReportBase report = null;

            er = SaveReportItem(TZ_CI, TZ_CI, documentationReport, null, true, true, TZ_CI.RepLanguageID, TZ_CI.FiscalYearID, TZ_CI.ClientID, (System.Guid)documentationReport.Rows[0]["reportID"], ref report);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            // documentationReport is replaced by a select of the saved report; that table is what
            // is returned and what SaveReportFilter sees in ds_in.
            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguage | IxtaVik.TzReportFrnFilter.IsClientDependentFilter;

            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            er = dbm.dbSelect(out documentationReport);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.Data.DataTable transactions = null;
            dbm.Table = IxtaVik.TzTable.ReportString;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            er = dbm.dbSelect(out transactions);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            // Each string row of the template is inserted again with ReportFID pointing at the new
            // report.
            foreach (System.Data.DataRow dr in transactions.Rows)
            {
                IxtaVik.TzDataRow transacion = new IxtaVik.TzDataRow(dr);
                transacion[IxtaVik.TzReportStringFilter.ReportFID].Value = report.ID;
                dbm.DataRow = transacion;
                er = dbm.dbInsert();
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }

            // The Report table in ds_in is swapped for the new report's row so that
            // SaveReportFilter works against the new report.
            TZ_CI.ds_in.Tables.Remove("Report");
            TZ_CI.ds_in.Tables.Add(documentationReport);
            if (TZ_CI.ds_in.Tables.Contains("ReportFilter"))
            {
                er = SaveReportFilter(TZ_CI, report);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }
            // Removing the table from ds_in releases it, because a DataTable can belong to only
            // one DataSet at a time.
            TZ_CI.ds_in.Tables.Remove("Report");
            TZ_CI.AddOutTable(documentationReport);
            return IxtaVik.TzCommandError.OK;
        }
        #endregion

        #region Copy Report
        /// <summary>
        /// Duplicates a report in the current language. The full report row is saved under a new
        /// id, then each filter with its first filter body and every string of the current language
        /// is copied to the new report. The new report's row is returned.
        /// </summary>
        internal static IxtaVik.TzCommandError CopyReport(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "Report", 1, new object[] {"reportID", typeof(System.Guid)});
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            System.Data.DataTable dtIn = null;

            dtIn = TZ_CI.ds_in.Tables["Report"];
            System.Guid repID = (System.Guid)dtIn.Rows[0]["reportID"];

            //select report
            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)dtIn.Rows[0]["reportID"], true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            er = dbm.dbSelect(out dtIn);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            // The source id is already held in repID. The row's id is cleared before
            // SaveReportItem, and report.ID gives the new id used below.
            dtIn.Rows[0]["reportID"] = System.Guid.Empty;
            TzReportBase report = null;

            //save report
            er = SaveReportItem(TZ_CI, TZ_CI, dtIn, null, true, true, TZ_CI.RepLanguageID, TZ_CI.FiscalYearID, TZ_CI.ClientID, (System.Guid)dtIn.Rows[0]["reportID"], ref report);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            //Select ReportFilters
            System.Data.DataTable dtReportFilter = null;
            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
            er = dbm.dbSelect(out dtReportFilter);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            foreach (System.Data.DataRow dr in dtReportFilter.Rows)
            {
                IxtaVik.TzDataRow newDr = new IxtaVik.TzDataRow(dr);
                newDr[IxtaVik.TzReportFilterFilter.ReportFID].Value = report.ID;

                dbm.DataRow = newDr;
                // Only the new filter id is selected back from the insert, so dtNewValues.Rows[0]
                // gives the key that the copied filter body must point at.
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilterFilter.ReportFilterID;

                System.Data.DataTable dtNewValues = null;
                er = dbm.dbInsert(out dtNewValues);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                System.Data.DataTable dtReportFilterBody = null;
                dbm.Table = IxtaVik.TzTable.ReportFilterBody;
                dbm.SelFlt = dbm.SelFlt.All;
                // The filter body is looked up by the old filter id from dr and re-inserted under
                // the new one; only the first body row is copied.
                dbm.Criteria.Add(IxtaVik.TzReportFilterBodyFilter.ReportFilterFID, IxtaVik.TzSQLOperator.EQ, (int)dr["reportFilterID"], true);
                er = dbm.dbSelect(out dtReportFilterBody);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                if (dtReportFilterBody.Rows.Count > 0)
                {
                    IxtaVik.TzDataRow drFilterBody = new IxtaVik.TzDataRow(dtReportFilterBody.Rows[0]);
                    drFilterBody[IxtaVik.TzReportFilterBodyFilter.ReportFilterFID].Value = dtNewValues.Rows[0]["reportFilterID"];
                    dbm.DataRow = drFilterBody;
                    er = dbm.dbInsert();
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;
                }
            }

            //Select ReportStrings
            System.Data.DataTable dtReportStrings = null;
            dbm.Table = IxtaVik.TzTable.ReportString;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, repID, true);
            // Strings of other languages are not copied.
            dbm.Criteria.Add(IxtaVik.TzReportStringFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            er = dbm.dbSelect(out dtReportStrings);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            foreach (System.Data.DataRow dr in dtReportStrings.Rows)
            {
                IxtaVik.TzDataRow stringDr = new IxtaVik.TzDataRow(dr);
                stringDr[IxtaVik.TzReportStringFilter.ReportFID].Value = report.ID;
                dbm.DataRow = stringDr;
                er = dbm.dbInsert();
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }

            dbm.Table = IxtaVik.TzTable.ReportView;
            dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID | IxtaVik.TzReportFilter.ReportType;
            dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.Name | IxtaVik.TzReportFrnFilter.RepLanguage | IxtaVik.TzReportFrnFilter.IsClientDependentFilter;

            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, report.ID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFrnFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            er = dbm.dbSelect(out dtIn);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            TZ_CI.AddOutTable(dtIn);

            return IxtaVik.TzCommandError.OK;
        }
        #endregion

        #region Report Filter

        #endregion



        #region Report Strings

        /// <summary>
        /// Gathers what a client needs to render a report: the report filter and the report strings
        /// under a _Report_ prefix. Unless ds_out already has them, it also adds tables with the
        /// current date, the current client and the current fiscal year.
        /// </summary>
        internal static IxtaVik.TzCommandError GetReportString(TzNetClient TZ_CI)
        {
            TzReportBase report = null;
            IxtaVik.TzCommandError er = CreateReportInstance(TZ_CI, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            er = report.GetFilter(TZ_CI, null);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            // A report with no filter after GetFilter is rejected as ReportInvalid.
            if (report.ReportFilter == null)
            {
                return IxtaVik.TzCommandError.ReportInvalid;
            }

            TZ_CI.AddOutTable(report.ReportFilter);

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            er = report.GetStrings(dbm, TZ_CI.ClientID, TZ_CI.RepLanguageID);

            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }


            // The prefix puts the strings table under the same _Report_ naming as the extra tables
            // below.
            report.ReportStrings.TableName = "_Report_" + report.ReportStrings.TableName;
            TZ_CI.AddOutTable(report.ReportStrings);

            // Each extra table is built only when ds_out does not already hold one of that name.
            if (!TZ_CI.ds_out.Tables.Contains("_Report_Current_Date"))
            {
                // Columns are added without a type, so DataColumn's default type string applies
                // and every value is stored as text. Day_of_week becomes the enum name, such as
                // Monday, and Time becomes the TimeSpan text, such as 14:05:09.1234567. Month_name
                // is the month in the current culture from the MMMM format.
                System.Data.DataTable dtCurDate = new System.Data.DataTable("Current_Date");
                dtCurDate.Columns.Add("Date");
                dtCurDate.Columns.Add("Time");
                dtCurDate.Columns.Add("Day");
                dtCurDate.Columns.Add("Month");
                dtCurDate.Columns.Add("Month_name");
                dtCurDate.Columns.Add("Year");
                dtCurDate.Columns.Add("Day_of_week");

                System.Data.DataRow drCurDate = dtCurDate.NewRow();
                drCurDate["Date"] = System.DateTime.Today.ToShortDateString();
                drCurDate["Time"] = System.DateTime.Now.TimeOfDay;
                drCurDate["Day"] = System.DateTime.Today.Day;
                drCurDate["Month"] = System.DateTime.Today.Month;
                drCurDate["Month_name"] = System.DateTime.Today.ToString("MMMM");
                drCurDate["Year"] = System.DateTime.Today.Year;
                drCurDate["Day_of_week"] = System.DateTime.Today.DayOfWeek;
                dtCurDate.Rows.Add(drCurDate);
                // The table is renamed to the checked name before AddOutTable.
                dtCurDate.TableName = "_Report_Current_Date";
                TZ_CI.AddOutTable(dtCurDate);
            }

            // Aktuelle Client Daten in ds_out aufnehmen
            if (!TZ_CI.ds_out.Tables.Contains("_Report_CurrentClient"))
            {
                dbm.Table = IxtaVik.TzTable.Client;
                dbm.SelFlt = dbm.SelFlt.All;
                // Each ^ takes one flag that All contains out of the foreign selection, so every
                // other foreign field of the client is kept. The removed ones are the
                // other-currency fields, BalanceFID, ProfitAndLossFID and FourPWorkFormFID.
                dbm.FrnFlt = dbm.FrnFlt.All ^
                            IxtaVik.TzClientFrnFilter.RateOtherCurr ^
                            IxtaVik.TzClientFrnFilter.StartOtherCurr ^
                            IxtaVik.TzClientFrnFilter.RateOtherCurrDate ^
                            IxtaVik.TzClientFrnFilter.OtherCurr ^
                            IxtaVik.TzClientFrnFilter.BalanceFID ^
                            IxtaVik.TzClientFrnFilter.ProfitAndLossFID ^
                            IxtaVik.TzClientFrnFilter.FourPWorkFormFID;
                dbm.Criteria.Add(IxtaVik.TzClientFilter.ClientID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);

                System.Data.DataTable dtCurClient = null;
                er = dbm.dbSelect(out dtCurClient);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                dtCurClient.TableName = "_Report_CurrentClient";
                if (dtCurClient != null)
                {
                    TZ_CI.AddOutTable(dtCurClient);
                }
            }
            // Jahresabschluss Info in ds_out aufnehmen
            if (!TZ_CI.ds_out.Tables.Contains("_Report_FiscalYear"))
            {
                dbm.Table = IxtaVik.TzTable.FiscalYear;
                // Only profit, quotient and rate date of the current fiscal year are selected.
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzFiscalYearFilter.Profit | IxtaVik.TzFiscalYearFilter.Quotient | IxtaVik.TzFiscalYearFilter.RateOtherCurrDate;
                dbm.Criteria.Add(IxtaVik.TzFiscalYearFilter.FiscalYearID, IxtaVik.TzSQLOperator.EQ, TZ_CI.FiscalYearID, true);
                System.Data.DataTable dtCurFY = null;
                er = dbm.dbSelect(out dtCurFY);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                dtCurFY.TableName = "_Report_FiscalYear";
                TZ_CI.AddOutTable(dtCurFY);
            }
            return er;

        }


        /// <summary>
        /// Saves report strings, either as client-specific strings in the current database or as
        /// shared strings in every database. Any clientFID other than Undefined becomes
        /// TZ_CI.ClientID. So a row with clientFID 17 is saved for the current client, whatever
        /// client it named.
        /// </summary>
        internal static IxtaVik.TzCommandError SaveReportString(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            er = TzDataManager.CheckInputValues(TZ_CI, IxtaVik.TzTable.ReportString, -1, IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzReportStringFilter.ItemFID | IxtaVik.TzReportStringFilter.ReportStringName | IxtaVik.TzReportStringFilter.StringValue);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            // Only the first row decides the mode; with no rows it is shared.
            int clientID = TZ_CI.ds_in.Tables["ReportString"].Rows.Count > 0 ? (int)TZ_CI.ds_in.Tables["ReportString"].Rows[0]["clientFID"] : (int)IxtaVik.TzTristate.Undefined;
            if (clientID != (int)IxtaVik.TzTristate.Undefined)
            {
                clientID = TZ_CI.ClientID;
            }
            TzReportBase report = null;

            er = CreateReportInstance(TZ_CI, ref report);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            if (clientID != (int)IxtaVik.TzTristate.Undefined)
            {
                er = report.SaveStrings(new IxtaVik.TzDBManager(TZ_CI), TZ_CI.ds_in.Tables["ReportString"], true, TZ_CI.ClientID, clientID, TZ_CI.RepLanguageID);
                return er;
            }

            // Shared strings are written to each database after InitSQL selects it, with a new
            // manager each time.
            foreach (IxtaVik.DradeRen db in TZ_CI.sqlHelper.GetDatabases())
            {
                er = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                er = report.SaveStrings(new IxtaVik.TzDBManager(TZ_CI), TZ_CI.ds_in.Tables["ReportString"], true, TZ_CI.ClientID, clientID, TZ_CI.RepLanguageID);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
            }
            return er;
        }

        #endregion

        #region Import/Export"
        /// <summary>
        /// Imports the report list from ds_in for the current language, fiscal year and client. It
        /// then calls ReportSynchronization for the current database with the language name, which
        /// stays empty when RepLanguageID is not positive.
        /// </summary>
        internal static IxtaVik.TzCommandError ImportReportList(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            er = ImportReportList(TZ_CI, TZ_CI, TZ_CI.ds_in, TZ_CI.RepLanguageID, TZ_CI.FiscalYearID, TZ_CI.ClientID);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            string repLanguageName = string.Empty;
            if (TZ_CI.RepLanguageID > 0)
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                dbm.Table = IxtaVik.TzTable.RepLanguage;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzRepLanguageFilter.RepLanguageID | IxtaVik.TzRepLanguageFilter.Name;
                dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                System.Data.DataTable dt;
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                // Rows[0] must exist, so the current language id has to be found.
                repLanguageName = dt.Rows[0]["name"].ToString();
            }
            TZ_CI.ReportSynchronization(null, TZ_CI.sqlHelper.DB, repLanguageName);
            return IxtaVik.TzCommandError.OK;

        }

        // ImportReportList(TZ_CI, dbInfo, ds_in, ...), GetSourceRow, SaveReportItem: nach TzReportsManager.Import.cs verschoben (im Build)

        internal static IxtaVik.TzCommandError SaveReportLanguage(TzNetClient TZ_CI)
        {
            // Saves one report language into every database. The stored Name of the language, read
            // by id in the current database, is used to find the same language in the other
            // databases. That database's own id is then put on the row so the save targets the
            // matching row.
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "RepLanguage", 1, new object[] {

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

            string code = null;
            // currentDB is the database selected before the loop; InitSQL changes the selection on
            // each pass.
            string currentDB = TZ_CI.sqlHelper.DB.ID;
            foreach (IxtaVik.DradeRen db in TZ_CI.sqlHelper.GetDatabases())
            {
                er = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                // The row is rebuilt from the input on each pass, so an id set for one database
                // does not carry into the next.
                IxtaVik.TzDataTable dtRepLanguage = new IxtaVik.TzDataTable(TZ_CI.ds_in.Tables["RepLanguage"]);

                if (currentDB == db.ID)
                {
                    int repLanguageID = (int)TZ_CI.ds_in.Tables["RepLanguage"].Rows[0]["repLanguageID"];
                    if (repLanguageID > 0)
                    {
                        IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

                        dbm.Table = IxtaVik.TzTable.RepLanguage;
                        dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzRepLanguageFilter.RepLanguageID | IxtaVik.TzRepLanguageFilter.Name;
                        dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, repLanguageID, true);

                        IxtaVik.TzDataTable dt;
                        er = dbm.dbSelect(out dt);
                        if (er != IxtaVik.TzCommandError.OK)
                        {
                            return er;
                        }
                        if (dt.Rows.Count > 0)
                        {
                            // code receives the Name column, not Code; it is the key used to match
                            // the language in the other databases.
                            code = dt.Rows[0][IxtaVik.TzRepLanguageFilter.Name].StringTrimValue;
                        }
                    }
                }
                else if (code != null)
                {
                    // Databases visited before the current one still have code null and save the
                    // row with its input id; a database with no language of that name does too.
                    IxtaVik.TzDBManager dbm = TZ_CI.sqlHelper.DBM;

                    dbm.Table = IxtaVik.TzTable.RepLanguage;
                    dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzRepLanguageFilter.RepLanguageID;
                    dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.Name, IxtaVik.TzSQLOperator.EQ, code, true);

                    IxtaVik.TzDataTable dt;
                    er = dbm.dbSelect(out dt);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }
                    if (dt.Rows.Count > 0)
                    {
                        dtRepLanguage.Rows[0].ID = dt.Rows[0].ID;
                    }
                }

                er = SaveReportLanguage(TZ_CI, ref dtRepLanguage);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                // Only the current database's saved row is returned.
                if (db.ID == currentDB)
                {
                    TZ_CI.AddOutTable(dtRepLanguage);
                }
            }
            return er;
        }

        /// <summary>
        /// Stores a new report tree configuration for one language, in the current database only.
        /// For an existing id, code, name and version are refilled from the stored row, so only the
        /// tree configuration comes from the input. For an id of 0 or less, code and name are
        /// emptied and the version is taken from DBInfo.
        /// </summary>
        internal static IxtaVik.TzCommandError SaveReportTree(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "RepLanguage", 1, new object[] {

				"repLanguageID", typeof(int),
				"reportTreeConfig", typeof(string), -1
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            IxtaVik.TzDataTable dtRepLanguage = new IxtaVik.TzDataTable(TZ_CI.ds_in.Tables["RepLanguage"]);

            IxtaVik.TzDataRow drRepLanguage = dtRepLanguage.Rows[0];
            if (drRepLanguage.ID > 0)
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                dbm.Table = IxtaVik.TzTable.RepLanguage;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, drRepLanguage.ID, true);

                IxtaVik.TzDataTable dt;
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                if (dt.Rows.Count > 0)
                {
                    drRepLanguage[IxtaVik.TzRepLanguageFilter.Code].Value = dt.Rows[0][IxtaVik.TzRepLanguageFilter.Code].Value;
                    drRepLanguage[IxtaVik.TzRepLanguageFilter.Name].Value = dt.Rows[0][IxtaVik.TzRepLanguageFilter.Name].Value;
                    drRepLanguage[IxtaVik.TzRepLanguageFilter.Version].Value = dt.Rows[0][IxtaVik.TzRepLanguageFilter.Version].Value;
                }
            }
            else
            {
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
                dbm.Table = IxtaVik.TzTable.DBInfo;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzDBInfoFilter.Version;

                IxtaVik.TzDataTable dt;
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }
                // These values match the unnamed language row that GetExportSource builds for id
                // -1, which also has an empty name and takes its version from DBInfo.
                drRepLanguage[IxtaVik.TzRepLanguageFilter.Code].Value = string.Empty;
                drRepLanguage[IxtaVik.TzRepLanguageFilter.Name].Value = string.Empty;
                drRepLanguage[IxtaVik.TzRepLanguageFilter.Version].Value = dt.Rows[0][IxtaVik.TzDBInfoFilter.Version].Value;
            }



            er = SaveReportLanguage(TZ_CI, ref dtRepLanguage);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            TZ_CI.AddOutTable(dtRepLanguage);
            return er;
        }

        // SaveReportLanguage(dbInfo, ref dtRepLanguage): nach TzReportsManager.Import.cs verschoben (im Build)

        internal static IxtaVik.TzCommandError DeleteReportLanguage(TzNetClient TZ_CI)
        {
            // Deletes a report language from every database. The first database where the input id
            // is found supplies the language's Name and id, and later databases look the language
            // up by that Name. If the id is not found while no Name is known yet, the command
            // fails with IntegrityFailure; a later database without the Name is skipped.
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "RepLanguage", 1, new object[] {

				"repLanguageID", typeof(int)
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            string code = null;
            int repLanguageID = (int)TZ_CI.ds_in.Tables["RepLanguage"].Rows[0]["repLanguageID"];
            foreach (IxtaVik.DradeRen db in TZ_CI.sqlHelper.GetDatabases())
            {
                er = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                IxtaVik.TzDBManager dbm = TZ_CI.sqlHelper.DBM;

                dbm.Table = IxtaVik.TzTable.RepLanguage;
                dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzRepLanguageFilter.RepLanguageID | IxtaVik.TzRepLanguageFilter.Name;

                if (code == null)
                {
                    dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.RepLanguageID, IxtaVik.TzSQLOperator.EQ, repLanguageID, true);
                }
                else
                {
                    dbm.Criteria.Add(IxtaVik.TzRepLanguageFilter.Name, IxtaVik.TzSQLOperator.EQ, code, true);
                }

                System.Data.DataTable dt;
                er = dbm.dbSelect(out dt);
                if (er != IxtaVik.TzCommandError.OK)
                {
                    return er;
                }

                if (dt.Rows.Count == 0)
                {
                    if (code == null)
                    {
                        return IxtaVik.TzCommandError.IntegrityFailure;
                    }
                }
                else
                {
                    // From here on, repLanguageID is the id of this database's row and is used for
                    // the body delete.
                    code = dt.Rows[0]["name"].ToString();
                    repLanguageID = (int)dt.Rows[0]["repLanguageID"];

                    // All bodies in this language are deleted first, so that the report scan below
                    // finds reports left without any body.
                    dbm.Table = IxtaVik.TzTable.ReportBody;
                    dbm.Criteria.Add(IxtaVik.TzReportBodyFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, repLanguageID, true);
                    er = dbm.dbDelete();
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }

                    System.Data.DataTable dtdtReport = null;

                    // No criteria are added for this scan, so it covers every report; a report
                    // whose reportBodyFID comes back DBNull is deleted.
                    dbm.Table = IxtaVik.TzTable.ReportView;
                    dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzReportFilter.ReportFID;
                    dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzReportFrnFilter.ReportBodyFID;
                    er = dbm.dbSelect(out dtdtReport);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }
                    foreach (System.Data.DataRow drRep in dtdtReport.Rows)
                    {
                        if (System.Convert.IsDBNull(drRep["reportBodyFID"]))
                        {
                            dbm.Table = IxtaVik.TzTable.ReportView;
                            dbm.Criteria.Add(IxtaVik.TzReportFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, (System.Guid)drRep["reportID"], true);
                            er = dbm.dbDelete();
                            if (er != IxtaVik.TzCommandError.OK)
                            {
                                return er;
                            }
                        }
                    }

                    // TzRemover receives the language rows found in this database and removes
                    // them, with ds_out passed along.
                    IxtaVik.TzRemover remover = new IxtaVik.TzRemover(dt);
                    er = remover.Remove(TZ_CI, TZ_CI.ds_out);
                    if (er != IxtaVik.TzCommandError.OK)
                    {
                        return er;
                    }
                }
            }

            // The input table is echoed as the result.
            TZ_CI.AddOutTable(TZ_CI.ds_in.Tables["RepLanguage"].Copy());
            return er;
        }

        // GetCurrentReportLanguage: nach TzReportsManager.Languages.cs verschoben (im Build)

        #endregion
        #region Business Logic (the Functions)


        // bllSetCurrentReportLanguage: nach TzReportsManager.Languages.cs verschoben (im Build)



        internal static IxtaVik.TzCommandError GetReportFooterText(TzNetClient TZ_CI)
        {
            // Returns footer texts for the current language and client. When
            // ReportType.reportTypeID is given, it returns one report type; otherwise it returns
            // every type, because AllReports adds no type criterion.
            IxtaVik.TzCommandError er = CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportType", 1, new object[] {

				"reportTypeID", typeof(int)
				});
            IxtaVik.TzReportType reportTypeID = IxtaVik.TzReportType.AllReports;
            if (er == IxtaVik.TzCommandError.OK)
            {
                reportTypeID = (IxtaVik.TzReportType)(int)TZ_CI.ds_in.Tables["ReportType"].Rows[0]["reportTypeID"];
            }


            System.Data.DataTable dtOut = null;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            dbm.Table = IxtaVik.TzTable.ReportType;
            dbm.SelFlt = dbm.SelFlt.All;
            if (reportTypeID != IxtaVik.TzReportType.AllReports)
            {
                dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ReportType, IxtaVik.TzSQLOperator.EQ, (int)reportTypeID, true);
            }
            dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);

            er = dbm.dbSelect(out dtOut);
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }
            TZ_CI.AddOutTable(dtOut);
            return IxtaVik.TzCommandError.OK;
        }

        /// <summary>
        /// Inserts or updates the footer text of each input report type for the current language
        /// and client.
        /// </summary>
        internal static IxtaVik.TzCommandError SaveReportFooterText(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "ReportType", -1, new object[] {

				"reportTypeID", typeof(int),
					"footerText", typeof(string), -1
				});
            if (er != IxtaVik.TzCommandError.OK)
            {
                return er;
            }

            if (!TZ_CI.Access(IxtaVik.TzAccessArea.Report, IxtaVik.TzAccessMethod.Save))
            {
                return IxtaVik.TzCommandError.PermissionDenied;
            }


            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            foreach (System.Data.DataRow dr in TZ_CI.ds_in.Tables["ReportType"].Rows)
            {
                // The input row is imported into a ReportType row and then language and client are
                // overwritten, so values sent for them are ignored.
                IxtaVik.TzDataRow drIn = new IxtaVik.TzDataRow(IxtaVik.TzTable.ReportType);
                drIn.Import(dr, false);

                drIn[IxtaVik.TzReportTypeFilter.RepLanguageFID].Value = TZ_CI.RepLanguageID;
                drIn[IxtaVik.TzReportTypeFilter.ClientFID].Value = TZ_CI.ClientID;

                int cnt = 0;
                // Resetting per row keeps the criteria and update filter of the previous row out
                // of this count.
                dbm.Reset();
                dbm.Table = IxtaVik.TzTable.ReportType;
                dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ReportType, IxtaVik.TzSQLOperator.EQ, drIn.PKey.IntValue, true);
                dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
                er = dbm.dbCount(out cnt);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                dbm.DataRow = drIn;

                // The key is the report type itself (drIn.PKey), so a missing row is inserted with
                // that id. An existing row has only FooterText updated, under the same three
                // criteria.
                if (cnt == 0)
                {
                    er = dbm.dbInsertWithID();
                }
                else
                {
                    dbm.UpdFlt = dbm.UpdFlt.Empty | IxtaVik.TzReportTypeFilter.FooterText;
                    dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ReportType, IxtaVik.TzSQLOperator.EQ, drIn.PKey.IntValue, true);
                    dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.RepLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
                    dbm.Criteria.Add(IxtaVik.TzReportTypeFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
                    er = dbm.dbUpdate();
                }
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }
            return IxtaVik.TzCommandError.OK;
        }

        // GetReportCollection, SaveReportCollection, DeleteReportCollection: nach TzReportsManager.Collections.cs verschoben (im Build)

        internal static IxtaVik.TzCommandError CopyReportCollection(TzNetClient TZ_CI)
        {
            // Copies report collections of the current client into each client given by GUID. For
            // each target client, the client database is switched and each collection row is
            // inserted with the target client's id. Its plain items are then re-inserted under the
            // new collection id, and at the end the current client database is selected again.
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzTable tbl = IxtaVik.TzTable.ReportCollection;
            IxtaVik.TzTableProvider.Instance.GetTableName(tbl);

            er = TzDataManager.CheckInputValues(TZ_CI, IxtaVik.TzTable.Client, -1, IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzClientFilter.GUID);
            if (er != IxtaVik.TzCommandError.OK)
                return er;
            er = TzDataManager.CheckInputValues(TZ_CI, IxtaVik.TzTable.ReportCollection, -1, IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzReportCollectionFilter.ID);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.Data.DataTable dtIn = TZ_CI.GetDataTableIn(IxtaVik.TzTable.Client);
            // The current client GUID is kept so the database selection can be restored after the
            // loop.
            System.Guid curClientGUID = TZ_CI.ClientGUID;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);

            foreach (System.Data.DataRow clientGuidRow in dtIn.Rows)
            {
                System.Guid clientGuid = (System.Guid)clientGuidRow["GUID"];
                // The same ReportCollection input table is read again for each target client.
                System.Data.DataTable dtIDs = TZ_CI.GetDataTableIn(IxtaVik.TzTable.ReportCollection);
                er = TZ_CI.sqlHelper.SetClientDB(clientGuid);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                // dbm was created before any SetClientDB call and dbmInner after the switch to the
                // target client; reads go through dbm and inserts through dbmInner.
                IxtaVik.TzDBManager dbmInner = new IxtaVik.TzDBManager(TZ_CI);

                foreach (System.Data.DataRow drID in dtIDs.Rows)
                {
                    System.Data.DataTable dt = null;
                    IxtaVik.TzDataRow dr = new IxtaVik.TzDataRow(drID);
                    int id = dr.ID;

                    dbm.Table = IxtaVik.TzTable.ReportCollection;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ID, IxtaVik.TzSQLOperator.EQ, id, true);
                    er = dbm.dbSelect(out dt);
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;

                    // A collection id that does not belong to the current client fails the command
                    // with IntegrityFailure.
                    if (dt.Rows.Count == 0)
                    {
                        return IxtaVik.TzCommandError.IntegrityFailure;
                    }

                    // Items

                    IxtaVik.TzDataTable dtItems = null;

                    dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID, IxtaVik.TzSQLOperator.EQ, id, true);
                    // Only items with no filter, no target client and no target fiscal year are
                    // copied, in OrderNumber order.
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportFilterFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined, true);
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.TargetClientFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined, true);
                    dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.TargetFiscalYearFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined, true);
                    dbm.Order.Add(IxtaVik.TzReportCollectionItemFilter.OrderNumber);
                    er = dbm.dbSelect(out dtItems);
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;

                    dr = new IxtaVik.TzDataRow(dt.Rows[0]);
                    dbmInner.Table = IxtaVik.TzTable.ReportCollection;
                    dbmInner.DataRow = dr;
                    // The target client's id is found in the client cache by GUID.
                    dbmInner.DataRow[IxtaVik.TzReportCollectionFilter.ClientFID].Value = TZ_CI.sqlHelper.ClientCache.FindClient(clientGuid).ID;
                    dbmInner.SelFlt = dbmInner.SelFlt.All;
                    // The insert returns the new collection row, whose ID becomes the parent of
                    // the copied items.
                    er = dbmInner.dbInsert(out dt);
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;

                    dr = new IxtaVik.TzDataRow(dt.Rows[0]);
                    int orderNum = 0;
                    foreach (IxtaVik.TzDataRow drItems in dtItems.Rows)
                    {
                        drItems[IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID].Value = dr.ID;
                        // Items are renumbered from 0 without gaps: order numbers 3, 7, 9 become
                        // 0, 1, 2.
                        drItems[IxtaVik.TzReportCollectionItemFilter.OrderNumber].Value = orderNum++;

                        dbmInner.DataRow = drItems;
                        er = dbmInner.dbInsert();
                        if (er != IxtaVik.TzCommandError.OK)
                            return er;
                    }
                }
            }
            // Selects the client database that was current before the loop again; its result is
            // the command result.
            er = TZ_CI.sqlHelper.SetClientDB(curClientGUID);
            return er;
        }
        #endregion



    }
}
