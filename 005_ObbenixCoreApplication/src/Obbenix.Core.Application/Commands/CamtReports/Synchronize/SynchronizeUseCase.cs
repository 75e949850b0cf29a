/*
 * Pulls reports for each configured bank account over a date range and hands every returned
 * document to the saver. It asks the accounts provider for account settings and skips accounts
 * whose automation settings are blank. It passes each remaining account's settings and the date
 * range to the retriever, then saves each document's serialized form along with the caller's
 * autoConfirm flag. Accounts and documents are handled one after another, each await finishing
 * before the next starts, and the same cancellation token reaches every call.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.BankAccounts;
using Obbenix.Core.Application.Services.CamtReports.Reports;

namespace Obbenix.Core.Application.Commands.CamtReports.Synchronize
{
    public class SynchronizeUseCase : ISynchronizeUseCase
    {
        private readonly IReportRetreiver _reportRetreiver;
        private readonly IBankAccountsProvider _bankAccountsProvider;
        private readonly IReportSaver _reportSaver;
        private readonly ILogger<SynchronizeUseCase> _logger;        

        public SynchronizeUseCase(
            IBankAccountsProvider bankAccountsProvider,
            IReportRetreiver reportRetreiver,
            IReportSaver reportSaver,
            ILogger<SynchronizeUseCase> logger)
        {
            // Every dependency is required, so a null one fails at construction rather than
            // partway through Execute.
            _bankAccountsProvider = bankAccountsProvider ?? throw new ArgumentNullException(nameof(bankAccountsProvider));
            _reportRetreiver = reportRetreiver ?? throw new ArgumentNullException(nameof(reportRetreiver));
            _reportSaver = reportSaver ?? throw new ArgumentNullException(nameof(reportSaver));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #region ISynchronizeUseCase Members

        public async Task Execute(bool autoConfirm, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
        {
            var accounts = await _bankAccountsProvider.GetBankAccountSettings(cancellationToken);
            foreach (var account in accounts)
            {
                _logger.LogInformation($"Synchronizing - Name: {account.Name}");
                // Accounts with null, empty or whitespace-only automation settings are still
                // logged above but never queried.
                if (string.IsNullOrWhiteSpace(account.AutomationSettings)) continue;

                var documents = await _reportRetreiver.GetReports(account.AutomationSettings, dateFrom, dateUntil, cancellationToken);
                _logger.LogInformation($"{documents.Count()} files retreived");
                foreach (var file in documents)
                {
                    _logger.LogInformation("Persist file...");
                    await _reportSaver.Save(file.Serialize(), autoConfirm, cancellationToken);
                }
            }            
        }        

        #endregion
    }
}
