/*
 * Fills a pain.008 direct-debit initiation document built from the pain_008_001_02_ch_01 types by
 * overriding hooks of the shared pain_008_001Manager base. Each override takes values from IParty,
 * DebtorPayment or DebtorPaymentDetail and writes them into dynamic parts of the document, such as
 * the initiating party, the creditor, the agents, the mandate and the creditor scheme id. Most
 * text goes through ConvertText, which uses the SepaConverter passed to the base constructor.
 */
using System.Security.Cryptography;
using System.Xml.Schema;
using Obbenix.Core.ISO20022.TextConvertion;
using ZALVILIX.pain_008_001_02_ch_01;
namespace ZALVILIX
{
    public class pain_008_001_02_ch_01Manager : pain_008_001Manager
    {

        /// <summary>
        /// Starts the manager from an empty document for this variant.
        /// </summary>
        public pain_008_001_02_ch_01Manager(IParty client)
            : base(client, new ZALVILIX.pain_008_001_02_ch_01.Document(), TextConverter.SepaConverter)
        {
        }

        /// <summary>
        /// Wraps an already built document of this variant rather than creating a new one.
        /// </summary>
        public pain_008_001_02_ch_01Manager(ZALVILIX.pain_008_001_02_ch_01.Document document)
            : base(document, TextConverter.SepaConverter)
        {
        }

        protected override bool SetCurrency => false;

        protected override void OnSetHeader(IParty client)
        {
            base.OnSetHeader(client);
        }
        protected override void OnSetFinInstID(dynamic FinInstnId, DebtorPayment payment)
        {
            // The clearing-system member id takes the agent's BC value, not its BIC.
            FinInstnId.ClrSysMmbId.MmbId = payment.CdtrAgt.BC;
        }

        protected override void OnAddPaymentDetail(dynamic instruction, DebtorPaymentDetail paymentDetail, dynamic transfer)
        {
            (transfer as DirectDebitTransactionInformation9CH).DrctDbtTx.MndtRltdInf.MndtId = ConvertText(paymentDetail.MndtId);
            (transfer as DirectDebitTransactionInformation9CH).DrctDbtTx.MndtRltdInf.DtOfSgntr = paymentDetail.DtOfSgntr;
        }

        protected override void OnSetFinInstnId(dynamic transfer, DebtorPayment payment, DebtorPaymentDetail paymentDetail)
        {
            transfer.DbtrAgt.FinInstnId.BIC = paymentDetail.DbtrAgt.BICFI;
        }

        protected override dynamic CreatePersonID()
        {
            return new PersonIdentification5CH();
        }

        protected override void SetSenderId(dynamic payment, string senderId)
        {
            // After writing the creditor scheme id, the same sender id is also applied to the
            // group header's initiating party through OnSetSenderId.
            payment.CdtrSchmeId.Id.PrvtId.Othr.Id = ConvertText(senderId);
            OnSetSenderId(senderId);
        }

        protected override void OnSetSenderId(string senderId)
        {
            base.OnSetSenderId(senderId);
            // Every call replaces the whole OrgId object, so only the last sender id stays in the
            // header.
            this.Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.OrgId = new OrganisationIdentification4CH2()
            {
                Othr = new GenericOrganisationIdentification1()
                {
                    Id = senderId,
                }
            };
        }

        protected override void OnSetCdtrSchmeId(dynamic CdtrSchmeId, DebtorServiceLevel serviceLevel, string senderID)
        {
            CdtrSchmeId.Id.PrvtId.Othr.Id = ConvertText(senderID);
        }

        protected override void OnSetPmtTpInf(dynamic instruction, DebtorPayment payment)
        {
            instruction.CdtrAgt.FinInstnId.BIC = payment.CdtrAgt.BICFI;
        }

        protected override dynamic OnCreatePaymentInstruction(dynamic instruction, IParty client)
        {
            instruction.Cdtr.Nm = ConvertText(client.Nm);
            instruction.Cdtr.PstlAdr.Ctry = ConvertText(client.PstlAdr.Ctry);
            // With no explicit lines, two are built, e.g. StrtNm "Main", BldgNb "5", TwnNm "Bern",
            // PstCd "3000" give "Main 5" and "Bern 3000"; otherwise each given line is copied
            // after conversion.
            if (client.PstlAdr.AdrLine.Count == 0)
            {
                instruction.Cdtr.PstlAdr.AdrLine.Add(ConvertText(client.PstlAdr.StrtNm) + " " + ConvertText(client.PstlAdr.BldgNb));
                instruction.Cdtr.PstlAdr.AdrLine.Add(ConvertText(client.PstlAdr.TwnNm) + " " + ConvertText(client.PstlAdr.PstCd));
            }
            else
            {
                foreach (string line in client.PstlAdr.AdrLine)
                    instruction.Cdtr.PstlAdr.AdrLine.Add(ConvertText(line));
            }
            // Truncation runs only after the name and all address lines are set, so it covers
            // every one of them.
            this.TrancatePartyStrings(instruction.Cdtr);
            return instruction;
        }

        protected override void FillAddress(dynamic address, IPostalAddress sourceAddress)
        {
            address.Ctry = ConvertText(sourceAddress.Ctry);
            if (sourceAddress.AdrLine.Count == 0)
            {
                address.AdrLine.Add(ConvertText(sourceAddress.StrtNm) + " " + ConvertText(sourceAddress.BldgNb));
                address.AdrLine.Add(ConvertText(sourceAddress.TwnNm) + " " + ConvertText(sourceAddress.PstCd));
            }
            else
            {
                foreach (string line in sourceAddress.AdrLine)
                    address.AdrLine.Add(ConvertText(line));
            }
            // Trims the address only after FillAddress has set the country and all of its lines.
            this.TrancateAddress(address);
        }

        /// <summary>
        /// Hides the base Document with this variant's type; it is null if the base holds a
        /// document of another type.
        /// </summary>
        private new ZALVILIX.pain_008_001_02_ch_01.Document Document => base.Document as ZALVILIX.pain_008_001_02_ch_01.Document;

        protected override dynamic CreateAccountID()
        {
            return new GenericAccountIdentification1CH();
        }
    }
}
