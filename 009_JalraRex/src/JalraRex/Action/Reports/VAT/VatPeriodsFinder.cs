/*
 * Loads all VAT periods of one client, each paired with its VAT rates and VAT groups.
 * GetVatPeriods first selects the period rows and then calls GetVatRates. Next it calls
 * GetVatGroups, which fills in each group member's rate from those per-period rate lists. Finally
 * it matches rates and groups to each period row by period id. All three queries run through the
 * single TzDBManager passed to the constructor, each switching its table and column flags before
 * selecting.
 */
using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT
{
    public class VatPeriodsFinder : IVatPeriodFinder
    {
        /// <summary>
        /// All three queries change its Table, SelFlt, FrnFlt and Criteria in place, so they must
        /// run one after another.
        /// </summary>
        private readonly TzDBManager _dbm;
        private readonly int _clientID;

        public VatPeriodsFinder(TzDBManager dbm, int clientID)
        {
            _dbm = dbm;
            _clientID = clientID;
        }

        public IReadOnlyCollection<VatPeriod> GetVatPeriods()
        {
            var periods = new List<VatPeriod>();
            
            _dbm.Table = TzTable.VAT_PERIOD;

            // Unlike the other two queries, these columns are OR-ed onto the manager's existing
            // flags instead of starting from Empty.
            _dbm.SelFlt = _dbm.SelFlt | TzVATPeriodFilter.VATP_DATE_UNTIL | TzVATPeriodFilter.VATP_ID;
            _dbm.Criteria.Add(TzVATPeriodFilter.VATP_CLIENT_ID, TzSQLOperator.Equal, _clientID, true);

            _dbm.dbSelect(out TzDataTable dtPeriods)
                .ThrowExceptionIfError();

            // Rates are loaded before groups because GetVatGroups looks up each member's rate in
            // this map.
            var allRates = GetVatRates();
            var allGroups = GetVatGroups(allRates);

            foreach (var drPeriod in dtPeriods.Rows)
            {
                // A period with no rate or group rows still appears, with empty lists.
                if (!allRates.TryGetValue(drPeriod.ID, out var rates))
                {
                    rates = new List<VatRate>();
                }

                if (!allGroups.TryGetValue(drPeriod.ID, out var groups))
                {
                    groups = new List<VatGroup>();
                }

                periods.Add(new VatPeriod(drPeriod[TzVATPeriodFilter.VATP_DATE_UNTIL].DateValue,
                                          groups,
                                          rates));
            }

            
            
            return periods;
        }

        /// <summary>
        /// Groups rate rows by period id, keeping row order; rows (period 3, VAT 1), (period 3, VAT
        /// 2), (period 5, VAT 1) give {3: [1, 2], 5: [1]}.
        /// </summary>
        private IDictionary<int, List<VatRate>> GetVatRates()
        {
            var allRates = new Dictionary<int, List<VatRate>>();

            _dbm.Table = TzTable.VAT_RATE;

            _dbm.SelFlt = _dbm.SelFlt.Empty |
                    TzVATRateFilter.VATR_VAT_ID |
                    TzVATRateFilter.VATR_VATPERIOD_ID |
                    TzVATRateFilter.VAT_ISINPUT |
                    TzVATRateFilter.VAT_RATE |
                    TzVATRateFilter.VAT_OTHER;

            _dbm.FrnFlt = _dbm.FrnFlt.Empty | TzVATRateFrnFilter.VATR_VATNAME;
            _dbm.Criteria.Add(TzVATRateFrnFilter.VATP_CLIENT_ID, TzSQLOperator.Equal, _clientID, true);

            _dbm.dbSelect(out TzDataTable dtVatRate)
                .ThrowExceptionIfError();


            foreach (var drRate in dtVatRate.Rows)
            {
                if (!allRates.TryGetValue(drRate[TzVATRateFilter.VATR_VATPERIOD_ID].IntValue, out var rates))
                {
                    rates = new List<VatRate>();
                    allRates.Add(drRate[TzVATRateFilter.VATR_VATPERIOD_ID].IntValue, rates);
                }
                
                rates.Add(new VatRate(new Vat(drRate[TzVATRateFilter.VATR_VAT_ID].IntValue,
                                              drRate[TzVATRateFrnFilter.VATR_VATNAME].StringTrimValue),
                                     new Rate(drRate[TzVATRateFilter.VAT_RATE].DecimalValue,
                                              drRate[TzVATRateFilter.VAT_OTHER].DecimalValue),
                                     drRate[TzVATRateFilter.VAT_ISINPUT].BooleanValue));

            }

            return allRates;
        }

        /// <summary>
        /// Takes the period of the first remaining detail row, processes all rows of that period
        /// and removes them, then repeats; removing the rows is what ends the loop. Within a
        /// period, rows are grouped by their trimmed key: rows (A, VAT 1), (A, VAT 2), (B, VAT 1)
        /// give group A with VATs 1 and 2 and group B with VAT 1.
        /// </summary>
        private IDictionary<int, List<VatGroup>> GetVatGroups(IDictionary<int, List<VatRate>> allRates)
        {
            var allGroups = new Dictionary<int, List<VatGroup>>();
            _dbm.Table = TzTable.VAT_GROUP;

            _dbm.SelFlt = _dbm.SelFlt.Empty | TzVATGroupDetailFilter.VGE_VAT_ID;

            _dbm.FrnFlt = _dbm.FrnFlt.Empty |
                           TzVATGroupDetailFrnFilter.VGD_KEY |
                           TzVATGroupDetailFrnFilter.CLIENT_NAME |
                           TzVATGroupDetailFrnFilter.VATP_PERIOD_ID |
                           TzVATGroupDetailFrnFilter.VGD_VAT_NAME;

            _dbm.Criteria.Add(TzVATGroupDetailFrnFilter.VATP_CLIENT_ID, TzSQLOperator.Equal, _clientID, true);

            _dbm.dbSelect(out TzDataTable dtVatGroupDetail)
                .ThrowExceptionIfError();

            while (dtVatGroupDetail.Rows.Count > 0)
            {
                var periodId = dtVatGroupDetail.Rows[0][TzVATGroupDetailFrnFilter.VATP_PERIOD_ID].IntValue;
                if (!allRates.TryGetValue(periodId, out var rates))
                {
                    rates = new List<VatRate>();
                }

                // Copied with ToList so that rows can be removed from the table while this list is
                // iterated.
                var vatGroupDetail = dtVatGroupDetail.Rows.Where(dr => dr[TzVATGroupDetailFrnFilter.VATP_PERIOD_ID].IntValue == periodId).ToList();
                var dictGroups = new Dictionary<string, List<VatRate>>();
                foreach (var dr in vatGroupDetail)
                {
                    var key = dr[TzVATGroupDetailFrnFilter.VGD_KEY].StringTrimValue;
                    if (!dictGroups.TryGetValue(key, out var assignedRates))
                    {
                        assignedRates = new List<VatRate>();
                        dictGroups[key] = assignedRates;
                    }

                    // SingleOrDefault throws if the period has two rates for the same VAT id; if
                    // there is none, the member gets Rate.Empty and is not marked as input tax.
                    var rate = rates.Where(r => r.Vat.Id == dr[TzVATGroupDetailFilter.VGE_VAT_ID].IntValue).SingleOrDefault();

                    assignedRates.Add(new VatRate(new Vat(dr[TzVATGroupDetailFilter.VGE_VAT_ID].IntValue,
                                                          dr[TzVATGroupDetailFrnFilter.VGD_VAT_NAME].StringTrimValue),
                                                  rate?.Rate ?? Rate.Empty,
                                                  rate?.IsInputTax ?? false));
                    dtVatGroupDetail.Rows.Remove(dr);
                }

                // Set once per period, since this pass consumes every row of periodId.
                allGroups[periodId] = dictGroups.Select(kv => new VatGroup(kv.Key, kv.Value)).ToList();
            }

            return allGroups;
        }
    }
}
