/*
 * Builds the flat-tax-rate declaration by grouping tax codes into its sections and computing the
 * payable tax. Supplies come from codes 300–379 and acquisition tax from 380–389, with fixed codes
 * for the remaining amounts. The payable tax adds rate-applied supplies and acquisition tax,
 * subtracts codes 400 and 405, and then applies the optional Swiss rounding.
 */
using System.Collections.Generic;
using System.Linq;

using IxtaVik.E_VAT.Classes;
using IxtaVik.E_VAT.Transformation;

namespace IxtaVik.E_VAT.Transformation
{
    public class FlatTaxRateVATDeclarationBuilder : VATDeclarationBuilder<FlatTaxRateVATDeclaration>
    {
        protected override void OnFillDeclaration(FlatTaxRateVATDeclaration declaration, IEnumerable<VatGroup> groups)
        {
            // Each group in 300–379 becomes one supply line that keeps the group's rate and
            // description and rounds its net amount to cents.
            declaration.FlatTaxRateMethod.SuppliesPerTaxRate = (from g in groups
                                                                where g.Code >= 300 && g.Code <= 379
                                                                select new ActivityTurnoverTaxRate
                                                                {
                                                                    TaxRate = g.Rate,
                                                                    Turnover = GetRoundedAmount(g.NetAmount),
                                                                    Activity = g.Description
                                                                }).ToArray();

            // Works the turnover back from the tax amount: Amount 77 at Rate 7.7 gives 77*100/7.7
            // = 1000.00. A zero rate gives turnover 0 and avoids a division by zero.
            declaration.FlatTaxRateMethod.AcquisitionTax = (from g in groups
                                                            where g.Code >= 380 && g.Code <= 389
                                                            select new TurnoverTaxRate
                                                            {
                                                                TaxRate = g.Rate,
                                                                Turnover = g.Rate == 0 ? 0 :
                                                                GetRoundedAmount(g.Amount * 100 / g.Rate)
                                                            }).ToArray();

            declaration.FlatTaxRateMethod.CompensationExport = GetAmount(groups, 470);
            declaration.FlatTaxRateMethod.DeemedInputTaxDeduction = GetAmount(groups, 471);
            declaration.FlatTaxRateMethod.MarginTaxation = GetAmount(groups, 471);
        }

        protected override decimal OnGetPayableTax(IVatSource source)
        {
            // SingleOrDefault yields null when a code is absent but throws when the source holds
            // the same code twice.
            var g301 = source.Groups.SingleOrDefault(g => g.Code == 301);
            var g311 = source.Groups.SingleOrDefault(g => g.Code == 311);
            var g381 = source.Groups.SingleOrDefault(g => g.Code == 381);
            var g302 = source.Groups.SingleOrDefault(g => g.Code == 302);
            var g312 = source.Groups.SingleOrDefault(g => g.Code == 312);
            var g382 = source.Groups.SingleOrDefault(g => g.Code == 382);

            // Each supply term is rounded to cents on its own before adding, e.g. NetAmount
            // 1234.56 at Rate 6.5 gives 80.2464, rounded to 80.25. Codes 381 and 382 are added as
            // net amounts with no rate applied.
            var sum = GetRoundedAmount(g301 == null ? 0 : g301.NetAmount / 100 * g301.Rate) +
                      GetRoundedAmount(g311 == null ? 0 : g311.NetAmount / 100 * g311.Rate) +
                      (g381 == null ? 0 : g381.NetAmount) + 
                      GetRoundedAmount(g302 == null ? 0 : g302.NetAmount / 100 * g302.Rate) +
                      GetRoundedAmount(g312 == null ? 0 : g312.NetAmount / 100 * g312.Rate) +
                      (g382 == null ? 0 : g382.NetAmount);

            var g400 = source.Groups.SingleOrDefault(g => g.Code == 400);
            var g405 = source.Groups.SingleOrDefault(g => g.Code == 405);

            // Group 400's amount is negated and group 405's is subtracted. With 400 at -50 and 405
            // at 10 this gives 50 - 10 = 40, which the next line takes off the sum.
            var amount = (g400 == null ? 0 : -g400.Amount) - (g405?.Amount ?? 0);

            return GetSwissRoundedAmount(source, sum - amount);
        }
    }
}
