/*
 * Builds and reads a Swiss variant of a pain.001 credit transfer document on top of a shared base
 * manager, which takes the document and a text converter from the constructors. The overrides
 * supply this variant's object types and adjust the fields the base fills: the header gets the
 * initiating party plus software name and version, party addresses are cut to two lines, and
 * unstructured remittance text is converted, appended and truncated.
 */
using System;
using Obbenix.Core.ISO20022;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    // Beispiele
    // https://www.six-interbank-clearing.com/dam/downloads/en/standardization/iso/swiss-recommendations-implementation-guidelines/csd_credit_transfer_pain_001_final.pdf

    /// <summary>
    /// Wraps the pain_001_001_03_ch_02.Document for reading and assigning values.
    /// </summary>
    public class pain_001_001_03_ch_02Manager : pain_001_001Manager
    {
        /// <summary>
        /// Starts from a new, empty variant document for the given client.
        /// </summary>
        public pain_001_001_03_ch_02Manager(IParty client)
            : base(client, new pain_001_001_03_ch_02.Document(), TextConverter.SepaConverter)
        {
        }

        /// <summary>
        /// Wraps an existing document.
        /// </summary>
        public pain_001_001_03_ch_02Manager(pain_001_001_03_ch_02.Document document)
            : base(document, TextConverter.SepaConverter)
        {
        }

        protected override void OnSetHeader(IParty client)
        {
            this.Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.Nm = ConvertText(client.Nm);
            // Truncation runs after the converted name is assigned, so the stored name is the
            // truncated, converted one.
            TrancatePartyStrings(this.Document.CstmrCdtTrfInitn.GrpHdr.InitgPty);
            this.Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Nm = 
                SoftwareName;
            this.Document.CstmrCdtTrfInitn.GrpHdr.InitgPty.CtctDtls.Othr = 
                SoftwareVersion;
        }

        public override bool AddDebtorAddress
        {
            get { return false; }
        }

        #region Factoryfunktionen, welche dieses Dokument zusammenbauen

        protected override Type CreditorRemmitanceInfoDocumentTypeEnum
        {
            get { return typeof(pain_001_001_03_ch_02.DocumentType3Code); }
        }

        protected override void FillParty(dynamic party, IParty sourceParty, bool addAddress)
        {
            // The cast to object binds the base call at compile time instead of dispatching it
            // dynamically.
            base.FillParty((object)party, sourceParty, addAddress);

            if (party.PstlAdr.AdrLine.Count > 2)
            {
                party.PstlAdr.AdrLine.RemoveRange(2,
                    party.PstlAdr.AdrLine.Count - 2);
            }
        }

        protected override object OnCreatePaymentInstruction(object instruction)
        {
            // Returns the instruction unchanged.
            return instruction;
        }

        protected override object CreateAccountID()
        {
            return new pain_001_001_03_ch_02.GenericAccountIdentification1CH();
        }

        protected override object CreateAmount()
        {
            return new pain_001_001_03_ch_02.ActiveOrHistoricCurrencyAndAmount();
        }

        protected override void OnFillBank(dynamic bank, IBank sourceBank)
        {
            // Only the BIC is copied from the source bank.
            bank.FinInstnId.BIC = sourceBank.BICFI;
        }

        protected override object OnAddStrdRemmitanceInfo(dynamic transfer)
        {
            return transfer.RmtInf.Strd;
        }

        protected override void OnAddUstrdRemmitanceInfo(dynamic transfer, string value)
        {
            // Strd / UstrdRemmitanceInfo hat das Feld .Strd und kann optional auch gefüllt sein.
            if (transfer.RmtInf.Ustrd == null)
            {
                transfer.RmtInf.Ustrd = TruncateUstr(ConvertText(value));
                return;
            }
            // New text is appended to the existing text before truncating, so the earliest text
            // survives and later text is cut off first.
            transfer.RmtInf.Ustrd = TruncateUstr(transfer.RmtInf.Ustrd + ConvertText(value));
        }
        #endregion

    }
}
