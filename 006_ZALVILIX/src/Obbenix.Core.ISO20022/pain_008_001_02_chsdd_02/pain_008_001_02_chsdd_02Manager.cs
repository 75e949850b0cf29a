/*
 * Builds pain.008 direct-debit initiation documents for this schema variant by overriding hooks of
 * a shared manager base class. It fills the variant's generated types (Document and its
 * identification classes) through dynamic access. Both constructors give the base the SEPA text
 * converter, and ConvertText passes most text through it before it enters the document. Creditor
 * and other party addresses follow one rule: explicit address lines are copied, otherwise two
 * lines are built from street and building number and from town and postcode. The scheme id and
 * the service level are set to the fixed proprietary value "SEPA".
 */
using Obbenix.Core.ISO20022.TextConvertion;
using ZALVILIX.pain_008_001_02_chsdd_02;

namespace ZALVILIX
{
    public class pain_008_001_02_chsdd_02Manager : pain_008_001Manager
    {
        /// <summary>
        /// Starts a new, empty Document for the given client.
        /// </summary>
        public pain_008_001_02_chsdd_02Manager(IParty client)
            : base(client, new Document(), Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter)
        {
        }
        /// <summary>
        /// Wraps an existing Document instead of creating one.
        /// </summary>
        public pain_008_001_02_chsdd_02Manager(Document document)
            : base(document, Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter)
        {
        }


        /// <summary>
        /// The base calls this factory to get the account identification type of this schema.
        /// </summary>
        protected override object CreateAccountID()
        {
            return new GenericAccountIdentification1();
        }

        protected override void OnSetSenderId(string senderId)
        {

            base.OnSetSenderId(senderId);

            // Replaces any earlier Id choice on the initiating party with a fresh organisation id,
            // so the Othr entry added next is the only one.
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item = new OrganisationIdentification4();
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item.Othr.Add(new GenericOrganisationIdentification1() { Id = ConvertText(senderId) });

        }

        protected override object OnCreatePaymentInstruction(object instruction, IParty client)
        {
            // dynamic is needed because the concrete generated type is only known at run time, and
            // a member name that doesn't match the schema class fails only at run time.
            dynamic instructionTyped = instruction;
            instructionTyped.Cdtr.PstlAdr.Ctry = ConvertText(client.PstlAdr.Ctry);

            // Example: street "Main", number "5", town "Bern" and postcode "3000" give the lines
            // "Main 5" and "Bern 3000".
            if (client.PstlAdr.AdrLine.Count == 0)
            {
                //  If there are no address lines, then Cdtr Country requires additionall information
                // can't use default code because SEPA limits the number of address lines to 2 and this would break the 50 character address line rule
                instructionTyped.Cdtr.PstlAdr.AdrLine.Add(ConvertText(client.PstlAdr.StrtNm) + " " + ConvertText(client.PstlAdr.BldgNb));
                instructionTyped.Cdtr.PstlAdr.AdrLine.Add(ConvertText(client.PstlAdr.TwnNm) + " " + ConvertText(client.PstlAdr.PstCd));
            }
            else
            {
                foreach (string adrLine in client.PstlAdr.AdrLine)
                    instructionTyped.Cdtr.PstlAdr.AdrLine.Add(ConvertText(adrLine));
            }

            instructionTyped.Cdtr.Nm = ConvertText(client.Nm);
            // Truncation runs after the name and the address lines are set, so it covers both.
            TrancatePartyStrings(instructionTyped.Cdtr);

            return instruction;
        }
        /// <summary>
        /// The creditor scheme id is carried as a person identification whose Othr scheme name is
        /// the proprietary code "SEPA".
        /// </summary>
        protected override void OnSetCdtrSchmeId(object CdtrSchmeId, DebtorServiceLevel serviceLevel, string senderID)
        {
            PersonIdentification5 id = new PersonIdentification5();
            dynamic cdtrSchmeIdTyped = CdtrSchmeId;
            cdtrSchmeIdTyped.Id.Item = id;
            // senderID is stored as given, without ConvertText.
            id.Othr.Id = senderID;
            id.Othr.SchmeNm.ItemElementName = ItemChoiceType1.Prtry;
            id.Othr.SchmeNm.Item = "SEPA";
        }

        protected override void OnAddPaymentDetail(object instruction, DebtorPaymentDetail paymentDetail, object transfer)
        {
            dynamic tranferTyped = transfer;

            // The mandate id is text-converted, while the signature date is copied unchanged.
            tranferTyped.DrctDbtTx.MndtRltdInf.MndtId = ConvertText(paymentDetail.MndtId);
            tranferTyped.DrctDbtTx.MndtRltdInf.DtOfSgntr = paymentDetail.DtOfSgntr;
        }
        protected override void OnSetPmtTpInf(object instruction, DebtorPayment payment)
        {
            dynamic instructionTyped = instruction;
            instructionTyped.PmtTpInf.SvcLvl.Item = "SEPA";
            if (payment.PmtTpInf.LclInstrm == DebtorInstrument.None)
            {
                instructionTyped.PmtTpInf.LclInstrm.Item = "B2B";
            }
            else { instructionTyped.PmtTpInf.LclInstrm.Item = "CORE"; };
            // The creditor agent gets both its BIC and its other-id value from the payment.
            instructionTyped.CdtrAgt.FinInstnId.BIC = payment.CdtrAgt.BICFI;
            instructionTyped.CdtrAgt.FinInstnId.Othr.Id = payment.CdtrAgt.Id;



        }
        protected override void OnSetFinInstnId(object transfer, DebtorPayment payment, DebtorPaymentDetail paymentDetail)
        {
            dynamic tranferTyped = transfer;
            // The debtor agent BIC comes from each payment detail, not from the payment.
            tranferTyped.DbtrAgt.FinInstnId.BIC = paymentDetail.DbtrAgt.BICFI;
        }
        protected override void FillAddress(object address, IPostalAddress sourceAddress)
        {
            dynamic customer = address;

            customer.Ctry = ConvertText(sourceAddress.Ctry);

            // Same fallback as for the creditor, so with no explicit lines exactly two composed
            // lines are written.
            if (sourceAddress.AdrLine.Count == 0)
            {
                //* Default code did not work because SEPA limits the number of address lines to 2 and this would break the 50 character address line rule
                // Model of Betaalvereniging strongly suggests to not use PstlAdr/Twn, PstlAdr/PstCd AND PstlAdr/AdrLine. Cq. we must fill AdrLine or don't fill at all.
                customer.AdrLine.Add(ConvertText(sourceAddress.StrtNm) + " " + ConvertText(sourceAddress.BldgNb));
                customer.AdrLine.Add(ConvertText(sourceAddress.TwnNm) + " " + ConvertText(sourceAddress.PstCd));
            }
            else
            {
                foreach (string adrLine in sourceAddress.AdrLine)
                    customer.AdrLine.Add(ConvertText(adrLine));
            }

            // Runs after all lines are added, so copied explicit lines are truncated as well.
            TrancateAddress(customer);

        }

        /// <summary>
        /// The base calls this factory to get the person identification type of this schema.
        /// </summary>
        protected override object CreatePersonID()
        {
            return new PersonIdentification5();
        }

        /// <summary>
        /// Only the reference is copied from the document information.
        /// </summary>
        protected override void OnSetCdtrRefInf(object rmtInfo, IDocumentInformation remmitanceDocInfo)
        {
            (rmtInfo as dynamic).CdtrRefInf.Ref = remmitanceDocInfo.Ref;
        }

        protected override void OnAddUstrdRemmitanceInfo(object transfer, string value)
        {
            (transfer as dynamic).RmtInf.Ustrd = null;
        }
    }
}
