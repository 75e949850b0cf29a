/*
 * Payment terms with a base DueDays and optional PayTermDetail entries, each pairing a Discount
 * with a WithinDays limit. Two flags mark the debtor default and the creditor default.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model
{
    public class PayTerm
    {
        public PayTerm(string code, string description, int dueDays, IEnumerable<PayTermDetail> details = null, bool debtorDefault = false, bool creditorDefault = false)
        {
            Code = code;
            Description = description;
            DueDays = dueDays;
            // Copies the details into a new list, so later changes to the caller's sequence are
            // not seen. Null gives an empty list, so Details is never null.
            Details = new List<PayTermDetail>(details ?? new PayTermDetail[0]);
            DebtorDefault = debtorDefault;
            CreditorDefault = creditorDefault;
        }

        public string Code { get; }
        public string Description { get; }
        public int DueDays { get; }
        public bool DebtorDefault { get; }
        public bool CreditorDefault { get; }

        public IList<PayTermDetail> Details { get; }
    }

    public class PayTermDetail
    {
        public PayTermDetail(decimal discount, int withinDays)
        {
            Discount = discount;
            WithinDays = withinDays;
        }

        public decimal Discount { get; }
        public int WithinDays { get; }
    }
}
