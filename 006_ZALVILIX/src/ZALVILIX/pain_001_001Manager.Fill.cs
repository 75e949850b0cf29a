using System.IO.Compression;

namespace ZALVILIX
{
    /// <summary>
    /// provide function used to create pain.001.001.02/pain.001.001.03 documents.
    /// </summary>
    public abstract partial class pain_001_001Manager : XmlDocumentManager
    {
        /// <summary>
        /// Fill BIC element
        /// </summary>
        /// <param name="bank"></param>
        /// <param name="sourceBank"></param>
        protected virtual void OnFillBank(dynamic bank, IBank sourceBank)
        {
            // set code
            bank.FinInstnId.BICFI = sourceBank.BICFI;
        }

        /// <summary>
        /// Add StrdRmtInf, return the added element
        /// </summary>
        /// <param name="transfer"></param>
        protected virtual dynamic OnAddStrdRemmitanceInfo(dynamic transfer)
        {
            // The new item is created from the Strd list itself and added before it is returned,
            // so the caller fills an element that is already part of the document.
            dynamic strdRmtInf = CreateListProperyObject(transfer.RmtInf.Strd);
            transfer.RmtInf.Strd.Add(strdRmtInf);
            return strdRmtInf;
        }

        /// <summary>
        /// Add UStrdRmtInf, fill value
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="value"></param>
        protected virtual void OnAddUstrdRemmitanceInfo(dynamic transfer, string value)
        {
            // Text is converted before truncation, so the length limit applies to the converted
            // string rather than to the raw input.
            transfer.RmtInf.Ustrd.Add(TruncateUstr(ConvertText(value)));
        }
        /// <summary>
        /// Set service level as a code value.
        /// </summary>
        protected virtual void SetSvcLvl(dynamic svcLvl, string value)
        {
            svcLvl.Item = value;
            // Item and ItemElementName form a choice pair: the name marks Item as a code (Cd), so
            // both must be set together.
            svcLvl.ItemElementName = GetEnumValue(svcLvl.ItemElementName, ItemType.Cd);
        }
        /// <summary>
        /// Fill PmtId element
        /// </summary>
        /// <param name="PmtId"></param>
        /// <param name="paymentDetail"></param>
        protected virtual void OnFillPmtId(dynamic PmtId, ICreditorPaymentDetail paymentDetail)
        {
        }

        /// <summary>
        /// Fill Party element
        /// </summary>
        /// <param name="party"></param>
        /// <param name="sourceParty"></param>
        /// <param name="addAddress"></param>
        protected virtual void FillParty(dynamic party, IParty sourceParty, bool addAddress)
        {
            // set name
            party.Nm = ConvertText(sourceParty.Nm);

            // set address
            if (addAddress)
                FillAddress(party.PstlAdr, sourceParty.PstlAdr);

            // correct strings
            TrancatePartyStrings(party);
        }
    }
}
