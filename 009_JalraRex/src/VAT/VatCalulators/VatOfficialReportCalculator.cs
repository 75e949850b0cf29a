/*
 * Computes the official VAT report by summing converted posting amounts into VAT groups and,
 * optionally, subtracting the groups of previously saved reports. Groups valid at the range start
 * are seeded first. Each posting then adds its amount to every group that the period collection
 * assigns to its date and VAT code, and any group not yet seeded is created on first use. Saved
 * reports are deducted group by group, and any mismatches found on the way are reported through a
 * single warning string on the result.
 */
using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public class VatOfficialReportCalculator : IVatOfficialReportCalculator
    {
        private readonly IVatPeriodsCollection _periodsCollection;
        private readonly IVatPostingSource _postingSource;
        private readonly ICurrencyConverter _currencyConverter;

        private IVatOffcialSavedReportSource _vatOffcialSavedReportSource;

        public VatOfficialReportCalculator(
            IVatPeriodsCollection periodsCollection,
            IVatPostingSource postingSource,
            ICurrencyConverter currencyConverter,
            IVatOffcialSavedReportSource vatOffcialSavedReportSource)
        {
            _periodsCollection = periodsCollection;
            _postingSource = postingSource;
            _currencyConverter = currencyConverter;
            _vatOffcialSavedReportSource = vatOffcialSavedReportSource;
        }

        public VatOfficialReport Calculate(IEnumerable<Vat> vats, DateRange dateRange, Currency currency, bool deductPreviosReports)
        {
            // Seeded from the groups valid on the start date and keyed by group code, so a group
            // with no postings still appears in the report.
            var groupAmounts = _periodsCollection.GetVatGroups(dateRange.DateFrom)
                .ToDictionary(g => g.Code, g => new VatGroupAmount(g));

            var vatPostings = _postingSource.GetVatPostings(vats, dateRange);
            foreach (var posting in vatPostings)
            {
                var vatGroups = _periodsCollection.GetVatGroups(posting.Date, posting.Vat);

                // A posting that belongs to several groups is converted and added to each of them,
                // so its amount counts once per group.
                foreach (var vatGroup in vatGroups)
                {
                    if (!groupAmounts.TryGetValue(vatGroup.Code, out var groupAmount))
                    {
                        groupAmount = new VatGroupAmount(vatGroup);
                        groupAmounts[vatGroup.Code] = groupAmount;
                    }

                    // Conversion uses the posting's own date, not the range start.
                    var amount = _currencyConverter.Convert(posting.Amount, currency, posting.Date);

                    groupAmount.AddAmount(amount, posting.IsDebit);
                }
            }

            IReadOnlyCollection<VatOfficialReport> savedReports = _vatOffcialSavedReportSource.Get();
            string warning = null;
            if (deductPreviosReports)
            {
                foreach (var savedReport in savedReports)
                {
                    // A blank saved currency skips this check. On a mismatch the deduction still
                    // goes ahead, and each later message replaces the earlier one in warning.
                    if (!string.IsNullOrEmpty(savedReport.Currency.Code) && savedReport.Currency.Code != currency.Code)
                    {
                        warning = $"Saved period currency {savedReport.Currency.Code} is not equal to current currency {currency.Code}";
                    }

                    foreach (var groupAmount in savedReport.GroupAmounts)
                    {
                        // Saved groups with a zero gross amount are skipped, so they neither
                        // deduct nor warn when absent from the current groups.
                        if (groupAmount.Amount.GetGrossAmount() != 0)
                        {
                            var currentRateGroupAmount = groupAmounts.Values
                                .SingleOrDefault(ga => ga.VatGroup.Code == groupAmount.VatGroup.Code);
                            if (currentRateGroupAmount == null)
                            {
                                warning = $"Group {groupAmount.VatGroup.Code} with value {groupAmount.Amount.VatAmount} does not exist in current period";
                            }
                            else
                            {
                                currentRateGroupAmount.DeductAmount(groupAmount.Amount);
                            }
                        }
                    }
                }
            }
            

            return new VatOfficialReport(currency, groupAmounts.Values.ToArray(), warning);
        }
    }
}
