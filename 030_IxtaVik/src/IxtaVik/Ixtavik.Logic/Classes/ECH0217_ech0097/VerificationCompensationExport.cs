/*
 * One invoice-level entry behind an export compensation, with its rate and turnover.
 */
using System;

namespace IxtaVik.E_VAT.Classes
{
    public class VerificationCompensationExport
    {
        public string InvoiceNumber { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string TypeOfService { get; set; }

        public decimal TaxRate { get; set; }

        public decimal Turnover { get; set; }
    }
}
