/*
 * Holds one entry of a DebtorPayment's DrctDbtTxInf list: amount, currency, debtor party, account
 * and agent, MndtId with DtOfSgntr, and RmtInf.
 */
using System;

namespace ZALVILIX
{
    public class DebtorPaymentDetail : IDebtorPaymentDetail
    {
        /// <summary>
        /// Nested objects start non-null; InstrId, EndToEndId, CurrencyCode and MndtId stay null
        /// until assigned.
        /// </summary>
        public DebtorPaymentDetail()
        {
            DbtrAgt = new Bank();
            Dbtr = new Party();
            DbtrAcct = new Account();

            RmtInf = new RemittanceInformation();
        }

        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public Bank DbtrAgt { get; set; }
        public Party Dbtr { get; set; }
        public Account DbtrAcct { get; set; }
        public string MndtId { get; set; }
        /// <summary>
        /// Left unset, this holds DateTime.MinValue.
        /// </summary>
        public DateTime DtOfSgntr { get; set; }
        public RemittanceInformation RmtInf { get; set; }
    }
}
