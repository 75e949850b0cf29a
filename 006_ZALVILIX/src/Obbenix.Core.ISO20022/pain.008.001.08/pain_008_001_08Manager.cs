/*
 * Builds pain.008.001.08 direct debit initiation documents by overriding hooks of a shared
 * pain.008 manager and supplying this schema version's concrete types. The base constructor
 * receives a fresh Document and the SEPA text converter. The overrides fill in the initiating
 * party, service level, local instrument, sequence type, creditor scheme id, agents, mandate data
 * and addresses, and keep running transaction counts and control sums per instruction. Many hooks
 * take untyped objects and cast them or use dynamic, so they depend on the base passing objects of
 * this schema version.
 */
namespace ZALVILIX
{
    #region Using directives

    using System.Xml.Serialization;
    using Obbenix.Core.ISO20022;
    using ZALVILIX.pain_008_001_08;

    #endregion

    /// <summary>
    ///		Summary description for pain_008_001_08Manager.
    /// </summary>
    public class pain_008_001_08Manager : pain_008_001Manager
    {
        /// <summary>
        /// Each manager owns its own new Document, which the overrides below fill in through the
        /// Document property.
        /// </summary>
        public pain_008_001_08Manager(IParty client)
            : base(client, new Document(), Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter)
        {

        }

        /// <summary>
        /// Factory hook that returns an empty account identification of this version's type for the
        /// base to fill.
        /// </summary>
        protected override object CreateAccountID()
        {
            return new pain_008_001_08.GenericAccountIdentification1();
        }

        protected override object CreatePersonID()
        {
            return new pain_008_001_08.PersonIdentification13();
        }

        /// <summary>
        /// Populate header data, including authentication
        /// information
        /// </summary>
        /// <param name="client"></param>
        protected override void OnSetHeader(IParty client)
        {
            // nop
        }
        protected override object OnCreatePaymentInstruction(object instruction, IParty client)
        {
            // A direct cast, so passing an instruction of another schema version throws
            // InvalidCastException instead of being skipped.
            var direcDebitPaymentInstruction = (PaymentInstruction29)instruction;
            // Under the XmlSerializer Specified pattern, ChrgBr is written only when this flag is
            // true.
            direcDebitPaymentInstruction.ChrgBrSpecified = true;
            return base.OnCreatePaymentInstruction(direcDebitPaymentInstruction, client);
        }

        protected override void OnSetSenderId(string senderId)
        {
            // The base runs first, then the initiating party's Id choice is replaced with an
            // organisation identification. InitgPty.Id must already exist, or the next line throws
            // NullReferenceException.
            base.OnSetSenderId(senderId);
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item
                = new OrganisationIdentification29();
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item.Othr
                = new GenericOrganisationIdentification1() { Id = ConvertText(senderId) };
        }

        /// <summary>
        /// the PaymentTypeInformation block is applicable to both
        /// CreditTransferTransaction and DirectDebitTransaction
        /// </summary>
        /// <param name="instruction"></param>
        /// <param name="payment"></param>
        protected override void OnSetPmtTpInf(object instruction, DebtorPayment payment)
        {
            (instruction as PaymentInstruction29).PmtTpInf.SvcLvl.Item = "SEPA";
            // Standard maps to "B2B"; any other instrument falls through to "CORE". The sequence
            // type set below is always one-off (OOFF), and BtchBookgSpecified makes the serializer
            // emit BtchBookg even when it is false.
            if (payment.PmtTpInf.LclInstrm == DebtorInstrument.Standard)
                (instruction as PaymentInstruction29).PmtTpInf.LclInstrm.Item = "B2B";
            else
                (instruction as PaymentInstruction29).PmtTpInf.LclInstrm.Item = "CORE";

            (instruction as PaymentInstruction29).CdtrAgt.FinInstnId.BICFI = payment.CdtrAgt.BICFI;
            (instruction as PaymentInstruction29).PmtTpInf.SeqTp = SequenceType3Code.OOFF;
            (instruction as PaymentInstruction29).BtchBookg = payment.BtchBookg;
            (instruction as PaymentInstruction29).BtchBookgSpecified = true;
        }

        protected override void OnSetCdtrSchmeId(object CdtrSchmeId, DebtorServiceLevel serviceLevel, string senderID)
        {
            // The creditor scheme id is written as a person identification whose Other id holds
            // the sender id under the proprietary scheme name "SEPA". Dynamic access lets any
            // object with an Id.Item member be passed.
            PersonIdentification13 personIdentification13 = new PersonIdentification13();
            ((dynamic)CdtrSchmeId).Id.Item = personIdentification13;

            personIdentification13.Othr.Id = senderID;
            personIdentification13.Othr.SchmeNm.ItemElementName = ItemChoiceType1.Prtry;
            personIdentification13.Othr.SchmeNm.Item = "SEPA";
        }

        /// <summary>
        /// The debtor agent BIC comes from the individual payment detail, not from the payment.
        /// </summary>
        protected override void OnSetFinInstnId(object transfer, DebtorPayment payment, DebtorPaymentDetail paymentDetail)
        {
            (transfer as DirectDebitTransactionInformation23).DbtrAgt.FinInstnId.BICFI = paymentDetail.DbtrAgt.BICFI;
        }



        /// <summary>
        /// Adds payment detail to a debit transfer
        /// </summary>
        /// <param name="instruction"></param>
        /// <param name="paymentDetail"></param>
        protected override void OnAddPaymentDetail(object instruction, DebtorPaymentDetail paymentDetail, object transfer)
        {
            // NbOfTxs is a string, so it is parsed to keep a running count. If it cannot be
            // parsed, as when it is still empty, the count restarts at "1" and CtrlSum at this
            // amount. Example: "2" with CtrlSum 30.00 plus an amount of 5.50 becomes "3" and
            // 35.50.
            int nbOfTransactions;
            if (!int.TryParse(((PaymentInstruction29)instruction).NbOfTxs, out nbOfTransactions))
            {
                ((PaymentInstruction29)instruction).NbOfTxs = "1";
                ((PaymentInstruction29)instruction).CtrlSum = paymentDetail.Amount;
            }
            else
            {
                ((PaymentInstruction29)instruction).NbOfTxs = (nbOfTransactions + 1).ToString();
                ((PaymentInstruction29)instruction).CtrlSum = ((PaymentInstruction29)instruction).CtrlSum + paymentDetail.Amount;
            }

            (transfer as DirectDebitTransactionInformation23).DrctDbtTx.MndtRltdInf.MndtId = ConvertText(paymentDetail.MndtId);
            (transfer as DirectDebitTransactionInformation23).DrctDbtTx.MndtRltdInf.DtOfSgntr = paymentDetail.DtOfSgntr;
            (transfer as DirectDebitTransactionInformation23).DrctDbtTx.MndtRltdInf.AmdmntInd = false;
            (transfer as DirectDebitTransactionInformation23).DrctDbtTx.MndtRltdInf.AmdmntIndSpecified = true;
        }


        /// <summary>
        /// Sets reference information in the remittance information.
        /// </summary>
        /// <param name="rmtInfo"></param>
        /// <param name="remmitanceDocInfo"></param>
        protected override void OnSetCdtrRefInf(object rmtInfo, IDocumentInformation remmitanceDocInfo)
        {
            ((dynamic)rmtInfo).CdtrRefInf.Ref = remmitanceDocInfo.Ref;
        }

        /// <summary>
        /// Clears the unstructured remittance information.
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="value"></param>
        protected override void OnAddUstrdRemmitanceInfo(object transfer, string value)
        {
            ((dynamic)transfer).RmtInf.Ustrd = null;
        }

        /// <summary>
        /// Fills an address from the supplied properties.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="sourceAddress"></param>
        protected override void FillAddress(object address, IPostalAddress sourceAddress)
        {
            ((dynamic)address).StrtNm = ConvertText(sourceAddress.StrtNm);
            ((dynamic)address).BldgNb = ConvertText(sourceAddress.BldgNb);
            ((dynamic)address).PstCd = ConvertText(sourceAddress.PstCd);
            ((dynamic)address).TwnNm = ConvertText(sourceAddress.TwnNm);
            ((dynamic)address).Ctry = ConvertText(sourceAddress.Ctry);
            // Called after every field is converted. Passing a dynamic argument makes the
            // TrancateAddress overload be chosen at runtime from the address's actual type.
            this.TrancateAddress((dynamic)address);
        }
    }
}
