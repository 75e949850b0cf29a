namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   People in Obbenix.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     A party is a Person, who plays roles in Obbenix like a Debtor or
    ///     Creditor. A Party itself has the details of the name and address of
    ///     the person.
    ///   </para>
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1E3ED9A3-F64B-4F71-BE88-B71595E2109D")]
    [ComVisible(true)]
    public class Party : TzDataRow, IParty
    {
        internal Person person = new Person();
        internal Debtor debtor = new Debtor();
        internal Creditor creditor = new Creditor();

        /// <summary>
        ///   Initializes a new instance of the Party class.
        /// </summary>
        public Party() : base(TzTable.Party)
        {
            this.person.PersonRole = TzPersonRole.Debtor;
        }

        /// <summary>
        ///   Sets the internal state of the TzObject to its default value.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.person.Reset();
            this.debtor.Reset();
            this.creditor.Reset();
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.ShortName + " - " + this.Name;
        }

        /// <summary>
        ///   Gets or sets the ID for this party.
        /// </summary>
        public new int ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                this.person.PartyFID = value;
            }
        }

        /// <summary>
        ///   Gets or sets the country fid of an party.
        /// </summary>
        public int CountryFID
        {
            get { return this[TzPartyFilter.CountryFID].IntValue; }
            set { this[TzPartyFilter.CountryFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the language for the party.
        /// </summary>
        public int LanguageFID
        {
            get { return this[TzPartyFilter.LanguageFID].IntValue; }
            set { this[TzPartyFilter.LanguageFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the short name of the party.
        /// </summary>
        public string ShortName
        {
            get { return this[TzPartyFilter.ShortName].StringValue; }
            set { this[TzPartyFilter.ShortName].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the name of the party.
        /// </summary>
        public string Name
        {
            get { return this[TzPartyFilter.Name].StringValue; }
            set { this[TzPartyFilter.Name].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the first extra line for the party's address.
        /// </summary>
        public string Line1
        {
            get { return this[TzPartyFilter.Line1].StringValue; }
            set { this[TzPartyFilter.Line1].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the second extra line for the party's address.
        /// </summary>
        public string Line2
        {
            get { return this[TzPartyFilter.Line2].StringValue; }
            set { this[TzPartyFilter.Line2].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the city part of the Address.
        /// </summary>
        public string City
        {
            get { return this[TzPartyFilter.City].StringValue; }
            set { this[TzPartyFilter.City].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the first line of the Address.
        /// </summary>
        public string Address1
        {
            get { return this[TzPartyFilter.Address1].StringValue; }
            set { this[TzPartyFilter.Address1].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the second line of the Address.
        /// </summary>
        public string Address2
        {
            get { return this[TzPartyFilter.Address2].StringValue; }
            set { this[TzPartyFilter.Address2].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the address block for the party.
        /// </summary>
        public string AddressBlock
        {
            get { return this[TzPartyFilter.AddressBlock].StringValue; }
            set { this[TzPartyFilter.AddressBlock].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the email address for the party.
        /// </summary>
        public string Email
        {
            get { return this[TzPartyFilter.Email].StringValue; }
            set { this[TzPartyFilter.Email].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the remarks for the party.
        /// </summary>
        public string Remarks
        {
            get { return this[TzPartyFilter.Remarks].StringValue; }
            set { this[TzPartyFilter.Remarks].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the telefax number for the party.
        /// </summary>
        public string Telefax
        {
            get { return this[TzPartyFilter.Telefax].StringValue; }
            set { this[TzPartyFilter.Telefax].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the telephone number for the party.
        /// </summary>
        public string Telephone
        {
            get { return this[TzPartyFilter.Telephone].StringValue; }
            set { this[TzPartyFilter.Telephone].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the website of the party.
        /// </summary>
        public string Web
        {
            get { return this[TzPartyFilter.Web].StringValue; }
            set { this[TzPartyFilter.Web].Value = value; }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether or not the party is
        ///   private.
        /// </summary>
        public bool IsPrivate
        {
            get { return this[TzPartyFilter.IsPrivate].BooleanValue; }
            set { this[TzPartyFilter.IsPrivate].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the party number. Use a unique number to identify
        ///   this person.
        /// </summary>
        public int PartyNum
        {
            get { return this[TzPartyFilter.PartyNum].IntValue; }
            set { this[TzPartyFilter.PartyNum].Value = value; }
        }

        /// <summary>
        ///   Gets or sets a user-defined id for the party. Use this property to
        ///   identity the party
        /// </summary>
        public string FreePartyNum
        {
            get { return this[TzPartyFilter.FreePartyNum].StringValue; }
            set { this[TzPartyFilter.FreePartyNum].Value = value; }
        }

        /// <summary>
        ///   Gets a value indicating whether or not the party has a debtor.
        /// </summary>
        public bool IsHaveDebtor
        {
            get { return this[TzPartyFrnFilter.IsHaveDebtor].BooleanValue; }
        }

        /// <summary>
        ///   Gets a value indicating whether or not the party has a creditor.
        /// </summary>
        public bool IsHaveCreditor
        {
            get { return this[TzPartyFrnFilter.IsHaveCreditor].BooleanValue; }
        }

        /// <summary>
        ///   Gets the country code for the party.
        /// </summary>
        public string CountryCode
        {
            get { return this[TzPartyFrnFilter.CountryCode].StringValue; }
        }

        /// <summary>
        ///   Gets the language code for the party.
        /// </summary>
        public string LanguageCode
        {
            get { return this[TzPartyFrnFilter.LanguageCode].StringValue; }
        }

        /// <summary>
        ///   Gets or sets the zip for the party.
        /// </summary>
        public string Zip
        {
            get { return this[TzPartyFilter.Zip].StringValue; }
            set { this[TzPartyFilter.Zip].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the VAT-ID for the party.
        /// </summary>
        public string UID
        {
            get { return this[TzPartyFilter.UID].StringValue; }
            set { this[TzPartyFilter.UID].Value = value; }
        }

        /// <summary>
        ///   Gets the person for this party.
        /// </summary>
        public Person Person
        {
            get { return this.person; }
        }

        /// <summary>
        ///   Gets the debtor for this party.
        /// </summary>
        public Debtor Debtor
        {
            get { return this.debtor; }
        }

        /// <summary>
        ///   Gets the creditor for this party.
        /// </summary>
        public Creditor Creditor
        {
            get { return this.creditor; }
        }

        IPerson IParty.Person
        {
            get { return this.person; }
        }

        IDebtor IParty.Debtor
        {
            get { return this.debtor; }
        }

        ICreditor IParty.Creditor
        {
            get { return this.creditor; }
        }
    }
}
