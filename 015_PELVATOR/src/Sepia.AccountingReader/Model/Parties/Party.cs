/*
 * Business partner record with short and full name, privacy flag, remarks, and address and contact
 * fields. The country, language and the optional debtor and creditor roles are linked after
 * construction.
 */
namespace Obbenix.Core.Migration.Model.Parties
{
    public class Party
    {
        public Party(string freePartyNum, bool isPrivate, string shortName, string name, string remarks, string zip,
                     string city, string telephone, string telefax, string web, string email, string address1,
                     string address2, string addressBlock, string line1, string line2)
        {
            FreePartyNum = freePartyNum;
            IsPrivate = isPrivate;
            ShortName = shortName;
            Name = name;
            Remarks = remarks;
            Zip = zip;
            City = city;
            Telephone = telephone;
            Telefax = telefax;
            Web = web;
            Email = email;
            Address1 = address1;
            Address2 = address2;
            AddressBlock = addressBlock;
            Line1 = line1;
            Line2 = line2;
            // Each party gets its own empty Person. The property has no setter, so contact data is
            // changed on this instance rather than replaced.
            Person = new Person();
        }

        public string FreePartyNum { get; }
        public bool IsPrivate { get; }
        public string ShortName { get; }
        public string Name { get; }
        public string Remarks { get; }
        public string Zip { get; }
        public string City { get; }
        public string Telephone { get; }
        public string Telefax { get; }
        public string Web { get; }
        public string Email { get; }
        public string Address1 { get; }
        public string Address2 { get; }
        public string AddressBlock { get; }
        public string Line1 { get; }
        public string Line2 { get; }

        public Country Country { get; set; }
        public Language Language { get; set; }
        public Person Person { get; }
        /// <summary>
        /// Both roles may be set, or one, or neither; each stays null until it is assigned.
        /// </summary>
        public Debtor Debtor { get; set; }
        public Creditor Creditor { get; set; }
    }
}
