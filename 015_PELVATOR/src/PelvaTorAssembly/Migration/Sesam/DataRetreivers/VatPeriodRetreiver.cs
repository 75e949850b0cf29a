/*
 * Loads a template client's VAT periods, each with its VAT rates and VAT groups, through the query
 * manager. GetData sends one command keyed by the client GUID. It turns the returned Vat table
 * into per-period rate lists plus a code-to-Vat lookup, and uses that lookup to build per-period
 * groups from VATGroupDetail. Each VatPeriod row is then matched to both dictionaries by its
 * vatPeriodID. Rates must be read before groups, because group rows resolve their VAT codes
 * through the lookup that the rate pass fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.DataRetreivers
{
    public class VatPeriodRetreiver : ModelDataBaseRetreiver<TemplateVatPeriod>
    {
        public VatPeriodRetreiver(IQueryManager manager) : base(manager)
        {
        }

        public override IEnumerable<TemplateVatPeriod> GetData(Guid templateClientGuid)
        {
            // MWST-Perioden, -Codes und -Gruppen eines Mandanten nach seiner GUID (Tabellen VatPeriod, VATGroupDetail, Vat;
            // Server: OnMDVat.bllGetByClientID); CMD_MD_VATPERIOD_GET liefert nur die Perioden des offenen Mandanten
            using (TzQuery query = new TzQuery(null, TzCommand.CMD_MD_VATCODES_BY_CLIENTFID_GET))
            {
                // The client GUID reaches the command as a one-row table named Client with a
                // single clientGuid column.
                DataTable clientTable = query.DS.Tables.Add("Client");
                clientTable.Columns.Add("clientGuid", typeof(Guid));
                DataRow row = clientTable.NewRow();
                row["clientGuid"] = templateClientGuid;
                clientTable.Rows.Add(row);

                using (var result = _manager.ProcessQuery(query))
                {
                    // Any error result yields an empty sequence instead of an exception.
                    if (result.Result == TzCommandError.tzcmdNoError)
                    {
                        IDictionary<string, Vat> vatDictionary;
                        IDictionary<int, List<TemplateVatRate>> vatRatesDict =
                            GetVatRatesDictionary(new TzDataTable(result.DS.Tables["Vat"]), out vatDictionary);

                        IDictionary<int, List<VatGroup>> vatGroupsDict =
                            GetVatGroupDictionary(new TzDataTable(result.DS.Tables["VATGroupDetail"]), vatDictionary);

                        // Spalten beim Namen: der Name eines Filterwerts mit Aliasnamen ist unter Mono oft ein Alias
                        return result.DS.Tables["VatPeriod"].AsEnumerable()
                            .Select(p => new TemplateVatPeriod(
                                dateFrom: p.GetSafeValue<DateTime>("dateFrom"),
                                vatRates: GetOrEmpty(vatRatesDict, p.GetSafeValue<int>("vatPeriodID")),
                                vatGroups: GetOrEmpty(vatGroupsDict, p.GetSafeValue<int>("vatPeriodID"))));
                    }
                    else
                    {
                        return Enumerable.Empty<TemplateVatPeriod>();
                    }
                }
            }
        }

        /// <summary>Sätze bzw. Gruppen einer Periode; eine Periode ohne MWST-Codes oder Gruppen hat keine</summary>
        private static List<T> GetOrEmpty<T>(IDictionary<int, List<T>> dictionary, int vatPeriodID)
        {
            // A missing period gets a new empty list on every call, while a found period gets the
            // same list instance that is stored in the dictionary.
            return dictionary.TryGetValue(vatPeriodID, out List<T> list) ? list : new List<T>();
        }

        private IDictionary<int, List<VatGroup>> GetVatGroupDictionary(TzDataTable dtVATGroupDetail, IDictionary<string, Vat> vatDictionary)
        {
            Dictionary<int, List<VatGroup>> dic = new Dictionary<int, List<VatGroup>>();

            foreach (TzDataRow item in dtVATGroupDetail.Rows)
            {
                int vatPeriodFID = item[TzVATGroupDetailFrnFilter.VATGroupDetailVATPeriodFID].IntValue;
                string vatGroupCode = item[TzVATGroupDetailFrnFilter.VATGroupDetailVATGroup].StringTrimValue;
                string vatRateCode = item[TzVATGroupDetailFrnFilter.VATGroupDetailVATFID].StringTrimValue;

                if (!dic.TryGetValue(vatPeriodFID, out List<VatGroup> vatGroups))
                {
                    vatGroups = new List<VatGroup>();
                    dic[vatPeriodFID] = vatGroups;
                }

                // A group is added only when no group with that code exists, so each code appears
                // at most once per period and SingleOrDefault never sees duplicates. Example: rows
                // (period 1, G, N1) and (1, G, R) give period 1 a single group G holding N1 and R.
                VatGroup vatGroup = vatGroups.SingleOrDefault(g => g.Code == vatGroupCode);
                if (vatGroup == null)
                {
                    vatGroup = new VatGroup(code: vatGroupCode, vats: null);
                    vatGroups.Add(vatGroup);
                }

                // A VAT code that has no row in the Vat table makes this indexer throw
                // KeyNotFoundException.
                vatGroup.Vats.Add(vatDictionary[vatRateCode]);
            }

            return dic;
        }

        private IDictionary<int, List<TemplateVatRate>> GetVatRatesDictionary(TzDataTable dtVat, out IDictionary<string, Vat> vatDictionary)
        {
            vatDictionary = new Dictionary<string, Vat>();
            Dictionary<int, List<TemplateVatRate>> dic = new Dictionary<int, List<TemplateVatRate>>();

            foreach (TzDataRow item in dtVat.Rows)
            {
                // Codes are trimmed here and in the group pass, so padded values from both tables
                // map to the same key.
                string vatCode = item[TzVATFilter.VATCode].StringTrimValue;

                // One Vat object per code is shared across periods: the first row for a code sets
                // its description and inclusive flag, and later rows with that code reuse the same
                // instance.
                if (!vatDictionary.TryGetValue(vatCode, out Vat vat))
                {
                    vat = new Vat(
                        code: vatCode,
                        description: item[TzVATFilter.VATText].StringValue,
                        isInclusive: item[TzVATFilter.IsInclusive].BooleanValue);

                    vatDictionary[vatCode] = vat;
                }

                // Every row still adds one rate to its own period. Example: rows N1/period 1,
                // N1/period 2 and R/period 1 give two Vats and rate lists {1: [N1, R], 2: [N1]}.
                int vatPeriodFID = item[TzVATFrnFilter.VATVATPeriodFID].IntValue;

                if (!dic.TryGetValue(vatPeriodFID, out List<TemplateVatRate> rateList))
                {
                    rateList = new List<TemplateVatRate>();
                    dic[vatPeriodFID] = rateList;
                }

                rateList.Add(new TemplateVatRate(
                    // Satz, Quote, Vorsteuer und Konto der Periode (Modell Model/Vats/TemplateVatRate.cs)
                    rate: item[TzVATFrnFilter.VATRate].DecimalValue,
                    quota: item[TzVATFrnFilter.Quote].DecimalValue,
                    isInputTax: item[TzVATFrnFilter.IsInputTax].BooleanValue,
                    vat: vat,
                    accountCode: item[TzVATFrnFilter.accountCode].StringTrimValue));
            }

            return dic;
        }
    }
}
