/*
 * Represents a TzTable.Party row for COM clients and owns three companion objects, a Person, a
 * Debtor and a Creditor, which are created together with the Party. The constructor marks the
 * person as a party person. Reset clears the row and then each companion. Setting ID copies the
 * key into the person's PartyFID, so the two stay linked. Scalar properties go through the base
 * indexer by TzPartyFilter column, while the read-only joined values come from TzPartyFrnFilter.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    [Guid("1E3ED9A3-F64B-4f71-BE88-B71595E2109D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Party : TzDataRow, IParty
    {
        #region Data members

        /// <summary>
        /// Within this class the companions are never reassigned. Reset and the property getters
        /// act on these same instances, so references handed out by Person, Debtor or Creditor stay
        /// valid.
        /// </summary>
        internal Person person = new Person();
        internal Debtor debtor = new Debtor();
        internal Creditor creditor = new Creditor();

        #endregion

        #region Constructor

        public Party()
            : base(TzTable.Party)
        {
            // The person's role is assigned only here, after the field initializers have created
            // it. Reset does not set it again.
            person.PersonRole = TzPersonRole.PartyPerson;
        }

        /// <summary>
        /// Clears the party's own columns first and then each companion, so one call resets the
        /// whole object graph.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            person.Reset();
            debtor.Reset();
            creditor.Reset();
        }

        /// <summary>
        /// Shows the short name and name as "ShortName - Name", for example "AB - Alpha Beta".
        /// </summary>
        public override String ToString()
        {
            return ShortName + " - " + Name;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Hides the base ID with new, so setting it also copies the value into person.PartyFID.
        /// Code that holds the object as a TzDataRow calls the base setter and skips that copy. For
        /// example, ID = 42 leaves both the row key and the person's PartyFID at 42.
        /// </summary>
        public new int ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                person.PartyFID = value;
            }
        }

        public int CountryFID
        {
            get { return this[TzPartyFilter.countryFID].IntValue; }
            set { this[TzPartyFilter.countryFID].Value = value; }
        }

        public int LanguageFID
        {
            get { return this[TzPartyFilter.languageFID].IntValue; }
            set { this[TzPartyFilter.languageFID].Value = value; }
        }

        public string ShortName
        {
            get { return this[TzPartyFilter.shortName].StringValue; }
            set { this[TzPartyFilter.shortName].Value = value; }
        }

        public string Name
        {
            get { return this[TzPartyFilter.name].StringValue; }
            set { this[TzPartyFilter.name].Value = value; }
        }

        public string Line1
        {
            get { return this[TzPartyFilter.line1].StringValue; }
            set { this[TzPartyFilter.line1].Value = value; }
        }

        public string Line2
        {
            get { return this[TzPartyFilter.line2].StringValue; }
            set { this[TzPartyFilter.line2].Value = value; }
        }

        public string City
        {
            get { return this[TzPartyFilter.city].StringValue; }
            set { this[TzPartyFilter.city].Value = value; }
        }

        public string Address1
        {
            get { return this[TzPartyFilter.address1].StringValue; }
            set { this[TzPartyFilter.address1].Value = value; }
        }

        public string Address2
        {
            get { return this[TzPartyFilter.address2].StringValue; }
            set { this[TzPartyFilter.address2].Value = value; }
        }

        public string AddressBlock
        {
            get { return this[TzPartyFilter.addressBlock].StringValue; }
            set { this[TzPartyFilter.addressBlock].Value = value; }
        }

        public string Email
        {
            get { return this[TzPartyFilter.email].StringValue; }
            set { this[TzPartyFilter.email].Value = value; }
        }

        public string Remarks
        {
            get { return this[TzPartyFilter.remarks].StringValue; }
            set { this[TzPartyFilter.remarks].Value = value; }
        }

        public string Telefax
        {
            get { return this[TzPartyFilter.telefax].StringValue; }
            set { this[TzPartyFilter.telefax].Value = value; }
        }

        public string Telephone
        {
            get { return this[TzPartyFilter.telephone].StringValue; }
            set { this[TzPartyFilter.telephone].Value = value; }
        }

        public string Web
        {
            get { return this[TzPartyFilter.web].StringValue; }
            set { this[TzPartyFilter.web].Value = value; }
        }

        public bool IsPrivate
        {
            get { return this[TzPartyFilter.isPrivate].BooleanValue; }
            set { this[TzPartyFilter.isPrivate].Value = value; }
        }

        public int PartyNum
        {
            get { return this[TzPartyFilter.partyNum].IntValue; }
            set { this[TzPartyFilter.partyNum].Value = value; }
        }

        public string FreePartyNum
        {
            get { return this[TzPartyFilter.freePartyNum].StringValue; }
            set { this[TzPartyFilter.freePartyNum].Value = value; }
        }

        #region JoinedParameters

        /// <summary>
        /// The joined values below have getters only and come from TzPartyFrnFilter columns, not
        /// the party's own columns.
        /// </summary>
        public bool IsHaveDebtor
        {
            get { return this[TzPartyFrnFilter.isHaveDebtor].BooleanValue; }
        }

        public bool IsHaveCreditor
        {
            get { return this[TzPartyFrnFilter.isHaveCreditor].BooleanValue; }
        }

        public string CountryCode
        {
            get { return this[TzPartyFrnFilter.country].StringValue; }
        }

        public string LanguageCode
        {
            get { return this[TzPartyFrnFilter.language].StringValue; }
        }

        #endregion

        #region Not used

        public string Zip
        {
            get { return this[TzPartyFilter.zip].StringValue; }
            set { this[TzPartyFilter.zip].Value = value; }
        }

        /// <summary>
        /// MWST-Nummer (UID) der Partei
        /// </summary>
        public string UID
        {
            get { return this[TzPartyFilter.uid].StringValue; }
            set { this[TzPartyFilter.uid].Value = value; }
        }

        #endregion

        /// <summary>
        /// These return the same instances every time. The explicit IParty members below hand out
        /// the same objects typed as interfaces, so COM and .NET callers share one Person, Debtor
        /// and Creditor.
        /// </summary>
        public Person Person
        {
            get { return person; }
        }

        public Debtor Debtor
        {
            get { return debtor; }
        }

        public Creditor Creditor
        {
            get { return creditor; }
        }

        #endregion Properties

        #region Interface IParty

        IPerson IParty.Person
        {
            get { return person; }
        }

        IDebtor IParty.Debtor
        {
            get { return debtor; }
        }

        ICreditor IParty.Creditor
        {
            get { return creditor; }
        }

        #endregion
    }
}
