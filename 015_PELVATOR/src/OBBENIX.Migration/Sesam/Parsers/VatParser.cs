/*
 * Turns the mandant's tax records into VAT rates keyed by tax code and records which rate each
 * booked item used, so the rates can later be swapped for the ones valid in each VAT period. Parse
 * builds the table and clears earlier usage. GetVatRate is called per item afterwards and logs
 * every hit. GetVatPeriods then spans the recorded usage, asks the period factory for periods and
 * re-points each item to its period's rate. Unknown codes and unresolved accounts are reported to
 * the view as warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class VatParser : IVatParser, ISesamDataParser
    {
        private readonly IAlibabaMandant _mandant;
        private readonly IView _view;
        private readonly IParsingVatPeriodFactory _parsingVatPeriodFactory;
        private ICoaParser _coaParser;
        /// <summary>
        /// Holds one entry per successful GetVatRate call, so an item looked up twice appears
        /// twice.
        /// </summary>
        private readonly List<UsedVatRate> _usedVatRates = new List<UsedVatRate>();
        private readonly IDictionary<string, VatRate> _vatRates = new Dictionary<string, VatRate>(StringComparer.OrdinalIgnoreCase);

        public VatParser(IAlibabaMandant mandant, IView view, ICoaParser coaParser, IParsingVatPeriodFactory parsingVatPeriodFactory)
        {
            _mandant = mandant;
            _view = view;
            _parsingVatPeriodFactory = parsingVatPeriodFactory;
            _coaParser = coaParser;
        }

        public VatRate GetVatRate(string vatCode, IVatLinkedItem item)
        {
            // Empty codes return null without a warning and are not recorded.
            if (vatCode.IsEmpty())
            {
                return null;
            }

            if (_vatRates.TryGetValue(vatCode, out var vatRate))
            {
                _usedVatRates.Add(new UsedVatRate(vatRate, item));
                return vatRate;
            }

            // Unknown codes are reported but not recorded, so GetVatPeriods never touches their
            // items.
            _view.ShowWarning("VatParser", string.Format(TzLocalization.Localize("ID_SAGE_VAT_CODE_NOT_FOUND"), vatCode));

            return null;
        }

        public IReadOnlyList<VatPeriod> GetVatPeriods(CancellationToken cancellationToken)
        {
            // The mandant's date range is widened in both directions so that every used item's
            // date falls inside it.
            var dateFrom = _mandant.DatumAnfang;
            var dateTo = _mandant.DatumEnde;
            foreach (var item in _usedVatRates)
            {
                var invoice = item.VatLinkedItem;
                if (dateFrom > invoice.Date)
                {
                    dateFrom = invoice.Date;
                }

                if (dateTo < invoice.Date)
                {
                    dateTo = invoice.Date;
                }
            }

            var dateRange = new DateRange(dateFrom, dateTo);
            var parsingDates = _parsingVatPeriodFactory.CreateParsingPeriods(_usedVatRates, dateRange, _coaParser, cancellationToken);
            foreach (var usedVatRate in _usedVatRates)
            {
                var vatRate = usedVatRate.VatRate;
                var linkedItem = usedVatRate.VatLinkedItem;

                // SingleOrDefault throws if two periods contain the date. If no period contains
                // it, or that period has no rate for the code, the item keeps the rate it was
                // given.
                var parsingDate = parsingDates.SingleOrDefault(rd => rd.DateRange.Contains(linkedItem.Date));
                var newVatRate = parsingDate?.GetVatRateByCode(vatRate.Vat.Code);
                if (newVatRate != null)
                {
                    linkedItem.SetVatRate(newVatRate);
                }
            }

            return parsingDates.Select(p => p.VatPeriod).ToList();
        }

        public void Parse(CancellationToken cancellationToken)
        {
            _usedVatRates.Clear();
            _vatRates.Clear();
            var sesamVatRates = _mandant.GetSteuers();
            foreach (var sesamVatRate in sesamVatRates)
            {
                var accountCode = sesamVatRate.Konto;
                var vatCode = sesamVatRate.SteuerID;
                // Prozent is read as a fraction, so 0.077 becomes 7.7.
                var percent = 100m * (decimal)sesamVatRate.Prozent;
                var computeIncrementally = !sesamVatRate.IstEingabeNetto;

                var factor = (decimal)sesamVatRate.Quote;
                // A zero quote is taken as 100, and a quote of 0.5 becomes 50.
                factor = factor != decimal.Zero ? factor * 100m : 100m;

                var vat = new Vat(
                    vatCode,
                    vatCode,
                    computeIncrementally);

                var account = _coaParser.GetAccount(accountCode, false);
                // A missing account only produces a warning; the rate is still created with a null
                // account.
                if (account == null)
                {
                    _view.ShowWarning("VatParser", string.Format(TzLocalization.Localize("ID_SAGE_VAT_ACC_NOT_FOUND"), vatCode, accountCode));
                }
                var vatRate = new VatRate(
                    percent,
                    factor,
                    false,
                    vat,
                    account
                    );
                // Add throws on a second record whose code matches an earlier one, ignoring case.
                _vatRates.Add(vatCode, vatRate);
            }
        }
    }
}
