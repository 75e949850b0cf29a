/*
 * Collects the data for one payment taken from a bank statement and turns it into the tables a
 * reconciliation payment-run dialog works with. Callers set fields through the chainable With and
 * On methods, then call Build, which resolves the bank account, keeps the loader and client, and
 * opens TzFormReconcilationPaymentRun modally with this builder. BuildDataSet reads the bank
 * account and loader that only Build assigns, so it must not run before Build has found an
 * account. It writes transaction, payment, payment-run, payment-detail, bank-account and optional
 * bank-link tables that share one Guid, signing every amount by direction and person role.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.Encryption;
using System.Threading.Tasks;

namespace PelvaTor.Reconciliation
{
    public class PaymentBuilder
    {
        private string _accountNumber = string.Empty;
        private string _accountCode = string.Empty;
        private string _rawId;
        private bool _isDebit;
        /// <summary>
        /// Payments start as committed unless WithConfirmationFlag clears it; both dates default to
        /// today.
        /// </summary>
        private bool _isConfirmed = true;
        private DateTime _date = DateTime.Today;
        private DateTime _valueDate = DateTime.Today;
        private decimal _fee;
        private string _entryId;
        /// <summary>
        /// Null until WithTotalAmounts runs, which sets both totals together; BuildDataSet fills
        /// the header amounts only when both have values.
        /// </summary>
        private decimal? _amount;
        private decimal? _fcAmount;
        private TzBankAccountDataRow _bankAccount;
        /// <summary>
        /// One entry per WithInvoicePayment call; duplicates are kept and each becomes its own
        /// PaymentDetail row.
        /// </summary>
        private readonly List<PaymentDetail> _paymentDetails = new List<PaymentDetail>();

        public TzClient ClientManager { get; private set; }
        public IBankAccountsLoader BankAccountsLoader { get; private set; }

        class PaymentDetail
        {
            public string ReferenceNumber { get; set; }
            public string PartyName { get; set; }
            public decimal PayAmount { get; set; }
            public decimal PayFcAmount { get; set; }
            public bool IsDebit { get; set; }
            public string Text { get; set; }
            public string CurrencyCode { get; set; }
        }

        public PaymentBuilder()
        {
        }

        public PaymentBuilder WithDate(DateTime date)
        {
            _date = date;
            return this;
        }

        public PaymentBuilder WithRawId(string rawId)
        {
            _rawId = rawId;
            return this;
        }

        public PaymentBuilder WithValueDate(DateTime valueDate)
        {
            _valueDate = valueDate;
            return this;
        }

        public PaymentBuilder WithTotalAmounts(decimal amount, decimal fcAmount, bool isDebit)
        {
            _amount = amount;
            _fcAmount = fcAmount;
            _isDebit = isDebit;
            return this;
        }

        /// <summary>
        /// Appends rather than replaces, so calling this repeatedly builds up the list of invoices
        /// settled by the payment.
        /// </summary>
        public PaymentBuilder WithInvoicePayment(string partyName, string referenceNumber, decimal payAmount, decimal payFcAmount, string currencyCode, bool isDebit, string text)
        {
            PaymentDetail paymentDetail = new PaymentDetail
            {
                PartyName = partyName,
                ReferenceNumber = referenceNumber,
                PayAmount = payAmount,
                PayFcAmount = payFcAmount,
                IsDebit = isDebit,
                Text = text,
                CurrencyCode = currencyCode
            };
            _paymentDetails.Add(paymentDetail);
            return this;
        }
        

        public PaymentBuilder WithConfirmationFlag(bool isConfirmed)
        {
            _isConfirmed = isConfirmed;
            return this;
        }

        public PaymentBuilder WithFee(decimal fee)
        {
            _fee = fee;
            return this;
        }

        public PaymentBuilder OnAccountNumber(string accountNumber)
        {
            _accountNumber = accountNumber;
            return this;
        }

        public PaymentBuilder OnAccount(string accountCode)
        {
            _accountCode = accountCode;
            return this;
        }

        public PaymentBuilder OnEntry(string entryId)
        {
            _entryId = entryId;
            return this;
        }

        /// <summary>
        /// Set from Build's parameter of the same name and read only in BuildDataSet when the
        /// detail amounts are written.
        /// </summary>
        private bool revertFc = false;

        public async Task<bool> Build(IWin32Window owner,
                                IBankAccountsLoader bankAccountsLoader,
                                TzClient clientManager,
                                TzPersonRole personRole, bool revertFc)
        {
            this.revertFc = revertFc;
            BankAccountsLoader = bankAccountsLoader;
            ClientManager = clientManager;
            // Bank accounts are loaded only once; a loader that already holds a list is reused
            // unchanged.
            if(BankAccountsLoader.BankAccounts == null)
                await BankAccountsLoader.LoadBankAccounts(clientManager);

            // A match on the account code wins; the account number is only a fallback when no code
            // matches.
            _bankAccount = BankAccountsLoader.BankAccounts.Find(ba => ba[TzBankAccountFrnFilter.Code].StringTrimValue == _accountCode);
            if (_bankAccount == null)
            {
                List<TzBankAccountDataRow> accounts = BankAccountsLoader.BankAccounts.Where(ba => ba[TzBankAccountFilter.BankAccount].StringTrimValue == _accountNumber).ToList();
                // Zero or several accounts with the same number both end the build with a message
                // and false, so no dialog opens on an ambiguous account.
                if(accounts.Count == 0)
                {
                    MessageBox.Show(owner, TzLocalization.Localize("BankAccount not exist #{0}", _accountNumber), TzLocalization.Localize("Create Payment Run"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }

                if (accounts.Count > 1)
                {
                    MessageBox.Show(owner, TzLocalization.Localize("Found {0} BankAccounts #{1}", accounts.Count, _accountNumber), TzLocalization.Localize("Create Payment Run"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                _bankAccount = accounts[0];
            }

            using (TzFormReconcilationPaymentRun form = new TzFormReconcilationPaymentRun(this, personRole))
            {
                // Only an OK result counts as success; cancelling or closing the dialog returns
                // false.
                return form.ShowDialog(owner) == DialogResult.OK;
            }
        }

        public DataSet BuildDataSet(TzPersonRole personRole)
        {
            // An account counts as foreign currency when its isKCAccount flag is false, and that
            // choice decides which stored total goes to the Amount column.
            bool isForeignCurrency = !_bankAccount[TzBankAccountFrnFilter.isKCAccount].BooleanValue;
            DataSet ds = new DataSet();
            // Buchung (Transaction), Zahlung (Payment), Rechnungen der Zahlung (PaymentDetail), Zahlungslauf, Verknüpfung zum Auszug
            TzDataTable paymentTable = new TzDataTable(TzTable.Transaction);
            TzDataRow paymentRow = paymentTable.NewRow();
            paymentTable.Rows.Add(paymentRow);
            paymentRow.Guid = Guid.NewGuid();
            paymentRow[TzTransactionFilter.Date].Value = _date;
            paymentRow[TzTransactionFilter.Committed].Value = _isConfirmed;
            paymentRow[TzTransactionFilter.RawId].Value = _rawId;

            TzDataTable paymentDetailTable = new TzDataTable(TzTable.Payment);
            TzDataRow paymentDetailRow = paymentDetailTable.NewRow();
            // The payment, payment-run and bank-link rows all take this Guid, which ties the
            // separate tables together.
            paymentDetailRow.Guid = paymentRow.Guid;
            if (_amount.HasValue && _fcAmount.HasValue)
            {
                // With a foreign-currency account, Amount gets _amount and FcAmount gets
                // _fcAmount; otherwise the two are exchanged. Both are signed by GetAmount using
                // the overall direction.
                paymentDetailRow[TzPaymentFilter.Amount].Value = GetAmount(isForeignCurrency ? _amount.Value : _fcAmount.Value, _isDebit, personRole);
                paymentDetailRow[TzPaymentFilter.FcAmount].Value = GetAmount(isForeignCurrency ? _fcAmount.Value : _amount.Value, _isDebit, personRole);
            }
            paymentDetailRow[TzPaymentFilter.PersonRole].Value = (int)personRole;
            // die Zahlung aus dem Auszug bucht wie ein Zahlungslauf (mit Bankkonto, Valuta und Gebühr)
            paymentDetailRow[TzPaymentFilter.TransactionType].Value = TzPaymentTransactionType.PaymentRun;
            paymentDetailTable.Rows.Add(paymentDetailRow);

            TzDataTable paymentRunTable = new TzDataTable(TzTable.PaymentRun);
            TzDataRow paymentRunRow = paymentRunTable.NewRow();
            paymentRunTable.Rows.Add(paymentRunRow);
            paymentRunRow.Guid = paymentRow.Guid;
            paymentRunRow[TzPaymentRunFilter.Date].Value = _valueDate;
            // Stores the account's ID, so the account picked in Build fixes which bank account the
            // run books on.
            paymentRunRow[TzPaymentRunFilter.BankAccountBankAccount].Value = _bankAccount.ID;
            paymentRunRow[TzPaymentRunFrnFilter.Charge].Value = _fee;
            TzDataTable bankLinkTable = new TzDataTable(TzTable.BankLink);
            TzDataRow bankLinkRow = bankLinkTable.NewRow();
            bankLinkTable.Rows.Add(bankLinkRow);
            bankLinkRow[TzBankLinkFilter.PaymentGuid].Value = paymentRow.Guid;
            // A blank entry ID still produces this row, but it is exported only when the ID is not
            // empty or whitespace.
            bankLinkRow[TzBankLinkFilter.EntryId].Value = _entryId;


            TzDataTable paymentCreditTable = new TzDataTable(TzTable.PaymentDetail);
            foreach (PaymentDetail paymentDetail in _paymentDetails)
            {
                TzDataRow paymentCreditRow = paymentCreditTable.NewRow();
                paymentCreditTable.Rows.Add(paymentCreditRow);
                // Each invoice is signed by its own IsDebit flag, not by the total's direction, so
                // one payment can mix positive and negative lines.
                decimal amount = GetAmount(isForeignCurrency ? paymentDetail.PayAmount : paymentDetail.PayFcAmount, paymentDetail.IsDebit, personRole);
                decimal fcAmount = GetAmount(isForeignCurrency ? paymentDetail.PayFcAmount : paymentDetail.PayAmount, paymentDetail.IsDebit, personRole);
                // Example with a foreign account, PayAmount 100 and PayFcAmount 90: without
                // revertFc the Amount column receives 90 and FcAmount 100; with revertFc the swap
                // here makes Amount 100 and FcAmount 90.
                if (revertFc)
                {
                    var temp = fcAmount;
                    fcAmount = amount;
                    amount = temp;

                }
                paymentCreditRow[TzPaymentDetailFilter.Amount].Value = fcAmount;
                paymentCreditRow[TzPaymentDetailFilter.FcAmount].Value = amount;
                paymentCreditRow[TzPaymentDetailFilter.ReferenceNumber].Value = paymentDetail.ReferenceNumber;
                paymentCreditRow[TzPaymentDetailFilter.PersonName].Value = paymentDetail.PartyName;
                paymentCreditRow[TzPaymentDetailFilter.CurrencyCode].Value = paymentDetail.CurrencyCode;
            }

            // Every loaded bank account goes into the data set, not only the one chosen for this
            // payment.
            var bankAccounts = BankAccountsLoader.BankAccounts.ConvertAll(x => (TzDataRow)x);
            var paymentCurrencyTable = TzDataTable.FromList(bankAccounts);
            
            ds.Tables.Add(paymentCurrencyTable.Export());
            paymentDetailTable.ExportToDataSet(ds);
            paymentRunTable.ExportToDataSet(ds);
            paymentCreditTable.ExportToDataSet(ds);
            // All tables except the bank link are always exported, even when there are no invoice
            // details and the detail table stays empty.
            paymentTable.ExportToDataSet(ds);

            if (!string.IsNullOrWhiteSpace(_entryId))
            {
                bankLinkTable.ExportToDataSet(ds);
            }

            return ds;
        }

        /// <summary>
        /// Returns the amount unchanged when direction and role agree (debit with Debitor, credit
        /// with Creditor) and negated otherwise. Any other role negates in both branches. Example:
        /// 100 as a credit for a Debitor gives -100.
        /// </summary>
        private decimal GetAmount(decimal amout, bool isDebit, TzPersonRole personRole)
        {
            if (isDebit)
            {
                return (personRole == TzPersonRole.Debitor) ? amout : -amout;
            }

            return (personRole == TzPersonRole.Creditor) ? amout : -amout;
        }
    }
}
