/*
 * Sets up a pain.008.001 direct debit initiation manager over a dynamic document. The constructor
 * that takes a client fills the group header's message ID, creation time and initiating party
 * name, trims party strings, then refreshes the header. The other constructor only stores the text
 * converter. Setting the software name or version refreshes the header again.
 */
using System;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        private readonly IParty _client;
        private string _softwareName;
        private string _softwareVersion;
        private readonly ITextConverter _textConverter;

        public pain_008_001Manager(IParty client, dynamic document, ITextConverter textConverter) : base((object)document)
        {
            // Assigned first because the header name and UpdateHeader below both read _client.
            _client = client;
            _textConverter = textConverter;

            Document.CstmrDrctDbtInitn.GrpHdr.MsgId = GetMessageID();
            Document.CstmrDrctDbtInitn.GrpHdr.CreDtTm = DateTime.Now;
            Document.CstmrDrctDbtInitn.GrpHdr.InitgPty.Nm = ConvertText(_client.Nm);

            TrancatePartyStrings(Document.CstmrDrctDbtInitn.GrpHdr.InitgPty);

            UpdateHeader();
        }

        public pain_008_001Manager(dynamic document, ITextConverter textConverter) : base((object)document)
        {
            // _client stays null here, so any later UpdateHeader call hands null to OnSetHeader.
            _textConverter = textConverter;
        }

        /// <summary>
        /// Null becomes an empty string and trailing spaces are trimmed before conversion, so "Ab
        /// " reaches the converter as "Ab".
        /// </summary>
        protected string ConvertText(string input) => _textConverter.Convert(input?.TrimEnd() ?? string.Empty);

        public string SoftwareName
        {
            // Returns converted text while the stored value stays as set.
            get => ConvertText(_softwareName);
            set { _softwareName = value; UpdateHeader(); }
        }

        public string SoftwareVersion
        {
            get => _softwareVersion;
            set { _softwareVersion = value; UpdateHeader(); }
        }

        protected abstract dynamic CreatePersonID();

        public string MessageID
        {
            get => (string)Document.CstmrDrctDbtInitn.GrpHdr.MsgId;
            set => Document.CstmrDrctDbtInitn.GrpHdr.MsgId = value;
        }

        protected virtual bool SetCurrency => true;


        protected void UpdateHeader()
        {
            OnSetHeader(_client);
        }
    }
}
