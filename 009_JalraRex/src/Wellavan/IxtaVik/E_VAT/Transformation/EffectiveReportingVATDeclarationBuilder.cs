/*
 * Builds the effective-reporting method of a VAT declaration from VAT groups keyed by numeric
 * code. OnFillDeclaration maps code ranges to per-rate entries and single codes to the opted and
 * input-tax amounts. OnGetPayableTax offsets tax-bearing groups against input-tax groups and
 * rounds the result through GetSwissRoundedAmount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public class EffectiveReportingVATDeclarationBuilder : VATDeclarationBuilder<EffectiveReportingVATDeclaration>
    {
        protected override void OnFillDeclaration(EffectiveReportingVATDeclaration declaration, IEnumerable<VatGroup> groups)
        {
            declaration.EffectiveReportingMethod.Opted = GetAmount(groups, 205);

            // Creates one entry per group coded 300 to 379, with the rounded net amount as
            // turnover. This range includes 320 to 329, which OnGetPayableTax leaves out.
            declaration.EffectiveReportingMethod.SuppliesPerTaxRate = groups.Where(g => g.Code >= 300 && g.Code <= 379)
                .Select(g => new TurnoverTaxRate
                {
                    TaxRate = g.Rate,
                    Turnover = GetRoundedAmount(g.NetAmount)
                })
                .ToArray();
            // Turnover is worked back from the tax amount: Amount 81 at Rate 8.1 gives 81 * 100 /
            // 8.1 = 1000. A zero rate yields 0 instead of a decimal division by zero.
            declaration.EffectiveReportingMethod.AcquisitionTax = groups.Where(g => g.Code >= 380 && g.Code <= 389)
                .Select(g => new TurnoverTaxRate
                {
                    TaxRate = g.Rate,
                    Turnover = g.Rate == 0 ? 0 : GetRoundedAmount(g.Amount * 100 / g.Rate)
                })
                .ToArray();

            // Codes 400, 405 and 410 are negated, while 415 and 420 keep their sign.
            declaration.EffectiveReportingMethod.InputTaxMaterialAndServices = -GetAmount(groups, 400, false);
            declaration.EffectiveReportingMethod.InputTaxInvestments = -GetAmount(groups, 405, false);
            declaration.EffectiveReportingMethod.SubsequentInputTaxDeduction = -GetAmount(groups, 410, false);
            declaration.EffectiveReportingMethod.InputTaxCorrections = GetAmount(groups, 415, false);
            declaration.EffectiveReportingMethod.InputTaxReductions = GetAmount(groups, 420, false);
        }

        protected override decimal OnGetPayableTax(IVatSource source)
        {
            // Sum(300, 319) + Sum(330 , 389) - Sum(400, 420)
            decimal a = GetAmount(source.Groups, g => IncludedByCode(g.Code), false);
            var lst = new List<int>() { 400, 405, 410, 415, 420 };
            // b is the negated sum of the five exact codes, so a - b adds their raw amounts. For
            // example, a = 1000 with input amounts summing to -300 gives b = 300 and a result of
            // 700.
            decimal b = -GetAmount(source.Groups, g => lst.Contains(g.Code), false);

            return GetSwissRoundedAmount(source, a - b);
        }

        /// <summary>
        /// Prüft ob der Gruppen-Code eines VAT-Codes in der Referenz des Moduls (MWST-Abrechnungen) enthalten ist
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool IncludedByCode(int code)
        {
            // && binds tighter than ||, which gives two closed ranges: 315 and 335 pass, while 325
            // and 390 do not.
            return code >= 300 && code <= 319 || code >= 330 && code <= 389;
        }
    }
}
