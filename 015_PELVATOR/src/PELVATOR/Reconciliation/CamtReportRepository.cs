/*
 * Sends CAMT report requests to a server through a proxy client built from the client query
 * manager. The requests list reports, save new ones, fetch raw content, delete, parse statements,
 * load reconciliation lists, auto-resolve transactions and parse reports into postings. Each
 * method builds its own proxy client and passes the manager's ClientGUID with its request. The
 * only state is the manager and the optional parsing settings, both fixed at construction, and the
 * settings are used only by ParseStatement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelbeNix.Core;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Core.Messages.CamtReports;
using System.Threading;
using Obbenix.Core.Messages;
using ZALVILIX;
using MediatR;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace PelvaTor.Reconciliation
{
    public class CamtReportRepository : ICamtReportRepository
    {
        /// <summary>
        /// This field is required, since the constructor rejects null and every method reads
        /// ClientGUID from it.
        /// </summary>
        private DradaVel.IClientQueryManager manager;
        // Einstellungen für das Lesen einer Auszugsdatei (Belegdatum, Buchungstext)
        private readonly CamtParsingSettings parsingSettings;

        public CamtReportRepository(DradaVel.IClientQueryManager manager)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        /// <summary>
        /// The settings may be null, and ParseStatement then sends its query without them.
        /// </summary>
        public CamtReportRepository(DradaVel.IClientQueryManager manager, CamtParsingSettings parsingSettings) : this(manager)
        {
            this.parsingSettings = parsingSettings;
        }

        public async Task<IEnumerable<Obbenix.Core.Common.DTO.CamtReports.Report>> LoadCamtReports(string bankAccountNum = null, string iban = null, string altIban = null, DateTime dateFrom = default(DateTime), DateTime dateTo = default(DateTime), int? type = null, bool onlyUnprocessed = true, CancellationToken token = default(CancellationToken))
        {
            List<Obbenix.Core.Common.DTO.CamtReports.Report> reports = new List<Obbenix.Core.Common.DTO.CamtReports.Report>();
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            var req = new ListQuery()
            {
                BankAccountNumber = bankAccountNum,
                IBAN = iban,
                AltIBAN = altIban,
                DateFrom = dateFrom,
                DateUntil = dateTo,
                OnlyUnprocessed = onlyUnprocessed
            };
            // When type is null, req.Type is never assigned here, so the request carries no
            // explicit type filter.
            if (type.HasValue)
            {
                req.Type = type;
            }
            ListResult res = await proxyClient.Send(manager.ClientGUID, req, token);
            // A null reply gives an empty list, never null.
            if (res != null)
            {
                reports.AddRange(res.Reports);
            }
            return reports;
        }

        public async Task<bool> SaveCamtReport(ZALVILIX.DocumentManager[] items, bool autoConfirm, CancellationToken token = default(CancellationToken))
        {
            // The cast gives null for other manager types, and the progress and error messages are
            // then skipped by the null-conditional calls.
            TzClientManager clientManager = manager as TzClientManager;
            try
            {
                var req = new CreateCommand() { Content = items.Select(i => i.Serialize()).ToArray(), AutoResolve = autoConfirm };
                clientManager?.AddMessage(TzLocalization.Localize("Send {0} documents manager to server", items.Length), true, TzCommandError.SAPI_SubInformation);

                IProxyClient proxyClient = new ObbenixProxyClient(manager);
                await proxyClient.Send(manager.ClientGUID, req, token);
                // The method returns true only if no cancellation was requested by the time the
                // send finished. Any exception, including one thrown while serializing the items,
                // is logged and turns into false.
                return !token.IsCancellationRequested;
            }
            catch (Exception ex)
            {
                clientManager?.AddMessage(TzLocalization.Localize("Exception: {0}", ex.Message), true, TzCommandError.SAPI_Error);
                return false;
            }
        }

        public Task<StatementCompareResult[]> LoadReconciliationList(ReconciliationListQuery query, CancellationToken token = default(CancellationToken))
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            return proxyClient.Send(manager.ClientGUID, query, token);
        }

        public async Task<string> GetCamtReportContent(int reportID, CancellationToken token = default(CancellationToken))
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            ContentListQuery query = new ContentListQuery();
            query.ReportIds = new int[] { reportID };
            var result = await proxyClient.Send(manager.ClientGUID, query, token);
            // The method returns null when the reply is missing, has no contents, or has no
            // content whose ReportId matches.
            if (result == null || result.ReportContents.Count() == 0)
            {
                return null;
            }
            return result.ReportContents.Where(rc => rc.ReportId == reportID).Select(rc => rc.Content).FirstOrDefault();
        }

        public async Task<bool> DeleteCamtReport(int reportID, CancellationToken token)
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            DeleteCommand command = new DeleteCommand();
            command.ReportId = reportID;
            await proxyClient.Send(manager.ClientGUID, command, token);
            // The reply is not inspected, so true means only that cancellation was not requested
            // after the awaited send.
            if (token.IsCancellationRequested)
            {
                return false;
            }
            return true;
        }

        public Task<StatementCompareResult[]> ParseStatement(string statement, CancellationToken token)
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            var query = new ParseQuery();
            query.Statement = statement;
            if (parsingSettings != null)
            {
                query.ParsingSettings = parsingSettings;
            }
            return proxyClient.Send(manager.ClientGUID, query, token);
        }

        public Task AutoResolve(ReportFilter filter, Guid? transactionId, string camtTransactionId, CancellationToken token)
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            AutoResolveCommand command = new AutoResolveCommand()
            {
                TargetTransactionId = transactionId,
                CamtTransactionId = camtTransactionId
            };

            // The helper copies filter values onto the command after the two transaction IDs have
            // been set in the initializer.
            TzIxtaVikHelper.CopyPropertiesTo(filter, command, false);
            return proxyClient.Send<bool>(manager.ClientGUID, command, token);
        }

        public async Task<IList<Obbenix.Core.Common.DTO.Accounting.Syncronization.SynchronizationPosting>> ParseCamtReport(Obbenix.Core.Messages.Accounting.Synchronization.ParseCamtReportQuery query, CancellationToken token)
        {
            IProxyClient proxyClient = new ObbenixProxyClient(manager);
            var result = await proxyClient.Send(manager.ClientGUID, query, token);
            // A null reply or null Postings becomes an empty list, so callers need no null check.
            return result?.Postings ?? new List<Obbenix.Core.Common.DTO.Accounting.Syncronization.SynchronizationPosting>();
        }
    }
}
