/*
 * Builds a report file from a stored report collection and delivers it to a storage destination,
 * all through one network client. Execute first reads the collection's items from the server and
 * turns each into a filter row. It then runs each item on the server and collects the returned
 * DataSets in collection order. Those DataSets are exported to a temporary file in the configured
 * file type, and the file is sent to the chosen storage. The server's file settings text is kept
 * in Tag. Each failure along the way is raised as an Exception carrying a localized message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;
using TelbeNix;

namespace RenvaVex
{
    /// <summary>
    /// Automation action whose Tag exposes the outcome of the last run, so callers read Tag after
    /// Execute returns.
    /// </summary>
    public class PrintReportAction : ITagAutomationAction
    {
        /// <summary>
        /// Cleared at the start of each Execute and set only after the send step succeeds, so a run
        /// that throws leaves it null.
        /// </summary>
        public object Tag { get; set; }

        public string ActionName { get { return "Print report"; } }

        /// <summary>
        /// All work runs synchronously on the calling thread; the returned task is already
        /// completed, and every error surfaces as a thrown exception rather than a faulted task.
        /// </summary>
        public Task Execute(AutomationManager manager, ISettings settings, TzNetClient netClient, CancellationToken cancellationToken)
        {
            this.Tag = null;

            var printReportSettings = settings as PrintReportSettings;

            // A missing destination is rejected before any server call; otherwise the report
            // language is set on the client so the queries below use it.
            if (printReportSettings.StorageID == Guid.Empty)
            {
                throw new Exception(TzLocalization.GetEnumText(TzCommandError.DestinationNotSet));
            }
            else
            {
                netClient.RepLanguageID = printReportSettings.ReportLanguage;
            }

            var datasetList = new List<DataSet>();

            // result is reused for the request table and then the response table; nf holds the
            // file path of the current collection item.
            DataTable result;
            string nf;
            var collectionReportItemsList = new List<Object>();

            //Collect report items from collection
            using (var collectionReportItemsQuery = netClient.CreateQuery(TzCommand.ReportCollectionRead))
            {
                var reportCollectionDataRow = new TzReportCollectionDataRow();
                // The collection ID goes into a filter row, which is exported as a DataTable and
                // attached to the query's DataSet as the request.
                reportCollectionDataRow[TzReportCollectionFilter.ReportCollectionFID].Value = printReportSettings.ReportCollectionID;
                result = reportCollectionDataRow.ExportToDataTable();
                collectionReportItemsQuery.DS.Tables.Add(result);

                using (TzQuery tzQuery = netClient.ProcessQuery(collectionReportItemsQuery, false, (NullEventHandler)null))
                {
                    if (tzQuery.Result == TzCommandError.NoError)
                    {
                        result = tzQuery.DS.Tables["ReportCollectionItem"];
                        foreach (var collectionReportItem in result.Rows)
                        {
                            System.Guid reportFID = (Guid)((DataRow)collectionReportItem)["reportFID"];
                            int reportFilterFID = (int)((DataRow)collectionReportItem)["reportFilterFID"];
                            //Fetch report beatui filepath from collection, if available else ignore
                            nf = "";
                            // A report ID of Guid.Empty paired with filter ID -1 marks an item
                            // that is a file; only then is filePath read. For example, an item
                            // (Guid.Empty, -1, "a.pdf") gets Tag "a.pdf", while any other pair
                            // gets an empty Tag and runs as an ordinary report.
                            if (reportFID == Guid.Empty && reportFilterFID == -1)
                            {
                                nf = Convert.ToString(((DataRow)collectionReportItem)["filePath"]);
                            }

                            var reportFilterDataRow = new TzDataRow(TzTable.ReportFilterList);

                            reportFilterDataRow[TzReportFilterFilter.ReportFID].Value = reportFID;
                            reportFilterDataRow[TzReportFilterFilter.ReportFilterFID].Value = reportFilterFID;
                            // Tag carries the file path into the execution loop below, where a
                            // non-empty value changes how the item is requested.
                            reportFilterDataRow.Tag = nf;

                            collectionReportItemsList.Add(reportFilterDataRow);
                        }
                    }
                    else
                    {
                        var error = tzQuery.GetErrorMessage(false);

                        // Network failures get a localized collection-read prefix; any other
                        // failure throws the server's message alone.
                        if (tzQuery.Result == TzCommandError.NetworkError)
                        {
                            throw new Exception(TzLocalization.GetEnumText(TzCommandError.ReportCollectionReadFailed) + " " + error);
                        }

                        throw new Exception(error);
                    }
                }
            }

            // An empty collection stops the run here, before any report is executed or file
            // created.
            if (collectionReportItemsList.Count == 0)
            {
                throw new Exception(TzLocalization.GetEnumText(TzCommandError.ReportCollectionReadFailed) + "\n " + TzLocalization.CreateText(510184, "Can't find reports", new object[0]));
            }

            // One server round trip per item, in collection order, so datasetList ends up in the
            // same order as the collection.
            foreach (TzDataRow reportFilterDataRow in collectionReportItemsList)
            {
                using (var query = netClient.CreateQuery(TzCommand.ExecuteReportsForPrintFile))
                {
                    query.QueryType = TzQueryType.UpdateDataTable;
                    var reportTable = query.DS.Tables.Add("Report");

                    reportTable.Columns.Add("reportID", typeof(Guid));

                    reportTable.Columns.Add("reportFilterID", typeof(Int32));

                    var row = reportTable.NewRow();

                    row["reportID"] = (Guid)reportFilterDataRow[TzReportFilterFilter.ReportFID].Value;
                    row["reportFilterID"] = (Int32)reportFilterDataRow[TzReportFilterFilter.ReportFilterFID].Value;

                    //Bericht aus einer Datei der Sammlung: als Dokumentvorlage mit dem Pfad der Datei (wie 015 TzReportTotalControl)
                    if (!String.IsNullOrEmpty((string)reportFilterDataRow.Tag))
                    {
                        reportTable.Columns.Add("reportType", typeof(Int32));
                        row["reportType"] = (Int32)TzReportType.DOCUMENT_TEMPLATE;
                        var fileFilterTable = query.DS.Tables.Add("ReportFilter");
                        fileFilterTable.Columns.Add("filePath", typeof(string));
                        fileFilterTable.Columns.Add("isLink", typeof(bool));
                        fileFilterTable.Rows.Add((string)reportFilterDataRow.Tag, true);
                    }

                    reportTable.Rows.Add(row);

                    // The settings table asks the server not to save the filter and to use the
                    // report data view.
                    var settingsTable = query.DS.Tables.Add("ReportSettings");

                    row = settingsTable.NewRow();

                    settingsTable.Columns.Add("saveFilter", typeof(bool));

                    settingsTable.Columns.Add("useReportDataview", typeof(bool));

                    row["saveFilter"] = false;

                    row["useReportDataview"] = true;

                    settingsTable.Rows.Add(row);

                    //Execute report
                    using (TzQuery query2 = netClient.ProcessQuery(query, false, ((NullEventHandler)null)))
                    {
                        if (query2.Result == TzCommandError.NoError)
                        {
                            //Retrieve data source from execute report.
                            datasetList.Add(query2.DS);

                            //Finish execute report, after this query, new query is needed.
                            query2.DS = (DataSet)null;
                        }
                        else
                        {
                            var error = query2.GetErrorMessage(false);

                            // For this step a network failure is prefixed with the no-network text
                            // instead of the collection-read text.
                            if (query2.Result == TzCommandError.NetworkError)
                            {
                                throw new Exception(TzLocalization.GetEnumText(TzCommandError.NoNetwork) + " " + error);
                            }

                            throw new Exception(error);
                        }
                    }
                }
            }

            // The temporary file receives the export and is deleted by the finally block around
            // the send step.
            var fileName = TzTypesSettings.GetTempFileName();

            using (TzReportManagerCore reportManager = new TzReportManagerCore(combit.Reporting.LlLanguage.Default))
            {
                String error;

                bool exportStatus = false;

                // When there is no DataSet, exportStatus stays false, so this text ends up in the
                // exception thrown below.
                if (datasetList.Count == 0)
                {
                    error = TzLocalization.CreateText(510185, "No DataSet Generated", new object[0]);
                }
                else
                {
                    // A single DataSet uses the single-set overload; several are passed as a list
                    // to the list overload, written to the same one file name.
                    if (datasetList.Count == 1)
                        exportStatus = reportManager.Export(datasetList[0], fileName, (combit.Reporting.LlExportTarget)printReportSettings.FileType, false, out error);
                    else
                        exportStatus = reportManager.Export(datasetList, fileName, (combit.Reporting.LlExportTarget)printReportSettings.FileType, out error);
                }

                // The exception text combines the localized export failure with the error returned
                // by the export call.
                if (!exportStatus)
                {
                    throw new Exception(TzLocalization.GetEnumText(TzCommandError.ReportExportFailed) + ". " + error);
                }
            }

            try
            {
                //Send report
                using (TzQuery query = netClient.CreateQuery(TzCommand.SendReportsFile))
                {
                    query.QueryType = TzQueryType.UpdateDataTable;
                    var reportTable = query.DS.Tables.Add("Report");

                    var row = reportTable.NewRow();

                    reportTable.Columns.Add("fileName", typeof(string));
                    reportTable.Columns.Add("fileType", typeof(string));
                    reportTable.Columns.Add("filePath", typeof(string));
                    reportTable.Columns.Add("storageID", typeof(Guid));
                    reportTable.Columns.Add("reportCollectionID", typeof(Int32));

                    row["fileName"] = printReportSettings.ReportName;
                    // The extension is derived from the same FileType that drove the export, so
                    // the declared type matches the file's content.
                    row["fileType"] = TzListLabelUtils.GetExtention((combit.Reporting.LlExportTarget)printReportSettings.FileType);
                    row["filePath"] = fileName;
                    // The storage ID was checked against Guid.Empty at the start, so a real
                    // destination always reaches the server.
                    row["storageID"] = ((Guid)printReportSettings.StorageID);
                    row["reportCollectionID"] = printReportSettings.ReportCollectionID;

                    reportTable.Rows.Add(row);

                    using (TzQuery query2 = netClient.ProcessQuery(query, false, (NullEventHandler)null))
                    {
                        if (query2.Result == TzCommandError.NoError)
                        {
                            // Only the first row of the FileSettings table is read; its text
                            // becomes the action's result in Tag.
                            Tag = query2.DS.Tables["FileSettings"].Rows[0]["fileSettings"].ToString();
                        }
                        else
                        {
                            var error = query2.GetErrorMessage(false);

                            if (query2.Result == TzCommandError.NetworkError)
                            {
                                // Send failures caused by the network get a localized send-failed
                                // prefix; others throw the server's message alone.
                                throw new Exception(TzLocalization.GetEnumText(TzCommandError.SendReportFailed) + " " + error);
                            }

                            throw new Exception(error);
                        }
                    }
                }
            }
            finally
            {
                // Runs whether the send succeeds or throws, so the temporary file does not outlive
                // a run that reaches the send step.
                TzUtils.DeleteFile(fileName);
            }

            return Task.CompletedTask;
        }
    }
}
