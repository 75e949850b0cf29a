namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.BankAccount: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class BankAccount
    {
        public int id { get; set; }
        public string name { get; set; }
        public string iban { get; set; }
        public string accountNum { get; set; }
        public decimal creditLine { get; set; }
        public int accountFID { get; set; }
        public int bankFID { get; set; }
        public int bankAccountTypeFID { get; set; }
        public int bankAccountType { get; set; }
        public string accountCode { get; set; }
        public string bankCode { get; set; }
        public string currencyCode { get; set; }
        public string senderID { get; set; }
    }
}
