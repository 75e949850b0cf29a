/*
 * Builds one direct debit transaction from a payment detail and appends it to an instruction's
 * transaction list. It also keeps the group header's transaction count and control sum in step,
 * and leaves debtor agent, remittance and final adjustments to overridable hooks.
 */
namespace ZALVILIX
{
    /// <summary>
    /// Entity tree manager class of pain 008 001
    /// </summary>
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        private void AddPaymentDetail(dynamic instruction, DebtorPayment payment, DebtorPaymentDetail paymentDetail)
        {
			// The new entry is built in full and only added to DrctDbtTxInf at the end, after
			// every hook has run.
			var dp = CreateListProperyObject(instruction.DrctDbtTxInf);
            dp.PmtId.InstrId = paymentDetail.InstrId;
            dp.PmtId.EndToEndId = paymentDetail.EndToEndId;
            dp.InstdAmt.Value = paymentDetail.Amount;

            if (SetCurrency)
                dp.InstdAmt.Ccy = paymentDetail.CurrencyCode;

            this.OnSetFinInstnId(dp, payment, paymentDetail);
            FillParty(dp.Dbtr, paymentDetail.Dbtr, true);
            FillAccount(dp.DbtrAcct, paymentDetail.DbtrAcct);
            int nb = 0;
            // If NbOfTxs does not parse, for example when unset, counting restarts at "1" and
            // CtrlSum is replaced rather than added to; with "2", CtrlSum 10 and Amount 5, the
            // result is "3" and 15.
            if (!int.TryParse(Document.CstmrDrctDbtInitn.GrpHdr.NbOfTxs, out nb))
            {
                Document.CstmrDrctDbtInitn.GrpHdr.NbOfTxs = "1";
                Document.CstmrDrctDbtInitn.GrpHdr.CtrlSum = paymentDetail.Amount;
            }
            else
            {
                Document.CstmrDrctDbtInitn.GrpHdr.NbOfTxs = (nb + 1).ToString();
                Document.CstmrDrctDbtInitn.GrpHdr.CtrlSum = Document.CstmrDrctDbtInitn.GrpHdr.CtrlSum + paymentDetail.Amount;
            }
            // Each structured entry gets its own element, which collects the creditor references
            // of its referred documents.
            foreach (IStandartRemittanceInformation item in paymentDetail.RmtInf.Strd)
            {
                var p = OnAddStrdRemmitanceInfo(dp);
                foreach (IDocumentInformation refDoc in item.RfrdDocInf)
                {
                    OnSetCdtrRefInf(p, refDoc);
                }
            }
            foreach (string item in paymentDetail.RmtInf.Ustrd)
            {
                OnAddUstrdRemmitanceInfo(dp, ConvertText(item));
            }
            // Set after the sum is updated, so that CtrlSum is written out.
            Document.CstmrDrctDbtInitn.GrpHdr.CtrlSumSpecified = true;
            OnAddPaymentDetail(instruction, paymentDetail, dp);
            instruction.DrctDbtTxInf.Add(dp);
        }
    }
}
