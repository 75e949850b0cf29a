/*
 * Adapts a generic direct-debit initiation manager to the CH 02 document schema. The constructors
 * pass the base class either a new empty schema document or an existing one, plus the Sepa text
 * converter. The overridden members fill schema-specific fields and create identification objects
 * of this schema's types. The private Document property casts the base document back to the schema
 * type so sender details can be written directly.
 */
namespace ZALVILIX
{
    /// <summary>
    /// This class holds logic specific to the CH 02 version of Document type
    /// </summary>
    public class pain_008_001_02_ch_02Manager : pain_008_001Manager 
    {
        public pain_008_001_02_ch_02Manager(IParty client) : base(client, new pain_008_001_02_ch_02.Document(), Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter) { }
        public pain_008_001_02_ch_02Manager(pain_008_001_02_ch_02.Document document) : base(document, Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter) { }

        #region Private Helper Methods

        /// <summary>
        /// Sets the header information
        /// </summary>
        protected override void OnSetHeader(IParty client)
        {
            base.OnSetHeader(client);
        }
        protected override void OnSetFinInstID(dynamic FinInstnId, DebtorPayment payment)
        {
            // Only the clearing-system member id is set, from the creditor agent's BC value;
            // dynamic binding resolves these member names at runtime.
            FinInstnId.ClrSysMmbId.MmbId = payment.CdtrAgt.BC;
        }
        protected override void OnSetCdtrRefInf(dynamic rmtInfo, IDocumentInformation remmitanceDocInfo)
        {
            rmtInfo.CdtrRefInf.Tp.CdOrPrtry.Item = remmitanceDocInfo.Prtry;
            rmtInfo.CdtrRefInf.Ref = remmitanceDocInfo.Ref;
        }
        protected override object CreatePersonID()
        {
            return new pain_008_001_02_ch_02.PersonIdentification5();
        }
        protected override void OnSetSenderId(string senderId)
        {
            // The base step runs first, then its initiating-party Id.Item is replaced with an
            // organisation id whose text passes through the converter.
            base.OnSetSenderId(senderId);

            this.Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item 
                = new pain_008_001_02_ch_02.OrganisationIdentification4()
                {
                    Othr = new pain_008_001_02_ch_02.GenericOrganisationIdentification1()
                    {
                        Id = this.ConvertText(senderId)
                    }
                };
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// A strongly typed instance of the document
        /// </summary>
        private pain_008_001_02_ch_02.Document Document
        {
            get
            {
                // The "as" cast yields null if the base document is not a CH 02 document.
                return base.Document as pain_008_001_02_ch_02.Document;
            }
        }

        /// <summary>
        /// Gets an empty generic account identification object
        /// </summary>
        protected override object CreateAccountID()
        {
            return new pain_008_001_02_ch_02.GenericAccountIdentification1();
        }

        #endregion
    }

}
