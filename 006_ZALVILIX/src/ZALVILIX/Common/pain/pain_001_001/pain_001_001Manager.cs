/*
 * Builds one payment-information block of a credit-transfer initiation from a payment and its
 * details, then appends it to Document. Overridable hooks set the dates, the debtor account type
 * and the bank, while the debtor party comes from _client. A service level or charge bearer that
 * all details share is moved up to block level before the details are added.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZALVILIX
{
	public abstract partial class pain_001_001Manager : XmlDocumentManager
	{
		public void AddPayment(ICreditorPayment payment)
		{
            // The new block joins Document only at the end, after all its details are added.
            var PmtInf = CreateListProperyObject(Document.CstmrCdtTrfInitn.PmtInf);
            PmtInf = OnCreatePaymentInstruction(PmtInf);
			// PaymentInformationIdentification
			PmtInf.PmtInfId = payment.PmtInfId;
			CheckCorrectIdText("PmtInfId", PmtInf.PmtInfId);
			// PaymentMethod
			PmtInf.PmtMtd = GetEnumValue(PmtInf.PmtMtd, payment.PmtMtd);
            PmtInf.BtchBookg = payment.BtchBookg;
            PmtInf.BtchBookgSpecified = true;
			OnSetPaymentDate(PmtInf, payment);

            // Priority is written and marked as specified only for a real priority code.
            if (payment.InstrPrty != PriorityCode.Empty)
			{
				PmtInf.PmtTpInf.InstrPrty = GetEnumValue(PmtInf.PmtTpInf.InstrPrty, payment.InstrPrty);
                PmtInf.PmtTpInf.InstrPrtySpecified = true;
			}
			if (payment.IsInstant)
			{
				PmtInf.PmtTpInf.LclInstrm.Item = (payment.UseItp) ? "ITP" : "INST";
			}
            FillParty(PmtInf.Dbtr, _client, AddDebtorAddress);
            FillAccount(PmtInf.DbtrAcct, payment.DbtrAcct);
            OnFillDebtorAccountType(PmtInf.DbtrAcct.Tp, payment.Tp);
            OnFillBank(PmtInf.DbtrAgt, payment.Bank);
            string firstSvcLvl = null;
            ChargeBearerTypeCode? firstChrgBr = null;
            // The first detail sets the candidate service level and charge bearer, and any later
            // mismatch sets it to null. For example, levels "SEPA","SEPA" keep "SEPA", while
            // "SEPA","URGP" give null. With no details, both stay null.
            for (int i = 0; i < payment.CdtTrfTxInf.Count; i++)
            {
                ICreditorPaymentDetail detail = payment.CdtTrfTxInf[i];
                if (i == 0)
                {
                    firstSvcLvl = detail.SvcLvl;
                    firstChrgBr = detail.ChrgBr;
                    continue;
                }
                if (firstSvcLvl != detail.SvcLvl)
                    firstSvcLvl = null;
                else
                    firstSvcLvl = detail.SvcLvl;
                if (firstChrgBr != detail.ChrgBr)
                    firstChrgBr = null;
            }
            // Set payment information level properties
            if (!string.IsNullOrWhiteSpace(firstSvcLvl)) SetSvcLvl(PmtInf.PmtTpInf.SvcLvl, firstSvcLvl);
            if (firstChrgBr != null)
            {
                PmtInf.ChrgBr = GetEnumValue(PmtInf.ChrgBr, firstChrgBr);
                PmtInf.ChrgBrSpecified = true;
            }
            // Add the payments
            for (int i = 0; i < payment.CdtTrfTxInf.Count; i++)
            {
                // A shared service level is cleared on the caller's own detail objects, so no
                // transaction repeats it.
                ICreditorPaymentDetail detail = payment.CdtTrfTxInf[i];
                // If all details use the same SvcLvl we set the SvcLvl for all of them and remove it from the detail
                if (!string.IsNullOrWhiteSpace(firstSvcLvl)) detail.SvcLvl = null;
                // The flag tells AddPaymentDetail that no charge bearer was set at block level.
                AddPaymentDetail(PmtInf, detail, !firstChrgBr.HasValue);
            }
            // Add to the document
            Document.CstmrCdtTrfInitn.PmtInf.Add(PmtInf);
		}

	}



}
