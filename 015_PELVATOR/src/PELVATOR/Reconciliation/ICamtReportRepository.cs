/*
 * Defines the storage operations for bank statement (CAMT) reports: loading and saving reports,
 * parsing statements, and running reconciliation queries. CamtReportSynchronizer uses only
 * SaveCamtReport. Every member is asynchronous and takes a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Messages.CamtReports;
using ZALVILIX;

namespace PelvaTor.Reconciliation
{
    public interface ICamtReportRepository
    {
        /// <summary>
        /// The filters are the account number, IBAN, an alternate IBAN, a date range, an optional
        /// type, and a flag to return only unprocessed reports.
        /// </summary>
        Task<IEnumerable<Obbenix.Core.Common.DTO.CamtReports.Report>> LoadCamtReports(
            string bankAccountNum,
            string iban,
            string altIban,
            DateTime dateFrom,
            DateTime dateTo,
            int? type,
            bool onlyUnprocessed,
            CancellationToken token);
        /// <summary>
        /// SynchronizeFromFile treats false as "could not be saved", while SynchronizeFromBank
        /// ignores the result.
        /// </summary>
        Task<bool> SaveCamtReport(DocumentManager[] reports, bool autoConfirm, CancellationToken token);
        Task<StatementCompareResult[]> LoadReconciliationList(ReconciliationListQuery query, CancellationToken token);
        Task<string> GetCamtReportContent(int reportID, CancellationToken token);
        Task<bool> DeleteCamtReport(int reportID, CancellationToken token);
        Task<StatementCompareResult[]> ParseStatement(string statement, CancellationToken token);
        Task AutoResolve(ReportFilter filter, Guid? transactionId, string camtTransactionId, CancellationToken token);
        // Buchungen der Auszüge für den Abgleich mit der Buchhaltung (Ansicht AccSync)
        Task<IList<Obbenix.Core.Common.DTO.Accounting.Syncronization.SynchronizationPosting>> ParseCamtReport(Obbenix.Core.Messages.Accounting.Synchronization.ParseCamtReportQuery query, CancellationToken token);
    }
}
