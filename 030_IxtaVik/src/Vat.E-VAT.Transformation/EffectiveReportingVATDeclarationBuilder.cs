/*
 * Fills the effective reporting section of a VAT declaration from source groups chosen by numeric
 * Code ranges, and computes the tax payable. It overrides two hooks of VATDeclarationBuilder and
 * uses that class's GetAmount and rounding helpers. OnFillDeclaration expects
 * EffectiveReportingMethod to be created already, since it only sets that object's properties.
 */
using System.Collections.Generic;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public class EffectiveReportingVATDeclarationBuilder : VATDeclarationBuilder<EffectiveReportingVATDeclaration>
    {
        protected override void OnFillDeclaration(EffectiveReportingVATDeclaration declaration, IVatSource source)
        {
            declaration.EffectiveReportingMethod.Opted = GetAmount(source.Groups, 205, true);

            // Each group coded 300–379 becomes one entry holding its rate and rounded net amount.
            declaration.EffectiveReportingMethod.SuppliesPerTaxRate = source.Groups
                .Where(g => g.Code >= 300 && g.Code <= 379)
                .Select(g => new TurnoverTaxRate
                {
                    TaxRate = g.Rate,
                    Turnover = GetRoundedAmount(g.NetAmount)
                })
                .ToArray();

            // Turnover is worked back from the amount summed over all groups with the same code:
            // an amount of 77 at rate 7.7 gives 1000. A zero rate yields 0 rather than a division
            // by zero.
            declaration.EffectiveReportingMethod.AcquisitionTax = source.Groups
                .Where(g => g.Code >= 380 && g.Code <= 389)
                .Select(g => new TurnoverTaxRate
                {
                    TaxRate = g.Rate,
                    Turnover = (g.Rate == 0) ? 0 : GetRoundedAmount(GetAmount(source.Groups, x => x.Code == g.Code, false) * 100 / g.Rate)
                })
                .ToArray();


            // Codes 400, 405 and 410 are negated, while 415 and 420 keep their sign.
            declaration.EffectiveReportingMethod.InputTaxMaterialAndServices = -GetAmount(source.Groups, 400, false);
            declaration.EffectiveReportingMethod.InputTaxInvestments = -GetAmount(source.Groups, 405, false);

            declaration.EffectiveReportingMethod.SubsequentInputTaxDeduction = -GetAmount(source.Groups, 410, false);
            declaration.EffectiveReportingMethod.InputTaxCorrections = GetAmount(source.Groups, 415, false);
            declaration.EffectiveReportingMethod.InputTaxReductions = GetAmount(source.Groups, 420, false);
        }

        protected override decimal OnGetPayableTax(IVatSource source)
        {
            // Payable tax is the sum over these eight codes minus the negated input-tax sum. If
            // they are 500 and -200, the result is 500 - 200 = 300 before rounding.
            var lst399 = new List<int> { 301, 311, 341, 381, 302, 312, 342, 382 };
            decimal result399 = GetAmount(source.Groups, g => lst399.Contains(g.Code), false);

            var lst479 = new List<int> { 400, 405, 410, 415, 420 };
            decimal result479 = -GetAmount(source.Groups, g => lst479.Contains(g.Code), false);
            // The difference is rounded by GetSwissRoundedAmount with the source passed in.
            return GetSwissRoundedAmount(source, result399 - result479);
        }
    }
}
