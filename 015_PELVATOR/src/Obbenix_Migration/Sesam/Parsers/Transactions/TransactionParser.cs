/*
 * Turns the Sesam bookings of _mandant into Transaction objects grouped by document number
 * (BelegNr). Each Transaction gets Postings whose accounts, cost centers, VAT rates and invoices
 * are resolved through the injected parsers. Parse first fills the receivables and payables
 * InvoiceParsers, which are built over the debit and credit mandants, and then walks the bookings,
 * so that a booking's fee number can find its invoice. Lines named by another line's VAT or
 * cost-center index are handled together with that line and recorded in a set, so the main loop
 * does not post them again. Afterwards a transaction may be retyped as a payment, which goes to
 * PaymentParser, or as a simple bill entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Model.Transactions;
using IxtaVik;
using IView = Obbenix.Core.Migration.Abstractions.IView;
using Party = Obbenix.Core.Migration.Model.Parties.Party;
using Person = Obbenix.Core.Migration.Model.Parties.Person;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public class TransactionParser : ITransactionParser, ISesamDataParser
    {
        /// <summary>
        /// Values of buchung.Typ that ParsePosting tells apart: normal lines, discount lines whose
        /// account is moved to the cost center, lines skipped without a posting, and lines that are
        /// themselves VAT lines.
        /// </summary>
        private const int BuchungTypNorm = 0;
        private const int BuchungTypDebit = 1;
        private const int BuchungTypRem = 2;
        private const int BuchungTypVat = 3;

        private IAlibabaMandant _mandant;
        private IAlibabaMandant _debitMandant;
        private IAlibabaMandant _creditMandant;
        private Abstractions.IView _view;

        private readonly Parties.IPartyParser _partyParser;
        private readonly IPayTermParser _paytermParser;
        private readonly IVatParser _vatParser;
        private readonly ICoaParser _coaParser;

        /// <summary>
        /// The first booking seen with a document number creates its transaction and loads all of
        /// its lines. Later bookings with the same number are skipped because of this key.
        /// </summary>
        private IDictionary<int, Model.Transactions.Transaction> _transactionByNum = new Dictionary<int, Model.Transactions.Transaction>();
        /// <summary>
        /// Holds the postings of the current document only, keyed by line index, and is cleared for
        /// each new document. A cost-center index that points back at an already handled line uses
        /// it to find that line's posting.
        /// </summary>
        private readonly Dictionary<int, Model.Transactions.Posting> _postingByLine = new Dictionary<int, Model.Transactions.Posting>();
        /// <summary>
        /// Set before every ParsePosting call, including the recursive ones, so the posting just
        /// built is stored under the index of the line it came from.
        /// </summary>
        private int _currentLine;
        private InvoiceParser _receivablesInvoiceParser;
        private InvoiceParser _payablesInvoiceParser;
        private PaymentParser _paymentParser;
        private IClientParser _clientParser;

        /// <summary>
        /// CreateInvoiceParsingContext reads _clientParser, _view, _partyParser, _paytermParser and
        /// _vatParser, so these must be assigned before the two invoice parsers are created below.
        /// </summary>
        public TransactionParser(IAlibabaMandant mandant, IAlibabaMandant debitMandant, IAlibabaMandant creditMandant, IView view, IClientParser clientParser, Parties.IPartyParser partyParser, IPayTermParser paytermParser, IVatParser vatParser, BankAccountParser bankAccountParser, ICoaParser coaParser)
        {
            _mandant = mandant;
            _debitMandant = debitMandant;
            _creditMandant = creditMandant;
            _view = view;
            
            _clientParser = clientParser;
            _coaParser = coaParser;
            _partyParser = partyParser;
            _paytermParser = paytermParser;
            _vatParser = vatParser;

            _receivablesInvoiceParser = new ReceivablesInvoiceParser(CreateInvoiceParsingContext(_debitMandant));
            _payablesInvoiceParser = new PayablesInvoiceParser(CreateInvoiceParsingContext(_creditMandant));
            _paymentParser = new PaymentParser(bankAccountParser, _view);
        }


        /// <summary>
        /// Returns the values of the live dictionary, which stays empty until Parse has run.
        /// </summary>
        public IEnumerable<Model.Transactions.Transaction> GetTransactions()
        {
            
            return _transactionByNum.Values;
        }

        /// <summary>
        /// Invoices are parsed first because ParsePosting looks them up by fee number while it
        /// builds the postings.
        /// </summary>
        public void Parse(CancellationToken cancellationToken)
        {
            _receivablesInvoiceParser.Parse(cancellationToken);
            _payablesInvoiceParser.Parse(cancellationToken);

            ParseTransactions(cancellationToken);
        }

        private InvoiceParsingContext CreateInvoiceParsingContext(IAlibabaMandant mandant)
        {
            return new InvoiceParsingContext(mandant, _clientParser, _view,  _partyParser, _paytermParser, _vatParser);
        }

        private void ParseTransactions(CancellationToken cancellationToken)
        {
            foreach (var buchung in _mandant.GetBuchungs())
            {
                cancellationToken.ThrowIfCancellationRequested();

                var transactionType = TzTransactionType.Glgeneral;
                var num = buchung.BelegNr;
                if (!_transactionByNum.ContainsKey(num))
                {
                    // A null group character is replaced by a space, so the stored group string is
                    // never "\0".
                    var group = buchung.Gruppe == '\0' ? ' ' : buchung.Gruppe;
                    var docDate = buchung.Datum;
                    var userChange = buchung.LastUserChanged;
                    var transaction = new Model.Transactions.Transaction(num, (int)transactionType, group.ToString(), docDate, userChange, null);
                    _transactionByNum.Add(num, transaction);

                    // Collects the line indexes already consumed, either directly or as the VAT or
                    // cost-center partner of another line.
                    var processedIndexes = new HashSet<int>();
                    _postingByLine.Clear();
                    var index = 0;
                    //Loop postings
                    while (buchung.LoadByBelegNr(num, (short)index) == 0)
                    {
                        // Skips a line that was already consumed as the partner of an earlier
                        // line.
                        if (!processedIndexes.Contains(index))
                        {
                            _currentLine = index;
                            ParsePosting(buchung, transaction, processedIndexes);

                            processedIndexes.Add(index);
                        }

                        index++;
                    }

                    // ParsePosting sets Payment when a line's fee number matches an invoice and
                    // the line is not the first booking of that open item.
                    if (transaction.TransactionType == (int)TzTransactionType.Payment)
                    {
                        _paymentParser.Parse(transaction, cancellationToken);
                    }

                    if (transaction.TransactionType == (int) TzTransactionType.Glgeneral)
                    {
                        // A general entry becomes a BillEntry when exactly two postings are not
                        // discounts, at most one is a discount, and at most one carries a VAT
                        // rate. For example, Normal, Normal and PaymentDiscount with one VAT rate
                        // gives counts of 2, 1 and 1, so it is retyped; three normal postings keep
                        // the general type.
                        var billNotPostings = transaction.Postings.Count(x => x.PostingType != (int) TzPostingType.PaymentDiscount);
                        var postingsWithDiscount = transaction.Postings.Count(x => x.PostingType == (int)TzPostingType.PaymentDiscount);
                        var postingsWithDebet =
                            transaction.Postings.Count(x => x.Vat != null);
                        if (billNotPostings == 2 && postingsWithDiscount <= 1 && postingsWithDebet <= 1)
                        {
                            //Simple BillEntry
                            transaction.TransactionType = (int) TzTransactionType.BillEntry;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Builds one posting from the line currently loaded in buchung. It may consume the line
        /// named by its VAT index and recurse into the line named by its cost-center index.
        /// </summary>
        private void ParsePosting(IAlibabaBuchung buchung, Model.Transactions.Transaction transaction, HashSet<int> processedIndexes)
        {
            var accountCode = buchung.KontoNr;
            var contraAccountCode = buchung.GKontoNr;
            var costCenterCode = string.Empty;
            var vatCode = buchung.SteuerID;
            var vatAccountCode = string.Empty;
            var distCode = buchung.Code;
            var type = buchung.Typ;
            var typTranse = buchung.TypTrans;
            // TypTrans 1 or 2 marks the posting as an uncleared item.
            var unclearedItem = typTranse == 1 || typTranse == 2;

            var amount = buchung.Betrag;
            var fcAmount = buchung.BetragFW;
            var vatAmount = buchung.BetragSteuer;
            // The rate comes from the local and foreign amounts, and the foreign VAT amount is
            // derived from it. When the VAT amount is zero, the foreign VAT amount is forced to
            // zero.
            var rate = IxtaVik.TzFormat.CalcRate(amount, fcAmount);
            var vatFcAmount = IxtaVik.TzFormat.CalcFCAmount(vatAmount, rate);
            if (vatAmount == 0)
            {
                vatFcAmount = 0;
            }
            var isDebit = !buchung.IstHaben;
            var text = buchung.Text.Replace("\r\n"," ");

            var vatIndex = buchung.SteuerIndex;
            decimal vatPercent = 0.00M;
            var feeNumber = buchung.OPNr;
            Model.Transactions.Invoice invoice = null;

            // Once the transaction has become an OpPayment, every later posting in it starts as an
            // OpPayment posting.
            var postingType =
                transaction.TransactionType == (int) TzTransactionType.OpPayment
                ? TzPostingType.OpPayment 
                : TzPostingType.Normal;

            
            // Debtor-origin lines are looked up among receivables, and all others among payables.
            // A matching invoice changes the type only while the transaction is not yet an
            // OpPayment. The first open-item booking also attaches the transaction to the invoice
            // and sets the invoice date to the document date.
            if (!string.IsNullOrWhiteSpace(feeNumber))
            {
                InvoiceParser parser = buchung.Ursprung == (int)ESourceType.tzsrDebtor ? _receivablesInvoiceParser : _payablesInvoiceParser;
                invoice = parser.GetInvoiceByFeeNumber(feeNumber);
                if (invoice != null && transaction.TransactionType != (int)TzTransactionType.OpPayment)
                {
                    if (buchung.IstErsteBOP)
                    {
                        transaction.TransactionType = (int)TzTransactionType.OpPayment;
                        invoice.Transaction = transaction;
                        invoice.InvoiceDate = transaction.DocDate;
                        postingType = TzPostingType.OpPayment;
                    }
                    else
                    {
                        transaction.TransactionType = (int)TzTransactionType.Payment;
                        postingType = TzPostingType.Payment;
                    }
                }
            }

            switch (type)
            {
                // The account moves to the cost center and the contra account takes its place. For
                // example, KontoNr "A" and GKontoNr "B" give account "B", cost center "A" and an
                // empty contra account.
                case BuchungTypDebit:
                    postingType = TzPostingType.PaymentDiscount;
                    costCenterCode = accountCode;
                    accountCode = contraAccountCode;
                    contraAccountCode = "";
                    break;
                case BuchungTypNorm:
                    // The VAT index is one-based. If the partner line is still unprocessed, it is
                    // marked so the main loop skips it, and its KontoNr becomes the VAT account.
                    // If it was already processed, the VAT account stays empty.
                    if (vatIndex > 0)
                    {
                        vatIndex--;
                        
                        if (!processedIndexes.Contains(vatIndex))
                        {
                            processedIndexes.Add(vatIndex);
                            var parentIndex = _mandant.GetBuchung(transaction.DocNum, vatIndex);
                            vatAccountCode = parentIndex.KontoNr;
                        }
                    }
                    break;
                // A VAT line carries its whole amount as VAT at 100 percent, booked on its own
                // account.
                case BuchungTypVat:
                    vatAccountCode = accountCode;
                    vatAmount = amount;
                    vatFcAmount = fcAmount;
                    vatPercent = 100;
                    break;
                // These lines produce no posting, and the cost-center handling below is skipped.
                // The main loop still marks their index as processed.
                case BuchungTypRem:
                    return;
            }

            var discountRate = 100.00M;
            var propb = false;
            var posting = new Model.Transactions.Posting(text, (int)postingType, amount, fcAmount, rate, isDebit, vatPercent,
                discountRate, vatAmount, vatFcAmount, propb, distCode, unclearedItem);

            transaction.Postings.Add(posting);
            // Registered under its line index so a later cost-center reference can move it.
            _postingByLine[_currentLine] = posting;

            posting.Account = _coaParser.GetAccount(accountCode, true);
            posting.ContraAccount = _coaParser.GetAccount(contraAccountCode, true);
            posting.VatAccount = _coaParser.GetAccount(vatAccountCode, true);
            posting.CostCenter = _coaParser.GetCostCenter(costCenterCode);
            posting.Invoice = invoice;

            // The VatParser receives a linked item that carries the posting and the document date.
            // SetVatRate is only called when a rate is returned.
            if (!string.IsNullOrWhiteSpace(vatCode))
            {
                var vatRate = new Model.Transactions.PostingVatLinkedItem(posting, transaction.DocDate);
                var vat = _vatParser.GetVatRate(vatCode, vatRate);
                // einen Steuercode, den der Sesam-Mandant nicht führt, hat der VatParser gemeldet: die Buchung bleibt ohne MWST
                if (vat != null)
                    vatRate.SetVatRate(vat);

                // A 100 percent VAT posting should carry its VAT amount as its amount. If the
                // amount is zero and the rate has an account, the posting is rewritten to the VAT
                // amounts on that account, with a warning. Otherwise it is left unchanged and only
                // a warning is shown.
                if (vat != null && posting.VatPercent == 100.00M && posting.VatAmount != posting.Amount)
                {
                    if (posting.Amount == 0 && vat.Account != null)
                    {
                        _view.ShowWarning(TzLocalization.Localize("ID_SAGE_MIGRATOR"), string.Format(TzLocalization.Localize("ID_SAGE_100_VAT_POSTING_ACCOUNT_CHANGED"), transaction.DocNum, posting.Account.Code, vatCode, vat.Account.Code));
                        posting.Amount = posting.VatAmount;
                        posting.FcAmount = posting.VatFcAmount;
                        posting.Account = vat.Account;
                    }
                    else
                    {
                        _view.ShowWarning(TzLocalization.Localize("ID_SAGE_MIGRATOR"), string.Format(TzLocalization.Localize("ID_SAGE_AMOUNT_MUST_BE_EQUAL_100_VAT_POSTING_0BELEGNR_1AMOUNT_2VATAMOUNT"), transaction.DocNum, posting.Amount, posting.VatAmount));
                    }
                }
            }

            // The cost-center index is one-based. If the partner line was already processed, its
            // posting is moved to the end of the list and nothing new is created. Otherwise the
            // line is marked first, so a chain of references ends, and is then loaded and parsed
            // recursively.
            var kstIndex = buchung.KstIndex;
            if (kstIndex > 0)
            {
                kstIndex--;
                if (processedIndexes.Contains(kstIndex))
                {
                    Model.Transactions.Posting disPosting;
                    if (_postingByLine.TryGetValue(kstIndex, out disPosting))
                    {
                        transaction.Postings.Remove(disPosting);
                        transaction.Postings.Add(disPosting);
                    }
                    return;
                }

                processedIndexes.Add(kstIndex);

                var newBuchung = _mandant.GetBuchung(transaction.DocNum, kstIndex);
                _currentLine = kstIndex;
                ParsePosting(newBuchung, transaction, processedIndexes);

            }
        }

        /// <summary>
        /// Combines both invoice sets. Union also drops any invoice that appears in both.
        /// </summary>
        public IEnumerable<Model.Transactions.Invoice> GetInvoices()
        {
            var receivablesInvoice = _receivablesInvoiceParser.GetInvoices(true);
            var payablesInvoice = _payablesInvoiceParser.GetInvoices(true);

            return receivablesInvoice.Union(payablesInvoice);
        }

        /// <summary>
        /// Returns the payments that PaymentParser collected from the transactions typed as Payment
        /// during Parse.
        /// </summary>
        public IEnumerable<Model.Transactions.Payment> GetPayment()
        {
            return _paymentParser.GetPayments();
        }

        /// <summary>
        /// Payment runs also come from PaymentParser and are filled only after Parse has run.
        /// </summary>
        public IEnumerable<Model.Transactions.PaymentRun> GetPaymentRuns()
        {
            return _paymentParser.GetPaymentRuns();
        }
    }
}
