namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Payment: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Payment
    {
        public Payment()
        {
            paymentDetails = new List<PaymentDetail>();
        }

        public int personRole { get; set; }
        public int paymentTransactionType { get; set; }
        public Guid id { get; set; }
        public int accountFID { get; set; }
        public int partyFID { get; set; }
        public int personRoleFID { get; set; }
        public string text { get; set; }
        public int paymentTransactionTypeFID { get; set; }
        public decimal amount { get; set; }
        public decimal amountFC { get; set; }
        public decimal paymentRate { get; set; }
        public int paymentNum { get; set; }
        public string accountCode { get; set; }
        public string accountName { get; set; }
        public string currencyCode { get; set; }
        public int currencyFID { get; set; }
        public int partyNum { get; set; }
        public string partyName { get; set; }
        public string partyShortName { get; set; }
        public string freePartyNum { get; set; }
        public int invoiceCount { get; set; }
        public Transaction transaction { get; set; }
        public List<PaymentDetail> paymentDetails { get; set; }
        public bool isDeleted { get; set; }
    }
}
