using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    /// <summary>
    /// Summary description for pain_008_001_02Manager.
    /// </summary>
    public class pain_008_001_02Manager : pain_008_001Manager
    {
        public pain_008_001_02Manager(IParty client, string senderID)
            : base(client, new pain_008_001_02.Document(), TextConverter.SepaConverter)
        {

        }
        //
        // Summary:
        //     This should return an object representing a legal id of this persion/country
        //     it should be retourned as an object as it could be both an ISO OrgID or a Person
        //     Id
        //
        // Returns:
        //     The person identification.
        protected override object CreatePersonID()
        {
            return new pain_008_001_02.PersonIdentification5();
        }

        protected override object CreateAccountID()
        {
            return new pain_008_001_02.GenericAccountIdentification1();
        }
        //
        // Summary:
        //     Adds the UStrd remmitance inf.
        protected override void OnAddUstrdRemmitanceInfo(object transfer, string value)
        {
            dynamic payable = transfer;
            payable.RmtInf.Ustrd.Add(TruncateUstr(ConvertText(value)));

        }
        //
        // Summary:
        //     Sets the header. The header contains the contact information to the Initiator
        //     party
        //
        // Parameters:
        //   client:
        //     The personnel that will be cntacted on submission errors.
        protected override void OnSetHeader(IParty client)
        {
            base.OnSetHeader(client);

            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr.BldgNb = ConvertText(client.PstlAdr.BldgNb);
            Document.CstmrDrctDbtInitn.GrpHdr.Authstn.Add(new pain_008_001_02.Authorisation1Choice() { Item = pain_008_001_02.Authorisation1Code.AUTH });
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr.StrtNm = ConvertText(client.PstlAdr.StrtNm); ;
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr.PstCd = ConvertText(client.PstlAdr.PstCd);
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr.TwnNm = ConvertText(client.PstlAdr.TwnNm);
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr.Ctry = ConvertText(client.PstlAdr.Ctry);

            TrancateAddress(Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.PstlAdr);

        }
        //
        // Summary:
        //     Gets the document.
        //
        // Returns:
        //     The document managed by this document manager.
        public pain_008_001_02.Document Document
        {
            get
            {
                return base.Document as pain_008_001_02.Document;
            }
        }
    }
}
