/*
 * Builds a payment-information block for a direct-debit initiation from a DebtorPayment, with
 * hooks setting scheme and payment type, fills in every transaction detail, then adds the block to
 * the document.
 */
namespace ZALVILIX
{
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        public void AddPayment(DebtorPayment payment)
        {
            dynamic payInf = CreateListProperyObject(Document.CstmrDrctDbtInitn.PmtInf);

            // The hook's return value replaces payInf, so the later steps fill whichever object it
            // returns.
            payInf = OnCreatePaymentInstruction(payInf, _client);

            payInf.PmtInfId = payment.PmtInfId;//must be unique
            payInf.ReqdColltnDt = payment.ReqdColltnDt; ;
            OnSetCdtrSchmeId(payInf.CdtrSchmeId, payment.PmtTpInf.SvcLvl, payment.SenderId);
            OnSetPmtTpInf(payInf, payment);

            SetSenderId(payInf, ConvertText(payment.SenderId));
            FillAccount(payInf.CdtrAcct, payment.CdtrAcct);

            for (int detailIndex = 0; detailIndex < payment.DrctDbtTxInf.Count; detailIndex++)
            {
                DebtorPaymentDetail detail = payment.DrctDbtTxInf[detailIndex];
                AddPaymentDetail(payInf, payment, detail);
            }
            // The block is added only after every field and detail has been set on it.
            Document.CstmrDrctDbtInitn.PmtInf.Add(payInf);
        }
    }
}
