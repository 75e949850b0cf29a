namespace ZALVILIX
{
    /// <summary>
    /// Base class for Message Manager for message  V03  CustomerDirectDebitInitiationV03
    /// </summary>
    public  abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        #region Class Methods

        /// <summary>
        /// Function which sets the header in PMP
        /// </summary>
        /// <param name="client">ClientProperties object which has details for the header</param>
        protected virtual void OnSetHeader(IParty client)
        {
            // The header names the software that built the message. Nm takes the software name and
            // Othr takes its version.
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.CtctDtls.Nm = SoftwareName;
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.CtctDtls.Othr = _softwareVersion;
        }

        /// <summary>
        /// Functions for setting the Institution ID
        /// </summary>
        /// <param name="FinInstnId">FinInstId object</param>
        /// <param name="payment">DebtorPayment containing the needed information</param>
        protected virtual void OnSetFinInstID(object FinInstnId, DebtorPayment payment)
        {
            ((dynamic)FinInstnId).ClrSysMmbId.MmbId = payment.CdtrAgt.BC;
            ((dynamic)FinInstnId).Othr.Id = payment.CdtrAgt.Id;
        }

        /// <summary>
        /// Function which sets the creditor scheme id of the payment
        /// </summary>
        /// <param name="payment">Payment information object</param>
        /// <param name="senderId">Creditor scheme id</param>
        protected virtual void SetSenderId(object payment, string senderId)
        {
            ((dynamic)payment).CdtrSchmeId.Id.Item.Othr.Id = senderId;
            // The hook runs only after the scheme id is written, so an override sees the payment
            // already filled in. The base hook does nothing. If any object along the
            // CdtrSchmeId.Id.Item.Othr path is null, the dynamic write above throws, and this hook
            // is not reached.
            OnSetSenderId(senderId);
        }

        /// <summary>
        /// Replacable event for setting private Sender Id
        /// </summary>
        /// <param name="senderId"></param>
        protected virtual void OnSetSenderId(string senderId)
        {
            //Override method for setting private Sender Id
        }

        #endregion Class Methods
    }
}
