/*
 * Immutable holder of a payment term's id, code, due days and detail entries. The detail sequence
 * is kept as the reference passed in, not copied into a new collection.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class PaymentTerm
    {
        public PaymentTerm(int id, string code, int dueDays, IEnumerable<PaymentTermDetail> paymentTermDetails)
        {
            Id = id;
            Code = code;
            DueDays = dueDays;
            PaymentTermDetails = paymentTermDetails;
        }

        public int DueDays { get; }

        public int Id { get; }

        public string Code { get; }

        public IEnumerable<PaymentTermDetail> PaymentTermDetails { get; }

    }
}
