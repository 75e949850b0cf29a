/*
 * Holds a party's address and contact columns as a COM-visible data row, together with an attached
 * Person, Debtor and Creditor. Reset creates all three before the base reset. The ID setter copies
 * each new ID into Person.PartyFID, so the person follows its party's ID. The interface-typed
 * Person, Debtor and Creditor properties return the same objects for COM callers, and ToString
 * shows ShortName and Name.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [Guid("90E74E64-55C9-4762-B60F-95033738186E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [MapAttribute("Party")]
    public class Party : TzDataRow<int>, IParty
    {
        [Map("partyID")]
        public override int ID { get { return base.ID; } set { base.ID = value; Person.PartyFID = value; } }
        [Map("countryFID")]
        public int CountryFID { get; set; }
        [Map("languageFID")]
        public int LanguageFID { get; set; }
        [Map("shortName")]
        public string ShortName { get; set; }
        [Map("name")]
        public string Name { get; set; }
        [Map("line1")]
        public string Line1 { get; set; }
        [Map("line2")]
        public string Line2 { get; set; }
        [Map("city")]
        public string City { get; set; }
        [Map("address1")]
        public string Address1 { get; set; }
        [Map("address2")]
        public string Address2 { get; set; }
        [Map("addressBlock")]
        public string AddressBlock { get; set; }
        [Map("email")]
        public string Email { get; set; }
        [Map("remarks")]
        public string Remarks { get; set; }
        [Map("telefax")]
        public string Telefax { get; set; }
        [Map("telephone")]
        public string Telephone { get; set; }
        [Map("web")]
        public string Web { get; set; }
        [Map("isPrivate")]
        public bool IsPrivate { get; set; }
        [Map("partyNum")]
        public int PartyNum { get; set; }
        [Map("freePartyNum")]
        public string FreePartyNum { get; set; }
        [Map("zip")]
        public string Zip { get; set; }
        /// <summary>
        /// IsHaveDebtor, IsHaveCreditor, CountryCode and LanguageCode have internal setters, so
        /// only code in this assembly fills them.
        /// </summary>
        [Map("isHaveDebtor")]
        public bool IsHaveDebtor { get; internal set; }
        [Map("isHaveCreditor")]
        public bool IsHaveCreditor { get; internal set; }
        [Map("country")]
        public string CountryCode { get; internal set; }
        [Map("language")]
        public string LanguageCode { get; internal set; }

        [MapHide]
        public Person Person { get; internal set; }
        [MapHide]
        IPerson IParty.Person { get { return Person; } }
        
        [MapHide]
        public Debtor Debtor { get; internal set; }
        [MapHide]
        IDebtor IParty.Debtor { get { return Debtor; } }

        [MapHide]
        public Creditor Creditor { get; internal set; }
        [MapHide]
        ICreditor IParty.Creditor { get { return Creditor; } }

        public override void Reset()
        {
            // The three objects are created before base.Reset, so they already exist if the base
            // reset assigns ID and reaches Person through the setter. The person is then marked
            // with the PartyPerson role.
            Debtor = new Debtor();
            Creditor = new Creditor();
            Person = new Person();
            Person.PersonRole = TzPersonRole.PartyPerson;
            base.Reset();
        }
        public override string ToString()
        {
            return ShortName + " - " + Name;
        }

    }
}
