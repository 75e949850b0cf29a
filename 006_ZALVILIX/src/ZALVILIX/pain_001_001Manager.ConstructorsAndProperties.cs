/*
 * Builds and edits the group header of a customer credit-transfer initiation document held by the
 * base manager. The constructor that takes a client writes a generated, checked MsgId and the
 * current time into the header, then calls the abstract OnSetHeader hook with that client. The
 * other constructor only stores an empty Party. Later changes to the software name or version call
 * OnSetHeader again with the stored client. Text passes through the injected converter, and
 * strings are truncated to 140 characters.
 */
using System;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    public abstract partial class pain_001_001Manager : XmlDocumentManager
    {
		public pain_001_001Manager(IParty client, Object document, ITextConverter textConverter)
			:base(document)
		{
			_client = client;
			_textConverter = textConverter;

			// MsgId and CreDtTm are written before OnSetHeader, so the hook runs on a header that
			// already holds both.
			Document.CstmrCdtTrfInitn.GrpHdr.MsgId = GetMessageID();
            CheckCorrectIdText("MsgId", Document.CstmrCdtTrfInitn.GrpHdr.MsgId);
            Document.CstmrCdtTrfInitn.GrpHdr.CreDtTm = DateTime.Now;
			OnSetHeader(client);
        }

		public pain_001_001Manager(Object document, ITextConverter textConverter)
			: base(document)
		{
			_textConverter = textConverter;

			// An empty Party keeps UpdateHeader from passing null; MsgId and CreDtTm stay unset
			// here.
			_client = new Party();
		}

		protected abstract System.Type CreditorRemmitanceInfoDocumentTypeEnum { get; }

		protected abstract Object CreateAccountID();
		protected abstract Object CreateAmount();

		private IParty _client;
		private string _softwareName;
		private string _softwareVersion;
		private Obbenix.Core.ISO20022.TextConvertion.ITextConverter _textConverter;

		protected string ConvertText(string input)
		{
			return _textConverter.Convert(input);
		}

		protected override string TruncateUstr(string input)
		{
			return Truncate(input, 140);
		}

		private string Truncate(string input, int maxLength)
		{
			// A 150-character input returns its first 137 characters plus "...", 140 in total; 140
			// characters come back unchanged.
			if (input.Length > maxLength)
			{
				return input.Substring(0, maxLength - 3) + "...";
			}

			return input;
		}

		protected void UpdateHeader()
		{
			OnSetHeader(_client);
		}

		/// <summary>
		/// Unikatni ID prikazu
		/// </summary>
		public string MessageID
		{
            get
            {
                return Document.CstmrCdtTrfInitn.GrpHdr.MsgId;
            }
            set
            {
                Document.CstmrCdtTrfInitn.GrpHdr.MsgId = value;                
            }
		}

        public IParty Client
        {
            get
            {
                return _client;
            }
        }

		/// <summary>
		/// Nazov aplikacie
		/// </summary>
		public string SoftwareName
		{
			get
			{
				// Only the name goes through the converter on read; SoftwareVersion is returned as
				// stored.
				return ConvertText(_softwareName);
			}
			set
			{
				_softwareName = value;
				// Each assignment runs OnSetHeader again with the stored client.
				UpdateHeader();
			}
		}

		/// <summary>
		/// Verzia aplikacie
		/// </summary>
		public string SoftwareVersion
		{
			get
			{
				return _softwareVersion;
			}
			set
			{
				_softwareVersion = value;
				UpdateHeader();
			}
		}

		public virtual bool AddDebtorAddress
		{
			get
			{
				// Always true here; subclasses may override it.
				return true;
			}
		}
	}
}
