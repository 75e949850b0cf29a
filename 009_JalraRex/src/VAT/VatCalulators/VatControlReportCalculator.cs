/*
 * Builds the VAT control report from postings sorted by date. Each posting is totalled per VAT
 * code and then per account-and-rate pair, with its input-tax flag read from the period collection
 * at the posting date. The report carries the postings re-sorted by VAT code, account code and
 * date, plus one details entry per VAT code with its account totals sorted by account code.
 */
using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public class VatControlReportCalculator : IVatControlReportCalculator
    {
        private readonly IVatPeriodsCollection _periodsCollection;
        private readonly IVatPostingSource _postingSource;

        public VatControlReportCalculator(IVatPeriodsCollection periodsCollection, IVatPostingSource postingSource)
        {
            _periodsCollection = periodsCollection;
            _postingSource = postingSource;
        }

        public VatControlReport Calculate(IEnumerable<Vat> vats, DateRange dateRange)
        {
            // The date ordering is deferred and runs each time postings is enumerated, which
            // happens twice: once for the totals and once for the report array.
            var postings = _postingSource.GetVatPostings(vats, dateRange)
                .OrderBy(p => p.Date);

            var vatAccountAmounts = GetVatAccountAmounts(postings);
            var vatAmountDetailses = new List<VatAmountDetails>();

            foreach (var pair in vatAccountAmounts)
            {
                var vat = pair.Key;
                var accountVatAmounts = pair.Value.Values;
                // Only the totals are kept; the account-and-rate keys are dropped here.
                vatAmountDetailses.Add(new VatAmountDetails(vat, accountVatAmounts.OrderBy(a => a.Account.Code).ToList()));
            }

            return new VatControlReport(
                postings.OrderBy(p => p.Vat.Code).ThenBy(p => p.Account.Code).ThenBy(p => p.Date).ToArray(),
                vatAmountDetailses.OrderBy(v => v.Vat.Code).ToArray());
        }

        private Dictionary<Vat, IDictionary<AccountWithRate, AccountVatAmount>> GetVatAccountAmounts(IOrderedEnumerable<Posting> postings)
        {
            var vatAccountAmounts = new Dictionary<Vat, IDictionary<AccountWithRate, AccountVatAmount>>();
            foreach (var posting in postings)
            {
                var key = new AccountWithRate(posting.Account, posting.Amount.Rate);
                if (!vatAccountAmounts.TryGetValue(posting.Vat, out var accountVatAmounts))
                {
                    accountVatAmounts = new Dictionary<AccountWithRate, AccountVatAmount>();
                    vatAccountAmounts[posting.Vat] = accountVatAmounts;
                }

                if (!accountVatAmounts.TryGetValue(key, out var accountVatAmount))
                {
                    // A new total takes the currency and exchange rate of the first posting seen
                    // for its key, which is the earliest by date because the input is sorted.
                    accountVatAmount = new AccountVatAmount(posting.Account, posting.Currency, posting.ExchangeRate);
                    accountVatAmounts[key] = accountVatAmount;
                }

                // The rate is looked up at each posting's own date, so postings of one VAT code
                // that fall in different periods are checked against each period's rate.
                var vatRate = _periodsCollection.GetVatRate(posting.Date, posting.Vat);
                accountVatAmount.AddPosting(posting, vatRate.IsInputTax);
            }
            return vatAccountAmounts;
        }

        private class AccountWithRate : Obbenix.Core.Domain.Shared.ValueObjects.ValueObject
        {
            public AccountWithRate(Account account, Rate rate)
            {
                Account = account;
                Rate = rate;
            }

            public Account Account { get; }
            public Rate Rate { get; }
        }
    }
}
