/*
 * Input for declaration building. An IVatSource supplies VAT groups, organisation data, reporting
 * dates and option flags, and GenericVATDeclarationBuilder reads its Simplified flag to pick the
 * concrete builder.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik.E_VAT.Transformation
{
    public class VatGroup
    {
        public int Code { get; set; }
        public decimal Amount { get; set; }
        public decimal NetAmount { get; set; }
        /// <summary>
        /// The net-tax-rate declaration's CreateTurnover copies Rate unchanged into
        /// TurnoverTaxRate.TaxRate.
        /// </summary>
        public decimal Rate { get; set; }
        public string Description { get; set; }
    }

    public interface IVatSource
    {
        IList<VatGroup> Groups { get; set; }
        string OrganisationName { get; set; }
        string BusinessReferenceId { get; set; }
        bool Simplified { get; set; }
        bool PaymentBased { get; set; }
        bool Reconciliation { get; set; }
        bool SwissRounding { get; set; }
        DateTime DateFrom { get; set; }
        DateTime DateUntil { get; set; }
        DateTime ReportDate { get; set; }
        string VatNumber { get; set; }
        string DescriptionVariousDeduction { get; set; }
    }
}
