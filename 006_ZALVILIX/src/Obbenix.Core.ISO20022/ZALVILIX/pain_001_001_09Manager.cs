/*
 * Specializes the pain.001 credit-transfer builder for the version 09 document classes by plugging
 * version-specific objects and choice tags into hooks that the base manager calls. All text goes
 * through the SPS converter passed to the base. The initiating party's contact details carry
 * software name and version entries when they are set, plus a fixed "SPSV" entry. Party address
 * lines are capped at two, and unstructured remittance texts are merged into one entry.
 */
using System;
using Obbenix.Core.ISO20022;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    public class pain_001_001_09Manager : pain_001_001Manager
    {
        /// <summary>
        /// Builds a fresh empty version 09 document for the given client; the other constructor
        /// wraps an existing document.
        /// </summary>
        public pain_001_001_09Manager(IParty client) : base(client, new pain_001_001_09.Document(), TextConverter.SpsConverter) { }
        public pain_001_001_09Manager(pain_001_001_09.Document document) : base(document, TextConverter.SpsConverter) { }

        protected override void OnSetHeader(IParty client)
        {
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.Nm = ConvertText(client.Nm);
            TrancatePartyStrings(Document.CstmrCdtTrfInitn.GrpHdr.InitgPty);
            // Clearing first means that repeated header calls rebuild the entries rather than
            // piling up duplicates.
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr.Clear();
            if (!string.IsNullOrEmpty(this.SoftwareName))
            {
                Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr.Add(
                    new pain_001_001_09.OtherContact1()
                {
                    ChanlTp = "NAME",
                    Id = SoftwareName
                });
            }
            if (!string.IsNullOrEmpty(this.SoftwareVersion))
            {
                Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr.Add(
                    new pain_001_001_09.OtherContact1()
                    {
                        ChanlTp = "VRSN",
                        Id = SoftwareVersion
                    });
            }
            // This entry is added unconditionally, so the list ends with one to three entries.
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr.Add(
                new pain_001_001_09.OtherContact1()
                {
                    ChanlTp = "SPSV",
                    Id = "2.0"
                });
        }
        protected override void OnSetPaymentDate(dynamic instruction, ICreditorPayment payment)
        
        {
            instruction.ReqdExctnDt.Item = payment.ReqdExctnDt;
            // The choice tag marks Item as a plain date rather than a date-time.
            instruction.ReqdExctnDt.ItemElementName = pain_001_001_09.ItemChoiceType7.Dt;
        }

        protected override void SetSvcLvl(dynamic svcLvl, string value)
        {
            var tp = new pain_001_001_09.ServiceLevel8Choice()
            {
                Item = value,
                ItemElementName = pain_001_001_09.ItemChoiceType4.Cd
            };
            // svcLvl is treated as a list, so each call appends another entry.
            svcLvl.Add(tp);
        }
        protected override Type CreditorRemmitanceInfoDocumentTypeEnum
        {
            get
            {
                return typeof(pain_001_001_09.DocumentType3Code);
            }
        }

        protected override object CreateAccountID()
        {
            return new pain_001_001_09.GenericAccountIdentification1();
        }

        protected override object CreateAmount()
        {
            return new pain_001_001_09.ActiveOrHistoricCurrencyAndAmount();
        }

        public override bool AddDebtorAddress
        {
            get
            {
                return false;
            }
        }

        protected override void FillParty(dynamic party, IParty sourceParty, bool addAddress)
        {
            // Casting to object binds this call statically to the base method instead of leaving
            // it to dynamic dispatch.
            base.FillParty((object)party, sourceParty, addAddress);
            if (party.PstlAdr.AdrLine.Count > 2)
            {
                party.PstlAdr.AdrLine.RemoveRange(2, party.PstlAdr.AdrLine.Count - 2);
            }
        }
        protected override void OnAddUstrdRemmitanceInfo(dynamic transfer, string value)
        {
            // The first text becomes the only entry. Later texts are joined to it with a space and
            // truncated again, so "A" then "B" gives "A B".
            if (transfer.RmtInf.Ustrd.Count == 0)
            {
                transfer.RmtInf.Ustrd.Add(TruncateUstr(ConvertText(value)));
            }
            else
            {
                transfer.RmtInf.Ustrd[0] = TruncateUstr(transfer.RmtInf.Ustrd[0] + " " + ConvertText(value));
            }
        }

        protected override void OnFillDebtorAccountType(dynamic tp, CashAccountType paymentTp)
        {
            // SUPP yields a null item; any other type is written as its enum name under the
            // proprietary choice.
            tp.Item = paymentTp != CashAccountType.SUPP ? paymentTp.ToString() : null;
            tp.ItemElementName = pain_001_001_09.ItemChoiceType9.Prtry;
        }

        protected override object OnCreatePaymentInstruction(object instruction)
        {
            return instruction;
        }

        protected override void OnFillBank(dynamic bank, IBank sourceBank)
        {
            // Only the BIC is copied into the institution identification.
            bank.FinInstnId.BICFI = sourceBank.BICFI;
        }

        protected override void OnFillPmtId(dynamic PmtId, ICreditorPaymentDetail paymentDetail)
        {
            // Copies the UETR into the payment identification.
            PmtId.UETR = paymentDetail.UETR;
        }

    }
}
