/*
 * Applies confirmation-flag and date changes to stored transactions. Modify loads the non-deleted
 * rows whose IDs appear in the request and copies onto each row only the fields the request sets.
 * It then saves the table through OnPayment.SaveModifiedTransactions. Any non-Ok status becomes an
 * exception carrying the localized status text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using IxtaVik;

namespace JalraRex.Core
{
    public class TransactionModifier: ITransactionModifier
    {
        #region Private Fields

        private readonly INetClientProvider _netClientProvider;

        #endregion Private Fields

        #region Public Constructors

        public TransactionModifier(INetClientProvider netClientProvider)
        {
            _netClientProvider = netClientProvider ?? throw new ArgumentNullException(nameof(netClientProvider));
        }

        #endregion Public Constructors

        #region Public Methods

        public Task Modify(IEnumerable<TransactionModify> transactions, CancellationToken cancellationToken)
        {
            var TZ_CI = _netClientProvider.GetClone();
            var _dbMan = new TzDBManager(TZ_CI);
            DataTable transactionDataTable = null;
            _dbMan.Table = TzTable.Transactions;
            _dbMan.SelFlt = _dbMan.SelFlt.All;

            // IDs that are missing from storage or marked deleted yield no row and are skipped
            // without error.
            _dbMan.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.In, transactions.Select(t => t.TransactionId).ToArray());
            _dbMan.Criteria.Add(TzTransactionFilter.HasBeenDeleted, TzSQLOperator.PCompatibleEqual, false);

            var Status = _dbMan.dbSelect(out transactionDataTable);

            if (Status != TzCommandError.Ok)
                throw new Exception(TZ_CI.LocalizeEnum(Status));

            foreach (DataRow dr in transactionDataTable.Rows)
            {
                // Single throws if the request lists the same transaction ID twice, because two
                // entries then match one row.
                var transaction = transactions.Single(t => t.TransactionId == (Guid) dr["transactionID"]);

                // A null Confirmed or Date leaves that column unchanged, so a request can update
                // either field alone.
                if (transaction.Confirmed != null)
                    dr["isConfirmed"] = (object)transaction.Confirmed.Value;
                if (transaction.Date != null)
                    dr["docDate"] = (object)transaction.Date.Value;
            }
            Status = OnPayment.SaveModifiedTransactions(TZ_CI, transactionDataTable);
            if (Status != TzCommandError.Ok)
                throw new Exception(TZ_CI.LocalizeEnum(Status));

            // All the work is done synchronously before returning, and the cancellation token is
            // never consulted.
            return Task.CompletedTask;
        }

        #endregion Public Methods
    }
}
