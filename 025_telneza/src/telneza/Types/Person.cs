/*
 * Data row for a person with Map column names for identity, contact and title fields, exposed to
 * COM only through IPerson. PersonRole is a cast view over PersonRoleFID rather than separate
 * storage.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [ComVisible(true), Guid("0A0ED141-FA5B-447B-91CF-6FEB51A4ECDF"), ClassInterface(ClassInterfaceType.None)]
    [Map("Person")]
    public class Person : TzDataRow<int>, IPerson
    {
        [Map("personID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("partyFID")]
        public Int32 PartyFID { get; set; }
        [Map("personRoleFID")]
        public Int32 PersonRoleFID { get; set; }
        [Map("firstName")]
        public String FirstName { get; set; }
        [Map("middleName")]
        public String MiddleName { get; set; }
        [Map("lastName")]
        public String LastName { get; set; }
        [Map("email")]
        public String Email { get; set; }
        [Map("jobTitle")]
        public String JobTitle { get; set; }
        [Map("mobile")]
        public String Mobile { get; set; }
        [Map("salutation")]
        public String Salutation { get; set; }
        [Map("telephone")]
        public String Telephone { get; set; }
        [Map("title")]
        public String Title { get; set; }
        [Map("titleSuffix")]
        public String TitleSuffix { get; set; }
        /// <summary>
        /// Marked Obsolete, so any use compiles with a warning, yet it keeps its Map name.
        /// </summary>
        [Obsolete]
        [Map("isMale")]
        public bool IsMale { get; set; }
        [MapHide]
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)PersonRoleFID; }
            set { PersonRoleFID = (int)value; }
        }

        public override string ToString()
        {
            // Null parts concatenate as empty strings, so a row with only LastName "B" prints "
            // B".
            return FirstName + " " + LastName;
        }
    }
}
