/*
 * Immutable invoice filter: the constructor sets all five values once, and get-only properties
 * expose them unchanged.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;
using System;


namespace Obbenix.Core.Application.Services.Invoices.Dto
{
    public class InvoiceFilter
    {
        /// <summary>
        /// Arguments go unchecked, so a null reference number or party name, or a zero amount, is
        /// stored as given.
        /// </summary>
        public InvoiceFilter(PersonRole personRole, string referenceNumber, string partyName, DateTime valueDate, decimal amount)
        {
            this.PersonRole     = personRole;
            this.ReferenceNumber = referenceNumber;
            this.PartyName      = partyName;
            this.ValueDate      = valueDate;
            this.Amount         = amount;

        }

        public PersonRole PersonRole { get; }
        public string ReferenceNumber { get; }
        public string PartyName { get; }
        public DateTime ValueDate { get; }
        public decimal Amount { get; }

    }

}
