/*
 * Mutable lookup criteria for invoices; every property is settable, and unset strings and numbers
 * stay null.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Providers.Invoices
{
    public class InvoiceReferenceNumberFilter
    {
        public PersonRole PersonRole { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Nullable, so a missing number stays distinct from zero.
        /// </summary>
        public int? PartyNumber { get; set; }
        public string FreePartyNumber { get; set; }
        public int? InvoiceNumber { get; set; }
        public string FreeInvoiceNumber { get; set; }
    }
}
