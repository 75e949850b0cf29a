namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Party: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Party
    {
        public int id { get; set; }
        public int countryFID { get; set; }
        public int languageFID { get; set; }
        public string shortName { get; set; }
        public string name { get; set; }
        public string line1 { get; set; }
        public string line2 { get; set; }
        public string city { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string addressBlock { get; set; }
        public string email { get; set; }
        public string remarks { get; set; }
        public string telefax { get; set; }
        public string telephone { get; set; }
        public string web { get; set; }
        public bool isPrivate { get; set; }
        public int partyNum { get; set; }
        public string freePartyNum { get; set; }
        public bool isHaveDebtor { get; set; }
        public bool isHaveCreditor { get; set; }
        public string countryCode { get; set; }
        public string languageCode { get; set; }
        public string zip { get; set; }
        public string uid { get; set; }
        public Person person { get; set; }
        public Debtor debtor { get; set; }
        public Creditor creditor { get; set; }
    }
}
