/*
 * Adds one credit transfer transaction to a pain.001 payment instruction from a creditor payment
 * detail, then updates the document's group header totals. The transaction's IDs, payment type,
 * charge bearer, amount, creditor agent, creditor parties and account, and remittance data are
 * filled on dynamic objects through shared helpers and the OnFill/OnAdd hooks. The group header
 * lives on Document and is shared by every call, so each added transaction increments NbOfTxs and
 * adds its amount to CtrlSum.
 */
using System;
using System.Linq;

namespace ZALVILIX
{
    public abstract partial class pain_001_001Manager : XmlDocumentManager
    {
        /// <summary>
        /// chrgBrSpecified decides whether the charge bearer is emitted, except when the service
        /// level is exactly "SEPA", where it is always emitted.
        /// </summary>
        private void AddPaymentDetail(dynamic instruction, ICreditorPaymentDetail paymentDetail, bool chrgBrSpecified)
        {
            //CREATE CREDIT TRANSACTION INFO LIST OBJECT
            dynamic cdtTrfTxInf = this.CreateListProperyObject(instruction.CdtTrfTxInf);

            //FILL PAYMENT ID 
            dynamic PmtId = cdtTrfTxInf.PmtId;
            PmtId.InstrId = paymentDetail.InstrId;
            // Each ID is checked under its element name right after it is copied, before the
            // OnFillPmtId hook runs.
            this.CheckCorrectIdText("InstrId", PmtId.InstrId);
            PmtId.EndToEndId = paymentDetail.EndToEndId;
            this.CheckCorrectIdText("EndToEndId", PmtId.EndToEndId);

            // Runs after both IDs are set, so the hook sees the final InstrId and EndToEndId.
            OnFillPmtId(PmtId, paymentDetail);

            //FILL PMT TYPE INFO            
            if (!string.IsNullOrWhiteSpace(paymentDetail.LclInstrm))
            {
                // A non-blank local instrument is always written as a proprietary value, never as
                // a code.
                cdtTrfTxInf.PmtTpInf.LclInstrm.ItemElementName = GetEnumValue(cdtTrfTxInf.PmtTpInf.LclInstrm.ItemElementName, ItemType.Prtry);
                cdtTrfTxInf.PmtTpInf.LclInstrm.Item = paymentDetail.LclInstrm;
            }
            if (!string.IsNullOrWhiteSpace(paymentDetail.SvcLvl))
            {
                this.SetSvcLvl(cdtTrfTxInf.PmtTpInf.SvcLvl, paymentDetail.SvcLvl);
                // ChrgBr gets the same value in all three branches; only ChrgBrSpecified differs.
                // A blank service level falls to the caller's flag.
                if (paymentDetail.SvcLvl == "SEPA")
                {
                    cdtTrfTxInf.ChrgBr = GetEnumValue(cdtTrfTxInf.ChrgBr, paymentDetail.ChrgBr);
                    cdtTrfTxInf.ChrgBrSpecified = true;
                }
                else
                {
                    cdtTrfTxInf.ChrgBr = GetEnumValue(cdtTrfTxInf.ChrgBr, paymentDetail.ChrgBr);
                    cdtTrfTxInf.ChrgBrSpecified = chrgBrSpecified;
                }
            }
            else
            {
                cdtTrfTxInf.ChrgBr = GetEnumValue(cdtTrfTxInf.ChrgBr, paymentDetail.ChrgBr);
                cdtTrfTxInf.ChrgBrSpecified = chrgBrSpecified;
            }

            //CREATE AMOUNT
            dynamic Amount = CreateAmount();
            Amount.Ccy = paymentDetail.CurrencyCode;
            Amount.Value = paymentDetail.Amount;
            // The amount object carries both currency and value, so the caller must supply both.
            cdtTrfTxInf.Amt.Item = Amount;

            //CREATE CREDITOR AGENT INFORMATION
            this.OnFillBank(cdtTrfTxInf.CdtrAgt, paymentDetail.Bank);

            // These assignments come after OnFillBank, so for these fields they replace whatever
            // the hook set. The clearing system ID is marked as a code.
            cdtTrfTxInf.CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.Item = paymentDetail.Bank.ClrSysId;
            cdtTrfTxInf.CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.ItemElementName = GetEnumValue(cdtTrfTxInf.CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.ItemElementName, ItemType.Cd);
            cdtTrfTxInf.CdtrAgt.FinInstnId.ClrSysMmbId.MmbId = paymentDetail.Bank.BC;
            cdtTrfTxInf.CdtrAgt.FinInstnId.Nm = ConvertText(paymentDetail.Bank.Nm);
            cdtTrfTxInf.CdtrAgt.FinInstnId.Othr.Id = paymentDetail.Bank.Id;
            this.FillAddress(cdtTrfTxInf.CdtrAgt.FinInstnId.PstlAdr, paymentDetail.Bank.PstlAdr);

            //CREATE CREDITOR INFORMATION
            this.FillParty(cdtTrfTxInf.Cdtr, paymentDetail.Cdtr, true);
            // The ultimate creditor is filled with the same true flag as the creditor.
            this.FillParty(cdtTrfTxInf.UltmtCdtr, paymentDetail.UltmtCdtr, true);
            this.FillAccount(cdtTrfTxInf.CdtrAcct, paymentDetail.CdtrAcct);

            //CREATE REMMITANCE INFORMATION
            instruction.CdtTrfTxInf.Add(cdtTrfTxInf);
            foreach (IStandartRemittanceInformation paymentInformation in paymentDetail.RmtInf.Strd)
            {
                dynamic RfrdDocInf = this.OnAddStrdRemmitanceInfo(cdtTrfTxInf);
                if (paymentInformation.CdtrRefInf != null)
                {
                    // A type that matches an enum member name exactly is stored as that enum
                    // value. Any other text is stored as a proprietary string.
                    if (Enum.GetNames(CreditorRemmitanceInfoDocumentTypeEnum).Contains(paymentInformation.CdtrRefInf.Type))
                    {
                        RfrdDocInf.CdtrRefInf.Tp.CdOrPrtry.Item = Enum.Parse(CreditorRemmitanceInfoDocumentTypeEnum, paymentInformation.CdtrRefInf.Type);
                    }
                    else
                    {
                        RfrdDocInf.CdtrRefInf.Tp.CdOrPrtry.Item = paymentInformation.CdtrRefInf.Type;
                    }

                    RfrdDocInf.CdtrRefInf.Ref = paymentInformation.CdtrRefInf.Ref;
                }
                foreach (IDocumentInformation documentInformation in paymentInformation.RfrdDocInf)
                {
                    dynamic RltdDocInf = this.CreateListProperyObject(RfrdDocInf.RfrdDocInf);
                    RltdDocInf.Nb = documentInformation.Nb;
                    // DateTime.MinValue means no date, so RltdDtSpecified stays false and the date
                    // is left out.
                    if (documentInformation.RltdDt != DateTime.MinValue)
                    {
                        RltdDocInf.RltdDt = documentInformation.RltdDt;
                        RltdDocInf.RltdDtSpecified = true;
                    }
                    else
                    {
                        RltdDocInf.RltdDtSpecified = false;
                    }
                    RltdDocInf.Tp.CdOrPrtry.Item = documentInformation.Prtry;
                    // When the structured entry has no creditor reference, the first document with
                    // a non-blank Ref supplies it, and later documents leave it as it is.
                    if (string.IsNullOrWhiteSpace(RfrdDocInf.CdtrRefInf.Ref))
                    {
                        RfrdDocInf.CdtrRefInf.Ref = documentInformation.Ref;
                    }
                    RfrdDocInf.RfrdDocInf.Add(RltdDocInf);
                }
            }

            //CREATE UNSTRUCTURED REMMITANCE INFORMATION
            foreach (string unstructuredRemmitanceInformation in paymentDetail.RmtInf.Ustrd)
            {
                // Each unstructured line goes through ConvertText before it is added.
                this.OnAddUstrdRemmitanceInfo(cdtTrfTxInf, ConvertText(unstructuredRemmitanceInformation));
            }

            int paymentInformationMaxIndex = 0;
            // For example, if NbOfTxs is "2", CtrlSum is 150 and Amount is 25, they become "3" and
            // 175. If NbOfTxs is missing or not numeric, both totals restart from this transaction
            // alone, so any earlier sum is lost.
            if (int.TryParse(Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs, out paymentInformationMaxIndex))
            {
                // GROUP HEADER CONTROL INFO
                Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = ((paymentInformationMaxIndex + 1)).ToString();
                Document.CstmrCdtTrfInitn.GrpHdr.CtrlSum += paymentDetail.Amount;
            }
            else
            {
                // GROUP HEADER CONTROL INFO
                Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = "1";
                Document.CstmrCdtTrfInitn.GrpHdr.CtrlSum = paymentDetail.Amount;
            }
            // Set after both branches, so the control sum is always written once any transaction
            // is added.
            Document.CstmrCdtTrfInitn.GrpHdr.CtrlSumSpecified = true;
        }
    }
}
