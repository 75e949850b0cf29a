/*
 * Generic builder for tax-rate declarations. The declaration type supplies the method object
 * through GetMethod and the per-rate turnover objects through CreateTurnover. OnFillDeclaration
 * fills supplies, acquisition tax and the 470/471 amounts. OnGetPayableTax adds the tax on each
 * supply group to the acquisition amounts and subtracts input tax from codes 400 and 405 before
 * Swiss rounding.
 */
using System.Collections.Generic;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public class TaxRateVATDeclarationBuilder<TDeclaration, TMethod, TValidator, TTurnover> : VATDeclarationBuilder<TDeclaration>
        where TDeclaration : TaxRateVATDeclaration<TMethod, TValidator, TTurnover>, new()
        where TMethod : TaxRateMethod<TTurnover>, new()
        where TValidator : FluentValidation.IValidator, new()
    {
        protected override void OnFillDeclaration(TDeclaration declaration, IEnumerable<VatGroup> groups)
        {
            // All assignments below go to this one method instance, so the declaration must return
            // a non-null object.
            var method = declaration.GetMethod();

            method.SuppliesPerTaxRate = groups.Where(g => g.Code >= 300 && g.Code <= 379)
                                               .Select(g => declaration.CreateTurnover(g, GetRoundedAmount(g.NetAmount)))
                                               .ToArray();

            method.AcquisitionTax = groups.Where(g => g.Code >= 380 && g.Code <= 389)
                                           .Select(g => new TurnoverTaxRate
                                           {
                                               TaxRate = g.Rate,
                                               Turnover = g.Rate == 0 ? 0 : GetRoundedAmount(g.Amount * 100 / g.Rate)
                                           })
                                           .ToArray();

            method.CompensationExport = GetAmount(groups, 470);
            method.DeemedInputTaxDeduction = GetAmount(groups, 471);
            method.MarginTaxation = GetAmount(groups, 471);
        }

        protected override decimal OnGetPayableTax(IVatSource source)
        {
            // Each group's tax is rounded before summing: NetAmount 1000 at Rate 8.1 gives 81.
            // Codes 340 to 349 are excluded.
            decimal taxSum = source.Groups.Where(g => (g.Code >= 300 && g.Code <= 339) || (g.Code >= 350 && g.Code <= 379))
                                          .Select(g => GetRoundedAmount(g.NetAmount / 100 * g.Rate))
                                          .Sum();

            // Acquisition groups add their NetAmount as is, without applying the rate.
            taxSum += source.Groups.Where(g => g.Code >= 380 && g.Code <= 389)
                                   .Select(g => g.NetAmount)
                                   .Sum();

            // SingleOrDefault throws if two groups share code 400 or 405; a missing group counts
            // as 0 below.
            var input = source.Groups.SingleOrDefault(g => g.Code == 400);
            var fromInput = source.Groups.SingleOrDefault(g => g.Code == 405);

            decimal inputValue = input == null ? 0 : -input.Amount;
            decimal fromInputValue = fromInput == null ? 0 : fromInput.Amount;

            // Code 400 is negated and code 405 is subtracted: amounts -300 and -50 give 300 -
            // (-50) = 350.
            decimal inputTaxSum = inputValue - fromInputValue;

            return GetSwissRoundedAmount(source, taxSum - inputTaxSum);
        }
    }
}
