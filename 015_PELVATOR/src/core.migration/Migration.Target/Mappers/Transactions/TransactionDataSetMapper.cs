/*
 * Writes the model's transactions and their postings into the target transaction and posting
 * tables, then exports both to the mapping context's DataSet. Each transaction row is keyed by the
 * transaction's Guid. Each posting row points back to it through that same Guid, to its invoice by
 * Guid, and to accounts, cost center and VAT objects by integer id. Document numbers missing in
 * the source are assigned here, continuing above the highest existing number, and each assignment
 * is reported as a warning through the view.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using System.Linq;
using Obbenix.Core.Migration.Model.Transactions;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Target.Mappers;

namespace Obbenix.Core.Migration.Mappers.Transactions
{
    public class TransactionDataSetMapper : IDataSetMapper
    {
        /// <summary>
        /// Running counter for assigned document numbers. It starts null, is seeded from the
        /// largest DocNum on first need, and then persists for the lifetime of this instance,
        /// including later calls to Map.
        /// </summary>
        private int? _lastNumber;
        private readonly bool _mapUserNameToBarcode;
        /// <summary>
        /// Receives one warning for each document number that GetDocNumber assigns.
        /// </summary>
        private IView _view;

        public TransactionDataSetMapper(bool mapUserNameToBarcode, IView view)
        {
            _view = view;
            _mapUserNameToBarcode = mapUserNameToBarcode;
        }

        public void Map(MappingContext mappingContext)
        {
            var dtTransaction = new TzDataTable(TzTable.TB_TRANSACTION);
            var dtPosting = new TzDataTable(TzTable.TB_POSTING);

            foreach (var transaction in mappingContext.Model.Transactions)
            {
                var row = dtTransaction.AddNewRow();
                row.Guid = mappingContext.IdentityManager.GetGuidId(transaction);
                row[TzTransactionFilter.FISCAL_YEAR_ID].Value = mappingContext.IdentityManager.GetIntId(transaction.FiscalYear);
                row[TzTransactionFilter.DocType].Value = transaction.DocType;
                row[TzTransactionFilter.TransactionType].Value = transaction.TransactionType;
                // Gets the full transaction list, which GetDocNumber uses only once, to find the
                // starting maximum.
                row[TzTransactionFilter.DOC_NUM].Value = GetDocNumber(transaction, mappingContext.Model.Transactions);
                row[TzTransactionFilter.DOC_DATE].Value = transaction.DocDate;
                row[TzTransactionFilter.IS_CONFIRMED].Value = transaction.IsConfirmed;
                // Unlike the invoice mapper, there is no empty-string fallback here; a null user
                // name is passed on unchanged.
                if (_mapUserNameToBarcode)
                    row[TzTransactionFilter.BARCODE].Value = transaction.LastUserName;

                dtPosting.Rows.AddRows(MapTransactionPostings(transaction, mappingContext));
            }

            dtTransaction.ExportPrimaryToDataSet(mappingContext.DataSet);
            dtPosting.ExportPrimaryToDataSet(mappingContext.DataSet);
        }

        /// <summary>
        /// Example: DocNums 5, 0, 0 give 5, 6, 7, with two warnings. Negative numbers fail the
        /// check below just like 0 and also get a new number. Max is only reached from inside Map's
        /// loop over the same list, so that list is never empty there.
        /// </summary>
        private int GetDocNumber(Transaction transaction, IEnumerable<Transaction> allTransactions)
        {
            // wenn die belegnummer nicht gleich 0 ist, dann kann sie übernommen werden
            if (transaction.DocNum > 0)
            {
                return transaction.DocNum;
            }

            // wenn die belegnummer 0 ist, dann wurde sie im source nicht vergeben und muss hier vergeben werden..
            if (!_lastNumber.HasValue)
                _lastNumber = allTransactions.Max(t => t.DocNum);
            // If every DocNum is 0 or less, the seed is raised to 1 and then incremented, so the
            // first assigned number is 2.
            if (_lastNumber <= 0)
                _lastNumber = 1;
            // The counter is incremented before it is returned, so each assigned number is one
            // above the previous one and above every source number.
            _lastNumber = _lastNumber + 1;

            this._view.ShowWarning(nameof(TransactionDataSetMapper),
                string.Format(TzLocalization.Localize("ID_SAGE_MIGRATION_TRANSACTION_NUMBER_ASSIGNED"), _lastNumber.Value));

            return _lastNumber.Value;
        }

        /// <summary>
        /// Iterator that yields one posting row per posting and numbers them from 1 in SEQ_NUM. The
        /// counter is local, so numbering restarts at 1 for each transaction.
        /// </summary>
        private IEnumerable<TzDataRow> MapTransactionPostings(Transaction transaction, MappingContext mappingContext)
        {
            var number = 1;
            foreach (var posting in transaction.Postings)
            {
                var row = new TzDataRow(TzTable.TB_POSTING);
                // Uses the same GetGuidId(transaction) call that keyed the transaction row in Map,
                // which is what links the posting to it.
                row[TzPostingFilter.TRANSACTION_ID].Value = mappingContext.IdentityManager.GetGuidId(transaction);
                // The invoice is referenced by Guid, the same lookup the invoice mapper uses for
                // its row Guid.
                row[TzPostingFilter.INVOICE_ID].Value = mappingContext.IdentityManager.GetGuidId(posting.Invoice);
                row[TzPostingFilter.AccountID].Value = mappingContext.IdentityManager.GetIntId(posting.Account);
                row[TzPostingFilter.ContraAccountID].Value = mappingContext.IdentityManager.GetIntId(posting.ContraAccount);
                row[TzPostingFilter.PROJECT_ID].Value = mappingContext.IdentityManager.GetIntId(posting.CostCenter);
                row[TzPostingFilter.VAT_ID].Value = mappingContext.IdentityManager.GetIntId(posting.Vat);
                row[TzPostingFilter.VACCID].Value = mappingContext.IdentityManager.GetIntId(posting.VatAccount);
                row[TzPostingFilter.FREE_CODE].Value = posting.FreeCode;
                row[TzPostingFilter.Text].Value = posting.Text;
                row[TzPostingFilter.PostingType].Value = posting.PostingType;
                row[TzPostingFilter.IsInclusive].Value = posting.IsInclusive;
                row[TzPostingFilter.IS_DEBIT].Value = posting.IsDebit;
                row[TzPostingFilter.VatPercent].Value = posting.VatPercent;
                row[TzPostingFilter.QUOTE].Value = posting.VatQuote;
                row[TzPostingFilter.VatAmountFC].Value = posting.VatFcAmount;
                row[TzPostingFilter.VatAmountBook].Value = posting.VatAmount;
                row[TzPostingFilter.ExchangeRate].Value = posting.ExchangeRate;
                row[TzPostingFilter.AmountFC].Value = posting.FcAmount;
                row[TzPostingFilter.AmountBook].Value = posting.Amount;
                row[TzPostingFilter.POSTING_INVISIBLE].Value = posting.IsInvisible;
                row[TzPostingFilter.SEQ_NUM].Value = number++;
                yield return row;
            }
        }

    }
}
