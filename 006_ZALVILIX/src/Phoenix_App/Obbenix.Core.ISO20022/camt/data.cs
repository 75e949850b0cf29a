/*
 * Plain data types filled by the camt parser: an account-level item holds entries, each entry
 * holds entry details and charges, and each entry detail holds transaction details. The
 * amount-bearing types carry a key-currency Amount, a foreign FcAmount with its Currency, and an
 * ExchangeRate that the parser keeps at Amount divided by FcAmount.
 */
using System;
using System.Collections.Generic;

namespace ZALVILIX.camt
{
    /// <summary>
    /// The parser sets Id from all text under Id/Othr and IBAN from Id/IBAN; either may be null.
    /// </summary>
    public class Account : IAccount
    {
        public string IBAN
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }
    }

    public abstract class BLevelItem : IBLevelItem
    {
        /// <summary>
        /// Entries is created here so that the parser can AddRange into it right after new T().
        /// </summary>
        public BLevelItem()
        {
            this.Entries = new List<Entry>();
        }

        /// <summary>
        /// Set only when the account has no IBAN. SequenceNumber is -1 when ElctrncSeqNb is absent.
        /// </summary>
        public string AccounId { get; set; }

        public string IBAN { get; set; }

        public DateTime CreationDate { get; set; }

        public string Id { get; set; }

        public int SequenceNumber { get; set; }

        public List<Entry> Entries { get; set; }
    }

    /// <summary>
    /// When ChrgInclInd is missing, the parser leaves Included false and uses DBIT as the default
    /// code.
    /// </summary>
    public class ChargeRecord
    {
        public Decimal Amount
        {
            get;
            set;
        }

        public String Currency
        {
            get;
            set;
        }

        public CreditDebitCode CreditDebitCode
        {
            get;
            set;
        }

        public Boolean Included
        {
            get;
            set;
        }
    }

    public class Entry : IAmountEntity
    {
        public Entry()
        {
            EntryDetails = new List<EntryDetails>();
            Charges = new List<ChargeRecord>();
        }

        public Decimal Amount { get; set; }
        public Decimal FcAmount { get; set; }
        /// <summary>
        /// Unlike EntryDetails, the rate starts at 0 here until FillAmount sets it.
        /// </summary>
        public Decimal ExchangeRate { get; set; }

        public string Currency { get; set; }

        public CreditDebitCode CreditDebitCode { get; set; }

        public EntryStatus Status { get; set; }

        public string SubFmlyCd { get; set; }

        public DateTime BookingDate { get; set; }

        public DateTime ValueDate { get; set; }

        public string AcctSvcrRef { get; set; }
        public string AddtlNtryInf { get; set; }
        public List<EntryDetails> EntryDetails { get; set; }
        public List<ChargeRecord> Charges { get; set; }
        /// <summary>
        /// Holds 32 uppercase hex characters computed from the Ntry element's XML text.
        /// </summary>
        public string Hash { get; set; } // MD5 Hash of value 

    }

    public class EntryDetails : IAmountEntity
    {
        public EntryDetails()
        {
            this.PaymentID = string.Empty;
            this.IsBatch = false;
            this.TransactionDetails = new List<TransactionDetails>();
        }

        public List<TransactionDetails> TransactionDetails { get; set; }

        public string PaymentID { get; set; }

        public bool IsBatch { get; set; }
        public Decimal Amount { get; set; }
        public Decimal FcAmount { get; set; }
        /// <summary>
        /// The parser fills the amount fields only for batch details, so non-batch details keep
        /// Amount 0 at rate 1.
        /// </summary>
        public Decimal ExchangeRate { get; set; } = 1.0M;
        public string Currency { get; set; }

        public CreditDebitCode CreditDebitCode { get; set; }
    }

    public class GroupHeader
    {
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether this the last page
        /// </summary>
        public bool IsLastPage { get; set; }

        public string MsgId { get; set; }

        /// <summary>
        /// PageNumber stays 0 and IsLastPage false when the header has no MsgPgntn.
        /// </summary>
        public int PageNumber { get; set; }
    }

    public class Party
    {
        /// <summary>
        /// PstlAdr starts as an empty address, but the parser assigns null when no PstlAdr element
        /// exists.
        /// </summary>
        private PostalAddress _address = new PostalAddress();

        public string Nm { get; set; }

        public PostalAddress PstlAdr
        {
            get { return _address; }
            set { this._address = value; }
        }
    }

    public class PostalAddress : IPostalAddress
    {
        /// <summary>
        /// AdrLine starts as an empty list and can be replaced as a whole through its setter.
        /// </summary>
        private List<string> _addressLines = new List<string>();

        public string StrtNm
        {
            get;
            set;
        }

        public string BldgNb
        {
            get;
            set;
        }

        public string PstCd
        {
            get;
            set;
        }

        public string TwnNm
        {
            get;
            set;
        }

        public string Ctry
        {
            get;
            set;
        }

        public List<string> AdrLine
        {
            get { return this._addressLines; }
            set { this._addressLines = value; }
        }
    }

    public class RelatedParties
    {
        /// <summary>
        /// These are placeholders: the parser overwrites each one with null when the party or
        /// account is absent, so they may be null after parsing.
        /// </summary>
        public RelatedParties()
        {
            Dbtr = new Party();
            Cdtr = new Party();
            DbtrAcct = new Account();
            CdtrAcct = new Account();
        }
        public Party Dbtr { get; set; }
        public Account DbtrAcct { get; set; }
        public Party Cdtr { get; set; }
        public Account CdtrAcct { get; set; }
    }
}
