namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Person: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Person
    {
        public int id { get; set; }
        public int partyFID { get; set; }
        public int personRoleFID { get; set; }
        public int personRole { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string email { get; set; }
        public string jobTitle { get; set; }
        public string mobile { get; set; }
        public string salutation { get; set; }
        public string telephone { get; set; }
        public string title { get; set; }
        public string titleSuffix { get; set; }
        public bool isMale { get; set; }
    }
}
