namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.PayTermDetail: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class PayTermDetail
    {
        public int id { get; set; }
        public int payTermFID { get; set; }
        public int withinDays { get; set; }
        public decimal discount { get; set; }
    }
}
