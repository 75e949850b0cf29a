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
            using (TzQuery query = new TzQuery(null, TzCommand.CMD_MD_VATPERIOD_GET))
            {
                DataTable clientTable = query.DS.Tables.Add("Client");
                clientTable.Columns.Add("clientGuid", typeof(Guid));
                DataRow row = clientTable.NewRow();
                row["clientGuid"] = templateClientGuid;
                clientTable.Rows.Add(row);

                using (var result = _manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.tzcmdNoError)
                    {
                        IDictionary<string, Vat> vatDictionary;
                        IDictionary<int, List<TemplateVatRate>> vatRatesDict =
                            GetVatRatesDictionary(new TzDataTable(result.DS.Tables["Vat"]), out vatDictionary);

                        IDictionary<int, List<VatGroup>> vatGroupsDict =
                            GetVatGroupDictionary(new TzDataTable(result.DS.Tables["VATGroupDetail"]), vatDictionary);

                        return result.DS.Tables["VatPeriod"].AsEnumerable()
                            .Select(p => new TemplateVatPeriod(
                                dateFrom: p.GetSafeValue<DateTime>(TzVATPeriodFilter.VATPeriodDateFrom),
                                vatRates: vatRatesDict[p.GetSafeValue<int>(TzVATPeriodFilter.VATPeriodFID)],
                                vatGroups: vatGroupsDict[p.GetSafeValue<int>(TzVATPeriodFilter.VATPeriodFID)]));
                    }
                    else
                    {
                        return Enumerable.Empty<TemplateVatPeriod>();
                    }
                }
            }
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

                VatGroup vatGroup = vatGroups.SingleOrDefault(g => g.Code == vatGroupCode);
                if (vatGroup == null)
                {
                    vatGroup = new VatGroup(code: vatGroupCode, vats: null);
                    vatGroups.Add(vatGroup);
                }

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
                string vatCode = item[TzVATFilter.VATCode].StringValue;

                if (!vatDictionary.TryGetValue(vatCode, out Vat vat))
                {
                    vat = new Vat(
                        code: vatCode,
                        description: item[TzVATFilter.VATText].StringValue,
                        isInclusive: item[TzVATFilter.IsInclusive].BooleanValue);

                    vatDictionary[vatCode] = vat;
                }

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
