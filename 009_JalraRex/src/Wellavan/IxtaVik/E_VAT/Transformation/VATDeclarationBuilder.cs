/*
 * Fills the parts of a VAT declaration shared by all methods from an IVatSource, then hands
 * method-specific work to subclasses. CreateDeclaration sets general information and totals for
 * fixed group codes, asks OnGetPayableTax for the payable tax, and last calls OnFillDeclaration
 * with the groups sorted by code. The helpers round sums to two decimals, away from zero, and can
 * also round to 0.05.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public abstract class VATDeclarationBuilder<T> : IVatDeclarationBuilder where T : VATDeclaration, new()
    {
        public VATDeclaration CreateDeclaration(IVatSource source)
        {
            // The nested objects below are dereferenced directly, so T's constructor must create
            // GeneralInformation with its Uid, OtherFlowsOfFunds, and TurnoverComputation with
            // VariousDeduction.
            T declaration = new T();
            declaration.GeneralInformation.OrganisationName = source.OrganisationName;
            declaration.GeneralInformation.BusinessReferenceId = source.BusinessReferenceId;
            declaration.GeneralInformation.Uid.UidOrganisationId = source.VatNumber;
            declaration.GeneralInformation.GenerationTime = source.ReportDate;
            declaration.GeneralInformation.ReportingPeriodFrom = source.DateFrom;
            declaration.GeneralInformation.ReportingPeriodTill = source.DateUntil;
            declaration.GeneralInformation.TypeOfSubmission = source.Reconciliation ? 3 : 1;
            declaration.GeneralInformation.FormOfReporting = source.PaymentBased ? 2 : 1;
            // Fixed group codes select each total. All of them use net amounts; the true argument
            // only repeats the default.
            declaration.OtherFlowsOfFunds.Subsidies = GetAmount(source.Groups, 900, true);
            declaration.OtherFlowsOfFunds.Donations = GetAmount(source.Groups, 910, true);
            declaration.TurnoverComputation.TotalConsideration = GetAmount(source.Groups, 200);
            declaration.TurnoverComputation.SuppliesToForeignCountries = GetAmount(source.Groups, 220);
            declaration.TurnoverComputation.SuppliesAbroad = GetAmount(source.Groups, 221);
            declaration.TurnoverComputation.TransferNotificationProcedure = GetAmount(source.Groups, 225);
            declaration.TurnoverComputation.SuppliesExemptFromTax = GetAmount(source.Groups, 230);
            // Code 235 is negated, so a net sum of -50.00 is reported as 50.00.
            declaration.TurnoverComputation.ReductionOfConsideration = -GetAmount(source.Groups, 235);
            declaration.TurnoverComputation.VariousDeduction.AmountVariousDeduction = GetAmount(source.Groups, 280);
            declaration.TurnoverComputation.VariousDeduction.DescriptionVariousDeduction = source.DescriptionVariousDeduction;

            declaration.PayableTax = OnGetPayableTax(source);

            // Subclasses receive the groups in ascending code order, after the payable tax is
            // already set.
            OnFillDeclaration(declaration, source.Groups.OrderBy(g => g.Code));

            return declaration;
        }

        protected abstract void OnFillDeclaration(T declaration, IEnumerable<VatGroup> groups);
        protected abstract decimal OnGetPayableTax(IVatSource source);

        protected decimal GetRoundedAmount(decimal amoount)
        {
            return Math.Round(amoount, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// .05-Rundung gemäss Schweizer Verfahren anwenden
        /// </summary>
        /// <param name="source"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        protected decimal GetSwissRoundedAmount(IVatSource source, decimal amount)
        {
            if (source.SwissRounding)
            {
                // Rounds to the nearest 0.05. For example, 12.37 × 20 = 247.4 → 247 → 12.35, while
                // 12.375 × 20 = 247.5 → 248 → 12.40. When SwissRounding is off, the amount is
                // returned unchanged.
                return Math.Round(amount * 20, 0, MidpointRounding.AwayFromZero) / 20;
            }

            return amount;
        }

        /// <summary>
        /// Sums the groups with exactly this code, giving 0 when none match. Rounding a second time
        /// leaves the value unchanged.
        /// </summary>
        protected decimal GetAmount(IEnumerable<VatGroup> groups, int code, bool isNet = true)
        {
            return GetRoundedAmount(GetAmount(groups, g => g.Code == code, isNet));
        }

        /// <summary>
        /// isNet chooses NetAmount or Amount. The sum is rounded to two decimals away from zero, so
        /// 10.005 becomes 10.01 and -10.005 becomes -10.01.
        /// </summary>
        protected decimal GetAmount(IEnumerable<VatGroup> groups, Func<VatGroup, bool> predicate, bool isNet = true)
        {
            return GetRoundedAmount(groups.Where(predicate)
                                          .Sum(g => isNet ? g.NetAmount : g.Amount));
        }
    }
}
