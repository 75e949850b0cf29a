namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.PayType: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class PayType
    {
        public int id { get; set; }
        public int personRoleFID { get; set; }
        public int personRole { get; set; }
        public string name { get; set; }
        public bool isManual { get; set; }
    }
}
