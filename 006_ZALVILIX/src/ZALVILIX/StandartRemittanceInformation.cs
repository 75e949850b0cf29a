/*
 * One structured remittance entry: referred documents and an optional creditor reference.
 */
using System.Collections.Generic;

namespace ZALVILIX
{
    public class StandartRemittanceInformation : IStandartRemittanceInformation
    {
        /// <summary>
        /// The public field and RfrdDocInf point at the same list.
        /// </summary>
        public List<IDocumentInformation> _docInfos = new List<IDocumentInformation>();

        public List<IDocumentInformation> RfrdDocInf
        {
            get { return _docInfos; }
            set { _docInfos = value; }
        }

        /// <summary>
        /// Unlike the list, this has no default and stays null until assigned.
        /// </summary>
        public CreditorReferenceInformation CdtrRefInf { get; set; }
    }
}
