/*
 * Fills the initiating-party block of a pain.001 group header from a client party and the
 * software's own name and version, then passes that party to a final string step.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZALVILIX
{
    public abstract partial class pain_001_001Manager :  XmlDocumentManager
    {

        /// <summary>
        /// Precondition: client and client.PstlAdr must be non-null, or the member reads below
        /// throw.
        /// </summary>
        protected virtual void OnSetHeader(IParty client)
        {
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.Nm = ConvertText(client.Nm);
            // The contact details carry the software identity, not the client's.
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Nm = SoftwareName;
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr = SoftwareVersion;
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.PstlAdr.StrtNm = ConvertText(client.PstlAdr.StrtNm);
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.PstlAdr.BldgNb = ConvertText(client.PstlAdr.BldgNb);
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.PstlAdr.PstCd = ConvertText(client.PstlAdr.PstCd);
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.PstlAdr.TwnNm = ConvertText(client.PstlAdr.TwnNm);
            Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.PstlAdr.Ctry = ConvertText(client.PstlAdr.Ctry);
            // Runs last, so it sees every value assigned above.
            TrancatePartyStrings(Document.CstmrCdtTrfInitn.GrpHdr.InitgPty);
        }
    }
}
