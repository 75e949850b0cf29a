/*
 * Moves bank statement reports between this program's data sets and a remote service. Export asks
 * the service for the client's reports in a date range, and writes one row per report, with its
 * content zipped, into DS_OUT. Import reads rows from the "CamtReport" table of DS_IN, unzips each
 * content and sends it to the service as a create command. Failed rows go into an error protocol
 * that progress reporting reads. Init has to run before the protocol methods or Import, because it
 * creates that protocol.
 */
using System;
using System.Data;

using Obbenix.Core.Messages.CamtReports;
using Obbenix.Core.Common.DTO.CamtReports;


using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Клас, който обработва всички report-и, получени от банката (camt.052, camt.053)
    /// </summary>
    internal class TzCamtReportManager : TzBaseManager
    {
        /// <summary>
        /// Created in Init; it collects import failures and carries the processed-row counter that
        /// Import increases.
        /// </summary>
        private TzErrorProtocol camtReportErrors;   // Коллекция за грешка в CamtReport
        /// <summary>
        /// Last error count passed to the progress protocol.
        /// </summary>
        private int camtReportErrorsCount = 0;      // Броя грешки в CamtReport
        private int camtReportRowsCount = 0;        // Броя обработени редове в CamtReport

        internal DataTable dt_CamtReport
        {
            get
            {
                // With no input data set there is no table, and Import then does nothing.
                if (DS_IN != null)
                    return DS_IN.Tables["CamtReport"];
                return null;
            }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        internal override void Init()
        {
            camtReportErrors = new TzErrorProtocol(TzTable.CamtReport);
            base.Init();
        }

        #region Протоколиране

        /// <summary>
        /// Задава текст за старта на процеса
        /// </summary>
        internal override void StartManager()
        {
            StartManagerProtocol(TzTable.CamtReport, dt_CamtReport);
            base.StartManager();
        }

        /// <summary>
        /// Задава текст за състоянието на процеса
        /// </summary>
        internal override void ProgressManager()
        {
            // Запазва грешките CamtReport
            if (parent.validator != null)
                parent.validator.MoveValidationErrors(camtReportErrors);

            // The progress protocol is rewritten only when this check finds a change; otherwise
            // only the base progress runs.
            if (camtReportErrors.Count != camtReportErrorsCount || camtReportErrors.counter != camtReportErrorsCount)
            {
                // Saves the current values so the next call can compare against them.
                camtReportErrorsCount = camtReportErrors.Count;
                camtReportRowsCount = camtReportErrors.counter;
                ProgressManagerProtocol(camtReportErrors);

            }
            base.ProgressManager();
        }

        /// <summary>
        /// Задава краен текст за процеса
        /// </summary>
        /// <param name="err"></param>
        internal override void StopManager(TzCommandError err)
        {
            // The base manager stops before the report-specific end text is written.
            base.StopManager(err);
            StopManagerProtocol(TzTable.CamtReport, err);
        }

        #endregion Протоколиране

        internal override System.Collections.Generic.List<TzTable> GetTables()
        {
            // Takes the base manager's table list and adds the report table to it.
            System.Collections.Generic.List<TzTable> list = base.GetTables();
            list.Add(TzTable.CamtReport);
            return list;
        }

        internal override TzTable TableEnum { get { return TzTable.CamtReport; } }

        #region Import/Export

        /// <summary>
        /// Връща записите
        /// </summary>
        internal override TzCommandError Export()
        {
            // Export kinds other than these two write nothing and return success.
            if (parent.ExportKind == TzExportKind.Fiscal_Year || parent.ExportKind == TzExportKind.Complete)
            {
                // For a Complete export the range is the full span that SQL Server datetime can
                // hold.
                var query = new ListQuery
                {
                    DateFrom = System.Data.SqlTypes.SqlDateTime.MinValue.Value,
                    DateUntil = System.Data.SqlTypes.SqlDateTime.MaxValue.Value
                };
                if (parent.ExportKind == TzExportKind.Fiscal_Year)
                {
                    query.DateFrom = parent.DateBegin;
                    query.DateUntil = parent.DateEnd;
                }

                var result = TZ_CI.Send<ListResult>(query, parent.clientGUID, (int)parent.clientID, parent.fiscalYearID);
                // A positive first item is a service error code and ends the export at once,
                // before any rows are added to DS_OUT.
                if (result.Item1 > 0) { return result.Item1; }

                var dt = new TzDataTable(TzTable.CamtReport);
                foreach (Report item in result.Item2.Reports)
                {
                    var row = dt.AddNewRow();
                    row[TzCamtReportFilter.CamtReportFID].Value = item.camtReportId;
                    row[TzCamtReportFilter.ClientFID].Value = (int)parent.clientID;
                    row[TzCamtReportFilter.DateFrom].Value = item.DateFrom;
                    row[TzCamtReportFilter.DateUntil].Value = item.DateUntil;
                    row[TzCamtReportFilter.AccNumber].Value = item.BankAccountNumber;
                    row[TzCamtReportFilter.IBAN].Value = item.IBAN;
                    row[TzCamtReportFilter.Type].Value = item.Type;
                    // The content is stored zipped, and Import reads the same column back through
                    // UnZip.
                    row[TzCamtReportFrnFilter.Content].Value = TzUtils.Zip(item.Content);
                }
                dt.ExportToDataSet(DS_OUT);
            }
            return 0;
        }

        /// <summary>
        /// Импортира данни
        /// </summary>
        internal override TzCommandError Import()
        {
            if (dt_CamtReport != null)
            {
                foreach (DataRow dr in dt_CamtReport.Rows)
                {
                    TzDataRow row_CamtReport = new TzDataRow(dr);
                    // Each row is sent as its own command with a one-element content array.
                    var command = new CreateCommand
                    {
                        AutoResolve = false,
                        Content = new string[] { TzUtils.UnZip(row_CamtReport[TzCamtReportFrnFilter.Content].BytesValue) }
                    };
                    // Rows whose unzipped content is null or empty are skipped, without being
                    // counted or reported.
                    if (!string.IsNullOrEmpty(command.Content[0]))
                    {
                        var result = TZ_CI.Send<int[]>(command, parent.clientGUID, (int)parent.clientID, parent.fiscalYearID);
                        if (result.Item1 > 0)
                        {
                            // Logs the service message and code against the row; a non-zero result
                            // from AddError stops the import, otherwise the loop moves on to the
                            // next row.
                            TzCommandError error = AddError(camtReportErrors, new TzErrorItem(result.Item3, result.Item1, row_CamtReport));
                            if (error != 0) { return error; }
                        }

                        // The counter goes up for every row that was sent, whether it succeeded or
                        // failed.
                        camtReportErrors.counter++;
                        parent.ProgressManager();
                    }
                }
            }
            // Reaching the end means every row was sent or skipped without a stopping error.
            return 0;
        }

        #endregion // Import/Export
    }
}
