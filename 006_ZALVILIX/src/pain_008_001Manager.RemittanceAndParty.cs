/*
 * Hooks for filling remittance text and party data on dynamic transfer objects: unstructured text
 * is converted, appended and truncated; several hooks do nothing or return existing data.
 */
namespace ZALVILIX
{
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        protected virtual void OnSetCdtrRefInf(dynamic rmtInfo, IDocumentInformation remmitanceDocInfo)
        {
        }

        protected virtual void OnAddUstrdRemmitanceInfo(dynamic transfer, string value)
        {
            // The converted value is appended to any existing text before truncation, so the limit
            // applies to the combined text.
            if (transfer.RmtInf.Ustrd == null)
                transfer.RmtInf.Ustrd = TruncateUstr(ConvertText(value));
            else
                transfer.RmtInf.Ustrd = TruncateUstr(transfer.RmtInf.Ustrd + ConvertText(value));
        }

        protected virtual dynamic OnAddStrdRemmitanceInfo(dynamic transfer)
        {
            // Returns the existing Strd without creating one.
            return transfer.RmtInf.Strd;
        }

        protected virtual void OnAddPaymentDetail(dynamic instruction, DebtorPaymentDetail paymentDetail, dynamic transfer)
        {
            
        }

        protected virtual void FillParty(dynamic party, IParty sourceParty, bool addAddress)
        {
            party.Nm = ConvertText(sourceParty.Nm);
            // The address goes into the existing party.PstlAdr.
            if (addAddress)
                this.FillAddress(party.PstlAdr, sourceParty.PstlAdr);
        }
    }
}
