namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.PayMethod: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class PayMethod
    {
        public int id { get; set; }
        public int personRole { get; set; }
        public int partyFID { get; set; }
        public int accountFID { get; set; }
        public int bankAccountFID { get; set; }
        public int bankFID { get; set; }
        public int payTypeFID { get; set; }
        public string accountNum { get; set; }
        public string name { get; set; }
        public string payslipCode { get; set; }
        public int personRoleFID { get; set; }
        public string mandanteID { get; set; }
        public DateTime dateOfSigning { get; set; }
    }
}
