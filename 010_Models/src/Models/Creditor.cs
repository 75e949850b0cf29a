namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Creditor: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Creditor
    {
        public Creditor()
        {
            payMethods = new List<PayMethod>();
        }

        public int id { get; set; }
        public Person personRow { get; set; }
        public int partyFID { get; set; }
        public int accountFID { get; set; }
        public int payMethodFID { get; set; }
        public int payTermFID { get; set; }
        public string freeCode { get; set; }
        public string ourCustomerNum { get; set; }
        public bool isInactiv { get; set; }
        public decimal creditLine { get; set; }
        public string billerID { get; set; }
        public string vatNumber { get; set; }
        public bool noDefaultVAT { get; set; }
        public Person person { get; set; }
        public List<PayMethod> payMethods { get; set; }
    }
}
