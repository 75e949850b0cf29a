/*
 * Holds one batch of credit transfers paid from a single debtor account: execution date, method,
 * debtor, debtor account and bank, plus the per-creditor lines in CdtTrfTxInf. Debtor, account and
 * bank start as empty objects, so nested values can be set at once.
 */
using System;
using System.Collections.Generic;

namespace ZALVILIX
{
    public class CreditorPayment : ICreditorPayment
    {
        private IParty _debtor = new Party();
        private IAccount _account = new Account();
        private IBank _bank = new Bank();

        private List<ICreditorPaymentDetail> _paymentDetails = new List<ICreditorPaymentDetail>();

        public DateTime ReqdExctnDt { get; set; }
        public PaymentMethodCode PmtMtd { get; set; }
        public IParty Dbtr
        {
            get { return _debtor; }
            set { _debtor = value; }
        }
        public IAccount DbtrAcct
        {
            get { return _account; }
            set { _account = value; }
        }
        public IBank Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }
        /// <summary>
        /// The getter returns the live list, so callers add transfer lines to it directly;
        /// assigning replaces the whole list and keeps whatever is assigned, null included.
        /// </summary>
        public List<ICreditorPaymentDetail> CdtTrfTxInf
        {
            get { return _paymentDetails; }
            set { _paymentDetails = value; }
        }
        public string PmtInfId { get; set; }
        public bool BtchBookg { get; set; }
        public CashAccountType Tp { get; set; }
        public string SvcLvl { get; set; }   
        public PriorityCode InstrPrty { get; set; }
        public bool IsInstant { get; set; }
        public bool UseItp { get; set; }
    }
}
