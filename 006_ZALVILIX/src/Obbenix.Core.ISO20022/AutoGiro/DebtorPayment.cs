/*
 * Groups DebtorPaymentDetail entries under one creditor, creditor account, creditor agent and
 * ReqdColltnDt, with PmtMtd defaulting to "DD". A new instance already holds empty nested objects
 * and an empty list, so callers can fill fields and add entries in place.
 */
using System;
using System.Collections.Generic;

namespace ZALVILIX
{
    public class DebtorPayment
    {
        public DebtorPayment()
        {
            // DebtorPaymentType has no constructor, so PmtTpInf.SvcLvl and PmtTpInf.LclInstrm
            // still start null.
            PmtTpInf = new DebtorPaymentType();
            DrctDbtTxInf = new List<DebtorPaymentDetail>();
            Cdtr = new Party();
            CdtrAcct = new Account();
            CdtrAgt = new Bank();
        }

        public string PmtMtd { get; set; } = "DD";
        /// <summary>
        /// PmtInfId and SenderId start null, because the constructor does not set them.
        /// </summary>
        public string PmtInfId { get; set; }
        public DebtorPaymentType PmtTpInf { get; set; }
        public DateTime ReqdColltnDt { get; set; }
        public Party Cdtr { get; set; }
        public Account CdtrAcct { get; set; }
        public Bank CdtrAgt { get; set; }
        public string SenderId { get; set; }
        public bool BtchBookg { get; set; }
        public List<DebtorPaymentDetail> DrctDbtTxInf { get; set; }
    }
}
