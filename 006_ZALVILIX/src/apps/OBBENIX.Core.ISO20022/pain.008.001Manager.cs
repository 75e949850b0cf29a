namespace ZALVILIX
{
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        /// <summary>
        /// Method sets id and scheme name depending on service level
        /// </summary>
        /// <param name="CdtrSchmeId">Target object to set values</param>
        /// <param name="serviceLevel">Indicates which scheme name will be set (CHDD, CHLS)</param>
        /// <param name="senderID">
        /// Sender identification, stored as the scheme identifier.
        /// </param>
        protected virtual void OnSetCdtrSchmeId(dynamic CdtrSchmeId, DebtorServiceLevel serviceLevel, string senderID)
        {
            CdtrSchmeId.Id.Item = CreatePersonID();
            if (serviceLevel == DebtorServiceLevel.DD)
            {
                CdtrSchmeId.Id.Item.Othr.SchmeNm.Item = "CHDD"; //DebtorServiceLevel.DD;
            }
            else
            {
                CdtrSchmeId.Id.Item.Othr.SchmeNm.Item = "CHLS"; //DebtorServiceLevel.LS
            }
            CdtrSchmeId.Id.Item.Othr.Id = senderID;
        }
    }
}
