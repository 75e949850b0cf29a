namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.UserAccount: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class UserAccount
    {
        public int id { get; set; }
        public int userGroupFID { get; set; }
        public string name { get; set; }
        public string login { get; set; }
        public DateTime loginTime { get; set; }
        public string street { get; set; }
        public string zipCode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string businessEMail { get; set; }
        public string businessEMail2 { get; set; }
        public string privateEMail { get; set; }
        public string businessPhone { get; set; }
        public string mobilePhone { get; set; }
        public string userGroup { get; set; }
        public int locLanguageCode { get; set; }
        public string password { get; set; }
        public int userGroupType { get; set; }
    }
}
