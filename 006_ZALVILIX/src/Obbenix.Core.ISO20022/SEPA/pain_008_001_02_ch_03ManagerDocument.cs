/*
 * Specializes the base pain.008 direct-debit manager for the ch_03 document schema. The
 * constructors hand the base either a new empty Document or an existing one, plus the SEPA text
 * converter. The overrides supply ch_03-specific identification objects and fill the sender and
 * remittance fields. Remittance overrides use dynamic member access because the base passes them
 * untyped objects.
 */
namespace ZALVILIX
{
    public class pain_008_001_02_ch_03Manager : pain_008_001Manager
    {
        public pain_008_001_02_ch_03Manager(IParty client)
            : base(client, new ZALVILIX.pain_008_001_02_ch_03.Document(), Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter)
        {
        }

        public pain_008_001_02_ch_03Manager(ZALVILIX.pain_008_001_02_ch_03.Document document)
            :base(document, Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter)
        {
        }

        protected override object CreatePersonID()
        {
            return new ZALVILIX.pain_008_001_02_ch_03.PersonIdentification5();
        }

        protected override void OnSetHeader(IParty client)
        {
            base.OnSetHeader(client);
        }

        protected override void OnSetSenderId(string senderId)
        {
            base.OnSetSenderId(senderId);

            // Runs after the base call, so this organisation ID, whose Othr.Id holds the converted
            // sender id, replaces any Item the base step assigned.
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Id.Item = new ZALVILIX.pain_008_001_02_ch_03.OrganisationIdentification4()
            {
                Othr = new ZALVILIX.pain_008_001_02_ch_03.GenericOrganisationIdentification1
                {
                    Id = ConvertText(senderId)
                }
            };
        }

        private new ZALVILIX.pain_008_001_02_ch_03.Document Document
        {
            // Yields null if the base document is not a ch_03 Document, and the member accesses in
            // OnSetSenderId would then throw.
            get { return base.Document as ZALVILIX.pain_008_001_02_ch_03.Document; }
        }

        protected override object CreateAccountID()
        {
            return new ZALVILIX.pain_008_001_02_ch_03.GenericAccountIdentification1();
        }

        protected override void OnSetCdtrRefInf(object rmtInfo, IDocumentInformation remmitanceDocInfo)
        {
            dynamic dyn = rmtInfo;

            dyn.CdtrRefInf.Ref = remmitanceDocInfo.Ref;
            dyn.CdtrRefInf.Tp.CdOrPrtry.Item = remmitanceDocInfo.Prtry;
        }

        protected override void OnAddUstrdRemmitanceInfo(object transfer, string value)
        {
            dynamic dyn = transfer;
            // Keeps the structured creditor reference and unstructured text exclusive: once a Ref
            // exists, Ustrd is cleared and the value is dropped.
            if (dyn.RmtInf.Strd.CdtrRefInf.Ref != null)
            {
                dyn.RmtInf.Ustrd = null;
                return;
            }

            if (dyn.RmtInf.Ustrd == null)
            {
                dyn.RmtInf.Ustrd = TruncateUstr(ConvertText(value));
                return;
            }

            // Appends with a space separator and then truncates. For example, an existing "A" plus
            // a value of "B" becomes TruncateUstr("A B").
            dyn.RmtInf.Ustrd = TruncateUstr(dyn.RmtInf.Ustrd + " " + ConvertText(value));
        }

    }
}
